/*
 * Lays out SpreadMax elements in rows: each slice's x position grows by its element width and
 * wraps to zero, moving to the next row, once it passes the total width.
 */
using System.ComponentModel.Composition;

using VVVV.PluginInterfaces.V1;
using VVVV.PluginInterfaces.V2;
using VVVV.Core.Logging;

//the vvvv node namespace

namespace VVVV.Nodes
{
	[PluginInfo(Name = "Umbruch", Category = "Value", Help = "Basic template with one value in/out", Tags = "")]
	public class ValueUmbruchNode: IPluginEvaluate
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
		/// Running x and row counters, zeroed after each Evaluate so every frame starts fresh.
		/// </summary>
		double currentpos = 0.0;	
		double currentypos = 0.0;	
		#endregion fields & pins
		
		#region node creation
		[Import()]
		public ILogger FLogger;
		#endregion node creation
		
		//called when data for any output pin is requested
		public void Evaluate(int SpreadMax)
		{	
					
			FOutput.SliceCount = SpreadMax;
			FYOutput.SliceCount = SpreadMax;
			
			for(int i=0; i<SpreadMax; i++)
			{	
				currentpos += FElWidth[i];
				// The comparison is strict. With width 1 and total 2, x runs 1, 2, 0, 1, 2, 0
				// while the rows run 0, 0, 1, 1, 1, 2.
				if (currentpos > FTotWidth[i] ){
					currentpos = 0.0;
					currentypos++;
				}			
				
				FOutput[i] = currentpos;
				FYOutput[i] = currentypos;
			}	
			
			currentpos = 0.0;	
			currentypos = 0.0;
			
			
		}
	}
}
