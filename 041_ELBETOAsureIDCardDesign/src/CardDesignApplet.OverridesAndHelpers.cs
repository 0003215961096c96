/*
 * Applet lifecycle overrides and ribbon helpers for the card design screen. On selection it gates
 * ribbon buttons and design-control features by license level and the current user's rights,
 * initializes the view settings once, resets the card database, opens a template if needed, and
 * subscribes to the parent form's BeforeAppletSelected event, which it drops again on deselection.
 * Ctrl key combinations map to design-control actions and template commands, and Escape returns to
 * the select tool. The remaining helpers keep ribbon state in step with asDesignControl1: the
 * unit, grid and snap dropdowns, mutually exclusive tool buttons, technology check buttons that
 * revert when the control refuses a change, line style, the zoom caption, and the data source and
 * data view menus. Template commands pass through PromptToSaveBeforeProceeding and
 * TemplateManager, and most UI changes end with RefreshRibbon so the parent ribbon redraws.
 */
using DevExpress.XtraBars;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;

using ELBETO.AsureID.AppData;
using static ELBETO.AsureID.AppData.DA;
using User = ELBETO.AsureID.AppData.User;
using Config = ELBETO.AsureID.AppData.DA.Config;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls.Options;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.CardDesign.Control;
using ELBETO.AsureID.CardDesign.Properties;
using ELBETO.AsureID.Core.Common;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Printing.Dialogs;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ELBETO.RibbonApp;
using DevExpress.XtraBars.Ribbon;

