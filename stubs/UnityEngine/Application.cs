/*
 * A stand-in for Unity's engine: the platform and console log path of this process, and a frame
 * counter and clock of its own.
 */
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        LinuxPlayer
    }

    public static class Application
    {
        /// <summary>
        /// A Player.log in the directory current when this process first asked for it.
        /// </summary>
        public static readonly string consoleLogPath = Path.Combine(Directory.GetCurrentDirectory(), "Player.log");

        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    return RuntimePlatform.WindowsPlayer;
                }
                return RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>
        /// No frames are run here, so this stays at the first frame.
        /// </summary>
        public static int frameCount
        {
            get { return 0; }
        }

        public static float fixedUnscaledTime
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }
    }
}
