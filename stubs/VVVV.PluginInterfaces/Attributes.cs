// Stand-in for vvvv's plug-in interface (vvvv itself does not run here): the attributes that mark a
// node and its pins, and the interface that the host evaluates. Only what the nodes use is declared.
using System;

namespace VVVV.PluginInterfaces.V2
{
	[AttributeUsage(AttributeTargets.Class)]
	public class PluginInfoAttribute : Attribute
	{
		public string Name { get; set; }
		public string Category { get; set; }
		public string Help { get; set; }
		public string Tags { get; set; }
	}

	// A pin starts with one slice of DefaultValue, or of DefaultValues where the slice needs several.
	[AttributeUsage(AttributeTargets.Field)]
	public abstract class PinAttribute : Attribute
	{
		protected PinAttribute(string name) { Name = name; }
		public string Name { get; }
		public double DefaultValue { get; set; }
		public double[] DefaultValues { get; set; }
	}

	public class InputAttribute : PinAttribute
	{
		public InputAttribute(string name) : base(name) { }
		public bool IsBang { get; set; }
		public bool IsSingle { get; set; }
	}

	public class OutputAttribute : PinAttribute
	{
		public OutputAttribute(string name) : base(name) { }
	}

	public interface IPluginEvaluate
	{
		void Evaluate(int SpreadMax);
	}
}
