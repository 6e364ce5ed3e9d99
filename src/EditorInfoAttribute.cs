/*
 * Attribute storing a UniverseBehaviour.TextBoxStyle, left at its default value when constructed
 * bare.
 */
using System;

public class EditorInfoAttribute : Attribute
{
    public UniverseBehaviour.TextBoxStyle style;

    public EditorInfoAttribute()
    {

    }

    public EditorInfoAttribute(UniverseBehaviour.TextBoxStyle style)
    {
        this.style = style;
    }
}
