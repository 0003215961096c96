using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using ELBETO.RibbonApp;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.CardDesign.Control;
using ELBETO.AsureID.CardDesign.Properties;


namespace ELBETO.AsureID.CardDesign {
    /// <summary>
    /// RibbonApplet for Card Designing
    /// </summary>
    public partial class CardDesignApplet : RibbonAppletForm, ICardDesignApplet, ITemplate
    {

        #region Private methods

        /// <summary>
        /// Returns false only when the user cancels or a requested save fails, and callers take
        /// false as "stop". Choosing No returns true at once, keeping the unsaved changes and
        /// skipping the system-fields step below.
        /// </summary>
        public bool PromptToSaveBeforeProceeding()
        {
            if (AppletModified)
            {
                DialogResult userChoice = XtraMessageBox.Show(AppletParentForm, Resources.SaveCurrentTemplatePrompt, Resources.WarningText, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);

                if (userChoice == DialogResult.Cancel)
                    return false;

                if (userChoice == DialogResult.Yes)
                {
                    // A failed save stops here, so the pending open, rename or applet switch never
                    // runs over unsaved work.
                    if (!SaveTemplate())
                        return false;
                }
                else
                    return true;
            }

            // Special case for system fields templates
            if (Common.Global.systemFieldsTemplateSpecialCase)
            {
                // With the system-fields flag set, the template is marked modified, repainted,
                // saved and reopened from CardDatabase.Name, and this round runs twice in a row.
                // It runs after Yes with a successful save or when nothing was modified, but never
                // after No.
                AppletModified = true;
                ((System.Windows.Forms.Control)ActiveCardSide.ScrollableCardSurface).Invalidate();
                SaveTemplate();
                TemplateManager.OpenTemplate(asDesignControl1, this, CardDatabase.Name, true);

                AppletModified = true;
                ((System.Windows.Forms.Control)ActiveCardSide.ScrollableCardSurface).Invalidate();
                SaveTemplate();
                TemplateManager.OpenTemplate(asDesignControl1, this, CardDatabase.Name, true);
                // Clearing the flag makes this a one-time step. AppletModified is cleared last, so
                // the reopened template starts out unmodified.
                Common.Global.systemFieldsTemplateSpecialCase = false;
                AppletModified = false;
            }

            return true;
        }

