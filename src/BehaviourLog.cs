/*
 * Defines a three-level severity enumeration nested in a static class.
 */
using UnityEngine;

public static class BehaviourLog
{
    #region ENUM
    public enum Severity
    {
        Normal,
        Warning,
        Error
    }
    #endregion
}
