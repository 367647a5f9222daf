/*
 * A dark overlay with a see-through hole that spotlights what the player should look at. center
 * and size place the hole in canvas units, measured from the overlay's lower-left corner; the size
 * never goes below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighlightMask : MaskableGraphic
{
	[SerializeField] private Vector2 _center;
	[SerializeField] private Vector2 _size;

	public Vector2 center
	{
		get { return _center; }
		set { _center = value; }
	}

	public Vector2 size
	{
		get { return _size; }
		set { _size = new Vector2(Mathf.Max(value.x, 0f), Mathf.Max(value.y, 0f)); }
	}
}