        /// <summary>
        /// Save the current template
        /// </summary>
        /// <returns>true if save succeeds</returns>
        private bool SaveTemplate()
        {
            // Saves to a local file under the active template name. AppletModified is cleared only
            // on success, so a failed save leaves the template marked modified.
            if (TemplateManager.SaveTemplate(asDesignControl1.ActiveTemplateName, this, asDesignControl1, SaveType.Save, SaveDestination.LocalFile))
            {
                AppletModified = false;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Pushes a CardPropertyAction built from the current design control onto that control's
        /// undo stack.
        /// </summary>
        private void PushCardPropertyUndoAction()
        {
            asDesignControl1.ActionHandler.Push(new CardPropertyAction(asDesignControl1));
        }

        /// <summary>
        /// Runs at most once per applet, because the flag is set before any attempt and a failed
        /// load is not retried. The startup template named in the parent form's globals is tried
        /// first, then the last-used template from config.
        /// </summary>
        private bool LoadDefaultTemplate()
        {
            // Do not attempt this if the user has already loaded a template.
            if (!m_templatePreviouslySelected)
            {
                m_templatePreviouslySelected = true;

                //Check to see if a startup applet has been
                //specified and if so, and if it selects this applet, try to load
                //the startup template.
                if (AppletParentForm.Globals.ContainsKey("StartupApplet") &&
                    (string)AppletParentForm.Globals["StartupApplet"] == AppletName)
                {
                    if (AppletParentForm.Globals.ContainsKey("StartupTemplate"))
                    {
                        try
                        {
                            // Any exception on the startup path is swallowed, so startup falls
                            // back to the last-used template. The OpenTemplate result is ignored
                            // here and only an exception counts as failure.
                            var templatePath = (string)AppletParentForm.Globals["StartupTemplate"];
                            TemplateManager.OpenTemplate(asDesignControl1, this, templatePath);
                            // On success only StartupTemplate is removed and StartupApplet stays
                            // in Globals. After a failure, StartupApplet is removed below and
                            // StartupTemplate stays.
                            AppletParentForm.Globals.Remove("StartupTemplate");
                            return true;
                        }
                        catch
                        {
                        }
                    }

                    AppletParentForm.Globals.Remove("StartupApplet");
                }

                // Reached only when no startup template was opened. An empty or missing stored
                // path leaves nothing to restore and returns false.
                if (DA.Config.GetBoolValue("RestoreLastUsedTemplateAtStartup"))
                {
                    string path = DA.Config.GetStringValue("LastTemplateUsed");

                    if (!string.IsNullOrEmpty(path))
                    {
                        return TemplateManager.OpenTemplate(asDesignControl1, this, path);
                    }
                }
            }
            return false;
        }

        #endregion

        #region EventHandlers

        private void TemplateDeleted(object sender, TemplateDeletedEventArgs e)
        {
            // Deleting the open template replaces it with a new template.
            if (!string.IsNullOrEmpty(ActiveTemplate) && e.TemplateName.Equals(ActiveTemplate))
            {
                TemplateManager.NewTemplate(this, asDesignControl1);
            }

            // Find the recent template item by path, excluding the file extension.
			if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.AssureIDLicenseLevel_StandardDEMO) {
				// At the StandardDEMO license level, recent items are keyed by the name without
				// extension, so removal must build the same key. Other levels key them by the full
				// path.
				this.m_openRecentControl.RemoveRecentItem(new RecentDocument(Path.GetFileNameWithoutExtension(e.TemplateName)));
			} else {
				this.m_openRecentControl.RemoveRecentItem(new RecentDocument(e.TemplateName));
			}

            // Reset view of recent templates.
            LoadRecentItems();

            // Update the accessed templates list on disk.
            SaveRecentItems();

            // Clear out the last tempalte used field.
            if (e.TemplateName == DA.Config.GetStringValue("LastTemplateUsed"))
                DA.Config.Update("LastTemplateUsed", string.Empty);

            LoadRecentItems();

            // Broadcast last, after the recent list and the last-used setting no longer name the
            // deleted template.
            AppletBroadcastMessage("TemplateDeleted", new object[] { e.TemplateName });
        }

        private void PreTemplateRename(object sender, PreTemplateRenamedEventArgs e)
        {
            if (!string.IsNullOrEmpty(ActiveTemplate) && e.TemplateName.Equals(ActiveTemplate))
            {
                // The rename is cancelled when the user cancels the save prompt or the save fails.
                // Renaming a template that is not open never prompts.
                e.Cancel = !PromptToSaveBeforeProceeding();
            }
        }
        private void TemplateRenamed(object sender, TemplateRenamedEventArgs e)
        {
            if (!string.IsNullOrEmpty(ActiveTemplate) && e.OldTemplateName.Equals(ActiveTemplate))
            {
                // Reopens the active template under its new name, so the applet tracks the renamed
                // file.
                TemplateManager.OpenTemplate(asDesignControl1, this, e.NewTemplateName, true);
            }
            
            // Update the last template used field if it matches the old template name.
            if (e.OldTemplateName == DA.Config.GetStringValue("LastTemplateUsed"))
                DA.Config.Update("LastTemplateUsed", e.NewTemplateName);

			// Same StandardDEMO key rule as deletion: both the old and the new name lose their
			// extension.
			if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.AssureIDLicenseLevel_StandardDEMO) {
				this.m_openRecentControl.RenameRecentItem(new RecentDocument(Path.GetFileNameWithoutExtension(e.OldTemplateName)), new RecentDocument(Path.GetFileNameWithoutExtension(e.NewTemplateName)));
			} else {
				this.m_openRecentControl.RenameRecentItem(new RecentDocument(e.OldTemplateName), new RecentDocument(e.NewTemplateName));
			}

            // Reset view of recent templates.
            LoadRecentItems();

            // Update the accessed templates list on disk.
            SaveRecentItems();

            AppletBroadcastMessage("TemplateRenamed", new object[] { e.OldTemplateName, e.NewTemplateName });

            // The tree is refreshed after the broadcast so it lists the new name.
            PopulateTreeControl();
        }


