/*
 * Adapts a mini encoder template technology to the designer's technology interface and passes
 * queries and application removal straight to the wrapped template. Adding an application runs the
 * mini encoding wizard and stores the returned application in the template. When that
 * application's Addfield flag is set, it creates one data field per format parameter through
 * CreateDataFieldForAppField. After a successful add, the technology tree is refreshed and the
 * newest active application is returned. LinkApplicationField rebinds an application field to a
 * data field chosen in a dialog, and Dispose releases the wrapped template.
 */
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;
using ELBETO.UniversalProgrammer.Base;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ICSeField = ELBETO.AsureID.Template.DataField.DataFieldType;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Unlike AsDesignObjectIseTechnology, this class keeps no work order manager. The template and
    /// the tree are its state, plus the application last returned by the wizard.
    /// </summary>
    public class AsDesignObjectMiniTechnology : ICloneable, IDisposable, IDesignObjectTechnology
    {
        private TemplateMiniTechnology _miniTechObject;
        private ITechnologyTree _techTree;
        /// <summary>
        /// The constructor assigns through this internal setter as well.
        /// </summary>
        public TemplateMiniTechnology TempMiniObject
        {
            get { return _miniTechObject; }
            internal set { _miniTechObject = value; }
        }
        MiniEncodingParameter MiniEncParameter;
        /// <summary>
        /// Holds the application the wizard last returned. Each add overwrites it.
        /// </summary>
        MiniEncodingApplication MiniEncApp;

        /// <summary>
        /// A null template is replaced by an empty TemplateMiniTechnology.
        /// </summary>
        public AsDesignObjectMiniTechnology(TemplateMiniTechnology templateObject, ITechnologyTree tree)
        {
            TempMiniObject = templateObject;
            TechTree = tree;
            if (TempMiniObject == null)
            {
                TempMiniObject = new TemplateMiniTechnology();
            }
        }

        public TechnologyApplicationInfo AddApplicationToChip(DataSourceManager dataSourceManager)
        {
            // UpdateTechnologyTree runs before the result is built. The info comes from the last
            // active application, so with two active applications it uses index 1.
            if (ShowProperties(dataSourceManager, true))
            {
                UpdateTechnologyTree();
                return new TechnologyApplicationInfo(_miniTechObject.ActiveApplications.MiniEncodingApplications[_miniTechObject.ActiveApplications.MiniEncodingApplications.Count - 1]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// With addingObject false nothing is shown and the result is true. That is all
        /// ShowFieldProperties and ShowApplicationProperties ever get.
        /// </summary>
        public bool ShowProperties(DataSourceManager dataSourceManager, bool addingObject)
        {
            if (addingObject)
            {
                using (ckMiniEncodingWizard wizard = new ckMiniEncodingWizard())
                {
                    // Only Cancel stops the add. Any other dialog result continues.
                    if (wizard.ShowDialog() == DialogResult.Cancel)
                    {
                        return false;
                    }
                    MiniEncApp = wizard.AddedApplication;
                    // If the wizard closes without an application, the template stays unchanged
                    // and the method still returns true.
                    if (MiniEncApp != null)
                    {
                        // The wizard's application is wrapped in a new MiniEncodingApplication.
                        // This new object is what the template stores and what
                        // CreateDataFieldForAppField receives.
                        var templateApp = new MiniEncodingApplication(MiniEncApp);
                        _miniTechObject.AddActiveApplication(templateApp);

                        // Data fields are created only when Addfield is set, one per entry of
                        // FormatParams and in that order.
                        if (templateApp.Addfield)
                        {
                            foreach (MiniEncodingParameter iseField in templateApp.FormatParams)
                            {
                                CreateDataFieldForAppField(dataSourceManager, templateApp, iseField);
                            }
                        }
                        // The card is marked as modified whenever an application was added,
                        // whether or not any fields were created.
                        dataSourceManager.DesignControl.ActionHandler.NotifyCardModified();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Follows the same steps as the ISE version, with two differences: the instruction type
        /// comes from the application itself, and the link is keyed by the application's ID and the
        /// parameter's ID.
        /// </summary>
        internal void CreateDataFieldForAppField(DataSourceManager dataSourceManager, MiniEncodingApplication miniEncApp, MiniEncodingParameter iseField)
        {
            bool bSkipWizard = false;
            AsDesignObjectDrawn fieldObject = null;
            // if static number with fixed value,  then create a label to match the tool tip on CK
            if (iseField.ParamType == iClassSeParamType.USERID && iseField.StartNumber == iseField.EndNumber && iseField.AccessType == FieldAccess.Constant)
            {
                // Example: a USERID with StartNumber and EndNumber both 42 and constant access
                // becomes a STATIC_NUM text label reading 42, and bSkipWizard skips every later
                // configuration step.
                fieldObject = dataSourceManager.CreateNonPrintableDataField(typeof(AsDesignObjectStringField), ICSeField.STATIC_NUM, ToolState.Text, false, true, null, false);
                (fieldObject as AsDesignObjectStringField).LabelText = iseField.StartNumber.ToString();
                bSkipWizard = true;
            }
            else
                fieldObject = dataSourceManager.CreateNonPrintableDataField
                    (iseField.FieldType == ICSeField.IMAGE ? typeof(AsDesignObjectImageField) : typeof(AsDesignObjectStringField),
                    iseField.FieldType,
                    iseField.FieldType == ICSeField.IMAGE ? ToolState.ImageField : ToolState.Field,
                    false, true, null, false);

            // Otherwise IMAGE parameters become image fields with the image field tool, and all
            // other types become string fields with the field tool. A null result leaves the
            // parameter unlinked.
            if (fieldObject != null)
            {
                var fieldContainer = fieldObject.TemplateObject as ITemplateDataContainer;
                // Spaces are replaced before the manager makes the name unique, so "Employee Id"
                // is passed in as "Employee_Id".
                fieldContainer.FieldName = dataSourceManager.CreateUniqueFieldName(iseField.Name.Replace(' ', '_'));
                // Records the chosen name in the template under the application ID and the
                // parameter ID.
                _miniTechObject.SetDataFieldName(miniEncApp.ID, iseField.ID, fieldContainer.FieldName);

                if (!bSkipWizard)
                {
                    // The added action receives the same InternalDataField object that the
                    // settings below go on to change.
                    dataSourceManager.DesignControl.DataFieldActionHandler.EnqueueAction(new DataFieldAddedAction(fieldContainer.Field.InternalDataField));
                    // Any instruction type other than EncodeTechnology marks the data field
                    // read-only. The nested null checks protect only this assignment.
                    if (miniEncApp.InstructionType != WorkInstructionType.EncodeTechnology)
                    {
                        if (fieldContainer.Field != null)
                        {
                            if (fieldContainer.Field.InternalDataField != null)
                            {
                                fieldContainer.Field.InternalDataField.IsReadOnlyField = true;
                            }
                        }
                    }
                    // Any further updates to the data field?
                    ELBETO.AsureID.Template.DataField.ITemplateField dataField = fieldContainer.InternalDataField;
                    if (dataField != null)
                    {
                        if (dataField.FieldType == DataFieldType.Num64)
                        {
                            ELBETO.AsureID.Template.DataField.FieldNum64 num64Field = dataField as ELBETO.AsureID.Template.DataField.FieldNum64;
                            // Sequences start at StartNumber and advance by SequenceInterval, both
                            // cast to int, and the field is always read-only.
                            if (iseField.IsAutoNumberSequence)
                            {
                                num64Field.IsSequence = iseField.IsAutoNumberSequence;
                                num64Field.SequenceInitialValue = (int)iseField.StartNumber;
                                num64Field.SequenceInterval = (int)iseField.SequenceInterval;
                                num64Field.IsReadOnlyField = true;
                            }
                            else
                            {
                                // Read access sets the default to 0 and locks the field. Any other
                                // access keeps StartNumber as the default and leaves the field
                                // editable.
                                num64Field.RawDefaultValue = iseField.AccessType == FieldAccess.Read ? (ulong)0 : iseField.StartNumber;
                                num64Field.IsReadOnlyField = iseField.AccessType == FieldAccess.Read;
                            }
                        }
                        else if (dataField.FieldType == DataFieldType.String)
                        {
                            dataField.RawDefaultValue = iseField.DefaultValue;
                            dataField.IsReadOnlyField = iseField.AccessType == FieldAccess.Read;
                        }
                        // Set Sector3 fields to hex format option.
                        if (iseField.ParamType == iClassSeParamType.CUSTOMDATA && iseField.CustomType == CustomDataType.Sector3RFU)
                        {
                            // Sector3 RFU custom data is limited to uppercase hexadecimal digits
                            // of any length, including empty, whatever the field type.
                            dataField.FormatType = FormatType.Regex;
                            dataField.Format = "[0-9A-F]*";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requires TechTree to be set. The tree receives this wrapper itself.
        /// </summary>
        internal void UpdateTechnologyTree()
        {
            TechTree.UpdateChipApplications(this);
        }

        /// <summary>
        /// The property is public here, so callers can replace the tree. Clone passes the current
        /// tree on to the copy.
        /// </summary>
        public ITechnologyTree TechTree
        {
            get { return _techTree; }
            set { _techTree = value; }
        }

        public string DriverName
        {
            get { return _miniTechObject.DriverName; }
        }

        /// <summary>
        /// A read-only view of the same template as TempMiniObject. The forwarding methods below
        /// all go through it.
        /// </summary>
        public ITemplateTechnology TechObject
        {
            get { return this._miniTechObject; }
        }

        /// <summary>
        /// Taken from the template's Name.
        /// </summary>
        public string LocalizedName
        {
            get { return TechObject.Name; }
        }
        public TechnologyApplicationInfo GetActiveApplicationInfo(uint appID)
        {
            return TechObject.GetActiveApplicationInfo(appID);
        }

        public List<TechnologyApplicationInfo> GetActiveApplicationInfoObjects()
        {
            return TechObject.GetActiveApplicationInfoObjects();
        }

        public List<TechnologyFieldInfo> GetApplicationFieldInfoObjects(uint appID)
        {
            return TechObject.GetApplicationFieldInfoObjects(appID);
        }

        public List<TechnologyApplicationInfo> GetAvailableApplications()
        {
            return TechObject.GetAvailableApplications();
        }

        public TechnologyDeviceInfo GetDeviceInfo()
        {
            return TechObject.GetDeviceInfo();
        }

        /// <summary>
        /// The access of a mini encoder field is fixed by its application; nothing changes here.
        /// </summary>
        public void ChangeApplicationFieldAccess(DataSourceManager DataSourceManager, FieldTagInfo fieldInfo, FieldAccess fieldAccess)
        {
        }

        /// <summary>
        /// Unknown fields and fields that are not writable are both described as Read.
        /// </summary>
        public string GetFieldAccessDescription(uint appID, uint fieldID)
        {
            TechnologyFieldInfo fieldInfo = _miniTechObject.GetApplicationFieldInfo(appID, fieldID);
            if (fieldInfo == null || !fieldInfo.Writable)
            {
                return Properties.Resources.Read;
            }
            else
            {
                return Properties.Resources.Write;
            }
        }

        public void RemoveActiveApplication(uint appID)
        {
            TechObject.RemoveActiveApplication(appID);
        }

        /// <summary>
        /// An existing link is preselected. A null or empty name starts with nothing chosen.
        /// </summary>
        public void LinkApplicationField(DataSourceManager dataSourceManager, uint appID, uint appFieldID, string dataFieldName)
        {
            var activeFieldNames = new List<string>(1);
            if (dataFieldName != null && dataFieldName.Length > 0)
            {
                activeFieldNames.Add(dataFieldName);
            }

            TechnologyFieldInfo fieldInfo = _miniTechObject.GetApplicationFieldInfo(appID, appFieldID);

            var supportedTypes = new List<DataFieldType>();
            supportedTypes.AddRange(TechObject.GetApplicationFieldSupportedDataTypes(appID, appFieldID));
            TechnologyDataFieldChooser dataFieldChooser = new TechnologyDataFieldChooser(dataSourceManager, activeFieldNames, supportedTypes);
            // Text labels are offered only when the field is known and writable.
            dataFieldChooser.SupportsTextLabels = fieldInfo == null ? false : fieldInfo.Writable;
            using (PropertiesDialog propertiesDialog = new PropertiesDialog(dataFieldChooser))
            {
                if (propertiesDialog.ShowDialog() == DialogResult.OK)
                {
                    // OK with nothing chosen stores an empty name. Only OK marks the card as
                    // modified.
                    dataFieldName = dataFieldChooser.ActiveDataFieldNames.Count > 0 ? dataFieldChooser.ActiveDataFieldNames[0] : "";
                    _miniTechObject.SetDataFieldName(appID, appFieldID, dataFieldName);
                    dataSourceManager.DesignControl.ActionHandler.NotifyCardModified();
                }
            }
        }

        /// <summary>
        /// Neither property method opens a dialog. ShowProperties with false just returns true, and
        /// the ids are ignored.
        /// </summary>
        public bool ShowFieldProperties(DataSourceManager dataSourceManager, uint appID, uint fieldID)
        {
            return ShowProperties(dataSourceManager, false);
        }

        public bool ShowApplicationProperties(DataSourceManager dataSourceManager, uint appID)
        {
            return ShowProperties(dataSourceManager, false);
        }

        public object Clone()
        {
            // The copy shares the technology tree but gets its own clone of the template. If Clone
            // returns another type, the cast yields null and the constructor substitutes an empty
            // template.
            return new AsDesignObjectMiniTechnology(_miniTechObject.Clone() as TemplateMiniTechnology, TechTree);
        }

        public void Dispose()
        {
            // Setting the field to null makes a repeated Dispose call do nothing.
            if (this._miniTechObject != null)
            {
                _miniTechObject.Dispose(null, false);
                _miniTechObject = null;
            }
        }
    }
}
