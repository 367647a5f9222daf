/*
 * Reveals the objects in orderedList one at a time, switching on the next one each time
 * timeBetweenFadeIn seconds of frame time have built up. OnEnable starts the sequence, Update
 * drives it through fadeInFlowers and fadeInTimer, and OnDisable hides every entry again if the
 * sequence has not finished. The component also runs in the editor, where it draws the posLeft and
 * posRight points as linked debug lines.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DistanceEnable : MonoBehaviour
{
    public bool       DebugDistanceConnection = true;
    public float      timeBetweenFadeIn       = 0.05f;
    public float      normalizerValue         = 1f;
    public float      centerSplitOffset       = 0f;
    public int        sidepathsAvgRange       = 3;
    public GameObject[] orderedList = new GameObject[] { };
    public Vector3[]    posLeft     = new Vector3[]    { };
    public Vector3[]    posRight    = new Vector3[]    { };

    private          bool         _fadingIn      = false;
    private          float        _timer;
    private          int          _counter;
    /// <summary>
    /// Serialized, so a finished reveal is saved with the object; once true, OnEnable no longer
    /// restarts the sequence and OnDisable no longer hides anything.
    /// </summary>
    [SerializeField] private bool _hasFaded;
    private GameObject[]          _orderedLeft = new GameObject[] { };
    private GameObject[]          _orderedRight = new GameObject[] { };

    private void OnEnable()
    {
        if (!_hasFaded)
        {
            _fadingIn = true;
        }
    }

    private void OnDisable()
    {
        if (!_hasFaded) DisableAll();
    }

    private void Update()
    {
        // Application.isEditor is also true in play mode inside the editor, so the lines show up
        // there too, in the Scene view.
        if (Application.isEditor && DebugDistanceConnection && orderedList != null && orderedList.Length > 0)
        {
            for (int i = 0; i < posLeft.Length; i++)
            {
                if (i + 1 < posLeft.Length)
                {
                    var p0 = posLeft[i];
                    var p3 = posLeft[i + 1];

                    Debug.DrawLine(p0, p3, Color.cyan);
                    Debug.DrawRay(p0, Vector3.up * 5, Color.red);
                }
            }

            for (int i = 0; i < posRight.Length; i++)
            {
                if (i + 1 < posRight.Length)
                {
                    var p0 = posRight[i];
                    var p3 = posRight[i + 1];

                    Debug.DrawLine(p0, p3, Color.yellow);
                    Debug.DrawRay(p0, Vector3.up * 5, Color.blue);
                }
            }
        }

        if (_fadingIn)
        {
            fadeInFlowers();
        }
    }

    private void fadeInFlowers()
    {
        if (orderedList != null && orderedList.Length > 0)
        {
            // At most one object is switched on per frame. Example: with 0.05 s steps at 60 fps
            // (about 0.0167 s per frame), an object appears roughly every third or fourth frame,
            // so 20 flowers take about one second.
            if (fadeInTimer(timeBetweenFadeIn))
            {
                GameObject obj = orderedList[_counter];

                if (obj != null)
                {
                    obj.SetActive(true);
                }

                _counter++;
            }

            // Once the last entry is on, the flags stop Update from calling this again and mark
            // the reveal as done.
            if (_counter >= orderedList.Length)
            {
                _counter = 0;

                _fadingIn  = false;
                _hasFaded = true;
            }
        }
    }

    private bool fadeInTimer(float stepDuration)
    {
        _timer += UnityEngine.Time.deltaTime;

        if (_timer >= stepDuration)
        {
            // Resetting to zero drops any overshoot, so a slow frame never lets the next steps
            // catch up early.
            _timer = 0f;

            return true;
        }

        return false;
    }

    private void DisableAll()
    {
        if (orderedList != null && orderedList.Length > 0)
        {
            for (int i = 0; i < orderedList.Length; i++)
            {
                GameObject obj = orderedList[i];

                if (obj != null)
                {
                    orderedList[i].SetActive(false);
                }
            }
        }
    }
}
