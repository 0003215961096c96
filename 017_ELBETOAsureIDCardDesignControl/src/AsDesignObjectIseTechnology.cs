/*
 * Wraps a template technology object for one card technology in the card designer, passing the
 * interface's queries and application removals straight to it and adding the dialog-driven steps
 * the designer needs. The constructor makes sure a template object exists and loads its work order
 * through the manager when the template has none attached. CreateDataFieldForAppField turns one
 * application field into a non-printable data field, stores the field's unique name back into the
 * template, and sets defaults, sequences and read-only flags from the field's settings.
 * LinkApplicationField lets the user rebind an application field to another data field. Dispose
 * releases the wrapped template.
 */
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;
using ELBETO.ImageCapture;
using ELBETO.UniversalProgrammer.Base;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ICSeField = ELBETO.AsureID.Template.DataField.DataFieldType;

namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class AsDesignObjectIseTechnology : ICloneable, IDisposable, IDesignObjectTechnology
    {
		/// <summary>
		/// Kept so that Clone can build a copy that opens work orders through the same manager.
		/// </summary>
		private IWorkOrderManager _workOrderManager;
        /// <summary>
        /// The wrapped template. Every query and change in this class goes to it, and Dispose sets
        /// it to null.
        /// </summary>
        private TemplateIseTechnology _iClassSeTechObject;
		private ITechnologyTree _techTree;

        /// <summary>
        /// A null template is replaced by a new empty one, and no work order is opened in that
        /// case.
        /// </summary>
        public AsDesignObjectIseTechnology(IWorkOrderManager workOrderManager, TemplateIseTechnology templateObject, ITechnologyTree techTree)
        {
            _workOrderManager = workOrderManager;
            _iClassSeTechObject = templateObject;
            TechTree = techTree;
            if (_iClassSeTechObject == null)
            {
                _iClassSeTechObject = new TemplateIseTechnology();
            }
            else
            {
                // An existing template whose work order is not loaded yet gets it opened by its
                // WorkOrderId.
                if (_iClassSeTechObject.WorkOrder == null)
                {
                    string errMsg;
                    _iClassSeTechObject.WorkOrder = TemplateIseTechnology.OpenWorkOrder(_workOrderManager, _iClassSeTechObject.WorkOrderId, out errMsg);
                }
            }
        }

        /// <summary>
        /// Both work order properties read and write the wrapped template directly, so they match
        /// whatever TechObject holds.
        /// </summary>
        public int WorkOrderId
        {
            get { return _iClassSeTechObject.WorkOrderId; }
            set { _iClassSeTechObject.WorkOrderId = value; }
        }

        public WorkOrder WorkOrder
        {
            get { return _iClassSeTechObject.WorkOrder; }
            set { _iClassSeTechObject.WorkOrder = value; }
        }
        private ITechnologyTree TechTree
		{
			get { return _techTree; }
			set { _techTree = value; }
		}

        public ITemplateTechnology TechObject
        {
            get { return _iClassSeTechObject; }
            // The setter casts, so assigning an object that is not a TemplateIseTechnology throws
            // InvalidCastException.
            internal set { _iClassSeTechObject = (TemplateIseTechnology)value; }
        }

        public string DriverName
        {
            get { return _iClassSeTechObject.DriverName; }
        }

        public string LocalizedName
        {
            get { return _iClassSeTechObject.Name; }
        }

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
            TechObject.RemoveActiveApplication(appID);
        }

        /// <summary>
        /// Creates one non-printable data field for an application field and links the two. The
        /// steps run in order: create the field object, give it a unique name taken from the
        /// application field's name, and record that name against the application id and field id.
        /// Unless the field became a fixed label, it then queues an added action and copies access,
        /// default and format settings onto the data field.
        /// </summary>
        internal void CreateDataFieldForAppField(DataSourceManager dataSourceManager, iClassSeEncodingApplication iseApp, iClassSeEncodingParameter iseField)
        {
            bool bSkipWizard = false;
            AsDesignObjectDrawn fieldObject = null;
            // if static number with fixed value,  then create a label to match the tool tip on CK
            if(iseField.ParamType == iClassSeParamType.USERID && iseField.StartNumber == iseField.EndNumber && iseField.AccessType == FieldAccess.Constant)
            {
                // Example: a USERID field with StartNumber and EndNumber both 1234 and constant
                // access becomes a STATIC_NUM text label reading 1234, and bSkipWizard skips every
                // later configuration step.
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

            // Otherwise an IMAGE field becomes an image field with the image field tool, and any
            // other type becomes a string field with the field tool. If no field object comes
            // back, the application field stays unlinked.
            if (fieldObject != null)
            {
                var fieldContainer = fieldObject.TemplateObject as ITemplateDataContainer;
                // Spaces become underscores before CreateUniqueFieldName runs, so "Card Number" is
                // passed in as "Card_Number".
                fieldContainer.FieldName = dataSourceManager.CreateUniqueFieldName(iseField.Name.Replace(' ', '_'));
                // The template keeps which data field feeds this application field, keyed by
                // application id and field id.
                _iClassSeTechObject.SetDataFieldName(iseApp.AppID, iseField.ID, fieldContainer.FieldName);
                
				if (!bSkipWizard)
				{
                    // The action is queued before the settings below are applied, and it is given
                    // the same InternalDataField object that those settings then change.
                    dataSourceManager.DesignControl.DataFieldActionHandler.EnqueueAction(new DataFieldAddedAction(fieldContainer.Field.InternalDataField));
                    // Any work instruction other than EncodeTechnology makes the data field
                    // read-only. The null checks guard only this flag.
                    if (iseApp.ApplicationWorkInstruction.InstructionType != WorkInstructionType.EncodeTechnology)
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
                        // Num64 fields get either sequence settings or a default value, and String
                        // fields get their default. Other types keep their values, apart from the
                        // format rule further down.
                        if (dataField.FieldType == DataFieldType.Num64)
                        {
                            ELBETO.AsureID.Template.DataField.FieldNum64 num64Field = dataField as ELBETO.AsureID.Template.DataField.FieldNum64;
                            // An auto-number sequence starts at StartNumber and steps by
                            // SequenceInterval, both cast to int, and is always read-only.
                            if (iseField.IsAutoNumberSequence)
                            {
                                num64Field.IsSequence = iseField.IsAutoNumberSequence;
                                num64Field.SequenceInitialValue = (int)iseField.StartNumber;
                                num64Field.SequenceInterval = (int)iseField.SequenceInterval;
                                num64Field.IsReadOnlyField = true;
                            }
                            else
                            {
                                // Read access gives a default of 0 and a read-only field. Any
                                // other access, for example with StartNumber 500, gives a default
                                // of 500 and an editable field.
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
                            // The pattern accepts only uppercase hexadecimal digits, of any length
                            // including none.
                            dataField.FormatType = ELBETO.AsureID.Template.DataField.FormatType.Regex;
                            dataField.Format = "[0-9A-F]*";
                        }
                    }
				}
            }		
        }

        /// <summary>
        /// Both property methods ignore their ids and call ShowProperties with addingObject false.
        /// </summary>
        public bool ShowApplicationProperties(DataSourceManager dataSourceManager, uint appID)
        {
            return ShowProperties(dataSourceManager, false);
        }

        public bool ShowFieldProperties(DataSourceManager dataSourceManager, uint appID, uint fieldID)
        {
            return ShowProperties(dataSourceManager, false);
        }

        public TechnologyApplicationInfo AddApplicationToChip(DataSourceManager dataSourceManager)
        {
            // On success the info is built from the last active application. With three active
            // applications, that is index 2.
            if (ShowProperties(dataSourceManager, true))
            {
                return new TechnologyApplicationInfo(_iClassSeTechObject.ActiveApplications[_iClassSeTechObject.ActiveApplications.Length - 1]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The current link, if there is one, is preselected. A null or empty name starts with
        /// nothing selected.
        /// </summary>
        public void LinkApplicationField(DataSourceManager dataSourceManager, uint appID, uint fieldID, string dataFieldName)
        {
            List<string> activeFieldNames = new List<string>(1);
            if (dataFieldName != null && dataFieldName.Length > 0)
            {
                activeFieldNames.Add(dataFieldName);
            }

            TechnologyFieldInfo fieldInfo = _iClassSeTechObject.GetApplicationFieldInfo(appID, fieldID);

            List<DataFieldType> supportedTypes = new List<DataFieldType>();
            supportedTypes.AddRange(TechObject.GetApplicationFieldSupportedDataTypes(appID, fieldID));
            TechnologyDataFieldChooser dataFieldChooser = new TechnologyDataFieldChooser(dataSourceManager, activeFieldNames, supportedTypes);
            // Text labels are offered only for writable fields, and an unknown field counts as not
            // writable.
            dataFieldChooser.SupportsTextLabels = fieldInfo == null ? false : fieldInfo.Writable;
            using (PropertiesDialog propertiesDialog = new PropertiesDialog(dataFieldChooser))
            {
                if (propertiesDialog.ShowDialog() == DialogResult.OK)
                {
                    // Confirming with nothing selected stores an empty name. Cancelling changes
                    // nothing and does not mark the card as modified.
                    dataFieldName = dataFieldChooser.ActiveDataFieldNames.Count > 0 ? dataFieldChooser.ActiveDataFieldNames[0] : "";
                    _iClassSeTechObject.SetDataFieldName(appID, fieldID, dataFieldName);
                    dataSourceManager.DesignControl.ActionHandler.NotifyCardModified();
                }
            }
        }

        public string GetFieldAccessDescription(uint appID, uint fieldID)
        {
            TechnologyFieldInfo fieldInfo = _iClassSeTechObject.GetApplicationFieldInfo(appID, fieldID);
            // A field the template does not know is reported as Read.
            if (fieldInfo == null || !fieldInfo.Writable)
            {
                return Properties.Resources.Read;
            }
            else
            {
                return Properties.Resources.Write;
            }
        }

        public void Dispose()
        {
            // The field is set to null after disposal, so a second Dispose call does nothing.
            if (_iClassSeTechObject != null)
            {
                _iClassSeTechObject.Dispose(null, false);
                _iClassSeTechObject = null;
            }
        }

        public object Clone()
        {
            // The copy gets a clone of the template but shares the work order manager and the
            // technology tree. The constructor opens the clone's work order if the clone has none.
            return new AsDesignObjectIseTechnology(_workOrderManager, _iClassSeTechObject.Clone() as TemplateIseTechnology, TechTree);
        }
    }

}
