/*
 * The UI canvas: its camera and its root rect, for mapping world points onto the UI.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

[Meta, SingleEntity]
public class UIRootComponent : IComponent
{
	public Camera camera;
	public RectTransform rectTransform;
}
