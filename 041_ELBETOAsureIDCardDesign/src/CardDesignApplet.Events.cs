/*
 * Handles the ribbon's button clicks for the card design applet, passing each one to the design
 * control (asDesignControl1), its object property handler, or TemplateManager. View buttons switch
 * the card view and turn rulers, gridlines and the settings window on or off. Font buttons set the
 * name, size and style flags of the selected objects. Template buttons save, save as, bind or
 * link, unbind, open and create templates. Saving clears AppletModified only when it succeeds, and
 * binding sets it. Unbinding runs on a worker thread while a modal progress dialog is shown, and
 * UnbindComplete closes that dialog from the UI thread.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors;
using ELBETO.RibbonApp;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.CardDesign.Control;
using ELBETO.AsureID.CardDesign.Properties;

namespace ELBETO.AsureID.CardDesign
{
    /// <summary>
    /// RibbonApplet for Card Designing
    /// </summary>
    public partial class CardDesignApplet : RibbonAppletForm, ICardDesignApplet, ITemplate
    {
        #region General Event Handlers

        private void dualSideButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            asDesignControl1.CardDesignView = CardView.Dual;
        }

        private void frontSideButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            asDesignControl1.CardDesignView = CardView.Front;
        }

        private void backSideButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            asDesignControl1.CardDesignView = CardView.Back;
        }

        private void rulerButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The chained assignment takes the button's Down state after the click and writes it
            // to both the control and ViewRibbonButtonSettings, so the choice is kept in the view
            // settings.
            ViewRibbonButtonSettings.ShowRulers = asDesignControl1.RulersVisible = ((BarButtonItem)e.Item).Down;
        }

        private void showSettingsButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            asDesignControl1.SettingsWindowVisibility = ((BarButtonItem)e.Item).Down;
        }

        private void gridButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            ViewRibbonButtonSettings.ShowGridlines = asDesignControl1.GridlinesVisible = ((BarButtonItem)e.Item).Down;
        }

        private void chipButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Down already shows the new state. Pressing the button opens a dialog to pick the
            // view and location. Cancelling raises the button again so it matches a card with no
            // chip. Releasing the button removes the chip.
            if (((BarButtonItem)e.Item).Down)
            {
                SmartCardChipControl chipControl = new SmartCardChipControl(asDesignControl1);

                using (PropertiesDialog dlg = new PropertiesDialog(chipControl))
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                        asDesignControl1.SetSmartCardChipImg(chipControl.SelectedCardView, chipControl.SelectedLocation, ((BarButtonItem)e.Item).Down);
                    else
                        ((BarButtonItem)e.Item).Down = false;
                }
            }
            else
            {
                asDesignControl1.RemoveSmartCardChipImg(false);
            }
        }

        private void fitToViewButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            asDesignControl1.FitCardToView();
        }
		#endregion

		#region Home Tab Event Handlers

		#region Font Controls

		private void fontListItem_ListItemClick(object sender, ListItemClickEventArgs e)
        {
            // The chained assignment shows the chosen font on the list's caption and applies it to
            // the selected objects.
            asDesignControl1.ObjPropertyHandler.FontName = fontListItem.Caption = fontListItem.Strings[e.Index];
        }

        private void fontSizeListItem_ListItemClick(object sender, ListItemClickEventArgs e)
        {
            // The caption is set to the chosen entry and then parsed. An entry that is not a
            // number leaves the font size as it was.
            e.Item.Caption = fontSizeListItem.Strings[e.Index];
            int fontSize;
            if (Int32.TryParse(e.Item.Caption, out fontSize))
                asDesignControl1.ObjPropertyHandler.FontSize = fontSize;

        }

        private void underlineFormatButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // OR adds underline, and AND with the complement removes it. Other flags such as Bold
            // or Italic are left as they are; the italic and bold handlers below work the same
            // way.
            if (((BarButtonItem)e.Item).Down)
                asDesignControl1.ObjPropertyHandler.FontStyle |= System.Drawing.FontStyle.Underline;
            else
                asDesignControl1.ObjPropertyHandler.FontStyle &= ~System.Drawing.FontStyle.Underline;
        }

        private void italicFormatButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (((BarButtonItem)e.Item).Down)
                asDesignControl1.ObjPropertyHandler.FontStyle |= System.Drawing.FontStyle.Italic;
            else
                asDesignControl1.ObjPropertyHandler.FontStyle &= ~System.Drawing.FontStyle.Italic;
        }

        private void boldFormatButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (((BarButtonItem)e.Item).Down)
            {
                asDesignControl1.ObjPropertyHandler.FontStyle |= System.Drawing.FontStyle.Bold;
            }
            else
            {
                asDesignControl1.ObjPropertyHandler.FontStyle &= ~System.Drawing.FontStyle.Bold;
            }
        }


        #endregion

        #region Template Controls

        private void saveTemplateButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // SaveTemplate clears AppletModified only when the save succeeds. Its result is not
            // used here.
            SaveTemplate();
        }

        private void savAsButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Save As uses the same call with SaveType.SaveAs. If the user cancels or the save
            // fails, the applet stays marked as modified.
            if (TemplateManager.SaveTemplate(asDesignControl1.ActiveTemplateName, this, asDesignControl1, SaveType.SaveAs, SaveDestination.LocalFile))
            {
                AppletModified = false;
            }
        }

        private void templateBindButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // m_legacyBindMode chooses between binding the template directly and linking it to a
            // template data source. Either way, success marks the applet as modified, so the save
            // prompt will ask before leaving.
            if (m_legacyBindMode)
            {
                if (TemplateManager.BindTemplate(asDesignControl1.CardTemplate, asDesignControl1))
                    AppletModified = true;
            }
            else
            {
                if (TemplateManager.LinkToTemplateDataSource(asDesignControl1, this, asDesignControl1.CardTemplate))
                    AppletModified = true;
            }
        }

        private void templateUnbindButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Template is not bound and cannot be unbound
            if (asDesignControl1.MasterBoundTemplateID == 0)
            {
                XtraMessageBox.Show(Resources.TemplateNotBound, Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (string.IsNullOrEmpty(ActiveTemplate))
            {
                // A template with no ActiveTemplate path has never been saved, so it is not
                // unbound.
                XtraMessageBox.Show(Resources.TemplateNotSaved, Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Template is bound, so unbind it.
            else if (TemplateManager.AllowTemplateUnbind(asDesignControl1))
            {
                // The worker thread starts before the dialog is built, and ShowDialog blocks here
                // while it runs. RunUnbindThread then calls UnbindComplete through Invoke on the
                // UI thread, and that closes the dialog only if it is not null and is visible.
                new Thread(RunUnbindThread) { Name = "Unbind Thread" }.Start();
                m_progressDialog = new ProgressBarForm();
                m_progressDialog.Text = Resources.Unbind;
                // Cancelling is turned off, so the dialog closes only through UnbindComplete.
                m_progressDialog.AllowCancel = false;
                m_progressDialog.StartProgressCycle();
                m_progressDialog.ShowDialog();
            }
        }


        private void openTemplateButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenTemplate();
        }

        private void newTemplateButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowNewTemplateDialog();
        }

        #endregion

        #endregion

     

    }
}
