/*
 * Assigns the given material to this object's Renderer, replacing its current one.
 */
using UnityEngine;

public class ApplyColorMaterial : MonoBehaviour
{
    public void ApplyMaterial(Material material)
    {
        GetComponent<Renderer>().material = material;
    }
}
