/*
 * Lays out elements in rows: each slice adds its element width to a running x, and when x passes
 * the total width, x goes back to zero and the row index rises. Each slice outputs both values.
 * Both running values are fields, but they are reset at the end of every Evaluate, so each call
 * starts from zero.
 */
#region usings
using System.ComponentModel.Composition;
using VVVV.Core.Logging;

using VVVV.PluginInterfaces.V1;
using VVVV.PluginInterfaces.V2;
using VVVV.Utils.VColor;
using VVVV.Utils.VMath;

using VVVV.Nodes;
#endregion usings

namespace VVVV.Nodes
{
	#region PluginInfo
	[PluginInfo(Name = "Umbruch", Category = "Value", Help = "Basic template with one value in/out", Tags = "")]
	#endregion PluginInfo
	public class ValueUmbruchNode : IPluginEvaluate
	{
		#region fields & pins
        [Input("BinSize", DefaultValue = 1)]
        public ISpread<double> FBinSize;
        [Input("Ëlement Width", DefaultValue=1)]
        public ISpread<double> FElWidth;
        [Input("TotalWidth",DefaultValue=1)]
        public ISpread<double> FTotWidth;

        [Output("Output")]
        public ISpread<double> FOutput;
        [Output("YOutput")]
        public ISpread<double> FYOutput;
        double currentpos=0;
        double currentypos=0;
        
        #pragma warning disable 626,649
        [Import()]
        public ILogger FLogger;
		#pragma warning restore
		#endregion fields & pins

		public void Evaluate(int SpreadMax)
		{
            FOutput.SliceCount = SpreadMax;
            FYOutput.SliceCount = SpreadMax;

            for (int i=0;  i < SpreadMax;  i++){
                currentpos+= FElWidth[i];
                // The test is strict, so x may equal the total width. Example with widths 1 and
                // total 2: x goes 1, 2, then 3 > 2, so it becomes 0 on row 1.
                if (currentpos > FTotWidth[i]){
                    currentpos =0 ;
                    currentypos++;
                }
                

                FOutput[i] = currentpos;
                FYOutput[i] = currentypos;
             }

            currentpos =0;
            currentypos =0;
		}
	}
}
