/*
 * Lists the values a view controller's method can be tried with (animation states, health values,
 * directions), for tools that call the method once with each of them.
 */
using System;

[AttributeUsage(AttributeTargets.Method)]
public class OptionsAttribute : Attribute
{
	public readonly object[] options;

	public OptionsAttribute(params object[] options)
	{
		this.options = options;
	}
}
