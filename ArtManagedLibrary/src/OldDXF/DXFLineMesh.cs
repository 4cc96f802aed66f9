/*
 * Groups DXF entities: getDXF writes the entities in elements one after another, while Bounds
 * merges the boxes of both elements and containedEntities.
 */
namespace ArtManagedLibrary.OldDXF
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using ArtManagedLibrary.OldDXF;
	using System.Collections.Generic;
	using ArtGeometry;

	[System.CLSCompliant(false)]
	public class DXFLineMesh: DXFOutputType
	{
		/// <summary>
		/// The constructor creates neither list, so a caller must assign both before getDXF or
		/// Bounds runs.
		/// </summary>
		public System.Collections.Generic.List<DXFEntity> elements;
		public System.Collections.Generic.List<DXFEntity> containedEntities;

		public virtual string getDXF()
		{
			string res = "";
			foreach(DXFEntity e in elements)
			{
				res = res + e.getDXF();
			}
			return res;
		}

		public void move(double x, double y)
		{

		}

		public void rotate(double x, double y, double r)
		{

		}

		public Bounds Bounds 
		{
			get 
			{
				// An empty elements list returns a zero box without looking at containedEntities;
				// otherwise the first element seeds the box and every later box is combined into
				// it.
				if (elements.Count == 0)
					return new Bounds(0,0,0,0,0,0);

				System.Collections.Generic.IEnumerator<DXFEntity> iter = elements.GetEnumerator();
				iter.MoveNext();
				Bounds b = iter.Current.Bounds;
				while (iter.MoveNext())
				{
					b = b.Combine(iter.Current.Bounds);
				}

				iter = containedEntities.GetEnumerator();
				while (iter.MoveNext())
				{
					b = b.Combine(iter.Current.Bounds);
				}

				return b;
			}
		}

		public DXFLineMesh():
		base()
		{
		} 		
	}
}
