/*
 * Produces one running position per slice by adding each slice's element width and dropping back
 * to zero once the sum passes that slice's total width, much like breaking items into rows.
 */
namespace VVVV.Nodes
{
    using System.ComponentModel.Composition;

    using VVVV.PluginInterfaces.V1;
    using VVVV.PluginInterfaces.V2;
    using VVVV.Utils.VColor;
    using VVVV.Utils.VMath;

    using VVVV.Core.Logging;
    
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
        /// Running sum across slices; it is reset after every Evaluate, so no position carries over
        /// between calls.
        /// </summary>
        private double currentpos = 0;

        
        #endregion fields & pins

        //called when data for any output pin is requested
        public void Evaluate(int SpreadMax)
        {
            FOutput.SliceCount = SpreadMax;
            for (int i = 0; i < SpreadMax; i++)
            {
                currentpos = currentpos + FElWidth[i];
                // Strictly greater: with width 0.5 and total 1, outputs run 0.5, 1, then 1.5
                // resets to 0, with the overflow discarded rather than carried.
                if (currentpos > FTotWidth[i])
                {
                    currentpos = 0;
                }
                FOutput[i] = currentpos;
            }
            currentpos = 0;
        }
        //import logger
        [Import()]
        public ILogger FLogger;
    }
}
