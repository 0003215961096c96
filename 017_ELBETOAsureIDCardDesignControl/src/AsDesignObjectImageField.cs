/*
 * Design-surface object for an image-type data field on a card side. It exposes the settings of
 * the underlying TemplateObjectImage as properties, and re-raises that object's field-name and
 * field-type change events with itself as sender. It adds a draggable handle that sets the rounded
 * corner size. Drawing, hit testing, cursor, resize and invalidation all place this 10x10 handle
 * at the same spot, inset from the top-right of the bounding rectangle by RoundedCornerSize.
 * ShowProperties opens either a biometrics dialog or an image properties dialog, depending on
 * FieldType. It fills the dialog from the current state and writes the values back only when the
 * user confirms with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace ELBETO.AsureID.CardDesign.Control
{
	using ELBETO.AsureID.CardDesign.Control.Properties;
	using AsureID.Common;
	using ELBETO.AsureID.CardData;
	using static ELBETO.AsureID.CardData.DataSource;
	using ELBETO.AsureID.Template;
	using ELBETO.AsureID.Template.DataField;
	using ELBETO.AsureID.Template.Objects;

	public class AsDesignObjectImageField : AsDesignObjectDrawn, IDesignObjectDataField, INamedObject
	{
	    /// <summary>
	    /// The base's template object, cast once in the constructor; every property below reads and
	    /// writes through it rather than keeping its own copy.
	    /// </summary>
	    private TemplateObjectImage m_TemplateField;
	    /// <summary>
	    /// Opaque value that is only stored and returned through UndoDataFieldInfo; nothing in this
	    /// class reads or interprets it.
	    /// </summary>
	    private object m_undoDataFieldProps;

	    #region Events

        /// <summary>
        /// Both events are raised with this design object as sender whenever the template field
        /// raises the event of the same name (see the handlers at the end).
        /// </summary>
        public event EventHandler<ObjectChangedEventArgs<string>> FieldNameChanged;
        public event EventHandler<ObjectChangedEventArgs<DataFieldType>> FieldTypeChanged;
	    #endregion

		#region Properties

        public string FieldName
        {
            get { return m_TemplateField.FieldName; }
            set { m_TemplateField.FieldName = value; }
        }

        public DataFieldManager DataFieldManager
        {
            get { return m_TemplateField.DataFieldManager; }
        }

        public ITemplateDataContainer TemplateDataContainer
        {
            get { return m_TemplateField; }
        }

        internal TemplateDataFieldWrapper Field
        {
            get { return m_TemplateField.Field; }
        }

        public DataFieldType FieldType
        {
            get { return m_TemplateField.FieldType; }
            set { m_TemplateField.FieldType = value; }
        }

        public ITemplateField InternalDataField
        {
            get { return m_TemplateField.Field.InternalDataField; }
        }

        public bool UsesTemplateBindDataSource
        {
            get { return m_TemplateField.UsesTemplateBindDataSource; }
        }

        public object UndoDataFieldInfo
        {
            get { return m_undoDataFieldProps; }
            set { m_undoDataFieldProps = value; }
        }

		internal Image OriginalImage
		{
			get { return m_TemplateField.OriginalImage; }
			set { m_TemplateField.OriginalImage = value; }
		}

        /// <summary>
        /// Hidden from property grids. It always reads null and discards writes, so ShowProperties
        /// hands null to the dialog and assigning the dialog's value back has no effect.
        /// </summary>
        [Browsable(false)]
        public override Color? FillColor
        {
            get { return null; }
            set {  }
        }

		public bool MaintainAspectRatio
		{
			get { return m_TemplateField.MaintainAspect; }
			set { m_TemplateField.MaintainAspect = value; }
		}

		public bool InvertImage
		{
			get { return m_TemplateField.InvertImage; }
			set { m_TemplateField.InvertImage = value; }
		}

		public ImageRotation Rotation
		{
			get { return m_TemplateField.Rotation; }
			// RotateBounds receives the current rotation before the new one is stored. Reversing
			// these two statements would pass the new value as both the old and the new rotation.
			set { m_TemplateField.RotateBounds(Rotation, value); m_TemplateField.Rotation = value; }
		}
		
		public double Transparency
		{
			// Stored as a whole percent. For example, 37 is read as 0.37, and writing a value
			// stores it rounded to the nearest whole percent.
			get { return ((double)m_TemplateField.Transparency / 100); }
			set { m_TemplateField.Transparency = (int)Math.Round(value*100); }
		}

		public double ChromaKey
		{
			// Same percent scaling as Transparency. The stored value is an int out of 100, and
			// setting it rounds to two decimals.
			get { return ((double)m_TemplateField.ChromaKey / 100); }
			set { m_TemplateField.ChromaKey = (int)Math.Round(value * 100); }
		}

        public ImageFormat ImageFormat
        {
            get { return m_TemplateField.ImageFormat;}
            set
            {
                m_TemplateField.ImageFormat = value;
            }
        }

        public Size RoundedCornerSize
        {
            get { return m_TemplateField.RoundedCornerSize; }
            set { m_TemplateField.RoundedCornerSize = value; }
        }

		public long PenId
		{
			get { return m_TemplateField.PenId; }
			set { m_TemplateField.PenId = value; }
		}

		#endregion

        internal enum ImageTabPages
        {
            Default,
            ImageType,
            Image,
            General,
            DrawnObject
        };

        /// <summary>
        /// Links the template field to the card side's data field manager and subscribes to its
        /// change events so they can be re-raised from this object. The template object must be a
        /// TemplateObjectImage, since the cast result is used directly.
        /// </summary>
        public AsDesignObjectImageField(AsCardSideControl cs, ITemplateObject visualObject)
            : base(cs, visualObject)
		{
		    m_TemplateField = m_TemplateObject as TemplateObjectImage;

            m_TemplateField.DataFieldManager = cs.DataSourceManager.DataFieldManager;

            m_TemplateField.FieldNameChanged += m_TemplateField_FieldNameChanged;
            m_TemplateField.FieldTypeChanged += m_TemplateField_FieldTypeChanged;
        }

        /// <summary>
        /// Returns true for any card database, including null.
        /// </summary>
        public bool CanFieldTypeBeChanged(CardDatabase cardDatabase)
        {
            return true;
        }

        /// <summary>
        /// Renames the data field registered under the old name in the card side's
        /// DataFieldManager. Nothing happens when the names are equal (case-sensitive comparison)
        /// or when no field has the old name. For example, "Photo1" to "Photo2" renames the field
        /// found as "Photo1". prevFieldName must not be null, because Equals is called on it.
        /// </summary>
        internal void UpdateInternalFieldName(string prevFieldName, string fieldName)
        {
            //Update the internal field name.
            if(!prevFieldName.Equals(fieldName))
            {
                ITemplateField fieldToUpdate = m_csContainer.DataSourceManager.DataFieldManager[prevFieldName];

                if(fieldToUpdate != null)
                {
                    fieldToUpdate.Name = fieldName;
                }
            }
        }

        /// <summary>
        /// Copies the dialog's data source settings onto the internal data field, using the card
        /// side's DataSourceManager.
        /// </summary>
        internal void AssignDataSourceProperties(DataSourceProperties dataSourceProps)
        {
            dataSourceProps.PopulateDataField(m_csContainer.DataSourceManager, Field.InternalDataField);
        }

		#region Paint handler

		/// <summary>
		/// After the base handles, a selected, printable object also gets the corner handle. For
		/// example, with the bounding rectangle's right edge at 200, its top at 50 and a 20x15
		/// corner, the square sits at (170, 65). It is white with a black border when focused, and
		/// silver with a dark gray border otherwise.
		/// </summary>
		protected override void DrawHandles( Graphics gr )
		{
			base.DrawHandles( gr );

			if( m_bSelected && !NonPrintable )
			{
				// Converting a Size to a Point makes X the corner width and Y the corner height.
				Point[] ptCorner = new[] { new Point( RoundedCornerSize ) };

				Rectangle rect = new Rectangle( 0, 0, 10, 10 );
				rect.Location = new Point( m_rectBoundingRect.Right - 10 - ptCorner[ 0 ].X, m_rectBoundingRect.Top + ptCorner[ 0 ].Y );

				gr.FillRectangle( ( m_bFocused ) ? Brushes.White : Brushes.Silver, rect );

				// DrawRectangle outlines one pixel wider and taller than the rectangle it is
				// given, so shrinking by one keeps the border on the filled square.
				--rect.Width;
				--rect.Height;

				gr.DrawRectangle( ( m_bFocused ) ? Pens.Black : Pens.DarkGray, rect );
			}
		}

		#endregion

		#region Input handler

		/// <summary>
		/// Non-printable objects report no hit at all, not even on the base handles. The corner
		/// square is tested before the base handles, so it wins where they overlap. Recording
		/// HitPos.Other tells ProcessResize that a drag on the corner handle is in progress.
		/// </summary>
		internal override HitPos HitTest( Point point )
		{
			if( NonPrintable )
				return HitPos.None;

			Point[] ptCorner = new[] { new Point( RoundedCornerSize ) };

			Rectangle rect = new Rectangle( m_rectBoundingRect.Right - 10 - ptCorner[ 0 ].X, m_rectBoundingRect.Top + ptCorner[ 0 ].Y, 10, 10 );

			if( rect.Contains( point ) )
			{
				m_hpResizeHandle = HitPos.Other;
				return HitPos.Other;
			}

			return base.HitTest( point );
		}

		internal override bool SetCursor( Point pt )
		{
			// Calls HitTest, which also sets m_hpResizeHandle as a side effect when the pointer is
			// over the corner handle.
			if( HitTest( pt ) == HitPos.Other )
			{
				m_csContainer.Cursor = Cursors.SizeNESW;
				return true;
			}

			return base.SetCursor( pt );
		}

		internal override ResizeResult ProcessResize( Point ptCurMouse, Keys ModifierKeys, bool bBeginDrag )
		{
			// Nothing changes unless a resize drag is already under way.
			if( !m_bResizing )
				return ResizeResult.None;

			if( m_hpResizeHandle == HitPos.Other )
			{
				Point[] pt = new[] { ptCurMouse };

				// Width is the distance from the right edge to the mouse, and height is the
				// distance of the mouse below the top. Each is clamped to at least 1 and at most
				// half the object's size. For example, with left 100, top 50, width 80 and height
				// 60 (right 180), and the mouse at (150, 90): width = min(max(30,1),40) = 30 and
				// height = min(max(40,1),30) = 30.
				Size sz = new Size( Math.Min(Math.Max(Coordinates.Right - pt[ 0 ].X, 1), Coordinates.Width/2),
									Math.Min(Math.Max(pt[ 0 ].Y - Coordinates.Top, 1), Coordinates.Height/2) );

				RoundedCornerSize = sz;

				return ResizeResult.NormalResize;
			}


			// After an ordinary resize the corner size is clamped to half the new size, so a
			// shrunken object never keeps oversized corners. For example, a 30x30 corner on an
			// object resized to 40x40 becomes 20x20.
			ResizeResult r = base.ProcessResize( ptCurMouse, ModifierKeys, bBeginDrag );
			if (r == ResizeResult.NormalResize)
			{
			    Size p = new Size(Math.Min(RoundedCornerSize.Width, Coordinates.Width/2), Math.Min(RoundedCornerSize.Height, Coordinates.Height/2));
				RoundedCornerSize =p;
			}

			return r;
		}

		#endregion

		/// <summary>
		/// When selected, also repaints the corner handle's area, computed exactly as in
		/// DrawHandles, so the handle's old and new positions both get redrawn.
		/// </summary>
		internal override void Invalidate( Rectangle rect1 )
		{
			base.Invalidate( rect1 );

			if( m_bSelected )
			{
				Point[] p = new[] { new Point( RoundedCornerSize ) };
				Rectangle rect = new Rectangle( 0, 0, 10, 10 );
				rect.Location = new Point( m_rectBoundingRect.Right - 10 - p[ 0 ].X, m_rectBoundingRect.Top + p[ 0 ].Y );
				m_csContainer.Invalidate( rect );
			}
		}

		protected override ITemplateObject CreateTemplateObject()
		{
			return new TemplateObjectImage();
		}

        /// <summary>
        /// Copies the event delegates so the clone notifies the same subscribers. Delegates are
        /// immutable, so later += or -= on either object does not affect the other.
        /// </summary>
        internal override object Clone()
        {
            var clone = (AsDesignObjectImageField)base.Clone();

            //Clone Events.
            clone.FieldNameChanged = FieldNameChanged;
            clone.FieldTypeChanged = FieldTypeChanged;

            return clone;
        }

        internal override IUndoRedoAction CreatePropertyModificationUndoAction(AsCardSideControl cardSide)
        {
            // The snapshot is taken through Clone, so it carries the current property values and
            // event subscribers.
            return new ImageFieldPropertiesAction(cardSide, (AsDesignObjectImageField)Clone());
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK and its values have been applied; every
        /// other path returns false. A biometric field without an internal data field never shows
        /// its dialog. addingObject and objectSpecifics do not affect the result.
        /// </summary>
        internal override bool ShowProperties(bool addingObject, IPropertiesInfo objectSpecifics, bool laserFunctionalitiesVisible = false)
        {
             if (FieldType == DataFieldType.Biometric)
             {
                BiometricsControl bc = new BiometricsControl(m_csContainer.DataSourceManager);

                using (PropertiesDialog wrapper = new PropertiesDialog(bc))
                {
                    if (Field.InternalDataField != null)
                    {
                        ITemplateField oldField = Field.InternalDataField;

                        // Data source settings are editable only when the container is neither
                        // child- nor master-bound, the field is not a clone for the active table,
                        // and the field does not already exist in the card database.
                        bool allowChangeDataSourceProps = !TemplateDataContainer.ChildBind && !TemplateDataContainer.MasterBind &&
                            !oldField.IsClonedField(m_csContainer.DataSourceManager.DesignControl.ActiveTableName) && !DataFieldProperties.DoesFieldExistInCardDatabase(m_csContainer.DataSourceManager.CardDatabase, oldField);

                        bc.DataSourceProps = new DataSourceProperties(oldField.DataSource.DataSourceName, oldField.TableName, oldField.DBName, FieldImage.SupportedDBTypes, allowChangeDataSourceProps);
                        bc.UsesCloneDataSource = oldField.IsClonedField(m_csContainer.DataSourceManager.DesignControl.ActiveTableName);

                        // The dialog's NonPrintable flag corresponds to HideOnSelect visibility,
                        // and it is mapped back the same way on OK.
                        bc.NonPrintable = TemplateObjectVisual.Visibility == FieldVisibility.HideOnSelect;
                        bc.Mandatory = m_TemplateField.Mandatory;
                        bc.IsReadOnly = m_TemplateField.IsReadOnly;
                        bc.FieldName = FieldName;

                        // The old name is captured before FieldName is overwritten, so
                        // UpdateInternalFieldName can still find the data field under its old
                        // name.
                        string prevFieldName = FieldName;

                        if (wrapper.ShowDialog() == DialogResult.OK)
                        {
                            FieldName = bc.FieldName;

                            //Update the internal field name.
                            UpdateInternalFieldName(prevFieldName, FieldName);

                            AssignDataSourceProperties(bc.DataSourceProps);

                            TemplateObjectVisual.Visibility = bc.NonPrintable ? FieldVisibility.HideOnSelect : FieldVisibility.Normal;
                            m_TemplateField.Mandatory = bc.Mandatory;
                            m_TemplateField.IsReadOnly = bc.IsReadOnly;

                            return true;
                        }
                    }
                }
            }
            else
            {
                ImagePropertiesControl ip = new ImagePropertiesControl(m_csContainer.DataSourceManager);

                // Laser-related controls stay visible only when the caller asks for them.
                if (!laserFunctionalitiesVisible)
                {
                    ip.HideLaserFunctionalities();
                }

                using (PropertiesDialog wrapper = new PropertiesDialog(ip))
                {
                    // Only these three types set a caption; any other type keeps the dialog's
                    // default title.
                    switch (FieldType)
                    {
                        case DataFieldType.Image:       wrapper.Text = Resources.PropertyCaptionImage;      break;
                        case DataFieldType.Photo:       wrapper.Text = Resources.PropertyCaptionPhoto;      break;
                        case DataFieldType.Signature:   wrapper.Text = Resources.PropertyCaptionSignature;  break;
                    }

                    // Static images edit the stored picture. Other types instead show their data
                    // source, where folder providers are described by folder path, image and key
                    // field names and format instead of data source, table and column.
                    if (FieldType == DataFieldType.Image)
                    {
                        ip.Image = OriginalImage;
                    }
                    else if (Field.InternalDataField != null)
                    {
                        ITemplateField oldField = Field.InternalDataField;

                        bool allowChangeDataSourceProps = !TemplateDataContainer.ChildBind && !TemplateDataContainer.MasterBind &&
                            !oldField.IsClonedField(m_csContainer.DataSourceManager.DesignControl.ActiveTableName) && !DataFieldProperties.DoesFieldExistInCardDatabase(m_csContainer.DataSourceManager.CardDatabase, oldField);
                        if (oldField.DataSource.ProviderType == ProviderTypeEnum.Folder)
                        {
                            ip.DataSourceProps = new DataSourceProperties(oldField.DataSource.FolderPath, oldField.DataSource.FolderImageFieldName, oldField.DataSource.FolderKeyFieldName, oldField.DataSource.FolderImageFormat, allowChangeDataSourceProps);
                        }
                        else
                        {
                            ip.DataSourceProps = new DataSourceProperties(oldField.DataSource.DataSourceName, oldField.TableName, oldField.DBName, FieldImage.SupportedDBTypes, allowChangeDataSourceProps);
                        }

                        ip.UsesCloneDataSource = oldField.IsClonedField(m_csContainer.DataSourceManager.DesignControl.ActiveTableName);
                    }

                    ip.ViewGraphicsUnit = m_csContainer.GridSpaceUnits;
                    ip.Position = Coordinates;
                    ip.Panel = Panel;
                    ip.FrameColor = FrameColor;
                    ip.FrameWidth = FrameWidth;
                    ip.FillColor = FillColor;
                    ip.RoundedCornerSize = RoundedCornerSize;

                    ip.MaintainAspect = MaintainAspectRatio;
                    ip.InvertImage = InvertImage;
                    ip.Transparency = Transparency;
                    ip.Rotation = Rotation;

                    ip.ImageFormat = ImageFormat;
                    ip.ChromaKey = ChromaKey;
        
                    ip.ConditionExpression = TemplateObjectVisual.Condition as TemplateBooleanExpression;
                    ip.FieldVisibility = Visibility;
                    ip.Mandatory = m_TemplateField.Mandatory;
                    ip.IsReadOnly = m_TemplateField.IsReadOnly;
                    ip.HorizontalAlignment = m_TemplateField.HorizontalAlignment;
                    ip.VerticalAlignment = m_TemplateField.VerticalAlignment;
					ip.PenId = PenId;

                    ip.FieldName = FieldName;
                    ip.FieldType = FieldType;

                    string prevFieldName = FieldName;

                    if (wrapper.ShowDialog() == DialogResult.OK)
                    {
                        // FieldType is applied first, so the branch below follows the type chosen
                        // in the dialog, not the previous one. Changing to Image therefore skips
                        // the rename and the data source update.
                        FieldType = ip.FieldType;
                        FieldName = ip.FieldName;

                        if (FieldType == DataFieldType.Image)
                        {
                            OriginalImage = ip.Image;
                        }
                        else
                        {
                            //Update the internal field name.
                            UpdateInternalFieldName(prevFieldName, FieldName);

                            AssignDataSourceProperties(ip.DataSourceProps);
                        }

                        // Coordinates are set before Rotation further down. Any bounds change made
                        // by RotateBounds therefore acts on the position taken from the dialog.
                        Coordinates = ip.Position;
                        AssignToPanel(m_csContainer, ip.Panel);
                        FrameColor = ip.FrameColor;
                        FrameWidth = ip.FrameWidth;
                        FillColor = ip.FillColor;
                        RoundedCornerSize = ip.RoundedCornerSize;
                        TemplateObjectVisual.Condition = ip.ConditionExpression;
                        Visibility = ip.FieldVisibility;
                        m_TemplateField.Mandatory = ip.Mandatory;
                        m_TemplateField.IsReadOnly = ip.IsReadOnly;
                        m_TemplateField.HorizontalAlignment = ip.HorizontalAlignment;
                        m_TemplateField.VerticalAlignment = ip.VerticalAlignment;
                        // Every confirmed edit stamps the template object with this version
                        // constant.
                        TemplateObjectVisual.Version = TemplateObjectVisualBase.LASER_CLI_MLI_AUTO_ADJUST_VERSION_NUMBER;

                        ImageFormat = ip.ImageFormat;
                        ChromaKey = ip.ChromaKey;
                        Rotation = ip.Rotation;
                        // Transparency and ChromaKey are stored as whole percents, so values
                        // coming back from the dialog are rounded to two decimals.
                        Transparency = ip.Transparency;
                        MaintainAspectRatio = ip.MaintainAspect;
                        InvertImage = ip.InvertImage;
						PenId = ip.PenId;
        
                        // Repaints the object so the applied settings become visible at once.
                        Invalidate();

                        return true;
                    }
                }
            }

            return false;
        }

        #region Private Methods

        /// <summary>
        /// Re-raises the template field's event with this object as sender; when there are no
        /// subscribers, nothing is raised.
        /// </summary>
        private void m_TemplateField_FieldNameChanged(object sender,
            ObjectChangedEventArgs<string> e)
        {
            if (FieldNameChanged != null)
            {
                FieldNameChanged(this, e);
            }
        }

        private void m_TemplateField_FieldTypeChanged(object sender,
            ObjectChangedEventArgs<DataFieldType> e)
        {
            if (FieldTypeChanged != null)
            {
                FieldTypeChanged(this, e);
            }
        }

        #endregion
    }
}
