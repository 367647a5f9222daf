/*
 * Extension helpers for the world map camera. They map world positions to fractions of the
 * camera's bounds, cast a screen point onto the map through two 2D line intersections, and damp
 * values pushed past their limits with a rubber-band curve. The vertical bounds bottom and top are
 * 2D points whose x is world z and whose y is world y, while left and right bound world x.
 */
using UnityEngine;

public static class CameraControllerHelper
{
    /// <summary>
    /// Converts world position to screen coordinates between 0 and 1
    /// </summary>
    /// <returns>Screen coordinates</returns>
    /// <param name="worldPos">World position.</param>
    public static Vector2 WorldPosToCameraCoordinates(this WorldMapCameraController cameraController, Vector3 worldPos)
    {
        // Example: left 0 and right 10 with x 5 give 0.5; positions outside the bounds give values
        // below 0 or above 1.
        float horizontalPercentage = (worldPos.x - cameraController.left) / (cameraController.right - cameraController.left);
        float verticalPercentage = (worldPos.z - cameraController.bottom.x) / (cameraController.top.x - cameraController.bottom.x);

        return new Vector2(horizontalPercentage, verticalPercentage);
    }

    /// <summary>
    /// Transforms a point from screen space into world space.
    /// </summary>
    /// <param name="cameraController">Camera controller.</param>
    /// <param name="screenPoint">Screen point.</param>
    public static Vector3 ScreenToWorldPoint(this WorldMapCameraController cameraController, Vector3 screenPoint)
    {
        // use projection
        Ray ray = cameraController.camera.ScreenPointToRay(screenPoint);
        // The ray is projected onto the z-y plane so it can be intersected with the vertical axis
        // line starting at bottom.
        Vector2 start = new Vector2(ray.origin.z, ray.origin.y);
        Vector2 direction = new Vector2(ray.direction.z, ray.direction.y);
        float alpha = CalculateFirstIntersectionParameter(cameraController.bottom, cameraController.yAxis, start, direction);
        Vector2 intermediatePointOnVerticalAxis = cameraController.bottom + alpha * cameraController.yAxis;
        Vector2 horiVertex = new Vector2(cameraController.left, intermediatePointOnVerticalAxis.y);

        // beta is the parameter along xAxis from the left edge at the height just found, and it is
        // used below as a fraction of left to right.
        float beta = CalculateFirstIntersectionParameter(horiVertex, cameraController.xAxis, ray.origin, ray.direction);

        Vector2 finalVertical = cameraController.bottom + (cameraController.top - cameraController.bottom) * alpha;
        // The result's x comes from beta, and its y and z come from the alpha point between bottom
        // and top.
        return new Vector3(cameraController.left + (beta * (cameraController.right - cameraController.left)), finalVertical.y, finalVertical.x);
    }

    public static Vector3 WorldToScreenPoint(this WorldMapCameraController cameraController, Vector3 worldPoint)
    {
        return cameraController.camera.WorldToScreenPoint(worldPoint);
    }

    /// <summary>
    /// Solves p1 + t*d1 = p2 + s*d2 for t using 2D cross products. Example: p1 (0,0), d1 (1,0), p2
    /// (2,-1) and d2 (0,1) give 2 / 1 = 2, the point (2,0). Parallel directions make the
    /// denominator zero.
    /// </summary>
    public static float CalculateFirstIntersectionParameter(Vector2 p1, Vector2 d1, Vector2 p2, Vector2 d2)
    {
        return (d2.x * (p1.y - p2.y) + d2.y * (p2.x - p1.x)) / (d1.x * d2.y - d1.y * d2.x);
    }

    public static float GetRubberValue01(float value, float speed)
    {
        // Inside 0..1 the value passes through unchanged, and beyond that range the overshoot
        // grows logarithmically. With speed 0.5, 10 gives 1.5 and -9 gives -0.5, and both branches
        // meet the identity at 1 and 0.
        if (value > 1)
        {
            return Mathf.Log10(value) * speed + 1;
        }
        else if (value < 0)
        {
            return -Mathf.Log10((1 - value)) * speed;
        }
        else
        {
            return value;
        }
    }

    public static float GetRubberValue(float value, float speed, float min, float max)
    {
        // Example with min 0, max 10 and speed 1: 100 gives range01 10 and returns 11, while -90
        // gives range01 -9 and returns -1.
        var range01 = (value - min) / (max - min);
        if (value > max)
        {
            return max + Mathf.Log10(range01) * speed;
        }
        else if (value < min)
        {
            return min - Mathf.Log10((1 - range01)) * speed;
        }
        else
        {
            return value;
        }
    }
}
