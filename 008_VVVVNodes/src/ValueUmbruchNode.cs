/*
 * Computes, per slice, a running sum of element widths that drops to zero once it passes that
 * slice's total width, and outputs each position.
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
	[PluginInfo(Name = "Umbruch", Category = "Value", Help = "Basic template with one value in/out", Tags = "")]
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
		
		/// <summary>
		/// Reset after every evaluation, so each frame starts from zero.
		/// </summary>
		double currentpos;
		
		[Import()]
		public ILogger FLogger;
		#endregion fields & pins
		
		//called when data for any output pin is requested
		public void Evaluate(int SpreadMax)
		{
			FOutput.SliceCount = SpreadMax;
			for(int i=0;i<SpreadMax;i++)
			{
				currentpos += FElWidth[i];
				// The reset gives exactly zero, and a sum equal to the total is kept. With widths
				// 1 and total 2, positions run 1, 2, then 3 becomes 0, then 1.
				if (currentpos>FTotWidth[i]) currentpos = 0.0;
				// The output holds the position after the reset check.
				FOutput[i] = currentpos;
			}
			currentpos = 0.0;
		}
	}
}
