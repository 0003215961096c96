using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraBars.Ribbon;
using System.Reflection;

namespace ELBETO.RibbonApp
{
    /// <summary>
    /// Ribbon form for applets that offer a standard applet experience.
    /// </summary>
    public partial class RibbonAppletForm : RibbonForm, IRibbonApplet
    {
        #region Private v. Variables
        private string m_AppletName = "Unnamed Applet";
        private bool m_AppletModified = false;
        private System.Version m_AppletVersion = new System.Version(0, 0);
        /// <summary>
        /// Without an assigned image, the applet shows the system application icon.
        /// </summary>
        private System.Drawing.Image m_AppletImage = SystemIcons.Application.ToBitmap();
        private System.Windows.Forms.Keys m_appletControlShortcutKey;
        private SuiteRibbonForm m_parentRibbonForm;
        #endregion

        #region Public Properties
        [Localizable(true)]
        public string AppletName
        {
            get
            {
                return this.m_AppletName;
            }
            set
            {
                this.m_AppletName = value;
            }
        }

        public System.Drawing.Image AppletIconImage
        {
            get
            {
                return this.m_AppletImage;
            }
            set
            {
                this.m_AppletImage = value;
            }
        }

        [Browsable(false)]
        public System.Windows.Forms.Control AppletControl
        {
            get
            {
                // Callers receive the client panel, not the form. Applet content must be placed
                // inside clientPanel to be included.
                return clientPanel;
            }
        }

        public System.Version AppletVersion
        {
            get
            {
                // At design time a fixed version is returned so the entry assembly is not queried.
                // At run time the version comes from the entry assembly, not from the applet's own
                // assembly.
                if (DesignMode)
                {
                    return new Version("1.0.0.0");
                }
                else
                {
                    return Assembly.GetEntryAssembly().GetName().Version;
                }
            }
            set
            {
                this.m_AppletVersion = value;
            }
        }

        [Browsable(false)]
        public SuiteRibbonForm AppletParentForm
        {
            get
            {
                return this.m_parentRibbonForm;
            }
            set
            {
                this.m_parentRibbonForm = value;
            }
        }

        [Browsable(false)]
        public bool AppletModified
        {
            get
            {
                return this.m_AppletModified;
            }
            set
            {
                this.m_AppletModified = value;
            }
        }

        [Browsable(false)]
        public virtual DevExpress.XtraBars.Ribbon.RibbonControl AppletRibbon
        {
            get
            {
                return Ribbon;
            }
        }

        [Browsable(false)]
        public virtual RibbonStatusBar AppletStatusBar
        {
            get
            {
                return ribbonStatusBar;
            }
        }

        [Browsable(false)]
        public virtual ApplicationMenu AppletApplicationMenu
        {
            get
            {
                // Returns null when no application button drop-down is set or when it is another
                // control type.
                if (Ribbon.ApplicationButtonDropDownControl != null &&
                    Ribbon.ApplicationButtonDropDownControl is ApplicationMenu)
                {
                    return Ribbon.ApplicationButtonDropDownControl as ApplicationMenu;
                }
                else
                {
                    return null;
                }
            }
        }

        public virtual Keys AppletApplicationShortcut
        {
            get { return this.m_appletControlShortcutKey; }
            set { this.m_appletControlShortcutKey = value; }
        }
        #endregion

        #region Constructors
        /// <summary>Constructor.</summary>
        protected RibbonAppletForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Methods
        /// <summary>Called when the applet has become selected or deselected.</summary>
        /// <param name="selected">True if getting selected; false if getting deselected.</param>
        public virtual void AppletSelectionNotification(bool selected)
        {
            // does nothing by default
        }

        /// <summary>Called once after the applet is first shown.</summary>
        public virtual void AppletLoad()
        {
            // does nothing by default
        }

        /// <summary>
        /// Gets a new instance of the IOptionsDialogControl implementation that allows the user
        /// to change applet options.
        /// </summary>
        /// <returns>An instance of an IOptionsDialogControl implementation or null if no options are available.</returns>
        public virtual IOptionsDialogControl AppletGenerateOptionsDialogControl()
        {
            // Null means the applet offers no options page.
            return null;
        }

        /// <summary>
        /// Processes key presses that are unhandled by the parent form.
        /// </summary>
        /// <param name="e">The key that was pressed.</param>
        public virtual bool AppletKeyUp(KeyEventArgs e)
        {
            // Return true from an override to report the key as handled.
            return false; // don't handle event by default
        }

        /// <summary>
        /// Broadcast a message to all loaded applets, except this one.
        /// </summary>
        public void AppletBroadcastMessage(string messageName, params object[] messageInfo)
        {
            // AppletParentForm must be assigned before this is called. The applet passes itself so
            // the parent can tell who sent the message.
            AppletParentForm.BroadcastAppletMessage(this, messageName, messageInfo);
        }

        /// <summary>Processes a message from another applet.</summary>
        public virtual void AppletProcessMessage(string messageName, params object[] messageInfo)
        {
            // by default, do nothing
        }
        #endregion
    }
}
