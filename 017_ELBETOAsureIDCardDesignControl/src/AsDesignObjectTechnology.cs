/*
 * Wraps an iDirector template technology object so the card designer can work with the chip
 * applications and fields of a card. Most members forward directly to the wrapped object. The
 * application and field methods open dialogs, then write the user's choices back into the template
 * and into the design's data fields. Adding an application runs a wizard, can create one
 * non-printable data field per chip field, links each chip field to its data field, and then
 * refreshes the shared technology tree. Clones get a cloned template object but share the same
 * tree. Dispose releases the wrapped object and clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;
using DevExpress.XtraBars.Navigation;
using ELBETO.AsureID.CardDesign.Control.Properties;
using System.Windows.Forms;
using ELBETO.iDirector;
using ELBETO.AsureID.Common.Controls.iDirector;
using ELBETO.AsureID.CardDesign.Control;
using DataField = ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class AsDesignObjectTechnology : ICloneable, IDisposable, IDesignObjectTechnology
    {
        /// <summary>
        /// Wrapped template object that every forwarding member reads; Dispose sets it to null.
        /// </summary>
        private ITemplateIDirectorTechnology m_templateIDirectorObject;

        public ITemplateIDirectorTechnology TemplateIDirectorObject
        {
            get { return m_templateIDirectorObject; }
            internal set { m_templateIDirectorObject = value; }
        }


        /// <summary>
        /// Read from the wrapped object, not from the constructor's driverName argument, which only
        /// matters when no template object was supplied.
        /// </summary>
        public string DriverName
        {
            get { return m_templateIDirectorObject.DriverName; }
            
        }

        public string ConfigType => TemplateIDirectorObject.ConfigType;

        public object ConfigParam => TemplateIDirectorObject.ConfigParam;

        private ITechnologyTree TechTree
        {
            get { return m_techTree; }
            set { m_techTree = value; }
        }

        /// <summary>
        /// The same instance as TemplateIDirectorObject, seen through the ITemplateTechnology
        /// interface, so members below may use either one for the same object.
        /// </summary>
        public ITemplateTechnology TechObject => m_templateIDirectorObject;

        public string Description => TemplateIDirectorObject.Description;

        public string LocalizedName => TemplateIDirectorObject.Name;

        public TechnologyDeviceInfo GetDeviceInfo()
        {
            return TechObject.GetDeviceInfo();
        }

        public List<TechnologyApplicationInfo> GetAvailableApplications()
        {
            return TechObject.GetAvailableApplications();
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

        public void RemoveActiveApplication(uint appID)
        {
            TemplateIDirectorObject.RemoveActiveApplication(appID);
        }

        /// <summary>
        /// Turns the field's access into a localized label. WriteOnly shows Write, ReadWrite shows
        /// "Read/Write", and every other value, ReadOnly included, falls to the default and shows
        /// Read.
        /// </summary>
        public string GetFieldAccessDescription(uint appID, uint fieldID)
        {
            FieldAccess access = TemplateIDirectorObject.GetFieldReadWriteAccess(appID, fieldID);
            if (access == FieldAccess.ReadWrite)
                access = TemplateIDirectorObject.GetFieldReadWriteAccess(appID, fieldID);
            switch (access)
            {
                case ELBETO.AsureID.Template.FieldAccess.WriteOnly:
                    return Resources.Write;

                case ELBETO.AsureID.Template.FieldAccess.ReadWrite:
                    return string.Format("{0}/{1}", Resources.Read, Resources.Write);

                default:
                    return Resources.Read;
            }
        }

        /// <summary>
        /// When templateObject is null, a fresh TemplateIDirectorTechnology is built from
        /// driverName, so the wrapped object is set once construction finishes.
        /// </summary>
        public AsDesignObjectTechnology(ITemplateIDirectorTechnology templateObject, string driverName, ITechnologyTree techTree)
        {
            TemplateIDirectorObject = templateObject;
            TechTree = techTree;

            if (TemplateIDirectorObject == null)
            {
                TemplateIDirectorObject = new TemplateIDirectorTechnology(driverName);
            }
        }

        internal bool UsesSam()
        {
            return TemplateIDirectorObject.UsesSam();
        }

        public bool FormatLocked()
        {
            return TemplateIDirectorObject.FormatLocked();
        }

        /// <summary>
        /// Returns the info of the newly added application. Returns null when the wizard is
        /// cancelled, picks no application, picks one whose ID is already active, or
        /// AddActiveApplication reports failure.
        /// </summary>
        public TechnologyApplicationInfo AddApplicationToChip(DataSourceManager dataSourceManager)
        {
            using (iDirectorApplicationWizard wizard = new iDirectorApplicationWizard(TemplateIDirectorObject))
            {
                wizard.Text = string.Format(Resources.Add_0_Application, ((DirDriverObject)TemplateIDirectorObject.TechnologyDriver).Name);
                if (wizard.ShowDialog() == DialogResult.OK)
                {
                    DirApplicationObject applicationObject = wizard.AddedApplication;
                    // The ID check keeps the same application from being added to the chip twice.
                    if ((applicationObject != null) && !TemplateIDirectorObject.ActiveApplicationIDs.Contains(((DirDriverObject)applicationObject).ID))
                    {
                        if (TemplateIDirectorObject.AddActiveApplication(applicationObject))
                        {
                            // With auto-create, every field of the new application gets its own
                            // data field. Otherwise only the single field picked in the wizard, if
                            // any, is recorded, and it gets an empty data field name.
                            if (wizard.AutoCreateDataFields)
                            {
                                //Iterating through the fields of the new application
                                foreach (DirObject fieldObj in TemplateIDirectorObject.GetApplicationFields(((DirDriverObject)applicationObject).ID))
                                {
                                    // The access chosen in the wizard applies to each field.
                                    // ReadWrite is replaced by the value the template reports for
                                    // that particular application field.
                                    FieldAccess fldAccess = wizard.FieldAccess;
                                    if (fldAccess == FieldAccess.ReadWrite)
                                        fldAccess = TemplateIDirectorObject.GetFieldReadWriteAccess(((DirDriverObject)applicationObject).ID, fieldObj.ID);

                                    // The field the wizard itself selected keeps the data type
                                    // picked in the wizard. Every other field takes the type the
                                    // template derives from the field object.
                                    CreateDataFieldForAppField(dataSourceManager, applicationObject, fieldObj,
                                        (wizard.AddedField != null && wizard.AddedField.ID == fieldObj.ID)
                                            ? wizard.AddedFieldDataType
                                            : TemplateIDirectorTechnology.GetApplicationFieldDataType(fieldObj), fldAccess,
                                        wizard.TextFieldIsUnicode, wizard.TextFieldMaxChars);
                                }
                            }
                            else
                            {
                                if (wizard.AddedField != null)
                                {
                                    TemplateIDirectorObject.SetDataFieldInfo(((DirDriverObject)applicationObject).ID, wizard.AddedField,
                                        string.Empty, wizard.FieldAccess);
                                }
                            }

                            // The tree is refreshed only on this success path, after the template
                            // has been updated.
                            UpdateTechnologyTree();

                            return TemplateIDirectorObject.GetActiveApplicationInfo(((DirDriverObject)wizard.AddedApplication).ID);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Portrait and Signature become image fields with the matching tool state. Every other
        /// type becomes a string field with the DataField tool state. For example, Signature gives
        /// ToolState.Signature and AsDesignObjectImageField. If the manager returns no object,
        /// nothing is linked.
        /// </summary>
        internal void CreateDataFieldForAppField(DataSourceManager dataSourceManager, DirApplicationObject parentAppObj, DirObject fieldObj, DataField.DataFieldType dataFieldType, FieldAccess accessType, bool isUnicodeTextField, uint maxTextFieldChars)
        {
            var drivenFieldKind = ToolState.DataField;
            if(dataFieldType == DataField.DataFieldType.Portrait)
                drivenFieldKind = ToolState.Portrait;
            else if(dataFieldType == DataField.DataFieldType.Signature)
                drivenFieldKind = ToolState.Signature;
            var isFieldGraph = dataFieldType == DataField.DataFieldType.Portrait || dataFieldType == DataField.DataFieldType.Signature;
            Type fieldType = isFieldGraph
                ? typeof(AsDesignObjectImageField)
                : typeof(AsDesignObjectStringField);

            AsDesignObjectDrawn newObj = dataSourceManager.CreateNonPrintableDataField(fieldType,
                dataFieldType,
                drivenFieldKind, false, true, null, false);
            if (newObj != null)
            {
                ITemplateDataContainer newField = newObj.TemplateObject as ITemplateDataContainer;
                // Spaces become underscores before the name is made unique. For example, a chip
                // field "First Name" starts from "First_Name".
                newField.FieldName = dataSourceManager.CreateUniqueFieldName(fieldObj.Name.Replace(' ', '_'));
                // Queues the add action so the design control handles the new data field through
                // its usual data-field action path.
                dataSourceManager.DesignControl.DataFieldActionHandler.EnqueueAction(new DataFieldAddedAction(newField.Field.InternalDataField));

                // Links the chip field to the new data field's final name with the chosen access.
                TemplateIDirectorObject.SetDataFieldInfo(((DirDriverObject)parentAppObj).ID, fieldObj, newField.FieldName, accessType);

                // The read-only flag is only ever set here, never cleared, and only when the
                // template reports the chip field as read-only.
                if (TemplateIDirectorObject.GetApplicationFieldIsReadOnly(((DirDriverObject)parentAppObj).ID, fieldObj))
                {
                    if (newField.Field != null)
                    {
                        if (newField.Field.InternalDataField != null)
                        {
                            newField.Field.InternalDataField.IsReadOnlyField = true;
                        }
                    }
                }


                // Only text fields take the wizard's Unicode choice and maximum length; the uint
                // maximum is cast to int.
                if (newField.FieldType == ELBETO.AsureID.Template.DataField.DataFieldType.Text)
                {
                    var internalField = newField.InternalDataField;
                    if (internalField != null && internalField is FieldText)
                    {
                        (internalField as FieldText).MaxChars = (int)maxTextFieldChars;
                        (internalField as FieldText).SmartCardEncodeAsUnicodeChars = isUnicodeTextField;
                    }
                }
            }
        }

        /// <summary>
        /// Makes the tree reload this technology's chip applications. It needs the TechTree given
        /// at construction.
        /// </summary>
        internal void UpdateTechnologyTree()
        {
            TechTree.UpdateChipApplications(this);
        }

        /// <summary>
        /// The chooser is seeded with the current name, or with an empty list when the name is null
        /// or empty. It offers only the data types the chip field supports. On OK, the first chosen
        /// name is stored, or an empty string if none was chosen, and the card is marked modified.
        /// Cancel changes nothing.
        /// </summary>
        public void LinkApplicationField(DataSourceManager dataSourceManager, uint appID, uint appFieldID, string dataFieldName)
        {
            List<string> activeDataFieldNames = new List<string>(1);

            if ((!(dataFieldName == null)) && (dataFieldName.Length > 0))
            {
                activeDataFieldNames.Add(dataFieldName);
            }

            DirObject fieldObj = m_templateIDirectorObject.GetApplicationField(appID, appFieldID);
            List<DataField.DataFieldType> supportedFieldTypes = new List<DataField.DataFieldType>();
            supportedFieldTypes.AddRange(TechObject.GetApplicationFieldSupportedDataTypes(appID, fieldObj.ID));
            TechnologyDataFieldChooser dataFieldChooser = new TechnologyDataFieldChooser(dataSourceManager, activeDataFieldNames, supportedFieldTypes);
            // Text labels are offered only for fields the template does not report as read-only.
            dataFieldChooser.SupportsTextLabels = !TemplateIDirectorObject.GetApplicationFieldIsReadOnly(appID, fieldObj);
            using (PropertiesDialog propEdit = new PropertiesDialog(dataFieldChooser))
            {
                if (propEdit.ShowDialog() == DialogResult.OK)
                {
                    dataFieldName = (dataFieldChooser.ActiveDataFieldNames.Count > 0) ? dataFieldChooser.ActiveDataFieldNames[0] : "";
                    TemplateIDirectorObject.SetDataFieldName(appID, fieldObj, dataFieldName);
                    dataSourceManager.DesignControl.ActionHandler.NotifyCardModified();
                }
            }
        }

        /// <summary>
        /// Stores the new access against the existing link while keeping its data field name. It
        /// then syncs the matching text data field: ReadOnly sets IsReadOnlyField to true, and any
        /// other access sets it to false. A missing field or a non-text field is left unchanged.
        /// </summary>
        public void ChangeApplicationFieldAccess(DataSourceManager DataSourceManager, FieldTagInfo fieldInfo, FieldAccess fieldAccess)
        {
            DirObject fieldObj = TemplateIDirectorObject.GetApplicationField(fieldInfo.AppID, fieldInfo.FieldID);
            TemplateIDirectorObject.SetDataFieldInfo(fieldInfo.AppID, fieldObj, fieldInfo.DataFieldName, fieldAccess);
            ITemplateDataContainer existingField = DataSourceManager.DesignControl.TemplateDataFieldList.FindByName(fieldInfo.DataFieldName);
            if (existingField != null)
            {
                if ((existingField is TemplateObjectText))
                {
                    TemplateObjectText templText = existingField as TemplateObjectText;
                    if (templText != null && templText.InternalDataField != null)
                    {
                        templText.InternalDataField.IsReadOnlyField = (fieldAccess == FieldAccess.ReadOnly);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the technology-level dialog by passing no application ID.
        /// </summary>
        public bool ShowProperties(DataSourceManager dataSourceManager, bool addingObject)
        {
            return ShowPropertiesDialog(dataSourceManager, addingObject, null);
        }

        public bool ShowApplicationProperties(DataSourceManager dataSourceManager, uint appID)
        {
            return ShowPropertiesDialog(dataSourceManager, false, appID);
        }

        /// <summary>
        /// Opens the same application-level dialog for appID that ShowApplicationProperties opens.
        /// </summary>
        public bool ShowFieldProperties(DataSourceManager dataSourceManager, uint appID, uint fieldID)
        {
            return ShowPropertiesDialog(dataSourceManager, false, appID);
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK; the using block disposes the dialog
        /// either way.
        /// </summary>
        private bool ShowPropertiesDialog(DataSourceManager dataSourceManager, bool addingObject, uint? appID)
        {
            using (TechnologyPropertiesDialog propEdit = new TechnologyPropertiesDialog(dataSourceManager, this, addingObject, appID))
            {
                return (propEdit.ShowDialog() == DialogResult.OK);
            }
        }

        private ITechnologyTree m_techTree;

        /// <summary>
        /// The copy gets its own cloned template object but shares TechTree. DriverName is used
        /// only if the cloned object comes back null.
        /// </summary>
        public object Clone()
        {
            return new AsDesignObjectTechnology((ITemplateIDirectorTechnology)TemplateIDirectorObject.Clone(),
                DriverName,
                TechTree);
        }
        /// <summary>
        /// Clearing the field after disposal makes a repeated Dispose call do nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_templateIDirectorObject != null)
            {
                m_templateIDirectorObject.Dispose(null, false);
                m_templateIDirectorObject = null;
            }
        }
    }
}
