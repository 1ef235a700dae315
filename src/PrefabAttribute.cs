/*
 * A class-only attribute that carries an optional name; the constructor with no arguments leaves
 * Name null.
 */
using System;

[AttributeUsage (AttributeTargets.Class)]
public class PrefabAttribute : Attribute
{
	public readonly string Name;

	public PrefabAttribute (string name)
	{
		Name = name;
	}

	public PrefabAttribute ()
	{
		Name = null;
	}
}
