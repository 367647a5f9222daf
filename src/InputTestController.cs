/*
 * Test behaviour that logs a start message and then, each frame, logs the mouse position when the
 * left button goes down, is held, or goes up.
 */
using UnityEngine;

public class InputTestController : MonoBehaviour
{
    void Start()
    {
        Debug.Log("InputTestController START");
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("*** INPUT DOWN *** " + Input.mousePosition);
        }
        if (Input.GetMouseButton(0))
        {
            Debug.Log("*** INPUT *** " + Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0))
        {
            Debug.Log("*** INPUT UP *** " + Input.mousePosition);
        }         
    }
}
