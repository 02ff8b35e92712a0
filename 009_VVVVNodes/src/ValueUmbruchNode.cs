/*
 * Wraps a spread of element widths into rows, outputting a running x position and row index per
 * slice.
 */
using System.ComponentModel.Composition;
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
		[Input("BinSize", DefaultValue = 1)]
		public ISpread<double> FBinSize;
		
		[Input("Ëlement Width", DefaultValue=1)]
		public ISpread<double> FElWidth;
		
		[Input("TotalWidth", DefaultValue=1)]
		public ISpread<double> FTotWidth;

		[Output("Output")]
		public ISpread<double> FOutput;
		[Output("YOutput")]
		public ISpread<double> FYOutput;

		[Import()]
		public ILogger FLogger;
		#endregion fields & pins
		
		/// <summary>
		/// Running x position, shared by all slices within one Evaluate call.
		/// </summary>
		private double currentpos;
		
		
		private double currentypos;
		//called when data for any output pin is requested
		public void Evaluate(int SpreadMax)
		{
			FOutput.SliceCount = SpreadMax;
			FYOutput.SliceCount = SpreadMax;
			for (int i = 0; i < SpreadMax; i++)
			{
				// With width 1 and total 2, slices get x 1, 2, 0, 1 and rows 0, 0, 1, 1.
				currentpos += FElWidth[i];
				
				// Strictly greater, so reaching the total exactly stays on the row.
				if(currentpos > FTotWidth[i])
				{
					currentpos = 0;
					currentypos++;
				}
				FOutput[i] = currentpos;
				FYOutput[i] = currentypos;
			}
			
			// Fields would otherwise carry the layout into the next evaluation.
			currentpos = 0; //Zurücksetzen nach jedem Ticker,
			currentypos = 0;//auch für den Yoffset-Test
		}
	}
}
