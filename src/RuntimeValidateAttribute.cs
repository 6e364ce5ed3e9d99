/*
 * Data-free marker attribute with only a parameterless constructor.
 */
using System;

public class RuntimeValidateAttribute : Attribute
{
	public RuntimeValidateAttribute()
	{

	}
}
