/*
 * Keeps a dictionary of integer keys to 2D vectors that lasts across frames. Each Evaluate applies
 * the Key/Value writes, then the RemoveKey deletions, then publishes every pair, then looks up the
 * GetKey entries, and finally clears everything if Reset is set. Because these steps run in this
 * order within one call, their effects are visible on the outputs in the same frame.
 */
#region usings
using System.ComponentModel.Composition; 

using VVVV.PluginInterfaces.V2;
using VVVV.Utils.VColor;
using VVVV.Utils.VMath;
using VVVV.Core.Logging;

using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
#endregion usings

namespace VVVV.Nodes
{
	#region PluginInfo
	[PluginInfo(Name = "Drag&SlideDict3",
				Category = "Animation",
				Help = "Basic template with one value in/out",
				Tags = "")]
	#endregion PluginInfo
	public class AnimationDrag_SlideDict3Node : IPluginEvaluate
	{
		#region fields & pins
		[Input("Key", DefaultValue = 0)]
		private ISpread<int> FKey;
	    [Input("Value", DefaultValues = new [] { 0.0, 0.0 })]
	    private ISpread<Vector2D> FValue;	    

        [Input("GetKey", DefaultValue = 0)]
        private ISpread<int> FGetKey;

        [Input("RemoveKey", DefaultValue = 0)]
        private ISpread<int> FRemoveKey;

	    [Input("Reset", DefaultValue = 0, IsSingle = true)]
	    private ISpread<bool> FReset;

	    [Output("KeyOut", DefaultValue = 0)] 
        private ISpread<int> FKeyOut;
        [Output("ValueOut", DefaultValue = 0)]
        private ISpread<Vector2D> FValueOut;

        [Output("GetKeyOut", DefaultValue = 0)]
        private ISpread<int> FGetKeyOut;
        [Output("GetValueOut", DefaultValue = 0)]
        private ISpread<Vector2D> FGetValueOut;

        [Output("DictionaryCount", DefaultValue = 0)] 
        private ISpread<int> FDictiCount;
	
		#endregion fields & pins
		
		
        private int countAdd;
	    private int dicount;
	    private int countRemove;
	    private int GetKeyFoundCount; 

        /// <summary>
        /// Only Reset or RemoveKey deletes entries, so a pair written once stays until then, even
        /// after its input slice disappears.
        /// </summary>
        Dictionary<int, Vector2D> Dicti = new Dictionary<int, Vector2D>();
		//called when data for any output pin is requested
		public void Evaluate(int SpreadMax)
		{
		    countAdd = FKey.SliceCount;
		    countRemove = FRemoveKey.SliceCount;

		    // Writes insert or overwrite, so a key repeated within one frame keeps its last value:
		    // Key {5,5} with Value {a,b} leaves 5 mapped to b.
		    for (int i = 0; i < countAdd; i++)
		    {
                if (!Dicti.ContainsKey(FKey[i]))
                {
                    Dicti.Add(FKey[i], FValue[i]);
                }
                else if (Dicti.ContainsKey(FKey[i]))
                {
                    Dicti[FKey[i]] = FValue[i];
                }
		    }

		    // Removal runs after insertion, so a key both written and removed in the same frame
		    // ends up absent.
		    for (int i = 0; i < countRemove; i++)
		    {
                if (Dicti.ContainsKey(FRemoveKey[i]))
                {
                    Dicti.Remove(FRemoveKey[i]);
                }
		    }

		    dicount = Dicti.Count;
            FKeyOut.SliceCount = dicount;
            FValueOut.SliceCount = dicount;

		    // A dictionary lists its Keys and Values in matching order, so KeyOut[i] pairs with
		    // ValueOut[i].
		    List<int> KeyList = Dicti.Keys.ToList();
		    List<Vector2D> ValueList = Dicti.Values.ToList();

            FKeyOut.AssignFrom(KeyList);
            FValueOut.AssignFrom(ValueList);

            List<int> KeyGetList = new List<int>();
            List<Vector2D> ValueGetList = new List<Vector2D>();

		    // Keys that are not found are skipped, so these outputs can be shorter than GetKey; a
		    // key requested twice appears twice.
		    for (int i = 0; i < FGetKey.SliceCount; i++)
		    {
                int keyToGet = FGetKey[i];

                if (Dicti.ContainsKey(keyToGet))
                {
                    KeyGetList.Add(keyToGet);
                    ValueGetList.Add(Dicti[keyToGet]);
                }
		    }

		    FGetKeyOut.SliceCount = KeyGetList.Count;
		    FGetValueOut.SliceCount = ValueGetList.Count;

            FGetKeyOut.AssignFrom(KeyGetList);
            FGetValueOut.AssignFrom(ValueGetList);

		    // Clearing comes after the outputs are written, so this frame still shows the old
		    // contents and the next frame starts empty.
		    if (FReset[0])
		    {
                Dicti.Clear();
		    }
		   
		    // The count was taken before Reset, so it matches KeyOut rather than the cleared
		    // dictionary.
		    FDictiCount[0] = dicount;

		}
	}
}
