/*
 * Hosts the reader configuration control inside a DevExpress ribbon applet. Ribbon and menu
 * buttons call the control's methods, and named messages from other applets reach the control
 * through AppletProcessMessage. When the applet is selected, it refreshes the parent chrome, sets
 * the current SAM reader if an encoder is chosen, and authenticates the current user. It then
 * restores the dock panel layout and broadcasts its check messages. The dock panel's visibility
 * and size are kept as one config string under _configKey. That string is read back in
 * LoadReaderDockInfo and rewritten by the dock-changed handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using ELBETO.RibbonApp;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core;
using ELBETO.UniversalProgrammer.Core.Reader_Configuration;
using ComponentResourceManager = System.ComponentModel.ComponentResourceManager;
using User = ELBETO.AsureID.AppData.User;

namespace ELBETO.AsureID.ReaderConfiguration
{
  public class ReaderConfigApplet : RibbonAppletForm
  {
    /// <summary>
    /// The same key is used by LoadReaderDockInfo to read and by
    /// readerConfigControl1_DockPanelChanged to write, so both handle one stored string.
    /// </summary>
    private const string _configKey = "ReaderManagementPanelProp";

    private IContainer components;
    private ReaderConfigControl readerConfigControl1;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup readerConfigPageGroup;
    private BarButtonItem openReaderConfigButton;
    private BarButtonItem saveReaderConfigButton;
    private BarButtonItem configCardButton;
    private BarButtonItem scanCardCreditsButton;
    private DevExpress.XtraBars.Ribbon.ApplicationMenu applicationMenu1;
    private BarButtonItem openLogFileButton;
    private BarStaticItem statusBarText;
    private BarButtonItem installPluginPackageButton;

    public ReaderConfigApplet()
    {
      InitializeComponent();

      // The plugin manager is a shared singleton, so each construction of this applet replaces its
      // data manager.
      ReaderConfigPluginManager.Instance.DataManager = new Common.iClassSeDataManager();
    }

    public override void AppletSelectionNotification(bool selected)
    {
      if (selected)
      {
        AppletParentForm.Ribbon.Refresh();
        AppletParentForm.StatusBar.Refresh();
        AppletParentForm.Text = Common.Global.CreateAsureIDTitleBarCaption(string.Empty, AppletName);

        // With no encoder selected, the SAM reader is left unchanged.
        if (readerConfigControl1.SelectedEncoder != null)
        {
          SamAuthentication.SetCurrentReader(readerConfigControl1.DataManager.SamAuthManager,
                                             readerConfigControl1.SelectedEncoder);
        }

        var user = AppletParentForm.Globals["CurrentUser"] as User;
        // The last argument is true only when the user's auth level field equals exactly 1.
        UserAuthentication.AuthenticateAsureIdUser(user.UserID, user.Password, (user.iClassSeAuthLevel == 1));

        LoadReaderDockInfo();

        readerConfigControl1.ControlSelected();
        readerConfigControl1.DockPanelSelectedEventChanged +=
          readerConfigControl1_DockPanelChanged;

        // These broadcasts run after authentication and dock restore, so other applets see the
        // applet fully set up.
        AppletBroadcastMessage("CheckSamFirmwareUpgradeRequired");
        AppletBroadcastMessage("iClassSeCheckUnsecuredEncoder");
      }
      else
      {
        readerConfigControl1.ControlDeselected();
      }
    }

    public override void AppletProcessMessage(string messageName, params object[] messageInfo)
    {
      switch (messageName)
      {
        case "iClassSeSelectedEncoderChanged":
          // Because of the `as` cast, a first element that isn't a string sets SelectedEncoder to
          // null.
          if (messageInfo != null && messageInfo.Length > 0)
          {
            readerConfigControl1.SelectedEncoder = messageInfo[0] as string;
          }
          break;

        case "ReaderConfigLoadApplets":
          // The `is string` test already excludes null, so the first element must be a non-null
          // string.
          if (messageInfo != null && messageInfo.Length > 0 &&
              messageInfo[0] != null && messageInfo[0] is string)
          {
            readerConfigControl1.VerifySamIsGoodToGo(messageInfo[0] as string);
          }
          break;

        case "ReaderConfigReloadPlugins":
          readerConfigControl1.ReloadPlugins();
          break;
      }
    }

    #region Docking Panel Methods

    public void LoadReaderDockInfo()
    {
      var widthHeight = new Dictionary<string, string>();
      var backValues = AppData.DA.Config.GetStringValue(_configKey);

      int Width = 0, Height = 0;
      // Visibility starts as the enum value 0 and stays there when no Visibility key is stored.
      DockVisibility Visibility = 0;
      Size size = new Size();

      // The helper splits the stored string into key/value pairs. Keys are matched below by
      // substring, and the first matching branch wins.
      widthHeight = Common.Global.GetDockingPropertiesValueForLoad(backValues);
      if (widthHeight.Count > 0)
      {
        foreach (var item in widthHeight)
        {
          if (item.Key.Contains("Visibility"))
          {
            Visibility =
              (DockVisibility)TypeDescriptor.GetConverter(typeof(DockVisibility)).ConvertFromString(item.Value);
          }
          else if (item.Key.Contains("Width"))
          {
            // int.Parse throws if the stored text is not numeric.
            Width = int.Parse(item.Value);
          }
          else if (item.Key.Contains("Height"))
          {
            Height = int.Parse(item.Value);
          }
        }
        // The size is applied only when both sides are non-zero. For example, Width 300 with
        // Height 0 leaves size at Size.Empty.
        if (Width != 0 && Height != 0)
        {
          size.Width = Width;
          size.Height = Height;
        }
        // This runs only when stored entries exist. With nothing saved, the panel keeps its
        // designer layout.
        readerConfigControl1.LoadDockPanel(Visibility, size);
      }
    }

    /// <summary>
    /// Rebuilds the whole stored string from the event. The old stored entries only decide which
    /// entries get written.
    /// </summary>
    void readerConfigControl1_DockPanelChanged(object sender, ReaderConfigControl.DockPanelPropertiesEventArgs e)
    {
      var configValues = new List<string>();
      int isOpenableWidth = 0, isOpenableHeight = 0;

      var backValues = AppData.DA.Config.GetStringValue(_configKey);
      var dockInformation = new Dictionary<string, string>();

      dockInformation = Common.Global.GetDockingPropertiesValueForLoad(backValues);

      if (dockInformation.Count > 0)
      {
        foreach (var item in dockInformation)
        {
          if (item.Key.Contains("Visibility"))
          {
            // Entries take the form "Visibility : Visible |". The trailing bar separates entries
            // in the saved string.
            configValues.Add(string.Format("{0} : {1} |", "Visibility", e.Visibility));
          }
          else if (item.Key.Contains("Width"))
          {
            isOpenableWidth = e.Size.Width;
          }

          else if (item.Key.Contains("Height"))
          {
            isOpenableHeight = e.Size.Height;
          }
        }

        // This branch applies when the stored string had both Width and Height keys and the event
        // size is non-zero on both sides. Otherwise, the else-if below writes the event size
        // directly if both sides are non-zero.
        if (isOpenableWidth != 0 && isOpenableHeight != 0)
        {
          // Size.ToString produces text such as "{Width=300, Height=200}", which is what ends up
          // stored.
          configValues.Add(string.Format("{0} : {1} |", "Size", new Size(isOpenableWidth, isOpenableHeight)));
        }
        else if (e.Size.Width != 0)
        {
          if (e.Size.Height != 0)
          {
            configValues.Add(string.Format("{0} : {1} |", "Size", new Size(e.Size.Width, e.Size.Height)));
          }
        }
      }
      else
      {
        // This path runs when nothing was stored yet. Visibility is skipped if empty, but Size is
        // always written, even as "{Width=0, Height=0}".
        if (!string.IsNullOrEmpty(e.Visibility))
        {
          configValues.Add(string.Format("{0} : {1} |", "Visibility", e.Visibility));
        }

        configValues.Add(string.Format("{0} : {1} |", "Size", e.Size.ToString()));
      }

      var finalResultStringForSave = string.Empty;

      // The result is, for example, "Visibility : Visible |Size : {Width=300, Height=200} |".
      for (var i = 0; i < configValues.Count; i++)
      {
        finalResultStringForSave += configValues[i];
      }

      // This replaces the whole stored value, so any entry not rebuilt above is dropped.
      AppData.DA.Config.Update(_configKey, finalResultStringForSave);
    }

    #endregion
    
    private void UpdateStatusMessage(string statusMessage)
    {
      // Invoke runs the update on the parent form's UI thread and blocks until it finishes, so
      // callers on any thread can update the status bar.
      AppletParentForm.Invoke((MethodInvoker)delegate
                              {
                                statusBarText.Caption = statusMessage;
                                AppletParentForm.StatusBar.Refresh();
                              });
    }

    private void openReaderConfigButton_ItemClick(object sender, ItemClickEventArgs e)
    {
      readerConfigControl1.OpenReaderConfig();
    }

    private void saveReaderConfigButton_ItemClick(object sender, ItemClickEventArgs e)
    {
      readerConfigControl1.SaveReaderConfig();
    }

    private void configCardButton_ItemClick(object sender, ItemClickEventArgs e)
    {
      readerConfigControl1.CreateConfigCard();
    }

    private void scanCardCreditsButton_ItemClick(object sender, ItemClickEventArgs e)
    {
      readerConfigControl1.ScanCardForCredits();
    }

    private void openLogFileButton_ItemClick(object sender, ItemClickEventArgs e)
    {
      Common.Logging.OpenLogFile();
    }

    private void readerConfigControl1_StatusUpdate(object sender, UpdateEvent e)
    {
      UpdateStatusMessage(e.StatusMessage);
    }

    private void installPluginPackageButton_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Other applets receive the selected encoder (possibly null). The plugins are then reloaded
      // so the control picks up what was installed.
      AppletBroadcastMessage("InstallPluginPackage", readerConfigControl1.SelectedEncoder);
      readerConfigControl1.ReloadPlugins();
    }

    /// <summary>
    ///     Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // components is only disposed during explicit disposal, not from a finalizer.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new ComponentResourceManager(typeof(ReaderConfigApplet));
      readerConfigControl1 = new ReaderConfigControl();
      readerConfigPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
      openReaderConfigButton = new BarButtonItem();
      saveReaderConfigButton = new BarButtonItem();
      configCardButton = new BarButtonItem();
      scanCardCreditsButton = new BarButtonItem();
      applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu();
      installPluginPackageButton = new BarButtonItem();
      openLogFileButton = new BarButtonItem();
      statusBarText = new BarStaticItem();
      ((ISupportInitialize)(clientPanel)).BeginInit();
      clientPanel.SuspendLayout();
      ((ISupportInitialize)(ribbon)).BeginInit();
      ((ISupportInitialize)(applicationMenu1)).BeginInit();
      SuspendLayout();
      // 
      // ribbonStatusBar
      // 
      ribbonStatusBar.ItemLinks.Add(statusBarText);
      resources.ApplyResources(ribbonStatusBar, "ribbonStatusBar");
      // 
      // clientPanel
      // 
      clientPanel.Controls.Add(readerConfigControl1);
      // 
      // homePage
      // 
      homePage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[]
      {
        readerConfigPageGroup,
      });
      // 
      // ribbon
      // 
      ribbon.ApplicationButtonDropDownControl = applicationMenu1;
      ribbon.ExpandCollapseItem.Id = 0;
      ribbon.ExpandCollapseItem.Name = "";
      ribbon.Items.AddRange(new BarItem[]
                            {
                              openReaderConfigButton,
                              saveReaderConfigButton,
                              configCardButton,
                              scanCardCreditsButton,
                              openLogFileButton,
                              statusBarText,
                              installPluginPackageButton,
                            });
      ribbon.ItemsVertAlign = DevExpress.Utils.VertAlignment.Center;
      ribbon.MaxItemId = 9;
      // 
      // readerConfigControl1
      // 
      resources.ApplyResources(readerConfigControl1, "readerConfigControl1");
      readerConfigControl1.Name = "readerConfigControl1";
      readerConfigControl1.SelectedEncoder = null;
      readerConfigControl1.StatusUpdate += readerConfigControl1_StatusUpdate;
      // 
      // readerConfigPageGroup
      // 
      readerConfigPageGroup.ItemLinks.Add(openReaderConfigButton);
      readerConfigPageGroup.ItemLinks.Add(saveReaderConfigButton);
      readerConfigPageGroup.ItemLinks.Add(configCardButton);
      readerConfigPageGroup.ItemLinks.Add(scanCardCreditsButton);
      readerConfigPageGroup.Name = "readerConfigPageGroup";
      readerConfigPageGroup.ShowCaptionButton = false;
      resources.ApplyResources(readerConfigPageGroup, "readerConfigPageGroup");
      // 
      // openReaderConfigButton
      // 
      resources.ApplyResources(openReaderConfigButton, "openReaderConfigButton");
      openReaderConfigButton.Id = 1;
      openReaderConfigButton.LargeGlyph = Properties.Resources.Open_Folder;
      openReaderConfigButton.Name = "openReaderConfigButton";
      openReaderConfigButton.ItemClick += openReaderConfigButton_ItemClick;
      // 
      // saveReaderConfigButton
      // 
      resources.ApplyResources(saveReaderConfigButton, "saveReaderConfigButton");
      saveReaderConfigButton.Id = 2;
      saveReaderConfigButton.LargeGlyph = Properties.Resources.Save;
      saveReaderConfigButton.Name = "saveReaderConfigButton";
      saveReaderConfigButton.ItemClick += saveReaderConfigButton_ItemClick;
      // 
      // configCardButton
      // 
      resources.ApplyResources(configCardButton, "configCardButton");
      configCardButton.Id = 4;
      configCardButton.LargeGlyph = Properties.Resources.ReadSmartCard;
      configCardButton.Name = "configCardButton";
      configCardButton.ItemClick += configCardButton_ItemClick;
      // 
      // scanCardCreditsButton
      // 
      resources.ApplyResources(scanCardCreditsButton, "scanCardCreditsButton");
      scanCardCreditsButton.Id = 5;
      scanCardCreditsButton.LargeGlyph = Properties.Resources.ReadSmartCard;
      scanCardCreditsButton.Name = "scanCardCreditsButton";
      scanCardCreditsButton.ItemClick += scanCardCreditsButton_ItemClick;
      // 
      // applicationMenu1
      // 
      applicationMenu1.ItemLinks.Add(installPluginPackageButton);
      applicationMenu1.ItemLinks.Add(openLogFileButton);
      applicationMenu1.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText;
      applicationMenu1.Name = "applicationMenu1";
      applicationMenu1.Ribbon = ribbon;
      // 
      // installPluginPackageButton
      // 
      resources.ApplyResources(installPluginPackageButton, "installPluginPackageButton");
      installPluginPackageButton.Glyph = Properties.Resources.ImportGenuineElbetoApplet;
      installPluginPackageButton.Id = 8;
      installPluginPackageButton.Name = "installPluginPackageButton";
      installPluginPackageButton.ItemClick += installPluginPackageButton_ItemClick;
      // 
      // openLogFileButton
      // 
      resources.ApplyResources(openLogFileButton, "openLogFileButton");
      openLogFileButton.Glyph = Properties.Resources.Open_Folder;
      openLogFileButton.Id = 6;
      openLogFileButton.Name = "openLogFileButton";
      openLogFileButton.ItemClick += openLogFileButton_ItemClick;
      // 
      // statusBarText
      // 
      resources.ApplyResources(statusBarText, "statusBarText");
      statusBarText.Id = 7;
      statusBarText.Name = "statusBarText";
      statusBarText.TextAlignment = StringAlignment.Near;
      // 
      // appletIconImage
      // 
      AppletIconImage = Properties.Resources.iCLASS_SE_RK40;
      // 
      // this
      // 
      resources.ApplyResources(this, "$this");
      Name = "ReaderConfigApplet";
      ((ISupportInitialize)(clientPanel)).EndInit();
      clientPanel.ResumeLayout(false);
      ((ISupportInitialize)(ribbon)).EndInit();
      ((ISupportInitialize)(applicationMenu1)).EndInit();
      ResumeLayout(false);
    }

    #endregion
  }
}
