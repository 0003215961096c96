/*
 * Imports a template from a file or byte buffer under a new name. Every public overload leads to
 * the byte-array form with CreateTable defaulting to false, and that form refuses a name already
 * in use before any conversion. The private step converts the buffer, rejects corrupt or
 * old-format templates, renames the template, runs its checks, saves it and can open its card
 * database. Failures come back as false with a message in errorMessage. Only TemplateException is
 * turned into that message, and other exceptions reach the caller.
 */
using System;
using System.IO;
using ELBETO.AsureID.Common;

namespace ELBETO.AsureID.ImportExportUtil
{
    public class TemplateMigration
    {
        #region "Template Migration Method Calls"

        public Boolean MigrateTemplate(string FileName, string newName, out string errorMessage)
        {
            return MigrateTemplate(FileName, newName, false, out errorMessage);
        }

        public Boolean MigrateTemplate( string FileName, string newName, bool CreateTable, out string errorMessage )
        {
            // The whole file is read before the name check, so a missing file throws even when the
            // name is taken.
            Byte[] data = File.ReadAllBytes( FileName );
            return MigrateTemplate( data, newName, CreateTable, out errorMessage );
        }
        public Boolean MigrateTemplate( byte[] templateData, string NewName, out string errorMessage )
        {
            return MigrateTemplate( templateData, NewName, false, out errorMessage );
        }
        public Boolean MigrateTemplate( byte[] templateData, string NewName, bool CreateTable, out string errorMessage )
        {
            errorMessage = string.Empty;
            if( TemplateInfo.DoesTemplateExist( NewName ) )
            {
                errorMessage = string.Format(Properties.Resources.TemplateRemoveBeforeImport, NewName );
                return false;
            }

            return MigrateTemplateInternal( templateData, NewName, CreateTable, out errorMessage );
        }
        #endregion

        #region "Template Migration Private Methods"
        /// <summary>
        /// Migrates the Template
        /// </summary>
        private Boolean MigrateTemplateInternal(byte[] templateData, string NewName, bool createDataTable, out string errorMessage)
        {
            errorMessage = string.Empty;
            TemplateConversion.TemplateConversion conv = new TemplateConversion.TemplateConversion();

            Template.CardTemplate template;

            template = conv.FromBuffer(templateData);
            // Corruption is checked before version, so a corrupt buffer reports
            // InvalidOrCorruptTemplate rather than InvalidTemplateVersion.
            if (conv.IsCorruptTemplate)
            {
                errorMessage = Properties.Resources.InvalidOrCorruptTemplate;
                return false;
            }
            if (!conv.IsOldVersion)
            {
                // The name from the buffer is replaced before validation and saving, so the checks
                // and the saved record see NewName.
                template.TemplateName = NewName;
                try
                {
                    template.CheckForSystemFields();
                    template.CheckForExistingTable();
                    template.CheckForKeyField();
                    template.ValidateTemplate();
                    // Saving comes before the optional table step. If that step throws a
                    // TemplateException, the method returns false even though the template is
                    // already saved.
                    template.Save();

                    if (createDataTable)
                    {
                        CardData.CardDatabase templateDatabase = new CardData.CardDatabase(template, false, null);
                        templateDatabase.Open();
                    }
                }
                catch (Template.TemplateException ex)
                {
                    errorMessage = ex.Message;
                    Logging.Instance.LogException( template, System.Diagnostics.TraceEventType.Error, ex );
                    return false;
                }

                return true;
            }
            errorMessage = Properties.Resources.InvalidTemplateVersion;
            return false;
        }
        #endregion
    }
}
