using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Printing;
using Properties = ELBETO.AsureID.Core.Properties;

namespace ELBETO.AsureID.Template.Objects
{
	/// <summary>
	/// A Template Object Data Container holds information about a DATABASE FIELD. 
	/// 
	/// 
	/// * Strictly, no actual physical raw data lives in this object: At all times, we must go back to the 
	/// raw data. This object always holds meta-information about the datafield, THE TYPE of Data Field.
	/// * Also, this object DOES NOT CONTAIN INFORMATION ABOUT WHETHER a data field has TEMPLATE BIND properties.
	/// This is maintained by clients of the template object, and they decide this. This is because it is myopic for a card-binding object to 
	/// know if a card has been LIVE LINKED or being Template bound...
	/// DATASOURCENAME ==> just provides a valid datasource, but does not say anything about WHETHER A CARD HAS BEEN LIVE-BOUND.
	/// TEMPLATEBIND property ==> ILLUSTRATES THAT THE CARD AUTO-BINDS FROM FIELD LEVEL.
	/// 
	/// </summary>
    [XmlInclude(typeof(TemplateObjectPhoto))]
    [XmlInclude(typeof(TemplateObjectBarcode))]
    [XmlInclude(typeof(TemplateObjectSignature))]
    [XmlInclude(typeof(TemplateObjectText))]
    [XmlInclude(typeof(TemplateObjectCompoundField))]
    [XmlInclude(typeof(TemplateObjectArrayOfPhoto))]
    public abstract class TemplateObjectDataContainer:TemplateObjectVisualBase,ITemplateDataContainer, INamedObject
	{
		#region Private Members
        private TemplateDataFieldWrapper m_Field;
        #endregion

		#region Public Members
        public event EventHandler<ObjectChangedEventArgs<string>> FieldNameChanged;
        public event EventHandler<ObjectChangedEventArgs<ELBETO.AsureID.Template.DataField.DataFieldType>> FieldTypeChanged;

        protected ELBETO.AsureID.Template.DataField.DataFieldType m_FieldType = ELBETO.AsureID.Template.DataField.DataFieldType.Label;

		public TemplateObjectDataContainer()
		{
            // Uses a wrapper with no manager, so members that reach DataFieldManager throw until
            // one is assigned.
            m_Field = new TemplateDataFieldWrapper( null );
		}
        public TemplateObjectDataContainer( string fieldName, ELBETO.AsureID.Template.DataField.DataFieldType fieldType, DataFieldManager dataFieldManager )
            : this()
        {
            // Replaces the wrapper made by this(), this time with the manager, before FieldName is
            // set.
            m_Field = new TemplateDataFieldWrapper( dataFieldManager );
            this.FieldName = fieldName;
            this.FieldType = fieldType;
        }
        #region Public Properties

        [Browsable( false ), XmlIgnore]
        public TemplateDataFieldWrapper Field
        {
            get
            {
                return m_Field;
            }
            set
            {
                m_Field = value;
            }
        }
        [Browsable( false ), XmlIgnore]
        public ELBETO.AsureID.Template.DataField.ITemplateField InternalDataField
        {
            get
            {
                return Field.InternalDataField;
            }
        }

		public virtual string FieldName
		{
			get
			{
                return Field.Name;
			}
			set
			{
                // A null current name always counts as a change.
                if (Field.Name == null || !Field.Name.Equals( value ))
				{
                    // Create a valid DBName from the field name
                    // Don't change DB name of Live linked fields
                    // Or when we are not using template data source
                    if (Field.InternalDataField != null)
                    {
                        // The DB name is regenerated only for unbound, tableless fields whose
                        // current DB column does not already exist, so existing column mappings
                        // survive a rename.
                        if (Field.InternalDataField.TableName.Equals(string.Empty) && !Field.ChildBind && !Field.MasterBind && (this.DataFieldManager.CardDatabase == null || 
                            !this.DataFieldManager.CardDatabase.CardRecordColumnExists(Field.InternalDataField.DBName)))
                            Field.InternalDataField.DBName = Common.Global.CreateValidDBName(value);
                    }
					
					// Copied before the assignment so the event carries the old name. A null old
					// name is passed on as null.
					string prevFieldName = Field.Name == null ? null : string.Copy(Field.Name);
                    Field.Name = value;
					if (FieldNameChanged != null)
					{
						FieldNameChanged(this, new ObjectChangedEventArgs<string>(prevFieldName, value));
					}
					FirePropertiesChanged(false);
				}
			}
        }

        #region IMasterStoredDataContainer Members

        [XmlIgnore]
        public virtual DataFieldManager DataFieldManager
        {
            get
            {
                return Field.DataFieldManager;
            }
            set
            {
                Field.DataFieldManager = value;
            }
        }

        #endregion

