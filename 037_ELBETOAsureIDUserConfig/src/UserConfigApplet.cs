using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.UserConfig.Control;
using ELBETO.AsureID.UserConfig.Properties;
using ELBETO.RibbonApp;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.UserConfig
{
    public partial class UserConfigApplet : RibbonAppletForm
    {
        public UserConfigApplet()
        {
            InitializeComponent();

            // Add an event handler from the control, for getting events from the control.
            usersControl.userControlEvents += userControl_localEvents;

            // These are two separate exclusive groups of check-style buttons: table versus record,
            // and carousel versus single row. Checking one button never unchecks its partners, so
            // the handlers below clear the others explicitly.
            relatedViewBarItems = new[] {barButtonRecord, barButtonTable};
            relatedRecordViewBarItems = new[] { barButtonCarousel, barButtonSingleRow };

        }
        /// <summary>
        /// Method called when the applet is selected or deselected by the ribbon form.
        /// Add this applet's event handler.
        /// </summary>
        /// <param name="selected">Selected or deselected flag.</param>
        public override void AppletSelectionNotification(Boolean selected)
        {
            // Add or remove the local event handler.
            if (selected)
            {
                // The "as" cast leaves CurrentUser null when the global entry is missing or is not
                // a User. It is set before PopulateControl so the control loads with the user that
                // is current at selection time.
                usersControl.CurrentUser = AppletParentForm.Globals["CurrentUser"] as User;
                usersControl.PopulateControl();
                //  Update the ribbon commands that are applied to the control.
                AppletParentForm.Ribbon.Refresh();
                AppletParentForm.StatusBar.Refresh();

                // Set the applet title caption in the form's title bar.
                AppletParentForm.Text = Global.CreateAsureIDTitleBarCaption(String.Empty, Resources.AppletName);

                // Add the event for handling an applet change from the main form.
                AppletParentForm.BeforeAppletSelected += AppletParentForm_BeforeAppletSelected;
            }
                // Remove the local event handler.
            else
            {
                // Once deselected, this applet no longer checks for unsaved changes when other
                // applets switch among themselves.
                AppletParentForm.BeforeAppletSelected -= AppletParentForm_BeforeAppletSelected;
            }
        }
        /// <summary>
        /// e.Applet is the applet about to be selected. Setting e.Cancel keeps this applet active.
        /// </summary>
        private void AppletParentForm_BeforeAppletSelected(object sender, SuiteRibbonForm.BeforeAppletSelectedEventArgs e)
        {
            // Don't do anything if the source is this same applet.
            if (e.Applet == this)
            {
                return;
            }

            // Do not proceed if the applet is not selected.
            if (AppletParentForm.CurrentApplet != this)
            {
                return;
            }

            // Prompt to save if this applet is about to change. Cancel the applet
            // change if the user cancels the saving.
            if (!PromptToSaveBeforeProceeding())
            {
                e.Cancel = true;
            }
        }


        private static void SetItemChecks(List<BarItem> barItems, bool checkState)
        {
            foreach (var barItem in barItems)
            {
                SetItemChecks(barItem, checkState);
            }
        }
        /// <summary>
        /// Uncheck related items except for the supplied one.
        /// </summary>
        /// <param name="checkedItem">The item that's checked and that must remain so.</param>
        /// <param name="relatedItems"></param>
        private void UncheckRelatedItems(BarItem checkedItem, BarItem[] relatedItems)
        {
            foreach (var relatedItem in relatedItems)
            {
                if (checkedItem != relatedItem)
                {
                    SetItemChecks(relatedItem, false);
                }
            }
            AppletParentForm.Ribbon.Refresh();
            AppletParentForm.StatusBar.Refresh();
        }
        /// <summary>
        /// Uncheck related items except for the indentical ones.
        /// </summary>
        /// <param name="identicalItems">The items that are checked and that must remain so.</param>
        /// <param name="relatedItems"></param>
        private void UncheckRelatedItems(List<BarItem> identicalItems, BarItem[] relatedItems)
        {
            foreach (var relatedItem in relatedItems)
            {
                // Items found in identicalItems keep their current check state. An empty list
                // clears every related item.
                if (identicalItems.Contains(relatedItem) == false)
                {
                    SetItemChecks(relatedItem, false);
                }
            }
            AppletParentForm.Ribbon.Refresh();
            AppletParentForm.StatusBar.Refresh();
        }

        /// <summary>
        /// Prompts the user to save the file contents if the user modifier flag is set.
        /// </summary>
        /// <returns>True if the saving occured or was not needed. False otherwise if the user
        /// canceled.</returns>
        private Boolean PromptToSaveBeforeProceeding()
        {
            // AppletModified follows the control's DataModified events, so the prompt appears only
            // when there is unsaved data.
            if (AppletModified == false)
            {
                return true;
            }

            // Ask the user if the save the changes to the file.
            var dlgResult = XtraMessageBox.Show(AppletParentForm,
            Resources.strSaveBeforeProceedingPrompt,
            Resources.strWarning,
            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

            if (dlgResult == DialogResult.Cancel)
            {
                // The user canceled.
                return false;
            }
            // Yes saves before the switch goes ahead. No continues without saving and leaves
            // AppletModified as it is.
            if (dlgResult == DialogResult.Yes)
            {
                // Let the control perform the saving of all the records.
                usersControl.SaveUsers();
            }

            // Only Cancel blocks the switch; Yes and No both allow it.
            return true;

        }

        private void viewTableButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SetTableView();
        }
        private void SetTableView()
        {
            usersControl.SetMainGridView();
            // Carousel, single row and customize apply only to the record layout, so they stay
            // disabled while the table is shown.
            barButtonCarousel.Enabled = barButtonSingleRow.Enabled = barButtonCustomize.Enabled = false;
            UncheckRelatedItems(barButtonTable, relatedViewBarItems);
            AppletParentForm.Ribbon.Refresh();
        }
        private void viewCardButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SetLayoutView();
        }
        private void SetLayoutView()
        {
            usersControl.SetMainLayoutView();
            barButtonCarousel.Enabled = barButtonSingleRow.Enabled = barButtonCustomize.Enabled = true;
            UncheckRelatedItems(barButtonRecord, relatedViewBarItems);
        }

        private void viewCarouselButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            usersControl.LayoutView = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.Carousel;
            // e.Item is the clicked button, so it stays checked and only its partner is cleared.
            UncheckRelatedItems(e.Item, relatedRecordViewBarItems);
        }
        private void viewOneRowButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            usersControl.LayoutView = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.Row;
            UncheckRelatedItems(e.Item, relatedRecordViewBarItems);
        }

        private void customizeRecordButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            usersControl.CustomizeLayout();
        }
        #region User listbox container Management

        // Repository item state management
        private void userControl_localEvents(object sender, UserControlEventArgs e)
        {
            // DataModified events set the flag that decides whether the save prompt is shown.
            switch (e.eventLevel)
            {
                case UserEventCategories.DataModified:
                    AppletModified = e.enableFlag;
                    break;
                case UserEventCategories.SelectionAdvisory:
                    // The current user item has changed. 
                    // Enable or disable the UI item based on the flag:
                    if (e.enableFlag)
                    {
                        barButtonChangePassword.Enabled = false;
                    }
                    else
                    {
                        barButtonChangePassword.Enabled = true;
                    }
                    // Update the form.
                    AppletParentForm.Ribbon.Refresh();
                    break;
            }
        }
        #endregion


        private void addUserButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            usersControl.AddUserRecord();
        }

        private void removeUserButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            usersControl.DeleteUserRecord();
        }

        private void barButtonUpdateUser_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            usersControl.SaveUsers();
        }

        private void barButtonCut_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            usersControl.CutToClipboard();
        }

        private void barButtonCopy_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            usersControl.CopyToClipboard();
        }

        private void barButtonPaste_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            usersControl.PasteFromClipboard();
        }

        private void barButtonChangePassword_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            usersControl.ChangeUserPassword();
        }

        public override bool AppletKeyUp(KeyEventArgs e)
        {
            // The return value reports whether the control handled the key.
            return usersControl.ProcessKeyEvent(this, e);
        }

        /// <summary>
        /// These arrays start empty so they are never null, and the constructor replaces them.
        /// </summary>
        private BarItem[] relatedViewBarItems = new BarItem[] { };
        private BarItem[] relatedRecordViewBarItems = new BarItem[] { };

        private void barButtonAssignTemplateToGroup_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            usersControl.AssignTemplateToGroup();
        }

        private void barButtonManageGroup_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Pending user edits are saved, without a prompt, before group management opens.
            usersControl.SaveUsers();
            usersControl.ManageGroup();
        }
    }
}
