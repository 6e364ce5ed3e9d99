/*
 * Attribute bundling a width, height and text, all required at construction and stored unchanged.
 */
using System;

public class RuntimeGUITextureAttribute : Attribute
{
    public int width;
    public int height;

    public string text;

    public RuntimeGUITextureAttribute(int width, int height, string text)
    {
        this.width = width;
        this.height = height;
        this.text = text;
    }
}
