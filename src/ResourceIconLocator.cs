/*
 * Registers the resource icon it sits on in the meta pool's IconLocator entities under the
 * resource's name, so resource animations fly to it (see ResourceAnimationController). Disabling
 * the component withdraws it, e.g. while a popup shows its own currency HUD.
 */
using System.Linq;
using Entitas;
using UnityEngine;
using UnityEngine.UI;

public class ResourceIconLocator : MonoBehaviour
{
    public ResourceType resourceType;
    public Image icon;

    private void OnEnable()
    {
        Pools.meta.CreateEntity().AddIconLocator(resourceType.ToString(), icon);
    }

    private void OnDisable()
    {
        var metaPool = Pools.meta;
        foreach (var entity in metaPool.GetEntities(MetaMatcher.IconLocator).Where(e => e.iconLocator.image == icon).ToArray())
        {
            metaPool.DestroyEntity(entity);
        }
    }
}
