/*
 * Plays the flight of a collected piece to its objective counter in the HUD. When Destroy is added
 * to a collectable that still has a view, Execute clones the piece's GameObject and places the
 * clone beside the HUD panel for that collectable type. It tweens the clone there while it grows,
 * then destroys the clone; the destroyed piece itself is left untouched. The HUD controller is
 * looked up once and cached.
 */
using System.Collections.Generic;

using DG.Tweening;
using Entitas;

using UnityEngine;

public class AnimateObjectiveToHudSystem : ISetPool, IReactiveSystem, IEnsureComponents
{
    private ObjectiveHUDController _objectiveHUD;
    private Pool _core;

    public TriggerOnEvent trigger { get {return CoreMatcher.Destroy.OnEntityAdded();} }

    public IMatcher ensureComponents { get {
            return Matcher.AllOf(CoreMatcher.Collectable, CoreMatcher.PieceViewController, CoreMatcher.Destroy);} }

    private ObjectiveHUDController objectiveHUD
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed controller as null, so the
            // scene is searched again after the HUD is torn down.
            if (_objectiveHUD == null)
            {
                _objectiveHUD = GameObject.FindObjectOfType<ObjectiveHUDController>();
            }
            return _objectiveHUD;
        }
    }

    public void SetPool(Pool pool)
    {
        _core = pool;
    }


    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities)
        {
            FlyToHUD(e);
        }
    }
    
    private GameObject FlyToHUD(Entity e)
    {
        GameObject originalStagedObject = e.pieceViewController.viewController.gameObject;
        CollectablePanel collectablePanel = GetTargetPanel(e.collectable.type);
        // A collectable type with no HUD panel gets no animation.
        if (collectablePanel == null)
        {
            return null;
        }
        GameObject targetObject = collectablePanel.gameObject;
        GameObject go = GameObject.Instantiate(originalStagedObject);
        go.name = "aaa";
        // The clone is parented to the panel's parent, and its world position and scale are then
        // copied, so it starts exactly over the board piece.
        go.transform.parent = targetObject.transform.parent;
        go.transform.localScale = originalStagedObject.transform.localScale;
        go.transform.position = originalStagedObject.transform.position;
        go.transform.localRotation = Quaternion.identity;
        // Layer 5 is Unity's built-in UI layer.
        go.layer = 5;
        InitializeView(go);
        Vector2 targetScale = (Vector2.one*150f);
        float jumpPower = 5f;
        var pos = new Vector3();
        Camera cameraProp = GameObject.Find("Camera").GetComponent<Camera>();
        Camera CameraLM = GameObject.Find("Main Camera").GetComponent<Camera>();

        pos = targetObject.transform.position;
        Sequence seq = DOTween.Sequence();

        // The Y move is appended at time 0 and the X move and scale are inserted at 0, so all
        // three run together for 5 seconds. The callback appended after them fires when the flight
        // ends.
        seq.Append(go.transform.DOMoveY(pos.y,jumpPower));
        seq.Insert(0f, go.transform.DOMoveX(pos.x, jumpPower).SetEase(Ease.InSine));
        seq.Insert(0f, go.transform.DOScale(targetScale, jumpPower));

        seq.AppendCallback(()=>
        {
            GameObject.Destroy(go);
        });
        return go;
    }

    private void InitializeView(GameObject viewGameObject)
    {
        var viewController = viewGameObject.GetComponent<PieceController>();
        var healthViewController = viewController as IInitWithHealthController;
        if (healthViewController != null)
        {
            healthViewController.Init(1);
            return;
        }
    }

    private CollectablePanel GetTargetPanel(CollectableType collectableType)
    {
        Dictionary<CollectableType,CollectablePanel> targetPanels = objectiveHUD.GetCollectablePanels();
        CollectablePanel targetPanel = null;
        if (targetPanels.TryGetValue(collectableType, out targetPanel))
        {
            return targetPanel;
        }
        return null;
    }
}