namespace ELBETO.AsureID.CardDesign
{
    public partial class CardDesignApplet : RibbonAppletForm, ICardDesignApplet, ITemplate
    {
        /// <summary>
        /// Receives true when the applet becomes active and false when it is left. The true branch
        /// reapplies all license and user gating on every selection. The false branch only detaches
        /// the BeforeAppletSelected handler that the true branch attaches near its end, so that
        /// handler is attached only while the applet is selected.
        /// </summary>
        public override void AppletSelectionNotification(bool selected)
        {
            if (selected)
            {
                // The license level is read once here and drives every check below.
                AsureIDLicenseLevel licLevel = LicenseTracker.Instance.LicenseLevel;
                this.LoadRecentItems();

                // Only the two Plus Enroll trial levels leave ShowIDirectorProperties untouched;
                // every other level turns it off, and this method never turns it back on.
                switch (licLevel)
                {
                    case AsureIDLicenseLevel.AsureIDCardDesignerPlusEnrollTrial:
                    case AsureIDLicenseLevel.AsureIDMiddlewareCardDesignerPlusEnrollTrial:
                        break;
                    default:
                        // if the license is not Designer Plus Enroll or Middleware Designer Plus Enroll, then hide IDirector properties
                        asDesignControl1.ShowIDirectorProperties = false;
                        break;
                }


                //Lock the record ID field option for Single user License Holders
                var treeView = Global.TheDataFieldTree as DataFieldTree;
                // At the single-user level, the CR79 size, custom size, signature, fingerprint and
                // compound field buttons are disabled with the FeatureUnavailable hint, and the
                // data field tree skips the record ID field. Every other level only resets
                // IgnoreRecordIDField to false.
                if (licLevel == AsureIDLicenseLevel.AsureIDSingleUserCardDesigner)
                {
                    cardSizeCR79Button.Enabled = cardSizeCustomButton.Enabled = insertSignatureButton.Enabled = insertFingerprintButtonItem.Enabled = compoundDataFieldButton.Enabled = false;
                    cardSizeCR79Button.Hint = cardSizeCustomButton.Hint = insertSignatureButton.Hint = insertFingerprintButtonItem.Hint = compoundDataFieldButton.Hint = Resources.FeatureUnavailable;
                    treeView.IgnoreRecordIDField = true;
                }
                else
                {
                    treeView.IgnoreRecordIDField = false;
                }

                // hide the template bind buttons for these license levels
                if (licLevel == AsureIDLicenseLevel.AsureIDMiddlewarePasswordManagerPlus ||
                    licLevel == AsureIDLicenseLevel.AsureIDCardDesigner ||
                    licLevel == AsureIDLicenseLevel.AsureIDEnterpriseCardDesignerPlusEnrollTrial ||
                    licLevel == AsureIDLicenseLevel.AsureIDMiddlewareCardDesignerPlusEnrollTrial ||
                    licLevel == AsureIDLicenseLevel.AsureIDSingleUserCardDesigner)
                {
                    // The chained assignment hides both the bind and unbind buttons for the five
                    // listed levels; nothing here makes them visible again.
                    templateBindButton.Visibility = templateUnbindButton.Visibility = 
                        DevExpress.XtraBars.BarItemVisibility.Never;
                }

                // For these two trial levels, the merged group at index 6 of the first ribbon page
                // stays visible only when a LaunchApplicationConfig exists. Without a config, and
                // for every other level, that group is hidden.
                if (licLevel == AsureIDLicenseLevel.AsureIDMiddlewareCardDesignerPlusEnrollTrial ||
                    licLevel == AsureIDLicenseLevel.AsureIDEnterpriseCardDesignerPlusEnrollTrial)
                {
                    if (LaunchApplicationConfig.ConfigurationExists())
                    {
                        LaunchApplicationConfig config = LaunchApplicationConfig.LoadConfiguration();
                        // A configured icon becomes both the small and large glyph, and the button
                        // switches to the large ribbon style; the group caption is replaced only
                        // when ApplicationName is non-empty.
                        if (config.GetIconImage() != null)
                        {
                            launchApplicationButton.Glyph = config.GetIconImage();
                            launchApplicationButton.LargeGlyph = config.GetIconImage();
                            launchApplicationButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
                        }
                        if (!string.IsNullOrEmpty(config.ApplicationName))
                        {
                            ((RibbonForm)AppletParentForm).Ribbon.Pages[0].MergedGroups[6].Text = config.ApplicationName;
                        }
                    }
                    else
                    {
                        ((RibbonForm)AppletParentForm).Ribbon.Pages[0].MergedGroups[6].Visible = false;
                    }
                }
                else
                {
                    ((RibbonForm)AppletParentForm).Ribbon.Pages[0].MergedGroups[6].Visible = false;
                }

                // User-based gating runs only when the parent form stores a CurrentUser; without
                // one, the print button, the laser group and LoggedInUser are left as they are.
                if (AppletParentForm.Globals.ContainsKey("CurrentUser"))
                {
                    var user = (User)AppletParentForm.Globals["CurrentUser"];
                    if (!user.CardPrintingAuth)
                    {
                        PrintTemplateButton.Enabled = false;
                        PrintTemplateButton.Hint = Resources.UserPrintAccessRestriction;
                    }
                    ribbonPageGroup5.Visible = user.LaserAuth; //ribbonPageGroup5 contains Laser related button

                    // Laser functions survive only when the user has LaserAuth and the license is
                    // one of the two Plus Enroll trial levels. For example, a LaserAuth user on a
                    // single-user license still sees the laser group, but HideLaserFunctionalities
                    // is called on the design control.
                    if (!user.LaserAuth
                        || (licLevel != AsureIDLicenseLevel.AsureIDCardDesignerPlusEnrollTrial
                            && licLevel != AsureIDLicenseLevel.AsureIDMiddlewareCardDesignerPlusEnrollTrial))
                    {
                        asDesignControl1.HideLaserFunctionalities();
                    }
                    //Pass the logged in user to the control
                    asDesignControl1.LoggedInUser = user;
                }

                // InitViewRibbonButtons does its work only on the first call, whereas
                // ResetCardDatabase runs on every selection.
                InitViewRibbonButtons();
                this.asDesignControl1.DataSourceManager.ResetCardDatabase();

                // only load the default template if it is NOT presently opened
                if (!LoadDefaultTemplate() && ActiveTemplate != null && !ActiveTemplate.Equals(this.asDesignControl1.ActiveTemplateName))
                {
                    // LoadDefaultTemplate is always evaluated first. ActiveTemplate is reopened
                    // only when that call returned false, ActiveTemplate is set, and it differs
                    // from the name the design control already shows, so a template that is
                    // already open is not reloaded.
                    TemplateManager.OpenTemplate(this.asDesignControl1, this, ActiveTemplate);
                }

                // The dropdown enabled states are recomputed after any template change above,
                // because the open template can change what they depend on.
                SetLiveLinkDropdownEnabled();
                SetDataViewDropdownEnabled();

                ((Form)AppletParentForm).Text = Global.CreateAsureIDTitleBarCaption(asDesignControl1.ActiveTemplateName, AppletName);

                // listen for applet changes with the main form so we can turn off/on the
                // ruler/grid
                AppletParentForm.BeforeAppletSelected += AppletParentForm_BeforeAppletSelected;
                LoadCardDesignDockInfo();
            }
            else
            {
                AppletParentForm.BeforeAppletSelected -= AppletParentForm_BeforeAppletSelected;
            }
        }

