/*
 * Shows a UI mask that highlights a piece's screen position while ScreenPositionHighlight entities
 * exist in the core pool. Adding an entity starts a coroutine that measures the piece's position
 * and waits for the entity's delay. If the entity is still in the group after the wait, the
 * coroutine activates the mask centred on that position. Removing any entity hides the mask. One
 * mask instance is shared: it is created under the UI root on first use and destroyed in
 * OnDisable.
 */
using Entitas;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PositionHighlightController : MonoBehaviour {

  public GameObject _positionHighlightMaskPrefab;
  Group _positionHighlights;
  GameObject _maskInstance;

  GameObject maskInstance
  {
    // Any read of maskInstance may instantiate the mask. The mask is parented to the UI root, and
    // its zero offsets make it fill its anchors.
    get {
      if(_maskInstance == null) {
        _maskInstance = Instantiate(_positionHighlightMaskPrefab);
        Transform parentTransform = Pools.meta.uIRoot.rectTransform.transform;
        _maskInstance.transform.parent = parentTransform;
        _maskInstance.transform.localScale = Vector3.one;
        _maskInstance.transform.localPosition = Vector3.zero;

        RectTransform maskTransform = _maskInstance.GetComponent<RectTransform>();
        maskTransform.offsetMin = Vector2.zero;
        maskTransform.offsetMax = Vector2.zero;
        maskTransform.anchoredPosition = Vector2.zero;
      }

      return _maskInstance;
    }
    set {
      _maskInstance = value;
    }
  }

  void OnEnable() {
    _positionHighlights = Pools.core.GetGroup(CoreMatcher.ScreenPositionHighlight);
    _positionHighlights.OnEntityAdded += this.HandlePositionHighlightAdded;
    _positionHighlights.OnEntityRemoved += this.HandlePositionHighlightRemoved;
  }

  void HandlePositionHighlightAdded(Group group, Entity entity, int index, IComponent component)
  {
    StartCoroutine(HighlightCoroutine(entity));
  }

  IEnumerator HighlightCoroutine(Entity entity)
  {
    float delay = entity.screenPositionHighlight.delay;
    HighlightMask highlight = maskInstance.GetComponent<HighlightMask>();
    RectTransform canvas = Pools.meta.uIRoot.rectTransform;
    GameObject targetGameObject = entity.screenPositionHighlight.entityToHighlight.pieceViewController.viewController.gameObject;

    // calculate position relative to canvas
    var screenToCanvas = Screen.height / canvas.rect.height;
    // Screen coordinates are divided by the screen-to-canvas height ratio to give canvas units.
    // For example, a 2160-pixel screen over a 1080-unit canvas halves the point. The position is
    // taken before the wait, so movement during the delay is not followed.
    Vector2 highlightCenter = (Vector2)Camera.main.WorldToScreenPoint(targetGameObject.transform.position) / screenToCanvas;

    yield return new WaitForSeconds(delay);

    // If the entity was removed during the delay, the mask is left as it is.
    if (!_positionHighlights.ContainsEntity(entity)) {
      yield break;
    }

    maskInstance.SetActive(true);
    highlight.size = new Vector2(250f, 250f);
    highlight.center = highlightCenter;
  }

  void HandlePositionHighlightRemoved(Group group, Entity entity, int index, IComponent component)
  {
    // The shared mask is hidden even when other highlight entities are still in the group.
    maskInstance.SetActive(false);
  }

  void OnDisable() {
    if (_positionHighlights != null) {
      _positionHighlights.OnEntityAdded -= this.HandlePositionHighlightAdded;
      _positionHighlights.OnEntityRemoved -= this.HandlePositionHighlightRemoved;
    }

    // manual destroy, as Destroy waits
    // till end of frame which closes
    // scene too late.
    if (_maskInstance!=null) {
      DestroyImmediate(_maskInstance);
    }
  }
}
