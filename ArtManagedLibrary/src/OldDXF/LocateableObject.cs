/*
 * Wraps a polyline, a line mesh or any other entity behind one object and records which kind it
 * holds, so Bounds reads the matching field.
 */
namespace ArtManagedLibrary.OldDXF
{
	using System;
	using System.Windows.Forms;
	using ArtGeometry;

	[System.CLSCompliant(false)]
	public class LocateableObject
	{
		public DXFEntity  entity;
		public DXFPolyline   polyline;
		public DXFLineMesh   linemesh;

		public enum LocateableType {Polyline, LineMesh, Other};

		private LocateableType _type;

		public LocateableType getType()
		{
			return this._type;
		}

		/// <summary>
		/// _type keeps its default, Polyline, and none of the wrapped objects is set.
		/// </summary>
		public LocateableObject():
		base()
		{
		} 		

		public LocateableObject(DXFEntity @object):
		base()
		{
			entity = @object;
			_type  = LocateableType.Other;
		} 		
		
		public LocateableObject(DXFPolyline @object):
		base()
		{
			polyline = @object;
			_type    = LocateableType.Polyline;
		} 		

		public LocateableObject(DXFLineMesh @object):
		base()
		{
			linemesh  = @object;
			_type     = LocateableType.LineMesh;
		} 		

		public Bounds Bounds 
		{
			get 
			{
				// Only the field chosen by _type is read; the other two are ignored and may be
				// null.
				switch (this._type)
				{
					case LocateableType.LineMesh:
						return linemesh.Bounds;
					case LocateableType.Polyline:
						return polyline.Bounds;
					case LocateableType.Other:
						return entity.Bounds;
					default:
						return new Bounds(0,0,0,0,0,0);
				}
			}
		}
	}
}
