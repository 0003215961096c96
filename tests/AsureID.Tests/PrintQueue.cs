using System;
using System.Diagnostics;
using System.IO;

namespace AsureID.Tests
{
    /// <summary>
    /// The CUPS queue the printing tests print to: runs .ci/printer.sh once (CI installs CUPS and
    /// cups-pdf), which starts CUPS and adds the AsureID-PDF queue when it is missing.
    /// </summary>
    internal static class PrintQueue
    {
        internal const string Name = "AsureID-PDF";
        private static readonly object s_lock = new object();
        private static bool s_ready;

        internal static void EnsureReady()
        {
            lock (s_lock)
            {
                if (s_ready)
                    return;
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (dir != null && !File.Exists(Path.Combine(dir, ".ci", "printer.sh")))
                    dir = Path.GetDirectoryName(dir);
                Process setup = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(dir, ".ci", "printer.sh") + "\"") { UseShellExecute = false });
                setup.WaitForExit();
                if (setup.ExitCode != 0)
                    throw new InvalidOperationException(".ci/printer.sh failed with " + setup.ExitCode);
                s_ready = true;
            }
        }
    }
}
