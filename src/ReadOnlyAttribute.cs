/*
 * Data-free property attribute; applying it is the whole signal.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute
{
	public ReadOnlyAttribute()
	{
	}
}