        /// <summary>
        /// Runs when the applet loads: it hooks recent-item clicks and initializes the data source
        /// manager once; the card database reset happens later, on each selection.
        /// </summary>
        public override void AppletLoad()
        {
            m_openRecentControl.RecentItemClicked += m_openRecentControl_RecentItemClicked;
            asDesignControl1.DataSourceManager.Initialize();
        }



        /// <summary>
        /// Returns true when the key was handled. Ctrl+F2 and Ctrl+T run their action but break out
        /// of the switch; the Escape test then fails, so they return false. Ctrl+Escape hits the
        /// default case and returns false, so Escape leaves tool-insert mode only when Control is
        /// not held.
        /// </summary>
        public override bool AppletKeyUp(KeyEventArgs e)
        {
            // the control should be pressed
            if ((e.Modifiers & Keys.Control) != 0)
            {
                switch (e.KeyCode)
                {
                    case Keys.A:
                        ActiveCardSide.SelectAll();
                        return true;
                    case Keys.C:
                        asDesignControl1.Copy();
                        return true;
                    case Keys.F2:
                        this.PreviewCurrentTemplate();
                        break;
                    case Keys.N:
                        this.ShowNewTemplateDialog();
                        return true;
                    case Keys.O:
                        this.OpenTemplate();
                        return true;
                    case Keys.P:
                        asDesignControl1.PrintTemplate();
                        return true;
                    case Keys.S:
                        this.SaveTemplate();
                        return true;
                    case Keys.T:
                        // Toggles the preview-mode button directly and refreshes the ribbon so the
                        // new Down state is drawn.
                        this.previewModeButtonItem.Down = !this.previewModeButtonItem.Down;
                        this.RefreshRibbon();
                        break;
                    case Keys.V:
                        asDesignControl1.Paste();
                        return true;
                    case Keys.W:
                        this.CloseTemplate();
                        return true;
                    case Keys.X:
                        asDesignControl1.Cut();
                        return true;
                    case Keys.Y:
                        // Redo and Undo both pass the DataFieldActionHandler to the control's
                        // ActionHandler.
                        asDesignControl1.ActionHandler.Redo(asDesignControl1.DataFieldActionHandler);
                        return true;
                    case Keys.Z:
                        asDesignControl1.ActionHandler.Undo(asDesignControl1.DataFieldActionHandler);
                        return true;
                    default:
                        return false;
                }
            }
            if (e.KeyCode == Keys.Escape)
            {
                ExitToolInsert();
                return true;
            }
            return false;
        }

        /// <summary>
        /// A new options control is created on every call.
        /// </summary>
        public override IOptionsDialogControl AppletGenerateOptionsDialogControl()
        {
            return new CardDesignOptionsControl();
        }
        #region Helpers

        /// <summary>
        /// Creates one check-style button per technology. The button's Tag carries the
        /// TechnologyDeviceInfo so the click handler can tell which technology was clicked, and
        /// m_technologyButtons keeps every button created here.
        /// </summary>
        private BarButtonItem CreateTechnologyButton(TechnologyDeviceInfo techDeviceInfo)
        {
            var button = new BarButtonItem(this.Ribbon.Manager, techDeviceInfo.LocalizedName);
            button.ButtonStyle = BarButtonStyle.Check;
            button.Tag = techDeviceInfo;
            button.ItemClick += iDirectorTechButton_ItemClick;
            m_technologyButtons.Add(button);

            return button;
        }

