/*
 * Represents a two-dimensional vector of doubles. Its arithmetic, rotation and scaling methods
 * each return a new Vector2D and leave the receiver unchanged, so only the X and Y setters change
 * it. Angles are in radians, and the angle constructor and Direction convert between a unit vector
 * and its angle. Intersection finds where two parametric lines meet.
 */
using System;

namespace ArtGeometry
{
	//***********************************************
	public partial struct Vector2D
	{
		//--------------------------------------
		public static Vector2D I = new Vector2D(1.0, 0.0);
		public static Vector2D J = new Vector2D(0.0, 1.0);
		public static Vector2D Zero = new Vector2D(0.0, 0.0);
					
		//--------------------------------------
		// member variables:
		//--------------------------------------
		private double _x, _y; 

		//--- this = this + vector ---
		public Vector2D Plus(Vector2D vector)
		{
			return new Vector2D(_x+vector._x, _y+vector._y);
		}
		//--- this = this - vector ---
		public Vector2D Minus(Vector2D vector)
		{
			return new Vector2D(_x-vector._x, _y-vector._y);
		}
		//--- this = this.Rotate90 ---
		public Vector2D Rotate90()
		{
			// This is a counterclockwise quarter turn in a y-up frame: (1, 0) becomes (0, 1).
			// RotateNeg90 undoes it, turning (1, 0) into (0, -1).
			return new Vector2D(-_y, _x);
		}
		//--- this = this.Rotate(radians) ---
		public Vector2D Rotate(double radians)
		{
			// This is the standard 2x2 rotation matrix, so positive radians turn counterclockwise
			// and Rotate(Math.PI / 2) matches Rotate90 up to rounding.
			return new Vector2D(_x*Math.Cos(radians) - _y*Math.Sin(radians), _x*Math.Sin(radians) + _y*Math.Cos(radians));
		}
		//--- this = this.RotateNeg90 ---
		public Vector2D RotateNeg90()
		{
			return new Vector2D(_y, -_x);
		}
		//--- this = this.MultiplyBy(-1.0) ---
		public Vector2D Negate()
		{
			return new Vector2D(-_x, -_y);
		}
	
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
		//--- Length gets magnitude of the vector ---
		public double Length 
		{
			get { return Math.Sqrt(_x*_x + _y*_y); }
		}
		//--- Direction gets angle of the vector in radians ---
		public double Direction
		{
			get { return Math.Atan2(_y, _x); }
		}

		//********
		public Vector3D ToVector3D()
		{
			return new Vector3D(_x, _y, 0.0);
		}
		
		// ------------
		// constructors
		// ------------		
		
		//--- constructor ---
		public Vector2D(double x, double y)
		{
			_x = x;
			_y = y;
		}
		//--- constructor from angle ---
		public Vector2D(double radians)
		{
			_x = Math.Cos(radians);
			_y = Math.Sin(radians);
		}
		//----------
		public Vector2D Divide(double factor)
		{
			return new Vector2D(_x / factor, _y / factor);
		}
		//----------
		public Vector2D Times(double factor)
		{
			return new Vector2D(_x * factor, _y * factor);
		}
		//---------- 
		public Vector2D Normalized()
		{
			double len = Length;
			// The zero vector has no direction, so it is returned unchanged instead of being
			// divided by zero.
			if (len != 0.0)
				return Divide(len);
			else
				return this;
		}
		//----------
		public double Dot(Vector2D vector)
		{
			return _x*vector._x + _y*vector._y;
		}
		//----------
		public override string ToString()
		{
			return String.Format("({0:F2}, {1:F2})", X, Y);
		}
		//----------
		public static Vector2D Intersection(Vector2D refPoint1, Vector2D direction1, Vector2D refPoint2, Vector2D direction2)
		{
			// intersection of refPoint1 + direction1*s and refPoint2 + direction2*t
			double denominator = direction1.X*direction2.Y - direction1.Y*direction2.X;
			
			// The denominator is the 2D cross product of the two directions, so for parallel lines
			// it is zero and the coordinates become infinite or NaN. Example: point (0, 0) with
			// direction (1, 0) and point (2, -1) with direction (0, 1) give denominator 1, x = 2
			// and y = 0, so the lines meet at (2, 0).
			double x = ((refPoint1.Y - refPoint2.Y)*direction1.X*direction2.X
					+ refPoint2.X*direction1.X*direction2.Y
					- refPoint1.X*direction1.Y*direction2.X) / denominator;
			double y = ((refPoint2.X - refPoint1.X)*direction1.Y*direction2.Y
					+ refPoint1.Y*direction1.X*direction2.Y
					- refPoint2.Y*direction1.Y*direction2.X) / denominator;
			
			return new Vector2D(x, y);
		}
		
	}

}