        /// <summary>
        /// Responds to change in the card sides.  Adds or removes the back side items to the
        /// background gallery menu item.
        /// </summary>
        private void UpdateBackgroundDropdown()
        {
            // The gallery is rebuilt from scratch on each call. RowCount starts at 1 for the add
            // row, gains 1 for the back add item and 1 per background. A dual card with 2 front
            // and 3 back backgrounds gives 1 + 1 + 2 + 3 = 7.
            backgroundGalleryDropDown.Gallery.Groups.Clear();

            var addBackgroundGroup = new GalleryItemGroup() { Caption = Resources.BackgroundAddGroupCaption };
            addBackgroundGroup.Items.Add(new GalleryItem(Resources.BackgroundAdd, Resources.BackgroundAddToFront, ""));
            backgroundGalleryDropDown.Gallery.Groups.Add(addBackgroundGroup);
            backgroundGalleryDropDown.Gallery.RowCount = 1;

            var cardSide = asDesignControl1.Sides[Side.Front];
            if (cardSide.BackgroundSortedList.Count > 0)
            {
                UpdateCardSideBackgroundGroup(cardSide, 0);
            }

            if (asDesignControl1.CardNumberOfSides == CardNumberOfSides.Dual)
            {
                addBackgroundGroup.Items.Add(new GalleryItem(Resources.BackgroundAdd, Resources.BackgroundAddToBack, ""));
                backgroundGalleryDropDown.Gallery.RowCount++;

                var backSide = asDesignControl1.Sides[Side.Back];
                if (backSide.BackgroundSortedList.Count > 0)
                {
                    // Side groups go ahead of the add group: front at 0, and back at 1 after
                    // front, or at 0 when front has no backgrounds.
                    UpdateCardSideBackgroundGroup(backSide, cardSide.BackgroundSortedList.Count == 0 ? 0 : 1);
                }
            }

            backgroundGalleryDropDown.Gallery.RefreshGallery();
            RefreshRibbon();
        }

        /// <summary>
        /// Updates the gallery items associated with the given card side.
        /// </summary>
        /// <param name="cardSide"></param>
        /// <param name="groupInsertIndex"></param>
        private void UpdateCardSideBackgroundGroup(AsCardSideControl cardSide, int groupInsertIndex)
        {
            if (cardSide.BackgroundSortedList.Count > 0)
            {
                // Inserting at the given index, rather than appending, keeps the side groups above
                // the add group.
                backgroundGalleryDropDown.Gallery.Groups.Insert(groupInsertIndex, new GalleryItemGroup());
                var backgroundsCardSideGroup = backgroundGalleryDropDown.Gallery.Groups[groupInsertIndex];
                backgroundsCardSideGroup.Caption = cardSide.Side == Side.Front ? Resources.CardFrontSelectBackground : Resources.CardBackSelectBackground;
                foreach (var bg in cardSide.BackgroundSortedList.Values)
                {
                    Bitmap bmp;
                    if (bg.BGType == BackgroundType.Image)
                    {
                        bmp = new Bitmap(bg.Image, DEFAULT_BG_GALLERY_SIZE);
                    }
                    else
                    {
                        // Colour backgrounds use the add image only for its size, because Clear
                        // paints the whole bitmap in the background colour.
                        bmp = new Bitmap(Resources.BackgroundAdd, DEFAULT_BG_GALLERY_SIZE);
                        using (var g = Graphics.FromImage(bmp))
                        {
                            g.Clear(bg.Color);
                        }
                    }

                    var item = new GalleryItem(bmp, bg.Name, "");
                    // Tag records which side the item belongs to, since front and back items can
                    // share a name.
                    item.Tag = cardSide.Side;
                    // Checked mirrors whether the background is visible.
                    item.Checked = (bg.BackgroundVisibility == FieldVisibility.Visible);
                    backgroundsCardSideGroup.Items.Add(item);
                }

                backgroundGalleryDropDown.Gallery.RowCount += cardSide.BackgroundSortedList.Count;
            }
        }

