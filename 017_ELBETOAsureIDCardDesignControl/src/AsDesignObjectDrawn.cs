/*
 * Implements the on-canvas behaviour shared by drawn card-design objects: painting, selection,
 * focus, hit-testing, resizing and the checks run before deletion. Visual properties are read from
 * and written to the wrapped ITemplateObjectVisual, and each change invalidates the object's
 * screen area on the containing AsCardSideControl. Mouse handling is split across calls.
 * HandleMouseDown either selects at once or defers the click, and HandleMouseUp later settles it
 * through ResolvePendingClick. Resizing runs as HandleStartResize, then repeated ProcessResize
 * calls, then EndResize from HandleMouseUp. RecalcBounds keeps the eight handle rectangles and the
 * cached bounding rectangle in step with Coordinates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using DevExpress.XtraEditors;

using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.CardDesign.Control.Properties;

namespace ELBETO.AsureID.CardDesign.Control
{
	public abstract class AsDesignObjectDrawn : AsDesignObject
	{
		#region Constants

		/// <summary>
		/// Handle edge length in Asure units; twice this value is also the smallest width or height
		/// that ProcessResize allows, and EnsureVisible shrinks the target area by it.
		/// </summary>
		protected const int HANDLE_SIZE_IN_ASURE = 10;

		protected const int FRAME_PEN_WIDTH_IN_PIXELS = 1;

		protected const int HANDLE_PEN_WIDTH_IN_PIXELS = 1;

		#endregion Constants

		#region DataMembers

		/// <summary>
		/// Set only through Selected so that SelectionChanged is raised; DrawFrame, DrawHandles and
		/// HitTest read it.
		/// </summary>
		protected bool m_bSelected;
		/// <summary>
		/// Set by HandleMouseDown when the selection outcome must wait for mouse up (Control held,
		/// or the object already selected), and cleared by ResolvePendingClick.
		/// </summary>
		private bool m_bPendingClick;
		/// <summary>
		/// True from HandleStartResize until EndResize; while it is false, ProcessResize does
		/// nothing and HandleMouseUp treats the release as a click.
		/// </summary>
		protected bool m_bResizing;
		/// <summary>
		/// Becomes true only once ProcessResize is called with bBeginDrag, so the first calls after
		/// a handle press report ResizeStarted without moving anything.
		/// </summary>
		protected bool m_bDrawingResize;
		protected HitPos m_hpResizeHandle;
		protected AsCardSideControl	m_csContainer;
		protected bool m_bFocused;
      
        /// <summary>
        /// Width divided by height, captured in HandleStartResize and used when Shift locks the
        /// aspect during ProcessResize.
        /// </summary>
        protected double m_fAspect = 1.0;
		
		/// <summary>
		/// Eight handle rectangles whose index order must match the HitPos values BottomRight (0)
		/// through Right (7), because HitTest casts the matching index straight to HitPos;
		/// positions are filled in by RecalcBounds.
		/// </summary>
		protected Rectangle[] arctHandles = { new Rectangle(0, 0, HANDLE_SIZE_IN_ASURE, HANDLE_SIZE_IN_ASURE),
												new Rectangle(0, 0, HANDLE_SIZE_IN_ASURE, HANDLE_SIZE_IN_ASURE),
												new Rectangle(0, 0, HANDLE_SIZE_IN_ASURE, HANDLE_SIZE_IN_ASURE),
												new Rectangle(0, 0, HANDLE_SIZE_IN_ASURE, HANDLE_SIZE_IN_ASURE),
												new Rectangle(0, 0, HANDLE_SIZE_IN_ASURE, HANDLE_SIZE_IN_ASURE),
												new Rectangle(0, 0, HANDLE_SIZE_IN_ASURE, HANDLE_SIZE_IN_ASURE),
												new Rectangle(0, 0, HANDLE_SIZE_IN_ASURE, HANDLE_SIZE_IN_ASURE),
												new Rectangle(0, 0, HANDLE_SIZE_IN_ASURE, HANDLE_SIZE_IN_ASURE) };

        ITemplateObjectVisual m_VisualTemplateObject = null;
		/// <summary>
		/// Modifier keys captured at mouse down, so ResolvePendingClick can judge the Control state
		/// of the original press rather than the state at release.
		/// </summary>
		Keys m_keysClick;
		#endregion DataMembers

		#region Events

		/// <summary>
		/// Notifies when SelectionChanged.
		/// </summary>
		[Description("Notifies when SelectionChanged")]
		public event System.EventHandler SelectionChanged;
		/// <summary>
		/// Notifies when the display visibility of the object changes.
		/// </summary>
		public event System.EventHandler VisibilityChanged;

		#endregion Events

		#region Properties
        public virtual Side Side
        {
            get
            {
                return m_csContainer.Side;
            }
        }
		/// <summary>
		/// Clients set this to specify selected state in flash design control
		/// </summary>
		[Browsable(false)]
		public bool Selected
		{
			get 
			{ 
				return m_bSelected; 
			}
			set 
			{ 
				// Raises SelectionChanged only on a real change, so setting the same value again
				// neither repaints nor notifies.
				if (value != m_bSelected)
				{
					Invalidate();
					m_bSelected = value;

					if (SelectionChanged != null)
						SelectionChanged(this, new EventArgs());
				}				
			}
		}
		/// <summary>
		/// Clients set this to specify focus state in flash design control
		/// </summary>
		[Browsable(false)]
		public bool Focus
		{
			get { return m_bFocused; }
			set 
			{ 
				if (value != m_bFocused) 
				{
					Invalidate();
					m_bFocused = value;
				}
			}
		}
		/// <summary>
		/// container of this design object
		/// </summary>
		public AsCardSideControl Container
		{
			get 
			{ 
				return m_csContainer; 
			}
			set
			{
				// Invalidation is skipped when the container is cleared, because Invalidate needs
				// a container to draw on.
				if ( value != m_csContainer )
				{
					m_csContainer = value;
					if ( m_csContainer != null )
						Invalidate();
				}
			}

		}


		/// <summary>
		/// FillColor of the design object
		/// </summary>
		public virtual Color? FillColor
		{
			// Null means "no fill", either because there is no visual template object or because
			// it reports HasFill false; the setter stores null as Color.Transparent.
			get
			{
				if( m_VisualTemplateObject == null )
				{
					return null;
				}
				else
				{
					if( !m_VisualTemplateObject.HasFill )
					{
						return null;
					}
					else
					{
						return m_VisualTemplateObject.FillColor;
					}
				}
			}
			set
			{
				if(value != FillColor && m_VisualTemplateObject != null)
				{
					m_VisualTemplateObject.FillColor = (value == null) ? Color.Transparent : (Color)value;
					this.Invalidate();
				}				
			}
		}



		/// <summary>
		/// FrameColor of the design object
		/// </summary>
		public virtual Color? FrameColor
		{
			get
			{
				if (!m_VisualTemplateObject.HasFrame)
					return null;

				return m_VisualTemplateObject.FrameColour;
			}
			set
			{
				if(value != FrameColor)
				{
					m_VisualTemplateObject.FrameColour = (value == null) ? Color.Transparent : (Color)value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// FrameWidth of the design object
		/// </summary>
		public uint FrameWidth
		{
			get
			{
				return m_VisualTemplateObject.FrameWidth;
			}
			set
			{
				if (m_VisualTemplateObject.FrameWidth != value)
				{
					m_VisualTemplateObject.FrameWidth = value;
					Invalidate();
				}				
			}
		}
		/// <summary>
		/// Gets and Sets TemplateBooleanExpression
		/// </summary>
		public TemplateBooleanExpression DisplayCondition
		{
			get
			{
				return m_VisualTemplateObject.Condition as TemplateBooleanExpression;
			}
			set
			{
				m_VisualTemplateObject.Condition = value;
			}
		}
		/// <summary>
		/// Gets and Sets the FieldVisibility
		/// </summary>
		public FieldVisibility Visibility
		{
			get 
			{
				return m_VisualTemplateObject.Visibility;
			}
			set 
			{ 
				m_VisualTemplateObject.Visibility = value; 
			}
		}
		/// <summary>
		/// Gets and Sets PanelType
		/// </summary>
		public PanelType Panel
		{
			get 
			{ 
				return m_VisualTemplateObject.Panel; 
			}
			set 
			{ 
				m_VisualTemplateObject.Panel = value; 
			}
		}
		/// <summary>
		/// AssignToPanel method to reassign a dsign onject on a different panel.
		/// </summary>
		/// <param name="cardSide"> AsCardSideControl </param>
		/// <param name="newPanel"> PanelType indicatign the new Panel</param>
		public void AssignToPanel(AsCardSideControl cardSide, PanelType newPanel)
		{
			// The object is moved only when the panel really changes. If it is selected and the
			// target panel is hidden, it is deselected first, so no invisible object stays
			// selected.
			if (Panel != newPanel)
			{
				if (Selected && !cardSide.PanelManager[newPanel].Visible)
					cardSide.Deselect(this);

				// Removes the object from the current panel's list before adding it to the new
				// one, using this object's own container rather than the cardSide argument.
				m_csContainer.PanelManager[this.Panel].Remove(this);
				m_csContainer.PanelManager[newPanel].Add(this);	
			}
		}
		/// <summary>
		/// Gets ITemplateObjectVisual
		/// </summary>
		public ITemplateObjectVisual TemplateObjectVisual
		{
			get 
			{ 
				return m_VisualTemplateObject; 
			}
		}
        /// <summary>
        /// Gets NonPrintable indicator.
        /// </summary>
        public bool NonPrintable
        {
            get { return this.TemplateObjectVisual.NonPrintable; }
        }


		/// <summary>
		/// Gets DefaultSize
		/// </summary>
        [Browsable(false)]
		public virtual Size DefaultSize
		{
			get
			{
				return this.TemplateObjectVisual.DefaultSize;
			}
		}
		#endregion Properties


		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public AsDesignObjectDrawn(AsCardSideControl cs, ITemplateObject templateObject) : base (templateObject)
		{
            // Only visual template objects get the typed reference. A display condition is handed
            // the card side's data-field manager so it can resolve field names.
            if (m_TemplateObject is ITemplateObjectVisual)
            {
				m_VisualTemplateObject = m_TemplateObject as ITemplateObjectVisual;
				if( m_VisualTemplateObject.Condition != null )
				{
					m_VisualTemplateObject.Condition.DataFieldManager = cs.DataSourceManager.DataFieldManager;
				}
            }
			m_csContainer = cs;
			// Handle and bounding rectangles are computed before any PropertiesChanged callback
			// can arrive.
			RecalcBounds();

			m_TemplateObject.PropertiesChanged += new PropertiesChangedEventHandler(templateObject_PropertiesChanged);
			m_VisualTemplateObject.VisibilityChanged += new EventHandler(m_VisualTemplateObject_VisibilityChanged);
		}

		void m_VisualTemplateObject_VisibilityChanged(object sender, EventArgs e)
		{
			if (VisibilityChanged != null)
				VisibilityChanged(this, e);
		}

		/// <summary>
		/// Invalidating before RecalcDisplay covers the old bounds, because m_rectBoundingRect
		/// still holds the previous rectangle. RecalcDisplay(true) then recalculates and
		/// invalidates the new area.
		/// </summary>
		void templateObject_PropertiesChanged(ITemplateObject sender, PropertiesChangedEventArgs e)
		{
			if (e.BoundsChanged)
				Invalidate();

			RecalcDisplay(true);
		}
		#endregion Constructors

		#region Public Methods

		internal override object Clone()
		{
			// Builds the copy through reflection, so every concrete subclass needs a public
			// constructor taking exactly (AsCardSideControl, ITemplateObject). The template object
			// is cloned as well, so the copy does not share it.
			AsDesignObjectDrawn clone = (AsDesignObjectDrawn)(GetType().GetConstructor(new Type[] { typeof(AsCardSideControl), typeof(ITemplateObject) })).Invoke(new object[] { this.m_csContainer, ((ICloneable)this.TemplateObject).Clone() });
			clone.RecalcDisplay(false);
			clone.Guid = this.Guid;
			//Copy the VisibilityChanged event, as it is where the condition editor updates itself
			//if the card is open in the interface (which it always is while editing the condition)
			clone.VisibilityChanged = this.VisibilityChanged;
			return clone;
		}

		/// <summary>
		/// With Control held, or if the object is already selected, the choice is deferred to mouse
		/// up, so a drag of a multi-selection keeps it intact. Otherwise a printable object is
		/// selected now and all others are deselected.
		/// </summary>
		internal void HandleMouseDown(Keys ModifierKeys)
		{
			m_keysClick = ModifierKeys;

			if(( ModifierKeys & Keys.Control) != 0 || Selected)
			{
				m_bPendingClick = true;
			}
			else
			{
				if (!NonPrintable)
				{
					Selected = true;
					//If the user is not holding control down, then deselect all but this selected object
					if ((ModifierKeys & Keys.Control) == 0 && m_csContainer != null)
						m_csContainer.DeselectAll(this);
				}
			}
		}

		/// <summary>
		/// The aspect ratio is captured here, before any resize step changes Coordinates; a zero
		/// height would make it infinite or NaN.
		/// </summary>
		public void HandleStartResize(HitPos handle)
		{
			m_bResizing = true;
			m_bDrawingResize = false;
			m_hpResizeHandle = handle;
			m_fAspect = (double)(this.Coordinates.Width) / (double)(this.Coordinates.Height);    
		}

		#endregion

		#region Protected Methods

		#region Rest of Public
		//Recalculate this object's bounds
        private void RecalcBounds()
        {
            // Each handle is centred on a corner or edge midpoint. For X=100, Y=50, Width=200,
            // Height=80, handle 5 (Top) gets X = 300 - 100 - 5 = 195 and Y = 45, so it spans
            // 195..205 around the point (200, 50).
            arctHandles[5].X = (int)(Coordinates.Right - Coordinates.Width / 2.0F - HANDLE_SIZE_IN_ASURE / 2.0F);
            arctHandles[5].Y = Coordinates.Y - HANDLE_SIZE_IN_ASURE / 2;
            arctHandles[4].X = Coordinates.X - HANDLE_SIZE_IN_ASURE / 2;
            arctHandles[4].Y = Coordinates.Y - HANDLE_SIZE_IN_ASURE / 2;
            arctHandles[6].X = Coordinates.Right - HANDLE_SIZE_IN_ASURE / 2;
            arctHandles[6].Y = Coordinates.Y - HANDLE_SIZE_IN_ASURE / 2;
            arctHandles[7].X = Coordinates.Right - HANDLE_SIZE_IN_ASURE / 2;
            arctHandles[7].Y = (int)(Coordinates.Bottom - Coordinates.Height / 2.0F - HANDLE_SIZE_IN_ASURE / 2.0F);
            arctHandles[0].X = Coordinates.Right - HANDLE_SIZE_IN_ASURE / 2;
            arctHandles[0].Y = Coordinates.Bottom - HANDLE_SIZE_IN_ASURE / 2;
            arctHandles[1].X = (int)(Coordinates.Right - Coordinates.Width / 2.0F - HANDLE_SIZE_IN_ASURE / 2.0F);
            arctHandles[1].Y = Coordinates.Bottom - HANDLE_SIZE_IN_ASURE / 2;
            arctHandles[2].X = Coordinates.Left - HANDLE_SIZE_IN_ASURE / 2;
            arctHandles[2].Y = Coordinates.Bottom - HANDLE_SIZE_IN_ASURE / 2;
            arctHandles[3].X = Coordinates.X - HANDLE_SIZE_IN_ASURE / 2;
            arctHandles[3].Y = (int)(Coordinates.Bottom - Coordinates.Height / 2.0F - HANDLE_SIZE_IN_ASURE / 2.0F);
                    
			// The cached bounding rectangle is what Invalidate, DrawFrame, DrawsInRect and HitTest
			// use, so it only follows Coordinates when this method runs.
			m_rectBoundingRect = this.Coordinates;
		}

		/// <summary>
		/// An undo snapshot of the current state is pushed before the visibility changes, so
		/// undoing restores the old visibility.
		/// </summary>
		private void UserChangeVisibility(DataSourceManager dataSourceManager, FieldVisibility visibility)
		{
			dataSourceManager.DesignControl.ActionHandler.Push(CreatePropertyModificationUndoAction(this.m_csContainer));
			this.Visibility = visibility;
			this.m_csContainer.Invalidate();
		}

		/// <summary>
		/// Returns true only when a Control-click changed the selection state. A plain deferred
		/// click that is not part of a move keeps this object and deselects the rest, but returns
		/// false.
		/// </summary>
		internal bool ResolvePendingClick( bool bMoving )
		{
			bool bSelectionChanged = false;
			if( m_bPendingClick )
			{
				m_bPendingClick = false;
				// During a move, a Control-click always leaves the object selected; without
				// movement it toggles.
				if( ( m_keysClick & Keys.Control ) != 0 )
				{
					if ( bMoving )
					{
						Selected = true;
					}
					else
					{
						Selected = !Selected;
					}
					bSelectionChanged = true;
				}
				else
				{
					if( !bMoving && m_csContainer != null )
					{					
						m_csContainer.DeselectAll(this);
					}
				}

				// The frame is drawn straight onto a new Graphics instead of waiting for a
				// repaint; it uses the scrolled Asure bounds for the unit mapping.
				if( Selected && !bMoving )
				{
					using (Graphics g = m_csContainer.CreateGraphics())
					{
						GraphicsState old = g.Save();

						g.TranslateTransform(Container.CardOrigin.X, Container.CardOrigin.Y);

						Globals.SetToAsureUnits(g, m_csContainer.ZoomFactor, m_csContainer.ScrolledAsureBounds);
						DrawFrame(g);

						g.Restore(old);
					}
				}
			}

			return bSelectionChanged;
		}

		/// <summary>
		/// Ends or continues a resize if one is active. Otherwise it settles any deferred click as
		/// a non-moving one and reports whether the object ended up selected or deselected.
		/// </summary>
		internal virtual MouseUpAction HandleMouseUp()
		{
			if( m_bResizing )
			{
				// The base EndResize always returns true; overrides can return false to keep the
				// resize going after the mouse is released.
				if(EndResize())
				{
                    return MouseUpAction.EndResize;
				}
				else
				{
                    return MouseUpAction.ContinueResize;
				}
			}

			//NOTE:IF THE USER IS DRAGGING (or otherwise moving an object), WE MUST CALL THIS IN THE "MOVING" POSITION!		
			//NOTE: Invalidation will occur on move over drag!

			if( ResolvePendingClick( false ) )
			{
                // Reached only when a Control-click toggled the selection, so the current state
                // tells which way it went.
                if (!Selected)
                {
                    return MouseUpAction.ObjectDeselected;
                }
                else
                {
                    return MouseUpAction.ObjectSelected;
                }
			}
            return MouseUpAction.None;
		}

		/// <summary>
		/// Converts the bounding rectangle to pixels, grown by the handle size scaled by zoom plus
		/// two frame pen widths, and shifted left and up by half that growth. The handles and
		/// frame, which stick out past the bounds, are therefore repainted as well.
		/// </summary>
		internal void Invalidate()
		{
			using (Graphics g = Container.CreateGraphics())
			{
				GraphicsState old = g.Save();

				g.TranslateTransform(Container.CardOrigin.X, Container.CardOrigin.Y);

				Globals.SetToAsureUnits(g, m_csContainer.ZoomFactor, m_csContainer.AsureBounds);

				Size szPixel = Globals.Pixel2Asure(g, new Size(FRAME_PEN_WIDTH_IN_PIXELS, FRAME_PEN_WIDTH_IN_PIXELS));
				// The handle size is multiplied by the zoom factor while the pen width is already
				// in Asure units, and their sum is truncated to int before being converted to
				// pixels.
				float fExtraSize = (float)HANDLE_SIZE_IN_ASURE * m_csContainer.ZoomFactor + szPixel.Width * 2;
				Rectangle rect = new Rectangle(Globals.Asure2Pixel(g, m_rectBoundingRect.Location), Globals.Asure2Pixel(g,
					new Size(m_rectBoundingRect.Width + (int)fExtraSize, m_rectBoundingRect.Height + (int)fExtraSize)));
				szPixel = Globals.Asure2Pixel(g, new Size((int)fExtraSize, (int)fExtraSize));

				rect.X -= (int)(szPixel.Width / 2.0F);
				rect.Y -= (int)(szPixel.Width / 2.0F);

				Invalidate(rect);

				g.Restore(old);                
			}
		}

		/// <summary>
		/// Skips both content and frame when the bounding rectangle does not intersect the clip
		/// bounds; content is drawn first so the frame lies on top.
		/// </summary>
		internal void PaintMe(CardSideRenderInfo renderInfo)
		{
			if (DrawsInRect(renderInfo.GraphicsContext.ClipBounds))
			{
				DrawContent(renderInfo);
				DrawFrame(renderInfo.GraphicsContext);
			}
		}

		protected virtual void DrawContent(CardSideRenderInfo renderInfo)
		{
			m_VisualTemplateObject.DrawContent(renderInfo);
		}

		/// <summary>
		/// Draws only for selected, printable objects in Design or Display mode. The pen is one
		/// screen pixel wide, converted to Asure units, so the outline stays thin at any zoom.
		/// </summary>
		internal virtual void DrawFrame(Graphics gr)
		{
			if (m_bSelected && !NonPrintable)
			{
                if (m_csContainer.DisplayMode == CardMode.Design || m_csContainer.DisplayMode == CardMode.Display)
                {
				    float nPenWidth = m_csContainer.Pixel2Asure(new Size(FRAME_PEN_WIDTH_IN_PIXELS, FRAME_PEN_WIDTH_IN_PIXELS)).Width;
				    Rectangle rect = m_rectBoundingRect;
				    // DrawRectangle covers Width+1 by Height+1, so one is taken off each side to
				    // keep the outline inside the bounds.
				    rect.Width--;
				    rect.Height--;
				    using (Pen pen = new Pen(this.m_bFocused ? Color.Black : Color.DarkGray, nPenWidth))
				    {
					    using (Pen contrastingPen = new Pen(this.m_bFocused ? Color.Silver : Color.DarkGray, nPenWidth))
					    {
						    // A solid contrasting rectangle is drawn first and the dashed one (6
						    // on, 4 off) over it, so the gaps show the second colour; when
						    // unfocused both pens are dark grey.
						    pen.DashStyle = DashStyle.Custom;
						    pen.DashPattern = new float[]{ 6, 4 };

						    gr.DrawRectangle(contrastingPen, rect);
						    gr.DrawRectangle(pen, rect);
					    }
				    }

				    // Handles are drawn after the outline so they cover it at the corners and
				    // midpoints.
				    DrawHandles(gr);
                }
			}
		}

		public virtual bool HasFieldName(string name)
		{
			ITemplateDataContainer dataContainer = m_VisualTemplateObject as ITemplateDataContainer;

			if (dataContainer == null)
				return false;

			return dataContainer.ContainsField(name);
		}

		public virtual bool CheckIfObjectCanBeDeleted(DataSourceManager dataSourceManager)
		{
			return CheckIfObjectCanBeDeleted(dataSourceManager, m_VisualTemplateObject);
		}

		/// <summary>
		/// Runs the checks in a fixed order and stops at the first that blocks deletion. Objects
		/// that are not data containers can always be deleted. Where the user is offered "make
		/// non-printable" instead, the deletion is still refused; only the visibility changes, as
		/// an undoable action.
		/// </summary>
		protected bool CheckIfObjectCanBeDeleted(DataSourceManager dataSourceManager, ITemplateObjectVisual templateObject)
		{
			if (templateObject is ITemplateDataContainer)
			{
				ITemplateDataContainer dataContainer = templateObject as ITemplateDataContainer;
				// Master-bound objects are refused outright, with no alternative offered.
				if (dataContainer.MasterBind)
				{
					XtraMessageBox.Show(Resources.BoundObjectDeletionNotAllowed, Resources.WarningDialogCaption);                 
					return false;
				}

				ITemplateField field = dataContainer.Field.InternalDataField;

				if (field != null)
				{
					// Key fields can never be deleted. If the object is still printable, the user
					// may choose to make it non-printable instead.
					if (field.IsKeyField)
					{
                        if (this.Visibility != FieldVisibility.NonPrintable)
                        {
                            if (XtraMessageBox.Show(String.Format("{0}\n\n{1}", Resources.UnableToDeleteKeyFieldWarning, Resources.MakeFieldNonPrintable), Resources.WarningDialogCaption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            {
                                UserChangeVisibility(dataSourceManager, FieldVisibility.NonPrintable);
                            }
                        }
                        else
                        {
                            XtraMessageBox.Show(Resources.UnableToDeleteKeyFieldWarning, Resources.Information, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        }

						return false;
					}
					
					//If a data field is sent to Photo database, user cannot delete the data field until the link is removed

					if (IsDataFieldConnectedWithPhot(dataSourceManager, field))
					{
						// Refused when IsDataFieldConnectedWithPhot finds this field inside the
						// compound field named by a "#FOLDER#" image's folder key.
						XtraMessageBox.Show(String.Format("{0}\n\n", Resources.DataFieldLinkToPhoto), Resources.WarningDialogCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						return false;

					}
					//If it's field is in cardholder database only(i.e. : masterbodecardholder.firstname), deleting this binding will 
					//result in deletion of the cardholder database field - warning user about this
					if (field.DataSource.IsDataEntryDataSource && DataFieldProperties.DoesFieldExistInCardDatabase(dataSourceManager.CardDatabase, field))
					{

						// This is the only check that can let deletion go on: answering No cancels
						// it, while Yes falls through to the remaining checks.
						if (XtraMessageBox.Show(String.Format("{0}\n\n{1}", Resources.UserDeleteDataFieldExists, Resources.AreYouSure), Resources.WarningDialogCaption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) == DialogResult.No)
							return false;
					}
				}

				// A field used by any barcode blocks deletion. Names are compared with ordinal
				// string equality, and the message names the barcode's field.
				foreach (INamedObject namedDesignObject in dataSourceManager.DesignControl.NamedDesignObjectList)
				{
					if (namedDesignObject is AsDesignObjectBarcode)
					{
						foreach (string datafieldname in ((AsDesignObjectBarcode)namedDesignObject).DataFieldNames)
						{
							if (dataContainer.FieldName.Equals(datafieldname))
							{
                                string sMessage = String.Format(Resources.DeleteDataFieldContainedInBarcodeError, namedDesignObject.FieldName);

                                if (this.Visibility != FieldVisibility.NonPrintable)
                                {
                                    if (XtraMessageBox.Show(String.Format("{0}\n\n{1}", sMessage, Resources.MakeFieldNonPrintable), Resources.WarningDialogCaption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        UserChangeVisibility(dataSourceManager, FieldVisibility.NonPrintable);
                                    }
                                }
                                else
                                {
                                    XtraMessageBox.Show(String.Format("{0}\n\n{1}", sMessage, Resources.RemoveFieldFromBarcodeBeforeDeleting), Resources.WarningDialogCaption);
                                    return false;
                                }

                                return false;
							}
						}
					}
				}
				
				// Any technology object that maps one of its active application fields to this
				// field name blocks deletion, with no non-printable option.
				foreach (ITemplateTechnology techObject in dataSourceManager.DesignControl.TechnologyObjects)
				{
					foreach (TechnologyApplicationInfo applicationInfo in techObject.GetActiveApplicationInfoObjects())
					{
						foreach (TechnologyFieldInfo fieldInfo in techObject.GetApplicationFieldInfoObjects(applicationInfo.ID))
						{
							if (dataContainer.FieldName.Equals(techObject.GetDataFieldName(applicationInfo.ID, fieldInfo.ID)))
							{
								XtraMessageBox.Show(String.Format("{0}\n\n{1} - {2}", Resources.RemoveFieldFromIDirectorBeforeDeleting, applicationInfo.Name, fieldInfo.Name), Resources.WarningDialogCaption);
								return false;
							}
						}
					}
				}
				
				if (dataSourceManager.DesignControl.MagstripeDesignObject != null)
				{
					AsDesignObjectMagstripe magstripeDesignObject = dataSourceManager.DesignControl.MagstripeDesignObject;

					// The three track field lists are joined so one loop covers every magstripe
					// use of the field.
					List<string> magstripeDataFieldNameList = new List<string>(magstripeDesignObject.Track1DataFieldNames);
					magstripeDataFieldNameList.AddRange(magstripeDesignObject.Track2DataFieldNames);
					magstripeDataFieldNameList.AddRange(magstripeDesignObject.Track3DataFieldNames);

					foreach (string datafieldname in magstripeDataFieldNameList)
					{
						if (dataContainer.FieldName.Equals(datafieldname))
						{
							if (this.Visibility != FieldVisibility.NonPrintable)
							{
								if (XtraMessageBox.Show(String.Format("{0}\n\n{1}", Resources.DeleteDataFieldContainedInMagstripeError, Resources.MakeFieldNonPrintable), Resources.WarningDialogCaption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
								{
									UserChangeVisibility(dataSourceManager, FieldVisibility.NonPrintable);
								}
							}
							else
							{
								XtraMessageBox.Show(String.Format("{0}\n\n{1}", Resources.DeleteDataFieldContainedInMagstripeError, Resources.RemoveFieldFromMagstripeBeforeDeleting), Resources.WarningDialogCaption);
							}
							return false;
						}
					}
				}

				//Don't allow field deletion if field links to IDirector application
				if (dataSourceManager.DesignControl.TechList != null)
				{
					foreach (IDesignObjectTechnology techObject in dataSourceManager.DesignControl.TechList)
					{
						foreach (TechnologyApplicationInfo applicationInfo in techObject.GetActiveApplicationInfoObjects())
						{
							foreach (TechnologyFieldInfo fieldInfo in techObject.GetApplicationFieldInfoObjects(applicationInfo.ID))
							{
								string sValue;
								sValue = fieldInfo.LinkedDataFieldName;

								// Empty link names are skipped before comparing. A match offers
								// the non-printable choice when the object is still printable, and
								// always refuses deletion.
								if (!String.IsNullOrEmpty(sValue) && sValue.Equals(dataContainer.FieldName))
								{
									string sMessage = String.Format(Resources.DeleteDataFieldContainedInIDirApplicationError, applicationInfo.Name, fieldInfo.Name);

									if (this.Visibility != FieldVisibility.NonPrintable)
									{
										if (XtraMessageBox.Show(String.Format("{0}\n\n{1}", sMessage, Resources.MakeFieldNonPrintable), Resources.WarningDialogCaption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
										{
											UserChangeVisibility(dataSourceManager, FieldVisibility.NonPrintable);
										}
									}
									else
									{
										XtraMessageBox.Show(String.Format("{0}\n\n{1}", sMessage, Resources.RemoveFieldFromIDirAppBeforeDeleting), Resources.WarningDialogCaption);
									}
									return false;
								}
							}
						}
					}
				}
			}
			// Reached when no check objected, or when the object is not a data container at all.
			return true;
        }

		/// <summary>
		/// The template object recalculates its own display first, so RecalcBounds then reads the
		/// updated Coordinates.
		/// </summary>
		protected virtual void RecalcDisplay(bool invalidate)
		{
			m_VisualTemplateObject.RecalcDisplay(m_csContainer);
			RecalcBounds();

			if (invalidate)
			{
				Invalidate();
			}
		}

		/// <summary>
		/// This will make sure that the design object is within the specified rectangle
		/// </summary>
		/// <param name="rectArea"></param>
		/// <returns>true if area needed to be moved, false if the design object is originally within the specified rectangle</returns>
		internal virtual bool EnsureVisible( Rectangle rectArea )
		{
			// The area is shrunk by the handle size on every side first, so "visible" means the
			// object reaches at least that far inside the edges.
			rectArea.Inflate(-HANDLE_SIZE_IN_ASURE, -HANDLE_SIZE_IN_ASURE);
			
			if (Coordinates.IntersectsWith(rectArea))
			{
				return false;
			}

			// On each axis the object is moved just far enough to sit two units inside the shrunk
			// area. For example, with area Left 10 and object Right 5, X moves by 10 - 5 + 2 = 7,
			// so the right edge lands at 12.
			Point ptChange = new Point( 0, 0 );
			if( Coordinates.Right < rectArea.Left )
			{
				ptChange.X = rectArea.Left - Coordinates.Right + 2;
			}
			else if( Coordinates.Left > rectArea.Right )
			{
				ptChange.X = rectArea.Right - Coordinates.Left - 2;
			}

			if( Coordinates.Bottom < rectArea.Top )
			{
				ptChange.Y = rectArea.Top - Coordinates.Bottom + 2;
			}
			else if( Coordinates.Top > rectArea.Bottom )
			{
				ptChange.Y = rectArea.Bottom - Coordinates.Top - 2;
			}
			
			Rectangle rect = Coordinates;
			rect.Offset(ptChange);
			Coordinates = rect;
			return true;
		}

		/// <summary>
		/// Returns true when a cursor was set for a handle or the object body, so the caller knows
		/// the point was handled; None and Other leave the cursor unchanged.
		/// </summary>
		internal virtual bool SetCursor(Point pt)
		{
			switch( HitTest( pt ) )
			{
				case HitPos.Inside:
					m_csContainer.Cursor = Cursors.NoMove2D;
					return true;
				case HitPos.Left:
				case HitPos.Right:
					m_csContainer.Cursor = Cursors.SizeWE;
					return true;
				case HitPos.None:
					return false;
				case HitPos.Other:
					return false;
				case HitPos.Bottom:
				case HitPos.Top:
					m_csContainer.Cursor = Cursors.SizeNS;
					return true;
				case HitPos.BottomRight:
				case HitPos.TopLeft:
					m_csContainer.Cursor = Cursors.SizeNWSE;
					return true;
				case HitPos.BottomLeft:
				case HitPos.TopRight:
					m_csContainer.Cursor = Cursors.SizeNESW;
					return true;
			}

			return false;
		}

		/// <summary>
		/// Does nothing unless HandleStartResize has run. Until a call arrives with bBeginDrag, it
		/// only reports ResizeStarted. After that, each call moves the grabbed edges to the mouse,
		/// snapped to the grid unless Control is held, and writes the result to Coordinates.
		/// </summary>
		internal virtual ResizeResult ProcessResize(Point ptCurMouse, Keys ModifierKeys, bool bBeginDrag)
		{
			if( !m_bResizing )
				return ResizeResult.None;

			if( !m_bDrawingResize )
			{
				if( bBeginDrag )
				{
					m_bDrawingResize = true;
				}
				return ResizeResult.ResizeStarted;
			}

			Point[] arptSnap = new Point[] { ptCurMouse };

			if( ( ModifierKeys & Keys.Control ) == 0 )
			{
				m_csContainer.SnapPointsToGrid( arptSnap );
			}

			Rectangle rectLoc = this.Coordinates;
			switch( m_hpResizeHandle )
			{
				case HitPos.BottomRight:
					// Edges moving right or down are clamped to a minimum size of 2 ×
					// HANDLE_SIZE_IN_ASURE = 20. With top-left (100, 50) and the mouse at (130,
					// 60), height = max(10, 20) = 20 and width = max(30, 20) = 30.
					rectLoc.Height = Math.Max(arptSnap[0].Y - rectLoc.Top, HANDLE_SIZE_IN_ASURE * 2 );
					rectLoc.Width = Math.Max( arptSnap[0].X - rectLoc.Left, HANDLE_SIZE_IN_ASURE * 2 );
					break;
				case HitPos.Bottom:
					rectLoc.Height = Math.Max(arptSnap[0].Y - rectLoc.Top, HANDLE_SIZE_IN_ASURE * 2 );
					break;
				case HitPos.BottomLeft:
				{
					rectLoc.Height = Math.Max(arptSnap[0].Y - rectLoc.Top, HANDLE_SIZE_IN_ASURE * 2 );

					// Left-side drags cap the new left at the right edge minus 20, so the right
					// edge stays where it was. With Left 100, Width 200 and mouse X 350, nLeft =
					// min(280, 350) = 280 and the width becomes 20.
					int nLeft = Math.Min( rectLoc.Left + rectLoc.Width - HANDLE_SIZE_IN_ASURE * 2, arptSnap[0].X );

					rectLoc.Width -= nLeft - rectLoc.Left;
					rectLoc.Location = new Point( nLeft, rectLoc.Top );
					break;
				}
				case HitPos.Left:
				{
					int nLeft = Math.Min( rectLoc.Left + rectLoc.Width - HANDLE_SIZE_IN_ASURE * 2, arptSnap[0].X );
					rectLoc.Width -= nLeft - rectLoc.Left;
					rectLoc.Location = new Point( nLeft, rectLoc.Top );
					break;
				}
				case HitPos.TopLeft:
				{
					//Make sure the Bottom bound is always lower than the
					//original top bound.
					int nTop = Math.Min( rectLoc.Top + rectLoc.Height - HANDLE_SIZE_IN_ASURE * 2, arptSnap[0].Y );
					// Height shrinks by the distance the top moved down, and grows when it moved
					// up.
					rectLoc.Height -= nTop - rectLoc.Top;

					//Make sure the Right bound is always to the right of the
					//original left bound.
					int nLeft = Math.Min( rectLoc.Left + rectLoc.Width - HANDLE_SIZE_IN_ASURE * 2, arptSnap[0].X );
					rectLoc.Width -= nLeft - rectLoc.Left;

					rectLoc.Location = new Point( nLeft, nTop );
					break;
				
				}
				case HitPos.Top:
				{
					//Make sure the Bottom bound is always lower than the
					//original top bound.
					int nTop = Math.Min( rectLoc.Top + rectLoc.Height - HANDLE_SIZE_IN_ASURE * 2, arptSnap[0].Y );
					rectLoc.Height -= nTop - rectLoc.Top;

					rectLoc.Location = new Point( rectLoc.Left, nTop );
					break;
				}
				case HitPos.TopRight:
				{
					//Make sure the Bottom bound is always lower than the
					//original top bound.
					int nTop = Math.Min( rectLoc.Top + rectLoc.Height - HANDLE_SIZE_IN_ASURE * 2, arptSnap[0].Y );
					rectLoc.Height -= nTop - rectLoc.Top;

					rectLoc.Location = new Point( rectLoc.Left, nTop );
					rectLoc.Width = Math.Max( arptSnap[0].X - rectLoc.Left, HANDLE_SIZE_IN_ASURE * 2 );
					break;
				}
				case HitPos.Right:
				{
					rectLoc.Width = Math.Max(arptSnap[0].X - rectLoc.Left, HANDLE_SIZE_IN_ASURE * 2 );
					break;
				}
			}
			//Shift-Enlarge with locked aspect
            //Alt-Resize with locked aspect
			if( ( ModifierKeys & ( Keys.Shift | Keys.Alt ) ) != 0 )
			{
                // Shift keeps the aspect captured at the start of the resize, while Alt alone uses
                // 1.0, forcing a square.
                double fAspect;
                if ((ModifierKeys & Keys.Shift) != 0)
                {
                    fAspect = m_fAspect;
                }
                else
                {
                    fAspect = 1.0;
                }
                System.Drawing.Size szNew = new System.Drawing.Size(rectLoc.Width, rectLoc.Height);
				// Edge handles derive the other dimension from the one being dragged. Corner
				// handles compare height × captured aspect with width and derive the dimension
				// that fits. With aspect 2 and a 300×200 drag, 400 > 300, so height becomes 150;
				// with 300×100, width becomes 200.
				if(m_hpResizeHandle == HitPos.Top || m_hpResizeHandle == HitPos.Bottom)
				{
					// Here we have given priority to height instead of width
					szNew.Width = (int)Math.Round((double)rectLoc.Height * fAspect);
				}
				else if(m_hpResizeHandle == HitPos.Left || m_hpResizeHandle == HitPos.Right)
				{
					// Here we have given priority to width instead of height
					szNew.Height = (int)Math.Round((double)rectLoc.Width / fAspect);
				}
				else if(rectLoc.Height * m_fAspect > rectLoc.Width)
				{
					szNew.Height = (int)Math.Round((double)rectLoc.Width / fAspect);
                }
				else
				{
					szNew.Width = (int)Math.Round((double)rectLoc.Height * fAspect);
				}

				// For top and left handles the origin is moved so the bottom or right edge stays
				// fixed after the size is replaced.
				if(m_hpResizeHandle == HitPos.Top || m_hpResizeHandle == HitPos.TopLeft || m_hpResizeHandle == HitPos.TopRight)
				{
					rectLoc.Location = new System.Drawing.Point(rectLoc.Left, rectLoc.Top + rectLoc.Height - szNew.Height);
				}

				if(m_hpResizeHandle == HitPos.Left || m_hpResizeHandle == HitPos.TopLeft || m_hpResizeHandle == HitPos.BottomLeft)
				{
					rectLoc.Location = new System.Drawing.Point(rectLoc.Left + rectLoc.Width - szNew.Width, rectLoc.Top);
				}

				rectLoc.Size = szNew;
			}
			// Setting Coordinates applies the new rectangle; the handle positions follow through
			// the template's PropertiesChanged path.
			this.Coordinates = rectLoc;
			return ResizeResult.NormalResize;
		}

		/// <summary>
		/// Clears both resize flags. The base version always finishes the resize; overrides may
		/// return false to make HandleMouseUp report ContinueResize.
		/// </summary>
		protected virtual bool EndResize()
		{
			m_bResizing = false;
			m_bDrawingResize = false;
			return true;
		}

		/// <summary>
		/// Each handle is filled (white when focused, silver otherwise), then outlined with a
		/// one-pixel pen converted to Asure units.
		/// </summary>
		protected virtual void DrawHandles(Graphics gr)
		{
			if (m_bSelected)
			{
                float nPenWidth = m_csContainer.Pixel2Asure(new Size(HANDLE_PEN_WIDTH_IN_PIXELS, HANDLE_PEN_WIDTH_IN_PIXELS)).Width;
                using (Pen p = new Pen(Color.Black, nPenWidth))
                {
					using (Pen contrastingPen = new Pen(Color.DarkGray, nPenWidth))
					{
						foreach (Rectangle handleRect in arctHandles)
						{
							Rectangle rect = handleRect;
							gr.FillRectangle(this.m_bFocused ? Brushes.White : Brushes.Silver, rect);

							// Shrunk by one for the same reason as the frame: DrawRectangle's
							// outline extends one unit past Width and Height.
							rect.Width--;
							rect.Height--;
							gr.DrawRectangle(this.m_bFocused ? p : contrastingPen, rect);
						}
					}
                }
			}
		}

		/// <summary>
		/// Uses the cached bounding rectangle, so handles sticking out past the bounds do not count
		/// toward intersection.
		/// </summary>
		protected virtual bool DrawsInRect(RectangleF rect)
		{
			return rect.IntersectsWith(m_rectBoundingRect);
		}
		#endregion

		/// <summary>
		/// Grows the rectangle by one on each side before passing it on; nothing happens when there
		/// is no container.
		/// </summary>
		internal virtual void Invalidate(Rectangle rectBounds)
		{
			if( m_csContainer != null )
			{
				rectBounds.Inflate( 1, 1 );
				m_csContainer.Invalidate( rectBounds );
			}
		}
			

		/// <summary>
		/// Non-printable objects never register a hit. When selected, handles are tested before the
		/// body, so a handle overlapping the bounds returns its HitPos and not Inside.
		/// </summary>
		internal virtual HitPos HitTest(Point point)
		{
			if (!NonPrintable)
			{
				// if selected check handle first
				if (Selected)
				{
					for (int i = 0; i < arctHandles.Length; i++)
					{
						if (this.arctHandles[i].Contains(point))
						{
							return (HitPos)i;
						}
					}
				}

				if (m_rectBoundingRect.Contains(point))
				{
					return HitPos.Inside;
				}
			}

			return HitPos.None;
		}

		/// <summary>
		/// The clone holds the state before the coming modification, so undoing the action can
		/// restore it.
		/// </summary>
		internal virtual IUndoRedoAction CreatePropertyModificationUndoAction(AsCardSideControl cardSide)
		{
			DesignObjectList dolList = new DesignObjectList(Clone());
			return new CardObjectAction(CardActions.Modified, cardSide, dolList);
		}

		/// <summary>
		/// This method checks if match the following conditions
		///  1. Database column has a table name #FOLDER#
		///  2. If the folder key field name has more than one key
		/// </summary>
		/// <param name="_dataSource"></param>
		/// <param name="datafield"></param>
		/// <returns></returns>
		private bool IsDataFieldConnectedWithPhot(DataSourceManager _dataSource, ITemplateField datafield)
		{
			// Looks for image objects bound to the "#FOLDER#" table and takes the part of their
			// folder key field name before the first '?'. It returns true when a compound field of
			// that name contains the given field's DBName.
			foreach (ITemplateDataContainer o in _dataSource.DesignControl.TemplateDataFieldList)
			{
				if (o is TemplateObjectImage && o.InternalDataField != null)
				{
					if (o.InternalDataField.TableName == "#FOLDER#")
					{
						string fieldName = o.InternalDataField.DataSource.FolderKeyFieldName;

						// Folder keys without '?' are ignored, so only multi-part keys can link a
						// field.
						if (fieldName.Contains("?"))
						{
							string key1 = fieldName.Split('?')[0].ToString();

							foreach (var c in _dataSource.DesignControl.TemplateDataFieldList)
							{
								if ((c is TemplateObjectCompoundField) && (c.FieldName == key1 && (c as TemplateObjectCompoundField).ContainsField(datafield.DBName)))
								{
									return true;
								}
							}
						}
					}

				}
			}
			return false;
		}


		#endregion Private Methods

		#region Public Enumerations
		
		/// <summary>
		/// An enumeration for the mouse position handles which have hit
		/// </summary>
		public enum HitPos
		{		
			/// <summary>
			/// Values 0 to 7 double as indexes into arctHandles, so their order must match
			/// RecalcBounds' placement.
			/// </summary>
			BottomRight = 0,
			Bottom,
			BottomLeft,
			Left,
			TopLeft,
			Top,			
			TopRight,			
			Right,
			
			/// <summary>
			/// Values from here on have no handle rectangle; HitTest itself returns only Inside and
			/// None of them.
			/// </summary>
			Other,
			Inside,
			None
		}
		
		#endregion Public Enumerations

        
    }
}
