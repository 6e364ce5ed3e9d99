/*
 * Writes timestamped, severity-tagged lines to a text file beside Unity's console log. The
 * constructor opens a synchronized writer, writes a header and records its own thread as the main
 * thread. Each Log call formats a line with GetInfoLine and passes it to LogInternal, which
 * appends the line and flushes. Close disposes the writer, and the static helpers open, log and
 * close in one call.
 */
using UnityEngine;
using System.IO;
using System.Threading;
using System;

public class FileLog
{
	private TextWriter		sw;
	private Thread			mainThread;

	public string fullPath
	{
		get
		{
			return Path.GetFullPath(path);
		}
	}

	public static void LogToFileOverwrite(string logFileName, string message, LogType logType = LogType.Log)
	{
		FileLog log = new FileLog(logFileName, null, false);
		log.Log(message, logType);
		log.Close();
	}

	public static void LogToFileAppend(string logFileName, string message, LogType logType = LogType.Log)
	{
		FileLog log = new FileLog(logFileName, null, true);
		log.Log(message, logType);
		log.Close();
	}

	private string path = "universe.txt";

	/// <summary>
	/// Writes to logFileName in the console log folder, where path and fullPath point.
	/// </summary>
	public FileLog(string logFileName, string buildInfo = null, bool append = true) {
		// If opening the file fails, sw stays null and every later log call does nothing.
		try {
			mainThread = Thread.CurrentThread;
			path = GetConsoleLogPath(logFileName);
			sw = TextWriter.Synchronized(new StreamWriter(path, append));
			sw.NewLine = "\n";
				// A header and legend go only into a fresh file, so an appended session gets just
				// its time line.
				if (!append) {
				sw.WriteLine("UNIVERSE FILE LOG");
				if (buildInfo != null) {
					sw.WriteLine(buildInfo);
				}
			}

			string fullTime = DateTime.Now.ToString("s");
			sw.WriteLine("Time                   : " + fullTime);

			if (!append) {
				sw.WriteLine(GetInfoLineHelp());
			}
			sw.WriteLine();
			sw.Flush();
		}
		catch (Exception) {
			sw = null;
		}
	}

	public void Log(string message, LogType logType = LogType.Log) {
		LogInternal(GetInfoLine(logType, message, null, false));
	}

	public void Log(UnityEngine.Object context, string message, LogType logType = LogType.Log) {
		LogInternal(GetInfoLine(logType, message, context, true));
	}

	public void LogInternal(string infoLine) {
		if (sw == null) {
			return;
		}

		// Lines written from other threads are tagged, and the synchronized writer keeps
		// concurrent writes from interleaving.
		bool isMainThread = Thread.CurrentThread == mainThread;
		try {
			if (isMainThread) {
				sw.WriteLine(infoLine);
			}
			else {
				sw.WriteLine(infoLine + " (not main thread)");
			}
			sw.Flush();
		}
		catch (Exception) {
		}
	}

	public string GetInfoLine(LogType severity, string message, UnityEngine.Object context, bool logContext) {

		float fixedTimeUnscaled = -1f;
		int frameCount = -1;
		string contextString = string.Empty;
		string threadInfo = null;
		// Frame count, time and object info are read only on the constructing thread. On other
		// threads they stay -1 or empty, and the managed thread ID is shown as 8 hex digits.
		if (Thread.CurrentThread == mainThread) {
			fixedTimeUnscaled = Time.fixedUnscaledTime;
			frameCount = Time.frameCount;
			if (logContext) {
				if (ObjectUtils.IsNull(context)) {
					contextString = string.Empty;
				}
				else {
					contextString = "[" + ObjectUtils.ObjectInfo(context) + "]";
				}
			}
			threadInfo = "< Main >";
		}
		else {
			fixedTimeUnscaled = -1f;
			frameCount = -1;
			contextString = string.Empty;
			threadInfo = Thread.CurrentThread.ManagedThreadId.ToString("X08");
		}
		string severityText = string.Empty;
		switch (severity) {
			case LogType.Log: severityText = "-"; break;
			case LogType.Warning: severityText = "!"; break;
			case LogType.Error: severityText = "*"; break;
		}
		// Example: frame 42 at time 1.5 gives "- 0000000042 1.5" padded to ten columns, then "<
		// Main >", the context, a newline and the message indented by two spaces. LogType values
		// other than the three listed get an empty severity mark.
		return string.Format("{0} {1,10:D10} {2,-10} {5} {3}\n  {4}", severityText, frameCount, fixedTimeUnscaled, contextString, message, threadInfo);
	}

	public void Close() {
	if (sw != null) {
		sw.Dispose();
	}
	}

	public static string GetConsoleLogPath(string logName) {
		return Path.GetDirectoryName(UnityEngine.Application.consoleLogPath) + "/" + logName;
	}

	string GetInfoLineHelp() {
		return "Legend: severity frame_count fixed_unscaled_time <thread> [object_info]";
	}
}
