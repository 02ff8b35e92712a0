/*
 * Turns per-Id input changes into a sliding value: while Set is on, each frame's change in Input
 * is added to an accumulated value and kept as velocity. Once Set is released, that velocity keeps
 * being added and shrinks by Friction each frame. The result is clamped to Min/Max.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;

using VVVV.PluginInterfaces.V1;
using VVVV.PluginInterfaces.V2;
using VVVV.Utils.VColor;
using VVVV.Utils.VMath;

using System.Collections.Generic;
using VVVV.Core;

namespace VVVV.Nodes
{

	#region PluginInfo
	[PluginInfo(Name = "DragNSlide", Category = "Animation", Help = "ID", Tags = "")]
	#endregion PluginInfo
	public class AnimationDragNSlideNode : IPluginEvaluate
	{
		#region fields & pins
		[Input("Input")]
		ISpread<double> FInput;
		[Input("Default")]
		ISpread<double> FDefault;
		[Input("Id")]
		ISpread<int> FId;
		[Output("Output")]
		ISpread<double> FOutput;
		[Input("Set")]
		ISpread<bool> FSet;
		[Input("Reset")]
		ISpread<bool> FReset;
		[Input("Friction")]
		ISpread<double> FFriction;
		[Input("Min")]
		ISpread<double> FMin;
		[Input("Max")]
		ISpread<double> FMax;

		#endregion fields & pins
		/// <summary>
		/// Per Id: last Input seen, the accumulated value, and the last step added.
		/// </summary>
		private Dictionary<int, double> dictdiff = new Dictionary<int, double>();
		private Dictionary<int, double> dictintegral = new Dictionary<int, double>();
		private Dictionary<int, double> dictvel = new Dictionary<int, double>();

		//called when data for any output pin is requested
		public void Evaluate(int SpreadMax)
		{
			FOutput.SliceCount = FId.SliceCount;
			
			var dictRemoveList = new List<int>();
			foreach (var key in dictdiff.Keys)
			{
				// Ids gone from FId are collected here and removed afterwards, because removing
				// keys while enumerating them throws.
				if (FId.IndexOf(key) == -1)
				{
					dictRemoveList.Add(key);
				}
			}

			foreach(var key in dictRemoveList)
			{
				dictdiff.Remove(key);
				dictintegral.Remove(key);
				dictvel.Remove(key);
			}
			
			for (int i = 0; i < FId.SliceCount; i++)
			{
				if (dictdiff.ContainsKey(FId[i]))
				{
					if( FSet[i])
					{
						// Input 0.3 after 0.1 adds 0.2 and stores velocity 0.2.
						dictintegral[FId[i]] = dictintegral[FId[i]] + (FInput[i]-dictdiff[FId[i]]);
						dictvel[FId[i]] = (FInput[i] - dictdiff[FId[i]]);
					}else{
						dictintegral[FId[i]] = dictintegral[FId[i]] + dictvel[FId[i]];
						// With Friction 0.1, velocity 0.2 becomes 0.18.
						dictvel[FId[i]] = (1- FFriction[i]) * dictvel[FId[i]];
					}

					if(FReset[i])
					{
						dictintegral[FId[i]] = FDefault[i];
						dictvel[FId[i]] = 0;
						dictdiff[FId[i]] = 0;
					}

					dictdiff[FId[i]] = FInput[i];
				}
				else
				{
					// A new Id starts at Default with zero velocity.
					dictdiff.Add(FId[i], FInput[i]);
					dictintegral.Add(FId[i],FDefault[i]);
					dictvel.Add(FId[i], 0);
				}
				dictintegral[FId[i]] = Math.Min(FMax[i], dictintegral[FId[i]]);
				// If Min exceeds Max, Min wins.
				dictintegral[FId[i]] = Math.Max(FMin[i], dictintegral[FId[i]]);

				FOutput[i] = dictintegral[FId[i]];
				
			}
		}
	}
}
