/*
 * Keeps a compound text field on the card design surface: one design object whose template holds a
 * list of text parts, each either static label text or a data field. It reuses the string-field
 * base for the common text settings and the dialog plumbing. It swaps in a compound template, its
 * own name counter and a properties dialog that edits the part list. When the dialog is accepted,
 * the common settings are applied first, the edited part list replaces the old one and every part
 * takes the field's font and colour. For an existing object, the data field actions the dialog
 * recorded are kept in a stack and passed to the card side's action handler.
 */
using System.Collections.Generic;
using ELBETO.AsureID.CardDesign.Control.Properties;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class AsDesignObjectCompoundField : AsDesignObjectStringField, INamedObject
    {
        /// <summary>
        /// Name counter for compound fields only; it is static, so it is shared by every compound
        /// field in the process and runs apart from the string-field counter.
        /// </summary>
        private static uint m_fieldCount;
        /// <summary>
        /// Filled by ShowProperties when an existing object is edited; because it is a stack,
        /// popping returns the actions in the reverse of the order the dialog queued them.
        /// </summary>
        private Stack<IDataFieldAction> m_dataFieldActions = new Stack<IDataFieldAction>();

        public AsDesignObjectCompoundField(AsCardSideControl cs, ITemplateObject visualObject)
            : base(cs, visualObject)
        {
            // For a new object the base constructor has already assigned a text-label name through
            // its own static generator, which also advanced that counter; this line replaces it
            // with a compound-field name.
            if (visualObject == null)
            {
                FieldName = GenerateUniqueFieldName(cs.DataSourceManager);
            }
            else
            {
                // A loaded compound template brings its own parts, and each needs the card side's
                // data field manager before it can resolve its data field.
                foreach (TemplateObjectText textField in FieldList)
                {
                    // Assign data field manager to fields from csContainer.
                    textField.DataFieldManager = cs.DataSourceManager.DataFieldManager;
                }
            }
        }

        /// <summary>
        /// Hides the base generator so compound fields get their own prefix. Each try uses the
        /// counter and then increments it; with the counter at 3 and "&lt;prefix&gt;_3" already
        /// taken, "&lt;prefix&gt;_4" is returned and the counter ends at 5.
        /// </summary>
        internal new static string GenerateUniqueFieldName(DataSourceManager dataSourceManager)
        {
            string name = string.Empty;
            do
            {
                name = string.Format("{0}_{1}", Resources.FieldPrefixCompoundField, m_fieldCount++);
            } while (dataSourceManager.ContainsFieldWithName(name));
            return name;
        }

        /// <summary>
        /// Clears only the compound counter; the string-field counter is reset by its own method.
        /// </summary>
        internal new static void ResetUniqueFieldNameCounter()
        {
            m_fieldCount = 0;
        }

        /// <summary>
        /// Null when the template is not a compound template, so FieldList would then throw; this
        /// class relies on CreateTemplateObject or the constructor's argument supplying one.
        /// </summary>
        internal TemplateObjectCompoundField TemplateCompoundField
        {
            get
            {
                return TemplateObjectVisual as TemplateObjectCompoundField;
            }
        }

        internal TemplateCompoundFieldList FieldList
        {
            get
            {
                return TemplateCompoundField.CompoundFieldList;
            }
            set
            {
                TemplateCompoundField.CompoundFieldList = value;
            }
        }

        internal Stack<IDataFieldAction> LastPropertiesDataFieldActions
        {
            get
            {
                return m_dataFieldActions;
            }
            set
            {
                m_dataFieldActions = value;
            }
        }

        /// <summary>
        /// Deletion is refused as soon as one part fails the per-part check; an empty part list
        /// allows deletion.
        /// </summary>
        public override bool CheckIfObjectCanBeDeleted(DataSourceManager dataSourceManager)
        {
            foreach (TemplateObjectText textField in FieldList)
            {
                if (!CheckIfObjectCanBeDeleted(dataSourceManager, textField))
                {
                    return false;
                }
            }
            return true;
        }

        internal override object Clone()
        {
            return (AsDesignObjectCompoundField)base.Clone();
        }

        protected override ITemplateObject CreateTemplateObject()
        {
            return new TemplateObjectCompoundField();
        }

        /// <summary>
        /// The undo action stores a full clone, so later edits to this object do not change the
        /// saved state.
        /// </summary>
        internal override IUndoRedoAction CreatePropertyModificationUndoAction(AsCardSideControl cardSide)
        {
            return new CompoundFieldPropertiesAction(cardSide, (AsDesignObjectCompoundField)Clone());
        }

        /// <summary>
        /// Builds the compound dialog from the current part list, lets the user edit it, and writes
        /// the result back only on OK; returns true when the edit was accepted.
        /// </summary>
        internal override bool ShowProperties(bool addingObject, IPropertiesInfo objectSpecifics, bool laserFunctionalitiesVisible = false)
        {
            DataSourceManager dataSourceManager = m_csContainer.DataSourceManager;
            // Clearing here means the stack only ever holds the actions from the latest accepted
            // edit.
            LastPropertiesDataFieldActions.Clear();
            // One entry per part, in list order, telling the dialog whether that part's data field
            // is also in the card database.
            List<bool> isFieldInTestDbList = new List<bool>(FieldList.Count);

            foreach (TemplateObjectText textField in FieldList)
            {
                isFieldInTestDbList.Add(DataFieldProperties.DoesFieldExistInCardDatabase(dataSourceManager.CardDatabase, textField.Field.InternalDataField));
            }
            ITextPropertiesControl prop = new CompoundDataFieldPropertiesControl(dataSourceManager, FieldList, isFieldInTestDbList);
            // Copies the common text settings into the dialog; tempcDFPAC is the same object as
            // prop, seen with its compound type.
            SetControlProperties(ref prop);
            CompoundDataFieldPropertiesControl tempcDFPAC = prop as CompoundDataFieldPropertiesControl;

            // Laser options stay visible only when the caller asks for them.
            if (!laserFunctionalitiesVisible)
            {
                ((CompoundDataFieldPropertiesControl)prop).HideLaserFunctionalities();
            }
            using (PropertiesDialog propDlg = new PropertiesDialog(prop.Control))
            {
                // The control is told about its parent form once the dialog is on screen.
                propDlg.Shown += delegate(object sender, System.EventArgs e)
                {
                    prop.ParentFormShown(propDlg);
                };
                if (propDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)

                {
                    // Image fields can take their folder key from this compound field; such a key
                    // holds "?" and its first "?"-separated segment equals the field name edited
                    // in the dialog.
                    foreach (ITemplateDataContainer tdc in dataSourceManager.DesignControl.TemplateDataFieldList)
                    {
                        if (tdc is TemplateObjectImage && (tdc.InternalDataField != null))
                        {
                            string SDPreFix = "?";
                            string SDPostFix = tdc.InternalDataField.DataSource.FolderKeyFieldName;
                            // Characters that may not appear in a file name; a static part of a
                            // compound field used for image folder keys must not contain any of
                            // them.
                            char[] invalidCharactersForFileName = new char[] { '\\', '/', ':', '+', '*', '|', '"' };

                            if (SDPostFix.Contains(SDPreFix) && SDPostFix.Split(SDPreFix[0])[0] == tempcDFPAC.FieldName)
                            {
                                string SortData = tempcDFPAC.FieldName + SDPreFix;

                                foreach (TemplateObjectText templateField in tempcDFPAC.FieldList)
                                {
                                    if (templateField.FieldType == Template.DataField.DataFieldType.StaticText)
                                    {
                                        // One bad static part shows an error and returns false
                                        // before anything is applied, so the object keeps its old
                                        // settings.
                                        if (templateField.LabelText.IndexOfAny(invalidCharactersForFileName) != -1)
                                        {
                                            DevExpress.XtraEditors.XtraMessageBox.Show(string.Format("{0}\n\n", Resources.CompoundFieldInvalidImageName), Resources.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                            return false;
                                        }
                                        SortData = SortData + "Label :" + templateField.LabelText + SDPreFix;
                                    }
                                    else
                                    {
                                        SortData = SortData + templateField.Field.InternalDataField.DBName + SDPreFix;
                                    }
                                }
                            }
                        }
                    }
                    // Applies the common text settings first, then takes the part list that was
                    // edited in the dialog. The parts draw the text, each in its own font and in
                    // its fill colour, so they take the formatting too.
                    ApplyTextFieldProperties(prop);
                    // The dialog's edited list becomes the template's list; the per-part
                    // formatting below then runs on the new parts.
                    FieldList = tempcDFPAC.FieldList;
                    foreach (TemplateObjectText part in FieldList)
                    {
                        part.FontName = FontName;
                        part.FontHeight = FontHeight;
                        part.FontStyle = FontStyle;
                        part.FillColor = FontColor;
                    }
                    // When the object is being added, the dialog's queued actions are left
                    // unprocessed here and the stack stays empty.
                    if (!addingObject)
                    {
                        // Each action is both remembered for this object and handed to the card
                        // side's handler, in the order the dialog queued them.
                        while (tempcDFPAC.DataFieldActions.Count > 0)
                        {
                            IDataFieldAction dfa = tempcDFPAC.DataFieldActions.Dequeue();
                            LastPropertiesDataFieldActions.Push(dfa);
                            m_csContainer.DataFieldActionHandler.EnqueueAction(dfa);
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Disposes every part against the given card and then empties the list; the list object
        /// itself stays attached to the template.
        /// </summary>
        internal void ResetCompoundFieldList(ICard card)
        {
            foreach (TemplateObjectText textField in this.FieldList)
            {
                textField.Dispose(card, true);
            }

            FieldList.Clear();
        }
    }
}
