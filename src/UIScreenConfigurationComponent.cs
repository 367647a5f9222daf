/*
 * How a UI screen was opened: its resource path, its options and the scene root it belongs to.
 */
using Entitas;
using UnityEngine;

[Meta]
public class UIScreenConfigurationComponent : IComponent
{
	public string path;
	public UIScreenOptions options;
	public GameObject sceneRoot;
}
