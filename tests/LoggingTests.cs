/*
 * Checks the library's logging against the stub Debug, which writes to the console. D is tested by
 * capturing Console output; FileLog and UniverseBehaviour are tested by reading back the files
 * they write. Each file is a five-line header followed by two lines per entry: a prefix line with
 * the severity mark, frame, time, thread and optional object info, then the message indented by
 * two spaces.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// The scripts run on Unity's one main thread, so the tests do too.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LoggingTests
{
    public class LoggingBehaviour : UniverseBehaviour
    {
    }

    static string[] ReadLog(FileLog log)
    {
        log.Close();
        return File.ReadAllLines(log.fullPath);
    }

    [Fact]
    public void D_ForwardsEachCallToDebug()
    {
        // Console output is swapped for a StringWriter and put back in finally, so later tests
        // still write to the real console even if a call throws.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            D.Log("plain");
            D.LogFormat("{0}-{1}", 1, 2);
            D.LogWarningFormat(new GameObject("D"), "warn {0}", 3);
            D.LogErrorFormat("error {0}", 4);
            D.LogException(new InvalidOperationException("boom"));
            D.Assert(true);
            D.Assert(false);
            D.OutputLogStatus();
        }
        finally
        {
            Console.SetOut(console);
        }
        // The context object is not echoed, D.Assert(true) writes nothing, and OutputLogStatus
        // adds a single Log line saying the logging is disabled.
        Assert.Equal(new[] {
            "Log: plain", "Log: 1-2", "Warning: warn 3", "Error: error 4",
            "Exception: System.InvalidOperationException: boom", "Assert: Assertion failed",
            "Log: $ UNIVERSE_LOGGING is *not* enabled. Our logging is disabled." },
            output.ToString().TrimEnd().Split(Environment.NewLine));
    }

    [Fact]
    public void FileLog_WritesHeaderLegendAndOneEntryALine_InTheConsoleLogFolder()
    {
        // Reading consoleLogPath first fixes it, as a static readonly field, to the folder that is
        // current now. The log is then created from another folder and is still expected beside
        // that Player.log.
        string logFolder = Path.GetDirectoryName(Application.consoleLogPath);
        string elsewhere = Directory.CreateTempSubdirectory().FullName;
        GameObject context = new GameObject("Context");
        File.Delete(Path.Combine(logFolder, "filelog-test.txt"));
        Directory.SetCurrentDirectory(elsewhere);
        FileLog log;
        try
        {
            log = new FileLog("filelog-test.txt", "build 7", false);
        }
        finally
        {
            Directory.SetCurrentDirectory(logFolder);
        }
        // The marks are ! for Warning, * for Error and - for the default Log. The frame count
        // prints as 0000000000 because the stub's frameCount is 0.
        log.Log("first", LogType.Warning);
        log.Log(context, "second", LogType.Error);
        log.Log(null, "third");

        Assert.Equal(Path.Combine(logFolder, "filelog-test.txt"), log.fullPath);
        string[] lines = ReadLog(log);
        Assert.Equal("UNIVERSE FILE LOG", lines[0]);
        Assert.Equal("build 7", lines[1]);
        Assert.StartsWith("Time                   : ", lines[2]);
        Assert.Equal("Legend: severity frame_count fixed_unscaled_time <thread> [object_info]", lines[3]);
        Assert.Equal("", lines[4]);
        Assert.Matches(@"^! 0000000000 [0-9.E-]+ +< Main > $", lines[5]);
        Assert.Equal("  first", lines[6]);
        Assert.EndsWith("< Main > [" + ObjectUtils.ObjectInfo(context) + "]", lines[7]);
        Assert.Equal("  second", lines[8]);
        Assert.StartsWith("- ", lines[9]);
        Assert.Equal("  third", lines[10]);
        // There are 11 lines: the five header lines plus two lines for each of the three entries.
        Assert.Equal(11, lines.Length);
    }

    [Fact]
    public void FileLog_AppendSkipsHeader_AndMarksOtherThreads()
    {
        // Opening the same file three times adds a Time line each time, but only the first opening
        // writes the title and the legend.
        FileLog.LogToFileOverwrite("filelog-append.txt", "kept");
        FileLog.LogToFileAppend("filelog-append.txt", "appended", LogType.Error);
        FileLog log = new FileLog("filelog-append.txt");
        // An entry from a worker thread prints frame and time as -1 and the thread id as eight hex
        // digits instead of < Main >. It has no object info even though a GameObject is passed,
        // and the message gets a "(not main thread)" suffix.
        Thread thread = new Thread(() => log.Log(new GameObject("Ignored"), "from worker"));
        thread.Start();
        thread.Join();

        string[] lines = ReadLog(log);
        Assert.Single(lines, "UNIVERSE FILE LOG");
        Assert.Single(lines, line => line.StartsWith("Legend"));
        Assert.Equal(3, Array.FindAll(lines, line => line.StartsWith("Time")).Length);
        Assert.Contains("  kept", lines);
        int appended = Array.IndexOf(lines, "  appended");
        Assert.StartsWith("* ", lines[appended - 1]);
        Assert.Equal("- -0000000001 -1         " + thread.ManagedThreadId.ToString("X08") + " ", lines[lines.Length - 2]);
        Assert.Equal("  from worker (not main thread)", lines[lines.Length - 1]);
    }

    [Fact]
    public void UniverseBehaviour_LogsEachSeverityToItsOwnFile()
    {
        LoggingBehaviour behaviour = new GameObject("Logger").AddComponent<LoggingBehaviour>();
        // This is logged before EnableFileLog, so it must not reach the file. The first entry
        // found is "plain {braces}", which also shows that Log does not treat braces as a format.
        behaviour.Log("before the log is enabled");
        behaviour.EnableFileLog("build 9");
        behaviour.Log("plain {braces}");
        behaviour.LogFormat("format {0}", 1);
        behaviour.LogWarningFormat("warning {0}", 2);
        behaviour.LogError("error");
        behaviour.LogErrorFormat("error {0}", 3);
        behaviour.DisableFileLog();

        // The file is named log-<class>-<GameObject name>.txt. DisableFileLog writes one last Log
        // entry before closing, giving 5 + 6 × 2 = 17 lines.
        string[] lines = File.ReadAllLines(FileLog.GetConsoleLogPath("log-LoggingBehaviour-Logger.txt"));
        Assert.Equal("build 9", lines[1]);
        string[] entries = new string[6];
        for (int ci = 0; ci < entries.Length; ++ci)
        {
            // Each entry is read as its severity mark plus its two-space-indented message line.
            entries[ci] = lines[5 + 2 * ci].Substring(0, 1) + lines[6 + 2 * ci];
        }
        Assert.Equal(new[] { "-  plain {braces}", "-  format 1", "!  warning 2", "*  error", "*  error 3", "-  DisableFileLog." }, entries);
        Assert.Equal(17, lines.Length);
    }
}