        private void ImageFormatChanged(object sender, ImageFormatChangedEventArgs ifcArgs)
        {
            asDesignControl1.DefaultImageFormat = ifcArgs.NewFormat;
        }

        /// <summary>
        /// Builds a template from the current design-control state for the preview. The third
        /// argument is true when there is no CurrentUser or the user has CardPrintingAuth, and
        /// false only for a known user without printing rights.
        /// </summary>
        private void PreviewCurrentTemplate()
        {
            var template = TemplateManager.DesignControlToCardTemplate(this.asDesignControl1);
            var user = AppletParentForm.Globals.ContainsKey("CurrentUser") ? (User)AppletParentForm.Globals["CurrentUser"] : null;
            CardPreviewForm.ShowForm(template, false, user == null || user.CardPrintingAuth);
        }

        /// <summary>
        /// The unit dropdown runs first; it also sets CardGraphicsUnit on the control. Grid spacing
        /// then comes from the large tick interval that RulerUnitDictionary holds for the same
        /// unit, and the snap dropdown is rebuilt last for that unit.
        /// </summary>
        private void SetRulerAndGridSettings(GraphicsUnit gUnit, float snapSize)
        {
            this.SetRulerUnitDropdown(gUnit);

            this.asDesignControl1.GridSpacing = RulerInfo.RulerUnitDictionary[gUnit].LargeTickMarkInterval;
            this.asDesignControl1.GridSnapSize = snapSize;

            this.PopulateGridSnapDropdown(gUnit, snapSize);
        }

        /// <summary>
        /// Clears the snap menu, then adds one button per interval in SnapGridIntervalTable for the
        /// unit, all sharing snapSizeButton_ItemClick. Captions use the unit's format string with
        /// the current culture, and the dropdown caption shows the selected size.
        /// </summary>
        private void PopulateGridSnapDropdown(GraphicsUnit gUnit, float selectedSnapSize)
        {
            string unitFormatString = RulerInfo.RulerUnitDictionary[gUnit].FormatString;
            this.snapSizePopupMenu.ClearLinks();
            foreach (float snapSize in ViewModeSettings.SnapGridIntervalTable[gUnit])
            {
                var button = new BarButtonItem(this.Ribbon.Manager, snapSize.ToString(unitFormatString, System.Globalization.CultureInfo.CurrentCulture));
                button.ItemClick += this.snapSizeButton_ItemClick;
                this.snapSizePopupMenu.AddItem(button);
            }

            // set the caption of the drop down
            this.snapSizeDropdown.Caption = selectedSnapSize.ToString(unitFormatString);
        }

        /// <summary>
        /// Any unit not listed in the switch, such as Inch, keeps the inches hint and caption.
        /// Pixel, Point and Document use a separate hint text from their caption.
        /// </summary>
        private void SetRulerUnitDropdown(GraphicsUnit gUnit)
        {
            string hint = Resources.UnitInches;
            string caption = Resources.UnitInches;
            switch (gUnit)
            {
                case GraphicsUnit.Millimeter:
                    hint = Resources.UnitMillimeters;
                    caption = Resources.UnitMillimeters;
                    break;
                case GraphicsUnit.Pixel:
                    hint = Resources.UnitPixelHint;
                    caption = Resources.UnitPixel;
                    break;
                case GraphicsUnit.Point:
                    hint = Resources.UnitPointHint;
                    caption = Resources.UnitPoint;
                    break;
                case GraphicsUnit.Document:
                    hint = Resources.UnitDocumentHint;
                    caption = Resources.UnitDocument;
                    break;
            }

            // sync the design control
            asDesignControl1.CardGraphicsUnit = gUnit;

            this.viewUnitListItem.Hint = hint;
            this.viewUnitListItem.Caption = caption;
        }

