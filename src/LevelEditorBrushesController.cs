/*
 * Resets the brush hierarchy on Awake, in edit mode too. Every grandchild marker is hidden, and
 * all of them except the one named Background are rescaled to one.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LevelEditorBrushesController : MonoBehaviour
{
    private const string backgroundName = "Background";
    void Awake()
    {
        foreach (Transform layerMarker in transform)
        {
            foreach (Transform marker in layerMarker)
            {
                marker.gameObject.SetActive(false);
                
                if(marker.name != backgroundName)
                {
                    marker.localScale = Vector3.one;
                }
            }

            // Layer objects that carry a LevelEditorSymbol are also rescaled to one.
            if(layerMarker.GetComponent<LevelEditorSymbol>())
            {
                layerMarker.localScale = Vector3.one;
            }
        }
        
    }
}