        /// <summary>
        /// Manage creating and updating the progress window while the template is being unbound.
        /// </summary>
        private void RunUnbindThread()
        {
            // Next line should not spawn its own thread.
            UnbindResult result = TemplateManager.UnBindTemplate(this, asDesignControl1);
            // Runs on the worker thread. Invoke moves the result onto the UI thread, because
            // UnbindComplete closes a form, and it blocks the worker until UnbindComplete returns.
            AppletParentForm.Invoke(new UnbindCompleteInvoker(UnbindComplete), new object[] { result });
        }

        /// <summary>
        /// Method called upon the completion of the template unbind process
        /// </summary>
        private void UnbindComplete(UnbindResult result)
        {
            // DbError is the only result reported to the user here.
            if (result == UnbindResult.DbError)
                XtraMessageBox.Show(Resources.TemplateUnbindSaveError, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

            // It's possible to get to this point before the progress window has been created.
            // Double-check on whether it's visible or not.  If we don't do it, the process of
            // closing the window will throw a null reference exception.
            if (this.m_progressDialog != null && this.m_progressDialog.Visible)
            {
                // Closing the dialog ends the ShowDialog call in the unbind click handler. Nulling
                // the field makes the next unbind create a new dialog.
                this.m_progressDialog.Close();
                this.m_progressDialog = null;
            }
        }

        /// <summary>
        /// Set the enabled value of the Live Link Dropdown based on his license and the contents of the card
        /// </summary>
        private void SetLiveLinkDropdownEnabled()
        {
            // The listed license levels always disable the button and show a feature-unavailable
            // hint. All other levels go on to the data-view and data-source checks.
            switch (LicenseTracker.Instance.LicenseLevel)
            {
                case AsureIDLicenseLevel.AssureIDLicenseLevel_StandardDEMO:
                case AsureIDLicenseLevel.AssureIDLicenseLevel_Professional:
                case AsureIDLicenseLevel.AssureIDLicenseLevel_ProfessionalDEMO:
                case AsureIDLicenseLevel.AssureIDLicenseLevel_StandardEXPIREDDEMO:
                    liveLinkDropdownButton.Enabled = false;
                    liveLinkDropdownButton.Hint = Resources.FeatureUnavailable;
                    break;

                default:

                    // First and foremost, if the user has linked the template to a data view, live linking cannot
                    // be enabled by the user as the template is already "bound" to an entire view.
                    if (asDesignControl1.IsTemplateLinkedToDataView())
                    {
                        liveLinkDropdownButton.Enabled = false;
                        liveLinkDropdownButton.Hint = Resources.DataSourceDropdownDisabledWhenLinkedToDataView;
                        // Leaving the switch here means the data-source lock status is not
                        // consulted and the data-view hint is kept.
                        break;
                    }

                    // Enable or disable the button based on the lock status of the datasource manager.
                    liveLinkDropdownButton.Enabled = asDesignControl1.DataSourceManager.AllowDataSourceAccess;

                    // Always change the tooltip to be safe.
                    if (!liveLinkDropdownButton.Enabled)
                        liveLinkDropdownButton.Hint = Resources.DataSourceDropdownDisabledTooltip;
                    else
                        liveLinkDropdownButton.Hint = Resources.DataSourceDropdownTooltip;

                    break;
            }
        }




        /// <summary>
        /// Sets the dataview from database button to disabled unless the license supports data views.
        /// </summary>
        private void SetDataViewDropdownEnabled()
        {
            // Only Standard and Enterprise leave the button as it is. This method never enables
            // it.
            switch (LicenseTracker.Instance.LicenseLevel)
            {
                case AsureIDLicenseLevel.AssureIDLicenseLevel_Standard:
                case AsureIDLicenseLevel.AssureIDLicenseLevel_Enterprise:
                    break;

                default:
                    dataViewDropdownButton.Enabled = false;
                    dataViewDropdownButton.Hint = Resources.FeatureUnavailable;
                    break;
            }
            RefreshRibbon();
        }

        #endregion

        #region IAsDesignControl Event handlers

        /// <summary>
        /// Update the toggle status of the Vertical/Horizontal buttons
        /// due to card orientation change
        /// </summary>
        private void asDesignControl1_CardOrientationChanged(object sender, EventArgs e)
        {
            // Each check item is checked only when it matches the current orientation.
            verticalOrientationCheckItem.Checked = (asDesignControl1.Orientation == CardOrientation.Portriat);
            horizontalOrientationCheckItem.Checked = (asDesignControl1.Orientation == CardOrientation.Landscape);
        }

        private void asDesignControl1_MirrorFrontToBackChanged(object sender, EventArgs e)
        {
            cardMirrorFrontBack.Down = asDesignControl1.MirrorFrontToBack;
        }

        private void asDesignControl1_CardSizeChanged(object sender, EventArgs e)
        {
            // Any size other than CR79, CR80 or Custom leaves all the size buttons unchanged.
            switch (asDesignControl1.CardSize)
            {                
                case CardSize.CR79:
                    this.cardSizeCR79Button.Down = true;
                    break;

                case CardSize.CR80:
                    this.cardSizeCR80Button.Down = true;
                    break;

                case CardSize.Custom:
                    this.cardSizeCustomButton.Down = true;
                    break;
            }

            RefreshRibbon();
        }

        private void asDesignControl1_CardDesignViewChanged(object sender, EventArgs e)
        {
            dualSideButtonItem.Down = asDesignControl1.CardDesignView == CardView.Dual;
            frontSideButtonItem.Down = asDesignControl1.CardDesignView == CardView.Front;
            backSideButtonItem.Down = asDesignControl1.CardDesignView == CardView.Back;
            RefreshRibbon();
        }


        private void asDesignControl1_NumberOfSidesChanged(object sender, EventArgs e)
        {
            // The front, back and dual view buttons are enabled only for a dual-sided card.
            frontSideButtonItem.Enabled = backSideButtonItem.Enabled = (asDesignControl1.CardNumberOfSides == CardNumberOfSides.Dual);
            dualSideButtonItem.Enabled = (asDesignControl1.CardNumberOfSides == CardNumberOfSides.Dual);

            cardDualSidedBarButton.Down = (asDesignControl1.CardNumberOfSides == CardNumberOfSides.Dual);
            // The background gallery is rebuilt because the back add item and the back group
            // depend on the number of sides.
            UpdateBackgroundDropdown();
            RefreshRibbon();
        }


        #endregion


        #region IDevExpressRibbonControl methods

        // Stop shortcut keys from being handled by the DevExpress ribbon
        // see https://www.devexpress.com/Support/Center/Question/Details/Q409567
        private void Manager_ShortcutItemClick(object sender, ShortcutItemClickEventArgs e)
        {
            e.Cancel = true;
        }

        private void ActionHandler_UndoRedoStatusChanged(object sender, UndoRedoStatusChangeEventArgs e)
        {
            undoButton.Enabled = e.UndoAvailable;
            redoButton.Enabled = e.RedoAvailable;
            RefreshRibbon();
        }
        private void ActionHandler_CardModified(object sender, CardModifiedEventArgs e)
        {
            // Changes made while Global.IgnoreAppletModified is set never mark the applet
            // modified, so they cause no save prompt.
            if (!Common.Global.IgnoreAppletModified)
                AppletModified = true;
        }

        #endregion

        #region IRecentControl Event Handlers

        /// <summary>
        /// A recently accessed template name has been clicked.  Retrieve the template and attempt to load it.
        /// </summary>
        private void m_openRecentControl_RecentItemClicked(object sender, RecentItemClickedEventArgs e)
        {
            // Every exception from the prompt or the open is swallowed, and the tree is refreshed
            // either way.
            try
            {
                applicationMenu1.HidePopup();
                if (PromptToSaveBeforeProceeding())
                {

					if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.AssureIDLicenseLevel_StandardDEMO) {
						// At StandardDEMO, recent items hold names without extension, so ".xtp" is
						// appended again before opening.
						TemplateManager.OpenTemplate(asDesignControl1, this, e.RecentDocPath + ".xtp");
					} else {
						TemplateManager.OpenTemplate(asDesignControl1, this, e.RecentDocPath);
					}
                }
            }
            catch
            {
            }

            PopulateTreeControl();
        }

