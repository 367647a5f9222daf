/*
 * Registers this object's Image in the meta pool under the name of its icon type for as long as
 * the object is enabled. On enable, existing entries with the same key are destroyed with a
 * warning, so one entry per key remains.
 */
using System.Linq;
using Entitas;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class IconLocator : MonoBehaviour
{
    public enum IconType
    {
        Inventory
    }

    Pool _metaPool;

    private Image _image;
    /// <summary>
    /// Fetches the Image once and caches it on first use.
    /// </summary>
    private Image image => _image ? _image : _image = gameObject.GetComponent<Image>();

    public IconType iconType;

    void OnEnable()
    {
        _metaPool = Pools.meta;

        var query = from e in _metaPool.GetEntities(MetaMatcher.IconLocator) where e.iconLocator.key == iconType.ToString() select e;

        foreach (var entity in query)
        {
            _metaPool.DestroyEntity(entity);
            NLog.Log.Warn("Duplicate IconLocator Entity found", $"IconLocator for IconType {iconType} already exists");
        }

        _metaPool.CreateEntity().AddIconLocator(iconType.ToString(), image);
    }

    void OnDisable()
    {
        // The pool is null only if OnEnable never ran.
        if (_metaPool != null)
        {
            // Only entries that point at this Image are removed, so an entry made since then by
            // another locator with the same key is kept.
            var query = from e in _metaPool.GetEntities(MetaMatcher.IconLocator) where e.iconLocator.key == iconType.ToString() && e.iconLocator.image == image select e;

            foreach (var entity in query)
            {
                _metaPool.DestroyEntity(entity);
            }
        }
    }
}
