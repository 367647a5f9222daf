/*
 * Scatters points around its object's position with a normal-style random spread. Each point gets
 * separate x and z offsets from GaussPos, while y stays at the centre height. With debug on, it
 * also runs in the editor, makes a fresh set every frame and draws each point as a short blue ray.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class GaussianDistributor : MonoBehaviour
{
    public bool    debug        = false;
    public Vector3[] positions;
    public Vector3 test;
    //point amounts
    public int pointAmount = 15;

    //How squished or wide the spread is.
    public float standardDeviation = 1f;

    //The mean for the gaussian - offsets from the center position
    public float meanAverage = 0.5f;

    private void Update()
    {
        if (debug)
        {
            GeneratePositions();
            DebugPositions();
        }
    }

    /// <summary>
    /// Lets the inspector's context menu make one set of positions without turning debug on.
    /// </summary>
    [ContextMenu("Generate Positions")]
    public void GeneratePositions()
    {
        positions = GaussPositions(transform.position, pointAmount, standardDeviation, meanAverage);
    }

    //Scatters points around the centre using a Gauss-like distribution (polar method)
    public Vector3[] GaussPositions(Vector3 centre, int pointAmount, float deviation, float mean)
    {
        var arr = new Vector3[pointAmount];

        for (int i = 0; i < pointAmount; i++)
        {
            float x  = GaussPos(deviation, mean);
            float z  = GaussPos(deviation, mean);
            var   v3 = new Vector3(centre.x + x, centre.y, centre.z + z);

            arr[i] = v3;
        }

        return arr;
    }

    private float GaussPos(float deviation, float mean)
    {
        float x1, x2, w;
        // Rejection step of the polar method: pairs are drawn again until w falls strictly below
        // 1.
        do
        {
            x1 = 2f * UnityEngine.Random.Range(-1f, 1f) - 1f;
            x2 = 2f * UnityEngine.Random.Range(-1f, 1f) - 1f;
            w  = x1 * x1 + x2 * x2;
        } while (w >= 1f);

        // In the polar method, x1 * w gives the normally spread sample; the matching second sample
        // from x2 is not used.
        w = Mathf.Sqrt(-2f * Mathf.Log(w) / w);

        deviation = deviation / 3f;

        return x1 * w * deviation + mean;
    }

    private void DebugPositions()
    {
        if (positions.Length > 0)
        {
            for (int i = 0; i < positions.Length; i++)
            {
                // Rays are one unit long and appear in the Scene view.
                Debug.DrawRay(positions[i], Vector3.up, Color.blue);
            }
        }
    }
}
