// Stand-in for vvvv's plug-in interface: the spread, vvvv's list of slices that every pin holds.
using System.Collections;
using System.Collections.Generic;

namespace VVVV.PluginInterfaces.V2
{
	public interface ISpread<T> : IEnumerable<T>
	{
		int SliceCount { get; set; }
		T this[int index] { get; set; }
		int IndexOf(T item);
		void AssignFrom(IEnumerable<T> items);
	}

	// A new spread holds one slice. Slice i is slice i modulo SliceCount, so shorter spreads repeat.
	public class Spread<T> : ISpread<T>
	{
		readonly List<T> slices = new List<T> { default(T) };

		public int SliceCount
		{
			get { return slices.Count; }
			set
			{
				if (value < slices.Count)
					slices.RemoveRange(value, slices.Count - value);
				while (slices.Count < value)
					slices.Add(default(T));
			}
		}

		public T this[int index]
		{
			get { return slices[Wrap(index)]; }
			set { slices[Wrap(index)] = value; }
		}

		int Wrap(int index)
		{
			int count = slices.Count;
			return (index % count + count) % count;
		}

		public int IndexOf(T item) { return slices.IndexOf(item); }

		public void AssignFrom(IEnumerable<T> items)
		{
			slices.Clear();
			slices.AddRange(items);
		}

		public IEnumerator<T> GetEnumerator() { return slices.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
