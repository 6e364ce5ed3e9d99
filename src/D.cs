/*
 * Wraps UnityEngine.Debug logging in static methods that forward their arguments unchanged, each
 * overload mirroring a Debug call with or without a context Object. Every method except
 * OutputLogStatus carries Conditional attributes for UNITY_EDITOR and UNIVERSE_LOGGING, so in
 * player builds without UNIVERSE_LOGGING the compiler drops each call site entirely. Nothing is
 * shared between methods and no call order is needed; the only behavior beyond forwarding is
 * whether a call exists at all.
 */
using System;
using System.Diagnostics;
using System.Text;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

/// <summary>
/// A general logging, assert, and debugger utility of sorts (much like Unity's "Debug" class).
/// </summary>
public static class D
{
    /// <summary>
    /// Not marked Conditional, so unlike the rest of D this call is kept and reaches Debug.Log in
    /// every build.
    /// </summary>
    public static void OutputLogStatus()
    {
        Debug.Log("$ UNIVERSE_LOGGING is *not* enabled. Our logging is disabled.");
    }

#region Logging
    /// <summary>
    /// The two Conditional attributes combine as OR: a call is kept if either symbol is defined
    /// where it is made, and otherwise both the call and the evaluation of its arguments vanish, so
    /// arguments must not carry side effects the game depends on.
    /// </summary>
    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void Log(string message, UnityEngine.Object obj)
    {
        Debug.Log(message, obj);
    }

    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void Log(object message, UnityEngine.Object obj)
    {
        Debug.Log(message, obj);
    }

    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void Log(object message)
    {
        Debug.Log(message);
    }

    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void Log(string message)
    {
        Debug.Log(message);
    }

    /// <summary>
    /// Passed to Debug.Log as an object, so the logged text comes from the builder's ToString.
    /// </summary>
    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void Log(StringBuilder sBuilder)
    {
        Debug.Log(sBuilder);
    }

    /// <summary>
    /// The params array is built at the call site, so when the call is stripped that allocation
    /// disappears too.
    /// </summary>
    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void LogFormat(Object obj, string format, params object[] args)
    {
        Debug.LogFormat(obj, format, args);
    }

    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void LogFormat(string format, params object[] args)
    {
        Debug.LogFormat(format, args);
    }

    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void LogWarning(string message)
    {
        Debug.LogWarning(message);
    }

    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void LogWarning(string message, Object obj)
    {
        Debug.LogWarning(message, obj);
    }

    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void LogWarning(StringBuilder sb)
    {
        Debug.LogWarning(sb);
    }

    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void LogWarningFormat(Object obj, string format, params object[] args)
    {
        Debug.LogWarningFormat(obj, format, args);
    }

    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void LogWarningFormat(string format, params object[] args)
    {
        Debug.LogWarningFormat(format, args);
    }

    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void LogError(string message, Object obj)
    {
        Debug.LogError(message, obj);
    }

    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void LogError(string message)
    {
        Debug.LogError(message);
    }

    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void LogErrorFormat(string format, params object[] args)
    {
        Debug.LogErrorFormat(format, args);
    }

    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void LogErrorFormat(Object obj, string format, params object[] args)
    {
        Debug.LogErrorFormat(obj, format, args);
    }

    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void LogException(Exception e)
    {
        Debug.LogException(e);
    }
    #endregion

    #region Asserts

    [Conditional("UNITY_EDITOR"), Conditional("UNIVERSE_LOGGING")]
    public static void Assert(bool condition)
    {
        Debug.Assert(condition);
    }
    #endregion
}
