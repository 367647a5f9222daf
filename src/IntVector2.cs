/*
 * A cell of the game board: integer x and y, y growing upwards. Compared and hashed by value, so it
 * keys dictionaries and the core pool's position index. Converts to the engine's vectors for views.
 */
using System;
using UnityEngine;

[Serializable]
public struct IntVector2 : IEquatable<IntVector2>
{
	public static readonly IntVector2 zero = new IntVector2(0, 0);
	public static readonly IntVector2 up = new IntVector2(0, 1);
	public static readonly IntVector2 down = new IntVector2(0, -1);
	public static readonly IntVector2 left = new IntVector2(-1, 0);
	public static readonly IntVector2 right = new IntVector2(1, 0);

	public int x;
	public int y;

	public IntVector2(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	/// <summary>
	/// The four cells sharing an edge with this one: above, right, below, left.
	/// </summary>
	public IntVector2[] GetNeighbors()
	{
		return new[] { this + up, this + right, this + down, this + left };
	}

	public int GetSquaredLength()
	{
		return x * x + y * y;
	}

	public static int SquaredDistance(IntVector2 a, IntVector2 b)
	{
		return (a - b).GetSquaredLength();
	}

	public Vector3 ToVector3()
	{
		return new Vector3(x, y, 0f);
	}

	public static IntVector2 operator +(IntVector2 a, IntVector2 b)
	{
		return new IntVector2(a.x + b.x, a.y + b.y);
	}

	public static IntVector2 operator -(IntVector2 a, IntVector2 b)
	{
		return new IntVector2(a.x - b.x, a.y - b.y);
	}

	public static IntVector2 operator -(IntVector2 v)
	{
		return new IntVector2(-v.x, -v.y);
	}

	public static bool operator ==(IntVector2 a, IntVector2 b)
	{
		return a.x == b.x && a.y == b.y;
	}

	public static bool operator !=(IntVector2 a, IntVector2 b)
	{
		return !(a == b);
	}

	public static implicit operator Vector3(IntVector2 v)
	{
		return v.ToVector3();
	}

	public static explicit operator Vector2(IntVector2 v)
	{
		return new Vector2(v.x, v.y);
	}

	/// <summary>
	/// The cell a point lies on: each coordinate rounded to the nearest integer.
	/// </summary>
	public static explicit operator IntVector2(Vector2 v)
	{
		return new IntVector2(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y));
	}

	public bool Equals(IntVector2 other)
	{
		return this == other;
	}

	public override bool Equals(object obj)
	{
		return obj is IntVector2 && this == (IntVector2)obj;
	}

	public override int GetHashCode()
	{
		return (x * 397) ^ y;
	}

	public override string ToString()
	{
		return "(" + x + ", " + y + ")";
	}
}
