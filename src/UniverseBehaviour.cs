/*
 * A base MonoBehaviour that gives subclasses an optional per-object log file. EnableFileLog opens
 * a FileLog and the Log methods route through LogInternal to it. With no file open, they do
 * nothing.
 */
using UnityEngine;
using System;
using System.Diagnostics;

public abstract class UniverseBehaviour : MonoBehaviour {
	[NonSerialized]
	[HideInInspector]
	public bool logIsDirty = false;

	private FileLog log;

	public enum TextBoxStyle {
		Normal,
		Monospace,
	}

	public void EnableFileLog(string buildInfo = null, bool append = false) {
		if (log != null) {
			log.Close();
		}

		// The file is named from the runtime type and the object name, for example
		// log-Player-Hero.txt. With the default append of false, an existing file is overwritten.
		log = new FileLog("log-" + GetType().Name + "-" + name + ".txt", buildInfo, append);
	}

	public void DisableFileLog() {
		if (log != null) {
			log.Log("DisableFileLog.");
			log.Close();
			log = null;
		}
	}

	/// <summary>
	/// The Conditional attributes strip these calls, including evaluation of their arguments,
	/// unless UNIVERSE_LOGGING or UNITY_EDITOR is defined where the call is compiled.
	/// </summary>
	[Conditional("UNIVERSE_LOGGING"), Conditional("UNITY_EDITOR")]
	public void LogErrorFormat(string fmt, params object[] args) {
		LogInternal(BehaviourLog.Severity.Error, fmt, args);
	}

	[Conditional("UNIVERSE_LOGGING"), Conditional("UNITY_EDITOR")]
	public void LogWarningFormat(string fmt, params object[] args) {
		LogInternal(BehaviourLog.Severity.Warning, fmt, args);
	}

	[Conditional("UNIVERSE_LOGGING"), Conditional("UNITY_EDITOR")]
	public void LogFormat(string fmt, params object[] args) {
		LogInternal(BehaviourLog.Severity.Normal, fmt, args);
	}

	[Conditional("UNIVERSE_LOGGING"), Conditional("UNITY_EDITOR")]
	public void Log(string str) {
		LogInternal(BehaviourLog.Severity.Normal, str, null);
	}

	[Conditional("UNIVERSE_LOGGING"), Conditional("UNITY_EDITOR")]
	public void LogError(string str) {
		LogInternal(BehaviourLog.Severity.Error, str, null);
	}

	/// <summary>
	/// Severity is passed on as the matching LogType. A null args skips
	/// string.Format so braces in plain messages stay literal.
	/// </summary>
	private void LogInternal(BehaviourLog.Severity severity, string fmt, params object[] args) {
		if (log != null) {
			LogType logType = severity == BehaviourLog.Severity.Error ? LogType.Error : severity == BehaviourLog.Severity.Warning ? LogType.Warning : LogType.Log;
			if (args == null) {
				log.Log(fmt, logType);
			}
			else {
				log.Log(string.Format(fmt, args), logType);
			}
		}
	}
}
