/*
 * Data-free attribute; only its presence on a member carries meaning.
 */
using System;

public class EditorValidateAttribute : Attribute
{
    public EditorValidateAttribute()
    {

    }
}
