using System;
using System.ComponentModel.Composition;
using VVVV.PluginInterfaces.V2;

namespace VVVV.Nodes
{
	[PluginInfo(Name = "FrameDifference", Category = "Animation", Help = "ID", Tags = "")]
	public class ValueSandboxNode : IPluginEvaluate
	{
		
		
		
		[Input("Input")]
		private ISpread<double> FInput;
		
		
		[Input("Id")]
		private ISpread<int> FId;
		
		[Output("Output")]
		private ISpread<double> FOutput;
		
		
		
		
		private System.Collections.Generic.Dictionary<int, double> dict = new System.Collections.Generic.Dictionary<int, double>();
		
		
		
		public void Evaluate(int SpreadMax)
		{
			// Keys are collected first because removing from a Dictionary while enumerating its
			// Keys throws InvalidOperationException.
			var removals = new System.Collections.Generic.List<int>();
			foreach (var key in dict.Keys)
			{
				if (FId.IndexOf(key) == -1)
				{
					// This dictionary key was removed, we need to remove it from the dictionary soon
					removals.Add(key);
				}
			}
			foreach (var key in removals)
			{
				// Clean up the dictionary removing previously keyed stuff
				dict.Remove(key);
			}
			
			// Do all the uniquely key tracking work
			FOutput.SliceCount = FId.SliceCount;
			for (var i = 0; i < FId.SliceCount; i++)
			{
				// If an Id appears twice in one frame, the later slice is compared with the value
				// the earlier slice just stored.
				if (dict.ContainsKey(FId[i]))
				{
					// For example, stored 3 and input 5 give 2.
					FOutput[i] = FInput[i] - dict[FId[i]];
					dict[FId[i]] = FInput[i];
				}
				else
				{
					// A new Id has no previous value, so it starts at zero.
					FOutput[i] = 0;
					dict.Add(FId[i], FInput[i]);
				}
			}
		}
	}
}
