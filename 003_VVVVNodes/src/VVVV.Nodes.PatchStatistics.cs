/*
 * Counts how many nodes of each system name exist in the whole patch tree whenever Do Scan is
 * banged, and writes the names and counts to paired output slices. Evaluate clears the shared
 * dictionary before each scan, so counts never carry over between scans.
 */
#region usings
using System.Collections.Generic;
using System.ComponentModel.Composition;

using VVVV.PluginInterfaces.V1;
using VVVV.PluginInterfaces.V2;
using VVVV.PluginInterfaces.V2.Graph;
#endregion usings

namespace VVVV.Nodes
{
	[PluginInfo(Name = "PatchStatistics", Category = "VVVV", Help = "Basic template with one value in/out", Tags = "")]
	public class VVVVPatchStatisticsNode : IPluginEvaluate
	{
		#region fields & pins

		[Input("Do Scan", IsBang = true)]
		ISpread<bool> FDoScan;
		[Output("Name")]
		ISpread<string> FOutName;
		[Output("Count")]
		ISpread<int> FCount;
		[Output("Path")]
		ISpread<string> FOutPath;
		[Import()]
		IHDEHost FHde;
		Dictionary<string, int> stats = new Dictionary<string, int>() ;
		#endregion fields & pins
		//called when data for any output pin is requested
		public void Evaluate(int SpreadMax)
		{
			if (FDoScan[0])
			{
				//cleanup
				stats.Clear();
				ProcessNode(FHde.RootNode);
				FOutName.SliceCount = stats.Count;
				FCount.SliceCount = stats.Count;
				// Index i follows the dictionary's key order, so Name slice i and Count slice i
				// describe the same node type.
				int i = 0;
				foreach (string key in stats.Keys)
				{
					FOutName[i] = key;
					FCount[i] = stats[key];
					i++;
				}
			}

		}


		/// <summary>
		/// Recurses into subpatches first, then counts the node itself, so the root and every patch
		/// node are counted too.
		/// </summary>
		public void ProcessNode(INode2 node)
		{
			if (node.HasPatch)
			{
				foreach (INode2 childnode in node)
				{
					ProcessNode(childnode);
				}
			}
			string systemName = node.NodeInfo.Systemname;
			if (stats.ContainsKey(systemName))
			{
				stats[systemName]++;
			}
			else
			{
				stats.Add(systemName, 1);
			}
		}

        #region constructor/destructor
		public VVVVPatchStatisticsNode()
		{
			//the nodes constructor
			//nothing to declare for this node
		}
        #endregion constructor/destructor
	}
}
