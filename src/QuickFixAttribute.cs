/*
 * Attribute recording whether a fix is Required, the default, or Optional.
 */
using System;
using UnityEngine;

public class QuickFixAttribute : Attribute
{
	public enum FixType
	{
		Required,
		Optional
	}
	
	public FixType fixType;

	public QuickFixAttribute(FixType fixType = FixType.Required)
	{
		this.fixType = fixType;
	}
}
