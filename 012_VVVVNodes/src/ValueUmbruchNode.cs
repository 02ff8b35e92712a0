/*
 * Lays slices out in rows: each slice's element width is added to a running x position, and once x
 * exceeds the total width it restarts at 0 on the next row; each slice's x and row index go to the
 * two outputs.
 */
#region usings
using System.ComponentModel.Composition;
using VVVV.PluginInterfaces.V1;
using VVVV.PluginInterfaces.V2;
using VVVV.Utils.VColor;
using VVVV.Utils.VMath;
using VVVV.Core.Logging;
#endregion usings

namespace VVVV.Nodes
{
	#region PluginInfo
    [PluginInfo(Name = "Umbruch", 
                Category = "Value", 
                Help = "Basic template with one value in/out", 
                Tags = "")]
	#endregion PluginInfo
	public class ValueUmbruchNode : IPluginEvaluate
	{
		#region fields & pins
        
        [Input("BinSize", DefaultValue = 1.0)]
        public ISpread<double> FBinSize;
        
        [Input("Ëlement Width", DefaultValue = 1.0)]
        public ISpread<double> FElWidth;

        [Input("TotalWidth", DefaultValue = 1.0)]
        public ISpread<double> FTotWidth;

        [Output("Output")]
        public ISpread<double> FOutput;

        [Output("YOutput")]
        public ISpread<double> FYOutput;

        /// <summary>
        /// Running x position and row index, used only within one Evaluate call, which zeroes them
        /// at the end.
        /// </summary>
        private double currentpos;
        private double currentypos;

        [Import()]
        public ILogger FLogger;
		#endregion fields & pins


		//called when data for any output pin is requested
        public void Evaluate(int SpreadMax)
		{
            // set output buffersize
            FOutput.SliceCount = SpreadMax;
            FYOutput.SliceCount = SpreadMax;
            // go through all input slices
            for (int i = 0; i < SpreadMax; i++)
            {
                currentpos += FElWidth[i];
                // With width 0.4 and total 1.0, x runs 0.4, then 0.8, then 1.2; that exceeds 1.0,
                // so this slice gets x 0 on row 1.
                if (currentpos > FTotWidth[i])
                {
                    currentpos = 0;
                    currentypos++;
                }
                

			    FOutput[i] = currentpos;
                FYOutput[i] = currentypos;
            }
            
            // Zeroing here makes every frame start its layout at row 0, x 0.
            currentpos = 0;
            currentypos = 0;
        }
	}
}
