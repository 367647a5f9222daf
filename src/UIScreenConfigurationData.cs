/*
 * Pairs a screen's path with its load option. Being serializable, the pair can be stored by Unity
 * as a field.
 */
using System;

[Serializable]
public struct UIScreenConfigurationData
{
	public string path;

	public UIScreenOptions options;
}
