/*
 * Property attribute holding an optional enum name; the parameterless constructor leaves enumName
 * null.
 */
using UnityEngine;

/// <summary>
/// Allows mask editing of an enum field
/// </summary>
public class EnumFlagsAttribute : PropertyAttribute
{
	public string enumName;

    public EnumFlagsAttribute() { }
    
    public EnumFlagsAttribute(string name)
    {
        enumName = name;
    }
}