        /// <summary>
        /// m_rulerAndGridInitialized makes this a one-time setup from ViewRibbonButtonSettings;
        /// later selections leave the ruler, grid, snap and preview buttons in whatever state they
        /// reached.
        /// </summary>
        private void InitViewRibbonButtons()
        {
            if (!this.m_rulerAndGridInitialized)
            {
                this.SetRulerAndGridSettings(this.ViewRibbonButtonSettings.Unit, this.ViewRibbonButtonSettings.GridSnapInterval);

                // Each chained assignment gives the design control and the ribbon button the same
                // setting value; preview mode sets only the button.
                this.rulerButtonItem.Down = this.asDesignControl1.RulersVisible = this.ViewRibbonButtonSettings.ShowRulers;
                this.gridButtonItem.Down = this.asDesignControl1.GridlinesVisible = this.ViewRibbonButtonSettings.ShowGridlines;
                this.snapToGridButtonItem.Down = this.asDesignControl1.SnapToGrid = this.ViewRibbonButtonSettings.SnapObjectsToGrid;
                this.previewModeButtonItem.Down = this.ViewRibbonButtonSettings.CardDesignPreviewMode;

                this.m_rulerAndGridInitialized = true;
            }
        }

        /// <summary>
        /// Handles a tool button click. identicalItems are the ribbon items for the clicked tool,
        /// and relatedToolItems are all tool items, of which only one tool may be checked at a
        /// time.
        /// </summary>
        private void ProcessToolClick(BarItem clickedBarItem, List<BarItem> identicalItems, ToolState toolState)
        {
            // Down is read as the state after the click, so true means the tool was just turned
            // on.
            if ((clickedBarItem is BarButtonItem && (clickedBarItem as BarButtonItem).Down)
                || (clickedBarItem is BarCheckItem && (clickedBarItem as BarCheckItem).Down))
            {
                // if the item is checked, uncheck all of the related items
                this.UncheckRelatedItems(identicalItems, this.relatedToolItems);

                // Every item for the same tool is checked, so all of its copies show as active
                // together.
                foreach (var isItem in identicalItems)
                {
                    CardDesignApplet.SetItemChecks(isItem, true);
                }

                asDesignControl1.ActiveTool = toolState;
            }
            else
            {
                // Clicking an already active tool turns it off, which falls back to the select
                // tool.
                this.ExitToolInsert();
            }
            this.RefreshRibbon();
        }

        /// <summary>
        /// Only BarButtonItem and BarCheckItem carry a Down state here; other item types are left
        /// unchanged.
        /// </summary>
        private static void SetItemChecks(BarItem item, bool checkState)
        {
            if (item is BarButtonItem)
            {
                (item as BarButtonItem).Down = checkState;
            }
            else if (item is BarCheckItem)
            {
                (item as BarCheckItem).Down = checkState;
            }
        }

        private static void SetItemChecks(List<BarItem> barItems, bool checkState)
        {
            foreach (var item in barItems)
            {
                CardDesignApplet.SetItemChecks(item, checkState);
            }
        }

        /// <summary>
        /// Skips only the single checked item, compared by reference.
        /// </summary>
        private void UncheckRelatedItems(BarItem checkedItem, BarItem[] relatedItems)
        {
            foreach (var related in relatedItems)
            {
                if (checkedItem == related)
                    continue;
                CardDesignApplet.SetItemChecks(related, false);
            }
            this.RefreshRibbon();
        }

        /// <summary>
        /// Skips every item in identicalItems, so all copies of the active tool stay checked.
        /// </summary>
        private void UncheckRelatedItems(List<BarItem> identicalItems, BarItem[] relatedItems)
        {
            foreach (var related in relatedItems)
            {
                if (identicalItems.Contains(related))
                    continue;
                CardDesignApplet.SetItemChecks(related, false);
            }
            this.RefreshRibbon();
        }

        /// <summary>
        /// Reads Down as the requested state. If the design control refuses to add or remove the
        /// technology, Down is reverted so the button matches the control.
        /// </summary>
        private void ProcessTechnologyButtonClick(TechnologyDeviceInfo techDeviceInfo, BarButtonItem buttonItem)
        {
            if (buttonItem.Down)
            {
                if (!asDesignControl1.AddTechnology(techDeviceInfo, true))
                {
                    buttonItem.Down = false;
                }
            }
            else
            {
                if (!asDesignControl1.RemoveTechnology(techDeviceInfo, true))
                {
                    buttonItem.Down = true;
                }
            }
        }

