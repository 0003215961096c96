/*
 * Puts a single text field on the card design surface and forwards nearly all of its settings to
 * the underlying text template. A new field gets a generated unique name, and the template's name
 * and type change events are raised again with this design object as sender. Static text can size
 * itself to its label; handles and resize hits are then suppressed, so the user cannot change that
 * size. The properties dialog is either a static-text control or a data-field control; the field's
 * settings are copied into it before it is shown and copied back only on OK. The undo snapshot
 * also clones any barcode or magstripe that refers to this field by name.
 */
using System.Collections.Generic;
using System.Drawing;
using ELBETO.AsureID.CardDesign.Control.Properties;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Most interface members below read and write the text template directly, so a change to the
    /// design object is at once a change to the template.
    /// </summary>
    public class AsDesignObjectStringField : AsDesignObjectDrawn, ITextFieldProperties, IDrawnObjectProperties, IDesignObjectDataField, INamedObject
    {
        #region Events

        public event System.EventHandler<ObjectChangedEventArgs<string>> FieldNameChanged;
        public event System.EventHandler<ObjectChangedEventArgs<DataFieldType>> FieldTypeChanged;
        #endregion
        /// <summary>
        /// Static and shared by every string field; the compound field keeps its own counter apart
        /// from this one.
        /// </summary>
        private static uint m_fieldCount;
        /// <summary>
        /// Typed reference to the template, taken once in the constructor; TemplateText below casts
        /// TemplateObject again on each call.
        /// </summary>
        private TemplateObjectText m_TemplateText;
        /// <summary>
        /// Opaque data kept for undo; this class only stores and returns it.
        /// </summary>
        private object m_undoDataFieldProps;

        public AsDesignObjectStringField(AsCardSideControl cs, ITemplateObject visualObject)
            : base(cs, visualObject)
        {
            // The base constructor has already supplied m_TemplateObject; if it is not a text
            // template the cast gives null and the next line throws.
            m_TemplateText = m_TemplateObject as TemplateObjectText;
            // Assign data field manager to fields from csContainer.
            m_TemplateText.DataFieldManager = cs.DataSourceManager.DataFieldManager;
            if (visualObject == null)
            {
                // This a new field
                FieldName = GenerateUniqueFieldName(cs.DataSourceManager);
            }
            // Subscribing to the template lets the events below be re-raised from this object.
            m_TemplateText.FieldNameChanged += m_TemplateText_FieldNameChanged;
            m_TemplateText.FieldTypeChanged += m_TemplateText_FieldTypeChanged;
        }
                
        /// <summary>
        /// Generates unique field name for the field being added 
        /// (Called when the field is being added to the design only).
        /// </summary>
        /// <param name="dataSourceManager">data source manager to get push definition table for checking for name</param>
        internal static string GenerateUniqueFieldName(DataSourceManager dataSourceManager)
        {
            // With the counter at 0 and "<prefix>_0" already present in the data source, the loop
            // returns "<prefix>_1" and leaves the counter at 2.
            string name;
            do
            {
                name = string.Format("{0}_{1}", Resources.FieldPrefixTextLabel, m_fieldCount++);
            }
            while (dataSourceManager.ContainsFieldWithName(name));
            return name;
        }

        /// <summary>
        /// Hides the base reset and clears only this class's counter, so numbering starts again at
        /// 0.
        /// </summary>
        internal new static void ResetUniqueFieldNameCounter()
        {
            m_fieldCount = 0;
        }

        protected override ITemplateObject CreateTemplateObject()
        {
            return new TemplateObjectText();
        }
        protected TemplateObjectText TemplateText
        {
            get
            {
                return TemplateObject as TemplateObjectText;
            }
        }

        #region ITextFieldProperties Members

        /// <summary>
        /// Null when the template does not implement ITemplateDataContainer.
        /// </summary>
        public ITemplateDataContainer TemplateDataContainer 
        { 
            get { return TemplateText as ITemplateDataContainer; } 
        }

        public TemplateDataFieldWrapper Field
        {
            get { return m_TemplateText.Field; }
            set { m_TemplateText.Field = value; }
        }

        public string FieldName
        {
            get { return m_TemplateText.FieldName; }
            set { m_TemplateText.FieldName = value; }
        }

        public DataFieldManager DataFieldManager
        {
            get { return m_TemplateText.DataFieldManager; }
            set { m_TemplateText.DataFieldManager = value; }
        }

        public DataFieldType FieldType
        {
            get { return m_TemplateText.FieldType; }
            set { m_TemplateText.FieldType = value; }
        }

        /// <summary>
        /// Reads through Field, so it fails if the template has no field wrapper.
        /// </summary>
        public ITemplateField InternalDataField
        {
            get { return m_TemplateText.Field.InternalDataField; }
        }

        public bool UsesTemplateBindDataSource
        {
            get { return m_TemplateText.UsesTemplateBindDataSource; }
        }

        public object UndoDataFieldInfo
        {
            get { return m_undoDataFieldProps; }
            set { m_undoDataFieldProps = value; }
        }

        /// <summary>
        /// Static text displayed next to actual field text.
        /// </summary>
        public string LabelText
        {
            get { return m_TemplateText.LabelText; }
            set 
            {
                // Re-measuring is skipped when the label is unchanged; otherwise the bounds are
                // recomputed at once for the new text.
                if (!m_TemplateText.LabelText.Equals(value))
                {
                    m_TemplateText.LabelText = value;
                    AutoSizeStaticTextBounds(m_csContainer, m_csContainer.CreateGraphics());
                }
            }
        }

        /// <summary>
        /// Default text field value.
        /// </summary>
        public object DefaultValue
        {
            get { return m_TemplateText.DefaultValue; }
            set { m_TemplateText.DefaultValue = value; }
        }

         /// <summary>
        /// Default text field formatted value.
        /// </summary>
        public string DefaultFormattedValue
        {
            get 
            {
                return m_TemplateText.DefaultFormattedValue;
            }
        }

        public int RotationAngle
        {
            get { return m_TemplateText.Rotation; }
            set { m_TemplateText.Rotation = value; }
        }

        public StringAlignment HAlign
        {
            get { return m_TemplateText.HorizontalAlignment; }
            set { m_TemplateText.HorizontalAlignment = value; }
        }

        public StringAlignment VAlign
        {
            get { return m_TemplateText.VerticalAlignment; }
            set { m_TemplateText.VerticalAlignment = value; }
        }

        public bool AutoSizeStaticText
        {
            get { return m_TemplateText.AutoSizeStaticText; }
            set { m_TemplateText.AutoSizeStaticText = value; }
        }

        public bool ReduceFontSizeToFit
        {
            get { return m_TemplateText.ReduceToFit; }
            set { m_TemplateText.ReduceToFit = value; }
        }

        public FontStyle FontStyle
        {
            get { return m_TemplateText.FontStyle; }
            set { m_TemplateText.FontStyle = value; }
        }

        public float FontHeight
        {
            get { return m_TemplateText.FontHeight; }
            set { m_TemplateText.FontHeight = value; }
        }

        public string FontName
        {
            get { return m_TemplateText.FontName; }
            set { m_TemplateText.FontName = value; }
        }

        public Color FontColor
        {
            get { return m_TemplateText.TextColor; }
            set { m_TemplateText.TextColor = value; }
        }

        public bool WordWrap
        {
            get { return m_TemplateText.WordWrap; }
            set { m_TemplateText.WordWrap = value; }
        }

        public long PenId
        {
            get { return m_TemplateText.PenId; }
            set { m_TemplateText.PenId = value; }
        }

        #endregion

        /// <summary>
        /// Resizes the object to fit its label text. It does nothing unless auto-size is on and a
        /// graphics object was given, and it does not check whether the field is static text.
        /// </summary>
        internal void AutoSizeStaticTextBounds(AsCardSideControl cardSide, Graphics g)
        {
            if (AutoSizeStaticText && g != null)
                {
                // The font is rebuilt for the current zoom first, so the measurement matches what
                // is drawn in design mode.
                m_TemplateText.UpdateFont(g, cardSide.ZoomFactor, CardMode.Design);
                Globals.SetToAsureUnits(g, cardSide.ZoomFactor, cardSide.AsureBounds);
                // Measures the label, not the data value, so the size follows LabelText alone.
                SizeF newSize = MeasureString(g, LabelText);
                newSize.Width += 2.0f; // Add space for rounding errors
				newSize.Height += 2.0f; // Add space for rounding errors
				// A frame adds its width on both sides plus one unit. Example: measured 40.3 by
				// 10.2 with frame 3 gives 42.3 + 7 = 49.3 by 12.2 + 7 = 19.2, which the rounding
				// below turns into 49 by 19.
				if (FrameWidth > 0)
                    {
                    newSize.Width += FrameWidth * 2 + 1;
                    newSize.Height += FrameWidth * 2 + 1;
                    }
                // Adding 0.5 before the int cast rounds positive sizes to the nearest whole unit;
                // the rectangle is then rotated about its centre by the field's angle.
                Rectangle newBoundingRect = UnitConverter.RotateRectangleAroundCenterpoint(RotationAngle, new Rectangle(BoundingRect.Location, new Size((int)(newSize.Width + .5f), (int)(newSize.Height + .5f))));
                // Rotation moves the rectangle; putting it back at the current location keeps the
                // top-left corner fixed while only the size changes.
                newBoundingRect.Location = this.Coordinates.Location;
                Coordinates = newBoundingRect;
            }                
        }

        /// <summary>
        /// An auto-sized static label has a computed size, so it shows no resize handles.
        /// </summary>
        protected override void DrawHandles(Graphics gr)
        {
            if (!(FieldType == DataFieldType.StaticText && AutoSizeStaticText))
                {
                base.DrawHandles(gr);
            }
        }

        /// <summary>
        /// Determines if the passed mouse position is within the object and
        /// which part of the object it is closest to.
        /// </summary>
        /// <param name="point">Position of mouse</param>
        /// <returns>HitPos</returns>
        internal override HitPos HitTest(Point point)
        {
            // Change returned value for auto sized static text.
            HitPos hp = base.HitTest(point);
            // For an auto-sized static label every handle position is reported as None, so it can
            // be moved but not resized; other fields keep the base result.
            if (FieldType == DataFieldType.StaticText && AutoSizeStaticText)
                {
                switch (hp)
                {
                    case HitPos.Other:
                    case HitPos.Inside:
                    case HitPos.None:
                        return hp;
                    default:
                        return HitPos.None;
                }
                }
            return hp;
        }

        /// <summary>
        /// The clone gets the original's current event subscribers; delegates are immutable, so
        /// later subscriptions on one object do not reach the other.
        /// </summary>
        internal override object Clone()
        {
            AsDesignObjectStringField cloneObj = (AsDesignObjectStringField)base.Clone();
            cloneObj.FieldNameChanged = this.FieldNameChanged;
            cloneObj.FieldTypeChanged = this.FieldTypeChanged;
            return cloneObj;
        }

        /// <summary>
        /// Builds the undo snapshot for a property edit. It includes clones of objects that refer
        /// to this field by name, because renaming or retyping the field can change them too.
        /// </summary>
        internal override IUndoRedoAction CreatePropertyModificationUndoAction(AsCardSideControl cardSide)
        {
            // Save any barcodes linked to this object
            DesignObjectList linkedObjects = new DesignObjectList();
            // Only barcodes are checked here; a clone is added for each entry in a barcode's field
            // name list that matches this field's name.
            foreach (AsDesignObjectDrawn designObj in cardSide.DataSourceManager.DesignControl.NamedDesignObjectList)
            {
                if (designObj is AsDesignObjectBarcode)
                {
                    List<string> datafields = ((designObj as AsDesignObjectBarcode).DataFieldNames);
                    for(int df=0; df<datafields.Count; df++)
                    {
                        if(datafields[df] == this.FieldName)
                        {
                            linkedObjects.Add((AsDesignObjectDrawn)((designObj as AsDesignObjectBarcode).Clone()));

                        }

                    }

                }
            }
            // The magstripe is cloned once if any of its three tracks is linked to this field's
            // name.
            if (cardSide.DataSourceManager.DesignControl.HasMagstripe)
            {
                AsDesignObjectMagstripe magObj = cardSide.DataSourceManager.DesignControl.MagstripeDesignObject;
                if (magObj.CheckTrackLinkedToDataField(TemplateObjectMagstripe.TrackNumber.Track1, this.FieldName) ||
                    magObj.CheckTrackLinkedToDataField(TemplateObjectMagstripe.TrackNumber.Track2, this.FieldName) ||
                    magObj.CheckTrackLinkedToDataField(TemplateObjectMagstripe.TrackNumber.Track3, this.FieldName))
                {
                    linkedObjects.Add((AsDesignObjectDrawn)magObj.Clone());
                }
            }

            // Create a batch undo action
            if (FieldType == DataFieldType.StaticText)
            {
                // No data field action for static text so do a simple one
                // A list containing everything it could possibly change should be passed in undo action
                DesignObjectList modifiedObjectList = new DesignObjectList(Clone() as AsDesignObjectDrawn);
                modifiedObjectList.AddRange(linkedObjects);
                // Static text has no data field action, so a plain modify action over this object
                // and its linked objects is used.
                return new CardObjectAction(CardActions.Modified, cardSide, modifiedObjectList);
            }
            else
            {
                // Data fields get an action that also takes the design control, together with the
                // same linked objects.
                return new DataFieldPropertiesAction(cardSide, cardSide.DataSourceManager.DesignControl, (AsDesignObjectStringField)Clone(), linkedObjects);
            }
        }

        /// <summary>
        /// Set update the controls properties for the specific properties control
        /// This is used as a template method called by more specific implementations
        /// </summary>
        /// <param name="prop"></param>
        protected virtual void SetControlProperties(ref ITextPropertiesControl prop)
        {
            // This copy list mirrors ApplyTextFieldProperties; a setting added to one needs adding
            // to the other, or it is lost on the way to or from the dialog.
            prop.ViewGraphicsUnit = m_csContainer.GridSpaceUnits;
            prop.Coordinates = this.Coordinates;
            prop.Panel = this.Panel;
            prop.FillColor = this.FillColor;
            prop.FrameWidth = this.FrameWidth;
            prop.FrameColor = this.FrameColor;
            prop.FieldName = this.FieldName;
            prop.FieldType = this.FieldType;
            prop.FontStyle = this.FontStyle;
            prop.FontName = this.FontName;
            prop.FontHeight = this.FontHeight;
            prop.FontColor = this.FontColor;
            prop.HAlign = this.HAlign;
            prop.VAlign = this.VAlign;
            prop.AutoSizeStaticText = this.AutoSizeStaticText;
            prop.ReduceFontSizeToFit = this.ReduceFontSizeToFit;
            prop.WordWrap = this.WordWrap;
            prop.RotationAngle = this.RotationAngle;
            prop.DisplayCondition = this.DisplayCondition;
            prop.Visibility = this.Visibility;
            prop.PenId = this.PenId;
        }

        /// <summary>
        /// Copies every common setting from the dialog back into this object and its template, then
        /// re-fits auto-sized text; the compound field calls it too before replacing its part list.
        /// </summary>
        internal virtual void ApplyTextFieldProperties(ITextFieldProperties prop)
        {
            this.Coordinates = prop.Coordinates;
            // Goes through AssignToPanel rather than a plain setter, passing the card side along
            // with the chosen panel.
            this.AssignToPanel(m_csContainer, prop.Panel);

            this.FillColor = prop.FillColor;
            this.FrameWidth = prop.FrameWidth;
            this.FrameColor = prop.FrameColor;

            this.FieldType = prop.FieldType;
            this.FieldName = prop.FieldName;
            this.FontStyle = prop.FontStyle;
            this.FontName = prop.FontName;
            this.FontHeight = prop.FontHeight;
            this.FontColor = prop.FontColor;
            this.HAlign = prop.HAlign;
            this.VAlign = prop.VAlign;
            this.AutoSizeStaticText = prop.AutoSizeStaticText;
            this.ReduceFontSizeToFit = prop.ReduceFontSizeToFit;
            this.WordWrap = prop.WordWrap;
            this.RotationAngle = prop.RotationAngle;
            this.DisplayCondition = prop.DisplayCondition;
            this.Visibility = prop.Visibility;
            this.PenId = prop.PenId;
            // Each apply stamps the template with the laser auto-adjust version number, whatever
            // that number was before.
            TemplateObjectVisual.Version = TemplateObjectVisualBase.LASER_CLI_MLI_AUTO_ADJUST_VERSION_NUMBER;
            // Runs after the font, frame and rotation have been set, so the new size uses the new
            // settings.
            AutoSizeStaticTextBounds(m_csContainer, m_csContainer.CreateGraphics());
        }

        /// <summary>
        /// Writes the dialog's data field settings into the template's data field, but only when
        /// something in them was changed and the field exists.
        /// </summary>
        internal void ApplyDataFieldProperties(TemplateObjectText templateField, DataFieldProperties dataFieldProps)
        {
            if (templateField.Field.InternalDataField != null && // Should never be null, but it can happen
                dataFieldProps.PropertiesModified)
                    {                                                   
                ITemplateField templatefield = templateField.Field.InternalDataField;
                dataFieldProps.PopulateDataField(m_csContainer.DataSourceManager, templatefield, false);
            }
        }

        internal override bool ShowProperties(bool addingObject, IPropertiesInfo objectSpecifics, bool laserFunctionalitiesVisible = false)
        {
            // Static text gets the simple text control; any other field type gets the data field
            // control.
            ITextPropertiesControl prop = null; // Must be defined for all branches

            if (FieldType == DataFieldType.StaticText)
            {
                prop = new TextPropertiesControl (m_csContainer.DataSourceManager);
            }
            else
            {
                // Get any supported data types from technologies
                List<DataFieldType> tempFieldTypes = new List<DataFieldType>(1);
                // Technologies limit the types a field may take. For each active application, the
                // first field whose data field name equals this field's name adds its supported
                // types.
                foreach (ITemplateTechnology technologyObject in m_csContainer.DataSourceManager.DesignControl.TechnologyObjects)
                {
                    foreach (uint appId in technologyObject.ActiveApplicationIDs)
                    {
                        foreach (TechnologyFieldInfo applicationField in technologyObject.GetApplicationFieldInfoObjects(appId))
                        {
                            if (FieldName.Equals(technologyObject.GetDataFieldName(appId, applicationField.ID)))
                            {
                                tempFieldTypes.AddRange(technologyObject.GetApplicationFieldSupportedDataTypes(appId, applicationField.ID));
                                // The break leaves only the innermost loop, so other applications
                                // and technologies can still add types to the list.
                                break;
                            }
                        }
                    }
                }
                // With no technology match, the allowed types come from objectSpecifics, which
                // must then be a PropertiesInfo or the cast throws.
                prop = new DataFieldPropertiesControl (m_csContainer.DataSourceManager, tempFieldTypes.Count > 0 ? tempFieldTypes : ((PropertiesInfo)objectSpecifics).AllowableFieldTypes);
            }

            using (PropertiesDialog propDlg = new PropertiesDialog(prop.Control))
            {
                propDlg.Shown += delegate(object sender, System.EventArgs e)
                {
                    prop.ParentFormShown(propDlg);
                };
                // The field's settings are loaded into the control before the dialog is shown, so
                // it opens with current values.
                SetControlProperties(ref prop);
                if (prop is DataFieldPropertiesControl)
                {
                    if (!laserFunctionalitiesVisible)
                    {
                        ((DataFieldPropertiesControl)prop).HideLaserFunctionalities();
                    }
                    // Without an internal data field the control gets empty data field properties.
                    if (Field.InternalDataField != null)        // Should not be, but it can happen
                    {
                        ITemplateField templateField = Field.InternalDataField;
                        DataFieldProperties dataFieldProps = DataFieldProperties.DataFieldPropertiesFromDataField(Field.InternalDataField,
                            DataFieldProperties.DoesFieldExistInCardDatabase(m_csContainer.DataSourceManager.CardDatabase, templateField));
                        // We shouldn't allow field name to be modified if its in the test card database as this would
                        // require modifying fm/cm data fields which is only valid when the design is saved with card design mode.
                        dataFieldProps.DataSourceProps.AllowModifications = 
                            !dataFieldProps.FieldExistsInCardDatabase &&        // Shouldn't allow user to modify fields that are also in the test card database
                            !TemplateDataContainer.ChildBind &&                 // Child bind/ed fields can never be modified
                            !TemplateDataContainer.MasterBind &&
                            !templateField.IsClonedField(m_csContainer.DataSourceManager.DesignControl.ActiveTableName);
                        (prop as DataFieldPropertiesControl).DataFieldProps = dataFieldProps;
                        (prop as DataFieldPropertiesControl).UsesCloneDataSource = templateField.IsClonedField(m_csContainer.DataSourceManager.DesignControl.ActiveTableName);
                    }
                    else (prop as DataFieldPropertiesControl).DataFieldProps = new DataFieldProperties();
                }
                else if (prop is TextPropertiesControl) // Currently a static text field
                {
                    // Laser options are hidden unless the caller asked for them, as for data
                    // fields.
                    if (!laserFunctionalitiesVisible)
                    {
                        ((TextPropertiesControl)prop).HideLaserFunctionalities();
                    }
                    (prop as TextPropertiesControl).TextString = LabelText;
                }
                // On OK, common settings go first, then the data field or label text, then the
                // display is redrawn; on cancel nothing is applied and false is returned.
                if (propDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ApplyTextFieldProperties(prop);
                    if (prop is DataFieldPropertiesControl)
                    {
                        ApplyDataFieldProperties(this.TemplateObject as TemplateObjectText, ((DataFieldPropertiesControl)prop).DataFieldProps);
                    }
                    else if (prop is TextPropertiesControl)
                    {
                        // Assigning the label after ApplyTextFieldProperties re-fits an auto-sized
                        // label again if the text changed.
                        LabelText = (prop as TextPropertiesControl).TextString;
                    }
                    RecalcDisplay(true);
                    return true;
                    }
                }
            return false;
            }

        /// <summary>
        /// Measures with the template's own font, so UpdateFont must have run for the current zoom
        /// to get design-mode sizes.
        /// </summary>
        internal SizeF MeasureString(Graphics g, string strText)
        {
            return m_TemplateText.MeasureString(g, strText);
        }
        #region Event handlers
        /// <summary>
        /// Re-raises the template's event with this design object as sender; the null check skips
        /// the call when nobody has subscribed.
        /// </summary>
        void m_TemplateText_FieldNameChanged(object sender, ObjectChangedEventArgs<string> e)
        {
            if (FieldNameChanged != null)
            {
                FieldNameChanged(this, e);
            }
        }
        /// <summary>
        /// Same re-raise for field type changes, so listeners can tell when the field switches to
        /// or from static text.
        /// </summary>
        void m_TemplateText_FieldTypeChanged(object sender, ObjectChangedEventArgs<DataFieldType> e)
        {
            if (FieldTypeChanged != null)
            {
                FieldTypeChanged(this, e);
            }
        }
        #endregion
    }
}
