/*
 * Hosts a card's front and back design surfaces and routes editing, view, layout and
 * settings-panel operations to the card side controls inside them. The constructor puts both
 * surfaces' side controls into m_cardSideList, front at index 0 and back at index 1. It hands each
 * side the shared data-source manager and undo handlers and subscribes to the sides' events,
 * several of which this class raises again as its own. View, size, orientation, grid and tool
 * settings are stored here and pushed to every side, while align, cut, paste and similar commands
 * go only to the side held in m_sideActive. The settings dock panel's visibility and size are
 * saved in one configuration string under _configKey, and size changes are saved only after
 * LoadCardDesignDockInfo has run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections.ObjectModel;

using ELBETO.AsureID;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.CardDesign.Control.Properties;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Printing.Dialogs;
using ELBETO.AsureID.DataMapping;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Common.Controls.Laser;

using ELBETO.UniversalProgrammer.Base;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking;
using DataField = ELBETO.AsureID.Template.DataField;
using DataView = ELBETO.AsureID.CardData.DataView;

namespace ELBETO.AsureID.CardDesign.Control
{
	/// <summary>
    /// This class encapsulates a card (concept), including it's front and back design surfaces.
    /// </summary>
	public partial class AsDesignControl : UserControl, ICard
	{
        /// <summary>
        /// Configuration key holding the dock panel state as a single string of records, each
        /// shaped like "Key : Value |", which DockPanelVisibilityChangeSave, dockPanel1_SizeChanged
        /// and LoadCardDesignDockInfo all read from or write to.
        /// </summary>
        const string _configKey = "CardDesignDockPanelProp";

		/// <summary>
		/// Indexed access to the two side controls by Side value; the indexer object is created
		/// once in the constructor and reads m_cardSideList on every lookup.
		/// </summary>
		public CardSideIndexer Sides
		{
			get { return this.m_Side; }
		}

		/// <summary>
		/// Returns the live side list itself rather than a copy, so internal callers see and can
		/// alter the same list the indexer reads.
		/// </summary>
		internal List<AsCardSideControl> SideList
		{
			get
			{
				return this.m_cardSideList;
			}
		}

		/// <summary>
		/// The events below are raised either by relaying a card side, dock panel or action-handler
		/// event, or by the property setters further down when the card's view, sides, orientation,
		/// size, data view link or mirroring setting is assigned.
		/// </summary>
		public event EventHandler ObjectFocusChanged;
		public event EventHandler<CardModifiedEventArgs> CardModified;
		public event EventHandler<ActiveCardSideChangedEventArgs> ActiveCardSideChanged;
		[Category("Action")]
		[Browsable(true)]
		public event EventHandler<ObjectModifiedEventArgs> ObjectModified;
		public event EventHandler<LayerEventArgs> CurrentLayerChanged;
		public event EventHandler ObjectInsertAbandoned;
		public event EventHandler<DevExpress.XtraBars.Docking.VisibilityChangedEventArgs> SettingsWindowVisibilityChanged;
		public event EventHandler NumberOfSidesChanged;
		public event EventHandler CardDesignViewChanged;
		public event EventHandler CardOrientationChanged;
		public event EventHandler CardSizeChanged;
		public event EventHandler<DataViewLinkChangedEventArgs> DataViewLinkChanged;
		public event EventHandler MirrorFrontToBackChanged;

		#region ICard Members

		public virtual ITemplate CardTemplate
		{
			get { return m_template; }
			set { m_template = value; }
		}

		public ICardSide FrontSide
		{
			get
			{
				// Resolves through CardSideIndexer, so this is m_cardSideList[0]; it works only
				// after the constructor has filled the list.
				return Sides[Side.Front];
			}
		}

		public ICardSide BackSide
		{
			get
			{
				return Sides[Side.Back];
			}
		}

		public ReadOnlyCollection<ICardSide> CardSides
		{
			get
			{
				// Copies the sides into a new list and wraps it read-only, so a caller cannot add
				// or remove sides from m_cardSideList through this property.
				List<ICardSide> _list = new List<ICardSide>(m_cardSideList.Count);

				foreach (ICardSide side in m_cardSideList)
				{
					_list.Add(side);
				}

				return _list.AsReadOnly();
			}
		}

		public List<ITemplateTechnology> TechnologyObjects
		{
			get
			{
				// Unwraps each design-side technology into its template technology; the returned
				// list is new on each call and has one entry per item in TechList.
				TechnologyList techList = this.TechList;
				List<ITemplateTechnology> list = new List<ITemplateTechnology>(techList.Count);

				foreach (IDesignObjectTechnology techObj in techList)
				{
					list.Add(techObj.TechObject);
				}

				return list;
			}
		}

        public bool LaserFunctionalitiesVisible { get; set; }

        #region Static Default Object Formats
        /// <summary>
        /// This property is used by data field creation processes to keep a 
        /// consistent default look between all available data fields.  This
        /// property returns the single static instance of default data fields
        /// that should be used in lieu of explicit user data field creation.
        /// </summary>
        public static TemplateObjectText DefaultDataFieldFormat
        {
            get
            {
                // Created lazily on first read and shared by every AsDesignControl, because the
                // backing field is static; assigning null makes the next read build a fresh
                // default of type DataText.
                if ( m_defaultDataFieldFormat == null )
                {
                    m_defaultDataFieldFormat = new TemplateObjectText();

                    m_defaultDataFieldFormat.FieldType = DataField.DataFieldType.DataText;
                }
                return m_defaultDataFieldFormat;
            }
            set
            {
                m_defaultDataFieldFormat = value;
            }
        }

        /// <summary>
        /// This property is used by text label creation processes to keep a 
        /// consistent default look between all text labels.  This property
        /// returns the single static instance of default text labels that should
        /// be used in lieu of explicit user text label creation.
        /// </summary>
        public static TemplateObjectText DefaultTextLabelFormat
        {
            get
            {
                // Lazily built shared default; assigning null makes the next read rebuild it as a
                // TextField whose static text auto-sizes.
                if (m_defaultTextLabelFormat == null)
                {
                    m_defaultTextLabelFormat = new TemplateObjectText();
                    //this ensures that this object is a text field
                    m_defaultTextLabelFormat.FieldType = DataField.DataFieldType.TextField;
                    
                    m_defaultTextLabelFormat.AutoSizeStaticText = true;
                }
                return m_defaultTextLabelFormat;
            }
            set
            {
                m_defaultTextLabelFormat = value;
            }
        }

        /// <summary>
        /// This property is used by compound field creation processes to keep a 
        /// consistent default look between all available compound fields.  This
        /// property returns the single static instance of default compound fields
        /// that should be used in lieu of explicit user data field creation.
        /// </summary>
        public static TemplateObjectText DefaultCompoundFieldFormat
        {
            get
            {
                // Unlike the other two defaults, no field type or option is set here, so the
                // shared instance keeps whatever TemplateObjectText starts with.
                if (m_defaultCompoundFieldFormat == null)
                {
                    m_defaultCompoundFieldFormat = new TemplateObjectText();
                }
                return m_defaultCompoundFieldFormat;
            }
            set
            {
                m_defaultCompoundFieldFormat = value;
            }
        }

        public DataSource.ImageFormat DefaultImageFormat { get; set; }

        #endregion

        public TechnologyList TechList
        {
            get { return m_techList; }
        }

		/// <summary>
		/// Returns a list of the template data fields
		/// </summary>
		public DataFieldList TemplateDataFieldList
		{
			get
			{
				// Walks every object on every non-null side and keeps the template object when it
				// implements ITemplateDataContainer; the test is on the template object, not on
				// the design object.
				DataFieldList list = new DataFieldList();

                foreach (AsCardSideControl side in m_cardSideList)
                {
                    if (side != null)
                    {
                        foreach (AsDesignObjectDrawn designObject in side.AllObjectList)
                        {
                            if (designObject.TemplateObject is ITemplateDataContainer)
                            {
                                list.Add(designObject.TemplateObject as ITemplateDataContainer);
                            }
                        }
                    }
                }

				return list;
			}
		}

		/// <summary>
		/// Returns a list of all design objects which are named (implement INamedObject)
		/// This list includes data fields, static text, and everything else a user may name
		/// </summary>
		public DesignObjectList NamedDesignObjectList
		{
			get
			{
				// Here the INamedObject test is made on the design object itself, so the list
				// holds design objects, not their template objects.
				DesignObjectList list = new DesignObjectList();

                foreach (AsCardSideControl side in m_cardSideList)
                {
                    if (side != null)
                    {
                        foreach (AsDesignObjectDrawn objectDesign in side.AllObjectList)
                        {
                            if (objectDesign is INamedObject)
                            {
                                list.Add(objectDesign);
                            }
                        }
                    }
                }

				return list;
			}
		}

        public DesignObjectList DesignObjectDataFieldList
        {
            get
            {
                DesignObjectList list = new DesignObjectList();

                foreach (AsCardSideControl side in m_cardSideList)
                {
                    if (side != null)
                    {
                        foreach (AsDesignObjectDrawn designObject in side.AllObjectList)
                        {
                            // Keeps design objects that are data fields but leaves out static text
                            // labels (TextField) and compound fields, so only fields that take a
                            // data value remain; RemoveApplication matches linked field names
                            // against this list.
                            if (designObject is IDesignObjectDataField
                                && (designObject as IDesignObjectDataField).FieldType != DataField.DataFieldType.TextField
                                && (designObject as IDesignObjectDataField).FieldType != DataField.DataFieldType.CompoundField)
                            {
                                list.Add(designObject);
                            }
                        }
                    }
                }

                return list;
            }
        }

		public List<ITemplateObjectVisual> GetVisualObjects()
		{
			List<ITemplateObjectVisual> list = new List<ITemplateObjectVisual>();

            // Unlike the lists above, this walks each side's PanelManager layer by layer, so the
            // visuals come out grouped by side and then by layer order.
            foreach(AsCardSideControl side in m_cardSideList)
			{
				if (side != null)
				{
					foreach(AsDesignObjectLayer layer in side.PanelManager)
					{
						foreach(AsDesignObjectDrawn designObject in layer)
						{
							list.Add(designObject.TemplateObjectVisual);
						}
					}
				}
			}

			return list;
		}

		#endregion
		#region private fields

		/// <summary>
		/// Holds the card sides; the constructor inserts the front at FRONT_CARD_SIDE_INDEX and the
		/// back at BACK_CARD_SIDE_INDEX, and CardSideIndexer relies on those two positions.
		/// </summary>
		List<AsCardSideControl> m_cardSideList = new List<AsCardSideControl>(3);
        TechnologyList m_techList = new TechnologyList();
		//Stores location of last left-click on the card side.
		Point ptOrgDefault = new Point(100, 100);
		Point m_lastCardSideClickPos = Point.Empty;
        /// <summary>
        /// Positions of the sides in m_cardSideList, used by both the constructor and
        /// CardSideIndexer, so they must stay in step.
        /// </summary>
        static int FRONT_CARD_SIDE_INDEX = 0;
        static int BACK_CARD_SIDE_INDEX = 1;
		/// <summary>
		/// Fraction passed to every FitToView call in this class, so front and back are always
		/// fitted with the same margin.
		/// </summary>
		static float FIT_TO_VIEW_SCREEN_PERCENTAGE = .88f;
        //used for storing common card sizes
        static Dictionary<CardSize, Size> m_standardSizesInAsure = new Dictionary<CardSize, Size>(5);

        static TemplateObjectText m_defaultDataFieldFormat = null;
        static TemplateObjectText m_defaultTextLabelFormat = null;
        static TemplateObjectText m_defaultCompoundFieldFormat = null;
		/// <summary>
		/// Initial view state: both sides shown, double-sided, landscape CR80 card measured in
		/// inches, which matches the designer's stacked split with Horizontal set to false.
		/// </summary>
		CardView m_cardDesignView = CardView.DualSide;
		Size m_customCardSize = Size.Empty;
		CardNumberOfSides m_numberOfSides = CardNumberOfSides.Double;
		CardSize m_cardSizeType = CardSize.CR80;
		CardOrientation m_cardOrientation = CardOrientation.Landscape;
		GraphicsUnit m_cardGraphicsUnit = GraphicsUnit.Inch;
		/// <summary>
		/// Cleared the first time the BackSide view is chosen, so that first switch always fits the
		/// back to the view instead of keeping its zoom.
		/// </summary>
		bool m_firstTimeViewingCardBack = true;
		AsCardSideControl m_sideActive;
		ToolState m_ActiveTool;
        DataSourceManager m_dsManager;
		bool m_gridlinesVisible;
		bool m_rulersVisible;
        /// <summary>
        /// Set when a drag on a card side starts and cleared when it completes;
        /// CancelDragDropOperation undoes only while it is set.
        /// </summary>
        bool m_dragDropInProgress;
        long m_masterBoundTemplateID;
        uint m_runtimeTemplateID;
        string m_activeTemplateName = "";
        string m_dataViewName = String.Empty;
        string m_activeBoundTemplateName = "";
        List<long> m_childTemplateIDList = new List<long>(0);
        ITemplate m_template;
        CardActionHandler m_actionHandler = new CardActionHandler();
        DataFieldActionHandler m_dataFieldActionHandler = new DataFieldActionHandler();
        ProgressBarForm m_progressForm = null;
        bool m_smartCardVisible = false;
        bool m_mirrorFrontToBack = false;
        CardSideIndexer m_Side;
        #endregion

        #region public methods

        /// <summary>
        /// The resource manager here is created but not used by the rest of the constructor;
        /// InitializeComponent must run first because everything below reads the surfaces it
        /// creates.
        /// </summary>
        public AsDesignControl()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AsDesignControl));

			this.InitializeComponent();

			// set the control style for good drawing and updaing of dots layer
			SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			// initialize
            m_dsManager = new DataSourceManager(this, this.Handle);
            // Must exist before FrontSide, BackSide or Sides are read, since all of them go
            // through this indexer.
            m_Side = new CardSideIndexer(this);

            // The card-level CardModified event is driven by the action handler, so any action
            // pushed on it, from either side, reaches subscribers.
            ActionHandler.CardModified += new EventHandler<CardModifiedEventArgs>(ActionHandler_CardModified);

			// The technology bar shares this control's data-source manager and technology list
			// instead of keeping its own.
			this.technologyNavBar1.DataSourceManager = m_dsManager;
			this.technologyNavBar1.TechList = this.TechList;
            this.dataFieldTree1.DesignControl = this;

			// populate the side list
			m_cardSideList.Insert(FRONT_CARD_SIDE_INDEX, frontCardDesignSurface.CardSide);
			// Insert at fixed indices keeps front at 0 and back at 1, the order CardSideIndexer
			// expects.
			m_cardSideList.Insert(BACK_CARD_SIDE_INDEX, backCardDesignSurface.CardSide);
			// setup the panels manager
			panelsNavBar1.PanelManagerFront = frontCardDesignSurface.CardSide.PanelManager;
			// Each side's PanelManager is handed to the panels bar so it lists the layers of both
			// sides.
			panelsNavBar1.PanelManagerBack = backCardDesignSurface.CardSide.PanelManager;

            // Only the back surface's side is tagged here; ActiveCardSide is then set to the front
            // with no previous side, so the front keeps its own property handler.
            backCardDesignSurface.CardSide.Side = Side.Back;
			ActiveCardSide = frontCardDesignSurface.CardSide;

			// set data source and register for events for the side controls
			foreach (AsCardSideControl side in m_cardSideList)
			{
				if (side != null)
				{
					// Every side shares the same data-source manager and both undo handlers, so
					// undo and redo cover edits on either side through one history.
					side.DataSourceManager = this.DataSourceManager;
					side.ActionHandler = this.ActionHandler;
					side.DataFieldActionHandler = this.DataFieldActionHandler;
					side.PanelManager.CurrentLayerChanged += new EventHandler<LayerEventArgs>(cardSide_CurrentLayerChanged);
					side.ObjectModified += new EventHandler<ObjectModifiedEventArgs>(cardSide_ObjectModified);
					side.ObjectFocusChanged += new EventHandler(CardSide_ObjectFocusChanged);
					side.ObjectInsertAbandoned += new EventHandler(cardSide_ObjectInsertAbandoned);
					side.Enter += new EventHandler(CardSide_Enter);
					side.CardSideMouseDown += new MouseEventHandler(cardSide_MouseDown);
					side.GotFocus += new EventHandler(cardSide_GotFocus);
                    side.DragDropStarted += new EventHandler<DragDropEventArgs>(cardSide_DragDropStarted);
                    side.DragDropTimeout += new EventHandler<DragDropEventArgs>(cardSide_DragDropTimeout);
                    side.DragDropCompleted += new EventHandler<DragDropEventArgs>(cardSide_DragDropCompleted);
                    side.DragDropCancelled += new EventHandler<DragDropEventArgs>(cardSide_DragDropCancelled);
                    side.ObjectsSelected += new EventHandler<ObjectsSelectedArgs>(cardSide_ObjectsSelected);
				}
			}
		}

        /// <summary>
        /// Relays with the original sender rather than this control, so subscribers can see which
        /// object raised the change.
        /// </summary>
        private void ActionHandler_CardModified(object sender, CardModifiedEventArgs e)
        {
            if (CardModified != null)
            {
                CardModified(sender, e);
            }
        }

        /// <summary>
        /// A drag that times out is treated the same as one the user cancels.
        /// </summary>
        void cardSide_DragDropTimeout(object sender, DragDropEventArgs e)
        {
            CancelDragDropOperation();
        }

        void CancelDragDropOperation()
        {
            // Undo runs only while a drag is in progress; the Deleted action pushed when the drag
            // began is what puts the dragged objects back.
            if (this.m_dragDropInProgress)
            {
                this.ActionHandler.Undo(this.DataFieldActionHandler);
            }
        }

        void cardSide_DragDropCancelled(object sender, DragDropEventArgs e)
        {
            CancelDragDropOperation();
        }

        void cardSide_DragDropCompleted(object sender, DragDropEventArgs e)
        {
            this.m_dragDropInProgress = false;
        }

        /// <summary>
        /// The dragged objects are recorded as deleted as soon as the drag starts, together with
        /// the matching data-field removal, so a completed drop needs no extra step and a cancel
        /// can be reversed by a single undo.
        /// </summary>
        void cardSide_DragDropStarted(object sender, DragDropEventArgs e)
        {
            // Push the delete action on the delete stack
            this.ActionHandler.Push(new CardObjectAction(CardActions.Deleted, e.CardSide, e.DragObjects));

            AsCardSideControl.HandleDataFieldRemoveAction(this.DataFieldActionHandler, e.DragObjects);

            this.m_dragDropInProgress = true;
        }

        void cardSide_ObjectsSelected(object sender, ObjectsSelectedArgs e)
        {
            // ObjPropertyHandler is the active side's handler, so the selection from either side
            // is shown through that one handler.
            this.ObjPropertyHandler.SelectedObjects = e.SelectedObjects;
        }

		void CardSide_ObjectFocusChanged(object sender, EventArgs e)
		{
			if (this.ObjectFocusChanged != null)
			{
				// Keeps the side as sender, unlike cardSide_ObjectInsertAbandoned below, which
				// reports this control.
				this.ObjectFocusChanged(sender, e);
			}

		}


		void cardSide_ObjectInsertAbandoned(object sender, EventArgs e)
		{
			if (this.ObjectInsertAbandoned != null)
			{
				this.ObjectInsertAbandoned(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Unlike the focus handlers below, a mouse press makes the side active without checking
		/// whether the card has a back side.
		/// </summary>
		void cardSide_MouseDown(object sender, MouseEventArgs e)
		{
			AsCardSideControl side = sender as AsCardSideControl;
			//When clicking with left mouse button the selected card side control
			//automatically come to focus. When clicking right button, it won't come
			//to focus. We will force it to focus by setting ActiveCardSide property
			//to this control.
				ActiveCardSide = side;

		}

		void cardSide_GotFocus(object sender, EventArgs e)
		{
			// A side that gains focus becomes active only when it is the front or the card is
			// double-sided, so the back of a single-sided card cannot take over editing through
			// focus.
			if (sender != this.ActiveCardSide)
			{
				if( (sender as AsCardSideControl).Side == Side.Front || 
					CardNumberOfSides == CardNumberOfSides.Double )
				{
					ActiveCardSide = sender as AsCardSideControl;
				}
			}
		}

		void CardSide_Enter(object sender, EventArgs e)
		{
			// Same rule as cardSide_GotFocus; after switching, ObjectFocusChanged is raised with
			// the newly active side's focused object as sender, so listeners refresh for that
			// object.
			if (sender != m_sideActive)
			{
				AsCardSideControl side = sender as AsCardSideControl;
				if( side.Side == Side.Front ||
					CardNumberOfSides == CardNumberOfSides.Double )
				{
					ActiveCardSide = side;

					if (this.ObjectFocusChanged != null)
					{
						this.ObjectFocusChanged(m_sideActive.FocusedObject, new EventArgs());
					}
				}
			}			
		}


		void cardSide_ObjectModified(object sender, ObjectModifiedEventArgs e)
		{
			if (this.ObjectModified != null)
			{
				this.ObjectModified(this, e);
			}
		}

		/// <summary>
		/// Focus given to this control, or a click on its background, is passed to the active side;
		/// m_sideActive is set in the constructor, so it is not null here.
		/// </summary>
		void DesignControl_Enter(object sender, EventArgs e)
		{
			m_sideActive.Focus();
		}

		void DesignControl_MouseDown(object sender, MouseEventArgs e)
		{
			m_sideActive.Focus();
		}

		void cardSide_CurrentLayerChanged(object sender, LayerEventArgs e)
		{
			if (this.CurrentLayerChanged != null)
			{
				CurrentLayerChanged(sender, e);
			}
		}

		void cardDesignSurface_PanelControlVisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
		{
			if (this.SettingsWindowVisibilityChanged != null)
			{
				this.SettingsWindowVisibilityChanged(sender, e);
			}			
		}

		/// <summary>
		/// Keeps the splitter centered when the size of this control changes.
		/// </summary>
		void AsDesignControl_Resize(object sender, EventArgs e)
		{
			// Runs on every resize, so a splitter the user dragged returns to the middle whenever
			// this control changes size.
			this.SetSplitterInCenter();
		}

		#endregion

		/// <summary>
		/// The panel's visibility is written to the configuration only inside this check, after
		/// subscribers have been told.
		/// </summary>
		void dockPanel1_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
		{
			if (this.SettingsWindowVisibilityChanged != null)
			{
				this.SettingsWindowVisibilityChanged(sender, e);
                DockPanelVisibilityChangeSave();
            }			
		}

        /// <summary>
        /// Called when the container owning the TechnologyTree is shown.  The
        /// DataFieldTree control is keeping the checked status of the fields after
        /// it's underlying container has been hidden, thus there is a need to update
        /// the state of this control to be in alignment with the DataFieldTree's 
        /// checked state.
        /// </summary>
        void ControlContainer_VisibleChanged(object sender, EventArgs e)
        {
            (Global.TheDataFieldTree as DataFieldTree).PopulateControl();
        }

        #region Public Methods

        #region Printing Functionality

        /// <summary>
        /// Shows the card printing dialog for the current front and/or back
        /// design surface.
        /// </summary>
        internal void PrintTemplate()
        {
            //show printing dialog with card that needs to be printed
            ELBETO.AsureID.Printing.Dialogs.CardPrintingForm.ShowForm(
                new CardPrintingOptions(
                TemplateManager.DesignControlToCardTemplate(this),
                this.ParentForm, false, PrintCardRecords.CurrentRecordOnly,
                LoggedInUser, IClassSeDataManager, null, null));
        }

        #endregion

        public bool AddTechnology(TechnologyDeviceInfo techDeviceInfo, bool userAction)
        {
            // The mini technology is handled differently: if it is already on the card, another
            // application is added to its chip and the call reports success without adding a
            // second technology; if not found, it falls through to a normal add.
            if (techDeviceInfo.DriverName == TemplateMiniTechnology.MINI_TECH_NAME)
            {
                IDesignObjectTechnology techObject = TechList.FindTechnology(techDeviceInfo);

                if (techObject != null)
                {
                    techObject.AddApplicationToChip(this.DataSourceManager);
                    return true;
                }
            }

            // userAction decides whether an undo entry is pushed, so a caller replaying an action
            // can pass false and avoid recording it twice.
            if (TechList.AddTechnology(this.DataSourceManager, techDeviceInfo,
                this.TechTree))
            {
                if (userAction)
                {
                    ActionHandler.Push(new CardTechnologyAction(
                        CardActions.Added, this, techDeviceInfo));
                }
                return true;
            }

            return false;
        }

        public bool RemoveTechnology(TechnologyDeviceInfo techDeviceInfo, bool userAction)
        {
            IDesignObjectTechnology techObject = TechList.FindTechnology(techDeviceInfo);

            if (techObject != null)
            {
                // Nothing is removed unless the user confirms; a No answer returns false.
                if (XtraMessageBox.Show(
                    String.Format("{0} {1} {2}",
                    Resources.TechRemoveChipWarningPrefix, techObject.LocalizedName,
                    Resources.TechRemoveChipWarningSuffix),
                    Resources.WarningDialogCaption, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // The active applications are copied first because each RemoveApplication call
                    // removes that application from techObject, which would otherwise change the
                    // collection being looped over; each removal asks the user again.
                    List<TechnologyApplicationInfo> listForRemoval =
                        new List<TechnologyApplicationInfo>(
                            techObject.GetActiveApplicationInfoObjects());

                    foreach (TechnologyApplicationInfo appInfo in listForRemoval)
                    {
                        RemoveApplication(techObject, appInfo);
                    }

                    // The undo entry is pushed only when the list removal succeeds and the call
                    // came from the user.
                    if (TechList.Remove(techObject))
                    {
                        if (userAction)
                        {
                            ActionHandler.Push(new CardTechnologyAction(
                                CardActions.Deleted, this, techDeviceInfo));
                        }
                        return true;
                    }
                }
            }

            return false;
        }

        public void RemoveApplication(
            IDesignObjectTechnology techDesignObject,
            TechnologyApplicationInfo appInfo)
        {
            // On Yes, design fields linked to the application's fields are deleted from the card;
            // whatever the answer, RemoveActiveApplication at the end still takes the application
            // off the technology.
            if (XtraMessageBox.Show(string.Format(Resources.IDirectorApplicationRemovalDeleteFieldPrompt, appInfo.Name),
                    Resources.WarningDialogCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                DesignObjectList frontSideList = new DesignObjectList();
                DesignObjectList backSideList = new DesignObjectList();

                // For each application field that names a linked data field, the first card data
                // field with exactly that name (case-sensitive) is chosen, and the inner break
                // stops the search there; DesignObjectDataFieldList is rebuilt on every pass.
                foreach (TechnologyFieldInfo tfInfo in techDesignObject.GetApplicationFieldInfoObjects(appInfo.ID))
                {
                    string linkedFieldName = tfInfo.LinkedDataFieldName;
                    if (!String.IsNullOrEmpty(linkedFieldName))
                    {
                        foreach (IDesignObjectDataField designObj in DesignObjectDataFieldList)
                        {
                            if (linkedFieldName.Equals(designObj.FieldName))
                            {
                                AsDesignObjectDrawn dod = designObj as AsDesignObjectDrawn;
                                switch (dod.Side)
                                {
                                    case Side.Front:
                                        frontSideList.Add(dod);
                                        break;
                                    case Side.Back:
                                        backSideList.Add(dod);
                                        break;
                                    default:
                                        //this shouldn't happen
                                        break;
                                }

                                break;
                            }
                        }
                    }
                }

                // Objects are deleted per side because each side deletes only its own objects; an
                // empty list skips the call.
                if (frontSideList.Count > 0)
                {
                    this.Sides[Side.Front].UserDeleteObjects(frontSideList, false, true);
                }

                if (backSideList.Count > 0)
                {
                    this.Sides[Side.Back].UserDeleteObjects(backSideList, false, true);
                }
            }

            techDesignObject.RemoveActiveApplication(appInfo.ID);
        }

        /// <summary>
        /// FitCardToView fits the card to the current view.
        /// The border of the card will not be completely 
        /// adjacen to the edge of the card side panel.
        /// </summary>
        public void FitCardToView()
        {
            // The back is fitted only on a double-sided card, so a single-sided card leaves the
            // back's zoom untouched.
            Sides[Side.Front].FitToView(this.CardDesignView, FIT_TO_VIEW_SCREEN_PERCENTAGE);

            if (this.CardNumberOfSides == CardNumberOfSides.Double)
            {
                Sides[Side.Back].FitToView(this.CardDesignView, FIT_TO_VIEW_SCREEN_PERCENTAGE);
            }
        }


		#endregion

		/// <summary>
		/// Align the objects in the selected presentation in their specified direction.
		/// </summary>
		public void AlignObjects(AlignDirection al)
		{
			// This command and the three after it act only on the active side's selection.
			m_sideActive.AlignObjects(al);
		}

		/// <summary>
		/// This function centers all card objects in the specified presentation
		/// </summary>
		public void CenterObjectsOnCard(Orientation orient)
		{
			m_sideActive.CenterObjectsOnCard(orient);
		}

		/// <summary>
		/// This function makes the objects in the selected presentation the same size on the specified
		/// axis to align with that of the first one selected.
		/// </summary>
		public void MakeSameSize(Axis axis)
		{
			m_sideActive.MakeSameSize(axis);
		}

		/// <summary>
		/// This function spaces out the objects in the selected presentation on the specified axis
		/// </summary>
		public void SpaceEvenly(Axis axis)
		{
			m_sideActive.SpaceEvenly(axis);
		}

		/// <summary>
		/// Sets the drawing mode of every card side.
		/// </summary>
		public void SetMode(CardMode mode)
		{
			// Same effect as assigning DisplayMode below.
			foreach (AsCardSideControl side in m_cardSideList)
			{
				if (side != null)
				{
					side.DisplayMode = mode;
				}
			}
		}

		/// <summary>
		/// Adds a magnetic stripe to the back side when there is none and optionally
		/// shows its properties dialog.
		/// </summary>
		public bool ModifyMagStripe(bool showDialog)
		{
			// The magnetic stripe always lives on the back side; this method returns false only
			// when that side is missing.
			AsCardSideControl backSide = m_Side[Side.Back];

			if (backSide != null)
			{
				AsDesignObjectMagstripe magstripe = MagstripeDesignObject;
				bool isNewMagstripe = magstripe == null;

				// A new stripe goes to the Default panel and is moved behind the other objects on
				// the back side.
				if (magstripe == null)
				{
					magstripe = new AsDesignObjectMagstripe(backSide, null);
					backSide.AddObject(magstripe, PanelType.Default, true);
					backSide.MoveToBack(magstripe);
					backSide.Invalidate();
				}

				if (showDialog && ShowPropertiesDialogs)
				{
					// Cancelling the dialog for a stripe just created removes it again and returns
					// false, while cancelling for an existing stripe leaves it and still returns
					// true.
					if (!backSide.ShowObjectPropertiesDialog(magstripe, isNewMagstripe, PropertiesInfo.Default) && isNewMagstripe)
					{
						backSide.RemoveObject(magstripe);
						return false;
					}

					// Focus goes to the stripe only when the dialog path ran; without a dialog, a
					// new stripe is added and true is returned at once.
					backSide.SetFocus(magstripe);
				}

				return true;
			}

			return false;
		}

		public void SetSmartCardChipImg(CardView cv, SmartCardChipControl.ChipLoaction location, bool chipClicked)
		{
			// Only the FrontSide view targets the front; BackSide and DualSide both place the chip
			// on the back side.
			if (cv == CardView.FrontSide)
			{
				AsCardSideControl frontSide = m_Side[Side.Front];
				frontSide.SmartCardSide = Side.Front;
				frontSide.DrawChip = chipClicked;
				frontSide.SmartCardChipLocation = location;
				frontSide.Invalidate();
				return;
			}

			AsCardSideControl backSide = m_Side[Side.Back];
			backSide.SmartCardSide = Side.Back;
			backSide.DrawChip = chipClicked;
			backSide.SmartCardChipLocation = location;
			backSide.Invalidate();
		}

		public void RemoveSmartCardChipImg(bool displaySmartCardImg)
		{
			// Despite the method's name, passing true makes the smart card visible on both
			// surfaces and false hides it.
			this.frontCardDesignSurface.SmartCardVisible = displaySmartCardImg;
			this.backCardDesignSurface.SmartCardVisible = displaySmartCardImg;
		}

		public bool HasMagstripe
		{
			get { return MagstripeDesignObject != null; }
		}

		public TemplateObjectMagstripe MagstripeObject
		{
			get
			{
				// Returns null both when there is no stripe and when its template object is not a
				// TemplateObjectMagstripe.
				if (MagstripeDesignObject == null)
				{
					return null;
				}

				return MagstripeDesignObject.TemplateObject as TemplateObjectMagstripe;
			}
		}

		public AsDesignObjectMagstripe MagstripeDesignObject
		{
			get
			{
				// Reads the stripe from the back side only; if the back side is missing, there is
				// no stripe.
				AsCardSideControl backSide = m_Side[Side.Back];

				if (backSide != null)
				{
					return backSide.MagstripeDesignObject;
				}

				return null;
			}
		}

		public bool RemoveMagstripe()
		{
			AsCardSideControl backSide = m_Side[Side.Back];
			AsDesignObjectMagstripe magstripe = MagstripeDesignObject;

			// Returns false, changing nothing, when either the back side or the stripe is missing.
			if (backSide != null && magstripe != null)
			{
				backSide.RemoveObject(magstripe);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Finds the design object on any card side which wraps the given template object.
		/// </summary>
		public AsDesignObject FindDesignObject(ITemplateObject obj)
		{
			// Sides are searched in list order, front first, and the first design object whose
			// template object is this same reference is returned; null when no side holds it.
			foreach (AsCardSideControl side in SideList)
			{
				foreach (AsDesignObject designObject in side.FieldsOfType(typeof(AsDesignObject)))
				{
					if (designObject.TemplateObject == obj)
					{
						return designObject;
					}
				}
			}

			return null;
		}

		public void Cut()
		{
			// Cut, Copy and Paste act only on the active side.
			ActiveCardSide.Cut();
		}

		public void Copy()
		{
			ActiveCardSide.Copy();
		}

		public void Paste()
		{
			ActiveCardSide.Paste();
		}

		public void Undo()
		{
			// Undo and Redo use the one action handler shared by both sides, so they can reverse
			// an edit made on the side that is not active.
			ActionHandler.Undo(DataFieldActionHandler);
		}

		public void Redo()
		{
			ActionHandler.Redo(DataFieldActionHandler);
		}

		internal bool AddDataSource()
		{
			DataSource dataSource;
			// The data source created by the wizard is not used here; only the wizard's success
			// flag is returned.
			return this.DataSourceManager.AddDataSourceFromWizard(out dataSource);
		}

		public void CreateDataView()
		{
			// Any exception, including one raised while listing SQL Server instances, is shown to
			// the user as an error message instead of being passed on.
			try
			{
				DataViewManagerForm.ShowForm(this.DataSourceManager.GetSqlServerInstances());
			}
			catch (Exception ex)
			{
				XtraMessageBox.Show(ex.Message, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public void OpenExistingDataView(string dataViewName)
		{
			try
			{
				// An exception from opening the named data view is reported the same way as in
				// CreateDataView.
				DataViewManagerForm.ShowForm(DataView.Open(dataViewName), this.DataSourceManager.GetSqlServerInstances());
			}
			catch (Exception ex)
			{
				XtraMessageBox.Show(ex.Message, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Lets the user pick a data view, adds its data sources and links the template to it.
		/// </summary>
		/// <returns>The name of the linked data view or an empty string</returns>
		public string LinkTemplateToDataView()
		{
			using (DataViewSelectionDialog dialog = new DataViewSelectionDialog())
			{
				// An empty string comes back when the dialog is not confirmed, no name was chosen
				// or the data view cannot be opened.
				if (dialog.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(dialog.SelectedDataViewName))
				{
					DataView dataView = DataView.Open(dialog.SelectedDataViewName);

					if (dataView != null)
					{
						// Each table's data source is added before DataViewName is set, so
						// subscribers to DataViewLinkChanged already find the sources in the
						// manager.
						foreach (DataView.DataViewTableInfo tableInfo in dataView.DataViewTables.Values)
						{
							this.DataSourceManager.AddDataSource(tableInfo.DataSource, null);
						}

						DataViewName = dialog.SelectedDataViewName;
						return dialog.SelectedDataViewName;
					}
				}
			}

			return String.Empty;
		}

		internal void RemoveDataViewLink()
		{
			// Yes clears the link and all live-link data sources, No clears only the link and
			// keeps the sources, and Cancel changes nothing.
			switch (XtraMessageBox.Show(Resources.DeleteAllDataSourcesWithDataView, Resources.DeleteDataViewCaption,
				MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
			{
				case DialogResult.Yes:
					DataViewName = String.Empty;

					// If not every live-link data source could be removed, the link is still
					// cleared and the user is warned.
					if (!this.DataSourceManager.ClearAllLiveLinkDataSources())
					{
						XtraMessageBox.Show(
							String.Format("{0}{1}{2}{3}", Resources.UnableToRemoveAllDataSourcesFromDataView,
							Environment.NewLine, Environment.NewLine, Resources.UnableToLinkDataViewMessage),
							Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					break;
				case DialogResult.No:
					DataViewName = String.Empty;
					break;
			}
		}

		public bool IsTemplateLinkedToDataView()
		{
			// A null or empty DataViewName means the template is not linked.
			return !String.IsNullOrEmpty(DataViewName);
		}

		public void ManageLaserPens()
		{
			LaserPenManagement laserPenManagement = new LaserPenManagement();
			laserPenManagement.ShowDialog();
		}

		public void LinkToTemplateDataSource(ICardDesignApplet cardDesignApplet)
		{
			TemplateManager.LinkToTemplateDataSource(this, cardDesignApplet, CardTemplate);
		}

		#region Public Properties

		/// <summary>
		/// One undo history for the whole card; the constructor passes this same instance to every
		/// side.
		/// </summary>
		internal CardActionHandler ActionHandler
		{
			get { return m_actionHandler; }
		}

		internal DataFieldActionHandler DataFieldActionHandler
		{
			get { return m_dataFieldActionHandler; }
			set { m_dataFieldActionHandler = value; }
		}

		public bool ShowPropertiesDialogs
		{
			// The getter reads only the front side, while the setter writes every side, so both
			// agree after any assignment through this property.
			get { return m_Side[Side.Front].ShowPropertiesDialogs; }
			set
			{
				foreach (AsCardSideControl side in m_cardSideList)
				{
					if (side != null)
					{
						side.ShowPropertiesDialogs = value;
					}
				}
			}
		}

		[Browsable(false)]
		[ReadOnly(true)]
		public string ActiveTemplateName
		{
			get { return m_activeTemplateName; }
			set { m_activeTemplateName = value; }
		}

		[Browsable(false)]
		[ReadOnly(true)]
		public string DataViewName
		{
			get { return m_dataViewName; }
			set
			{
				// The event fires only when the name actually changes and carries the new value,
				// which is empty after RemoveDataViewLink.
				if (m_dataViewName != value)
				{
					m_dataViewName = value;

					if (this.DataViewLinkChanged != null)
					{
						this.DataViewLinkChanged(this, new DataViewLinkChangedEventArgs(value));
					}
				}
			}
		}

		[Browsable(false)]
		[ReadOnly(true)]
		public string ActiveTableName
		{
			get
			{
				// Falls back to ActiveTemplateName when no bound template name has been set;
				// assigning null or an empty string restores that fallback.
				if (String.IsNullOrEmpty(m_activeBoundTemplateName))
				{
					return ActiveTemplateName;
				}

				return m_activeBoundTemplateName;
			}
			set { m_activeBoundTemplateName = value; }
		}

		public long MasterBoundTemplateID
		{
			get { return m_masterBoundTemplateID; }
			set { m_masterBoundTemplateID = value; }
		}

		[Browsable(false)]
		public List<long> ChildTemplateIDList
		{
			get { return m_childTemplateIDList; }
			set { m_childTemplateIDList = value; }
		}

		internal uint RuntimeTemplateID
		{
			get { return m_runtimeTemplateID; }
			set { m_runtimeTemplateID = value; }
		}

		/// <summary>
		/// The card side which is currently being edited.
		/// </summary>
		public AsCardSideControl ActiveCardSide
		{
			get { return m_sideActive; }
			set
			{
				// Assigning the current side does nothing; the value must not be null, since it is
				// used right after assignment.
				if (m_sideActive != value)
				{
					AsCardSideControl previousSide = m_sideActive;

					m_sideActive = value;
					m_sideActive.IsActiveSide = true;

					if (previousSide != null)
					{
						previousSide.IsActiveSide = false;
						// The property handler moves from the previous side to the new one and is
						// rebound to it and to its selection, so the one properties view follows
						// whichever side is active.
						m_sideActive.ObjPropertyHandler = previousSide.ObjPropertyHandler;
						m_sideActive.ObjPropertyHandler.CardSideCtrl = m_sideActive;
						m_sideActive.ObjPropertyHandler.SelectedObjects = m_sideActive.SelectedObjects;
						previousSide.Invalidate();
					}

					// Both sides are invalidated so the active-side marking is redrawn on each.
					m_sideActive.Invalidate();

					if (this.ActiveCardSideChanged != null)
					{
						this.ActiveCardSideChanged(this, new ActiveCardSideChangedEventArgs(m_sideActive));
					}
				}
			}
		}

		public ObjectPropertyHandler ObjPropertyHandler
		{
			// Delegates to the active side, which after a switch holds the handler taken from the
			// previous side.
			get { return m_sideActive.ObjPropertyHandler; }
		}

		public ToolState ActiveTool
		{
			get { return m_ActiveTool; }
			set
			{
				// Stored here and pushed to every side, so switching sides keeps the same tool.
				m_ActiveTool = value;

				foreach (AsCardSideControl side in m_cardSideList)
				{
					if (side != null)
					{
						side.ActiveTool = value;
					}
				}
			}
		}

		public AsDesignObject FocusedObject
		{
			get { return m_sideActive.FocusedObject; }
		}

		public bool SnapToGrid
		{
			// Write-only; the value is kept only in the sides.
			set
			{
				foreach (AsCardSideControl side in m_cardSideList)
				{
					if (side != null)
					{
						side.SnapToGrid = value;
					}
				}
			}
		}

		/// <summary>
		/// This property allows the drawing mode to be specified.
		/// </summary>
		public CardMode DisplayMode
		{
			set
			{
				foreach (AsCardSideControl side in m_cardSideList)
				{
					if (side != null)
					{
						side.DisplayMode = value;
					}
				}
			}
		}

		/// <summary>
		/// This property allows access to the Design Control's Card Splitter member.
		/// </summary>
		public SplitContainerControl Splitter
		{
			get { return this.splitContainerControl1; }
		}

		/// <summary>
		/// Show rulers on the surface
		/// </summary>
		public bool RulersVisible
		{
			get { return m_rulersVisible; }
			// The chained assignment stores the flag and sets it on both surfaces in one
			// statement.
			set { this.m_rulersVisible = this.frontCardDesignSurface.RulersVisible = this.backCardDesignSurface.RulersVisible = value; }
		}

		/// <summary>
		/// This property determines if the grid is visible on the card when the card is in design mode.
		/// </summary>
		public bool GridlinesVisible
		{
			get { return m_gridlinesVisible; }
            set { this.m_gridlinesVisible = this.frontCardDesignSurface.CardGridlinesVisible = this.backCardDesignSurface.CardGridlinesVisible = value; }
        }

		/// <summary>
		/// This property allows the grid spacing to be accessed.
		/// </summary>
		public float GridSpacing
		{
			set
			{
                // Each side is redrawn at once so the new grid spacing shows immediately.
                foreach (AsCardSideControl side in m_cardSideList)
				{
					if (side != null)
					{
						side.GridSpacing = value;
						side.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// This method allows the snap distance to be specified. If snap to grid capability 
		/// is activated, the objects will move this amount when they are dragged.
		/// </summary>
		public float GridSnapSize
		{
			set
			{
				// The ruler's small tick interval follows the snap size, so the minor ruler marks
				// line up with the snap step; the designer starts them at 0.1.
				this.frontCardDesignSurface.RulerSmallTickMarkInterval = value;
                this.backCardDesignSurface.RulerSmallTickMarkInterval = value;

				foreach(AsCardSideControl side in m_cardSideList)
				{
					if (side != null)
					{
						side.GridSnapSize = value;
						side.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// This property determines what type of drawing surface to display one or both of the card sides.
		/// </summary>
		public CardView CardDesignView
		{
			get { return m_cardDesignView; }
			set
			{
				// Choosing the current view does nothing and raises no event.
				if (m_cardDesignView != value)
				{
					CardView oldView = m_cardDesignView;

					m_cardDesignView = value;

					switch (m_cardDesignView)
					{
						case CardView.FrontSide:
							// Resize handling on both sides is off while the splitter collapses a
							// panel, so the sides do not react to the resize that the panel change
							// causes; it is turned back on before zooming.
							Sides[Side.Back].ProcessResizeEvents = false;
							Sides[Side.Front].ProcessResizeEvents = false;
							Splitter.PanelVisibility = SplitPanelVisibility.Panel1;
							Sides[Side.Back].ProcessResizeEvents = true;
							Sides[Side.Front].ProcessResizeEvents = true;
							ActiveCardSide = Sides[Side.Front];

                            // Coming from the dual view the front gets the whole area, so it is
                            // refitted; coming from the back view it keeps its own zoom factor,
                            // anchored at the upper left.
                            if (oldView == CardView.DualSide)
                            {
                                ActiveCardSide.FitToView(m_cardDesignView, FIT_TO_VIEW_SCREEN_PERCENTAGE);
                            }
                            else
                            {
                                ActiveCardSide.Zoom(Sides[Side.Front].ZoomFactor,
                                    AsCardSideControl.ZoomStyle.UpperLeft);
                            }

                            // Turning Visible off and on makes the front surface go through hide
                            // and show again after the layout change.
                            frontCardDesignSurface.Visible = false;
                            frontCardDesignSurface.Visible = true;
							break;
						case CardView.BackSide:
							Sides[Side.Back].ProcessResizeEvents = false;
							Sides[Side.Front].ProcessResizeEvents = false;
							Splitter.PanelVisibility = SplitPanelVisibility.Panel2;
							Sides[Side.Back].ProcessResizeEvents = true;
							Sides[Side.Front].ProcessResizeEvents = true;
                            ActiveCardSide = Sides[Side.Back];

                            // The back is fitted on its first single-side view and after leaving
                            // the dual view; otherwise it keeps its zoom factor.
                            if (m_firstTimeViewingCardBack)
                            {
                                m_firstTimeViewingCardBack = false;

                                ActiveCardSide.FitToView(m_cardDesignView, FIT_TO_VIEW_SCREEN_PERCENTAGE);
                            }
                            else if (oldView == CardView.DualSide)
                            {
                                ActiveCardSide.FitToView(m_cardDesignView, FIT_TO_VIEW_SCREEN_PERCENTAGE);
                            }
                            else
                            {
                                ActiveCardSide.Zoom(Sides[Side.Back].ZoomFactor,
                                    AsCardSideControl.ZoomStyle.UpperLeft);
                            }

                            backCardDesignSurface.Visible = false;
                            backCardDesignSurface.Visible = true;
							break;
						case CardView.DualSide:
							{
								// On a single-sided card the dual view changes no layout, yet the
								// new view value is still stored and CardDesignViewChanged is
								// still raised.
								if ( CardNumberOfSides == CardNumberOfSides.Double )
								{
									Sides[Side.Back].ProcessResizeEvents = false;
									Sides[Side.Front].ProcessResizeEvents = false;
									Splitter.PanelVisibility = SplitPanelVisibility.Both;
									// The splitter is centered while resize handling is off, then
									// both sides are fitted to their halves.
									SetSplitterInCenter();
									Sides[Side.Back].ProcessResizeEvents = true;
									Sides[Side.Front].ProcessResizeEvents = true;

									Sides[Side.Front].FitToView(this.m_cardDesignView, FIT_TO_VIEW_SCREEN_PERCENTAGE);
									Sides[Side.Back].FitToView(this.m_cardDesignView, FIT_TO_VIEW_SCREEN_PERCENTAGE);
								}

                                break;
							}
					}

					if (this.CardDesignViewChanged != null)
					{
                        this.CardDesignViewChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// This property determines the number of sides that the card has.
		/// </summary>
		public CardNumberOfSides CardNumberOfSides
		{
			get { return m_numberOfSides; }
			set
			{
				// No change check: each assignment resets the view and raises
				// NumberOfSidesChanged; the count is stored first because the DualSide branch of
				// CardDesignView reads it.
				m_numberOfSides = value;
				// If the view already matches, for example Double while in the dual view,
				// CardDesignView ignores the assignment and no refit happens.
				if(m_numberOfSides==CardNumberOfSides.Single)
				{
					CardDesignView = CardView.FrontSide;
				}
				else
				{
					CardDesignView = CardView.DualSide;
				}

				// Back-side panels are listed only on a double-sided card.
				this.panelsNavBar1.ShowCardBackPanels = (m_numberOfSides == CardNumberOfSides.Double);
				this.panelsNavBar1.Refresh();

				if(this.NumberOfSidesChanged!=null)
				{
					this.NumberOfSidesChanged(this, EventArgs.Empty);
				}
			}
		}

        /// <summary>
        /// This property determines the physical size of the card
        /// </summary>
        public CardSize CardSize
        {
            get { return m_cardSizeType; }
            set
            {
                // No change check: every assignment is pushed to each side, redraws both surfaces
                // and raises CardSizeChanged.
                m_cardSizeType = value;

                foreach (AsCardSideControl side in m_cardSideList)
                {
                    side.CardSizeType = m_cardSizeType;
                }

                this.frontCardDesignSurface.Invalidate();
                this.backCardDesignSurface.Invalidate();

                if (this.CardSizeChanged != null)
                {
                    this.CardSizeChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// This property allows the size of a non-standard card to be specified
        /// </summary>
        public Size CustomCardSize
        {
            get { return m_customCardSize; }
            set
            {
                // Same steps as CardSize, and it raises the same CardSizeChanged event.
                m_customCardSize = value;

                foreach (AsCardSideControl side in m_cardSideList)
                {
                    side.CustomCardSize = m_customCardSize;
                }

                this.frontCardDesignSurface.Invalidate();
                this.backCardDesignSurface.Invalidate();

                if (this.CardSizeChanged != null)
                {
                    this.CardSizeChanged(this, EventArgs.Empty);
                }
            }
        }

		/// <summary>
		/// This property determines the orientation of the card.
		/// </summary>
		public CardOrientation Orientation
		{
			get { return m_cardOrientation; }
			set
			{
				// check to see if the orientation has indeed changed
				if (m_cardOrientation != value)
				{
					m_cardOrientation = value;
					// Landscape cards are stacked top and bottom (Horizontal false) and portrait
					// cards sit side by side, which SetSplitterInCenter relies on when it picks
					// height or width.
					Splitter.Horizontal = value != CardOrientation.Landscape;
					SetSplitterInCenter();
					foreach (AsCardSideControl side in m_cardSideList)
					{
						side.Orientation = m_cardOrientation == CardOrientation.Landscape ? 
                            CardSideOrientation.Landscape : CardSideOrientation.Portrait;
					}
					// After the sides change orientation the card is refitted, so a portrait card
					// is not shown at the landscape zoom.
					FitCardToView();
					
					if(this.CardOrientationChanged!=null)
					{
						this.CardOrientationChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// This property determines the units of measurement that graphics are drawn.
		/// </summary>
		public GraphicsUnit CardGraphicsUnit
		{
			get { return m_cardGraphicsUnit; }
			set
			{
				if (m_cardGraphicsUnit != value)
				{
					// The chained assignment updates the stored unit and both rulers, and each
					// side's grid spacing is then read in that unit.
					m_cardGraphicsUnit = this.backCardDesignSurface.RulerUnits = this.frontCardDesignSurface.RulerUnits = value;

					foreach (AsCardSideControl side in m_cardSideList)
					{
						side.GridSpaceUnits = m_cardGraphicsUnit;
					}

					this.backCardDesignSurface.Invalidate();
					this.frontCardDesignSurface.Invalidate();
				}
			}
		}

		/// <summary>
		/// Toggles the visibility of the settings window
		/// </summary>
		public bool SettingsWindowVisibility
		{
            // Reports true only for Visible; hiding through this setter uses AutoHide, so the
            // panel stays reachable from the right edge.
            get { return dockPanel1.Visibility == DockVisibility.Visible; }
            set { dockPanel1.Visibility = value ? DockVisibility.Visible : DockVisibility.AutoHide; }
		}

        public bool ShowIDirectorProperties
        {
            get { return this.iDirectorTabPage.PageVisible; }
            set { this.iDirectorTabPage.PageVisible = value; }
        }

        public CardPropertiesTabType ActiveSettingsTab
        {
            // The value is cast to and from the tab index, so the enum's values must follow the
            // order set in InitializeComponent: data fields 0, iDirector 1, panels 2.
            get { return (CardPropertiesTabType)this.xtraTabControl1.SelectedTabPageIndex; }
            set { this.xtraTabControl1.SelectedTabPageIndex = (int) value; }
        }

		#endregion

		internal DataSourceManager DataSourceManager
		{
			get { return this.m_dsManager; }
			set { this.m_dsManager = value; }
		}

		internal ITechnologyTree TechTree
		{
			get
			{
				// The technology bar serves as the tree that AddTechnology hands to TechList.
				return this.technologyNavBar1;
			}
		}

        /// <summary>
        /// This property stores a reference to the loggedIn user used to determine various security options
        /// </summary>
        internal ELBETO.AsureID.AppData.User LoggedInUser { get; set; }

        internal IDataManager IClassSeDataManager { get; set; }

        public bool MirrorFrontToBack
        {
            get { return m_mirrorFrontToBack; }
            set
            {
                // No change check: every assignment raises MirrorFrontToBackChanged.
                m_mirrorFrontToBack = value;

                if (this.MirrorFrontToBackChanged != null)
                {
                    this.MirrorFrontToBackChanged(this, EventArgs.Empty);
                }
            }
        }

        #region Card Side Indexing

        /// <summary>
        /// This is a class which allows access to the sides of this card using an indexed value or enumerator.
        /// </summary>
        /// <example>
        /// <para> //iterate through sides </para>
        /// <para> foreach(AsCardSideControl side in card) </para>
        /// <para> { </para>
        /// <para>     side.Scroll(Direction.Left); </para>
        /// <para> } </para>
        /// </example>
        public class CardSideIndexer
        {
            /// <summary>
            /// The owning control, whose side list is read on every index or enumeration.
            /// </summary>
            private AsDesignControl m_dc;

            internal CardSideIndexer(AsDesignControl dc)
            {
                this.m_dc = dc;
            }

            public AsCardSideControl this[Side index]
            {
                get
                {
                    // Front maps to list index 0 and Back to index 1; any other Side value yields
                    // null.
                    switch (index)
                    {
                        case Side.Front: return m_dc.m_cardSideList[FRONT_CARD_SIDE_INDEX];
                        case Side.Back: return m_dc.m_cardSideList[BACK_CARD_SIDE_INDEX];
                        default: return null;
                    }
                }
            }

            public IEnumerator<AsCardSideControl> GetEnumerator()
            {
                // A public GetEnumerator is enough for foreach over the indexer, even though the
                // class implements no enumerable interface.
                return m_dc.m_cardSideList.GetEnumerator();
            }
        }
		#endregion
        
        /// <summary>
        /// The Align names are aliases with the same underlying values, so AlignTop equals Top (0)
        /// and AlignMiddle equals Middle (5).
        /// </summary>
        public enum AlignDirection { Top, Bottom, Left, Right, Center, Middle,
            AlignTop = Top, AlignBottom = Bottom, AlignLeft = Left, AlignRight = Right, AlignCenter = Center, AlignMiddle = Middle }
		public enum Axis { Vertical, Horizontal}

        private void SetSplitterInCenter()
        {
            // A landscape card is stacked, so half the height is used: a splitter 600 high gets
            // position 300; a portrait card uses half the width, so 800 wide gives 400.
            if (this.Orientation == CardOrientation.Landscape)
                this.Splitter.SplitterPosition = this.Splitter.Height / 2;
            else
                this.Splitter.SplitterPosition = this.Splitter.Width / 2;
        }

        private void DockPanelVisibilityChangeSave()
        {
            bool isExist = false;
            List<string> list = new List<string>();
            DockVisibility visibility = dockPanel1.Visibility;
            string strVisibility = "Visibility";
            // Reads the whole record string; null or empty means nothing has been saved yet.
            string cardDesignPanelRecord = DA.Config.GetStringValue(_configKey);

            if (!String.IsNullOrEmpty(cardDesignPanelRecord))
            {
                string[] records = this.XmlToArray(cardDesignPanelRecord);

                for (int i = 0; i < records.Length; i++)
                {
                    if (!String.IsNullOrEmpty(records[i]))
                    {
                        // An existing Visibility record keeps the key text before its colon and
                        // gets the current visibility; every other non-empty record is kept and
                        // given its separator back.
                        if (records[i].Contains(strVisibility))
                        {
                            isExist = true;
                            string[] value = records[i].Split(':');
                            list.Add(String.Format("{0} : {1} |", value[0], dockPanel1.Visibility.ToString()));
                        }
                        else
                        {
                            list.Add(String.Format("{0} |", records[i]));
                        }
                    }
                }
            }

            // Without a stored Visibility record one is appended, so the key appears once; for
            // example "Visibility : AutoHide |" is written on a first save.
            if (!isExist)
            {
                list.Add(String.Format("{0} : {1} |", strVisibility, dockPanel1.Visibility.ToString()));
            }

            string cardDesignPanelRecordForSave = String.Empty;
            for (int i = 0; i < list.Count; i++)
            {
                cardDesignPanelRecordForSave += list[i];
            }

            // The whole string is rewritten, keeping records for other settings such as Size.
            DA.Config.Update(_configKey, cardDesignPanelRecordForSave);
        }

        // The panel's size is saved only once the saved one has been read: the layouts before (the
        // applet made, then placed in the main window) would save the designer's size over it.
        private bool m_dockInfoLoaded;

        ///<summary>
        /// This method loads some stored information about docking.
        ///</summary>
        public void LoadCardDesignDockInfo()
        {
            Dictionary<string, string> dockPanelLoadValues = new Dictionary<string, string>();
            string cardDesignPanelRecord = DA.Config.GetStringValue(_configKey);
            int width = 0;
            int height = 0;

            // The stored string is parsed by Global into key and value pairs; keys are matched by
            // substring, so any key containing "Width" sets the width.
            dockPanelLoadValues = Global.GetDockingPropertiesValueForLoad(cardDesignPanelRecord);

            if (dockPanelLoadValues.Count > 0)
            {
                foreach (var pair in dockPanelLoadValues)
                {
                    if (pair.Key.Contains("Visibility"))
                    {
                        TypeConverter dockVisibilityConverter = TypeDescriptor.GetConverter(typeof(DockVisibility));

                        // The stored text is turned back into a DockVisibility through its type
                        // converter, so it must be one of that enum's names, such as AutoHide.
                        this.dockPanel1.Visibility = (DockVisibility)dockVisibilityConverter.ConvertFromString(pair.Value);
                    }
                    else if (pair.Key.Contains("Width")) width = int.Parse(pair.Value);
                    else if (pair.Key.Contains("Height")) height = int.Parse(pair.Value);
                }

                // The size is applied only when both width and height were found and are non-zero;
                // int.Parse throws on a value that is not a plain integer.
                if (width != 0 && height != 0) this.dockPanel1.Size = new Size(width, height);
            }
            // Set even when nothing was stored, so later size changes are saved; the size
            // assignment above runs before this, so it does not save itself again.
            m_dockInfoLoaded = true;
        }

        private void dockPanel1_SizeChanged(object sender, EventArgs e)
        {
            var tempDockPanel = sender as DockPanel;

            // Size changes while the panel is Hidden, or before the saved size is loaded, are not saved.
            if (tempDockPanel != null && tempDockPanel.State != DockPanelState.Hidden && m_dockInfoLoaded)
            {
                List<string> list = new List<string>();
                bool isExist = false;
                string sizeRecord = "Size";
                string cardDesignPanelRecord = DA.Config.GetStringValue(_configKey);

                // The Size record is replaced, other non-empty records are kept, and the string is
                // written back, the same rewrite as DockPanelVisibilityChangeSave.
                if (!String.IsNullOrEmpty(cardDesignPanelRecord))
                {
                    string[] records = this.XmlToArray(cardDesignPanelRecord);

                    for (int i = 0; i < records.Length; i++)
                    {
                        if (!String.IsNullOrEmpty(records[i]))
                        {
                            if (records[i].Contains(sizeRecord))
                            {
                                isExist = true;
                                // The value is the Size's ToString text, for example "Size :
                                // {Width=200, Height=200} |".
                                list.Add(String.Format("{0} : {1} |", sizeRecord, dockPanel1.Size));
                            }
                            else
                            {
                                list.Add(String.Format("{0} |", records[i]));
                            }
                        }
                    }
                }

                if (!isExist)
                {
                    list.Add(String.Format("{0} : {1} |", sizeRecord, this.dockPanel1.Size));
                }

                string cardDesignPanelRecordForSave = String.Empty;
                for (int i = 0; i < list.Count; i++)
                {
                    cardDesignPanelRecordForSave += list[i];
                }

                DA.Config.Update(_configKey, cardDesignPanelRecordForSave);
            }
        }

        private string[] XmlToArray(string xmlData)
        {
            // Splits the record string on '|'; the trailing separator leaves a last empty element,
            // which the callers skip.
            return xmlData.Split('|');
        }

        public void PromptUserToChangeCustomCardSize()
        {
            using (CustomCardSizeForm frm = new CustomCardSizeForm())
            {
                // A Graphics for this control is needed for the unit conversions between Document
                // units and the form's unit.
                using (Graphics g = this.CreateGraphics())
                {
                    frm.UnitOfMeasurement = this.CardGraphicsUnit;
                    // A custom card starts from its stored size in Document units; any standard
                    // size starts the form from CR80, converted from inches to the form's unit.
                    frm.CardSize = this.CardSize == CardSize.Custom ?
                        UnitConverter.ConvertUnits(g, (SizeF)this.CustomCardSize, GraphicsUnit.Document, frm.UnitOfMeasurement) :
                        UnitConverter.ConvertUnits(g, CardSizeInfo.GetCardSizeInInches(CardSize.CR80), GraphicsUnit.Inch, frm.UnitOfMeasurement);

                    frm.StartPosition = FormStartPosition.CenterParent;
                    // The property action is pushed before the dialog opens, so an undo entry
                    // exists whether the user confirms or cancels.
                    this.ActionHandler.Push(new CardPropertyAction(this));

                    if (frm.ShowDialog(this.ParentForm) == DialogResult.OK)
                    {
                        // Document units are 1/300 inch, so entering 3.5 by 2 inches gives 1050 by
                        // 600; the cast to int drops any fraction.
                        SizeF customCardSizeFromPromptInDocumentUnits = UnitConverter.ConvertUnits(
                            g, frm.CardSize, frm.UnitOfMeasurement, GraphicsUnit.Document);

                        // For a card that is already custom only the dimensions the user changed
                        // are replaced, while a standard card takes both from the form.
                        CustomCardSize = new Size(
                            this.CardSize != CardSize.Custom || frm.CardWidthChanged ? (int)customCardSizeFromPromptInDocumentUnits.Width : CustomCardSize.Width,
                            this.CardSize != CardSize.Custom || frm.CardHeightChanged ? (int)customCardSizeFromPromptInDocumentUnits.Height : CustomCardSize.Height);
                    }
                    else if (this.CardSize != CardSize.Custom)
                    {
                        // Cancelling on a standard card still switches to custom, starting from
                        // the CR80 size in Document units.
                        CustomCardSize = CardSizeInfo.GetCardSizeInDocumentUnits(CardSize.CR80);
                    }

                    // The card always ends up Custom, whichever button closed the form; this also
                    // raises CardSizeChanged.
                    CardSize = CardSize.Custom;
                }
            }
        }

        public void HideLaserFunctionalities()
        {
            // Both surfaces are told to hide their laser functions.
            this.frontCardDesignSurface.HideLaserFunctionalities();
            this.backCardDesignSurface.HideLaserFunctionalities();
        }
	}
}
