/*
 * Describes Unity objects for logs and tells apart four states of a reference: a real null, an
 * instance ID of 0 reported as an unassigned serialized field, a destroyed object that Unity's ==
 * treats as null, and a live object. It also tests hierarchy membership, finds the outermost
 * component of a type up the parent chain, and lists array contents by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Linq;
using Object = UnityEngine.Object;
using Type = System.Type;

public static class ObjectUtils
{
	public static bool IsChildOfAnyOf(Transform t, GameObject[] possibleParents)
	{
		for (int i = 0, length = possibleParents.Length; i < length; i++)
		{
			GameObject parent = possibleParents[i];
			// IsChildOf also counts the transform itself, so t matches when it is one of the
			// listed objects.
			if (t.IsChildOf(parent.transform))
			{
				return true;
			}
		}
		return false;
	}

	public static T GetTopComponentInParents<T>(Transform t) where T : Component
	{
		T topComponent = default(T);
		T component = default(T);

		do
		{
			// GetComponentInParent includes the starting transform, so the search resumes from the
			// found component's parent. With T on Root and on Child, starting at Child ends at
			// Root.
			component = t.GetComponentInParent<T>();
			if (component == null)
				break;
			topComponent = component;
			t = component.transform.parent;
		} while (t != null);

		return topComponent;
	}

	public static string ObjectInfo(Object obj) {
		if (ReferenceEquals(obj, null)) {
			return "null";
		}
		else if (obj.GetInstanceID() == 0) {
			return "unassigned serialized field";
		}
		else if (obj == null) {
			// The destroyed branch shows the type name where the live branch shows name. IDs print
			// as 8 hex digits, so 255 becomes 000000FF.
			return string.Format("{1} '{0}' ID:{2:X08} destroyed!", obj.GetType().Name, obj.GetType().Name, obj.GetInstanceID());
		}
		else {
			return string.Format("{1} '{0}' ID:{2:X08}", obj.name, obj.GetType().Name, obj.GetInstanceID());
		}
	}

	public static string ObjectName(Object obj) {
		if (ReferenceEquals(obj, null)) {
			return "null";
		}
		else if (obj.GetInstanceID() == 0) {
			return "unassigned serialized field";
		}
		else if (obj == null) {
			return string.Format("{1} '{0}' ID:{2:X08} destroyed!", obj.GetType().Name, obj.GetType().Name, obj.GetInstanceID());
		}
		else {
			return string.Format("'{0}'", obj.name);
		}
	}

	public static string FullPathName(GameObject obj) {
		if (obj == null) {
			return ObjectName(obj);
		}
		else {
			// Unlike GetFullPathName, the result starts with a slash: "/Root/Child".
			string name = "/" + obj.name;
			while (obj.transform.parent != null) {
				obj = obj.transform.parent.gameObject;
				name = "/" + obj.name + name;
			}
			return name;
		}
	}

	public static string ObjectInfo(string description, Object obj) {
		if (ReferenceEquals(obj, null)) {
			return "null";
		}
		else if (obj.GetInstanceID() == 0) {
			return "unassigned serialized field";
		} else if (obj == null) {
			// This overload prints the instance ID in decimal, unlike the hex of ObjectInfo(obj).
			return string.Format("{0} '{1}' (type {2}) (ID:{3}) destroyed!", description, obj.GetType().Name, obj.GetType().Name, obj.GetInstanceID());
		}
		else {
			return string.Format("{0} '{1}' (type {2}) (ID:{3})", description, obj.name, obj.GetType().Name, obj.GetInstanceID());
		}
	}

	public static string ComponentInfo(Component comp) {
		if (ReferenceEquals(comp, null)) {
			return "null";
		}
		else if (comp == null) {
			return string.Format("'{0}' (type {1}) (ID:{2}) destroyed!", comp.GetType().Name, comp.GetType().Name, comp.GetInstanceID());
		}
		else {
			return string.Format("'{0}' (type {1}) (ID:{2})", comp.name, comp.GetType().Name, comp.GetInstanceID());
		}
	}

	// This deep compare *doesn't* call Unity Object "==", we want the behaviour of Object.ReferenceEquals().
	public static bool IsSameObject(Object obj1, Object obj2) {
		return ReferenceEquals(obj1, obj2);
	}

	public static bool HasObjectValue(Object obj) {
		// Also true for destroyed objects, since only the reference and the ID are checked.
		return !ReferenceEquals(obj, null) && obj.GetInstanceID() != 0;
	}

	// This deep compare *doesn't* call Unity Object "==", we want the behaviour of Object.ReferenceEquals().
	public static bool IsNull(Object obj) {
		// A destroyed object still counts as not null here.
		return ReferenceEquals(obj, null);
	}

	public static bool IsUnassignedField(Object obj) {
		return !ReferenceEquals(obj, null) && obj.GetInstanceID() == 0;
	}

	// This deep compare *does* call Unity Object "==", and Object.ReferenceEquals() to tell destroyed from null.
	public static bool IsDestroyed(Object obj) {
		return obj == null && !ReferenceEquals(obj, null);
	}

	public static string ObjectArrayInfo(Object[] objs) {
		// The element type comes from the runtime array, so a Transform[] passed as Object[]
		// reports Transform.
		Type type = objs.GetType().GetElementType();
		string result = type.Name + " array: ";

		if (objs.Length == 0) {
			result += "Empty.";
		}
		else if (objs.Length == 1) {
			result += "[" + objs[0].name + "]";
		}
		else {
			// With two or more entries the names are joined with ", " inside brackets: "[A, B]".
			return objs.Aggregate(result + "[", (s, obj) => s + obj.name + ", ", s => s.Remove(s.Length - 2) + "]");
		}

		return result;
	}
}
