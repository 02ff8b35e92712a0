// Stand-in for vvvv's plug-in interface: the host and its graph of nodes and patches, as far as
// PatchStatistics reads them.
using System.Collections.Generic;
using VVVV.PluginInterfaces.V1;
using VVVV.PluginInterfaces.V2.Graph;

namespace VVVV.PluginInterfaces.V1
{
	public interface INodeInfo
	{
		string Systemname { get; }
	}
}

namespace VVVV.PluginInterfaces.V2.Graph
{
	// A node enumerates the nodes of its own patch.
	public interface INode2 : IEnumerable<INode2>
	{
		bool HasPatch { get; }
		INodeInfo NodeInfo { get; }
	}
}

namespace VVVV.PluginInterfaces.V2
{
	public interface IHDEHost
	{
		INode2 RootNode { get; }
	}
}