        /// <summary>
        /// The caption is the factor times 100, rounded to a whole number: 1.25 shows "125%" and
        /// 0.333 shows "33%".
        /// </summary>
        private void UpdateZoomInfo(float zoomFactor)
        {
            this.zoomListItem.Caption = string.Format("{0}%", (zoomFactor * 100).ToString("0"));
            if (null != this.AppletParentForm)
            {
                this.AppletParentForm.StatusBar.Refresh();
                this.AppletParentForm.Ribbon.Refresh();
            }
        }

        #region Recent Item Code

        /// <summary>
        /// Serializes the recent-item list to memory and stores it as ASCII text under
        /// RecentItemsCardDesign. GetBuffer can return more bytes than were written, so only
        /// ms.Length bytes are decoded.
        /// </summary>
        private void SaveRecentItems()
        {
            using (var ms = new MemoryStream())
            {
                this.m_openRecentControl.Save(ms);
                Config.Update("RecentItemsCardDesign", Encoding.ASCII.GetString(ms.GetBuffer(), 0, (int)ms.Length));
            }
        }

        #endregion

        /// <summary>
        /// called by the status bar when a new size is selected
        /// </summary>
        /// <param name="size"></param>
        /// <param name="cardSides"></param>
        /// <param name="orientation"></param>
        /// <param name="userAction">indicates if this change originated from the UI or internally</param>
        public void SetCardProperties(CardSize size, CardNumberOfSides cardSides, CardOrientation orientation, bool userAction)
        {
            // When size, side count and orientation all match the control, nothing happens and no
            // undo entry is pushed.
            if (this.asDesignControl1.CardSize != size || this.asDesignControl1.CardNumberOfSides != cardSides
                || this.asDesignControl1.Orientation != orientation)
            {
                if (userAction)
                {
                    // The undo entry is pushed before the three assignments, while the control
                    // still holds the old values. Internal calls, with userAction false, push
                    // nothing.
                    this.PushCardPropertyUndoAction();
                }

                this.asDesignControl1.CardSize = size;
                this.asDesignControl1.CardNumberOfSides = cardSides;
                this.asDesignControl1.Orientation = orientation;
            }
        }

        /// <summary>
        /// Uses the clicked button to configure the line style for use with new lines.
        /// </summary>
        /// <param name="e"></param>
        private void SetLineStyle(ItemClickEventArgs e)
        {
            // Matching is by caption; any caption other than the dashed or dotted button's,
            // including the solid button's, yields Solid.
            DashStyle style = DashStyle.Solid;
            if (e.Item.Caption.Equals(this.lineStyleDashedButtonItem.Caption))
            {
                style = DashStyle.Dash;
            }
            else if (e.Item.Caption.Equals(this.lineStyleDottedButtonItem.Caption))
            {
                style = DashStyle.Dot;
            }

            // update the default line style
            asDesignControl1.ActiveCardSide.ObjPropertyHandler.LineStyle = style;

            // update the drop down button to be the display for the clicked button
            this.lineStyleDropdownButton.Glyph = e.Item.Glyph;
            // Glyph and caption are copied from the clicked item so the dropdown shows the current
            // style.
            this.lineStyleDropdownButton.Caption = e.Item.Caption;

            this.RefreshRibbon();
        }

