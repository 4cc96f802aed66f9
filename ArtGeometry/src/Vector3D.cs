/*
 * Represents a three-dimensional vector of doubles with the same value-returning arithmetic as
 * Vector2D, plus a cross product, rotation about any axis and projection to 2D. Rotate splits the
 * point, taken relative to the centre, into a part along the axis and a part across it, and turns
 * only the part across it. Project builds a second screen axis from az and ax and takes dot
 * products. Equality compares the components exactly, and ToVector2D drops z.
 */
using System;
using System.Collections.Generic;

using ArtMathLibrary;

namespace ArtGeometry
{
	//***********************************************
	public partial struct Vector3D
	{
		//--------------------------------------
		public static Vector3D I = new Vector3D(1.0, 0.0, 0.0);
		public static Vector3D J = new Vector3D(0.0, 1.0, 0.0);
		public static Vector3D K = new Vector3D(0.0, 0.0, 1.0);
		public static Vector3D Zero = new Vector3D(0.0, 0.0, 0.0);
					
		//--------------------------------------
		// member variables:
		//--------------------------------------
		private double _x, _y, _z;
	
		
		//--- property functions ---
		public double X 
		{
			get {return _x;}
			set {_x = value;}
		}
		public double Y 
		{
			get {return _y;}
			set {_y = value;}
		}
		public double Z
		{
			get {return _z;}
			set {_z = value;}
		}
		
		//--- this = this + vector ---
		public Vector3D Plus(Vector3D vector)
		{
			return new Vector3D(_x+vector._x, _y+vector._y, _z+vector._z);
		}
		//--- this = this - vector ---
		public Vector3D Minus(Vector3D vector)
		{
			return new Vector3D(_x-vector._x, _y-vector._y, _z-vector._z);
		}
		//--- this = this / scalar ---
		public Vector3D Divide(double factor)
		{
			return new Vector3D(_x / factor, _y / factor, _z / factor);
		}
		//--- this = this * scalar ---
		public Vector3D Times(double factor)
		{
			return new Vector3D(_x*factor, _y*factor, _z*factor);
		}
		
		//---------- this = Cross(this, vector)
		public Vector3D Cross(Vector3D vector)
		{
			// This is the right-handed cross product: I.Cross(J) gives (0, 0, 1), which is K, and
			// swapping the operands negates the result.
			return new Vector3D(_y * vector._z - _z * vector._y, _z * vector._x - _x*vector._z, _x * vector._y - _y * vector._x);
		}
		//---------- this = Rotate(axis, angle) 	
		public Vector3D Rotate(Vector3D axis, double angle)
		{
			// The rotation axis passes through the origin.
			return Rotate(axis, Zero, angle);
		}
		//---------- this = Rotate(axis, centre, angle) 
		public Vector3D Rotate(Vector3D axis, Vector3D centre, double angle)
		{
			// The axis only gives a direction, so its length does not change the result.
			Vector3D k = axis.Normalized();
			
			Vector3D vector = Minus(centre);
			
			// z is the signed distance of the point along the axis. mainPortion is the part along
			// the axis, and rotatePortion is the part perpendicular to it, whose length h is the
			// radius of the circle the point travels.
			double z = vector.Dot(k);
			
			Vector3D mainPortion = k.Times(z);
			Vector3D rotatePortion = vector.Minus(mainPortion);
			
			double h = (rotatePortion).Length;
			
			
			Vector3D normalizedRotate = rotatePortion.Normalized();
			Vector3D normal;
			Vector3D cross = k.Cross(normalizedRotate);
			// normal is the perpendicular part turned a quarter turn about the axis. If the point
			// lies on the axis, rotatePortion and normal are zero and the point comes back
			// unchanged.
			normal = cross.Normalized();
			
			Vector3D component1 = rotatePortion.Times(Math.Cos(angle));
			Vector3D component2 = component1.Plus(normal.Times(h * Math.Sin(angle)));
			
			// Example: rotating (1, 0, 0) about K by π/2 gives z = 0, h = 1 and normal (0, 1, 0),
			// so the result is (0, 1, 0), a counterclockwise turn as seen from the tip of the
			// axis.
			Vector3D returnValue = component2.Plus(k.Times(z)).Plus(centre);
			
			return returnValue;	
		}
		//---------- this = this.dot(vector) 	
		public double Dot(Vector3D vector)
		{
			return _x*vector._x + _y*vector._y + _z*vector._z;
		}
		//---------- this = this.length 	
		public double Length
		{
			get {return Math.Sqrt(_x*_x + _y*_y + _z*_z);}
		}
		//---------- this = this.Normalized()
		public Vector3D Normalized()
		{
			double len = Length;
			if (len != 0.0)
				return Divide(len);
			else
				return this;
		}
		//-------- this = this.Negate()
		public Vector3D Negate()
		{
			return new Vector3D(-_x, -_y, -_z);
		}
		//-------- 
		
		public Vector2D ToVector2D()
		{
			return new Vector2D( _x, _y);
		}
		
		// ------------
		// constructors
		// ------------		
		
		//-------------
		public Vector3D(double x, double y, double z)
		{
			_x = x;
			_y = y;
			_z = z;
		}
		//--------------
		public Vector3D(Vector3D vector)
		{
			_x = vector._x;
			_y = vector._y;
			_z = vector._z;
		}
		//-------------
		//--- constructor from angle ---
		public Vector3D(double radians)
		{
			_x = Math.Cos(radians);
			_y = Math.Sin(radians);
			_z = 0;
		}
		//--- project (object space to device space) ---
		public static List<Vector2D> Project(IList<Vector3D> originalPoints, Vector3D az, Vector3D ax) 
		{
			Vector3D ay = az.Cross(ax).Normalized();
			List<Vector2D> returnValue = new List<Vector2D>();
			
			foreach (Vector3D originalPoint in originalPoints)
			{
				returnValue.Add(new Vector2D(originalPoint.Dot(ax), originalPoint.Dot(ay)));
			}
			return returnValue;
		}
		//--- project (object space to device space) ---
		public static Vector2D Project(Vector3D unprojectedPoint, Vector3D az, Vector3D ax) 
		{
			Vector3D ay = az.Cross(ax).Normalized();
			return new Vector2D(unprojectedPoint.Dot(ax), unprojectedPoint.Dot(ay));
		}
		//---------
		public override string ToString()
		{
			return String.Format("({0:F2}, {1:F2}, {2:F2})", X, Y, Z);
		}
		//----------
		static public bool operator ==(Vector3D v1, Vector3D v2)
		{
			// This is an exact floating-point comparison, so values that differ only by rounding
			// are unequal.
			return (v1._x == v2._x && v1._y == v2._y && v1._z == v2._z) ;
		}
		//----------
		static public bool operator !=(Vector3D v1, Vector3D v2)
		{
			return !(v1 == v2);
		}
		//----------
		public override bool Equals(object obj)
		{
			if (!(obj is Vector3D))
				return false;
			
			Vector3D vector = (Vector3D) obj;
			return this == vector;
			}
		//----------
		public override int GetHashCode()
		{
			// The hash comes from the joined text of the three components.
			return (_x.ToString() + ',' + _y.ToString() + ',' + _z.ToString()).GetHashCode();
		}
	}
}
