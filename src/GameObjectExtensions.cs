/*
 * GameObject shortcuts: allocation-free first-component lookups through ComponentHelper, a
 * slash-joined hierarchy path, interface-typed lookups, and destroying the first T found among
 * children.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public static class GameObjectExtensions
{
	public static T GetComponentNoAlloc<T>(this GameObject gameObject)
		where T : Component
	{
		return ComponentHelper<T>.GetComponentNoAlloc(gameObject);
	}

	public static T GetComponentInChildrenNoAlloc<T>(this GameObject gameObject)
		where T : Component
	{
		return ComponentHelper<T>.GetComponentInChildrenNoAlloc(gameObject);
	}

	public static string GetFullPathName(this GameObject go)
	{
		Transform t = go.transform;
		string pathName = go.name;
		t = t.parent;
		while (t != null)
		{
			pathName = t.name + "/" + pathName;
			t = t.parent;
		}
		return pathName;
	}

	public static T GetComponentWithInterface<T>(this GameObject gameObject) where T : class
	{
		// The Type overload lets T be an interface, and the as cast gives null when nothing
		// matches.
		return gameObject.GetComponent(typeof(T)) as T;
	}

	/// <summary>
	/// It is up to the caller to handle logging etc.
	/// </summary>
	/// <returns>If gameObject has a T.</returns>
	/// <param name="gameObject">Game object.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T GetComponentWithInterfaceInParents<T>(this GameObject gameObject) where T : class
	{
		return gameObject.GetComponentInParent(typeof(T)) as T;
	}

	public static bool DestroyComponentInChildren<T>(this GameObject gameObject)
		where T : Component
	{
		T c = gameObject.GetComponentInChildrenNoAlloc<T>();
		if (c == null)
			return false;
		// Object.Destroy takes effect at the end of the frame, so c can still be found until then.
		// The return value tells whether any T was found.
		Object.Destroy(c);
		return true;
	}
}
