/*
 * Moves a card design between the design control and a CardTemplate, which is what is stored in
 * the database or written to an .xtp file. Every open path reads through OpenCardTemplate, which
 * shows its own errors and returns null on failure, and then loads with
 * CardTemplateToDesignControl. That method clears the design, takes over the template's names and
 * data fields, rebuilds the first card's sides and technologies, and resets undo. Save, export and
 * unbind instead build a fresh CardTemplate from the design with DesignControlToCardTemplate. Bulk
 * changes set the shared Common.Global flags TemplateIsLoading and MassDelete around them, and
 * failures are shown in a message box and returned as false or an error result rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.CardDesign.Control.Properties;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Moves templates between the design control and their stores: new, open (database or
    /// .xtp file), save and save as (database), export and import (.xtp file), 5.x and SwiftID
    /// imports, template management, binding and data source links. A template is saved by
    /// building a CardTemplate from the design control (DesignControlToCardTemplate) and opened
    /// by putting a CardTemplate's cards, objects, backgrounds and technologies on the design
    /// control.
    /// </summary>
    internal static partial class TemplateManager
    {
        /// <summary>
        /// Raised with the template's name (or file path) whenever one is opened or saved.
        /// </summary>
        internal static event EventHandler<TemplateAccessedEventArgs> TemplateAccessed;

        #region New

        internal static void NewTemplate(ICardDesignApplet cardDesignApplet, AsDesignControl designControl)
        {
            // Create never matches the recent-list or gallery branch, so the other overload always
            // builds an empty design from the properties' card settings.
            NewTemplate(new NewTemplateProperties(NewTemplateOperation.Create), cardDesignApplet, designControl);
        }

        internal static void NewTemplate(NewTemplateProperties templateProperties, ICardDesignApplet cardDesignApplet, AsDesignControl designControl)
        {
            // A template chosen from the recent list or the gallery is opened as a new, unnamed
            // copy of that file.
            if (!String.IsNullOrEmpty(templateProperties.TemplateFilePath) &&
                (templateProperties.Operation == NewTemplateOperation.LoadRecentTemplate || templateProperties.Operation == NewTemplateOperation.LoadTemplateGallery))
            {
                // On failure OpenCardTemplate has already shown the error and returns null, so the
                // current design is left untouched.
                CardTemplate template = OpenCardTemplate(templateProperties.TemplateFilePath);
                if (template != null)
                {
                    // Blanking both names makes the copy unnamed. A later Save then goes through
                    // SaveTemplate's name prompt, and SaveTemplateAs sets the table name to the
                    // new template name because TableName is empty.
                    template.TemplateName = String.Empty;
                    template.TableName = String.Empty;
                    CardTemplateToDesignControl(template, cardDesignApplet, designControl);
                }
                // This path returns either way, so the properties' card size, sides, magstripe and
                // technologies are not applied to a template loaded from a file.
                return;
            }

            // The objects are removed while the previous data field manager is still in place, and
            // only then is it replaced.
            ClearDesign(designControl);
            cardDesignApplet.DataFieldManager = new DataFieldManager(true);
            // Names and master/child links are cleared so the new design is not tied to a previous
            // template's table or bound templates.
            designControl.ActiveTemplateName = String.Empty;
            designControl.ActiveTableName = String.Empty;
            designControl.DataViewName = String.Empty;
            designControl.MasterBoundTemplateID = 0;
            designControl.ChildTemplateIDList.Clear();

            // Only a Custom card size needs conversion. It is converted to GraphicsUnit.Document
            // (1/300 inch) and the int cast truncates, so a converted width of 1012.5 becomes
            // 1012.
            if (templateProperties.CardSize == CardSize.Custom)
            {
                // The Graphics object is needed only for the unit conversion and is disposed by
                // the using block.
                using (Graphics g = designControl.CreateGraphics())
                {
                    SizeF size = UnitConverter.ConvertUnits(g, templateProperties.CustomCardSize, templateProperties.CustomCardSizeUnits, GraphicsUnit.Document);
                    designControl.CustomCardSize = new Size((int)size.Width, (int)size.Height);
                }
            }
            // DualSided selects TwoSides, and anything else selects OneSide.
            cardDesignApplet.SetCardProperties(templateProperties.CardSize,
                templateProperties.DualSided ? CardNumberOfSides.TwoSides : CardNumberOfSides.OneSide,
                templateProperties.CardOrientation, false);

            // The magstripe and technologies are added only after SetCardProperties has set up the
            // card they go on.
            if (templateProperties.MagstripeEnabled)
                designControl.ModifyMagStripe(false);
            foreach (TechnologyDeviceInfo techDeviceInfo in templateProperties.TechDeviceInfoList)
                designControl.AddTechnology(techDeviceInfo, false);

            // Undo is reset after the setup steps so the magstripe and technologies added above
            // cannot be undone, and AppletModified is set to false so the fresh design counts as
            // unchanged.
            ResetUndo(designControl);
            cardDesignApplet.AppletModified = false;
        }

        #endregion

        #region Open

        internal static bool OpenTemplate(AsDesignControl designControl, ICardDesignApplet cardDesignApplet, string templateName)
        {
            return OpenTemplate(designControl, cardDesignApplet, templateName, false);
        }

        /// <summary>
        /// Opens a template by name from the database, or from an .xtp file when templateName is
        /// an existing file. reload is set when the open template is read again after it was
        /// saved or renamed.
        /// </summary>
        internal static bool OpenTemplate(AsDesignControl designControl, ICardDesignApplet cardDesignApplet, string templateName, bool reload)
        {
            // A null or empty name opens nothing and leaves the design as it is.
            if (String.IsNullOrEmpty(templateName))
                return false;

            CardTemplate template = OpenCardTemplate(templateName);
            if (template == null)
                return false;

            // The loaded design matches its stored copy, so it is marked unmodified, and
            // TemplateAccessed fires only after a successful load, with the name or path as given.
            CardTemplateToDesignControl(template, cardDesignApplet, designControl);
            cardDesignApplet.AppletModified = false;
            FireTemplateAccessed(templateName, TemplateAccessType.Open);
            return true;
        }

        private static CardTemplate OpenCardTemplate(string templateName)
        {
            try
            {
                string errorMsg;
                // Open can return a template together with a non-empty errorMsg. The message is
                // shown as a warning and the template is still returned, so the load goes on.
                CardTemplate template = CardTemplate.Open(templateName, false, out errorMsg);
                if (!String.IsNullOrEmpty(errorMsg))
                    XtraMessageBox.Show(errorMsg, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return template;
            }
            catch (Exception e)
            {
                // Exceptions are logged, shown and turned into null, so callers only need to test
                // for null.
                Common.Logging.Instance.LogException(typeof(TemplateManager), System.Diagnostics.TraceEventType.Error, e);
                XtraMessageBox.Show(String.Format("{0}\n\n{1}", Resources.ErrorOpeningTemplate, e.Message), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        #endregion

        #region Save, export and import

        /// <summary>
        /// Saves the design to the database under templateName (a new name for Save As) and
        /// applies the pending data field changes to the template's card records.
        /// </summary>
        internal static bool SaveTemplateAs(string templateName, AsDesignControl designControl, SaveType saveType)
        {
            // A fresh template is built from the design on every save. The table name is kept
            // unless it is empty or this is Save As: Save As "B" from "A" on table "A" gives table
            // "B", while a plain Save or Bind of "A" keeps table "A".
            CardTemplate template = DesignControlToCardTemplate(designControl);
            template.TemplateName = templateName;
            if (String.IsNullOrEmpty(template.TableName) || saveType == SaveType.SaveAs)
                template.TableName = templateName;
            try
            {
                // As an imported template is checked (TemplateMigration): the system fields and a
                // key field (Record ID on the native table), which its card records need.
                template.CheckForSystemFields();
                template.CheckForKeyField();
                // The design's names are updated only after Save succeeds, so a failed save leaves
                // the design under its previous names.
                template.Save();
                designControl.ActiveTemplateName = template.TemplateName;
                designControl.ActiveTableName = template.TableName;
                // Pending data field actions are applied only after a successful save, against the
                // name just saved.
                designControl.DataFieldActionHandler.ProcessDataFieldActions(template.TemplateName, template.DataFieldManager);
            }
            catch (Exception e)
            {
                Common.Logging.Instance.LogException(typeof(TemplateManager), System.Diagnostics.TraceEventType.Error, e);
                XtraMessageBox.Show(String.Format("{0}\n\n{1}", Resources.ErrorSavingTemplate, e.Message), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // templateName is the name the template was just saved under.
            FireTemplateAccessed(templateName, TemplateAccessType.Save);
            return true;
        }

        /// <summary>
        /// Writes the design to an .xtp file the user chooses.
        /// </summary>
        internal static bool ExportTemplate(ICardDesignApplet cardDesignApplet, AsDesignControl designControl)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = Resources.TemplateFileFilter;
                dialog.DefaultExt = Resources.TemplateDefaultExtension;
                // The current template name is suggested as the file name; an unnamed design
                // starts with an empty file name.
                dialog.FileName = designControl.ActiveTemplateName;
                if (dialog.ShowDialog(designControl.ParentForm) != DialogResult.OK)
                    return false;
                // Exporting does not change the design's names or AppletModified, and it does not
                // raise TemplateAccessed.
                return ExportTemplate(designControl, dialog.FileName);
            }
        }

        internal static bool ExportTemplate(AsDesignControl designControl, string filePath)
        {
            CardTemplate template = DesignControlToCardTemplate(designControl);
            try
            {
                // FileMode.Create replaces an existing file of that path.
                using (FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    template.Export(stream);
                }
                return true;
            }
            catch (Exception e)
            {
                XtraMessageBox.Show(String.Format("{0}\n\n{1}", Resources.ErrorSavingTemplate, e.Message), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Opens an .xtp file the user chooses; it is kept as a new template named after the file.
        /// </summary>
        internal static bool PromptUserToImportTemplate(AsDesignControl designControl, ICardDesignApplet cardDesignApplet)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = Resources.TemplateFileFilter;
                dialog.Title = Resources.TemplateOpenFileDialogTitle;
                if (dialog.ShowDialog(designControl.ParentForm) != DialogResult.OK)
                    return false;
                return ImportTemplate(designControl, cardDesignApplet, dialog.FileName);
            }
        }

        internal static bool ImportTemplate(AsDesignControl designControl, ICardDesignApplet cardDesignApplet, string filePath)
        {
            // The template is named after the file, so "Badge.xtp" is imported as "Badge".
            string templateName = Path.GetFileNameWithoutExtension(filePath);
            // The overwrite prompt appears only when that name is already stored, and any answer
            // other than Yes leaves the design untouched.
            if (CardTemplate.TemplateNameExists(templateName) &&
                XtraMessageBox.Show(String.Format(Resources.ImportTemplateOverwritePrompt, templateName), Resources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return false;

            CardTemplate template = OpenCardTemplate(filePath);
            if (template == null)
                return false;
            // Only the template name is replaced; the table name read from the file is kept.
            template.TemplateName = templateName;
            CardTemplateToDesignControl(template, cardDesignApplet, designControl);
            // Nothing is saved here, so the imported design is marked modified until the user
            // saves it.
            cardDesignApplet.AppletModified = true;
            return true;
        }

        #endregion

        #region Binding and data sources

        /// <summary>
        /// Links the template to a data source chosen in the data source wizard.
        /// </summary>
        internal static bool LinkToTemplateDataSource(AsDesignControl designControl, ICardDesignApplet cardDesignApplet, ITemplate template)
        {
            DataSource dataSource;
            return designControl.DataSourceManager.AddDataSourceFromWizard(out dataSource);
        }

        internal static bool AllowTemplateUnbind(AsDesignControl designControl)
        {
            // Only a Yes answer allows the unbind.
            return XtraMessageBox.Show(Resources.UnbindNativeDataFieldWarning, Resources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }

        internal static UnbindResult UnBindTemplate(ICardDesignApplet cardDesignApplet, AsDesignControl designControl)
        {
            // The unbind works on a CardTemplate built from the current design, not on the stored
            // copy.
            CardTemplate template = DesignControlToCardTemplate(designControl);
            try
            {
                // Separate try blocks let the result tell an unbind failure (false or an
                // exception) apart from a save failure; exceptions here show no message.
                if (!template.UnBind())
                    return UnbindResult.UnbindError;
            }
            catch (Exception)
            {
                return UnbindResult.UnbindError;
            }
            try
            {
                template.Save();
            }
            catch (Exception)
            {
                return UnbindResult.SaveError;
            }
            return UnbindResult.Success;
        }

        /// <summary>
        /// A copied field of a cloned (bound) data source points at the active template's table.
        /// </summary>
        internal static void ResetClonedFieldTableName(ITemplateDataContainer templateDataContainer, string activeTableName)
        {
            // The table name is rewritten only when there is an internal data field and
            // IsClonedField reports it as cloned for the active table.
            ELBETO.AsureID.Template.DataField.ITemplateField field = templateDataContainer.InternalDataField;
            if (field != null && field.IsClonedField(activeTableName))
                field.TableName = activeTableName;
        }

        #endregion

        #region Design control <-> CardTemplate

        /// <summary>
        /// Builds a CardTemplate of the design: the template's names and data fields, one card
        /// with the design control's size, orientation and sides, each side's print panels and
        /// backgrounds, and the technologies.
        /// </summary>
        internal static CardTemplate DesignControlToCardTemplate(AsDesignControl designControl)
        {
            // The template is built on the design's own DataFieldManager instance.
            CardTemplate template = new CardTemplate(designControl.DataSourceManager.DataFieldManager);
            template.TableName = designControl.ActiveTableName;
            template.TemplateName = designControl.ActiveTemplateName;
            template.DataViewName = designControl.DataViewName;
            template.MasterTemplateID = designControl.MasterBoundTemplateID;
            // AddRange copies the IDs into the template's own list.
            template.ChildTemplateIDList.AddRange(designControl.ChildTemplateIDList);

            CardTemplate.Card card = new CardTemplate.Card(template, designControl.CardSize, designControl.Orientation, designControl.CardNumberOfSides);
            card.CustomCardSize = designControl.CustomCardSize;
            card.MirrorFrontToBack = designControl.MirrorFrontToBack;
            card.TechnologyObjects.AddRange(designControl.TechnologyObjects);

            foreach (ICardSide designSide in designControl.CardSides)
            {
                // Any side other than Back maps to the card's front side, and a null side on the
                // card is skipped along with its panels and backgrounds.
                ICardSide cardSide = designSide.Side == Side.Back ? card.BackSide : card.FrontSide;
                if (cardSide == null)
                    continue;
                foreach (ICardPanel panel in designSide.Panels)
                {
                    // The new list copies references to the panel's objects; the objects
                    // themselves are not cloned by this line.
                    cardSide.Panels.Add(new CardTemplate.CardPanel(cardSide, panel.PanelType, new List<ITemplateObjectVisual>(panel)));
                }
                foreach (TemplateObjectBackground background in designSide.BackgroundObjects)
                {
                    cardSide.BackgroundObjects.Add(background);
                }
            }
            // The template always gets exactly one card.
            template.Cards.Add(card);
            return template;
        }

        /// <summary>
        /// Replaces the design with the template's first card and takes over its data fields and
        /// names. The undo history starts anew.
        /// </summary>
        internal static void CardTemplateToDesignControl(CardTemplate template, ICardDesignApplet cardDesignApplet, AsDesignControl designControl)
        {
            // The design is cleared while the previous data field manager is still set, and only
            // then is the template's manager taken over.
            ClearDesign(designControl);
            cardDesignApplet.DataFieldManager = template.DataFieldManager;
            designControl.ActiveTemplateName = template.TemplateName;
            designControl.ActiveTableName = template.TableName;
            designControl.DataViewName = template.DataViewName;
            designControl.MasterBoundTemplateID = template.MasterTemplateID;
            designControl.ChildTemplateIDList.Clear();
            designControl.ChildTemplateIDList.AddRange(template.ChildTemplateIDList);
            // RuntimeTemplateID is bumped on every load, so a runtime template ID recorded
            // earlier, such as ClipboardObject.TemplateID, no longer matches the loaded design.
            designControl.RuntimeTemplateID++;

            // Only the first card is loaded. With no cards the result is an empty design that
            // carries the template's names and data fields.
            if (template.Cards.Count > 0)
            {
                ICard card = template.Cards[0];
                // As in NewTemplate, the custom size is set before the card properties.
                designControl.CustomCardSize = card.CustomCardSize;
                cardDesignApplet.SetCardProperties(card.CardSize, card.CardNumberOfSides, card.Orientation, false);
                designControl.MirrorFrontToBack = card.MirrorFrontToBack;

                // The template holds its system fields already: the Data Fields panel, refilled at
                // each object added, must not place them again.
                Common.Global.TemplateIsLoading = true;
                foreach (ICardSide cardSide in card.CardSides)
                {
                    if (cardSide == null)
                        continue;
                    // Any side other than Back is placed on the design's front.
                    AsCardSideControl designSide = designControl.Sides[cardSide.Side == Side.Back ? Side.Back : Side.Front];
                    // Backgrounds are added before the panel objects.
                    foreach (TemplateObjectBackground background in cardSide.BackgroundObjects)
                    {
                        designSide.AddBackground(background);
                    }
                    foreach (ICardPanel panel in cardSide.Panels)
                    {
                        foreach (ITemplateObjectVisual templateObject in panel)
                        {
                            // Template objects with no matching design type are skipped without
                            // notice.
                            Type designType = GetDesignObjectType(templateObject);
                            if (designType != null)
                                designSide.AddObject(designType, templateObject.BoundingRect, templateObject, panel.PanelType);
                        }
                    }
                    // Objects are deselected after adding, and the side is repainted.
                    designSide.DeselectAll(null);
                    designSide.Invalidate();
                }
                Common.Global.TemplateIsLoading = false;

                // Technologies are created after the sides, outside the loading flag; kinds that
                // CreateDesignTechnology does not handle return null and are skipped.
                foreach (ITemplateTechnology technology in card.TechnologyObjects)
                {
                    IDesignObjectTechnology designTechnology = CreateDesignTechnology(technology, designControl);
                    if (designTechnology != null)
                        designControl.TechList.Add(designTechnology);
                }
            }
            // Undo is reset last so none of the loading steps can be undone.
            ResetUndo(designControl);
        }

        /// <summary>
        /// The design object class that shows a template object (most derived template classes
        /// first).
        /// </summary>
        internal static Type GetDesignObjectType(ITemplateObjectVisual templateObject)
        {
            // With this chain of is tests the first match wins, so an object matching two of these
            // types gets the earlier one.
            if (templateObject is TemplateObjectMagstripe) return typeof(AsDesignObjectMagstripe);
            if (templateObject is TemplateObjectBarcode) return typeof(AsDesignObjectBarcode);
            if (templateObject is TemplateObjectCompoundField) return typeof(AsDesignObjectCompoundField);
            if (templateObject is TemplateObjectText) return typeof(AsDesignObjectStringField);
            if (templateObject is TemplateObjectImage) return typeof(AsDesignObjectImageField);
            if (templateObject is TemplateObjectLine) return typeof(AsDesignObjectLine);
            if (templateObject is TemplateObjectRectangle) return typeof(AsDesignObjectRectangle);
            if (templateObject is TemplateObjectPolyline) return typeof(AsDesignObjectPolyLine);
            if (templateObject is AsVisualObjectEllipse) return typeof(AsDesignObjectEllipse);
            return null;
        }

        private static IDesignObjectTechnology CreateDesignTechnology(ITemplateTechnology technology, AsDesignControl designControl)
        {
            // The concrete technology classes are tested before the ITemplateIDirectorTechnology
            // interface; unknown kinds return null.
            if (technology is TemplateCommandLineTechnology)
                return new AsDesignObjectCmdLineTechnology((TemplateCommandLineTechnology)technology, designControl.TechTree);
            if (technology is TemplateMiniTechnology)
                return new AsDesignObjectMiniTechnology((TemplateMiniTechnology)technology, designControl.TechTree);
            // When there is no IClassSeDataManager, the technology gets a null work order manager.
            if (technology is TemplateIseTechnology)
                return new AsDesignObjectIseTechnology(designControl.IClassSeDataManager == null ? null : designControl.IClassSeDataManager.WorkOrderManager, (TemplateIseTechnology)technology, designControl.TechTree);
            if (technology is ITemplateIDirectorTechnology)
                return new AsDesignObjectTechnology((ITemplateIDirectorTechnology)technology, technology.DriverName, designControl.TechTree);
            return null;
        }

        /// <summary>
        /// Removes every object, background and technology from the design.
        /// </summary>
        private static void ClearDesign(AsDesignControl designControl)
        {
            // The Data Fields panel, refilled at each object removed, must not place the removed
            // system fields again.
            Common.Global.MassDelete = true;
            // Objects are removed from every side in SideList.
            foreach (AsCardSideControl side in designControl.SideList)
            {
                side.RemoveAllObjects(true);
            }
            Common.Global.MassDelete = false;
            // Technologies are cleared after the objects, outside the MassDelete flag.
            designControl.TechList.Clear();
        }

        private static void ResetUndo(AsDesignControl designControl)
        {
            // The design's undo history and the data field actions are reset together, since
            // SaveTemplateAs applies DataFieldActionHandler's actions to whichever template is
            // saved next.
            designControl.ActionHandler.Clear();
            designControl.DataFieldActionHandler.Reset();
        }

        private static void FireTemplateAccessed(string templateName, TemplateAccessType accessType)
        {
            // The event is static, so the sender is null, and with no subscribers nothing is
            // raised.
            if (TemplateAccessed != null)
                TemplateAccessed(null, new TemplateAccessedEventArgs(templateName, accessType));
        }

        #endregion
    }
}
