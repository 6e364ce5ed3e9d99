/*
 * Data-free marker attribute; applying it is the whole signal.
 */
using System;

/// <summary>
/// Can this functions display in the runtime editor?
/// </summary>
public class RuntimeInfoAttribute : Attribute
{
    public RuntimeInfoAttribute()
    {

    }
}
