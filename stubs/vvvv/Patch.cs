// Stand-in for vvvv's node graph: a patch read from an XML file. Every element is a node, its
// systemname attribute is its NodeInfo.Systemname, and its child elements are the nodes of its patch.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using VVVV.PluginInterfaces.V1;
using VVVV.PluginInterfaces.V2;
using VVVV.PluginInterfaces.V2.Graph;

namespace VVVV.Hosting
{
	public class PatchNode : INode2, INodeInfo
	{
		readonly XElement element;

		public PatchNode(XElement element)
		{
			this.element = element;
		}

		public bool HasPatch => element.HasElements;
		public INodeInfo NodeInfo => this;
		public string Systemname => (string)element.Attribute("systemname");

		public IEnumerator<INode2> GetEnumerator()
		{
			return element.Elements().Select(child => (INode2)new PatchNode(child)).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	// The host's root node is the patch document's root element; without one, an empty root patch.
	public class PatchHost : IHDEHost
	{
		public PatchHost(XElement root)
		{
			RootNode = new PatchNode(root ?? new XElement("patch", new XAttribute("systemname", "root")));
		}

		public INode2 RootNode { get; }
	}
}
