/*
 * Keeps, per Id, a value that follows the input's frame-to-frame change while Set is on and coasts
 * on a decaying velocity while Set is off. Three dictionaries keyed by Id share this state: the
 * last input, the accumulated output and the velocity. Each Evaluate first drops Ids that are no
 * longer present, then updates or creates each Id's entry and writes its accumulated value to
 * Output.
 */
#region usings
using System;
using System.ComponentModel.Composition;

using VVVV.PluginInterfaces.V1;
using VVVV.PluginInterfaces.V2;
using VVVV.Utils.VColor;
using VVVV.Utils.VMath;

using System.Collections.Generic;


#endregion usings

namespace VVVV.Nodes
{
    #region PluginInfo
    [PluginInfo(Name = "FrameDifference", Category = "Animation", Help="ID", Tags = "")]
    #endregion PluginInfo
    public class ValueSandboxNode : IPluginEvaluate
    {
        
        /// <summary>
        /// Holds the last input seen for each Id, and its key set decides whether an Id is new.
        /// </summary>
        Dictionary<int, double> dictdiff = new Dictionary<int, double>();
        Dictionary<int, double> dictintegral = new Dictionary<int, double>();
        Dictionary<int, double> dictvel = new Dictionary<int, double>();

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
        #endregion fields & pins

        //called when data for any output pin is requested
        public void Evaluate(int SpreadMax)
        {
            FOutput.SliceCount = FId.SliceCount;
            // remove deleted dict entries
            List<int> tempids = new List<int>();
            foreach (int i in dictdiff.Keys)
            {
                if (FId.IndexOf(i) == -1)
                {
                    tempids.Add(i);
                }
            }
            foreach (int i in tempids)
            {
                dictdiff.Remove(i);
                dictintegral.Remove(i);
                dictvel.Remove(i);
            }

            // do calculations on ids
            for (int i = 0; i < FId.SliceCount; i++)
            {
                if (dictdiff.ContainsKey(FId[i]))
                {
                    if (FSet[i])
                    {
                        // Example: with a last input of 2 and an input of 5, this adds 3 to the
                        // accumulated value and stores 3 as the velocity.
                        dictintegral[FId[i]] = dictintegral[FId[i]] + (FInput[i] - dictdiff[FId[i]]);
                        dictvel[FId[i]] = FInput[i] - dictdiff[FId[i]];
                    }
                    else
                    {
                        // Coasting: a velocity of 3 adds 3, then 2.97 is kept, so the motion fades
                        // by 1% per frame.
                        dictintegral[FId[i]] = dictintegral[FId[i]] + dictvel[FId[i]];
                        dictvel[FId[i]] = 0.99 * dictvel[FId[i]];
                    }
                    // Reset runs after the update, so it overrides this frame's change, and the
                    // input is still stored as the last value below.
                    if (FReset[i])
                    {
                        dictintegral[FId[i]] = FDefault[i];
                        dictvel[FId[i]] = 0;

                        dictdiff[FId[i]] = 0;

                    }

                    dictdiff[FId[i]] = FInput[i];
                }
                else
                {
                    // A new Id starts at Default with zero velocity and outputs Default on this
                    // frame.
                    dictdiff.Add(FId[i], FInput[i]);
                    dictintegral.Add(FId[i], FDefault[i]);
                    dictvel.Add(FId[i], 0);
                }

                // An Id that appears more than once in the spread updates the same entry once for
                // each occurrence.
                FOutput[i] = dictintegral[FId[i]];
            }
        }

        
    }
}
