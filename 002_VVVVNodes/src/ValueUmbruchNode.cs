/*
 * Lays out each slice along rows: X advances by each slice's element width, and Y steps to the
 * next row once X has passed the total width. The layout is rebuilt from the origin on every
 * evaluation.
 */
using System.ComponentModel.Composition;

using VVVV.PluginInterfaces.V1;
using VVVV.PluginInterfaces.V2;
using VVVV.Core.Logging;

namespace VVVV.Nodes
{
	#region PluginInfo
	[PluginInfo(Name = "Umbruch", Category = "Value", Help = "Basic template with one value in/out", Tags = "")]
	#endregion PluginInfo
	public class ValueUmbruchNode : IPluginEvaluate
	{
		#region fields & pins
		[Input("BinSize", DefaultValue=1.0)]
		public ISpread<double> FBinSize;
        [Input("Ëlement Width", DefaultValue = 1.0)]
        public ISpread<double> FElWidth;
        [Input("TotalWidth", DefaultValue = 1.0)]
        public ISpread<double> FTotWidth;
		[Output("Output")]
		public ISpread<double> FOutput;
        [Output("YOutput")]
        public ISpread<double> FYOutput;

		//track width
        private double currentpos;
        private double currentypos;

		[Import()]
		public ILogger FLogger;
		#endregion fields & pins
		
		//called when data for any output pin is requested
		public void Evaluate(int SpreadMax)
		{
			FOutput.SliceCount = SpreadMax;
            FYOutput.SliceCount = SpreadMax;
			for (int i=0; i<SpreadMax;i++)
			{
				// Wrapping is checked before the slice is written, and only when the position is
				// strictly greater. With width 1 and total 2, the X outputs are 0, 1, 2, then 0 on
				// row 1.
				if (currentpos > FTotWidth[i])
                {
                    currentpos = 0;
                    currentypos++;
                }
                FOutput[i] = currentpos;
                FYOutput[i] = currentypos;
                currentpos += FElWidth[i];
			}
            // Resets the running position, so each call starts again at row 0 and column 0.
            currentpos = 0;
            currentypos = 0;
		}
	}
	
}
