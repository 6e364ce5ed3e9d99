/*
 * Attribute holding one System.Type, stored exactly as passed.
 */
using System;

public class RequireInterfaceAttribute : Attribute
{
    public Type type;

    public RequireInterfaceAttribute(Type type)
    {
        this.type = type;
    }
}
