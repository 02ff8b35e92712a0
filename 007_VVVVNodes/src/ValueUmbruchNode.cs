/*
 * Adds each slice's element width to a running position and outputs it, wrapping the position to
 * zero once it passes the total width. The position starts and ends each evaluation at zero.
 */
#region usings
using System.ComponentModel.Composition;

using VVVV.PluginInterfaces.V1;
using VVVV.PluginInterfaces.V2;
using VVVV.Core.Logging;
#endregion usings

namespace VVVV.Nodes
{
	#region PluginInfo
	[PluginInfo(Name = "Umbruch", Category = "Value", Help = "Basic template with one value in/out", Tags = "")]
	#endregion PluginInfo
	public class ValueUmbruchNode : IPluginEvaluate
	{
		#region fields & pins
		#pragma warning disable 0649
		[Input("BinSize", DefaultValue = 1)]
		public ISpread<double> FBinSize;
		
		[Input("Ëlement Width", DefaultValue = 1)]
		public ISpread<double> FElWidth;
		
		[Input("TotalWidth", DefaultValue = 1)]
		public ISpread<double> FTotWidth;
		
		[Output("Output")]
		public ISpread<double> FOutput;
		
		private double currentpos;
		private double currentypos;
		
		[Import()]
		public ILogger FLogger;
		#pragma warning restore
		#endregion fields & pins
		
		//called when data for any output pin is requested
		public void Evaluate(int SpreadMax)
		{
			FOutput.SliceCount = SpreadMax;
			for (int i=0; i<SpreadMax; i++){
				currentpos += FElWidth[i];
				// With all widths 1 and a total of 2.5, the outputs are 1, 2, 0, 1, because the
				// overflowing slice outputs 0 rather than its own width.
				if (currentpos > FTotWidth[i]){
					currentpos = 0;
				}
				FOutput[i] = currentpos;
			}
			// Resetting here keeps one frame's positions from carrying into the next.
			currentpos = 0;
		}
	}
}
