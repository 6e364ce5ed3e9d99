/*
 * Data-free property attribute; applying it is the whole signal.
 */
using UnityEngine;

/// <summary>
/// Display only the field itself without label or surounding
/// </summary>
public class HideLabelAttribute : PropertyAttribute
{
	public HideLabelAttribute()
	{
	}
}
