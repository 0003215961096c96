/*
 * Appends time-stamped lines to the file named by LogFileLocation and can empty or shorten that
 * file. All three operations take one lock, so threads in this process do not interleave their
 * file writes.
 */
using System;
using System.IO;

namespace ELBETO.Laser.Synchronizer
{
    /// <summary>
    /// The synchronizer's own log file: one time-stamped line per entry, written only once the
    /// host has set LogFileLocation.
    /// </summary>
    internal static class Logging
    {
        /// <summary>
        /// TrimLogFile keeps the newest lines up to this many bytes.
        /// </summary>
        private const long MAX_LOG_SIZE = 1024 * 1024;

        private static readonly object _lock = new object();

        public static string LogFileLocation { get; set; }

        /// <summary>
        /// With no Args, Format is written literally, so braces in a plain message need no
        /// escaping. Only IOException is swallowed; a FormatException from a bad format string
        /// still reaches the caller.
        /// </summary>
        public static void Log(string Format, params object[] Args)
        {
            string location = LogFileLocation;
            if (string.IsNullOrEmpty(location))
            {
                return;
            }
            lock (_lock)
            {
                try
                {
                    File.AppendAllText(location, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") +
                        (Args.Length > 0 ? string.Format(Format, Args) : Format) + Environment.NewLine);
                }
                catch (IOException)
                {
                }
            }
        }

        public static void ClearLogFile()
        {
            lock (_lock)
            {
                if (!string.IsNullOrEmpty(LogFileLocation) && File.Exists(LogFileLocation))
                {
                    File.WriteAllText(LogFileLocation, string.Empty);
                }
            }
        }

        public static void TrimLogFile()
        {
            lock (_lock)
            {
                if (string.IsNullOrEmpty(LogFileLocation) || !File.Exists(LogFileLocation) || new FileInfo(LogFileLocation).Length <= MAX_LOG_SIZE)
                {
                    return;
                }
                string text = File.ReadAllText(LogFileLocation);
                // Keeps roughly the newest half of MAX_LOG_SIZE, starting at a line boundary. For
                // a text of 1,200,000 chars, the search starts at 1,200,000 - 524,288 = 675,712
                // and the text after the next newline is kept. When no newline is found, IndexOf
                // gives -1 and the whole text is rewritten unchanged.
                int start = text.IndexOf('\n', text.Length - (int)(MAX_LOG_SIZE / 2));
                File.WriteAllText(LogFileLocation, text.Substring(start + 1));
            }
        }
    }
}
