/*
 * Hosts a set of applets in one ribbon window: lists them in a left navigation bar, and shows one
 * at a time in a central panel while merging that applet's ribbon and status bar into the form's
 * own. On Load, the applet groups from the subclass are stored, which points every applet's
 * AppletParentForm at this form. Each applet's AppletLoad then runs, and the navigation bar is
 * rebuilt together with a caption-to-applet map. Nav bar clicks, keyboard shortcuts and direct
 * SelectApplet calls all pass through a cancellable BeforeAppletSelected event and an availability
 * check. They then unmerge and merge the ribbon and notify the old and new applets. Opened applets
 * are kept in a list so that closing the last one shows the background picture again and raises
 * LastAppletClosed; the form also supplies a shared application menu bottom panel, an options
 * dialog assembled from suite and applet pages, and a Globals dictionary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;
using DevExpress.XtraBars.Ribbon;

namespace ELBETO.RibbonApp
{
    public class SuiteRibbonForm : BaseRibbonForm
    {
        /// <summary>
        /// Argument for BeforeAppletSelected; it starts with Cancel false, so the selection goes
        /// ahead unless a handler sets Cancel to true.
        /// </summary>
        public class BeforeAppletSelectedEventArgs : System.ComponentModel.CancelEventArgs
        {
            private IRibbonApplet m_applet;

            public BeforeAppletSelectedEventArgs(IRibbonApplet applet)
                : base(false)
            {
                m_applet = applet;
            }

            public IRibbonApplet Applet
            {
                get {return m_applet;}
            }
        }

        /// <summary>
        /// Carries the applet for the BeginAppletLoad event.
        /// </summary>
        public class BeginAppletLoadEventArgs : EventArgs
        {
            private IRibbonApplet m_applet;

            public BeginAppletLoadEventArgs(IRibbonApplet applet)
            {
                m_applet = applet;
            }

            public IRibbonApplet Applet
            {
                get {return m_applet;}
            }
        }

        /// <summary>
        /// Carries the applet for AfterAppletSelected, which OpenApplet raises after the applet's
        /// control is in front and its ribbon is merged, but before CurrentApplet is switched, so
        /// handlers still see the previous applet as CurrentApplet.
        /// </summary>
        public class AfterAppletSelectedEventArgs : EventArgs
        {
            private IRibbonApplet m_applet;

            public AfterAppletSelectedEventArgs(IRibbonApplet applet)
            {
                m_applet = applet;
            }

            public IRibbonApplet Applet
            {
                get {return m_applet;}
            }
        }

        /// <summary>
        /// Pairs an applet with the event arguments of a selection request.
        /// </summary>
        private class BackgroundSelectAppletArgument
        {
            public IRibbonApplet Applet;
            public EventArgs Arguments;

            public BackgroundSelectAppletArgument(IRibbonApplet applet, EventArgs arguments)
            {
                Applet = applet;
                Arguments = arguments;
            }
        }

        /// <summary>
        /// Pairs an applet with the event arguments of a completed selection.
        /// </summary>
        private class BackgroundSelectAppletResult
        {
            public IRibbonApplet Applet;
            public EventArgs Arguments;

            public BackgroundSelectAppletResult(IRibbonApplet applet, EventArgs arguments)
            {
                Applet = applet;
                Arguments = arguments;
            }
        }

        /// <summary>
        /// Starts as an empty array so that Applets and every loop over AppletGroups yield nothing
        /// before Load assigns the real groups.
        /// </summary>
        private RibbonAppletGroup[] m_appletGroups = new RibbonAppletGroup[0];
        /// <summary>
        /// Null until the first applet is opened; SelectAppletInternal returns early when asked to
        /// select the applet already held here.
        /// </summary>
        private IRibbonApplet m_currentApplet;
        /// <summary>
        /// Applets whose controls have been added to appletPanel; OpenApplet appends an applet only
        /// on its first opening, and CloseApplet removes it.
        /// </summary>
        private List<IRibbonApplet> m_openedApplets = new List<IRibbonApplet>();
        /// <summary>
        /// Keyed by AppletName, which is also each nav bar link's caption; rebuilt by
        /// AddAppletsToOutlookBar, where Dictionary.Add throws ArgumentException if two applets
        /// share a name.
        /// </summary>
        private IDictionary<string, IRibbonApplet> m_shortcutToApplet = new Dictionary<string, IRibbonApplet>(10);
        protected DefaultApplicationMenuBottomPanel m_applicationMenuBottomPanel;
        private string m_suiteApplicationName = "";
        /// <summary>
        /// Set when an applet's application menu closes; OpenAppletMenu ignores calls within 0.1 s
        /// of this time, and since it starts at construction time, calls in the first 0.1 s are
        /// ignored too.
        /// </summary>
        private DateTime m_appMenuLastCloseTime = DateTime.Now;

        /// <summary>
        /// Option page name to reselect when the options dialog next opens; updated each time the
        /// dialog closes.
        /// </summary>
        protected string m_lastOptionDialogName = "";
        private bool m_useLargeIcons = false;
        private bool m_statusBarVisible = true;

        /// <summary>
        /// Shared key/value store for applets and the suite; SetGlobalString and SetGlobalValue
        /// overwrite an existing key instead of throwing.
        /// </summary>
        public readonly Dictionary<string, object> Globals = new Dictionary<string, object>();

        /// <summary>
        /// Static, so it holds the result from the most recently constructed form and is shared by
        /// every instance through Localized.
        /// </summary>
        private static bool s_localized;

        /// <summary>
        /// SetUICulture is a virtual call made before InitializeComponent, so an override runs
        /// before the designer controls exist and before any derived constructor body, though
        /// derived field initializers have already run.
        /// </summary>
        protected SuiteRibbonForm()
            : base()
        {
            // this needs to be done before anything else happens
            s_localized = SetUICulture();

            InitializeComponent();

            m_applicationMenuBottomPanel = new DefaultApplicationMenuBottomPanel();
            (m_applicationMenuBottomPanel.ExitButton).Click += new EventHandler(ExitButton_Click);
            (m_applicationMenuBottomPanel.OptionsButton).Click += new EventHandler(OptionsButton_Click);

            // Puts the suite's Options/Exit panel under the form's own application menu; applet
            // menus receive the same container in OpenAppletMenuInternal.
            applicationMenu1.BottomPaneControlContainer = m_applicationMenuBottomPanel.TheControlContainer;
        }

        /// <summary>
        /// Assigning AppletGroups first sets each applet's parent form, so applets can reach this
        /// form from inside AppletLoad; AppletLoad runs in group order, and only then is the nav
        /// bar built.
        /// </summary>
        private void SuiteMainForm_Load(object sender, EventArgs e)
        {
            AppletGroups = SuiteGetAppletGroups();
            m_applicationMenuBottomPanel.OptionsButton.Text = Properties.Resources.ApplicationMenuOptionsButtonText;
            SetExitButtonText();
            navDockPanel.Text = Properties.Resources.Navigation;
            homePage.Text = Properties.Resources.HomePageCategory;

            // generate the ribbon from the applets
            foreach (RibbonAppletGroup group in AppletGroups)
            {
                foreach (IRibbonApplet applet in group.Applets)
                {
                    applet.AppletLoad();
                }
            }
            AddAppletsToOutlookBar();
        }

        /// <summary>
        /// Subclasses must override this: outside design mode the base throws
        /// MissingAppletListException, which then surfaces from the Load handler.
        /// </summary>
        protected virtual RibbonAppletGroup[] SuiteGetAppletGroups()
        {
            if (Misc.DesignMode)
                return new RibbonAppletGroup[0];
            throw new MissingAppletListException();  // This needs to be implemented in units which use this framework.
        }

        public RibbonAppletGroup[] AppletGroups
        {
            get {return m_appletGroups;}
            // Besides storing the array, the setter sets every applet's AppletParentForm to this
            // form; it does not rebuild the nav bar, which callers do through
            // AddAppletsToOutlookBar.
            protected set
            {
                m_appletGroups = value;
                SetAppletParentFormReference();
            }
        }

        /// <summary>
        /// Lazily flattens the groups in order, reading m_appletGroups at the moment enumeration
        /// starts, so it reflects a later reassignment of AppletGroups.
        /// </summary>
        public IEnumerable<IRibbonApplet> Applets
        {
            get 
            {
                foreach (RibbonAppletGroup group in m_appletGroups)
                {
                    foreach (IRibbonApplet applet in group.Applets)
                    {
                        yield return applet;
                    }
                }
            }
        }

        /// <summary>
        /// Replacing the list changes what OpenApplet appends to and what CloseAllApplets closes.
        /// </summary>
        public List<IRibbonApplet> OpenedApplets
        {
            get {return m_openedApplets;}
            set {m_openedApplets = value;}
        }

        /// <summary>
        /// call this to find a ribbon applet by its name
        /// </summary>
        /// <param name="name">
        /// The Applet Name property of the desired applet.
        /// </param>
        /// <returns>
        /// the applet object or null if name not found.
        /// </returns>
        public IRibbonApplet FindApplet(string name)
        {
            // Walks groups in order with ordinal string equality, so if two applets share a name
            // the one in the earlier group is returned.
            foreach (IRibbonApplet applet in Applets)
            {
                if (applet.AppletName == name)
                {
                    return applet;
                }
            }

            return null;
        }

        /// <summary>
        /// Same group-order search with a caller-supplied test; the first applet for which match
        /// returns true wins.
        /// </summary>
        public IRibbonApplet FindApplet(Predicate<IRibbonApplet> match)
        {
            foreach (IRibbonApplet applet in Applets)
            {
                if (match(applet))
                {
                    return applet;
                }
            }

            return null;
        }

        public IRibbonApplet CurrentApplet
        {
            get {return m_currentApplet;}
            // Setting this directly skips the selection events and the AppletSelectionNotification
            // calls that OpenApplet makes.
            set {m_currentApplet = value;}
        }

        /// <summary>
        /// Default makes every applet Available with an empty tooltip; an override controls both
        /// nav bar greying and whether SelectAppletInternal will open the applet.
        /// </summary>
        protected virtual AppletAvailability GetAppletAvailability(IRibbonApplet applet, out string tooltipMessage)
        {
            tooltipMessage = string.Empty;
            return AppletAvailability.Available;
        }

        /// <summary>
        /// Looks up each link's caption in m_shortcutToApplet and applies the applet's current
        /// availability and hint to the link's item.
        /// </summary>
        protected void UpdateAppletAvailabilityInNavBar()
        {
            // this enables/disables NavBarItems based upon AppletAvailability
            // the result is that items appear greyed out and cannot be selected
            foreach (NavBarGroup group in this.NavBar.Groups)
            {
                foreach (NavBarItemLink item in group.ItemLinks)
                {
                    IRibbonApplet applet = m_shortcutToApplet[item.Caption];
                    if (applet != null)
                    {
                        string tooltipMessage;
                        AppletAvailability availability = GetAppletAvailability(applet,
                                                                                out tooltipMessage);
                        // Any availability other than Available disables the item.
                        item.Item.Enabled = (availability == AppletAvailability.Available);
                        item.Item.Hint = tooltipMessage;
                    }
                }
            }
        }
  
        protected NavBarControl NavBar {get {return navBarControl1;}}

        /// <summary>
        /// An empty list changes nothing; otherwise the groups are replaced, parent form references
        /// are reset and the nav bar is rebuilt, but AppletLoad is not called on the new applets as
        /// it is in Load.
        /// </summary>
        public void ReInitialize(List<RibbonAppletGroup> _appletGroup)
        {
            if (_appletGroup.Count > 0)
            {
              //Re-Initialize AppletGroup;
              AppletGroups = _appletGroup.ToArray();
              AddAppletsToOutlookBar();
            }
        }

        /// <summary>
        /// Read only while the nav bar is being built, so a change after Load shows at the next
        /// AddAppletsToOutlookBar.
        /// </summary>
        [Browsable(true)]
        [Category("Navigation")]
        public bool UseLargeNavBarIcons {
            get{return m_useLargeIcons;}
            set{m_useLargeIcons = value;}
        }

        /// <summary>
        /// The setter refreshes the Exit button caption at once, since that caption embeds this
        /// name.
        /// </summary>
        protected string SuiteApplicationName
        {
            get{return m_suiteApplicationName;}
            set{
                m_suiteApplicationName = value;
                SetExitButtonText();
            }
        }

        /// <summary>
        /// Caption is the resource prefix, one space, then the suite name.
        /// </summary>
        private void SetExitButtonText()
        {
            m_applicationMenuBottomPanel.ExitButton.Text = string.Format("{0} {1}",
                                                                         Properties.Resources.SuiteExitButtonPrefix,
                                                                         m_suiteApplicationName);
        }

        private void SetAppletParentFormReference()
        {
            foreach (RibbonAppletGroup group in AppletGroups)
            {
                foreach (IRibbonApplet applet in group.Applets)
                {
                    applet.AppletParentForm = this;
                }
            }
        }

        /// <summary>
        /// Clears the nav bar and the name map, then adds one nav group per applet group and one
        /// link per applet captioned with AppletName, with its icon rescaled into a new bitmap.
        /// Link clicks go to Applet_Click, and only the first group starts expanded.
        /// </summary>
        private void AddAppletsToOutlookBar()
        {
            NavBar.Groups.Clear();
            m_shortcutToApplet.Clear();
            for (int i = 0; i < m_appletGroups.Length; ++i)
            {
                RibbonAppletGroup appletGroup = m_appletGroups[i];
                NavBarGroup outlookBarGroup = NavBar.Groups.Add(
                                                                   new NavBarGroup(appletGroup.Name));
                outlookBarGroup.AppearanceBackground.BackColor = System.Drawing.Color.Transparent;
                outlookBarGroup.GroupStyle = (UseLargeNavBarIcons) ? NavBarGroupStyle.LargeIconsText : NavBarGroupStyle.SmallIconsText;

                outlookBarGroup.Name = appletGroup.StaticName;
                this.navBarControl1.CustomDrawLink += this.navBarControl1_CustomDrawLink;
                if (null != appletGroup.GroupImage)
                {
                    if (UseLargeNavBarIcons)
                    {
                        outlookBarGroup.LargeImage = appletGroup.GroupImage;
                    }
                    else
                    {
                        outlookBarGroup.SmallImage = appletGroup.GroupImage;
                    }
                }

                foreach (IRibbonApplet applet in appletGroup.Applets)
                {
                    NavBarItemLink link = outlookBarGroup.AddItem();
                    link.Item.Caption  = applet.AppletName;
                    link.Item.Appearance.BackColor = System.Drawing.Color.Transparent;
                    link.Item.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
                    if (UseLargeNavBarIcons)
                    {
                        // Creates a new scaled copy of the icon on each rebuild, 32x32 for large
                        // icons or 24x24 for small; a null AppletIconImage makes the Bitmap
                        // constructor fail.
                        Bitmap bmpLarge = new System.Drawing.Bitmap(applet.AppletIconImage, new System.Drawing.Size(32, 32));
                        link.Item.LargeImage = bmpLarge;
                    }
                    else
                    {
                        Bitmap bmpSmall = new System.Drawing.Bitmap(applet.AppletIconImage, new System.Drawing.Size(24, 24));
                        link.Item.SmallImage = bmpSmall;
                    }
                    link.Item.LinkClicked += Applet_Click;
                    // Registers the caption used by Applet_Click and
                    // UpdateAppletAvailabilityInNavBar to find the applet.
                    m_shortcutToApplet.Add(applet.AppletName, applet);
                }

                // Only index 0 is expanded here; the other groups keep their default expansion
                // state.
                if (0 == i)
                {
                    // make the first group expanded by default
                    outlookBarGroup.Expanded = true;
                }

                // Runs after each group is added and re-checks every group added so far, so the
                // last pass covers every link.
                UpdateAppletAvailabilityInNavBar();
            }
        }

        /// <summary>
        /// While a link is hot or pressed, stretches the Highlight resource image over the link's
        /// bounds; drawing errors are swallowed, and Handled stays false so the control still
        /// performs its own drawing of the link.
        /// </summary>
        private void navBarControl1_CustomDrawLink(object sender, CustomDrawNavBarElementEventArgs e)
        {
            if (e.ObjectInfo.State == DevExpress.Utils.Drawing.ObjectState.Hot ||
                e.ObjectInfo.State == DevExpress.Utils.Drawing.ObjectState.Pressed)
            {
                try
                {
                    System.Drawing.GraphicsUnit gu = System.Drawing.GraphicsUnit.Pixel;
                    // The source rectangle is the whole image measured in pixels, so the full
                    // image is scaled into RealBounds.
                    e.Graphics.DrawImage(Properties.Resources.Highlight, e.RealBounds,
                        new Rectangle(Point.Empty, Properties.Resources.Highlight.GetBounds(ref gu).Size.ToSize()), GraphicsUnit.Pixel);
                }
                catch
                { }
            }
            e.Handled = false;
        }

        /// <summary>
        /// Returns the first link, across groups in order, whose caption equals the applet name, or
        /// null when none does.
        /// </summary>
        private NavBarItemLink FindNavBarItemFromAppletName(string appletName)
        {
            foreach (NavBarGroup bg in NavBar.Groups)
            {
                foreach (NavBarItemLink il in bg.ItemLinks)
                {
                    if (il.Caption.Equals(appletName))
                    {
                        return il;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Left-clicking a group caption expands that group and collapses every other group, so
        /// only one group is open at a time.
        /// </summary>
        private void navBarControl1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                NavBarHitInfo nbhi = NavBar.CalcHitInfo(e.Location);
                if (nbhi.InGroupCaption)
                {
                    if (!nbhi.Group.Expanded)
                    {
                        nbhi.Group.Expanded = true;
                    }

                    foreach (NavBarGroup grp in NavBar.Groups)
                    {
                        if (grp != nbhi.Group && nbhi.Group.Expanded)
                        {
                            grp.Expanded = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Link captions are applet names, so the caption maps straight back to the applet through
        /// m_shortcutToApplet.
        /// </summary>
        private void Applet_Click(object sender, NavBarLinkEventArgs e)
        {
            IRibbonApplet applet = m_shortcutToApplet[e.Link.Caption];
            SelectApplet(applet);
        }

        /// <summary>
        /// Selects with EventArgs.Empty as the request arguments.
        /// </summary>
        public void SelectApplet(IRibbonApplet applet)
        {
            SelectApplet(applet, EventArgs.Empty);
        }

        /// <summary>
        /// BeforeAppletSelected is raised even when the applet is already current or unavailable,
        /// because those checks happen later in SelectAppletInternal.
        /// </summary>
        public void SelectApplet(IRibbonApplet applet, EventArgs e)
        {
            BeforeAppletSelectedEventArgs args = new BeforeAppletSelectedEventArgs(applet);
            OnBeforeAppletSelected(args);
            if (!args.Cancel)
            {
                SelectAppletInternal(applet, e);
            }
        }

        /// <summary>
        /// Does nothing for the current applet or an unavailable one. Otherwise it hides the old
        /// control and detaches its menu handler, unmerges, and shows ribbon page 0. It then opens
        /// the new applet and expands the nav group that holds it.
        /// </summary>
        protected void SelectAppletInternal(IRibbonApplet applet, EventArgs e)
        {
            if (applet == CurrentApplet)
                return;

            string tooltipMessage;
            if (GetAppletAvailability(applet,
                                      out tooltipMessage) == AppletAvailability.Available)
            {
                if (CurrentApplet != null)
                {
                    // hide the applet that is currently opened if an applet is already selected
                    CurrentApplet.AppletControl.SendToBack();
                    if (CurrentApplet.AppletApplicationMenu != null)
                    {
                        // OpenApplet attaches this handler each time an applet is shown, so
                        // detaching it here keeps repeated selections from stacking handlers.
                        CurrentApplet.AppletApplicationMenu.CloseUp -= AppletApplicationMenu_CloseUp;
                    }
                }

                // UnMerge the ribbon and statusbar between the applets
                Ribbon.UnMergeRibbon();
                // The unmerge restores the form's own ribbon and status bar items before
                // OpenApplet merges in the new applet's.
                StatusBar.UnMergeStatusBar();

                // Page 0 is homePage from the designer; it is made visible and selected before the
                // merge.
                this.Ribbon.Pages[0].Visible = true;
                this.ribbon.SelectedPage = ribbon.Pages[0];

                // bring the appropriate applet forward
                OpenApplet(applet, e);

                // expand the navigation group that holds this applet
                foreach (NavBarGroup group in NavBar.Groups)
                {
                    foreach (NavBarItemLink item in group.ItemLinks)
                    {
                        if (item.Item.Caption == applet.AppletName)
                        {
                            group.Expanded = true;

                            // collapse other groups
                            foreach (NavBarGroup grp in NavBar.Groups)
                            {
                                if (group != grp)
                                {
                                    grp.Expanded = false;
                                }
                            }

                            // Leaves only the inner loop, so later groups are still scanned; if
                            // the name appears in several groups, the last matching group ends up
                            // expanded.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// On first opening, docks the applet's control to fill appletPanel and records it in
        /// OpenedApplets; later openings only bring it to the front. Then it merges the ribbon and
        /// status bar, selects the nav link and installs the applet's menu. Finally it raises
        /// AfterAppletSelected, notifies both applets and switches CurrentApplet.
        /// </summary>
        private void OpenApplet(IRibbonApplet applet, EventArgs e)
        {
            if (appletPanel.Controls.Contains(applet.AppletControl))
            {
                applet.AppletControl.BringToFront();
            }
            else
            {
                // dock the control in the form
                applet.AppletControl.Dock = DockStyle.Fill;
                appletPanel.Controls.Add(applet.AppletControl);
                applet.AppletControl.BringToFront();
                OpenedApplets.Add(applet);
            }

            // merge the ribbon and statusbar between the applets
            Ribbon.MergeRibbon(applet.AppletRibbon);
            StatusBar.MergeStatusBar(applet.AppletStatusBar);
            NavBar.SelectedLink = FindNavBarItemFromAppletName(applet.AppletName);

            if (applet.AppletApplicationMenu != null)
            {
                // The applet's menu replaces the ribbon's application button drop-down and is
                // bound to this form's ribbon and bar manager.
                Ribbon.ApplicationButtonDropDownControl = applet.AppletApplicationMenu;
                applet.AppletApplicationMenu.CloseUp += AppletApplicationMenu_CloseUp;
                // sometimes the ApplicationRibbon is null and trying to refer to it results in an Exception
                if (Ribbon.ApplicationButtonDropDownControl != null)
                {
                    (Ribbon.ApplicationButtonDropDownControl as ApplicationMenu).Ribbon = this.Ribbon;
                    (Ribbon.ApplicationButtonDropDownControl as ApplicationMenu).Manager = Ribbon.Manager;
                }
            }

            // The background picture stays hidden while any applet is shown; CloseApplet shows it
            // again when none remain.
            _picBackground.Visible = false;

            OnAfterAppletSelected(new AfterAppletSelectedEventArgs(applet));
            this.UseWaitCursor = false;

            // notify the last app that it is hidden and notify this app that it is showing
            if (CurrentApplet != null)
            {
                // The outgoing applet is told false before CurrentApplet changes; the incoming one
                // is told true after.
                CurrentApplet.AppletSelectionNotification(false);
            }

            CurrentApplet = applet;
            applet.AppletSelectionNotification(true);
        }

        /// <summary>
        /// LastAppletClosed fires once, from the close that brings the count to zero.
        /// </summary>
        protected void CloseAllApplets()
        {
            // CloseApplet removes each applet from OpenedApplets, so this loop walks a copy.
            foreach (IRibbonApplet applet in OpenedApplets.ToArray())
            {
                CloseApplet(applet);
            }
        }

        /// <summary>
        /// Disposes the applet and removes it from OpenedApplets; when the list becomes empty,
        /// shows the background picture and raises LastAppletClosed, with layout suspended
        /// throughout.
        /// </summary>
        protected void CloseApplet(IRibbonApplet applet)
        {
            this.SuspendLayout();
            applet.Dispose();
            OpenedApplets.Remove(applet);
            applet = null;

            if (OpenedApplets.Count == 0)
            {
                _picBackground.Show();
                OnLastAppletClosed(EventArgs.Empty);
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Delivers the message to every applet in every group, opened or not, except the sender,
        /// which is matched by reference.
        /// </summary>
        internal void BroadcastAppletMessage(IRibbonApplet originatingApplet, string messageName, params object[] messageInfo)
        {
            foreach (IRibbonApplet applet in Applets)
            {
                if (applet != originatingApplet)
                {
                    applet.AppletProcessMessage(messageName, messageInfo);
                }
            }
        }

        public delegate void LastAppletClosedEventHandler(object sender, EventArgs e);

        [Category("Applets")]
        [Description("Occurs when all applets have been closed.")]
        public event LastAppletClosedEventHandler LastAppletClosed;

        /// <summary>
        /// Raised from CloseApplet when OpenedApplets becomes empty.
        /// </summary>
        protected virtual void OnLastAppletClosed(EventArgs e)
        {
            if (LastAppletClosed != null)
            {
                LastAppletClosed(this, e);
            }
        }

        public delegate void BeforeAppletSelectedEventHandler(object sender, BeforeAppletSelectedEventArgs e);

        [Category("Applets")]
        [Description("Occurs before an applet is selected.")]
        public event BeforeAppletSelectedEventHandler BeforeAppletSelected;

        /// <summary>
        /// Handlers run in subscription order on one shared argument object, so a later handler can
        /// undo an earlier one's Cancel.
        /// </summary>
        protected virtual void OnBeforeAppletSelected(BeforeAppletSelectedEventArgs e)
        {
            if (BeforeAppletSelected != null)
            {
                BeforeAppletSelected(this, e);
            }
        }

        public delegate void BeginAppletLoadEventHandler(object sender, BeginAppletLoadEventArgs e);

        [Category("Applets")]
        [Description("Occurs just before a selected applet begins loading.")]
        public event BeginAppletLoadEventHandler BeginAppletLoad;

        /// <summary>
        /// Raises BeginAppletLoad for the given argument.
        /// </summary>
        protected virtual void OnBeginAppletLoad(BeginAppletLoadEventArgs e)
        {
            if (BeginAppletLoad != null)
            {
                BeginAppletLoad(this, e);
            }
        }

        public delegate void AfterAppletSelectedEventHandler(object sender, AfterAppletSelectedEventArgs e);

        [Category("Applets")]
        [Description("Occurs after an applet has been selected.")]
        public event AfterAppletSelectedEventHandler AfterAppletSelected;

        /// <summary>
        /// Handlers run while CurrentApplet still holds the previous applet.
        /// </summary>
        protected virtual void OnAfterAppletSelected(AfterAppletSelectedEventArgs e)
        {
            if (AfterAppletSelected != null)
            {
                AfterAppletSelected(this, e);
            }
        }

        /// <summary>
        /// Routes the ribbon's application button through OpenAppletMenu and its 0.1 s guard.
        /// </summary>
        private void ribbon_ApplicationButtonClick(object sender, EventArgs e)
        {
            OpenAppletMenu();
        }

        /// <summary>
        /// Refreshes the ribbon and stamps the close time that OpenAppletMenu compares against.
        /// </summary>
        private void AppletApplicationMenu_CloseUp(object sender, EventArgs e)
        {
            ribbon.Refresh();
            m_appMenuLastCloseTime = DateTime.Now;
        }

        /// <summary>
        /// Hides the current applet's menu before closing the form.
        /// </summary>
        private void ExitButton_Click(object sender, EventArgs e)
        {
            CloseAppletMenu();
            this.Close();
        }

        /// <summary>
        /// Applet shortcuts are checked first, in group order, and the first match consumes the key
        /// even if its selection is cancelled. Next the current applet can consume the key through
        /// AppletKeyUp, and otherwise normal processing continues.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // handle any applet with an application menu shortcut
            foreach (IRibbonApplet applet in Applets)
            {
                // Applets whose shortcut is Keys.None never match, so they cannot take over
                // keystrokes.
                if (applet.AppletApplicationShortcut != Keys.None &&
                    applet.AppletApplicationShortcut == keyData)
                {
                    SelectApplet(applet);
                    return true;
                }
            }

            // notify the active applet that a key was pressed, in case the applet
            // wants to do something with it.
            if (CurrentApplet != null && CurrentApplet.AppletKeyUp(new KeyEventArgs(keyData)))
            {
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        [Browsable(false)]
        public override System.Drawing.Color BackColor
        {
            get {return base.BackColor;}
            set {base.BackColor = value;}
        }

        /// <summary>
        /// Shown in the designer as BackColor, but it sets the background picture box's colour
        /// rather than the form's.
        /// </summary>
        [Category("Appearance")]
        [DisplayName("BackColor")]
        [Description("The background color of the component.")]
        public System.Drawing.Color AppletRegionBackColor
        {
            get {return _picBackground.BackColor;}
            set {_picBackground.BackColor = value;}
        }

        [Browsable(false)]
        public override System.Drawing.Image BackgroundImage
        {
            get{return base.BackgroundImage;}
            set
            {
                base.BackgroundImage = value;
            }
        }

        /// <summary>
        /// Shown in the designer as BackgroundImage, but applies to the background picture box.
        /// </summary>
        [Category("Appearance")]
        [DisplayName("BackgroundImage")]
        [Description("The background image used for the control.")]
        public System.Drawing.Image AppletRegionBackgroundImage
        {
            get {return _picBackground.BackgroundImage;}
            set {_picBackground.BackgroundImage = value;}
        }

        [Browsable(false)]
        public override ImageLayout BackgroundImageLayout
        {
            get{return base.BackgroundImageLayout;}
            set
            {
                base.BackgroundImageLayout = value;
            }
        }

        /// <summary>
        /// Shown in the designer as BackgroundImageLayout, but applies to the background picture
        /// box.
        /// </summary>
        [Category("Appearance")]
        [DisplayName("BackgroundImageLayout")]
        [Description("The background image layout used for the component.")]
        public ImageLayout AppletRegionBackgroundImageLayout
        {
            get {return this._picBackground.BackgroundImageLayout;}
            set {this._picBackground.BackgroundImageLayout = value;}
        }

        #region Status Bar Visibility

        [Category("Appearance")]
        [DefaultValue(true)]
        [Description("Determines whether the status bar is visible or hidden.")]
        public bool StatusBarVisible
        {
            get {return m_statusBarVisible;}
            // The setter stores the flag and repaints the form.
            set {
                m_statusBarVisible = value;
                this.Invalidate();
            }
        }
        #endregion Status Bar Visibility

        /// <summary>
        /// Default supplies no suite-level option pages.
        /// </summary>
        protected virtual List<IOptionsDialogControl> SuiteGenerateOptionsDialogControls()
        {
            return new List<IOptionsDialogControl>(0);
        }

        /// <summary>
        /// Adds suite pages first, then each applet's page in group order, skipping applets that
        /// return null. It reopens the last used page and afterwards stores the active page name
        /// for next time; the dialog is disposed by the using block.
        /// </summary>
        protected virtual void ShowOptionsDialog()
        {
            using(OptionsDialog dlg = new OptionsDialog())
            {
                // suite controls first
                foreach (IOptionsDialogControl control in SuiteGenerateOptionsDialogControls())
                {
                    dlg.Add(control);
                }

                // applet controls
                foreach (IRibbonApplet applet in Applets)
                {
                    IOptionsDialogControl control = applet.AppletGenerateOptionsDialogControl();
                    if (control != null)
                    {
                        // control could be null if the applet does not provide an
                        // options dialog control
                        dlg.Add(control);
                    }
                }

                dlg.SelectOptionDialogByName(m_lastOptionDialogName);
                dlg.ShowDialog(this);

                // save the last option the user was in before closing
                m_lastOptionDialogName = dlg.ActiveOptionControl.OptionName;
            }
        }

        /// <summary>
        /// Hides the current applet's application menu before opening the modal options dialog.
        /// </summary>
        protected virtual void OptionsButton_Click(object sender, EventArgs e)
        {
            if (CurrentApplet != null && CurrentApplet.AppletApplicationMenu != null)
            {
                CurrentApplet.AppletApplicationMenu.HidePopup();
            }
            ShowOptionsDialog();
        }

        /// <summary>This sets a global string which can be accessed by any object</summary>
        /// <remarks>If you want to share information between applets or elsewhere in the suite</remarks>
        public void SetGlobalString(string key, string value)
        {
            // Removing first makes Add overwrite, so an existing key is replaced rather than
            // causing ArgumentException.
            if (Globals.ContainsKey(key))
            {
                Globals.Remove(key);
            }
            Globals.Add(key, value);
        }

        /// <summary>This sets an global variable of any type, the caller is responsible for knowing the type upon cast</summary>
        public void SetGlobalValue(string key, object value)
        {
            // Remove returns false for a missing key instead of throwing, so this works for new
            // and existing keys alike.
            Globals.Remove(key);
            Globals.Add(key, value);
        }

        /// <summary>
        /// Reports the value SetUICulture returned during construction.
        /// </summary>
        public static bool Localized {get {return s_localized;}}

        /// <summary>Override this to localize the form upon construction</summary>
        protected virtual bool SetUICulture()
        {
            // Default reports that no localization was applied.
            return false;
        }

        #region AppletsBarWidth
        /// <summary>
        /// Reads and writes the nav dock panel's width; the default of 160 matches the panel's
        /// designer OriginalSize width.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(160)]
        [Description("The width of the applets bar.")]
        public int AppletsBarWidth
        {
            get
            {
                return this.navDockPanel.Width;
            }
            set
            {
                this.navDockPanel.Width = value;
                this.Invalidate();
            }
        }
        #endregion AppletsBarWidth

        /// <summary>
        /// Asks about each modified applet in group order; OK moves to the next one, and the first
        /// Cancel stops the loop and returns false.
        /// </summary>
        protected virtual bool SuiteQueryAllowExit()
        {
            foreach (IRibbonApplet applet in Applets)
            {
                if (applet.AppletModified)
                {
                    if (XtraMessageBox.Show(this,
                        string.Format("{0} - {1}", applet.AppletName, Properties.Resources.SuiteExitMessageSuffix), Properties.Resources.SuiteWarningText, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #region Application Menu Related

        /// <summary>
        /// Get the suite default bottom pane ctrl container for injection into any applet desiring
        /// to share it in their application menu.
        /// </summary>
        public PopupControlContainer ApplicationMenuBottomPanePopupContainer {
            // Null only while m_applicationMenuBottomPanel is unset, which the constructor sets.
            get 
            {
                if (m_applicationMenuBottomPanel != null)
                    return m_applicationMenuBottomPanel.TheControlContainer;
                else
                    return null;
            }
        }

        public DefaultApplicationMenuBottomPanel ApplicationMenuBottomPanel { get { return m_applicationMenuBottomPanel; } }

        /// <summary>
        /// Opens the current applet's menu if not already open.
        /// </summary>
        public void OpenAppletMenu()
        {
            // Requires strictly more than 0.1 s since the last menu close: a close at time t
            // followed by a click at t+0.05 s is ignored, while one at t+0.2 s opens the menu.
            TimeSpan ts = new TimeSpan(1000000); // 0.1 sec in ticks (10,000,000 ticks/1 sec)
            if ( (DateTime.Now - m_appMenuLastCloseTime) > (ts) )
            {
                OpenAppletMenuInternal();
            }
        }

        /// <summary>
        /// Attaches the shared bottom panel to the current applet's menu and computes the ribbon
        /// view info to find the application button's bounds. It then opens the menu at the
        /// button's left edge, halfway down it, converted to screen coordinates.
        /// </summary>
        private void OpenAppletMenuInternal()
        {
            if (CurrentApplet != null && CurrentApplet.AppletApplicationMenu != null)
            {
                CurrentApplet.AppletApplicationMenu.BottomPaneControlContainer = ApplicationMenuBottomPanePopupContainer;
                var ribbonInfo = new DevExpress.XtraBars.Ribbon.ViewInfo.RibbonViewInfo(ribbon);
                ribbonInfo.CalcViewInfo(ribbonInfo.Bounds);  // Need to do this to initialize the structure sizes before we can get the values.
                Rectangle b = ribbonInfo.ApplicationButtonHitBounds;
                // Integer division: bounds X=4, Y=2, Height=41 give the point (4, 22) before the
                // conversion to screen coordinates.
                Point showAt = new Point(b.X, b.Y + (b.Height / 2));
                CurrentApplet.AppletApplicationMenu.ShowPopup(ribbon.PointToScreen(showAt));
            }
        }

        /// <summary>
        /// True only when there is a current applet that has a menu and that menu is visible.
        /// </summary>
        public bool IsAppletMenuOpen()
        {
            return (CurrentApplet != null && CurrentApplet.AppletApplicationMenu != null && CurrentApplet.AppletApplicationMenu.Visible);
        }

        public void CloseAppletMenu()
        {
            // Does nothing when no applet is current or it has no application menu.
            if (CurrentApplet != null && CurrentApplet.AppletApplicationMenu != null)
            {
                CurrentApplet.AppletApplicationMenu.HidePopup();
            }
        }

        #endregion Application Menu Related

        /// <summary>
        /// Copies the nav bar's current group order into an array for SaveSettings; the handler
        /// expects the sender to be a NavBarControl and is wired to navBarControl1 in the designer.
        /// </summary>
        private void navBarControl1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            NavBarControl sendingControl = sender as NavBarControl;
            NavBarGroup[]groups = new NavBarGroup[sendingControl.Groups.Count];
            for (int i = 0; i < sendingControl.Groups.Count; ++i)
            {
                groups[i] = sendingControl.Groups[i];
            }
            // SaveSettings is empty in this class, so the group order is only stored by an
            // override.
            SaveSettings(groups);
        }

        /// <summary>
        /// Saves settings for the NavBar.
        /// </summary>
        protected virtual void SaveSettings(NavBarGroup[] grp)
        {
        }

        /// <summary>
        /// Used to load settings for the NavBar.
        /// </summary>
        protected virtual void GetSettings()
        {
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer container, which owns the DockManager, the docking controller
            // and applicationMenu1.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Windows Form Designer generated code
        /// <summary>
        /// Owns components created with it, such as DockManager, navigationBarAndDockingController
        /// and applicationMenu1, so Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Background picture inside appletPanel; hidden when an applet opens and shown again after
        /// the last one closes.
        /// </summary>
        private System.Windows.Forms.PictureBox _picBackground;
        /// <summary>
        /// Holds every opened applet's control docked to fill; switching applets changes only their
        /// z-order.
        /// </summary>
        private System.Windows.Forms.Panel appletPanel;
        private RibbonPage homePage;
        protected BarAndDockingController navigationBarAndDockingController;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private NavBarItem navBarItem1;
        public DevExpress.XtraBars.Docking.DockManager DockManager;
        private ApplicationMenu applicationMenu1;
        /// <summary>
        /// Left-docked panel holding the nav bar; its width is exposed through AppletsBarWidth and
        /// its caption is set from resources in Load.
        /// </summary>
        protected DevExpress.XtraBars.Docking.DockPanel navDockPanel;
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        /// <summary>
        /// This designer group, like iClassSeNavBarGroup, is removed when AddAppletsToOutlookBar
        /// clears the nav bar on Load.
        /// </summary>
        private NavBarGroup asureIdNavBarGroup;
        private NavBarItem navBarItem2;
        protected DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private NavBarGroup iClassSeNavBarGroup;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuiteRibbonForm));
            this._picBackground = new System.Windows.Forms.PictureBox();
            this.navBarItem1 = new DevExpress.XtraNavBar.NavBarItem();
            this.appletPanel = new System.Windows.Forms.Panel();
            this.homePage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.DockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.navigationBarAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.navDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.asureIdNavBarGroup = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarItem2 = new DevExpress.XtraNavBar.NavBarItem();
            this.iClassSeNavBarGroup = new DevExpress.XtraNavBar.NavBarGroup();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.clientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._picBackground)).BeginInit();
            this.appletPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DockManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navigationBarAndDockingController)).BeginInit();
            this.navDockPanel.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // clientPanel
            // 
            this.clientPanel.Controls.Add(this.appletPanel);
            resources.ApplyResources(clientPanel, "clientPanel");
            // 
            // ribbon
            // 
            this.ribbon.ApplicationButtonAnimationLength = 100;
            this.ribbon.ApplicationButtonDropDownControl = applicationMenu1;
            // 
            // 
            // 
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.ExpandCollapseItem.Name = "";
            this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.homePage});
            this.ribbon.SelectedPage = this.homePage;
            resources.ApplyResources(ribbon, "ribbon");
            this.ribbon.ApplicationButtonClick += new System.EventHandler(this.ribbon_ApplicationButtonClick);
            // 
            // ribbonStatusBar
            // 
            resources.ApplyResources(ribbonStatusBar, "ribbonStatusBar");
            // 
            // _picBackground
            // 
            this._picBackground.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this._picBackground, "_picBackground");
            this._picBackground.Name = "_picBackground";
            this._picBackground.TabStop = false;
            // 
            // navBarItem1
            // 
            resources.ApplyResources(this.navBarItem1, "navBarItem1");
            this.navBarItem1.Name = "navBarItem1";
            // 
            // appletPanel
            // 
            this.appletPanel.Controls.Add(this._picBackground);
            resources.ApplyResources(this.appletPanel, "appletPanel");
            this.appletPanel.Name = "appletPanel";
            // 
            // homePage
            // 
            this.homePage.Name = "homePage";
            this.homePage.Text = ELBETO.RibbonApp.Properties.Resources.HomePageCategory;
            // 
            // DockManager
            // 
            this.DockManager.Controller = this.navigationBarAndDockingController;
            this.DockManager.DockingOptions.FloatOnDblClick = false;
            this.DockManager.DockingOptions.HideImmediatelyOnAutoHide = true;
            this.DockManager.DockingOptions.ShowCloseButton = false;
            this.DockManager.DockingOptions.ShowMaximizeButton = false;
            this.DockManager.Form = this;
            this.DockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.navDockPanel});
            this.DockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // navigationBarAndDockingController
            // 
            this.navigationBarAndDockingController.PropertiesBar.AllowLinkLighting = false;
            // 
            // navDockPanel
            // 
            this.navDockPanel.Controls.Add(this.dockPanel1_Container);
            this.navDockPanel.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::ELBETO.RibbonApp.Properties.Settings.Default, "Navigation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.navDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.navDockPanel.ID = new System.Guid("8edb2cac-bdd5-45af-94a2-ac61972596e6");
            resources.ApplyResources(this.navDockPanel, "navDockPanel");
            this.navDockPanel.Name = "navDockPanel";
            this.navDockPanel.Options.AllowDockBottom = false;
            this.navDockPanel.Options.AllowDockFill = false;
            this.navDockPanel.Options.AllowDockRight = false;
            this.navDockPanel.Options.AllowDockTop = false;
            this.navDockPanel.Options.AllowFloating = false;
            this.navDockPanel.Options.FloatOnDblClick = false;
            this.navDockPanel.Options.ShowCloseButton = false;
            this.navDockPanel.Options.ShowMaximizeButton = false;
            this.navDockPanel.OriginalSize = new System.Drawing.Size(160, 200);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.navBarControl1);
            this.dockPanel1_Container.Controls.Add(this.pictureEdit1);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.asureIdNavBarGroup;
            this.navBarControl1.AllowSelectedLink = true;
            this.navBarControl1.Appearance.Background.BackColor = ((System.Drawing.Color)(resources.GetObject("navBarControl1.Appearance.Background.BackColor")));
            this.navBarControl1.Appearance.Background.BackColor2 = ((System.Drawing.Color)(resources.GetObject("navBarControl1.Appearance.Background.BackColor2")));
            this.navBarControl1.Appearance.Background.Options.UseBackColor = true;
            this.navBarControl1.Appearance.GroupBackground.BackColor = ((System.Drawing.Color)(resources.GetObject("navBarControl1.Appearance.GroupBackground.BackColor")));
            this.navBarControl1.Appearance.GroupBackground.BackColor2 = ((System.Drawing.Color)(resources.GetObject("navBarControl1.Appearance.GroupBackground.BackColor2")));
            this.navBarControl1.Appearance.GroupBackground.Options.UseBackColor = true;
            this.navBarControl1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.navBarControl1, "navBarControl1");
            this.navBarControl1.ExplorerBarShowGroupButtons = false;
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.asureIdNavBarGroup,
            this.iClassSeNavBarGroup});
            this.navBarControl1.HotTrackedGroupCursor = System.Windows.Forms.Cursors.Hand;
            this.navBarControl1.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.navBarItem2});
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.NavigationPaneOverflowPanelUseSmallImages = false;
            this.navBarControl1.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            this.navBarControl1.OptionsNavPane.ShowExpandButton = false;
            this.navBarControl1.OptionsNavPane.ShowSplitter = false;
            this.navBarControl1.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.NavigationPane;
            this.navBarControl1.SkinExplorerBarViewScrollStyle = DevExpress.XtraNavBar.SkinExplorerBarViewScrollStyle.ScrollBar;
            this.navBarControl1.View = new DevExpress.XtraNavBar.ViewInfo.SkinExplorerBarViewInfoRegistrator();
            this.navBarControl1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.navBarControl1_MouseClick);
            this.navBarControl1.DragDrop += new System.Windows.Forms.DragEventHandler(this.navBarControl1_DragDrop);
            // 
            // asureIdNavBarGroup
            // 
            resources.ApplyResources(this.asureIdNavBarGroup, "asureIdNavBarGroup");
            this.asureIdNavBarGroup.Expanded = true;
            this.asureIdNavBarGroup.GroupCaptionUseImage = DevExpress.XtraNavBar.NavBarImage.Large;
            this.asureIdNavBarGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsList;
            this.asureIdNavBarGroup.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItem2)});
            this.asureIdNavBarGroup.Name = "asureIdNavBarGroup";
            // 
            // navBarItem2
            // 
            resources.ApplyResources(this.navBarItem2, "navBarItem2");
            this.navBarItem2.LargeImage = ((System.Drawing.Image)(global::ELBETO.RibbonApp.Properties.Resources.GenuineElbetoLogo32x32));
            this.navBarItem2.Name = "navBarItem2";
            // 
            // iClassSeNavBarGroup
            // 
            resources.ApplyResources(this.iClassSeNavBarGroup, "iClassSeNavBarGroup");
            this.iClassSeNavBarGroup.GroupCaptionUseImage = DevExpress.XtraNavBar.NavBarImage.Large;
            this.iClassSeNavBarGroup.Name = "iClassSeNavBarGroup";
            // 
            // pictureEdit1
            // 
            resources.ApplyResources(this.pictureEdit1, "pictureEdit1");
            this.pictureEdit1.EditValue = global::ELBETO.RibbonApp.Properties.Resources.elbeto_blue;
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("pictureEdit1.Properties.Appearance.BackColor")));
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.ReadOnly = true;
            this.pictureEdit1.Properties.ShowMenu = false;
            this.pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            // 
            // applicationMenu1
            // 
            this.applicationMenu1.Name = "applicationMenu1";
            this.applicationMenu1.Ribbon = this.ribbon;
            // 
            // SuiteRibbonForm
            // 
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.navDockPanel);
            this.Name = "SuiteRibbonForm";
            this.Load += new System.EventHandler(this.SuiteMainForm_Load);
            this.Controls.SetChildIndex(this.ribbon, 0);
            this.Controls.SetChildIndex(this.ribbonStatusBar, 0);
            this.Controls.SetChildIndex(this.navDockPanel, 0);
            this.Controls.SetChildIndex(this.clientPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.clientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._picBackground)).EndInit();
            this.appletPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DockManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navigationBarAndDockingController)).EndInit();
            this.navDockPanel.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code
    }
}