        public virtual ELBETO.AsureID.Template.DataField.DataFieldType FieldType
		{
			get
			{
				return m_FieldType;
			}
			set
			{
				if (m_FieldType!=value)
				{
					ELBETO.AsureID.Template.DataField.DataFieldType prevFieldType = m_FieldType;
					m_FieldType=value;
					this.FireFieldTypeChanged( prevFieldType, value );
					FirePropertiesChanged(false);
				}
			}
		}
        public bool Mandatory
        {
            get
            {
                if( Field.InternalDataField != null )
                    return Field.InternalDataField.IsMandatory;

                return false;
            }
            set
            {
                if (Field.InternalDataField != null)
                {
                    Field.InternalDataField.IsMandatory = value;
                }
            }
        }
		public virtual bool IsLiveLinkField
		{
			get
			{
				// A field is live-linked when its data source has a non-empty name; a null
				// DataSource is not live-linked.
				return (Field.InternalDataField!=null && Field.InternalDataField.DataSource!=null && Field.InternalDataField.DataSource.DataSourceName!=null && Field.InternalDataField.DataSource.DataSourceName.Length>0);
			}
		}
		public virtual bool ChildBind
		{
			get
			{
				return Field.ChildBind;
			}
			set
			{
				Field.ChildBind=value;
			}
		}
		public virtual bool MasterBind
		{
			get
			{
				return Field.MasterBind;
			}
			set
			{
				Field.MasterBind=value;
			}
		}
		public virtual bool SupportsCloning
		{
			get
			{
				return (Field.InternalDataField!=null && Field.InternalDataField.DataSource!=null && Field.InternalDataField.DataSource.IsDataEntryDataSource);
			}
		}
		public virtual bool UsesTemplateBindDataSource
		{
			get
			{
				// Like IsLiveLinkField, a null DataSource gives false.
				return ( Field.InternalDataField != null && Field.InternalDataField.DataSource != null ) ? Field.InternalDataField.DataSource.TemplateBind : false;
			}
		}
        #endregion

        #endregion

        #region Public Methods
        public virtual string GetDrawString(CardMode displayMode)
	    {
            CardMode retrievedMode;
            return GetDrawString( displayMode, out retrievedMode );
	    }
        
		/// <summary>
		/// Virtual method to get the draw string for this object.
		/// </summary>
		/// <param name="displayMode">Current card mode</param>
		/// <param name="retrievedMode">Actual data used are from the retrieved mode.</param>
		/// <returns>A valid string value to be displayed.</returns>
		public virtual string GetDrawString(CardMode displayMode, out CardMode retrievedMode)
		{
			retrievedMode = displayMode;
			// The base returns empty text and reports the requested mode back unchanged.
			return string.Empty;	
		}

        public virtual bool ContainsField(string fieldName)
        {
            return this.FieldName.Equals(fieldName);
        }

        public virtual void ResetFieldName()
        {
            Field.ResetName();
        }

        public ITemplateDataContainer CreateClone()
        {
            ITemplateDataContainer cloned = (ITemplateDataContainer)Clone();
            // The clone gets a reset name, so FieldNameChanged handlers on the original are not
            // triggered.
            cloned.ResetFieldName();
            if (Field.InternalDataField != null)
            {
                ITemplateField newField = (ITemplateField)Field.InternalDataField.CreateCloneReference( this.DataFieldManager.GenerateNewFieldId() );
                // Example: field "Name" is cloned as a unique name built from "Name_" plus the
                // clone suffix; the manager picks the final unique form.
                newField.Name = this.DataFieldManager.CreateUniqueFieldName( string.Format( "{0}_{1}", this.FieldName, Properties.Resources.CloneSuffix ), 0 );
                newField.DataSource = this.DataFieldManager.TemplateBindDataSource; // when cloning for pairing fields is what we want
                newField.TableName = "#NEW#TEMPLATE#";
                newField.MasterBind = false;
                // The clone becomes a read-only child-bound field and the original becomes
                // master-bound, which pairs them.
                newField.ChildBind = true;
                newField.IsReadOnlyField = true;
                newField.IsMandatory = false;
                this.DataFieldManager.Add( newField );
                cloned.FieldName = newField.Name;
                this.MasterBind = true;
            }
            return cloned;
        }

        #endregion

        #region Non-Public Methods

        protected void FireFieldTypeChanged( ELBETO.AsureID.Template.DataField.DataFieldType prevFieldType, ELBETO.AsureID.Template.DataField.DataFieldType newFieldType )
		{
			if ( FieldTypeChanged != null )
			{
				FieldTypeChanged(this, new ObjectChangedEventArgs<ELBETO.AsureID.Template.DataField.DataFieldType>(prevFieldType, newFieldType));
			}
		}

        #endregion

        #region IClonable Members

        public override object Clone()
        {
            TemplateObjectDataContainer cloned = (TemplateObjectDataContainer)base.Clone();
            cloned.FieldType = this.FieldType;
            // The wrapper is cloned before the manager and flags are set, so those setters write
            // to the clone's own wrapper and not the original's.
            cloned.Field = (TemplateDataFieldWrapper)this.Field.Clone();
            cloned.DataFieldManager = this.DataFieldManager;
            cloned.Mandatory = this.Mandatory;
            cloned.MasterBind = this.MasterBind;
            cloned.ChildBind = this.ChildBind;
            return cloned;
	}

        #endregion

        #region IDisposable Implementation

        public override void Dispose( ICard card, bool disposeDataField )
        {
            Field.Dispose( card, disposeDataField );
        }

        #endregion
    }
}
