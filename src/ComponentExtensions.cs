/*
 * Component-level shortcuts: a first-component lookup through ComponentHelper, and a slash-joined
 * hierarchy path.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public static class ComponentExtensions
{
	public static T GetComponentNoAlloc<T>(this Component comp)
		where T : Component
	{
		return ComponentHelper<T>.GetComponentNoAlloc(comp.gameObject);
	}

	/// <summary>
	/// Builds "Root/Parent/Child" from the parent chain, with no leading slash.
	/// </summary>
	public static string GetFullPathName(this Component comp)
	{
		Transform t = comp.transform;
		string pathName = comp.name;
		t = t.parent;
		while (t != null)
		{
			pathName = t.name + "/" + pathName;
			t = t.parent;
		}
		return pathName;
	}
}
