// Stand-in for vvvv, the host program that loads plug-ins: it creates one node, gives each pin a
// spread, sets input pins, evaluates the node and reads its output pins, as vvvv does each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Reflection;
using VVVV.PluginInterfaces.V2;
using VVVV.Utils.VMath;

namespace VVVV.Hosting
{
	public class NodeHost
	{
		readonly IPluginEvaluate node;
		readonly Dictionary<string, FieldInfo> inputs = new Dictionary<string, FieldInfo>();
		readonly List<KeyValuePair<string, FieldInfo>> outputs = new List<KeyValuePair<string, FieldInfo>>();

		public NodeHost(string pluginPath, IHDEHost hde)
		{
			var type = Assembly.LoadFrom(pluginPath).GetTypes()
				.Single(t => t.IsDefined(typeof(PluginInfoAttribute), false));
			var info = type.GetCustomAttribute<PluginInfoAttribute>();
			Title = info.Name + " (" + info.Category + ")";
			node = (IPluginEvaluate)Activator.CreateInstance(type);
			// Only [Import] fields of type IHDEHost are filled here, so an [Import] ILogger field
			// stays null, whereas vvvv supplies a logger to it.
			foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				var pin = field.GetCustomAttribute<PinAttribute>();
				if (pin != null)
				{
					var spread = Activator.CreateInstance(typeof(Spread<>).MakeGenericType(SliceType(field)));
					field.SetValue(node, spread);
					var defaults = pin.DefaultValues ?? new[] { pin.DefaultValue };
					Assign(field, new[] { Slice(SliceType(field), defaults) });
					if (pin is InputAttribute)
						inputs.Add(pin.Name, field);
					else
						outputs.Add(new KeyValuePair<string, FieldInfo>(pin.Name, field));
				}
				else if (field.IsDefined(typeof(ImportAttribute), false) && field.FieldType == typeof(IHDEHost))
					field.SetValue(node, hde);
			}
		}

		// "Name (Category)" of the node.
		public string Title { get; }

		// Runs one frame: a line of "Pin Name=v1,v2,..." assignments separated by ';', then Evaluate,
		// then each output pin as "Name: v1, v2, ...". A bad pin name or value throws FormatException.
		public List<string> Frame(string line)
		{
			foreach (var assignment in line.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int equals = assignment.IndexOf('=');
				string name = equals < 0 ? assignment : assignment.Substring(0, equals).Trim();
				FieldInfo field;
				if (equals < 0 || !inputs.TryGetValue(name, out field))
					throw new FormatException("no input pin '" + name + "'");
				string values = assignment.Substring(equals + 1).Trim();
				var slices = values.Length == 0 ? new string[0] : values.Split(',');
				try
				{
					Assign(field, slices.Select(text => Parse(SliceType(field), text.Trim())).ToArray());
				}
				catch (Exception e) when (e is FormatException || e is OverflowException)
				{
					throw new FormatException("pin '" + name + "': cannot read '" + values + "'");
				}
			}
			// As in vvvv: the largest input slice count, and 0 when any input pin is empty.
			var counts = inputs.Values.Select(field => Slices(field).Count()).ToList();
			node.Evaluate(counts.Count == 0 || counts.Contains(0) ? 0 : counts.Max());
			return outputs.Select(pin => pin.Key + ": " + string.Join(", ", Slices(pin.Value).Select(Format))).ToList();
		}

		static Type SliceType(FieldInfo field)
		{
			return field.FieldType.GetGenericArguments()[0];
		}

		IEnumerable<object> Slices(FieldInfo field)
		{
			return ((IEnumerable)field.GetValue(node)).Cast<object>();
		}

		void Assign(FieldInfo field, object[] slices)
		{
			var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(SliceType(field)));
			foreach (var slice in slices)
				list.Add(slice);
			field.FieldType.GetMethod("AssignFrom").Invoke(field.GetValue(node), new object[] { list });
		}

		static object Slice(Type type, double[] values)
		{
			if (type == typeof(Vector2D))
				return new Vector2D(values[0], values[values.Length - 1]);
			if (type == typeof(string))
				return "";
			if (type == typeof(bool))
				return values[0] != 0;
			return Convert.ChangeType(values[0], type, CultureInfo.InvariantCulture);
		}

		static object Parse(Type type, string text)
		{
			if (type == typeof(Vector2D))
			{
				var parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length != 2)
					throw new FormatException();
				return new Vector2D(ParseDouble(parts[0]), ParseDouble(parts[1]));
			}
			if (type == typeof(bool))
			{
				if (text != "0" && text != "1")
					throw new FormatException();
				return text == "1";
			}
			if (type == typeof(int))
				return int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
			if (type == typeof(double))
				return ParseDouble(text);
			return text;
		}

		static double ParseDouble(string text)
		{
			return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		static string Format(object slice)
		{
			if (slice is Vector2D)
			{
				var vector = (Vector2D)slice;
				return Format(vector.x) + " " + Format(vector.y);
			}
			return Convert.ToString(slice, CultureInfo.InvariantCulture);
		}
	}
}
