/*
 * Stores a list of path points, each created with handleAmount handles.
 */
using System.Collections.Generic;
using UnityEngine;

public class LinePath : MonoBehaviour
{
    public List<LinePathPoint> linePathPoints;
    public int handleAmount = 2;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void AddPoint(Vector3 pos)
    {
        if (linePathPoints == null)
        {
            linePathPoints = new List<LinePathPoint>();
        }
        // Each axis is shifted by a random amount from 1 to 10, so adding at (0,0,0) can store
        // (3.2, 9.7, 1.5); the point never lands exactly at pos.
        var variousScale = new Vector3(Random.Range(1f, 10f), Random.Range(1f, 10f), Random.Range(1f, 10f));
        var point = new LinePathPoint(pos + variousScale, handleAmount);
        linePathPoints.Add(point);
        Debug.Log(point.position);
    }
}
