/*
 * Whenever the scene draws gizmos, draws a green sphere of radius 0.35 at each stored point.
 */
using UnityEngine;

public class BringDownObjectiveGizmoDrawer : MonoBehaviour
{
    private Vector3[] _points;

    public void SetDrawingPoints(Vector3[] points)
    {
        _points = points;
    }
    
    public void OnDrawGizmos()
    {
        
        // Nothing is drawn until SetDrawingPoints has given an array.
        if (_points != null)
            foreach (var point in _points)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawSphere(point, 0.35f);
            }
    }
}
