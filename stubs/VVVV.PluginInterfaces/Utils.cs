// Stand-in for vvvv's utility and logging libraries: only what the nodes use or import.
namespace VVVV.Utils.VMath
{
	public struct Vector2D
	{
		public double x;
		public double y;

		public Vector2D(double x, double y)
		{
			this.x = x;
			this.y = y;
		}
	}
}

namespace VVVV.Utils.VColor
{
	// No node uses a colour; this type only lets the nodes import the namespace.
	public struct RGBAColor
	{
	}
}

namespace VVVV.Core.Logging
{
	// The type of the nodes' [Import] logger fields; no node calls it.
	public interface ILogger
	{
	}
}
