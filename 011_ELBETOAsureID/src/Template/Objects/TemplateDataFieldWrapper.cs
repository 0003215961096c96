/*
 * Wraps a data field by name: the wrapper stores only a DataFieldManager and a field name, and
 * each property looks up the live field through InternalDataField on every access. When no manager
 * is set or no field has that name, getters return fallbacks (null, empty string or false) and
 * setters do nothing, except DefaultValue, which keeps a string locally. Renaming, cloning and
 * Dispose all depend on this lookup, so the order of assignments in them matters.
 */
using System;
using System.Data;
using System.Xml.Serialization;

using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.Template.Objects
{
    public class TemplateDataFieldWrapper : ICloneable
    {
        #region Constructors

        public TemplateDataFieldWrapper() { }
        public TemplateDataFieldWrapper(DataFieldManager dataFieldManager)
        {
            m_dataFieldManager = dataFieldManager;
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public DataFieldManager DataFieldManager
        {
            get { return m_dataFieldManager; }
            set { m_dataFieldManager = value; }
        }

        /// <summary>
        /// Resolved by Name on every access and never cached, so a rename or a change of manager
        /// takes effect immediately.
        /// </summary>
        public ITemplateField InternalDataField
        {
            get
            {
                return (DataFieldManager != null && DataFieldManager.FieldExists(Name)) ?
                    DataFieldManager[Name] : null;
            }
        }

        /// <summary>
        /// Not serialized; the value lives in the manager, not in the wrapper.
        /// </summary>
        [XmlIgnore]
        public object Value
        {
            get { return (InternalDataField != null) ? InternalDataField.GetRawValue(DataFieldManager) : null; }
            set
            {
                if (InternalDataField != null)
                {
                    InternalDataField.SetRawValue(DataFieldManager, value);
                }
            }
        }

        public string Format
        {
            get { return (InternalDataField != null) ? InternalDataField.Format : ""; }
            set
            {
                if (InternalDataField != null)
                {
                    InternalDataField.Format = value;
                }
            }
        }

        public object DisplayValue
        {
            get { return (InternalDataField != null) ? InternalDataField.GetDisplayValue(DataFieldManager) : ""; }
        }

        public string FormattedValue
        {
            get { return (InternalDataField != null) ? InternalDataField.GetFormattedDisplayValue(DataFieldManager) : ""; }
        }

        public string DefaultFormattedValue
        {
            get { return (InternalDataField != null) ? InternalDataField.DefaultFormattedValue : m_defaultValue; }
        }

        /// <summary>
        ///  The default value of the data field.
        /// </summary>
        public object DefaultValue
        {
            get { return (InternalDataField != null) ? InternalDataField.RawDefaultValue : m_defaultValue; }
            // Without a live field, only string values are kept; setting 5 leaves the previous
            // string in place.
            set
            {
                if (InternalDataField != null)
                {
                    InternalDataField.RawDefaultValue = value;
                }
                else
                {
                    if (value is string)
                    {
                        m_defaultValue = value as string;
                    }
                }
            }
        }

        public virtual bool ChildBind
        {
            get { return (InternalDataField != null) ? InternalDataField.ChildBind : false; }
            set
            {
                if (InternalDataField != null)
                {
                    InternalDataField.ChildBind = value;
                }
            }
        }

        public virtual bool MasterBind
        {
            get { return (InternalDataField != null) ? InternalDataField.MasterBind : false; }
            set
            {
                if (InternalDataField != null)
                {
                    InternalDataField.MasterBind = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the varaible name of the data field.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set
            {
                // The underlying field is renamed before m_name changes, because InternalDataField
                // still finds it by the old name; in the reverse order the lookup would fail and
                // nothing would be renamed.
                if (m_name != value)
                {
                    if (InternalDataField != null)
                    {
                        InternalDataField.Name = value;
                    }

                    m_name = value;
                }
            }
        }

        public void ResetName()
        {
            m_name = string.Empty;
        }

        #endregion


        #region ICloneable Members

        public object Clone()
        {
            // The clone shares this manager, so once its Name matches, the DefaultValue and Format
            // assignments write to the same underlying field as this wrapper.
            TemplateDataFieldWrapper cloneField = new TemplateDataFieldWrapper(DataFieldManager);

            cloneField.DataFieldManager = DataFieldManager;
            cloneField.Name = String.Copy(Name);
            cloneField.DefaultValue = DefaultValue is ICloneable ? ((ICloneable)DefaultValue).Clone() : DefaultValue;
            cloneField.Format = Format != null ? String.Copy(Format) : null;

            return cloneField;
        }


        #endregion


        public void Dispose(ICard card, bool disposeDataField)
        {
            if (disposeDataField && InternalDataField != null)
            {
                DataFieldManager.RemoveField(InternalDataField, card);
            }

            // The manager is cleared before Name is set to null, so the Name setter finds no field
            // and a field that was not removed keeps its name.
            this.DataFieldManager = null;
            this.Name = null;
            this.m_defaultValue = null;
        }



        #region Data Members

        DataFieldManager m_dataFieldManager = null;
        string m_defaultValue = String.Empty;
        string m_name = String.Empty;

        private static DbType[] DEFAULT_SUPPORTED_TYPES = new DbType[] { DbType.String };

        #endregion
    }
}