        /// <summary>
        /// Adds the data source to the data source menu unless it is template bound or an iDirector data source.
        /// </summary>
        /// <param name="dataSource"></param>
        private void AddDataSource(DataSource dataSource)
        {
            // if the datasource has a name and what not, add it to the menu
            if (dataSource != null && dataSource.Name != null && !dataSource.TemplateBind
                && dataSource.ProviderType != DataSource.ProviderTypeEnum.IDirector)
            {
                // Each data source becomes a dropdown item whose popup offers edit and remove. It
                // is inserted before the Add button's first link, so named sources appear ahead of
                // the Add button.
                BarButtonItem newItem = new BarButtonItem(base.Ribbon.Manager, dataSource.DataSourceName);
                newItem.ActAsDropDown = true;
                newItem.Glyph = Resources.Database__2_;
                newItem.ButtonStyle = BarButtonStyle.DropDown;
                newItem.DropDownControl = this.CreateDataSourcePopupSubmenu(dataSource.DataSourceName);

                this.addDataSourcePopupMenu.InsertItem(this.AddDataSourceButton.Links[0], newItem);
            }

            // enable the add button only if the data source manager allows another data source
            this.AddDataSourceButton.Enabled = this.asDesignControl1.DataSourceManager.AllowDataSourceAdd;
        }

        /// <summary>
        /// Both buttons store the data source name in Tag; their click handlers read it back and
        /// pass it to the DataSourceManager.
        /// </summary>
        private PopupMenu CreateDataSourcePopupSubmenu(string dataSourceName)
        {
            PopupMenu popupMenu = new PopupMenu(this.Ribbon.Manager);

            BarButtonItem editDataSourceButton = new BarButtonItem(this.Ribbon.Manager, "Edit Data Source");
            editDataSourceButton.Tag = dataSourceName;
            editDataSourceButton.Glyph = Resources.Database_Options;
            editDataSourceButton.ItemClick += editDataSourceButton_ItemClick;

            BarButtonItem removeDataSourceButton = new BarButtonItem(this.Ribbon.Manager, "Remove Data Source");
            removeDataSourceButton.Tag = dataSourceName;
            removeDataSourceButton.Glyph = Resources.DatabaseRemove;
            removeDataSourceButton.ItemClick += this.removeDataSourceButton_ItemClick;

            popupMenu.AddItem(editDataSourceButton);
            popupMenu.AddItem(removeDataSourceButton);

            return popupMenu;
        }

        /// <summary>
        /// Removes the specified data source from the UI
        /// </summary>
        /// <param name="dataSource"></param>
        private void RemoveDataSource(DataSource dataSource)
        {
            // Removes the first menu link whose caption equals DataSourceName. If no caption
            // matches, the menu is unchanged.
            for (int i = 0; i < this.addDataSourcePopupMenu.ItemLinks.Count; ++i)
            {
                if (this.addDataSourcePopupMenu.ItemLinks[i].Caption == dataSource.DataSourceName)
                {
                    this.addDataSourcePopupMenu.ItemLinks.Remove(this.addDataSourcePopupMenu.ItemLinks[i]);
                    break;
                }
            }
        }

        private void removeDataSourceButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Tag is read with as string, so a non-string Tag passes null to the manager.
            this.asDesignControl1.DataSourceManager.RemoveDataSource(e.Item.Tag as string);
        }

