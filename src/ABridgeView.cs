/*
 * Base view for a bridge between map areas. It holds four root objects whose direct children are
 * the main and side path segments and their decorations, plus the start, end and connection
 * objects. Start hides the side children and keeps the main ones visible, and
 * UnlockSidePathSegments shows all four groups. AddPathElement parents an element under the root
 * for its PathElements kind, first destroying any child with the same name so the new element
 * replaces it. ClearMeshes destroys every child of the four roots, and SetBridgeFinished does
 * nothing here so subclasses can override it.
 */
using DG.Tweening;
using RSG;
using UnityEngine;

public abstract class ABridgeView : MonoBehaviour
{
    public GameObject bridgeStart;

    public GameObject bridgeEnd;

    public GameObject pathMainSegRoot;
    public GameObject pathSideSegRoot;
    public GameObject pathMainDecoRoot;
    public GameObject pathSideDecoRoot;

    public GameObject connectionSegment;

    /// <summary>
    /// Runs once when the component starts, so a bridge begins with only its main path and main
    /// decorations active.
    /// </summary>
    void Start()
    {
        LockSideSegments();
    }

    public virtual void SetBridgeFinished(bool status)
    { }
    
    public void UnlockSidePathSegments()
    {
        SwitchTransformEnable(pathMainSegRoot.transform, true);
        SwitchTransformEnable(pathSideSegRoot.transform, true);
        SwitchTransformEnable(pathMainDecoRoot.transform, true);
        SwitchTransformEnable(pathSideDecoRoot.transform, true);
    }

    public void LockSideSegments()
    {
        SwitchTransformEnable(pathMainSegRoot.transform, true);
        SwitchTransformEnable(pathSideSegRoot.transform, false);
        SwitchTransformEnable(pathMainDecoRoot.transform, true);
        SwitchTransformEnable(pathSideDecoRoot.transform, false);
    }

    public void ClearMeshes()
    {
        // Child counts are read before any deletion, so each root is emptied by the count it had
        // on entry; roots with no children are skipped.
        int pathMainSegChildren = pathMainSegRoot.transform.childCount;
        int pathSideSegChildren = pathSideSegRoot.transform.childCount;
        int pathMainDecoChildren = pathMainDecoRoot.transform.childCount;
        int pathSideDecoChildren = pathSideDecoRoot.transform.childCount;

        int[] pathChildrenArr = new int[] {
            pathMainSegChildren,
            pathSideSegChildren,
            pathMainDecoChildren,
            pathSideDecoChildren
        };
        GameObject[] obj = new GameObject[] {
            pathMainSegRoot,
            pathSideSegRoot,
            pathMainDecoRoot,
            pathSideDecoRoot
        };

        for (int i = 0; i < pathChildrenArr.Length; i++)
        {
            if (pathChildrenArr[i] > 0)
            {
                DeleteMeshes(obj[i], pathChildrenArr[i]);
            }
        }
    }

    void DeleteMeshes(GameObject root, int count)
    {
        // Walks from the last index down because DestroyImmediate removes a child at once and
        // would shift later indices; with 3 children it deletes index 2, then 1, then 0.
        for (int i = count - 1; i >= 0; i--)
        {
            Transform child = root.transform.GetChild(i);
            DestroyImmediate(child.gameObject);
        }
    }

    public void AddPathElement(GameObject pathElementGo, PathElements type)
    {
        // A type outside these four cases leaves the element unparented.
        switch (type)
        {
            case PathElements.MainPathSegment:
                ParentGoToRoot(pathMainSegRoot, pathElementGo);
                break;
            case PathElements.SidePathSegment:
                ParentGoToRoot(pathSideSegRoot, pathElementGo);
                break;
            case PathElements.MainPathDeco:
                ParentGoToRoot(pathMainDecoRoot, pathElementGo);
                break;
            case PathElements.SidePathDeco:
                ParentGoToRoot(pathSideDecoRoot, pathElementGo);
                break;
        }
    }

    void ParentGoToRoot(GameObject rootObj, GameObject objToAdd)
    {
        // Does nothing when either object is null.
        if (rootObj != null && objToAdd != null)
        {
            var root = rootObj.transform;
            var children = root.childCount;
            for (int i = 0; i < children; i++)
            {
                Transform child = root.GetChild(i);
                if (child != null)
                {
                    // Children are matched by name only, so adding an element named like an
                    // existing child replaces that child.
                    if (child.name == objToAdd.name)
                    {
                        DestroyImmediate(child.gameObject);
                        children = root.childCount;
                    }
                }
            }

            // Assigning parent keeps the element's world position rather than its local one.
            objToAdd.transform.parent = rootObj.transform;
        }
    }

    /// <summary>
    /// Only direct children are toggled; the root keeps its own active state.
    /// </summary>
    private void SwitchTransformEnable(Transform root, bool setTo)
    {
        int count = root.childCount;
        for (int i = 0;  i < count; i++)
        {
            var trans = root.GetChild(i);
            trans.gameObject.SetActive(setTo);
        }
    }
}
