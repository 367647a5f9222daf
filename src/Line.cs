/*
 * Holds two endpoint positions, p0 and p1, with no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class Line : MonoBehaviour
{
    public Vector3 p0, p1; //endpoints

}
