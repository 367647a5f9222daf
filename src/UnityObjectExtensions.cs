/*
 * Extension methods on engine objects. CloneInHierarchy copies a template component's object under the same
 * parent (templates are often kept hidden, so the copy is switched on) and returns the copy's
 * component. InstantiatePfx creates each effect prefab of a list at a position; ApplyMaterial then
 * gives the created effects (or the given objects) a material through their ApplyColorMaterial
 * components. GetTextMesh finds the label text of a button.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class UnityObjectExtensions
{
    public static T CloneInHierarchy<T>(this T template, bool worldPositionStays = false) where T : Component
    {
        var copy = Object.Instantiate(template.gameObject, template.transform.parent, worldPositionStays);
        copy.SetActive(true);
        return copy.GetComponent<T>();
    }

    public static TextMeshProUGUI GetTextMesh(this Button button)
    {
        return button.GetComponentInChildren<TextMeshProUGUI>(true);
    }

    public static List<GameObject> InstantiatePfx(this GameObject[] effectPrefabs, Vector3 position)
    {
        var effects = new List<GameObject>();
        if (effectPrefabs != null)
        {
            foreach (var prefab in effectPrefabs)
            {
                if (prefab != null)
                {
                    effects.Add(Object.Instantiate(prefab, position, Quaternion.identity));
                }
            }
        }
        return effects;
    }

    public static void ApplyMaterial(this IEnumerable<GameObject> objects, Material material)
    {
        foreach (var gameObject in objects)
        {
            foreach (var target in gameObject.GetComponentsInChildren<ApplyColorMaterial>(true))
            {
                target.ApplyMaterial(material);
            }
        }
    }

    public static void ApplyMaterial(this IEnumerable<Component> components, Material material)
    {
        foreach (var component in components)
        {
            foreach (var target in component.GetComponents<ApplyColorMaterial>())
            {
                target.ApplyMaterial(material);
            }
        }
    }
}
