/*
 * Resolves a "Root/child/path" string to a transform by matching the root name and then searching
 * below that root.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public static class SceneExtensions
{
	public static Transform FindObject(this Scene scene, string path)
	{
		int index = path.IndexOf("/");
		string hierarchyName = index > 0 ? path.Substring(0, index) : path;
		GameObject[] objects = scene.GetRootGameObjects();
		for (int n = 0; n < objects.Length; ++n)
		{
			// Only the first root with that name is tried, and a miss below it returns null.
			if (objects[n].name == hierarchyName)
			{
				if (index > 0)
				{
					// Find receives the part after the slash, "child/path".
					return objects[n].transform.Find(path.Substring(index + 1));
				}
				else
				{
					return objects[n].transform;
				}
			}
		}

		return null;
	}
}
