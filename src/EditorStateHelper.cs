/*
 * An empty component whose ExecuteInEditMode attribute lets it run outside play mode.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[ExecuteInEditMode]
public class EditorStateHelper : MonoBehaviour
{
}
