using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraNavBar;
using DevExpress.XtraBars.Ribbon;

namespace ELBETO.RibbonApp
{
    #region Interfaces

    /// <summary>
    /// Available is the zero value, so a default-initialised field reads as available.
    /// </summary>
    public enum AppletAvailability
    {
        Available,
        NoUserPermission,
        NoLicensePermission,
        /// <summary>The user's rights do not reach the applet (the name the main form uses).</summary>
        Unavailable = NoUserPermission,
        /// <summary>The licence level does not include the applet (the name the main form uses).</summary>
        Disabled = NoLicensePermission
    }

    public interface IOptionsDialogControl
    {
        string OptionName { get; }
        Control OptionControl { get; }
        void OnOptionControlSelected(bool selected);
        /// <summary>
        /// Receives the options dialog's result, so an implementation can commit or discard its
        /// changes.
        /// </summary>
        void OnOptionsDialogClosing(DialogResult dialogResult);
    }

    public interface IRibbonApplet : IDisposable
    {
        // general applet accessors
        string AppletName { get; set; }
        Image AppletIconImage { get; set; }
        Control AppletControl { get; }
        Version AppletVersion { get; set; }
        SuiteRibbonForm AppletParentForm { get; set; }
        RibbonControl AppletRibbon { get; }
        RibbonStatusBar AppletStatusBar { get; }
        ApplicationMenu AppletApplicationMenu { get; }
        Keys AppletApplicationShortcut { get; }
        Boolean AppletModified { get; }

        // general functionality
        IOptionsDialogControl AppletGenerateOptionsDialogControl();
        void AppletSelectionNotification(bool selected);
        void AppletLoad();
        bool AppletKeyUp(KeyEventArgs e);

        // inter-applet communications
        void AppletBroadcastMessage(string messageName, params object[] messageInfo);
        void AppletProcessMessage(string messageName, params object[] messageInfo);
    }

    /// <summary>
    /// Allow is the zero value and therefore the default action.
    /// </summary>
    public enum MultipleInstanceAction
    {
        Allow,
        ActivateFirstInstance,
        DisplayError,
        Shutdown,
        /// <summary>
        /// The Launcher's choice: the new instance goes on starting (no action is taken against the
        /// instance already running).
        /// </summary>
        CloseOldAndRestartNew
    }

    public delegate void NextInstanceStartupHandler(object sender, NextInstanceStartupEventArgs e);

    #endregion
}