        private void TemplateManager_FileAccessed(object sender, TemplateAccessedEventArgs e)
        {
            // update the active path name
            ActiveTemplate = e.FilePath;

            // The template was imported successfully.  Add it to the recently accessed templates list.
            m_openRecentControl.AddRecentItem(new RecentDocument(e.FilePath));

            // Save the recently accessed files to disk
            SaveRecentItems();

            // This path becomes the one restored at startup when RestoreLastUsedTemplateAtStartup
            // is on.
            DA.Config.Update("LastTemplateUsed", e.FilePath);

            this.SetLiveLinkDropdownEnabled();

            this.SetDataViewDropdownEnabled();
        }

        #endregion

        #region AppletParentForm Event Handler

        private void AppletParentForm_BeforeAppletSelected(object sender, SuiteRibbonForm.BeforeAppletSelectedEventArgs e)
        {
            // We need to be able to still split the window while loading this applet
            if (e.Applet == this)
                return;

            // Only worry about this when the applet is current and we're trying to switch away
            if (AppletParentForm.CurrentApplet != this)
                return;

            // Cancelling keeps this applet current when the user cancels the prompt or the save
            // fails.
            if (!PromptToSaveBeforeProceeding())
                e.Cancel = true;
        }

        #endregion

        #region Card Object Related Events

