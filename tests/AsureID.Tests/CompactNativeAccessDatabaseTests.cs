/*
 * Drives the CompactDatabaseWizard form of the CompactNativeAccessDatabase assembly without
 * referencing its types: the form is created by reflection from its type name, its controls are
 * looked up by name, and the expected texts come from that assembly's own resource strings. Every
 * test first calls NativeDatabase.EnsureReady. Tests that open an Access file never touch the
 * wizard in this process. Instead they hand one of the public static methods at the end of this
 * class to ProbeProgram.Run, with the pairs DatabaseType MSACCESS and DataSource set to a temp
 * file, and then judge the text that method printed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Xunit;

namespace AsureID.Tests
{
    public class CompactNativeAccessDatabaseTests
    {
        [Fact]
        public void WizardSaysItHandlesAccessOnlyWhenTheNativeDatabaseIsMariaDb()
        {
            NativeDatabase.EnsureReady();
            Assembly program = Assembly.Load("CompactNativeAccessDatabase");
            // The base name must match the full name of the embedded resources, or GetString
            // throws MissingManifestResourceException.
            string expected = new ResourceManager("ELBETO.AsureID.CompactNativeAccessDatabase.Properties.Resources", program).GetString("NativeDsNotAccess");
            using (Form wizard = (Form)Activator.CreateInstance(program.GetType("ELBETO.AsureID.CompactNativeAccessDatabase.CompactDatabaseWizard")))
            {
                // Show raises the form's Load event, so any text the form sets while loading is in
                // place before the label is read. Find also searches nested controls, and [0]
                // throws if no control has that name.
                wizard.Show();
                Assert.Equal(expected, wizard.Controls.Find("warningLabel", true)[0].Text);
            }
        }

        [Fact]
        public void CompactOnAnAccessFileReportsItsErrorInTheWizard()
        {
            NativeDatabase.EnsureReady();
            // Creating the Access engine aborted Mono: the wizard runs in a process of its own.
            string file = Path.GetTempFileName();
            try
            {
                // GetTempFileName leaves an empty file, which is no Access database, so compacting
                // it is expected to fail and the wizard's memo must carry the ErrorCompactingDb
                // text.
                int exitCode = ProbeProgram.Run("CompactProbe", typeof(CompactNativeAccessDatabaseTests).GetMethod(nameof(CompactFromTheWizard)), out string output, out string error, "DatabaseType", "MSACCESS", "DataSource", file);
                // 1 is what CompactFromTheWizard returns once the click and the backup cleanup
                // have finished.
                Assert.Equal(1, exitCode);
                Assert.Contains(new ResourceManager("ELBETO.AsureID.CompactNativeAccessDatabase.Properties.Resources", Assembly.Load("CompactNativeAccessDatabase")).GetString("ErrorCompactingDb"), output);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// A compaction that fails reports no success (the run went on to report the file compacted
        /// and to copy back a compacted file there was none of).
        /// </summary>
        [Fact]
        public void ACompactionThatFailsReportsNoSuccess()
        {
            NativeDatabase.EnsureReady();
            string file = Path.GetTempFileName();
            try
            {
                // The exit code is not checked here, only the printed memo text: the error text
                // must be present and the success text absent.
                ProbeProgram.Run("CompactProbe", typeof(CompactNativeAccessDatabaseTests).GetMethod(nameof(CompactFromTheWizard)), out string output, out string error, "DatabaseType", "MSACCESS", "DataSource", file);
                var resources = new ResourceManager("ELBETO.AsureID.CompactNativeAccessDatabase.Properties.Resources", Assembly.Load("CompactNativeAccessDatabase"));
                Assert.Contains(resources.GetString("ErrorCompactingDb"), output);
                Assert.DoesNotContain(resources.GetString("DatabaseSuccessfullyCompacted"), output);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// An Access file over 90% of the 2 GB limit gets the nearly-full warning on the wizard's
        /// utilization page; one of 2 MB none.
        /// </summary>
        [Fact]
        public void TheWizardWarnsOfANearlyFullAccessFileOnly()
        {
            NativeDatabase.EnsureReady();
            string warning = new ResourceManager("ELBETO.AsureID.CompactNativeAccessDatabase.Properties.Resources", Assembly.Load("CompactNativeAccessDatabase")).GetString("DatabaseFullWarning");
            // 2,000,000,000 bytes lies above the 1,900,000,000 limit used in the assert below, and
            // 2,000,000 lies far below it.
            foreach (long size in new[] { 2000000000L, 2000000L })
            {
                string file = Path.GetTempFileName();
                try
                {
                    // SetLength only sets the file's length; the test writes no data into it.
                    using (FileStream stream = File.OpenWrite(file))
                        stream.SetLength(size);
                    ProbeProgram.Run("WarningProbe", typeof(CompactNativeAccessDatabaseTests).GetMethod(nameof(ShowTheWizardsWarning)), out string output, out string error, "DatabaseType", "MSACCESS", "DataSource", file);
                    // For 2,000,000,000 the label must show the warning. For 2,000,000 it must be
                    // empty, and Trim strips the line break that WriteLine added, leaving
                    // string.Empty.
                    Assert.Equal(size > 1900000000 ? warning : string.Empty, output.Trim());
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>The wizard shown: prints the text of its warning label.</summary>
        public static int ShowTheWizardsWarning()
        {
            using (Form wizard = (Form)Activator.CreateInstance(Assembly.Load("CompactNativeAccessDatabase").GetType("ELBETO.AsureID.CompactNativeAccessDatabase.CompactDatabaseWizard")))
            {
                wizard.Show();
                // This text reaches the calling test as standard output.
                Console.WriteLine(wizard.Controls.Find("warningLabel", true)[0].Text);
            }
            // The calling test ignores this exit code and compares only the printed text.
            return 0;
        }

        /// <summary>
        /// The wizard on its Compact page: Compact, then prints what the wizard reports (and removes
        /// the backup it made); 1 when Compact returned.
        /// </summary>
        public static int CompactFromTheWizard()
        {
            // The path is joined by plain concatenation, so it names the backup folder only if
            // AppDataUserPath ends in a separator.
            string backups = ELBETO.AsureID.Common.Global.AppDataUserPath + "Backup Databases";
            // The files already in the backup folder are recorded first, so that only the backup
            // this run adds is deleted afterwards.
            string[] before = Directory.Exists(backups) ? Directory.GetFiles(backups) : new string[0];
            Assembly program = Assembly.Load("CompactNativeAccessDatabase");
            using (Form wizard = (Form)Activator.CreateInstance(program.GetType("ELBETO.AsureID.CompactNativeAccessDatabase.CompactDatabaseWizard")))
            {
                wizard.Show();
                // The wizard must be on the page holding the button before the click. The button's
                // parent is cast to a wizard page, so the button has to sit directly on one, or
                // the cast throws.
                Control compact = wizard.Controls.Find("compactButton", true)[0];
                ((DevExpress.XtraWizard.WizardControl)wizard.Controls.Find("wizardControl1", true)[0]).SelectedPage = (DevExpress.XtraWizard.BaseWizardPage)compact.Parent;
                ((DevExpress.XtraEditors.SimpleButton)compact).PerformClick();
                // The memo holds what the wizard reported about the compaction, and the calling
                // tests search this output for their resource strings.
                Console.WriteLine(wizard.Controls.Find("memoEdit1", true)[0].Text);
            }
            // Except leaves only the files that were not there before the click.
            foreach (string backup in Directory.GetFiles(backups).Except(before))
                File.Delete(backup);
            return 1;
        }
    }
}
