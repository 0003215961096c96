/*
 * Ribbon MDI main form that answers wakeups from later launches: when SingletonApp.WakeupMessage
 * arrives, WndProc restores a minimized window, activates it and raises RibbonApp's
 * NextInstanceStartup event before the base window procedure handles the message.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace ELBETO.RibbonApp
{
    /// <summary>Main form for suite applications.</summary>
    public partial class BaseRibbonForm : RibbonForm
	{
		/// <summary>Constructor.</summary>
        public BaseRibbonForm()
		{
			InitializeComponent();
		}

		[DebuggerStepThrough]
		private void MainForm_Shown(object sender, System.EventArgs e)
		{
			Activate();
		}

        /// <summary>
        /// Intercepts wakeup events from subsequent instances of the application.
        /// </summary>
        /// <param name="m">The message to process.</param>
        [DebuggerStepThrough]
        protected override void WndProc(ref Message m)
        {
            // The wakeup check runs only when Misc.RuntimeMode is true; otherwise messages go
            // straight to the base procedure.
            if (Misc.RuntimeMode)
            {
                try
                {
                    if (m.Msg == SingletonApp.WakeupMessage)
                    {
                        // Only a minimized form is made visible and set to Normal; a maximized one
                        // keeps its state.
                        if (WindowState == FormWindowState.Minimized)
                        {
                            Visible = true;
                            WindowState = FormWindowState.Normal;
                        }

                        Activate();

                        RibbonApp.OnNextInstanceStartupHandler(new NextInstanceStartupEventArgs());
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            base.WndProc(ref m);
        }
	} //fim BaseRibbonForm	
}