        private void asDesignControl1_ObjectModified(object sender, ObjectModifiedEventArgs e)
        {
            if (e.Action == ObjectAction.Created)
            {
                //If any object is added to
                //the card surface and the TextEditor exists, shelve it.
                ExitToolInsert();

                // The magstripe button tracks magstripe objects: it goes down when one is created
                // and up when one is deleted.
                if (e.ModifiedObject is AsDesignObjectMagstripe)
                {
                    this.magstripeButtonItem.Down = true;
                    RefreshRibbon();
                }
            }
            else if (e.Action == ObjectAction.Deleted)
            { 
                if(e.ModifiedObject is AsDesignObjectMagstripe )
                {
                    this.magstripeButtonItem.Down = false;
                    RefreshRibbon();
                }
            }
        }


        private void TechList_ListModified(object sender, EventArgs e)
        {
            // A non-empty technology list opens the settings window on the Technology tab.
            // Emptying the list leaves the window as it is.
            if (asDesignControl1.TechList.Count > 0)
            {
                asDesignControl1.SettingsWindowVisibility = true;
                asDesignControl1.ActiveSettingsTab = CardPropertiesTabType.Technology;
            }
            
            // update buttons
            foreach (BarButtonItem item in m_technologyButtons)
            {
                // Each button's Tag holds its TechnologyDeviceInfo, and the button is down only
                // while that technology is in the list.
                item.Down = (asDesignControl1.TechList.FindTechnology(item.Tag as TechnologyDeviceInfo) != null);
            }
            RefreshRibbon();
        }
        #endregion

    }
}
