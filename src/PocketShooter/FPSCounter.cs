/*
 * Measures frame rate after a warm-up of 120 frames, averaging per-frame readings over half-second
 * windows. It keeps shared static min, max and running average values. Each window's result is
 * formatted together with the current frame time and written to a UI Text every frame, so
 * fpsTextfield must be assigned.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace PocketShooter
{
	public class FPSCounter : MonoBehaviour
	{
		private const float UPDATE_INTERVAL = 0.5f;
		private const uint WARMUP_FRAMES = 120;

		public Text fpsTextfield;

		public bool IsProfiling { get; private set; }
		public string FPSText { get { return _sb.ToString(); } }

		public float FPS;
	  /// <summary>
	  /// Static, so every counter instance shares and overwrites these values.
	  /// </summary>
	  public static float AvgFPS;
    public static float MinFPS;
    public static float MaxFPS;

		private float _accum = 0; // FPS accumulated over the interval
		private float _frames = 0; // Frames drawn over the interval
		private float _timeleft; // Left time for current interval
		private uint  _totalFrames = 0;
		private uint  _numSamples  = 0;

		private readonly System.Text.StringBuilder _sb = new System.Text.StringBuilder();

		void Awake()
		{
			_timeleft = UPDATE_INTERVAL;
			MinFPS = 60;
			MaxFPS = 0;
			AvgFPS = 0;
		}

		void Update()
		{
			_totalFrames += 1;
			if (_totalFrames < WARMUP_FRAMES)
				return;

			// Update timer
			_timeleft -= Time.deltaTime;

			// Accumulate FPS
			if (Time.deltaTime > 0f)
			{
				_accum += Time.timeScale / Time.deltaTime;
				++_frames;
			}

    	// Update interval
    	if (_timeleft <= 0.0f)
    	{
    		_numSamples  += 1;
    		FPS           = Mathf.FloorToInt(_accum / _frames);
				FPS = FPS < 0 ? 0 : FPS;
    		_timeleft     = UPDATE_INTERVAL;
    		_accum        = 0.0f;
    		_frames       = 0;

				// MinFPS starts at 60, so it can only report 60 or lower.
				MinFPS = Mathf.Min(MinFPS, FPS);
				MaxFPS = Mathf.Max(MaxFPS, FPS);
				// Incremental mean: samples of 60 and then 30 give 60, then 60 + (30 - 60) / 2 =
				// 45.
				AvgFPS = AvgFPS + (FPS - AvgFPS) / _numSamples;

				IsProfiling = true;
    		_sb.Length = 0;
    		_sb.AppendFormat("{0} / {1:00.0} ms", FPS, Time.unscaledDeltaTime * 1000.0f);
   		}

   		UpdateFpsText();
		}

		private void UpdateFpsText ()
		{
			fpsTextfield.text = FPSText;
		}
	}
}
