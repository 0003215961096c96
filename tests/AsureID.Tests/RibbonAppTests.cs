using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ELBETO.RibbonApp;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>The ribbon framework's single-instance check and applet loader (part 043).</summary>
    public class RibbonAppTests
    {
        [Fact]
        public void SecondInstanceIsStoppedWhileTheFirstHoldsTheInstanceMutex()
        {
            // SingletonApp names its mutex and wake-up message after the entry assembly, which a
            // test host has none of: the check runs in its own domain, started by a small program.
            string folder = Path.Combine(Path.GetTempPath(), "RibbonAppTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ProbeProgram.Save(folder, "SingletonProbe", typeof(RibbonAppTests).GetMethod(nameof(CheckInstances)));

            var domain = AppDomain.CreateDomain("SingletonProbe", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                Assert.Equal(0b1001, domain.ExecuteAssembly(Path.Combine(folder, "SingletonProbe.exe")));
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The first check claims the instance; checks from another thread then see it running:
        /// bit 0 first instance may start, bit 1 a second one activating the first may start,
        /// bit 2 a second one shutting down may start, bit 3 a second one allowed may start.
        /// </summary>
        public static int CheckInstances()
        {
            int result = SingletonApp.CheckIfMultipleInstance(MultipleInstanceAction.Shutdown) ? 1 : 0;
            var other = new Thread(() =>
            {
                result |= SingletonApp.CheckIfMultipleInstance(MultipleInstanceAction.ActivateFirstInstance) ? 2 : 0;
                result |= SingletonApp.CheckIfMultipleInstance(MultipleInstanceAction.Shutdown) ? 4 : 0;
                result |= SingletonApp.CheckIfMultipleInstance(MultipleInstanceAction.Allow) ? 8 : 0;
            });
            other.Start();
            other.Join();
            return result;
        }

        [Fact]
        public void BackgroundWorkStartedAfterTheSplashHasClosedReportsItsCompletion()
        {
            // WinForms makes its marshalling control once per domain: the start runs in its own.
            string folder = Path.Combine(Path.GetTempPath(), "RibbonAppTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ProbeProgram.Save(folder, "SplashProbe", typeof(RibbonAppTests).GetMethod(nameof(RunBehindSplash)));

            var domain = AppDomain.CreateDomain("SplashProbe", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                Assert.Equal(1, domain.ExecuteAssembly(Path.Combine(folder, "SplashProbe.exe")));
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Starts as AsureID.exe does (splash, then the main form) and, once the splash has closed,
        /// runs a BackgroundWorker as the import wizards do; 1 when its completion arrived.
        /// </summary>
        public static int RunBehindSplash()
        {
            RibbonApp.Run(typeof(WorkerForm), new object[0], new MultipleInstanceOptions(MultipleInstanceAction.Allow),
                new SplashScreenOptions(new SplashScreenBackground(new System.Drawing.Bitmap(40, 30))));
            return WorkerForm.Completed ? 1 : 0;
        }

        public sealed class WorkerForm : BaseRibbonForm
        {
            internal static bool Completed;

            public WorkerForm(object[] args)
            {
                var worker = new System.ComponentModel.BackgroundWorker();
                worker.RunWorkerCompleted += (s, e) => { Completed = true; Close(); };
                // The splash closes 500 ms after CloseSplashScreen; the work starts after that,
                // and the form gives up after ten seconds.
                var timer = new System.Windows.Forms.Timer { Interval = 1500 };
                int ticks = 0;
                timer.Tick += (s, e) => { if (++ticks == 1) worker.RunWorkerAsync(); else if (ticks > 7) Close(); };
                Shown += (s, e) => { SplashForm.CloseSplashScreen(); timer.Start(); };
            }
        }

        [Fact]
        public void AppletHelperFindsTheAppletTypeAndRefusesAMissingFile()
        {
            var missing = Assert.Throws<AppletLoadException>(() => new RibbonAppletHelper("NoSuchApplet.dll").CreateApplet());
            Assert.Contains("NoSuchApplet.dll", missing.Message);

            var helper = new RibbonAppletHelper("ELBETO.AsureID.Core.dll") { AppletAssembly = typeof(IRibbonApplet).Assembly };
            Assert.Equal(typeof(RibbonAppletForm), helper.GetAppletTypeFromAssembly());

            var noApplet = new RibbonAppletHelper("AsureID.Tests.dll") { AppletAssembly = typeof(RibbonAppTests).Assembly };
            Assert.Throws<AppletLoadException>(() => noApplet.GetAppletTypeFromAssembly());
        }

        private class Page : UserControl, IOptionsDialogControl
        {
            public Page(string name, bool failOnClosing) { OptionName = name; m_fail = failOnClosing; }
            private readonly bool m_fail;
            public string OptionName { get; }
            public Control OptionControl => this;
            public DialogResult? Closing;
            public void OnOptionControlSelected(bool selected) { }
            public void OnOptionsDialogClosing(DialogResult dialogResult)
            {
                Closing = dialogResult;
                if (m_fail) throw new System.InvalidOperationException("page fails");
            }
        }

        [Fact]
        public void OptionsDialogSwitchesPagesByNameAndTellsEveryPageTheResult()
        {
            var general = new Page("General", true);
            var printing = new Page("Printing", false);
            using (var dialog = new OptionsDialog())
            {
                dialog.Add(general);
                dialog.Add(printing);
                Assert.Same(general, dialog.ActiveOptionControl);

                Assert.True(dialog.SelectOptionDialogByName("Printing"));
                Assert.Same(printing, dialog.ActiveOptionControl);
                Assert.False(dialog.SelectOptionDialogByName("Missing"));
                Assert.Same(printing, dialog.ActiveOptionControl);

                // A page that throws while closing does not keep the others from hearing the result.
                dialog.Show();
                dialog.DialogResult = DialogResult.OK;
                dialog.Close();
            }
            Assert.Equal(DialogResult.OK, general.Closing);
            Assert.Equal(DialogResult.OK, printing.Closing);
        }

        /// <summary>
        /// The Printing, Card design and License Key pages in the Options dialog: each control the
        /// page lays out lies inside its container, and each radio button is tall enough for its
        /// caption.
        /// </summary>
        [Fact]
        public void OptionsPagesShowTheirControlsAndCaptions()
        {
            NativeDatabase.EnsureReady();
            ELBETO.AsureID.AppData.DA.Database.Open();
            var pages = new IOptionsDialogControl[] { new ELBETO.AsureID.Common.Controls.Options.OptionsPrintingControl(),
                new ELBETO.AsureID.CardDesign.Control.CardDesignOptionsControl(), new ELBETO.AsureID.Options.OptionsLicensingControl() };
            using (var dialog = new OptionsDialog())
            {
                foreach (IOptionsDialogControl page in pages)
                    dialog.Add(page);
                dialog.Show();
                foreach (IOptionsDialogControl page in pages)
                {
                    dialog.SelectOptionDialogByName(page.OptionName);
                    Application.DoEvents();
                    AssertShown(page.OptionControl, page.OptionControl.ClientSize);
                }
            }
        }

        private static void AssertShown(Control container, System.Drawing.Size room)
        {
            foreach (Control child in container.Controls)
            {
                if (child is RadioButton)
                    Assert.True(child.Height >= child.PreferredSize.Height, "'" + child.Text + "' is " + child.Height + " high of " + child.PreferredSize.Height);
                // The controls a page lays out are named; a tab page's controls have the tab
                // control's room less its tabs.
                if (child.Name.Length > 0)
                    Assert.True(child.Right <= room.Width && child.Bottom <= room.Height, child.Name + " " + child.Bounds + " outside " + container.Name + " " + room);
                if (!(child is ScrollableControl && ((ScrollableControl)child).AutoScroll))
                    AssertShown(child, child is DevExpress.XtraTab.XtraTabPage ? room
                        : child is DevExpress.XtraTab.XtraTabControl ? child.Size - new System.Drawing.Size(0, 30) : child.ClientSize);
            }
        }

        /// <summary>The main window with one applet opened, whose File menu leads to Options.</summary>
        private sealed class Suite : SuiteRibbonForm
        {
            public Suite(IRibbonApplet applet)
            {
                AppletGroups = new[] { new RibbonAppletGroup(null, "Reports", new[] { applet }, null) };
                CurrentApplet = applet;
            }

            protected override System.Collections.Generic.List<IOptionsDialogControl> SuiteGenerateOptionsDialogControls()
            {
                return new System.Collections.Generic.List<IOptionsDialogControl> { new Page("General", false) };
            }
        }

        [Fact]
        public void KeysInTheOptionsDialogOpenedFromTheFileMenuGoToTheDialog()
        {
            NativeDatabase.EnsureReady();
            ELBETO.AsureID.AppData.DA.Database.Open();
            // WinForms gives every key to the window that holds its keyboard capture (a shown menu).
            PropertyInfo capture = typeof(Application).GetProperty("KeyboardCapture", BindingFlags.Static | BindingFlags.NonPublic);
            object heldInDialog = "not shown";
            EventHandler answer = null;
            answer = (s, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open is OptionsDialog && open.Visible)
                    {
                        Application.Idle -= answer;
                        heldInDialog = capture.GetValue(null);
                        open.DialogResult = DialogResult.Cancel;
                        return;
                    }
                }
            };
            using (var applet = new ELBETO.AsureID.Reports.ReportsApplet())
            using (var suite = new Suite(applet))
            {
                suite.Show();
                suite.OpenAppletMenu();
                Application.DoEvents();
                Application.Idle += answer;
                // The menu's Options button, as clicked.
                typeof(SuiteRibbonForm).GetMethod("OptionsButton_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(suite, new object[] { suite.ApplicationMenuBottomPanel.OptionsButton, EventArgs.Empty });
            }
            Assert.Null(heldInDialog);
        }
    }
}
