namespace ArtGeometry
{
	/// <summary>
	/// Arithmetic operators, the same as Plus, Minus and Times.
	/// </summary>
	public partial struct Vector2D
	{
		public static Vector2D operator +(Vector2D v1, Vector2D v2)
		{
			return v1.Plus(v2);
		}

		public static Vector2D operator -(Vector2D v1, Vector2D v2)
		{
			return v1.Minus(v2);
		}

		public static Vector2D operator *(Vector2D v, double factor)
		{
			return v.Times(factor);
		}

		public static bool operator ==(Vector2D v1, Vector2D v2)
		{
			return v1.X == v2.X && v1.Y == v2.Y;
		}

		public static bool operator !=(Vector2D v1, Vector2D v2)
		{
			return !(v1 == v2);
		}
	}

	/// <summary>
	/// Arithmetic operators, the same as Plus, Minus, Times and Divide.
	/// </summary>
	public partial struct Vector3D
	{
		public static Vector3D operator +(Vector3D v1, Vector3D v2)
		{
			return v1.Plus(v2);
		}

		public static Vector3D operator -(Vector3D v1, Vector3D v2)
		{
			return v1.Minus(v2);
		}

		public static Vector3D operator *(Vector3D v, double factor)
		{
			return v.Times(factor);
		}

		public static Vector3D operator /(Vector3D v, double factor)
		{
			return v.Divide(factor);
		}

		public static Vector3D operator -(Vector3D v)
		{
			return v.Negate();
		}
	}
}
