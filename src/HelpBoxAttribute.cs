/*
 * Property attribute carrying help text and a HelpBoxMessageType, which is HelpBoxMessageType.None
 * when the second argument is omitted.
 */
using UnityEngine;

/// <summary>
/// Adds a help box above a field
/// </summary>
public class HelpBoxAttribute : PropertyAttribute
{
    public string text;
    public HelpBoxMessageType messageType;

    public HelpBoxAttribute(string text, HelpBoxMessageType messageType = HelpBoxMessageType.None)
    {
        this.text = text;
        this.messageType = messageType;
    }
}
