/*
 * Meta-pool component pairing a lookup key with a UI Image.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine.UI;

[Meta]
public class IconLocatorComponent : IComponent
{
    public string key;
    public Image image;
}
