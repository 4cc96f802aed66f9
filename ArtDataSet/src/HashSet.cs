/*
 * A set built on a dictionary that maps each item to itself.
 */
using System.Collections.Generic;

namespace ArtDataSet
{
	public class HashSet<T> : Dictionary<T, T>
	{
		public HashSet()
		{
		}

		/// <summary>
		/// Adding an item that is already present is ignored.
		/// </summary>
		public void Add(T o)
		{
			if (!base.ContainsKey(o))
			{
				base.Add(o, o);
			}
		}

		public new IEnumerator<T> GetEnumerator()
		{
			return Keys.GetEnumerator();
		}

		public bool Contains(T o)
		{
			return base.ContainsKey(o);
		}
	}
}
