/*
 * An image with colour effects: desaturation (0 keeps the colours, 1 turns them grey) and a fill
 * colour laid over the image with a fill intensity (0 none, 1 the fill colour only). Both amounts
 * are kept within 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorFxImage : Image
{
	[SerializeField] private float _desaturation;
	[SerializeField] private Color _fillColor = Color.white;
	[SerializeField] private float _fillIntensity;

	public float desaturation
	{
		get { return _desaturation; }
		set { _desaturation = Mathf.Clamp01(value); }
	}

	public void SetDesaturation(float value)
	{
		desaturation = value;
	}

	public void SetFillColor(Color color)
	{
		_fillColor = color;
	}

	public void SetFillIntensity(float value)
	{
		_fillIntensity = Mathf.Clamp01(value);
	}
}
