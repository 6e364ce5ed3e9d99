/*
 * Attribute holding an optional description string, null when omitted.
 */
using System;

public class ButtonAttribute : Attribute
{
    public string description;

    public ButtonAttribute()
    {

    }

    public ButtonAttribute(string description)
    {
        this.description = description;
    }
}
