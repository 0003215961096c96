using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Main;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>The main window's start path (001) with a command-line login.</summary>
    public class MainWindowTests
    {
        [Fact]
        public void CommandLineLoginStartsTheMainWindowAsTheUser()
        {
            NativeDatabase.EnsureReady();
            // The window hooks its domain's exception handlers (they end the process), keeps the
            // command line in statics and needs an entry assembly (SingletonApp): it runs in a
            // domain of its own, started by a small program that calls StartMainWindow.
            string folder = Path.Combine(Path.GetTempPath(), "MainWindowTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ProbeProgram.Save(folder, "MainWindowProbe", typeof(MainWindowTests).GetMethod(nameof(StartMainWindow)));

            var domain = AppDomain.CreateDomain("MainWindowProbe", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                Assert.Equal(1, domain.ExecuteAssembly(Path.Combine(folder, "MainWindowProbe.exe")));
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// As Program.Main (database settings, licence), then the window with -us=admin -ps=,
        /// answering the trial notice with Continue Trial; 1 when admin is the logged-in user.
        /// </summary>
        public static int StartMainWindow()
        {
            PrepareStart(notice => notice.DialogResult = DialogResult.Ignore);
            using (var form = new AsureIDMainForm(new[] { "-us=admin", "-ps=", "-ap=User Config" }))
            {
                form.Show();
                Application.DoEvents();
                var user = form.Globals["CurrentUser"] as User;
                return user != null && user.UserID == "admin" ? 1 : 0;
            }
        }

        /// <summary>
        /// As Program.Main: the database settings and the licence; the trial notice, when it shows,
        /// is answered by <paramref name="answer"/>.
        /// </summary>
        private static void PrepareStart(Action<Form> answer)
        {
            DA.Database.PreOpen();
            LicenseTracker.Instance.Initialize();
            EventHandler idle = null;
            idle = (s, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open is ActivationForm && open.Visible)
                    {
                        Application.Idle -= idle;
                        answer(open);
                        return;
                    }
                }
            };
            Application.Idle += idle;
        }

        [Fact]
        public void ExitOnTheTrialNoticeEndsTheProgram()
        {
            NativeDatabase.EnsureReady();
            // Exit ends the process: the start runs in a program of its own, beside the tests.
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            ProbeProgram.Save(folder, "TrialExitProbe", typeof(MainWindowTests).GetMethod(nameof(StartAndExitTrial)));
            var probe = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono", "\"" + Path.Combine(folder, "TrialExitProbe.exe") + "\"") { UseShellExecute = false });
            try
            {
                Assert.True(probe.WaitForExit(60000));
                Assert.Equal(0, probe.ExitCode);
            }
            finally
            {
                if (!probe.HasExited)
                    probe.Kill();
                File.Delete(Path.Combine(folder, "TrialExitProbe.exe"));
            }
        }

        /// <summary>
        /// As Program.Main, then the window with -us=admin -ps=, answering the trial notice with
        /// Exit; 1 when the window is made all the same.
        /// </summary>
        public static int StartAndExitTrial()
        {
            PrepareStart(notice => ((IButtonControl)notice.Controls["exitButton"]).PerformClick());
            using (new AsureIDMainForm(new[] { "-us=admin", "-ps=" }))
            {
                return 1;
            }
        }

        [Fact]
        public void AnUnreachableDatabaseShowsTheDatabaseErrorAndExits()
        {
            NativeDatabase.EnsureReady();
            // The program in a process of its own, on a registry whose port is closed.
            int exitCode = ProbeProgram.Run("NoDatabaseProbe", typeof(MainWindowTests).GetMethod(nameof(StartWithoutDatabase)), out string output, out string error, "DataSourcePort", "1");
            Assert.DoesNotContain("Unhandled", error);
            Assert.Contains(new System.Resources.ResourceManager("ELBETO.AsureID.Properties.Resources", typeof(AsureIDMainForm).Assembly).GetString("DatabaseError"), output);
            Assert.Contains("Unable to connect to any of the specified MySQL hosts", output);
            Assert.Equal(0, exitCode);
        }

        /// <summary>
        /// AsureID.exe's Main, printing (with its details) and closing the database error it shows.
        /// </summary>
        public static int StartWithoutDatabase()
        {
            // A timer of the main thread: Mono raises Application.Idle on the splash screen's thread too.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open is DetailMessageBox && open.Visible)
                    {
                        timer.Stop();
                        Console.WriteLine(open.Text);
                        Console.WriteLine(typeof(DetailMessageBox).GetField("_details", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(open));
                        open.Close();
                        return;
                    }
                }
            };
            timer.Start();
            typeof(AsureIDMainForm).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            return 2;
        }
    }
}
