using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.CardDesign.Control.Properties;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// The parts of TemplateManager that ask the user through the common template dialogs: open,
    /// save (as), template management and the 5.x and SwiftID imports.
    /// </summary>
    internal static partial class TemplateManager
    {
        internal static bool PromptUserToOpenTemplate(AsDesignControl designControl, ICardDesignApplet cardDesignApplet)
        {
            using (ManageTemplatesDialog dialog = new ManageTemplatesDialog())
            {
                // The template list serves to open here: titled so, its one button opens the pick.
                dialog.Text = "Open template";
                ((SimpleButton)dialog.AcceptButton).Text = "Open";
                if (dialog.ShowDialog(designControl.ParentForm) != DialogResult.OK || String.IsNullOrEmpty(dialog.TemplateOpenName))
                    return false;
                return OpenTemplate(designControl, cardDesignApplet, dialog.TemplateOpenName);
            }
        }

        /// <summary>
        /// Saves the design under templateName. Save As, and Save of a template that has no name
        /// yet, ask for the name first; the Stream destination exports to a file instead.
        /// </summary>
        internal static bool SaveTemplate(string templateName, ICardDesignApplet cardDesignApplet, AsDesignControl designControl, SaveType saveType, SaveDestination saveDestination)
        {
            if (saveType == SaveType.SaveAs || String.IsNullOrEmpty(templateName))
            {
                using (SaveTemplateDialog dialog = new SaveTemplateDialog())
                {
                    dialog.TemplateSaveName = templateName ?? String.Empty;
                    if (dialog.ShowDialog(designControl.ParentForm) != DialogResult.OK)
                        return false;
                    templateName = dialog.TemplateSaveName;
                }
            }
            if (saveDestination == SaveDestination.Stream)
                return ExportTemplate(cardDesignApplet, designControl);
            return SaveTemplateAs(templateName, designControl, saveType);
        }

        /// <summary>
        /// Runs the 5.x import wizard (templates and data of the old version).
        /// </summary>
        internal static void ImportAsureID5XTemplate()
        {
            using (ELBETO.AsureID.FiveXImportWizard.XtraAID5ImportForm wizard = new ELBETO.AsureID.FiveXImportWizard.XtraAID5ImportForm())
            {
                wizard.ShowDialog();
            }
        }

        /// <summary>
        /// Converts a SwiftID template file and opens it as a new template.
        /// </summary>
        internal static bool LoadSwiftIdTemplate(AsDesignControl designControl, ICardDesignApplet cardDesignApplet)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "SwiftID (*.xml)|*.xml|*.*|*.*";
                if (dialog.ShowDialog(designControl.ParentForm) != DialogResult.OK)
                    return false;
                try
                {
                    CardTemplate template = new ELBETO.AsureID.TemplateConversion.SwiftIdTemplateConversion().ImportFromFile(dialog.FileName);
                    if (template == null)
                        return false;
                    CardTemplateToDesignControl(template, cardDesignApplet, designControl);
                    cardDesignApplet.AppletModified = true;
                    return true;
                }
                catch (Exception e)
                {
                    XtraMessageBox.Show(String.Format("{0}\n\n{1}", Resources.ErrorOpeningTemplate, e.Message), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
        }

        /// <summary>
        /// Shows the rename/delete window for the saved templates.
        /// </summary>
        internal static void ManageTemplates(EventHandler<TemplateDeletedEventArgs> templateDeleted,
            EventHandler<PreTemplateRenamedEventArgs> preTemplateRename, EventHandler<TemplateRenamedEventArgs> templateRenamed)
        {
            using (ManageTemplatesDialog dialog = new ManageTemplatesDialog())
            {
                dialog.TemplateDeleted += templateDeleted;
                dialog.PreTemplateRename += preTemplateRename;
                dialog.TemplateRenamed += templateRenamed;
                dialog.ShowDialog();
            }
        }


        /// <summary>
        /// Binds the template to its card record table by saving it under its name.
        /// </summary>
        internal static bool BindTemplate(ITemplate template, AsDesignControl designControl)
        {
            ICardDesignApplet cardDesignApplet = template as ICardDesignApplet;
            return cardDesignApplet != null &&
                SaveTemplate(designControl.ActiveTemplateName, cardDesignApplet, designControl, SaveType.Bind, SaveDestination.Database);
        }
    }
}
