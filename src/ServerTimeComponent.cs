/*
 * Single meta component that stores a server time as a DateTime.
 */
using System;
using Entitas.CodeGenerator;

[Meta, SingleEntity]
public class ServerTimeComponent : Entitas.IComponent
{
	public DateTime time;
}
