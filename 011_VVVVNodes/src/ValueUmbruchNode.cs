/*
 * A VVVV value node whose Evaluate resizes the output spread to the host-supplied SpreadMax and
 * writes the stored position into every slice.
 */
using System.ComponentModel.Composition;

using VVVV.PluginInterfaces.V1;
using VVVV.PluginInterfaces.V2;
using VVVV.Core.Logging;


namespace VVVV.Nodes
{
		[PluginInfo(Name = "Umbruch", Category = "Value", Help = "Basic template with one value in/out", Tags = "")]
		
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

			[Import()]
			public ILogger FLogger;
			#endregion fields & pins

			/// <summary>
			/// Value copied into each output slice; it lives on the node instance, so it persists
			/// between Evaluate calls.
			/// </summary>
			private double currentpos;
			
			//called when data for any output pin is requested
			public void Evaluate(int SpreadMax)
			{
				// Setting SliceCount first makes indices 0 to SpreadMax-1 valid for the loop
				// below.
				FOutput.SliceCount = SpreadMax;

				for (int a = 0; a < SpreadMax; a++)
				{
					FOutput[a] = currentpos;
				}

			}
		}
}
