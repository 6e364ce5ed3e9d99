/*
 * Does the host's part that Unity does for these scripts, on the stand-in stubs/UnityEngine: builds
 * a small scene, sets a component's serialized fields as a loaded scene would, sends Awake, and
 * then calls the library as a game's own scripts would.
 */
using System;
using System.Reflection;
using Geometric;
using UnityEngine;
using UnityEngine.SceneManagement;

GameObject root = new GameObject("Root");
GameObject child = new GameObject("Child");
GameObject grandchild = new GameObject("Grandchild");
child.transform.parent = root.transform;
grandchild.transform.parent = child.transform;

PlatformConditionalContent content = root.AddComponent<PlatformConditionalContent>();
SetSerializedField(content, "_platforms", new[] { Application.platform });
SetSerializedField(content, "_activateOnListed", true);
SetSerializedField(content, "_targets", new[] { child, grandchild });
child.SetActive(false);
grandchild.SetActive(false);
typeof(PlatformConditionalContent).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(content, null);
Console.WriteLine("On " + Application.platform + ": Child active " + child.activeSelf + ", Grandchild active " + grandchild.activeSelf);

ExampleBehaviour behaviour = root.AddComponent<ExampleBehaviour>();
behaviour.EnableFileLog("example build");
behaviour.Log("Scene built.");
behaviour.LogWarningFormat("{0} targets set.", 2);
behaviour.LogError("An example error.");
behaviour.DisableFileLog();
Console.WriteLine("File log: " + System.IO.Path.GetFullPath(FileLog.GetConsoleLogPath("log-ExampleBehaviour-Root.txt")));

Console.WriteLine("FindObject(\"Root/Child/Grandchild\"): " + SceneManager.GetActiveScene().FindObject("Root/Child/Grandchild").GetFullPathName());
Console.WriteLine("ObjectInfo: " + ObjectUtils.ObjectInfo(child));
UnityEngine.Object.Destroy(grandchild);
Console.WriteLine("ObjectInfo after Destroy: " + ObjectUtils.ObjectInfo(grandchild));

MutableString text = new MutableString(64);
text.AddString("Position");
text.AddInt(42);
text.AddVector3(new Vector3(1.5f, -2f, 0.25f));
Console.WriteLine("MutableString: " + text.GetString());

static void SetSerializedField(object target, string fieldName, object value)
{
    target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}

/// <summary>
/// A game's own script with a file log.
/// </summary>
public class ExampleBehaviour : UniverseBehaviour
{
}
