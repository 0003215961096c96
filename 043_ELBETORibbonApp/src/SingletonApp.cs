using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.Reflection;

// options
using ELBETO.RibbonApp.Properties;
using DevExpress.Data;
using System.CodeDom.Compiler;

namespace ELBETO.RibbonApp
{
    /// <summary>
    /// Allows running of only one instance of an application at a time.
    /// </summary>
    public abstract class SingletonApp
    {
        /// <summary>
        /// Gets a message that can be passed to the parent window of the SingletonApp
        /// to allow for proper "wake up" behavior on subsequent instances.
        /// </summary>
        public static readonly uint WakeupMessage = RegisterWindowMessage(string.Format("WAKEUP {0}", Assembly.GetEntryAssembly().FullName));

        /// <summary>
        /// Gets a handle to indicate a message should be broadcast to all top-level windows in
        /// the system, including disabled or invisible unowned windows, overlapped windows,
        /// and pop-up windows.
        /// </summary>
        private static IntPtr HWND_BROADCAST = new IntPtr(0xffff);

        /// <summary>
        /// Kept in a static field so the mutex stays open, and with it this instance's claim, until
        /// it is released.
        /// </summary>
        private static System.Threading.Mutex s_mutex;

        /// <summary>
        /// An explicit static constructor: the fields above are initialised on first use, not when
        /// Mono compiles a method that names them (BaseRibbonForm.WndProc checks design mode first).
        /// </summary>
        static SingletonApp()
        {
        }

        #region P/Invoke Imports
        /// <summary>
        /// Defines a new window message that is guaranteed to be unique throughout the
        /// system. The message value can be used when sending or posting messages.
        /// </summary>
        /// <param name="lpString">Pointer to a null-terminated string that specifies the message 
        /// to be registered.</param>
        /// <returns>If the message is successfully registered, the return value is a message 
        /// identifier in the range 0xC000 through 0xFFFF. If the function fails, the return 
        /// value is zero.</returns>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        private static extern uint RegisterWindowMessage(string lpString);

        /// <summary>
        /// Places (posts) a message in the message queue associated with the thread that 
        /// created the specified window and returns without waiting for the thread to 
        /// process the message.
        /// </summary>
        /// <param name="hWnd">Handle to the window whose window procedure is to receive the 
        /// message. The following values have special meanings:</param>
        /// <param name="uMsg">Specifies the message to be posted.</param>
        /// <param name="wParam">Specifies additional message-specific information.</param>
        /// <param name="lParam">Specifies additional message-specific information.</param>
        /// <returns>If the function succeeds, the return value is true. If the function
        /// fails, the return value is false.</returns>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        #endregion

        #region Public Methods
        /// <summary>
        /// Determines whether there are multiple instances of an assembly.
        /// </summary>
        /// <param name="multipleInstanceAction">The action to take if multiple instances of the assembly are detected.</param>
        /// <param name="mainForm">The main form of the assembly.  When the application is closed, release the mutex.</param>
        /// <returns>True if the application may continue starting; false otherwise.</returns>
        public static bool CheckIfMultipleInstance(Form mainForm, MultipleInstanceAction multipleInstanceAction)
        {
            // Only the first instance hooks the release, since it alone owns the mutex. This
            // overload releases when the main form has closed rather than at application exit.
            if (IsFirstInstance())
            {
                mainForm.FormClosed += OnMainFormClosing;
            }
            else
            {
                switch (multipleInstanceAction)
                {
                    // Allow leaves the switch and returns true, so the extra instance runs without
                    // owning the mutex. Any action value not listed also returns true.
                    case MultipleInstanceAction.Allow:
                        {
                            break;
                        }
                    case MultipleInstanceAction.ActivateFirstInstance:
                        {
                            // HWND_BROADCAST posts to every top-level window, and only windows
                            // comparing against WakeupMessage react. That id is registered from
                            // "WAKEUP " plus the entry assembly's full name, so a build with
                            // another name or version is not woken. PostMessage does not wait, so
                            // this instance exits without knowing whether any window reacted.
                            PostMessage(HWND_BROADCAST, WakeupMessage, IntPtr.Zero, IntPtr.Zero);
                            return false;
                        }
                    case MultipleInstanceAction.DisplayError:
                        {
                            ShowAlreadyStartedMessage();
                            return false;
                        }
                    case MultipleInstanceAction.Shutdown:
                        {
                            return false;
                        }
                }
            }
            return true;
        }

        /// <summary>
        /// Determines whether there are multiple instances of an assembly.
        /// </summary>
        /// <param name="multipleInstanceAction">The action to take if multiple instances of the assembly are detected.</param>
        /// <returns>True if the application may continue starting; false otherwise.</returns>
        public static bool CheckIfMultipleInstance(MultipleInstanceAction multipleInstanceAction)
        {
            // Same rules as the overload above, but the mutex is released on
            // Application.ApplicationExit.
            if (IsFirstInstance())
            {
                Application.ApplicationExit += OnExit;
            }
            else
            {
                switch (multipleInstanceAction)
                {
                    case MultipleInstanceAction.Allow:
                        {
                            break;
                        }
                    case MultipleInstanceAction.ActivateFirstInstance:
                        {
                            PostMessage(HWND_BROADCAST, WakeupMessage, IntPtr.Zero, IntPtr.Zero);
                            return false;
                        }
                    case MultipleInstanceAction.DisplayError:
                        {
                            ShowAlreadyStartedMessage();
                            return false;
                        }
                    case MultipleInstanceAction.Shutdown:
                        {
                            return false;
                        }
                }
            }
            return true;
        }
        #endregion

        #region Private Events
        /// <summary>
        /// Subscribed only by the first instance. ReleaseMutex on a mutex the calling thread does
        /// not own throws ApplicationException.
        /// </summary>
        private static void OnExit(object sender, System.EventArgs args)
        {
            if (s_mutex != null)
            {
                s_mutex.ReleaseMutex();
                s_mutex.Close();
            }
        }

        private static void ReleaseMutex()
        {
            if (s_mutex != null)
            {
                s_mutex.ReleaseMutex();
                s_mutex.Close();
            }
        }

        /// <summary>
        /// Determines whether or not the current instance is the first one launched.
        /// </summary>
        /// <returns>True if this is the first instance of the application.</returns>
        private static bool IsFirstInstance()
        {
            Assembly assembly = Assembly.GetEntryAssembly();
            // "Local\" scopes the name to the current session, so instances in other sessions are
            // not detected. The full name includes the version, so two versions can run side by
            // side.
            string mutexName = @"Local\" + assembly.FullName;
            // Created once and reused, and ownership is decided by WaitOne, not by creation. A
            // zero timeout never blocks and returns true only if this thread gains or already
            // holds the mutex; it is re-entrant, so a repeated check here returns true again. If
            // an earlier owner ended without releasing it, WaitOne throws AbandonedMutexException.
            if (s_mutex == null)
            {
                s_mutex = new Mutex(false, mutexName);
            }

            // if the mutex has already been owned, don't allow the assembly to become owner of the mutex
            return s_mutex.WaitOne(TimeSpan.Zero, false);
        }

        /// <summary>
        /// Displays a message showing that the assembly has already started.
        /// </summary>
        private static void ShowAlreadyStartedMessage()
        {
            MessageBox.Show(string.Format("{0} is already started.", Application.ProductName), @"Application Already Started", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private static void OnMainFormClosing(object sender, System.EventArgs args)
        {
            ReleaseMutex();
        }
        #endregion
    }
}
