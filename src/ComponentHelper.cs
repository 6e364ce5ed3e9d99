/*
 * Returns the first T on an object, on its children or up its parent chain, filling one reused
 * list per T instead of allocating arrays.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ComponentHelper<T>
	where T : Component
{
	// Cache working variables for speed
	private static List<T> results = new List<T>(8);

	public static T GetComponentNoAlloc(GameObject gameObject)
	{
		T component = default(T);

		gameObject.GetComponents<T>(results);

		if (results.Count > 0)
			component = results[0];

		// Clearing before returning keeps the shared list from holding component references
		// between calls.
		results.Clear();

		return component;
	}

	public static T GetComponentInChildrenNoAlloc(GameObject gameObject)
	{
		T component = default(T);

		gameObject.GetComponentsInChildren<T>(results);

		if (results.Count > 0)
			component = results[0];

		results.Clear();

		return component;
	}

	public static T GetComponentInParentsNoAlloc(GameObject gameObject)
	{
		T component = default(T);
		Transform t = gameObject.transform;

		do
		{
			// The walk starts at the object itself and clears the list at each level, so the
			// nearest object holding a T wins.
			results.Clear();
			t.gameObject.GetComponents<T>(results);

			if (results.Count > 0)
			{
				component = results[0];
				break;
			}

			t = t.parent;
		} while (t != null);

		results.Clear();

		return component;
	}
}
