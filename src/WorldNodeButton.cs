/*
 * Base for clickable world-map nodes: the input controller calls OnButtonDown and OnButtonUp
 * around a press and calls OnClick on a completed click, and only OnClick must be supplied.
 */
using Entitas;

using UnityEngine;

public abstract class WorldNodeButton : MonoBehaviour
{
  public string nodeId;

  private Entity _worldNodeEntity;
  public Entity worldNodeEntity
  {
    get { return _worldNodeEntity; }
  }

  [SerializeField]
  private Transform _focusAnchor;

  /// <summary>
  /// Falls back to the button's own transform when no anchor is assigned.
  /// </summary>
  public virtual Transform focusAnchor
  {
    get { return _focusAnchor != null ? _focusAnchor : transform; }
  }

  public void SetEntity(Entity entity)
  {
    _worldNodeEntity = entity;
  }

  public virtual void Init()
  {
  }

  public abstract void OnClick();

  public virtual void OnButtonDown()
  {
  }

  public virtual void OnButtonUp()
  {
  }

}