        private void editDataSourceButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.asDesignControl1.DataSourceManager.EditDataSource(e.Item.Tag as string);
        }
        /// <summary>
        /// An empty or null name hides the link button and clears its caption; otherwise the button
        /// is shown with the view name as its caption.
        /// </summary>
        private void UpdateLinkedDataViewMenus(string linkedDataViewName)
        {
            if (string.IsNullOrEmpty(linkedDataViewName))
            {
                this.LinkViewToTemplateButton.Visibility = BarItemVisibility.Never;
                this.LinkViewToTemplateButton.Caption = string.Empty;
            }
            else
            {
                BarItemLink link = null;
                // Searching first ensures LinkViewToTemplateButton is inserted at most once,
                // however often this runs.
                foreach (BarItemLink itemLink in this.dataViewPopupMenu.ItemLinks)
                {
                    if (itemLink.Item == this.LinkViewToTemplateButton)
                    {
                        link = itemLink;
                        break;
                    }
                }
                if (link == null)
                {
                    // Inserted at index 0 so the linked view sits at the top of the data view
                    // menu.
                    this.dataViewPopupMenu.ItemLinks.Insert(0, this.LinkViewToTemplateButton);
                }
                this.LinkViewToTemplateButton.Caption = linkedDataViewName;
                this.LinkViewToTemplateButton.Visibility = BarItemVisibility.Always;
            }

            this.SetDataViewDropdownEnabled();
            this.SetLiveLinkDropdownEnabled();
        }

        /// <summary>
        /// Resets the UI associated with data sources and data views.
        /// </summary>
        private void ResetDataSourcesAndViews()
        {
            // Rebuilds both menus down to their base items: the Add button alone, then the link
            // and create data view buttons. Unlike AddDataSource, which uses AllowDataSourceAdd,
            // this sets the Add button enabled unconditionally.
            this.addDataSourcePopupMenu.ItemLinks.Clear();
            this.addDataSourcePopupMenu.ItemLinks.Add(this.AddDataSourceButton);
            this.dataViewPopupMenu.ItemLinks.Clear();
            this.dataViewPopupMenu.ItemLinks.Add(this.LinkDataViewButton);
            this.dataViewPopupMenu.ItemLinks.Add(this.CreateADataViewButton);

            this.SetLiveLinkDropdownEnabled();
            this.AddDataSourceButton.Enabled = true;

            this.SetDataViewDropdownEnabled();
        }

        /// <summary>
        /// Replaces the icons of the related items with the image provided
        /// </summary>
        /// <param name="barItem"></param>
        /// <param name="relatedItems"></param>
        /// <param name="image"></param>
        private static void SetRelatedItemImage(BarItem barItem, BarItem[] relatedItems, Image image)
        {
            // Every related item except barItem itself, compared by reference, gets the new glyph.
            foreach (BarItem related in relatedItems)
            {
                if (barItem == related)
                    continue;

                related.Glyph = image;
            }
        }

        /// <summary>
        /// Performs 'click' on the select tool button which has a similar effect to exiting the tool mode.
        /// </summary>
        private void ExitToolInsert()
        {
            // PerformClick raises the select button's own click handling, so leaving the tool goes
            // through the same path as a real click before the button and ribbon redraw.
            this.selectToolButtonItem.PerformClick();
            this.selectToolButtonItem.Refresh();
            this.RefreshRibbon();
        }

        /// <summary>
        /// Refreshes the ribbon in the main window for select buttons
        /// </summary>
        private void RefreshRibbon()
        {
            // The null check lets these helpers run before the applet is attached to a parent
            // form.
            if (null != this.AppletParentForm)
            {
                this.AppletParentForm.Ribbon.Refresh();
            }
        }

        private void ShowNewTemplateDialog()
        {
            // Proceeds only when the save prompt returns true. The dialog is disposed by the using
            // block, and a new template is created only on OK; cancelling keeps the current
            // template.
            if (this.PromptToSaveBeforeProceeding())
            {
                var newPropertyControl = new NewTemplateControl();
                using (var propertyDialog = new PropertiesDialog(newPropertyControl))
                {
                    if (propertyDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        TemplateManager.NewTemplate(newPropertyControl.TemplateProperties, this, this.asDesignControl1);
                    }
                }
            }
        }

        private void OpenTemplate()
        {
            if (this.PromptToSaveBeforeProceeding())
            {
                TemplateManager.PromptUserToOpenTemplate(this.asDesignControl1, this);
            }

            // The tree is repopulated even when the save prompt returned false and no template was
            // opened.
            PopulateTreeControl();
        }

        private void CloseTemplate()
        {
            if (this.PromptToSaveBeforeProceeding())
            {
                // Closing replaces the template with a blank stand-alone one and clears the stored
                // LastTemplateUsed value.
                TemplateManager.NewTemplate(new NewTemplateProperties(NewTemplateOperation.BindStandAlone), this, this.asDesignControl1);
                Config.Update("LastTemplateUsed", string.Empty);
            }
        }

        /// <summary>
        /// Repopulates the data field tree.
        /// </summary>
        private void PopulateTreeControl()
        {
            // Uses the shared tree from Global, cast to DataFieldTree, and rebuilds it through
            // PopulateControl.
            var dataFieldTree = Global.TheDataFieldTree as DataFieldTree;
            dataFieldTree.PopulateControl();
        }
        #endregion
    }
}
