/*
 * Implements one side of a card designer: a container that hosts a scrollable surface, paints onto
 * it the card background, grid, chip, design objects, frame and marquee, and routes that surface's
 * mouse, keyboard and drag-drop input back into editing actions. Design objects live in the layers
 * of a PrintPanelManager, while SelectedObjects, m_objFocus and m_objCapture track selection,
 * focus and mouse capture and are cleared together whenever an object is removed or a layer
 * changes. Mouse points go from pixels to scroll-adjusted pixels, then to Asure units through
 * ZoomFactor and AsureBounds, and then to card-relative coordinates by subtracting m_cardOrigin,
 * in that order, before hit testing or adding objects. User edits push undo actions onto
 * ActionHandler and queue data-field changes on DataFieldActionHandler, and backgrounds are kept
 * in a list keyed by ID from which one is chosen as CurrentBackground by visibility rules.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using ELBETO.AsureID;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Printing;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Nodes;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.CardDesign.Control.Properties;
using Objects = ELBETO.AsureID.Template.Objects;
using DataField = ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.CardDesign.Control
{   /// <summary>
    /// AsureID SDK Card Editor Graphical Control
    /// </summary>
    public partial class AsCardSideControl :  ContainerControl, ICardSide
    {
        /// <summary>
        /// Zoom steps used by ZoomIncrement. The step search walks this list by index and expects
        /// the next index to hold the next larger zoom, so entries must stay in ascending order.
        /// The field is public, static and mutable, so a change affects every card side at once.
        /// </summary>
        public static List<float> ZOOM_INCREMENT_LIST = new List<float> { 0.25f, 0.5f, 0.75f, 1f, 2f, 4f, 8f };

        /// <summary>
        /// A marquee smaller than this in both width and height (Asure units) is treated as a plain
        /// click: HandleAddObject gives the new object an empty size, and AddObject then uses the
        /// type's default size instead.
        /// </summary>
        internal static Size MARQUEE_OBJECT_ADD_MIN_SIZE = new Size(50, 50);
        /// <summary>
        /// Offset added to a clone's bounding rectangle so the clone lands down and to the right of
        /// its source instead of exactly on top of it.
        /// </summary>
        internal static Point CREATE_CLONE_OBJECT_OFFSET = new Point(50, 50);  

        /// <summary>
        /// Distance in pixels the mouse must travel from the click point in either axis before a
        /// press counts as a drag or marquee. With a click at (100,100), a move to (104,103) is
        /// still a click, while (106,100) starts a drag.
        /// </summary>
        internal static int nDragDelta = 5;

        /// <summary>
        /// Center keeps the middle of the visible area fixed while zooming; UpperLeft keeps the
        /// top-left scroll position, clamped at zero.
        /// </summary>
        internal enum ZoomStyle { Center, UpperLeft }

        /// <summary>
        /// About one pixel at 96 dpi (0.0104 × 96 ≈ 1); DrawGrid converts it into grid units to get
        /// a hairline pen width.
        /// </summary>
        const float ONE_PIXEL_PEN_WIDTH_IN_INCHES = 0.0104f;

        /// <summary>
        /// Used as the size of the arc box for each rounded corner, so the corner radius is half of
        /// it. The card outline path uses it in Asure units; DrawCardFrame converts it to pixels
        /// first.
        /// </summary>
        const int CARD_FRAME_CORNER_WIDTH = 45; // Rounded corner frame width.
        const int CARD_FRAME_WIDTH_IN_PIXELS = 2; // 2 pixel width.
        const float CARD_MARGIN_IN_INCHES = 0.25f; // Buffer space between card and client window.
        const int WATERMARK_BUFFER_IN_PIXELS = 20; // Buffer space between client window and watermark label.
        /// <summary>
        /// Alpha out of 255, used for the watermark label's backdrop, border and text colour, and
        /// also as the red, green and blue values of the lighter snap-line pen in DrawGrid.
        /// </summary>
        const int WATERMARK_BG_ALPHA = 196;
        const int WATERMARK_TEXT_ALPHA = 128;
        const float WATERMARK_ACTIVE_SIDE_PEN_WIDTH = 2.0f;
        const float WATERMARK_INACTIVE_SIDE_PEN_WIDTH = 1.0f;
        /// <summary>
        /// Under a Solo license a new data field is refused once eight counted data fields exist,
        /// because the check is count &gt;= 8.
        /// </summary>
        const int MAX_NUM_SOLO_DATAFIELDS = 8;

        /// <summary>
        /// Punctuation that EnterTextToStringField accepts in addition to ASCII letters and digits;
        /// every other character is ignored.
        /// </summary>
        private static List<char> m_validCharKeys = new List<char>(" ~`!@#$%^&*()_-+={}[]\\|:;\"'<,>.?/".ToCharArray());

        ELBETO.AsureID.Template.CardSize m_cardSizeType;
        /// <summary>
        /// Size used only when CardSizeType is Custom; it starts at the landscape CR80 size in
        /// document units.
        /// </summary>
        Size m_customCardSize = CardSizeInfo.GetCardSizeInDocumentUnits(ELBETO.AsureID.Template.CardSize.CR80Landscape);

        /// <summary>
        /// It is also the unit of the rectangle that CreateCardViewProperties reports to
        /// CardViewPropertiesChanged listeners.
        /// </summary>
        GraphicsUnit m_cardGraphicsUnit = GraphicsUnit.Inch; // Normally in inches. Could also be in millimeters for desktop system resolutions.
        /// <summary>
        /// Top-left corner of the card within the drawing surface, in Asure units. Design objects
        /// store coordinates relative to this point, and PointToCardCoordinates and
        /// CardToPointCoordinates add or subtract it.
        /// </summary>
        Point m_cardOrigin = new Point(Globals.Inch2Asure(250), Globals.Inch2Asure(250));
        /// <summary>
        /// Distance between the darker grid lines, measured in GridSpaceUnits.
        /// </summary>
        float m_nGridSpacing = 1.0f;
        /// <summary>
        /// Distance between the lighter snap lines, and the step SnapPoint rounds to, measured in
        /// GridSpaceUnits.
        /// </summary>
        float m_nGridSnapSize = 0.25f;
        /// <summary>
        /// Scale applied on top of 1:1 Asure-to-screen conversion; 1 means actual size, 2 means
        /// twice as large.
        /// </summary>
        float m_zoomFactor = 1.0f;
        /// <summary>
        /// Visible area in Asure units. Zoom recomputes it from the control's pixel size, so it
        /// shrinks as ZoomFactor grows.
        /// </summary>
        Rectangle m_asureBounds = DEFAULT_CARD_SURFACE_BOUNDS;
        Rectangle m_surfaceBounds = DEFAULT_CARD_SURFACE_BOUNDS; // Always in Asure units.
        bool m_drawGridLines = true;
        bool m_DrawFrame = true;
        ELBETO.AsureID.Template.CardSideOrientation m_orientation = ELBETO.AsureID.Template.CardSideOrientation.Horizontal;
        bool m_bDragging = false; // set to true when an object or group is just moved.
        Point m_ptDragStart; // where drag started
        /// <summary>
        /// Both m_ptDragStart and m_ptLastDrag are scroll-adjusted pixel points, not Asure units.
        /// m_ptLastDrag is also the last end point of the marquee.
        /// </summary>
        Point m_ptLastDrag; // last drag point (rel to m_ptDragStart)
        bool m_bSnap = false;
        /// <summary>
        /// Objects currently selected. They are also held by their layers, so removing one from
        /// this list doesn't remove it from the card. ActiveTool treats a polyline in the first
        /// slot as an insertion in progress.
        /// </summary>
        DesignObjectList m_selectedObjects = new DesignObjectList(10);
        bool m_processResizeEvents = true;

        ELBETO.AsureID.Template.Side m_side = ELBETO.AsureID.Template.Side.Front;
        /// <summary>
        /// Backgrounds keyed by ID. The key order decides which background DefaultBackground,
        /// SetCurrentBackground and non-edit painting pick first.
        /// </summary>
        SortedList<uint, Background> m_lstBG = new SortedList<uint, Background>();
        bool m_smartChip = false;
        /// <summary>
        /// Side that carries the smart chip. DrawChipInCard honours the chip location only when
        /// this is Front or Back.
        /// </summary>
        ELBETO.AsureID.Template.Side m_SmartCardSide;
        SmartCardChipControl.ChipLoaction m_smartCardChipLocation = SmartCardChipControl.ChipLoaction.Left;
        int m_watermarkHeightInPixels = 18; // "Front Side" and "Back Side" label font height.
        string m_watermarkFontName = "Impact";

        /// <summary>
        /// Holds one layer per panel type and, through them, every design object on this side;
        /// enumerating it yields AsDesignObjectLayer instances in drawing order.
        /// </summary>
        PrintPanelManager m_panelManager = null;

        // The control which will handle drawing of fields in data source tables.
        DataSourceManager m_dataSourceManager;

        /// <summary>
        /// Set on a left press over an object, or while an immediate insertion or a polyline runs,
        /// and cleared on mouse up unless a polyline still needs points.
        /// </summary>
        AsDesignObjectDrawn m_objCapture = null; // Object which has captured mouse input.
        AsDesignObjectDrawn m_objFocus = null; // Only 1 object can ever have focus

        CardActionHandler m_actionHandler;
        ELBETO.AsureID.Template.DataFieldActionHandler m_dataFieldActionHandler;
        /// <summary>
        /// Scroll-adjusted pixel point of the last left press. Null means no press is pending,
        /// which stops mouse moves from starting a marquee or a drag.
        /// </summary>
        Point? m_ptClick = null;

        /// <summary>
        /// Marquee mode is armed by a left press on empty space or with an add tool;
        /// m_bDrawingMarquee turns on only after the mouse moves past nDragDelta; m_bAddingPoly
        /// keeps capture alive between clicks while a line or polyline gets more points.
        /// </summary>
        bool m_bMarqueeMode = false;
        bool m_bDrawingMarquee = false;
        bool m_bAddingPoly = false;

        bool m_bShowProperties = false;
        /// <summary>
        /// True once a key has been typed into the selected static-text fields. The first typed key
        /// replaces the label text and later keys append. It is cleared by Return, Escape,
        /// deselection or hiding a layer.
        /// </summary>
        bool m_editingStringField = false;
        /// <summary>
        /// The child that does the real drawing and receives input. This control hosts it along
        /// with the front/back label and redirects CreateGraphics and Capture to it.
        /// </summary>
        XtraScrollableControl m_scrollableCardSurface = new XtraScrollableControl();
        LabelControl m_cardFrontBackLabel = new LabelControl();
        /// <summary>
        /// Manager handed to every popup BarButtonItem created in the constructor.
        /// </summary>
        BarManager popupMenuManager = new BarManager();

        /// <summary>
        /// True only while DoDragDrop runs for objects dragged off this surface. A drop that lands
        /// back here during that time is reported as cancelled instead of being pasted.
        /// </summary>
        bool m_dragAndDropInProgress = false;

        bool m_isActiveSide = false;

        Background m_currentBG = null;
        ELBETO.AsureID.Template.CardMode m_mode;

        // Popup menu items
        BarButtonItem itemPaste;
        BarButtonItem itemAddBackground;
        BarButtonItem itemModifyBackground;
        BarButtonItem itemRemoveBackground;
        BarButtonItem itemProperties;
        BarButtonItem itemCutObj;
        BarButtonItem itemCopyObj;
        BarButtonItem itemRemoveObj;
        BarButtonItem itemCreateClone;
        BarButtonItem itemToFront;
        BarButtonItem itemToBack;
        BarButtonItem itemAlignLeft;
        BarButtonItem itemAlignRight;
        BarButtonItem itemAlignTop;
        BarButtonItem itemAlignBottom;
        BarButtonItem itemAlignMiddle;
        BarButtonItem itemAlignCenter;
        BarButtonItem itemCenterVertical;
        BarButtonItem itemCenterHorizontal;
        BarSubItem itemLaserPen;
        /// <summary>
        /// Link of the laser pen submenu, added last to the object menu. HandleRightMouseDown
        /// removes the last link when laser functions are hidden.
        /// </summary>
        LinkPersistInfo _itemLaserPenLink;

        // Tools START
        Type m_typeAdding = null;
        ToolState m_toolState;
        /// <summary>
        /// Passed to every ShowProperties call so the property dialogs know whether to offer laser
        /// settings; when false, the laser pen entry is removed from the object menu.
        /// </summary>
        public bool LaserFunctionalitiesVisible { private get; set; }

        /// <summary>
        /// Supplies the default colours, line settings and font used for new shapes and text fields
        /// without a formatting template.
        /// </summary>
        ObjectPropertyHandler m_ObjPropertyHandler = null;

        #region Class Events

        /// <summary>
        /// These events are raised before the control handles the same surface events, and they
        /// pass the surface's unadjusted mouse arguments through unchanged.
        /// </summary>
        public event MouseEventHandler CardSideMouseMove;
        public event MouseEventHandler CardSideMouseDown;
        public event MouseEventHandler CardSideMouseUp;
        public event EventHandler CardSideMouseLeave;
        public event EventHandler CardSideMove;

        /// <summary>
        /// Events around objects dragged off this surface. Timeout fires when no DragDrop event
        /// arrives within the timer interval after a drop was requested.
        /// </summary>
        public event EventHandler<DragDropEventArgs> DragDropStarted;
        public event EventHandler<DragDropEventArgs> DragDropTimeout;
        public event EventHandler<DragDropEventArgs> DragDropCompleted;
        public event EventHandler<DragDropEventArgs> DragDropCancelled;

        public event EventHandler<CardViewPropertiesEventArgs> CardViewPropertiesChanged;
        public event EventHandler<ObjectModifiedEventArgs> ObjectModified;

        /// <summary>
        /// Fires in 2 circumstances:
        /// 1) When a user adds or deletes a background
        /// 2) When a user changes the current displayed background in the card.
        /// </summary>
        public event EventHandler<BackgroundModifiedEventArgs> BackgroundModified;

        public event EventHandler ObjectFocusChanged;
        public event EventHandler ObjectInsertAbandoned;
        /// <summary>
        /// Raised with the current selection whenever it is rebuilt by DeselectAll, Deselect,
        /// SelectObjects or hiding a layer.
        /// </summary>
        internal event EventHandler<ObjectsSelectedArgs> ObjectsSelected;
   
        #endregion Class Events

        #region Public Properties

      
        /// <summary>
        /// Walks up the parent chain and returns the first ancestor that implements ICard, or null
        /// when there is none. Many methods use the result without a null check, so the control
        /// must be placed inside an ICard to use them.
        /// </summary>
        public ICard Card
        {
            get
            {
                for (System.Windows.Forms.Control parentControl = this.Parent; parentControl != null; parentControl = parentControl.Parent)
                {
                    if (parentControl is ICard)
                        return parentControl as ICard;
                }
                return null;
            }
        }
     

        public List<ELBETO.AsureID.Template.Objects.TemplateObjectBackground> BackgroundObjects
        {
            // Builds a new list on each call, in background ID order. Adding to or removing from
            // the returned list doesn't change the control, but the template objects in it are the
            // live ones.
            get
            {
                List<ELBETO.AsureID.Template.Objects.TemplateObjectBackground> backgroundList = new List<ELBETO.AsureID.Template.Objects.TemplateObjectBackground>(BackgroundSortedList.Count);

                foreach (Background bg in BackgroundSortedList.Values)
                {
                    backgroundList.Add(bg.TemplateBackground);
                }

                return backgroundList;
            }
        }

        public CardPanelIndexer Panels
        {
            // Builds a new indexer on each call, with one CardPanel per layer in PanelManager
            // order, each filled with that layer's template objects in drawing order.
            get
            {
                CardPanelIndexer panels = new CardPanelIndexer();
                foreach (AsDesignObjectLayer panel in PanelManager)
                {
                    CardTemplate.CardPanel cardPanel = new CardTemplate.CardPanel(this, panel.PanelType);
                    foreach (AsDesignObjectDrawn designObj in panel)
                    {
                        cardPanel.Add(designObj.TemplateObjectVisual);
                    }
                    panels.Add(cardPanel);
                }

                return panels;
            }
        }

        public ReadOnlyCollection<ITemplateObjectVisual> TemplateObjects
        {
            // Snapshot of the template objects from every layer, visible or not, ordered by layer
            // and then by drawing order within each layer.
            get
            {
                ReadOnlyDesignObjectCollection designObjects = this.AllObjectList;
                List<ITemplateObjectVisual> template = new List<ITemplateObjectVisual>(designObjects.Count);
                foreach (AsDesignObjectDrawn designObj in designObjects)
                {
                    template.Add(designObj.TemplateObjectVisual);
                }
                return template.AsReadOnly();
            }
        }

        /// <summary>
        /// Returns the first design object found with the specified field name.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns>The design object found or null.</returns>
        public ITemplateObjectVisual FindDataObjectByFieldName(string fieldName)
        {
            // Only data containers are compared, case-sensitively, and the first match in layer
            // order wins. string.Equals with a null argument returns false, so a null name matches
            // nothing and the method returns null.
            foreach (ITemplateObjectVisual designObject in this.TemplateObjects)
            {
                if ((designObject is ITemplateDataContainer) && ((INamedObject)(designObject as ITemplateDataContainer)).FieldName.Equals(fieldName))
                    return designObject;
            }
            return null;
        }
  
        /// <summary>
        /// If there's a magstripe field type on the card, this returns true.
        /// </summary>
        public bool HasMagstripe
        {
            // True whenever MagstripeObject finds one, so it is false on the front side.
            get { return (MagstripeObject != null); }
        }

        /// <summary>
        /// If there's a magstripe field type on the card, this returns the template object.
        /// </summary>
        public Objects.TemplateObjectMagstripe MagstripeObject
        {
            // Looks the magstripe up through MagstripeDesignObject and returns its template
            // object, or null.
            get
            {
                AsDesignObjectMagstripe designObjMagstripe = MagstripeDesignObject;
                if (designObjMagstripe == null)
                    return null;
                return (designObjMagstripe.TemplateObject as Objects.TemplateObjectMagstripe);
            }
        }

        internal AsDesignObjectMagstripe MagstripeDesignObject
        {
            get 
            {
                // Only the back side is searched, so on a front-side control this returns null
                // even if a magstripe object is present there.
                if (this.Side == ELBETO.AsureID.Template.Side.Back)
                { 
                    foreach (AsDesignObjectDrawn objDesign in this.AllObjectList)
                    {
                        if (objDesign is AsDesignObjectMagstripe)
                            return objDesign as AsDesignObjectMagstripe;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// If there's a vision alignment field type on the card, this returns the template object.
        /// </summary>
        public Objects.TemplateObjectVisionAlignment VisionAlignment { get; set; }

        /// <summary>
        /// Returns true if card contains a "printable" object - ignores magstripes.
        /// </summary>
        public bool ContainsPrintableObject
        {
            get
            {
                // Returns on the first printable object; an empty card returns false.
                foreach (ITemplateObjectVisual objTemplate in TemplateObjects)
                {
                    if (!(objTemplate.NonPrintable))
                        return true;
                }
                return false;
            }
        }

        internal CardActionHandler ActionHandler
        {
            get { return m_actionHandler; }
            set { m_actionHandler = value; }
        }

        internal ELBETO.AsureID.Template.DataFieldActionHandler DataFieldActionHandler 
        {
            get { return m_dataFieldActionHandler; }
            set { m_dataFieldActionHandler = value; }
        }

        internal bool ShowPropertiesDialogs
        {
            get { return m_bShowProperties; }
            set { m_bShowProperties = value; }
        }
        /// <summary>
        /// Sorted by index int -> background
        /// </summary>
        public SortedList<uint, Background> BackgroundSortedList
        {
            get { return m_lstBG; }
            // The new list is announced through BackgroundModified first, and a current background
            // is chosen from it afterwards, so listeners still see the previous CurrentBackground.
            set
            {
                // Set the list to the new list (which could be to null). Set the current background to null.
                m_lstBG = value;

                // Fire the BackgroundModified event so everything updates from this list.
                FireBackgroundModifiedEvent();
                // Passing null makes SetCurrentBackground pick the first VisibleWithFocus
                // background, or else the first VisibleNoFocus one.
                SetCurrentBackground(null, true);
            }
        }

        /// <summary>
        /// The current background which has presence somewhere on the card.
        /// </summary>
        internal Background CurrentBackground
        {
            get { return m_currentBG; }
            set { m_currentBG = value; }
        }

        internal XtraScrollableControl ScrollableCardSurface
        {
            get { return m_scrollableCardSurface; }
        }

        internal AsDesignObjectDrawn FocusedObject
        {
            get { return m_objFocus; }
        }

        public ELBETO.AsureID.Template.CardSideOrientation Orientation 
        {
            get { return m_orientation; }
            set 
            {
                m_orientation = value;
                Invalidate();
            }
        }

        internal ObjectPropertyHandler ObjPropertyHandler
        {
            get { return m_ObjPropertyHandler; }
            set { m_ObjPropertyHandler = value; }
        }

        /// <summary>
        /// Select a available tool when the user clicks a design tool button
        /// or menu item.
        /// </summary>
        internal ToolState ActiveTool
        {
            get { return m_toolState; }
            // Switching to any tool other than Arrow while a polyline is the first selected object
            // completes that polyline first, which can open its properties dialog.
            set
            {
                if (SelectedObjects.Count > 0 && SelectedObjects[0] is AsDesignObjectPolyLine)
                {
                    if (value != ToolState.Arrow)
                    {
                        FinishDrawingPolyline(); 
                    }   
                }
                m_toolState = value;
                // Maps the tool to the design-object class the mouse handlers will build. Several
                // tools share a class; SetDefaultObjectAttributes later tells them apart by
                // reading ActiveTool.
                switch (m_toolState)
                {
                    case ToolState.Arrow:
                        TypeAdding = null;
                        break;
                    case ToolState.Barcode:
                        TypeAdding = typeof(AsDesignObjectBarcode);
                        break;
                    case ToolState.Ellipse:
                        TypeAdding = typeof(AsDesignObjectEllipse);
                        break;
                    case ToolState.Image:
                    case ToolState.Portrait:
                    case ToolState.Signature:
                    case ToolState.Fingerprint:
                        TypeAdding = typeof(AsDesignObjectImageField);
                        break;
                    case ToolState.Line:
                        TypeAdding = typeof(AsDesignObjectLine);
                        break;
                    case ToolState.Polyline:
                        TypeAdding = typeof(AsDesignObjectPolyLine);
                        break;
                    case ToolState.Rectangle:
                        TypeAdding = typeof(AsDesignObjectRectangle);
                        break;
                    case ToolState.Text:
                    case ToolState.DataField:
                        TypeAdding = typeof(AsDesignObjectStringField);
                        break;
                    case ToolState.CompoundField:
                        TypeAdding = typeof(AsDesignObjectCompoundField);
                        break;
                    // RichText and Magstripe leave TypeAdding unchanged, so the type set by the
                    // previous tool stays active.
                    case ToolState.RichText:
                    case ToolState.Magstripe:
                        break;
                }
            }
        }

        /// <summary>
        /// The current type selected to add. This is used in combination with the mouse actions
        /// to add different design objects.
        /// </summary>
        internal Type TypeAdding
        {
            // The type must derive from AsDesignObjectDrawn, offer a public static
            // CreateImmediate, and have a constructor taking (AsCardSideControl, ITemplateObject),
            // because the mouse handlers call all three through reflection.
            get { return m_typeAdding; }
            set { m_typeAdding = value; }
        }

        internal PrintPanelManager PanelManager
        {
            get { return m_panelManager; }
            private set { m_panelManager = value; }
        }

        internal DesignObjectList SelectedObjects
        {
            get { return m_selectedObjects; }
        }

        /// <summary>
        /// Rebuilt on every access. SetFocus and other frequent paths enumerate it on each call, so
        /// the cost grows with the number of objects.
        /// </summary>
        internal ReadOnlyDesignObjectCollection AllObjectList
        {
            get 
            {
                DesignObjectList objList = new DesignObjectList();
                foreach (AsDesignObjectLayer panel in m_panelManager)
                {
                    objList.AddRange(panel);
                }
                return objList.AsReadOnly(); 
            }
            
        }

        /// <summary>
        /// Only objects in visible layers that are printable. Hit testing and cursor lookup walk it
        /// from the end, so the object drawn last, on top, wins.
        /// </summary>
        internal ReadOnlyDesignObjectCollection VisibleObjectList
        {
            get
            {
                DesignObjectList objList = new DesignObjectList();
                foreach (AsDesignObjectLayer panel in m_panelManager)
                {
                    if (panel.Visible)
                    {
                        foreach (AsDesignObjectDrawn obj in panel)
                        {
                            if (!obj.NonPrintable)
                                objList.Add(obj);
                        }
                    }
                }
                return objList.AsReadOnly();
            }
        }

        /// <summary>
        /// Unlike VisibleObjectList it keeps non-printable objects; HandleDragSelect filters those
        /// out itself.
        /// </summary>
        internal ReadOnlyDesignObjectCollection ActiveObjectList
        {
            get
            {
                DesignObjectList objList = new DesignObjectList();
                foreach (AsDesignObjectLayer panel in m_panelManager)
                {
                    if (panel.Visible)
                        objList.AddRange(panel); // Note: This will also add NonPrintable objects like Magstripe.
                }
                return objList.AsReadOnly();
            }
        }

        /// <summary>
        /// Returns DesignObject information based on the GUID.
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        internal DesignObjectInfo GetDesignObjectInfoByGuid(uint guid)
        {
            // Linear search across every layer. Returns the object together with its panel type
            // and its index inside the layer, or null when no object has this GUID.
            AsDesignObjectDrawn objDesign;
            foreach (AsDesignObjectLayer panel in PanelManager)
            {
                for (int iObjIdx = 0; iObjIdx < panel.Count; iObjIdx++)
                {
                    objDesign = panel[iObjIdx];
                    if (objDesign.Guid == guid)
                    {
                        return new DesignObjectInfo(objDesign, panel.PanelType, iObjIdx);
                    }
                }
            }
            
            return null;
        }

        /// <summary>
        /// Copy made with each object's Clone. Undo actions are built from these copies so that
        /// later edits to the live objects don't change what undo restores.
        /// </summary>
        internal static DesignObjectList CloneDesignObjectList(DesignObjectList sourceList)
        {
            DesignObjectList retList = new DesignObjectList(sourceList.Count);
            foreach (AsDesignObjectDrawn obj in sourceList)
            {
                retList.Add((AsDesignObjectDrawn)obj.Clone());
            }
            return retList;
        }

        internal bool ObjectDragInProgress 
        {
            get { return m_bDragging; }
            set { m_bDragging = value; }
        }

        /// <summary>
        /// Use it to keep from getting a lot of zooming/scrolling
        /// resize'd events as the user tries to get the card to a good size.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        internal bool ProcessResizeEvents
        {
            // When false, resizing the surface no longer re-zooms, pulls the card back into view
            // or resets the scroll extents.
            get { return m_processResizeEvents; }
            set { m_processResizeEvents = value; }
        }

        internal int WatermarkHeightInPixels
        {
            get { return m_watermarkHeightInPixels; }
            set { m_watermarkHeightInPixels = value; }
        }

        internal string WatermarkFontName
        {
            get { return m_watermarkFontName; }
            set { m_watermarkFontName = value; }
        }

        internal bool IsActiveSide
        {
            get { return m_isActiveSide; }
            set { m_isActiveSide = value; }
        }

        internal DataSourceManager DataSourceManager
        {
            get { return m_dataSourceManager; }
            set { m_dataSourceManager = value; }
        }

        // Allow the individual user to determine if they want the display data or the label text in the field.
        private static bool? m_UseDefaultDataForCompoundFields = null;
        /// <summary>
        /// Read from configuration once and cached in a static field, so every card side shares it.
        /// Config_ConfigValueInternallyUpdated overwrites the cache when the setting changes.
        /// </summary>
        internal static bool ShowDataFieldsInCompoundFields 
        {
            get
            {
                if (!m_UseDefaultDataForCompoundFields.HasValue)
                {
                    m_UseDefaultDataForCompoundFields = AppData.DA.Config.GetBoolValue("CardDesignShowDataFieldsInCompoundFields");
                }
                return m_UseDefaultDataForCompoundFields.Value;
            }
            private set { m_UseDefaultDataForCompoundFields = value; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                 // Composited painting of the window and its children reduces flicker while the
                 // scrollable surface repaints.
                 cp.ExStyle |= 0x02000000;    // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }

        public Side SmartCardSide
        {
            get { return m_SmartCardSide; }
            set { m_SmartCardSide = value; }
        }

        public SmartCardChipControl.ChipLoaction SmartCardChipLocation
        {
            get { return m_smartCardChipLocation; }
            set { m_smartCardChipLocation = value; }
        }
        #endregion Public Properties

        #region Internal Properties

        public ELBETO.AsureID.Template.CardSize CardSizeType
        {
            get { return m_cardSizeType; }
            set
            {
                // The backdrop becomes twice the card's width and height, so a W×H card gets a
                // 2W×2H surface. Both SurfaceSizeInAsure and AsureBounds are replaced, which
                // discards the visible area a previous Zoom computed until the next zoom.
                m_cardSizeType = value;
                // The backdrop area is the "stated area" (or "cardsize*2").  
                // The card is placed in the bounds based upon UnitConverter translations.

                Rectangle bounds = new Rectangle(Point.Empty, new Size(CardSize.Width * 2, CardSize.Height * 2));
                this.SurfaceSizeInAsure = bounds;
                this.AsureBounds = bounds; // Added for keeping same size
                SetScrollbars();
            }
        }

        public Size CustomCardSize 
        { 
          get {return m_customCardSize;}
          // The value is always stored, but the surface is resized only when CardSizeType is
          // already Custom. Setting CardSizeType to Custom later picks up the stored value through
          // CardSize, so either order works.
          set { m_customCardSize = value;
                  if (CardSizeType == ELBETO.AsureID.Template.CardSize.Custom)
                  {
                      Rectangle bounds = new Rectangle(Point.Empty, new Size(value.Width * 2, value.Height * 2));
                      this.SurfaceSizeInAsure = bounds;
                      this.AsureBounds = bounds; // Added for keeping same size
                      SetScrollbars();
                  }
              }
        }

        public Size CardSize
        {
            get
            {
               // For a vertical side the width and height are swapped, so a 3000×2000 size becomes
               // 2000×3000.
               Size size = (CardSizeType == ELBETO.AsureID.Template.CardSize.Custom ? CustomCardSize : CardSizeInfo.GetCardSizeInDocumentUnits(CardSizeType));
               return (Orientation == CardSideOrientation.Horizontal ? size : new Size(size.Height, size.Width)); // Transposed if vertical card orientation
            }          
        }

        public GraphicsPath CardClipPath 
        { 
          // Creates a new path with its origin at (0,0) on every access. DrawBackground reads it
          // twice and so builds two paths.
          get {return CreateCardOutlineGraphicsPath();}
        }

        /// <summary>
        /// This is the origin (i.e. upper left corner pt).
        /// </summary>
        public Point CardOrigin
        {
            get { return m_cardOrigin; }
            set { m_cardOrigin = value; }
        }

        [System.ComponentModel.Category("Layout"),
        System.ComponentModel.Browsable(true)]
        public bool DrawGridLines
        {
            get { return m_drawGridLines; }
            set { m_drawGridLines = value; }
        }

        [System.ComponentModel.Category("Layout"),
        System.ComponentModel.Browsable(true)]
        public bool DrawChip
        {
            get { return m_smartChip; }
            set { m_smartChip = value; }
        }

        /// <summary>
        /// This is the unit used for the grid spacing.
        /// </summary>
        [System.ComponentModel.Category("Layout"),
        System.ComponentModel.Browsable(true)]
        public GraphicsUnit GridSpaceUnits
        {
            get { return m_cardGraphicsUnit; }
            set 
            {
                // Listeners are notified because the rectangle in CardViewPropertiesEventArgs is
                // expressed in this unit.
                m_cardGraphicsUnit = value;
                if (CardViewPropertiesChanged != null)
                    CardViewPropertiesChanged(this, CreateCardViewProperties());
            }
        }

        /// <summary>
        /// This is the spacing between each grid mark. Units determined by GridSpaceUnits property.
        /// </summary>
        [System.ComponentModel.Category("Layout"),
        System.ComponentModel.Browsable(true)]
        public float GridSpacing
        {
            // A value of 0 turns the grid off in DrawToGraphics.
            get { return m_nGridSpacing; }
            set { m_nGridSpacing = value; }
        }

        public float GridSnapSize
        {
            get { return m_nGridSnapSize; }
            set { m_nGridSnapSize = value; }
        }

        [System.ComponentModel.Category("Layout"),
        System.ComponentModel.Browsable(true)]
        public bool DrawFrame
        {
            get { return m_DrawFrame; }
            set { m_DrawFrame = value; }
        }

        public IEnumerable FieldsOfType(Type objtype)
        {
            // Lazy iterator over VisibleObjectList, so hidden layers and non-printable objects are
            // skipped. IsAssignableFrom also matches subclasses and interface implementers of
            // objtype.
            foreach (AsDesignObjectDrawn o in VisibleObjectList)
            {
                if (objtype.IsAssignableFrom(o.GetType()))
                    yield return o;
            }
        }

        public ELBETO.AsureID.Template.CardMode DisplayMode
        {
            get { return m_mode; }
            set
            {
                // Edit and Display draw the grid, chip, white backdrop and every object; other
                // modes honour display conditions. Every mode except Print also draws the frame.
                if (m_mode != value)
                {
                    m_mode = value;
                    Invalidate();
                }
            }
        }

        public bool SnapToGrid
        {
            get { return m_bSnap; }
            set { m_bSnap = value; }
        }

        /// <summary>
        /// Front or Back side of the card
        /// </summary>
        [System.ComponentModel.Category("Layout"),
        System.ComponentModel.Browsable(true),
        System.ComponentModel.Description("Front of Back side of the card")]
        public ELBETO.AsureID.Template.Side Side
        {
            get { return m_side; }
            set
            {
                m_side = value;
                // The label text follows the side so the corner label always names the side shown.
                m_cardFrontBackLabel.Text = (m_side == ELBETO.AsureID.Template.Side.Front ? Resources.CardFrontWatermarkText : Resources.CardBackWatermarkText);
            }
        }

        public float ZoomFactor
        {
            get { return m_zoomFactor; }
            set
            {
                // Only stores the value and notifies listeners; AsureBounds and the scroll extents
                // are left alone, so callers use Zoom to apply a new factor.
                m_zoomFactor = value;
                // Send the notification back to owner that the zoom factor has changed.
                if (CardViewPropertiesChanged != null)
                    CardViewPropertiesChanged(this, CreateCardViewProperties());
            }
        }

        /// <summary>
        /// The size and offset of the card in AsureID coordinates. 
        /// This will be modified when the card is zoomed.
        /// Not modified when card scrolls.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public Rectangle AsureBounds
        {
            get { return m_asureBounds; }
            set 
            {
                // Every change is reported to CardViewPropertiesChanged listeners together with
                // the zoom and the scroll offset.
                m_asureBounds = value;
                if (CardViewPropertiesChanged != null)
                    CardViewPropertiesChanged(this, CreateCardViewProperties());
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Point ScrollbarOffsetInPixels
        { get { return new Point(-ScrollableCardSurface.AutoScrollPosition.X, -ScrollableCardSurface.AutoScrollPosition.Y); } }

        [System.ComponentModel.Browsable(false)]
        public Point ScrollbarOffsetInAsure
        {
            // AutoScrollPosition reads negative when scrolled, so it is negated, divided by
            // ZoomFactor to undo the zoom, and converted from pixels to document units. A
            // 200-pixel scroll at zoom 2 becomes 100 pixels before conversion.
            get
            {
                using (Graphics g = CreateGraphics())
                {
                    PointF ptRet = UnitConverter.ConvertUnits(g, new PointF(-ScrollableCardSurface.AutoScrollPosition.X / ZoomFactor, -ScrollableCardSurface.AutoScrollPosition.Y / ZoomFactor), GraphicsUnit.Pixel, GraphicsUnit.Document);
                    return new Point((int)ptRet.X, (int)ptRet.Y);
                }
            }
        }

        public Rectangle ScrolledAsureBounds
        {
            // Visible area placed at the current scroll offset; MaxCardAreaInBounds and drag
            // handling compare the card against it.
            get { return new Rectangle(ScrollbarOffsetInAsure, AsureBounds.Size); }
        }
        
        /// <summary>
        /// The width/height of the card in AsureID units. This does not change when the card is zoomed or scrolled.
        /// </summary>
        public Rectangle SurfaceSizeInAsure
        {
            // Only the CardSizeType and CustomCardSize setters change it; zooming and scrolling
            // don't.
            get { return m_surfaceBounds; }
            set { m_surfaceBounds = value; }
        }

        /// <summary>
        /// Return the size of the backdrop area in pixels.
        /// </summary>
        internal Size SurfaceSizeInPixels
        {
            // The surface size is multiplied by ZoomFactor before conversion, so doubling the zoom
            // doubles the scrollable area in pixels.
            get
            {
                using (Graphics g = CreateGraphics())
                {
                    SizeF szRet = UnitConverter.ConvertUnits(g, new SizeF(SurfaceSizeInAsure.Width * ZoomFactor, SurfaceSizeInAsure.Height * ZoomFactor), GraphicsUnit.Document, GraphicsUnit.Pixel);
                    return szRet.ToSize();
                }
            }
        }

        #endregion Internal Properties

        #region Data member accessors
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.ReadOnly(true)]
        public AsDesignObjectLayer CurrentLayer
        {
            // Delegates to PanelManager, which the constructor creates, so this is only usable
            // after construction.
            get { return PanelManager.CurrentLayer; }
            private set { PanelManager.CurrentLayer = value; }
        }

        public Objects.TemplateObjectBackground DefaultBackground
        {
            get
            {
                // Returns a clone of the first background, in ID order, that isn't hidden, or null
                // when every background is hidden or the list is empty.
                foreach (Background background in m_lstBG.Values)
                {
                    if (background.BackgroundVisibility != FieldVisibility.Hide)
                        return (Objects.TemplateObjectBackground)((Objects.TemplateObjectVisualBase)background.TemplateBackground).Clone();
                }
                return null;
            }
        }

        private bool m_mirrorFrontToBack = false;
        public bool MirrorFrontToBack
        {
            get { return m_mirrorFrontToBack; }
            set { m_mirrorFrontToBack = value; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// A control built without arguments shows the front side.
        /// </summary>
        public AsCardSideControl() : this(ELBETO.AsureID.Template.Side.Front)
        {
        }

        /// <summary>
        /// A square whose side is twice the longer CR80 dimension, so it fits the card in either
        /// orientation. Static initialisers run before any instance exists, so the instance fields
        /// above see this value even though it is declared later.
        /// </summary>
        static private Rectangle DEFAULT_CARD_SURFACE_BOUNDS = new Rectangle(0, 0, 
            Math.Max(CardSizeInfo.GetCardSizeInDocumentUnits(ELBETO.AsureID.Template.CardSize.CR80Landscape).Width, CardSizeInfo.GetCardSizeInDocumentUnits(ELBETO.AsureID.Template.CardSize.CR80Landscape).Height) * 2, 
            Math.Max(CardSizeInfo.GetCardSizeInDocumentUnits(ELBETO.AsureID.Template.CardSize.CR80Landscape).Width, CardSizeInfo.GetCardSizeInDocumentUnits(ELBETO.AsureID.Template.CardSize.CR80Landscape).Height) * 2); 

        /// <summary>
        /// Constructor to accept card side as parameter.
        /// </summary>
        public AsCardSideControl(ELBETO.AsureID.Template.Side side)
        {
            // Creates the designer parts (timer, bar manager and both popup menus); the menu items
            // added below are linked into those menus, so this must run first.
            InitializeComponent();

            using (Graphics g = CreateGraphics())
            {
                m_scrollableCardSurface.AllowDrop = true;
                m_scrollableCardSurface.AutoScroll = true;

                // Initial scroll extent in pixels for the default surface at zoom 1. SetScrollbars
                // replaces it once a card size is set or a zoom is applied.
                m_scrollableCardSurface.AutoScrollMinSize = UnitConverter.ConvertUnits(g, new SizeF(this.SurfaceSizeInAsure.Width, this.SurfaceSizeInAsure.Height), GraphicsUnit.Document, GraphicsUnit.Pixel).ToSize();
                m_scrollableCardSurface.BackColor = Color.Gainsboro;
                m_scrollableCardSurface.Dock = DockStyle.Fill;
                // Painting and every input event happen on the scrollable child, so each of its
                // events is wired to a handler of this control.
                m_scrollableCardSurface.Paint += new PaintEventHandler(ScrollableCardSurface_Paint);
                this.Controls.Add(m_scrollableCardSurface);

                m_scrollableCardSurface.Enter += new EventHandler(ScrollableCardSurface_Enter);
                m_scrollableCardSurface.Leave += new EventHandler(ScrollableCardSurface_Leave);
                m_scrollableCardSurface.Move += new EventHandler(ScrollableCardSurface_Move);
                m_scrollableCardSurface.Resize += new EventHandler(ScrollableCardSurface_Resize);
                m_scrollableCardSurface.MouseMove += new MouseEventHandler(ScrollableCardSurface_MouseMove);
                m_scrollableCardSurface.MouseDown += new MouseEventHandler(ScrollableCardSurface_MouseDown);
                m_scrollableCardSurface.MouseUp += new MouseEventHandler(ScrollableCardSurface_MouseUp);
                m_scrollableCardSurface.MouseLeave += new EventHandler(ScrollableCardSurface_MouseLeave);
                m_scrollableCardSurface.MouseDoubleClick += new MouseEventHandler(ScrollableCardSurface_MouseDoubleClick);
                m_scrollableCardSurface.KeyPress += new KeyPressEventHandler(ScrollableCardSurface_KeyPress);
                m_scrollableCardSurface.KeyDown += new KeyEventHandler(ScrollableCardSurface_KeyDown);
                m_scrollableCardSurface.DragDrop += new DragEventHandler(ScrollableCardSurface_DragDrop);
                m_scrollableCardSurface.DragEnter += new DragEventHandler(ScrollableCardSurface_DragEnter);
                m_scrollableCardSurface.QueryContinueDrag += new QueryContinueDragEventHandler(ScrollableCardSurface_QueryContinueDrag);
                m_scrollableCardSurface.Scroll += new XtraScrollEventHandler(ScrollableCardSurface_Scroll);

                m_cardFrontBackLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                m_cardFrontBackLabel.BackColor = Color.FromArgb(WATERMARK_BG_ALPHA, Color.White);
                m_cardFrontBackLabel.BorderStyle = BorderStyles.Simple;
                m_cardFrontBackLabel.Appearance.BorderColor = Color.FromArgb(WATERMARK_BG_ALPHA, Color.Gray);
                m_cardFrontBackLabel.Appearance.ForeColor = Color.FromArgb(WATERMARK_BG_ALPHA, 40, 126, 245);
                // The watermark label's font is built from the configured name and height at
                // construction; later changes to those properties don't update it.
                m_cardFrontBackLabel.Appearance.Font = new Font(WatermarkFontName, WatermarkHeightInPixels);
                m_cardFrontBackLabel.Text = (side == Side.Back ? Resources.CardBackWatermarkText : Resources.CardFrontWatermarkText);
                this.Controls.Add(m_cardFrontBackLabel);
                m_cardFrontBackLabel.BringToFront();
                SizeF labelSize = g.MeasureString( m_cardFrontBackLabel.Text, m_cardFrontBackLabel.Appearance.Font);
                // Places the label WATERMARK_BUFFER_IN_PIXELS in from the lower-right corner of
                // the surface as sized now; the bottom-right anchor keeps it there when the
                // control resizes.
                m_cardFrontBackLabel.Location = new Point((int)(m_scrollableCardSurface.Width - labelSize.Width - WATERMARK_BUFFER_IN_PIXELS), (int)(m_scrollableCardSurface.Height - labelSize.Height - WATERMARK_BUFFER_IN_PIXELS));
            }

            // Assigned directly instead of through the Side setter because the label text was
            // already chosen from the parameter above.
            m_side = side;
            
            // Each side gets its own property handler, so default colours and fonts chosen on one
            // side don't carry over to the other.
            ObjPropertyHandler = new ObjectPropertyHandler( this ); // Property manager for this active side, not shared amongst card sides (for now)
            // Layer events keep selection consistent: hiding a layer drops its selected objects
            // and changing the current layer clears selection.
            PanelManager = new PrintPanelManager();
            PanelManager.LayerVisibilityChanged += new EventHandler<LayerEventArgs>(Layers_LayerVisibilityChanged);
            PanelManager.CurrentLayerChanged += new EventHandler<LayerEventArgs>(Layers_CurrentLayerChanged);

            // Keeps the cached compound-field display setting in step with configuration changes
            // made elsewhere.
            AppData.DA.Config.ConfigValueInternallyUpdated += new AppData.ConfigValueUpdated(Config_ConfigValueInternallyUpdated);
            // The host paints double-buffered; the visible drawing is also buffered again in
            // ScrollableCardSurface_Paint.
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.Enabled = true;
            this.Visible = true;
            this.BackColor = Color.Transparent;
            // Background popup menu item. Enabled/disabled when the backgroundPopupMenu_BeforePopup event is fired.
            this.itemPaste = new BarButtonItem(popupMenuManager, Resources.PopupMenuBackgroundPaste);
            this.itemAddBackground = new BarButtonItem(popupMenuManager, Resources.PopupMenuBackgroundAdd);
            this.itemModifyBackground = new BarButtonItem(popupMenuManager, Resources.PopupMenuBackgroundModify);
            this.itemRemoveBackground = new BarButtonItem(popupMenuManager, Resources.PopupMenuBackgroundRemove);
            this.itemPaste.ItemClick += new ItemClickEventHandler(itemPaste_ItemClick);
            this.itemAddBackground.ItemClick += new ItemClickEventHandler(itemAddBackground_ItemClick);
            this.itemModifyBackground.ItemClick += new ItemClickEventHandler(this.itemModifyBackground_ItemClick);
            this.itemRemoveBackground.ItemClick += new ItemClickEventHandler(this.itemRemoveBackground_ItemClick);
            // The true flag on a link starts a new group, so a separator is drawn before Add
            // background.
            this.backgroundPopupMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] 
			{
				new LinkPersistInfo(this.itemPaste), 
				new LinkPersistInfo(this.itemAddBackground, true),
				new LinkPersistInfo(this.itemModifyBackground), 
				new LinkPersistInfo(this.itemRemoveBackground)
			});
            
            // Object popup menu items. Enabled/disabled when the objectPopupMenu_BeforePopup event is fired.
            this.itemProperties = new BarButtonItem(popupMenuManager, Resources.PopupMenuObjectProperties);
            this.itemCutObj = new BarButtonItem(popupMenuManager, Resources.PopupMenuObjectCut);
            this.itemCopyObj = new BarButtonItem(popupMenuManager, Resources.PopupMenuObjectCopy);
            this.itemCreateClone = new BarButtonItem(popupMenuManager, Resources.CreateClone);

            this.itemRemoveObj = new BarButtonItem(popupMenuManager, Resources.PopupMenuObjectRemove);
            this.itemToFront = new BarButtonItem(popupMenuManager, Resources.PopupMenuObjectBringToFront);
            this.itemToBack = new BarButtonItem(popupMenuManager, Resources.PopupMenuObjectSendToBack);
            this.itemAlignLeft = new BarButtonItem(popupMenuManager, Resources.PopupMenuObjectAlignLefts);
            this.itemAlignRight = new BarButtonItem(popupMenuManager, Resources.PopupMenuObjectAlignRights);
            this.itemAlignTop = new BarButtonItem(popupMenuManager, Resources.PopupMenuObjectAlignTops);
            this.itemAlignBottom = new BarButtonItem(popupMenuManager, Resources.PopupMenuObjectAlignBottoms);
            this.itemAlignCenter = new BarButtonItem(popupMenuManager, Resources.PopupMenuObjectAlignCenters);
            this.itemAlignMiddle = new BarButtonItem(popupMenuManager, Resources.PopupMenuObjectAlignMiddles);
            this.itemCenterHorizontal = new BarButtonItem(popupMenuManager, Resources.PopupMenuObjectCenterHorizontally);
            this.itemCenterVertical = new BarButtonItem(popupMenuManager, Resources.PopupMenuObjectCenterVertically);
            this.itemLaserPen = new BarSubItem(popupMenuManager, Resources.LaserPen);

            this.itemProperties.ItemClick += new ItemClickEventHandler(itemProperties_ItemClick);
            this.itemCutObj.ItemClick += new ItemClickEventHandler(itemCutObj_ItemClick);
            this.itemCopyObj.ItemClick += new ItemClickEventHandler(itemCopyObj_ItemClick);
            this.itemCreateClone.ItemClick += new ItemClickEventHandler(itemCreateClone_ItemClick);

            this.itemRemoveObj.ItemClick += new ItemClickEventHandler(itemRemoveObj_ItemClick);
            this.itemToFront.ItemClick += new ItemClickEventHandler(itemToFront_ItemClick);
            this.itemToBack.ItemClick += new ItemClickEventHandler(itemToBack_ItemClick);
            this.itemAlignLeft.ItemClick += new ItemClickEventHandler(itemAlignLeft_ItemClick);
            this.itemAlignRight.ItemClick += new ItemClickEventHandler(itemAlignRight_ItemClick);
            this.itemAlignTop.ItemClick += new ItemClickEventHandler(itemAlignTop_ItemClick);
            this.itemAlignBottom.ItemClick += new ItemClickEventHandler(itemAlignBottom_ItemClick);
            this.itemAlignCenter.ItemClick += new ItemClickEventHandler(itemAlignCenter_ItemClick);
            this.itemAlignMiddle.ItemClick += new ItemClickEventHandler(itemAlignMiddle_ItemClick);
            this.itemCenterHorizontal.ItemClick += new ItemClickEventHandler(itemCenterHorizontal_ItemClick);
            this.itemCenterVertical.ItemClick += new ItemClickEventHandler(itemCenterVertical_ItemClick);

            this.itemLaserPen.Popup += new EventHandler(this.ItemLaserPen_Popup);
            // Placeholder so the submenu has an entry before ItemLaserPen_Popup clears and refills
            // it.
            this.itemLaserPen.AddItem(new BarButtonItem());

            this.objectPopupMenu.LinksPersistInfo.AddRange( new LinkPersistInfo[] 
            {
			    new LinkPersistInfo(this.itemProperties),
                new LinkPersistInfo(this.itemCutObj, true),
                new LinkPersistInfo(this.itemCopyObj)
		    });

            // The clone entry is offered only above the Lite license level;
            // objectPopupMenu_BeforePopup still enables or disables it per object.
            if (LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.Lite)
            {
                this.objectPopupMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[]
                {
                    new LinkPersistInfo(this.itemCreateClone),
                });
            }
            
            // Remove, the z-order pair, the six alignment entries and the two centering entries
            // each start a new group where the flag is true.
            this.objectPopupMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] 
            {
                new LinkPersistInfo(this.itemRemoveObj, true),
                new LinkPersistInfo(this.itemToFront, true),
                new LinkPersistInfo(this.itemToBack),
                new LinkPersistInfo(this.itemAlignLeft, true),
                new LinkPersistInfo(this.itemAlignRight),
                new LinkPersistInfo(this.itemAlignTop),
                new LinkPersistInfo(this.itemAlignBottom),
                new LinkPersistInfo(this.itemAlignCenter),
                new LinkPersistInfo(this.itemAlignMiddle),
                new LinkPersistInfo(this.itemCenterHorizontal, true),
                new LinkPersistInfo(this.itemCenterVertical)  
            });

            this._itemLaserPenLink = new LinkPersistInfo(this.itemLaserPen); 
            // Added last on purpose: HandleRightMouseDown removes the last link when laser
            // functions are hidden.
            this.objectPopupMenu.LinksPersistInfo.Add(this._itemLaserPenLink);

            // Laser functions start visible; owners set the property to false to hide the laser
            // pen entry and the laser settings in property dialogs.
            LaserFunctionalitiesVisible = true;
        }

        private void ItemLaserPen_Popup(object sender, EventArgs e)
        {
            // Rebuilt on every opening from the pen tables: text pens when a string field has
            // focus, image pens for any other focused object. The pen already assigned is shown
            // disabled, and each entry stores its pen ID in Tag for Item_ItemClick.
            itemLaserPen.ClearLinks();
            if (this.m_objFocus is AsDesignObjectStringField)
            {
                AppData.DA.LaserTextPens laserTextPens = new AppData.DA.LaserTextPens();
                laserTextPens.Open(false);
                foreach (AppData.LaserTextPen laserTextPen in laserTextPens.GetList())
                {
                    BarButtonItem laserTextPenItem = new BarButtonItem();
                    laserTextPenItem.Manager = barManager1;
                    laserTextPenItem.Caption = laserTextPen.Name;
                    laserTextPenItem.Tag = laserTextPen.ID;
                    
                    // Disabling the current pen keeps the user from reassigning the same pen.
                    if (m_objFocus.TemplateObjectVisual.PenId == laserTextPen.ID)
                        laserTextPenItem.Enabled = false;
                    
                    laserTextPenItem.ItemClick += this.Item_ItemClick;
                    itemLaserPen.AddItem(laserTextPenItem);
                }
            }
            else
            {
                AppData.DA.LaserImagePens laserImagePens = new AppData.DA.LaserImagePens();
                laserImagePens.Open(false);
                foreach (AppData.LaserImagePen laserImagePen in laserImagePens.GetList())
                {
                    BarButtonItem laserImagePenItem = new BarButtonItem();
                    laserImagePenItem.Manager = barManager1;
                    laserImagePenItem.Caption = laserImagePen.Name;
                    laserImagePenItem.Tag = laserImagePen.ID;
                    
                    if (m_objFocus.TemplateObjectVisual.PenId == laserImagePen.ID)
                        laserImagePenItem.Enabled = false;
                    
                    laserImagePenItem.ItemClick += this.Item_ItemClick;
                    itemLaserPen.AddItem(laserImagePenItem);
                }
            }
        }

        private void Item_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Assigns the chosen pen to the focused object. The unboxing cast succeeds only when
            // the ID stored in Tag is a long.
            m_objFocus.TemplateObjectVisual.PenId = (long)e.Item.Tag;
        }
        #endregion

        #region Implementation of ICardSide

        private void DrawChipInCard(Graphics gr)
        {
            // Draws the chip bitmap 0.5 inch square at fixed inch offsets from the card origin.
            // Horizontal cards use (2.51, 0.94) for a right chip and (0.31, 0.7) otherwise;
            // vertical cards rotate the bitmap and use (0.94, 0.31) for a left chip and (0.7,
            // 2.51) otherwise. The choice follows Card.Orientation, not this side's Orientation.
            GraphicsState gs = gr.Save();

            // Switches the graphics to Asure units with zoom and the AsureBounds offset applied;
            // the state saved just above is restored at the end.
            Globals.SetToAsureUnits(gr, ZoomFactor, AsureBounds);
            Image bmp = new Bitmap( Properties.Resources.Chip );
            // When the chip side is neither Front nor Back, the location setting is ignored and
            // the default position for the orientation is used.
            bool chipOnCardSide = (m_SmartCardSide == ELBETO.AsureID.Template.Side.Front || m_SmartCardSide == ELBETO.AsureID.Template.Side.Back);
            
            if ( Card.Orientation == CardOrientation.Horizontal )
            {
                if (chipOnCardSide && m_smartCardChipLocation == SmartCardChipControl.ChipLoaction.Right)
                {
                    gr.TranslateTransform(m_cardOrigin.X, m_cardOrigin.Y);
                    float w = ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Horizontal, 0.5f, GraphicsUnit.Document);
                    float h = ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Vertical, 0.5f, GraphicsUnit.Document);
                    float x = ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Horizontal, 2.51f, GraphicsUnit.Document);
                    float y = ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Vertical, 0.94f, GraphicsUnit.Document);

                    gr.DrawImage(bmp, x, y, w, h);
                }
                else
                {
                    gr.TranslateTransform(m_cardOrigin.X, m_cardOrigin.Y);
                    float w = ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Horizontal, 0.5f, GraphicsUnit.Document);
                    float h = ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Vertical, 0.5f, GraphicsUnit.Document);
                    float x = ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Horizontal, 0.31f, GraphicsUnit.Document);
                    float y = ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Vertical, 0.7f, GraphicsUnit.Document);

                    gr.DrawImage(bmp, x, y, w, h);
                }
            }
            else if (Card.Orientation == CardOrientation.Vertical)
            {
                if (chipOnCardSide && m_smartCardChipLocation == SmartCardChipControl.ChipLoaction.Left)
                {
                    // Rotate90FlipX turns the bitmap 90 degrees clockwise and then mirrors it
                    // horizontally, so the chip image lies across the narrow card.
                    bmp.RotateFlip(RotateFlipType.Rotate90FlipX); // Rotate -90 degree

                    gr.TranslateTransform(m_cardOrigin.X, m_cardOrigin.Y);
                    float w = ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Horizontal, 0.5f, GraphicsUnit.Document);
                    float h = ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Vertical, 0.5f, GraphicsUnit.Document);
                    float x = ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Horizontal, 0.94f, GraphicsUnit.Document);
                    float y = ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Vertical, 0.31f, GraphicsUnit.Document);
                    gr.DrawImage(bmp, x, y, w, h);
                }
                else    // Chip on Right for Vertical Orientation
                {
                    bmp.RotateFlip(RotateFlipType.Rotate90FlipX); // Rotate -90 degree

                    gr.TranslateTransform(m_cardOrigin.X, m_cardOrigin.Y);
                    float w = ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Horizontal, 0.5f, GraphicsUnit.Document);
                    float h = ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Vertical, 0.5f, GraphicsUnit.Document);
                    float x = ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Horizontal, 0.7f, GraphicsUnit.Document);
                    float y = ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Vertical, 2.51f, GraphicsUnit.Document);
                    gr.DrawImage(bmp, x, y, w, h);
                }
            }
            gr.Restore(gs);
        }

        /// <summary>
        /// Grid (crosshair style)
        /// </summary>
        /// <param name="gr"></param>
        private void DrawGrid(Graphics gr)
        {
            // Draws vertical and horizontal lines every GridSnapSize across the surface, using the
            // dark pen for lines on a GridSpacing multiple and the light pen otherwise. Lines are
            // measured from the card origin, so one falls exactly on the card's top-left edge. Any
            // exception is shown in a message box and painting continues.
            try
            {
                GraphicsState gs = gr.Save();
                Globals.SetToAsureUnits(gr, ZoomFactor, AsureBounds);

                gr.SmoothingMode = SmoothingMode.None;

                // The clip is set to the card outline shifted to the card origin, then the
                // transform is put back. The clip stays in force after the transform changes
                // below, so grid lines appear only inside the card.
                Matrix m = gr.Transform;
                gr.TranslateTransform( CardOrigin.X, CardOrigin.Y );
                gr.SetClip(this.CardClipPath);
                gr.Transform = m;

                Point[] ptUL = { new Point((int)gr.ClipBounds.Left, (int)gr.ClipBounds.Top), new Point((int)gr.ClipBounds.Width, (int)gr.ClipBounds.Height) };
                Globals.Pixel2Asure(gr, ptUL);
                Rectangle rCardArea = new Rectangle(ptUL[0], new Size(ptUL[1]));
                rCardArea.Inflate(2, 2);

                // Switches to the grid's own unit with the zoom as page scale, so the loop values
                // below are in GridSpaceUnits.
                gr.ResetTransform();
                gr.PageUnit = GridSpaceUnits;
                Globals.SetPageScale(gr, ZoomFactor);
                // Card origin converted into grid units; it sets where the line pattern starts on
                // each axis.
                float xOffset = UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Horizontal, UnitConverter.Asure2Inch(CardOrigin.X) / 1000, GridSpaceUnits);
                float yOffset = UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Vertical, UnitConverter.Asure2Inch(CardOrigin.Y) / 1000, GridSpaceUnits);

                float fGridDotRadius = this.GridSpacing;
                float fGridSnapRadius = this.GridSnapSize;
                float fOnePixelWidth;

                // Convert the pen width for the grid to the current page unit of the graphics.
                Globals.Pixel2Asure(gr, this.Size);
                // Width of about one pixel in grid units, divided by the zoom because the page
                // scale multiplies pen widths back up.
                fOnePixelWidth = UnitConverter.ConvertInchesToUnits(gr, System.Windows.Forms.Orientation.Horizontal, ONE_PIXEL_PEN_WIDTH_IN_INCHES, GridSpaceUnits);
                fOnePixelWidth /= ZoomFactor;

                // Convert current "client area" this control into the same units as the grid.
                SizeF szSurface = UnitConverter.ConvertUnits(gr, new SizeF(ScrollableCardSurface.DisplayRectangle.Width / ZoomFactor, ScrollableCardSurface.DisplayRectangle.Height / ZoomFactor), GraphicsUnit.Pixel, GridSpaceUnits);

                using (Pen pen = new Pen(Color.FromArgb(32, 32, 32), fOnePixelWidth))
                {
                    // Lines that fall on a grid spacing mark are drawn darker than the snap lines in between.
                    using (Pen penSnap = new Pen(Color.FromArgb(WATERMARK_BG_ALPHA, WATERMARK_BG_ALPHA, WATERMARK_BG_ALPHA), fOnePixelWidth))
                    {
                        Pen penTemp;
                        float offset = xOffset;
                        // Starting at the origin modulo the snap step puts a line exactly on the
                        // card edge. With an offset of 1.3 and a step of 0.25 the first line is at
                        // 0.05 and later lines follow at 0.30, 0.55 and so on, reaching 1.30.
                        float snapOffset = offset % fGridSnapRadius;
                        float diff;
                        // Tolerance of a tenth of the snap step absorbs floating-point drift when
                        // testing whether a line sits on a GridSpacing multiple. The second test
                        // catches remainders just under GridSpacing: with spacing 1 and step 0.25,
                        // T is 0.025 and a remainder of 0.999 counts as on-grid.
                        float T = fGridSnapRadius / 10;
                        for (float x = snapOffset; x < szSurface.Width; x += fGridSnapRadius)
                        {
                            // Lines left of the origin give negative remainders, since C# % keeps
                            // the sign of the dividend; the ±T test allows for that.
                            diff = (x - offset) % fGridDotRadius;
                            if ((diff < T && diff > -T) || (diff < fGridDotRadius + T && diff > fGridDotRadius - T))
                            {
                                penTemp = pen;
                            }
                            else
                            {
                                penTemp = penSnap;
                            }
                            gr.DrawLine(penTemp, x, 0, x, szSurface.Height);
                        }

                        offset = yOffset;
                        snapOffset = offset % fGridSnapRadius;
                        for (float y = snapOffset; y < szSurface.Height; y += fGridSnapRadius)
                        {
                            diff = (y - offset) % fGridDotRadius;
                            if ((diff < T && diff > -T) || (diff < fGridDotRadius + T && diff > fGridDotRadius - T))
                            {
                                penTemp = pen;
                            }
                            else
                            {
                                penTemp = penSnap;
                            }
                            gr.DrawLine(penTemp, 0, y, szSurface.Width, y);
                        }
                    }
                }

                gr.Restore(gs);
            }
            catch (Exception excpt)
            {
                MessageBox.Show(excpt.Message);
            }
        }
        #endregion

        private void DrawCardFrame(System.Drawing.Graphics gr)
        {
            // Paints a dark ring CARD_FRAME_WIDTH_IN_PIXELS wide around the card in pixel space,
            // so the frame keeps the same thickness at any zoom.
            GraphicsState gs = gr.Save();
            Globals.SetToAsureUnits(gr, ZoomFactor, AsureBounds);
            // Card size, origin, corner size and AsureBounds offset are converted to pixels while
            // the Asure transform is still active; the transform is dropped right after.
            Size cardSize = Globals.Asure2Pixel(gr, CardSize);
            Point cardOrigin = Globals.Asure2Pixel(gr, CardOrigin);
            Point cornerWidthCard = Globals.Asure2Pixel(gr, new Point(CARD_FRAME_CORNER_WIDTH, 0), false);
            Point asureBoundsLocation = Globals.Asure2Pixel(gr, this.AsureBounds.Location);

            gr.ResetTransform();
            gr.Flush(FlushIntention.Flush);
            gr.PageUnit = GraphicsUnit.Pixel;
            gr.PageScale = 1;
            // Shifting by the negative AsureBounds location in pixels reproduces the offset the
            // Asure transform applied, so the frame lines up with the card drawn before it.
            gr.TranslateTransform(-asureBoundsLocation.X, -asureBoundsLocation.Y);

            // The card outline inflated by the frame width and the card outline, filled together
            // with the path's alternate fill mode, paint only the frame around the card.
            GraphicsPath frame = CreateCardOutlineGraphicsPath(new Point(cardOrigin.X - CARD_FRAME_WIDTH_IN_PIXELS, cardOrigin.Y - CARD_FRAME_WIDTH_IN_PIXELS), new Size(cardSize.Width + CARD_FRAME_WIDTH_IN_PIXELS * 2, cardSize.Height + CARD_FRAME_WIDTH_IN_PIXELS * 2), cornerWidthCard.X);
            frame.AddPath(CreateCardOutlineGraphicsPath(cardOrigin, cardSize, cornerWidthCard.X), false);
            // Hard-coded color since PrintCardRegion.DarkSharp is defined in CardPrinting.dll
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(32, 32, 32)))
                TextDraw.FillPathWithoutOutline(gr, brush, frame);

            gr.Restore(gs);
        }

        private GraphicsPath CreateCardOutlineGraphicsPath()
        {
            return CreateCardOutlineGraphicsPath(new Point(0, 0), CardSize, CARD_FRAME_CORNER_WIDTH);
        }

        private GraphicsPath CreateCardOutlineGraphicsPath(Point origin, Size size, int cornerWidth)
        {
            // Builds a rounded rectangle from four quarter arcs going clockwise from the upper
            // left. GraphicsPath joins consecutive arcs in one figure with straight lines, giving
            // the top, right and bottom edges, and CloseFigure adds the left edge. cornerWidth is
            // the arc box size, so the radius is half of it.
            GraphicsPath path = new GraphicsPath();
            Rectangle r = new Rectangle(origin, size);
            Rectangle arc = new Rectangle(r.Left, r.Top, cornerWidth, cornerWidth);          // ul arc
            path.AddArc(arc, 180, 90);

            arc = new Rectangle(r.Right - cornerWidth, r.Top, cornerWidth, cornerWidth); // ur
            path.AddArc(arc, 270, 90);

            arc = new Rectangle(r.Right - cornerWidth, r.Bottom - cornerWidth, cornerWidth, cornerWidth); // lr
            path.AddArc(arc, 0, 90);

            arc = new Rectangle(r.Left, r.Bottom - cornerWidth, cornerWidth, cornerWidth); // ll
            path.AddArc(arc, 90, 90);

            path.CloseFigure();
            return path;
        }

        private void DrawObjects(Graphics gr)
        {
                // Paints each visible, non-empty layer's printable objects in layer order and
                // drawing order, then the focus frame. Edit and Display paint every object; other
                // modes skip objects whose display condition evaluates false. The FPanel layer is
                // drawn into its own bitmap, turned grayscale with the configured method and
                // copied onto the target.
                Bitmap fpanelImage = null;
                Graphics fpanelGfx = null;

                Region oldClip = gr.Clip;

                CardSideRenderInfo renderInfo = new CardSideRenderInfo(
                    this.DataSourceManager.DesignControl.TemplateDataFieldList,
                    this,
                    gr);
                // Read from configuration on every paint, so a change to the setting shows at the
                // next repaint.
                renderInfo.FpanelPrintMethod = (FpanelPrintMethod)AppData.DA.Config.GetIntValue("FpanelPrintMethod");
                renderInfo.ShowDataFieldsForCompoundFieldsInDesignMode = ShowDataFieldsInCompoundFields;

                GraphicsState interiorDrawState = gr.Save();
                Globals.SetToAsureUnits(gr, ZoomFactor, AsureBounds);
                // Objects store coordinates relative to the card, so the graphics is shifted by
                // the card origin before they paint.
                gr.TranslateTransform(m_cardOrigin.X, m_cardOrigin.Y); // Add the frame off by a bit.

                foreach (AsDesignObjectLayer panel in PanelManager)
                {
                    if (panel.Visible && panel.Count > 0)
                    {
                        if (panel.PanelType == ELBETO.AsureID.Template.PanelType.FPanel)
                        {
                            // The offscreen bitmap is sized to this control and set up with the
                            // same Asure transform and origin shift as the main graphics, so
                            // FPanel objects land in the same place.
                            fpanelImage = new Bitmap(this.Width, this.Height);
                            fpanelGfx = Graphics.FromImage(fpanelImage);
                            Globals.SetToAsureUnits(fpanelGfx, ZoomFactor, AsureBounds);
                            fpanelGfx.TranslateTransform(m_cardOrigin.X, m_cardOrigin.Y); // Add the frame off by a bit.
                            renderInfo.GraphicsContext = fpanelGfx;
                        }
                        else
                        {
                            renderInfo.GraphicsContext = gr;
                        }

                        foreach (AsDesignObjectDrawn designObject in panel)
                        {
                            if (designObject == null)
                                continue;

                            if (designObject.NonPrintable)
                                continue;

                            if (m_mode == ELBETO.AsureID.Template.CardMode.Edit || m_mode == ELBETO.AsureID.Template.CardMode.Display)
                            {
                                designObject.PaintMe(renderInfo);
                            }
                            else
                            {
                                if (designObject.DisplayCondition == null || designObject.DisplayCondition.Evaluate())
                                    designObject.PaintMe(renderInfo);
                            }
                        }

                        if (panel.PanelType == ELBETO.AsureID.Template.PanelType.FPanel)
                        {
                            // Draw the selected area of the fpanel layer onto the display bitmap using the specified gray scale technique
                            gr.ResetTransform();
                            // With the transform reset and display units, the grayscale bitmap is
                            // copied pixel for pixel onto the paint target at the same position it
                            // was drawn.
                            gr.PageUnit = GraphicsUnit.Display;
                            GraphicsUnit units = GraphicsUnit.Pixel;
                            RectangleF srcRect = fpanelImage.GetBounds(ref units);

                            // need a Rectangle for the destination, so convert the cliprect (x)
                            Rectangle destRect = new Rectangle(new Point((int)srcRect.X, (int)srcRect.Y), srcRect.Size.ToSize());
                            Bitmap temp = CardTemplate.CardPanel.GetGrayscaleFPanelImage(fpanelImage, renderInfo.FpanelPrintMethod);
                            gr.DrawImage(temp, destRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel);
                            // The grayscale copy, the offscreen graphics and the bitmap are
                            // disposed after each FPanel layer is composited.
                            temp.Dispose();
                            fpanelGfx.Dispose();
                            fpanelImage.Dispose();

                            // Restores the Asure transform and origin shift that the reset above
                            // removed, so later layers and the focus frame draw in the right
                            // place.
                            Globals.SetToAsureUnits(gr, ZoomFactor, AsureBounds);
                            gr.TranslateTransform(m_cardOrigin.X, m_cardOrigin.Y); // Add the frame off by a bit.
                        }
                    }
                }

                #region Draw Focus

                // Draw rubberband around object with focus..
                // The focus is set when the user selects an object.
                if (m_objFocus != null && m_objFocus.Focus)
                {
                    // Drawn last so it sits above every layer; it is skipped while the focused
                    // object has its Focus flag off, for example after the surface loses focus.
                    m_objFocus.DrawFrame(gr);
                }

                #endregion

                gr.Restore(interiorDrawState);
        }

        
        private void DrawBackground(Graphics gr)
        {
            // In Edit and Display the card shape is filled white and, unless the current
            // background is missing or hidden, that background is drawn on top. Other modes draw
            // only the first background in ID order whose condition is null or true, with no white
            // fill.
            GraphicsState gs = gr.Save();
            Globals.SetToAsureUnits(gr, ZoomFactor, AsureBounds);

            CardSideRenderInfo renderInfo = new CardSideRenderInfo(
                    this.DataSourceManager.DesignControl.TemplateDataFieldList,
                    this,
                    gr);

            if (m_mode == ELBETO.AsureID.Template.CardMode.Edit || m_mode == ELBETO.AsureID.Template.CardMode.Display)
            {
                if ((this.CurrentBackground != null) && (this.CurrentBackground.BackgroundVisibility != FieldVisibility.Hide))
                {
                    // The card-origin shift and clip used for the white fill are undone before
                    // DrawContent, so the background draws in plain Asure coordinates without the
                    // card clip.
                    GraphicsState interiorDrawState = gr.Save();
                    gr.TranslateTransform(m_cardOrigin.X, m_cardOrigin.Y); // Add the frame off by a bit.
                    gr.SetClip(this.CardClipPath);
                    gr.FillPath(Brushes.White, this.CardClipPath); // White backdrop always

                    gr.Restore(interiorDrawState);

                    CurrentBackground.DrawContent(renderInfo);
                }
                else
                {
                    // Draw the backdrop
                    gr.TranslateTransform(m_cardOrigin.X, m_cardOrigin.Y); // Add the frame off by a bit.
                    gr.SetClip(this.CardClipPath);
                    gr.FillPath(Brushes.White, this.CardClipPath);
                }
            }
            else
            {
                // Other modes. Draw the first background whose condition is met.
                foreach (Background bgObj in this.m_lstBG.Values)
                {
                    if (bgObj.DisplayCondition == null || bgObj.DisplayCondition.Evaluate())
                    {
                        bgObj.DrawContent(renderInfo);
                        break;
                    }
                }
            }

            gr.Restore(gs);
        }

        private void DrawWatermark(Graphics gr)
        {
            using (Font fnt = new Font(WatermarkFontName, WatermarkHeightInPixels))
            {
                string strWatermark;
                Point pt;
                SizeF szWatermarkString;
                Rectangle rWatermarkBounds;


                strWatermark = (Side == Side.Back ? Resources.CardBackWatermarkText : Resources.CardFrontWatermarkText);
                pt = new Point(ScrollableCardSurface.Size) - new Size(ScrollableCardSurface.AutoScrollPosition);
                szWatermarkString = gr.MeasureString(strWatermark, fnt, ScrollableCardSurface.Width, StringFormat.GenericDefault);

                rWatermarkBounds = new Rectangle(pt.X - (int)szWatermarkString.Width - WATERMARK_BUFFER_IN_PIXELS, pt.Y - (int)szWatermarkString.Height - WATERMARK_BUFFER_IN_PIXELS, (int)szWatermarkString.Width, (int)szWatermarkString.Height);


                using (SolidBrush watermarkBrush = new SolidBrush(Color.FromArgb(WATERMARK_BG_ALPHA, Color.White)))
                {
                    using (Pen watermarkPen = new Pen(Color.FromArgb(WATERMARK_BG_ALPHA, (IsActiveSide ? Color.Black : Color.Gray)), (IsActiveSide ? WATERMARK_ACTIVE_SIDE_PEN_WIDTH : WATERMARK_INACTIVE_SIDE_PEN_WIDTH)))
                    {
                        gr.SmoothingMode = SmoothingMode.AntiAlias;
                        watermarkPen.LineJoin = LineJoin.Round;
                        gr.FillRectangle(watermarkBrush, rWatermarkBounds);
                        gr.DrawRectangle(watermarkPen, rWatermarkBounds);

                        using (SolidBrush textBrush = new SolidBrush(Color.FromArgb((WATERMARK_TEXT_ALPHA / (IsActiveSide ? 1 : 2)), Color.FromArgb(40, 126, 245))))
                        {
                            gr.DrawString(strWatermark, fnt, textBrush, rWatermarkBounds.Location);
                        }
                    }
                }
            }
        }

        private Region ClipToFrame(Graphics gr)
        {
            if (m_mode != ELBETO.AsureID.Template.CardMode.Print)
            {

                Region oldClip = gr.Clip;

                Rectangle r = new Rectangle(new Point(0, 0), this.ClientSize);
                r.Height -= 3;
                r.Width -= 3;

                System.Drawing.Drawing2D.GraphicsPath p = new System.Drawing.Drawing2D.GraphicsPath();
                Rectangle arc = new Rectangle(r.Left, r.Top, CARD_FRAME_CORNER_WIDTH, CARD_FRAME_CORNER_WIDTH);          // ul arc
                p.AddArc(arc, 180, 90);

                arc = new Rectangle(r.Right - CARD_FRAME_CORNER_WIDTH, r.Top, CARD_FRAME_CORNER_WIDTH, CARD_FRAME_CORNER_WIDTH); // ur
                p.AddArc(arc, 270, 90);

                arc = new Rectangle(r.Right - CARD_FRAME_CORNER_WIDTH, r.Bottom - CARD_FRAME_CORNER_WIDTH, CARD_FRAME_CORNER_WIDTH, CARD_FRAME_CORNER_WIDTH); // lr
                p.AddArc(arc, 0, 90);

                arc = new Rectangle(r.Left, r.Bottom - CARD_FRAME_CORNER_WIDTH, CARD_FRAME_CORNER_WIDTH, CARD_FRAME_CORNER_WIDTH); // ll
                p.AddArc(arc, 90, 90);

                p.CloseFigure();

                Region clipRegion = new Region(p);
                gr.SetClip(p, CombineMode.Intersect);

                return oldClip;
            }
            else
                return null;
        }

        /// <summary>
        /// Event handler for handling when an object becomes selected/deselected 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DesignObjSelectionChanged(object sender, EventArgs e)
        {
            // When a focused object is deselected, focus passes to the first object still in
            // SelectedObjects, if any. Focus is cleared on the object first so this handler
            // doesn't act on it again.
            AsDesignObjectDrawn obj = (AsDesignObjectDrawn)sender;

            if (obj.Focus && !obj.Selected)
            {
                // Clear the focus status.
                IEnumerator enumerator = SelectedObjects.GetEnumerator();
                obj.Focus = false; // This object selection state has already been handled.
                
                if (enumerator.MoveNext())
                {
                    AsDesignObjectDrawn cdoNextSelectedObject = (AsDesignObjectDrawn)enumerator.Current;
                    SetFocus(cdoNextSelectedObject);
                }
            }
        }

        protected override void WndProc(ref System.Windows.Forms.Message msg)
        {
            // While no drag or marquee is active, messages with this number are consumed to zoom
            // one step: a positive WParam read as an int zooms in, anything else zooms out. They
            // don't reach the base handler, so the surface doesn't scroll for them.
            if (msg.Msg == 0x20A && !m_bDragging && !m_bDrawingMarquee)
            {
                if (unchecked((int)msg.WParam.ToInt64()) > 0)
                    ZoomIncrement(ZoomDirection.In);
                else
                    ZoomIncrement(ZoomDirection.Out);
            }
            else
            {
                base.WndProc(ref msg);
            }
        }

        protected override bool IsInputKey(Keys key)
        {
            // In Edit and Display the arrow keys count as input keys, so they reach this control
            // instead of moving focus to another control.
            if (DisplayMode == CardMode.Edit || DisplayMode == CardMode.Display)
            {
                if (key == Keys.Right || key == Keys.Left || key == Keys.Up || key == Keys.Down)
                {
                    return true;
                }
            }
            return base.IsInputKey(key);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Arrow keys nudge the selection 4 Asure units or, with nothing selected, scroll by
            // the surface's small change; Delete removes the selection. These keys are reported
            // handled in every display mode, so they never reach the base.
            switch (keyData)
            {
                case Keys.Right:
                    if (SelectedObjects.Count > 0)
                        NudgeSelectedObjects(new Size(4, 0));
                    else
                        ScrollOffset(ScrollOrientation.HorizontalScroll, ScrollableCardSurface.ScrollBarSmallChange);

                    return true;
                case Keys.Left:
                    if (SelectedObjects.Count > 0)
                        NudgeSelectedObjects(new Size(-4, 0));
                    else
                        ScrollOffset(ScrollOrientation.HorizontalScroll, -ScrollableCardSurface.ScrollBarSmallChange);
                    return true;
                case Keys.Up:
                    if (SelectedObjects.Count > 0)
                        NudgeSelectedObjects(new Size(0, -4));
                    else
                        ScrollOffset(ScrollOrientation.VerticalScroll, -ScrollableCardSurface.ScrollBarSmallChange);
                    return true;
                case Keys.Down:
                    if (SelectedObjects.Count > 0)
                        NudgeSelectedObjects(new Size(0, 4));
                    else
                        ScrollOffset(ScrollOrientation.VerticalScroll, ScrollableCardSurface.ScrollBarSmallChange);
                    return true;
                case Keys.Delete:
                    UserDeleteObjects(SelectedObjects);
                    return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            // Invalidating the host also invalidates the scroll surface, which does the actual
            // painting.
            m_scrollableCardSurface.Invalidate();
            base.OnInvalidated(e);
        }

        public new Graphics CreateGraphics()
        {
            // Hides Control.CreateGraphics so every unit conversion measures against the scroll
            // surface's device context; callers must dispose the result.
            return m_scrollableCardSurface.CreateGraphics();
        }

        protected bool Capture
        {
            // Mouse capture belongs to the scroll surface because that is where mouse events
            // arrive.
            get { return m_scrollableCardSurface.Capture; }
            set { m_scrollableCardSurface.Capture = value; }
        }

        #region Tools

        private void EnterTextToStringField(char keyPressed)
        {
            // Only ASCII letters, digits and the listed punctuation are accepted. Every selected
            // static-text field receives the key: the first accepted key after editing starts
            // replaces the whole label, later keys append. The editing flag is set even when no
            // static-text field is selected.
            if (m_validCharKeys.Contains(keyPressed) || ((keyPressed >= 'A') && (keyPressed <= 'Z') || (keyPressed >= 'a') && (keyPressed <= 'z') || (keyPressed >= '0') && (keyPressed <= '9')))
            {
                using (Graphics g = this.CreateGraphics())
                {
                    if (SelectedObjects.Count > 0)
                    {
                        foreach (AsDesignObject designObj in SelectedObjects)
                        {
                            if (designObj is AsDesignObjectStringField)
                            {
                                AsDesignObjectStringField strObj = designObj as AsDesignObjectStringField;
                                if (strObj.FieldType == ELBETO.AsureID.Template.DataField.DataFieldType.StaticText)
                                {
                                    string buil = strObj.LabelText;
                                    if (!m_editingStringField)
                                        buil = "";
                                    buil += keyPressed.ToString();
                                    strObj.LabelText = buil;
                                }
                            }
                        }
                    }
                }
                if (!m_editingStringField)
                    m_editingStringField = true;
            }
        }


        internal bool ShowObjectPropertiesDialog(AsDesignObjectDrawn cdo, bool newObjectInsertion, IPropertiesInfo objectSpecifics)
        {
            // Save object parameters for save/undo function and minimal invalidation
            IUndoRedoAction actionPrevObject = cdo.CreatePropertyModificationUndoAction(this);

            // Takes undo snapshots, records the data field's name and type, then opens the dialog.
            // On OK the undo record is pushed, and a plain data field whose name or type changed
            // gets a DataFieldModifiedAction queued plus a rename of the old name in technology
            // links, barcode field lists and all three magstripe tracks. Returns the dialog
            // result.
            string revertFieldName = "";
            ELBETO.AsureID.Template.DataField.DataFieldType revertFieldType = ELBETO.AsureID.Template.DataField.DataFieldType.NotDefined;
            if (cdo is IDesignObjectDataField)
            {
                IDesignObjectDataField _designObj = cdo as IDesignObjectDataField;
                // Copy of the name taken before the dialog can change it, for comparison
                // afterwards.
                revertFieldName = String.Copy(_designObj.FieldName);
                revertFieldType = _designObj.FieldType;
            }

            bool result = cdo.ShowProperties(newObjectInsertion, objectSpecifics, LaserFunctionalitiesVisible);
            if (result)
            {

                if (cdo is AsDesignObjectCompoundField)
                {
                    // store data field properties copy *before* properties modification
                    (actionPrevObject as CompoundFieldPropertiesAction).DataFieldActionStack =
                     (cdo as AsDesignObjectCompoundField).LastPropertiesDataFieldActions;
                }
                else if (cdo is IDesignObjectDataField)
                {
                    // Check for change to FieldName and DataFieldType in this design object
                    // so we can update the compound fields.
                    IDesignObjectDataField _designObj = cdo as IDesignObjectDataField;
                    if (!(revertFieldName.Equals(_designObj.FieldName)) || (revertFieldType != _designObj.FieldType))
                    {
                        DataFieldActionHandler.EnqueueAction(new ELBETO.AsureID.Template.DataFieldModifiedAction(revertFieldName, String.Copy(_designObj.FieldName), revertFieldType, _designObj.FieldType));


                        // Refresh and match any technology objects. Unlike compound fields, technology objects don't
                        // maintain a copy of their data fields.
                        foreach (ELBETO.AsureID.Template.ITemplateTechnology tobo in this.DataSourceManager.DesignControl.TechnologyObjects)
                        {
                            if (tobo != null)
                            {
                                ELBETO.AsureID.Template.ITemplateTechnology tObj = tobo;
                                // Show all technology apps
                                foreach (ELBETO.AsureID.Template.Objects.TechnologyApplicationInfo info in tObj.GetActiveApplicationInfoObjects())
                                {
                                    foreach (ELBETO.AsureID.Template.Objects.TechnologyFieldInfo field in tObj.GetApplicationFieldInfoObjects(info.ID))
                                    {
                                        // Compare field names - if the technology linked field name matches the order field, change it.
                                        if (field.LinkedDataFieldName == revertFieldName)
                                            tObj.UpdateLinkedDataField(info.ID, field.ID, _designObj.FieldName, (field.Writable ? FieldAccess.WriteOnly : FieldAccess.ReadOnly));
                                    }
                                }
                            }
                        }


                        // Refresh and match any barcode objects. Unlike compound fields and technology objects,
                        // barcode objects don't maintain a copy of their data fields.
                        // Barcode object has a list of string field names that need updating.
                        foreach (ITemplateObjectVisual designObj in this.Card.GetVisualObjects())
                        {
                            if (designObj is Objects.TemplateObjectBarcode)
                            {
                                // The list is changed in place, so the barcode's own field name
                                // list is updated.
                                List<string> list = (designObj as Objects.TemplateObjectBarcode).DataFieldNames;
                                for (int i = 0; i < list.Count; i++)
                                {
                                    if (list[i] == revertFieldName)
                                        list[i] = _designObj.FieldName;
                                }
                            }
                        }

                        if (this.Card.MagstripeObject != null)
                        {
                            this.Card.MagstripeObject.RenameTrackFields(Objects.TemplateObjectMagstripe.TrackNumber.Track1, revertFieldName, _designObj.FieldName);
                            this.Card.MagstripeObject.RenameTrackFields(Objects.TemplateObjectMagstripe.TrackNumber.Track2, revertFieldName, _designObj.FieldName);
                            this.Card.MagstripeObject.RenameTrackFields(Objects.TemplateObjectMagstripe.TrackNumber.Track3, revertFieldName, _designObj.FieldName);
                        }
                    }
                }
                ActionHandler.Push(actionPrevObject);

                if (!newObjectInsertion)
                    FireObjectModifiedEvent(cdo, ObjectAction.Modified);
            }

            // A magstripe left with a Blank position is removed whether or not the dialog was
            // confirmed.
            if (cdo is AsDesignObjectMagstripe && ((AsDesignObjectMagstripe)cdo).MagstripePosition == Objects.TemplateObjectMagstripe.StripePosition.Blank)
            {
                RemoveObject(cdo as AsDesignObjectMagstripe);
            }
            return result;
        }

        /// <summary>
        /// If this license only supports Solo mode, then you limit the number of fields that can be added by the user.
        /// </summary>
        /// <returns>true if solo license and field count is greater than allowed</returns>
        private bool SoloLicenseDataFieldLimitExceeded()
        {
            // Counts data fields in the design control's list, skipping background-image fields
            // and system field names. Returns true once the count reaches MAX_NUM_SOLO_DATAFIELDS,
            // so eight counted fields block a ninth. Other license levels always return false.
            if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Solo)
            {
                int dataFieldCount = 0;
                
                foreach (AsDesignObjectDrawn designObj in this.DataSourceManager.DesignControl.DesignObjectDataFieldList)
                {
                    // a few field types are "free"
                    if (designObj is AsDesignObjectImageField && (designObj as AsDesignObjectImageField).FieldType == ELBETO.AsureID.Template.DataField.DataFieldType.BackgroundImage)
                        continue;

                    if (designObj.TemplateObject is ITemplateDataContainer)
                    {
                        ITemplateDataContainer containerObject = designObj.TemplateObject as ITemplateDataContainer;

                        // System fields are not counted.
                        if (!Global.SystemFields.Contains(((INamedObject)containerObject).FieldName))
                            ++dataFieldCount;
                    }
                }

                if (dataFieldCount >= MAX_NUM_SOLO_DATAFIELDS)
                    return true;
            }
            
            return false;
        }

        private void itemProperties_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the dialog for the focused object only; nothing happens without focus.
            if (m_objFocus != null)
            {
                IPropertiesInfo propertiesInfo = PropertiesInfo.Default;
                ShowObjectPropertiesDialog(this.m_objFocus, false, propertiesInfo);
            }
        }

        private void itemCutObj_ItemClick(object sender, ItemClickEventArgs e)
        {
            Cut();
        }

        private void itemCopyObj_ItemClick(object sender, ItemClickEventArgs e)
        {
            Copy();
        }

        private void itemCreateClone_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Copies the selection, clears it, then for each data container that supports cloning
            // creates a template clone and adds it in the same panel, shifted by
            // CREATE_CLONE_OBJECT_OFFSET. Image clones become AsDesignObjectImageField, all others
            // AsDesignObjectStringField. Each clone gets its own undo record and queued data-field
            // add, and any error is shown in a message box.
            try
            {
                // Copied first because DeselectAll empties SelectedObjects.
                DesignObjectList cloneList = new DesignObjectList(SelectedObjects);
                DeselectAll(null);

                foreach (AsDesignObjectDrawn designObj in cloneList)
                {
                    if (designObj.TemplateObjectVisual is ITemplateDataContainer)
                    {
                        ITemplateDataContainer cloningObject = designObj.TemplateObjectVisual as ITemplateDataContainer;
                        
                        // Let Imaging objects do the cloning behavior, it's easier for barcode objects in that class
                        if (cloningObject.SupportsCloning)
                        {
                            ITemplateDataContainer cloneObj = cloningObject.CreateClone();
                            // Shift this slightly so you can see that it's cloned

                            Type type = (cloneObj is Objects.TemplateObjectImage ? typeof(AsDesignObjectImageField) : typeof(AsDesignObjectStringField));
                            Rectangle r = designObj.BoundingRect;
                            r.Offset(CREATE_CLONE_OBJECT_OFFSET);
                            // The undo record keeps a clone of the added object, not the live
                            // instance that stays on the card.
                            DesignObjectList list = new DesignObjectList(this.AddObject(type, r, cloneObj as ELBETO.AsureID.Template.ITemplateObject, designObj.Panel).Clone());
                            this.ActionHandler.Push(new CardObjectAction(CardActions.Added, this, list));
                            HandleDataFieldAddAction(this.DataFieldActionHandler, list);
                        }
                    }
                }
            }
            catch (Exception excpt)
            {
                MessageBox.Show("Error copying data to clipboard - " + excpt.Message);
            }
        }

        private void itemRemoveObj_ItemClick(object sender, ItemClickEventArgs e)
        {
            UserDeleteObjects(SelectedObjects);
        }

        private void itemToBack_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_objFocus != null)
            {
                MoveToBack(m_objFocus);
                // Repaints the object so any overlap with others shows the new order.
                m_objFocus.Invalidate(); // only necessary if there are any overlaps on the card screen
            }
        }

        private void itemToFront_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_objFocus != null)
            {
                // Reorders only within the current layer: removing and re-adding puts the object
                // last, so it draws on top and is hit first. An object in another layer stays
                // where it is.
                AsDesignObjectLayer layer = GetLayerFromObject(m_objFocus);
                if (layer != null)
                {
                    if (layer == this.CurrentLayer)
                    {
                        layer.Remove(m_objFocus);
                        layer.Add(m_objFocus);
                        m_objFocus.Invalidate(); // only necessary if there are any overlaps on the card screen
                    }
                }
            }
        }

        internal void MoveToBack(AsDesignObjectDrawn obj)
        {
            // Nothing moves when there is no object or no current layer.
            if (obj == null || this.CurrentLayer == null)
                return;

            AsDesignObjectLayer layer = GetLayerFromObject(obj);
            if (layer != null)
            {
                if (layer == this.CurrentLayer)
                {
                    layer.Remove(obj);
                    // Index 0 is drawn first, so the object ends up beneath every other object in
                    // its layer; like bringing to front, this only applies in the current layer.
                    layer.Insert(0, obj);
                }
            }
        }

        private void backgroundPopupMenu_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Paste is enabled only when the clipboard holds data under the List<ClipboardObject>
            // type name that CreateDragOrCopyObject writes.
            itemPaste.Enabled = System.Windows.Forms.Clipboard.ContainsData(typeof(List<ClipboardObject>).ToString());

            // m_objFocus may not be null even if the background is the last thing the user selected.
            itemModifyBackground.Enabled = itemRemoveBackground.Enabled = this.CurrentBackground != null;
        }

        private void objectPopupMenu_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // m_objFocus may not be null even if the background is the last thing the user selected.
            this.itemCutObj.Enabled = (m_objFocus != null && !(m_objFocus is AsDesignObjectMagstripe));
            this.itemCopyObj.Enabled = (m_objFocus != null && !(m_objFocus is AsDesignObjectMagstripe));
            // Cloning also needs a cloneable data container and Card.CardTemplate.MasterTemplateID
            // equal to 0.
            itemCreateClone.Enabled = (m_objFocus != null && m_objFocus.TemplateObject is ITemplateDataContainer && (m_objFocus.TemplateObject as ITemplateDataContainer).SupportsCloning && Card.CardTemplate.MasterTemplateID == 0);
            itemRemoveObj.Enabled = (m_objFocus != null);
            if (m_objFocus is AsDesignObjectStringField)
            {
                AsDesignObjectStringField tempObj = m_objFocus as AsDesignObjectStringField;
                // System fields can't be removed or cut, matching the check in
                // CheckObjectDeleteAllowed.
                if (Global.SystemFields.Contains(tempObj.FieldName))
                {
                    itemRemoveObj.Enabled = false;
                    this.itemCutObj.Enabled = false;
                }
            }
            if (m_objFocus is AsDesignObjectShape)
            {
                // Shapes have no laser pen, so the submenu is hidden for them.
                itemLaserPen.Visibility = BarItemVisibility.Never;
            }
            else
            {
                itemLaserPen.Visibility = BarItemVisibility.Always;
            }
            itemToFront.Enabled = (m_objFocus != null && !(m_objFocus is AsDesignObjectMagstripe));
            itemToBack.Enabled = (m_objFocus != null && !(m_objFocus is AsDesignObjectMagstripe));

            itemProperties.Visibility = (m_bShowProperties) ? BarItemVisibility.Always : BarItemVisibility.Never;
            
            // Enable the alignment items only if there is more than one card object on the selected object list
            int iSelectedCount = SelectedObjects.Count;
            // Aligning needs at least two selected objects; centering on the card works with a
            // single one.
            itemAlignLeft.Enabled = (iSelectedCount > 1);
            itemAlignRight.Enabled = (iSelectedCount > 1);
            itemAlignTop.Enabled = (iSelectedCount > 1);
            itemAlignBottom.Enabled = (iSelectedCount > 1);
            itemAlignCenter.Enabled = (iSelectedCount > 1);
            itemAlignMiddle.Enabled = (iSelectedCount > 1);
            itemCenterHorizontal.Enabled =  (iSelectedCount > 0);
            itemCenterVertical.Enabled = (iSelectedCount > 0);
        }

        private void itemPaste_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Paste();
        }

    
        private void ScrollableCardSurface_Leave(object sender, EventArgs e)
        {
            // Leaving the surface hides the focus frame but keeps the focused object, and entering
            // again restores the frame through SetFocus.
            if (m_objFocus != null)
                m_objFocus.Focus = false;
        }

        private void ScrollableCardSurface_Enter(object sender, EventArgs e)
        {
            if (m_objFocus != null)
                SetFocus(m_objFocus);
        }

        private void ScrollableCardSurface_KeyPress(object sender, KeyPressEventArgs e)
        {
            EnterTextToStringField(e.KeyChar);
        }

        private void ScrollableCardSurface_KeyDown(object sender, KeyEventArgs e)
        {
            Keys keyData = e.KeyCode;

            // Backspace trims the last character of each selected static-text field while editing;
            // Return ends editing; Escape ends an object drag, or otherwise ends editing.
            switch (keyData)
            {
                case Keys.Back:
                    if (m_editingStringField)
                    {
                        foreach (AsDesignObject designObj in SelectedObjects)
                        {
                            if (designObj is AsDesignObjectStringField)
                            {
                                AsDesignObjectStringField strObj = designObj as AsDesignObjectStringField;
                                if (strObj.FieldType == ELBETO.AsureID.Template.DataField.DataFieldType.StaticText)
                                {
                                    string buil = strObj.LabelText;
                                    // An empty label is left as it is.
                                    if (buil.Length > 0)
                                        strObj.LabelText = buil.Remove(buil.Length - 1, 1);
                                }
                            }
                        }
                    }
                    break;

                case Keys.Return:
                    if (m_editingStringField)
                        m_editingStringField = false;
                    break;

                case Keys.Escape:
                    if (m_bDragging)
                    {
                        // Cancel the move
                        EndDrag(true);
                        // Marking the key handled keeps Escape from also ending text editing or
                        // reaching other handlers.
                        e.Handled = true;
                    }
                    else if (m_editingStringField)
                    {
                        m_editingStringField = false;
                    }

                    break;
            }
        }

        /// <summary>
        /// Opens the properties of the object (or the current background) that was double clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScrollableCardSurface_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A double click first completes a polyline in progress. Only when none was in
                // progress does it open properties for the object under the pointer, or for the
                // current background when nothing was hit, and only in Edit or Display.
                if (!FinishDrawingPolyline())
                {
                    AsDesignObjectDrawn obj;
                    // Standard point path: add the scroll offset, convert pixels to Asure units,
                    // then HitTest subtracts the card origin.
                    AsDesignObjectDrawn.HitPos pos = HitTest(Pixel2Asure(AdjustMousePosForScrollbar(e.Location)), out obj);
                    if (DisplayMode == CardMode.Edit || DisplayMode == CardMode.Display)
                    {
                        if (pos == AsDesignObjectDrawn.HitPos.Inside && m_bShowProperties)
                        {
                            ShowObjectPropertiesDialog(obj, false, PropertiesInfo.Default);
                        }
                        else if (pos == AsDesignObjectDrawn.HitPos.None && this.CurrentBackground != null)
                        {
                            CurrentBGProperties();
                        }
                    }
                }
            }
        }

        private void ScrollableCardSurface_MouseUp(object sender, MouseEventArgs e)
        {
            // Resolves what the press started: ends an object drag, lets the captured object
            // report what the gesture did, or completes a marquee as either an insertion or a
            // selection. Capture is released in every case, and the captured object is forgotten
            // unless a polyline still needs points.
            if (CardSideMouseUp != null)
                CardSideMouseUp(this, e);

            m_bAddingPoly = false;

            if (m_bDragging && e.Button == MouseButtons.Left)
            {
                EndDrag(false);
            }
            else
            {
                if (Capture && m_objCapture != null)
                {
                    switch (m_objCapture.HandleMouseUp())
                    {
                        case MouseUpAction.ObjectAdded:
                            // A freshly drawn object gets its properties dialog. OK fires Add and
                            // pushes an undo record holding a clone; cancel removes the object.
                            if (m_objCapture.ShowProperties(true, PropertiesInfo.Default, LaserFunctionalitiesVisible))
                            {
                                FireObjectModifiedEvent(m_objCapture, ObjectAction.Add);
                                ActionHandler.Push(new CardObjectAction(CardActions.Added, this, new DesignObjectList(m_objCapture.Clone())));
                                break;
                            }
                            RemoveObject(m_objCapture);
                            break;
                        case MouseUpAction.ObjectSelected:
                            SelectedObjects.Add(m_objCapture);
                            SetFocus(m_objCapture);
                            break;
                        case MouseUpAction.ObjectDeselected:
                            SelectedObjects.Remove(m_objCapture);
                            RemoveFocus(m_objCapture);
                            break;
                        case MouseUpAction.ContinueResize:
                            // Keeps m_objCapture after this mouse up so the next clicks keep
                            // adding points.
                            m_bAddingPoly = true;
                            break;
                    }
                }
                else if (m_bMarqueeMode && e.Button == MouseButtons.Left)
                {
                    if (TypeAdding != null)
                    {
                        // Tools that create data fields are checked against the Solo limit first;
                        // a refusal shows a warning and raises ObjectInsertAbandoned without
                        // adding anything.
                        if (ActiveTool == ToolState.DataField || ActiveTool == ToolState.CompoundField ||
                            ActiveTool == ToolState.Portrait || ActiveTool == ToolState.Signature || ActiveTool == ToolState.Fingerprint)
                        {
                            if (SoloLicenseDataFieldLimitExceeded() == true)
                            {
                                XtraMessageBox.Show(Resources.SoloDataFieldLimitMessage, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                if (ObjectInsertAbandoned != null)
                                {
                                    ObjectInsertAbandoned(this, EventArgs.Empty);
                                }
                            }
                            else
                                HandleAddObject(e);
                        }
                        else
                            HandleAddObject(e);
                    }
                    else
                    {
                        HandleDragSelect(e);
                    }
                    // Clears marquee state and invalidates the last marquee rectangle so its
                    // outline disappears.
                    EndMarquee();
                }
                else
                {
                    // A plain click with nothing captured clears the pending press point.
                    m_ptClick = null;
                }
            }

            Capture = false;
            if (!m_bAddingPoly)
                m_objCapture = null;
        }

        private void ScrollableCardSurface_MouseMove(object sender, MouseEventArgs e)
        {
            // The order of checks decides the gesture: marquee drawing, then object drag, then,
            // with the pointer in Asure units, polyline tracking, resize or drag start for the
            // captured object, marquee start, and finally a cursor update.
            if (CardSideMouseMove != null)
                CardSideMouseMove(this, e);

            if (m_bDrawingMarquee)
            {
                DrawMarquee(AdjustMousePosForScrollbar(e.Location));
            }
            else if (m_bDragging)
            {
                HandleDrag(AdjustMousePosForScrollbar(e.Location));
            }
            else
            {
                Point ptPixels = AdjustMousePosForScrollbar(e.Location);
                Point pt = Pixel2Asure(ptPixels);

                // Motion counts as a drag once it passes nDragDelta pixels from the press in
                // either axis while Ctrl is up; Ctrl keeps the press a click.
                bool bMarqueeStart = m_ptClick.HasValue && ((System.Windows.Forms.Control.ModifierKeys & Keys.Control) == 0) && ((Math.Abs(ptPixels.X - m_ptClick.Value.X) > nDragDelta) || (Math.Abs(ptPixels.Y - m_ptClick.Value.Y) > nDragDelta));
                
                if (m_bAddingPoly && m_objCapture != null)
                {
                    m_objCapture.ProcessResize(PointToCardCoordinates(pt), System.Windows.Forms.Control.ModifierKeys, true /* true means bDragged */);
                }
                else if (Capture && m_objCapture != null)
                {
                    // ResizeResult.None with drag motion means the press was inside the object, so
                    // a move begins from the original press point. ResizeStarted pushes an undo
                    // snapshot before the first size change.
                    switch (m_objCapture.ProcessResize(PointToCardCoordinates(pt), System.Windows.Forms.Control.ModifierKeys, bMarqueeStart /* true means bDragged */))
                    {
                        case ResizeResult.None:
                            if (bMarqueeStart)
                            {
                                BeginDrag(m_ptClick.Value);
                                m_ptClick = null; // null out so the next mouse up doesn't process marquee or add
                            }
                            break;
                        case ResizeResult.ResizeStarted:
                            ActionHandler.Push(new CardObjectAction(CardActions.Modified, this, new DesignObjectList(m_objCapture.Clone())));
                            break;
                    }
                }
                else if (m_bMarqueeMode && bMarqueeStart)
                {
                    m_bDrawingMarquee = true;
                }
                else
                {
                    if (m_mode == CardMode.Edit || m_mode == CardMode.Display)
                        SetCursor(pt);
                }
            }
        }

        private void ScrollableCardSurface_MouseDown(object sender, MouseEventArgs e)
        {
            if (CardSideMouseDown != null)
                CardSideMouseDown(this, e);

            // Right presses pick a context menu; left presses either insert with the active tool
            // or hit-test for selection, moving and resizing.
            if (e.Button == MouseButtons.Right)
            {
                HandleRightMouseDown(AdjustMousePosForScrollbar(e.Location));
            }
            else if (e.Button == MouseButtons.Left)
            {
                if (TypeAdding != null)
                {
                    // Reflection call to a public static CreateImmediate, found on base classes
                    // too through FlattenHierarchy; every type put in TypeAdding must provide it.
                    bool isImmediate = (bool)TypeAdding.InvokeMember("CreateImmediate", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.InvokeMethod, null, null, new object[0]);

                    using (Graphics graph = CreateGraphics())
                    {
                        Globals.SetToAsureUnits(graph, ZoomFactor, AsureBounds);
                        Point pt = Globals.Pixel2Asure(graph, AdjustMousePosForScrollbar(e.Location), true);
                        // The press is snapped in card coordinates, shifted back by the origin and
                        // converted to pixels, so both insertion paths start on the snapped grid
                        // point.
                        Point snapToPt = SnapPoint(PointToCardCoordinates(pt), Size.Empty);
                        Point snapToAsure = Globals.Asure2Pixel(graph, CardToPointCoordinates(snapToPt), false);
                        if (isImmediate)
                        {
                            // Immediate types are created at once and may take mouse capture; the
                            // others start a marquee that sizes the object on mouse up.
                            AddObjectImmediate(snapToAsure, snapToPt, null);
                        }
                        else
                        {
                            BeginAddObject(snapToAsure);
                        }
                    }
                }
                else
                {
                    HandleLeftMouseDown(e);
                }
            }
        }

        private void ScrollableCardSurface_MouseLeave(object sender, EventArgs e)
        {
            if (CardSideMouseLeave != null)
                CardSideMouseLeave(this, e);
        }

        private void ScrollableCardSurface_Move(object sender, EventArgs e)
        {
            if (CardSideMove != null)
                CardSideMove(this, e);
        }

        /// <summary>
        /// Reset the ZoomFactor so that the full size of the card is visible within the ScrollableCardSurface
        /// </summary>
        private void ScrollableCardSurface_Resize(object sender, EventArgs e)
        {
            // Re-zooming at the same factor recomputes AsureBounds for the new size; then the card
            // is pulled back into view and the scroll extents reset.
            if (ProcessResizeEvents)
            {
                Zoom(ZoomFactor, ZoomStyle.UpperLeft);
                MaxCardAreaInBounds();
                SetScrollbars();
            }
        }

        private void ScrollableCardSurface_Scroll(object sender, DevExpress.XtraEditors.XtraScrollEventArgs e)
        {
            // Scrolling changes the visible rectangle that listeners are told about.
            if (CardViewPropertiesChanged != null)
                CardViewPropertiesChanged(this, CreateCardViewProperties());
        }

        private void ScrollableCardSurface_Paint(object sender, PaintEventArgs e)
        {
            // Draws the whole display rectangle into an offscreen bitmap and copies it at
            // AutoScrollPosition, so the full scrolled content is redrawn on every paint whatever
            // area was invalidated.
            Bitmap bm = new Bitmap(m_scrollableCardSurface.DisplayRectangle.Width, m_scrollableCardSurface.DisplayRectangle.Height);
            try
            {
                using (Graphics bmGraphics = Graphics.FromImage(bm))
                {
                    DrawToGraphics(bmGraphics);
                    e.Graphics.SetClip(m_scrollableCardSurface.DisplayRectangle);
                    e.Graphics.DrawImage(bm, m_scrollableCardSurface.AutoScrollPosition);
                }
            }
            finally
            {
                if (bm != null)
                    bm.Dispose();
            }
        }

        #endregion

        #region Background Management

        private void RemoveAllBackgrounds()
        {
            // Walks backwards because each removal shrinks the list. No undo records are made and
            // no new background is chosen, so CurrentBackground is cleared explicitly afterwards.
            for (int i = BackgroundSortedList.Count - 1; i >= 0; i--)
            {
                RemoveBackground(BackgroundSortedList.Values[i], false, false);
            }
            CurrentBackground = null;
        }

        public bool RemoveBackground(Background bg, bool resetDefaults, bool userAction)
        {
            // Returns false for null or an ID not in the list. A user action pushes an undo
            // snapshot of the list before removal. With resetDefaults a new current background is
            // chosen, replacing silently only for non-user calls.
            if (bg != null && m_lstBG.ContainsKey(bg.ID))
            {
                if (userAction)
                    ActionHandler.Push(new CardBackgroundAction(this, BackgroundSortedList));

                m_lstBG.Remove(bg.ID);
                if (resetDefaults)
                    SetCurrentBackground(null, !userAction);

                FireBackgroundModifiedEvent();
                this.Invalidate();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Forces the current background to be the one passed in or tries to choose a background
        /// if none was supplied (default).
        /// </summary>
        /// <param name="bgDefault"></param>
        internal void SetCurrentBackground(Background bgDefault, bool forceReplace)
        {
            // Check for a background which has focus that we can replace.
            if (bgDefault == null || bgDefault.BackgroundVisibility != FieldVisibility.VisibleWithFocus)
            {
                // With no VisibleWithFocus candidate passed in, the choice is remade from the
                // list: the first VisibleWithFocus background wins, else the first VisibleNoFocus
                // one, else none. For [Hide, VisibleNoFocus A, VisibleWithFocus B] the result is
                // B; for [VisibleNoFocus A, VisibleNoFocus C] it is A.
                CurrentBackground = null;
                Background bgOrdLess = null; // The first background that has no visibility but may be the background of choice if no Active Focus background is defined on the card.

                // Find the first most visible & conditionally true background to assign to "CurrentBackground" (if it hasn't been assigned already).
                foreach (Background bg in m_lstBG.Values)
                {
                    if (bg.BackgroundVisibility == FieldVisibility.VisibleWithFocus) // only one scope can be true at a time (Focus || OrdLess).
                    {
                        CurrentBackground = bg;
                        break;
                    }
                    else if (bg.BackgroundVisibility == FieldVisibility.VisibleNoFocus && bgOrdLess == null) // cannot choose another
                    {
                        bgOrdLess = bg;     // always pick up the first one
                    }
                }
                
                // If no CurrentBackground has been defined by now, use one that has visibility but no focus scope.
                if (CurrentBackground == null && bgOrdLess != null)
                {
                    CurrentBackground = bgOrdLess;
                }
            }
            else if (CurrentBackground != null && CurrentBackground != bgDefault && CurrentBackground.BackgroundVisibility == FieldVisibility.VisibleWithFocus)
            {
                // Replace silently when forced, otherwise ask the user.
                if (forceReplace || XtraMessageBox.Show(String.Format(Resources.Background_0_AlreadyDefinedReplaceWith_1, CurrentBackground.Name, bgDefault.Name), Resources.WarningDialogCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Only one VisibleWithFocus background is kept: either the old one is hidden
                    // and the new one becomes current, or, when the user declines, the new one is
                    // hidden and the old one stays.
                    CurrentBackground.BackgroundVisibility = FieldVisibility.Hide;
                    CurrentBackground = bgDefault;
                }
                else
                {
                    bgDefault.BackgroundVisibility = FieldVisibility.Hide;
                }
            }
            else
            {
                // Reached when no other focus background would be displaced, so the candidate
                // simply becomes current.
                CurrentBackground = bgDefault;
            }

            this.Invalidate();
        }

        internal Background AddBackground()
        {
            // Creates a blank background and goes through the dialog path. On cancel the returned
            // background has already been disposed and is not in the list.
            Background bg = new Background(null, this.DataSourceManager);
            AddBackground(bg, true);
            return bg;
        }

        public void AddBackground(ELBETO.AsureID.Template.Objects.TemplateObjectBackground bgNew)
        {
            // Backgrounds passed in as template objects skip the dialog and replace an existing
            // focus background without asking.
            AddBackground(new Background(bgNew, this.DataSourceManager), false);
        }
        
        public void AddBackground(Background bgNew, bool showPropertiesDialog)
        {
            // Autoname this background
            string newBgName = bgNew.Name;
            // Names are made unique by trying the FIELDNAME_BACKGROUND format with 1, 2 and so on
            // until one is unused; a name that is already free is kept.
            uint iCount = 1;
            while (FindBackgroundByName(newBgName) != null)
            {
                newBgName = String.Format(Resources.FIELDNAME_BACKGROUND, iCount);
                ++iCount;
            }

            if (!newBgName.Equals(bgNew.Name))
                bgNew.Name = newBgName;

            if (showPropertiesDialog)
            {
                // With a dialog, the background enters the list only if the user confirms; cancel
                // disposes it together with its data field.
                if (false == ModifyBackground(bgNew, true))
                {
                    // Cancelled - clean up
                    bgNew.Dispose(this.DataSourceManager.DesignControl, true);
                    bgNew = null;
                }
            }
            else
            {
                // The false showPropertiesDialog value is passed as userAction, so
                // SetCurrentBackground replaces a focus background without asking.
                AddBackgroundToList(bgNew, showPropertiesDialog);
            }
        }

        public bool ModifyBackground(Background bg, bool modifyingNewBackground)
        {
            // Opens the dialog with every current name for validation. On OK it pushes the
            // pre-edit undo snapshot, then either inserts a new background or makes the edited one
            // current, asking before it displaces another focus background. Returns false for null
            // or cancel.
            if (bg != null)
            {
                List<string> bgNameList = new List<string>(m_lstBG.Count);

                // Add the name of each background in the list to the verification list.
                // Note name is not one of the properties supported by AsureID.Template.Objects.TemplateObjectVisualBase
                // so the undo modification must be handled here.
                foreach (Background bgExist in m_lstBG.Values)
                {
                    bgNameList.Add(bgExist.Name);
                }

                // Snapshot taken before the dialog so undo restores the list as it was.
                CardBackgroundAction actionPrevObject = new CardBackgroundAction(this, BackgroundSortedList);

                if (bg.ShowProperties(bgNameList, modifyingNewBackground))
                {
                    ActionHandler.Push(actionPrevObject);

                    if (modifyingNewBackground)
                    {
                        return AddBackgroundToList(bg, true);
                    }
                    else
                    {
                        // You put it back in, you might as well set it to current.
                        SetCurrentBackground(bg, false);
                        FireBackgroundModifiedEvent();
                        this.Invalidate();
                        return true;
                    }
                }
            }

            return false;
        }

        internal void FireBackgroundModifiedEvent()
        {
            // Handlers get the list's Values collection along with this control as sender.
            if (BackgroundModified != null)
                BackgroundModified(this, new BackgroundModifiedEventArgs(m_lstBG.Values));
        }

        private bool AddBackgroundToList(Background bgNew, bool userAction)
        {
            // Rejects a duplicate ID. Otherwise subscribes to renames so they re-fire
            // BackgroundModified, makes the new background current, replacing silently unless
            // userAction, and fires BackgroundModified.
            if (m_lstBG.ContainsKey(bgNew.ID))
                return false;

            m_lstBG.Add(bgNew.ID, bgNew);
            bgNew.NameChanged += new EventHandler<ELBETO.AsureID.Template.ObjectChangedEventArgs<string>>(bgNew_NameChanged);
            SetCurrentBackground(bgNew, !userAction);
            FireBackgroundModifiedEvent();
            return true;
        }

        #endregion
        
        #region Alignment member functions
        private void itemAlignLeft_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Each alignment and centering menu entry forwards to AlignObjects or
            // CenterObjectsOnCard with its own direction.
            AlignObjects(AsDesignControl.AlignDirection.Left);
        }

        private void itemAlignRight_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignObjects(AsDesignControl.AlignDirection.Right);
        }

        private void itemAlignTop_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignObjects(AsDesignControl.AlignDirection.Top);
        }

        private void itemAlignBottom_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignObjects(AsDesignControl.AlignDirection.Bottom);
        }

        private void itemAlignCenter_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignObjects(AsDesignControl.AlignDirection.Center);
        }

        private void itemAlignMiddle_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignObjects(AsDesignControl.AlignDirection.Middle);
        }

        private void itemCenterHorizontal_ItemClick(object sender, ItemClickEventArgs e)
        {
            CenterObjectsOnCard(System.Windows.Forms.Orientation.Horizontal);
        }

        private void itemCenterVertical_ItemClick(object sender, ItemClickEventArgs e)
        {
            CenterObjectsOnCard(System.Windows.Forms.Orientation.Vertical);
        }
        #endregion

        #region Public Methods
        public void SetSizeInAsureUnits(System.Drawing.Size size)
        {
            System.Drawing.Graphics gr = null;

            try
            {
                gr = this.CreateGraphics();
                // Converts Asure units to pixels, rounding by adding half of 300 before dividing,
                // then adds 3 pixels. Width 3000 at 96 dpi gives (288000 + 150) / 300 = 960, plus
                // 3, so 963 pixels.
                int width = (int)(((size.Width * gr.DpiX) + 150) / 300) + 3;
                int height = (int)(((size.Height * gr.DpiY) + 150) / 300) + 3;
                Point location = new Point((int)(((float)this.Left * gr.DpiX) / 300), (int) (((float)this.Top * gr.DpiY) / 300));
                this.Size = new System.Drawing.Size(width, height);
                this.Invalidate();
            }
            finally
            {
                if (gr != null)
                    gr.Dispose();
            }
        }

        /// <summary>
        /// Clears the entire selected list and the the given source object becomes the current object the control will edit.
        /// </summary>
        /// <param name="objSrc"></param>
        public void DeselectAll(AsDesignObjectDrawn objSrc)
        {
            // Clears the Selected and Focus flags on every selected object except objSrc, empties
            // the list, then makes objSrc the only selected and focused object. Passing null
            // leaves nothing selected. objSrc's Focus flag isn't touched here.
            if (m_editingStringField)
                m_editingStringField = false;

            foreach (AsDesignObjectDrawn objSel in SelectedObjects)
            {
                if (objSrc != objSel)
                {
                    objSel.Selected = false;
                    objSel.Focus = false;
                }
            }

            SelectedObjects.Clear();
            m_objFocus = objSrc;

            if (objSrc != null)
            {
                objSrc.Selected = true;
                SelectedObjects.Add(objSrc);
            }

            if (ObjectsSelected != null)
            {
                ObjectsSelected(this, new ObjectsSelectedArgs(SelectedObjects, this));
            }
        }

        /// <summary>
        /// Removes a specific object from the selected object list
        /// </summary>
        /// <param name="obj">DiagOpObj</param>
        public void Deselect(AsDesignObjectDrawn obj)
        {
            // Clears m_objFocus even when obj wasn't the focused object.
            if (m_editingStringField)
                m_editingStringField = false;

            m_objFocus = null;
            SelectedObjects.Remove(obj);
            obj.Selected = false;

            if (ObjectsSelected != null)
            {
                ObjectsSelected(this, new ObjectsSelectedArgs(SelectedObjects, this));
            }
        }

        /// <summary>
        /// Clears the specified layer of all objects
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="removeMagstripe"></param>
        public void RemoveAllObjectsFromLayer(AsDesignObjectLayer layer, bool removeMagstripe)
        {
            // Works on a copy because RemoveObject removes from the very layer being enumerated.
            // Magstripes stay unless removeMagstripe is set, and no undo records are made.
            if (layer == null)
                return;

            DesignObjectList list = new DesignObjectList();
            list.AddRange(layer);
            foreach (AsDesignObjectDrawn obj in list)
            {
                if (!(obj is AsDesignObjectMagstripe) || removeMagstripe)
                    RemoveObject(obj);
            }
        }

        /// <summary>
        /// Clears the current card of all objects
        /// </summary>
        /// <param name="removeMagstripe"></param>
        public void RemoveAllObjects(bool removeMagstripe)
        {
            // Backgrounds are removed too, also without undo records.
            foreach (AsDesignObjectLayer layer in PanelManager)
            {
                RemoveAllObjectsFromLayer(layer, removeMagstripe);
            }

            RemoveAllBackgrounds();
        }

        public void DrawToGraphics(Graphics gr)
        {
            // Painting order: background, grid and chip (Edit and Display only), objects, frame
            // (every mode but Print, when DrawFrame is on), then the marquee.
            DrawBackground(gr);

            if (m_mode == ELBETO.AsureID.Template.CardMode.Edit || m_mode == ELBETO.AsureID.Template.CardMode.Display)
            {
                // A GridSpacing of 0 turns the grid off.
                if (GridSpacing != 0.0 && DrawGridLines)
                    DrawGrid(gr);
            }

            if (m_mode == ELBETO.AsureID.Template.CardMode.Edit || m_mode == ELBETO.AsureID.Template.CardMode.Display)
            {
                if (DrawChip)
                    DrawChipInCard(gr);
            }

            DrawObjects(gr);

            if (m_mode != ELBETO.AsureID.Template.CardMode.Print && m_DrawFrame)
            {
                DrawCardFrame(gr);
            }

            if (m_mode == ELBETO.AsureID.Template.CardMode.Edit || m_mode == ELBETO.AsureID.Template.CardMode.Display)
            {
                if (m_bDrawingMarquee && m_ptClick != null)
                {

                    // The marquee is drawn in scroll-adjusted pixels with no transform, from the
                    // press point to the last drag point; NormalizeRect handles drags up or to the
                    // left.
                    Point start = (Point)m_ptClick;

                    Pen marqueePen = new Pen(Color.Black);
                    marqueePen.DashStyle = DashStyle.Dot;

                    Rectangle marqueeRect = new Rectangle(start, new Size(m_ptLastDrag - new Size(start)));
                    NormalizeRect(ref marqueeRect);

                    gr.DrawRectangle(marqueePen, marqueeRect);
                }
            }
        }

        internal void Cut()
        {
            // The magstripe is taken out of the selection so it stays on the card; everything else
            // is placed on the clipboard and deleted with undo.
            if (this.MagstripeDesignObject != null && SelectedObjects.Contains(MagstripeDesignObject))
                SelectedObjects.Remove(MagstripeDesignObject); // Let them cut everything but a magstripe.

            UserDeleteObjects(SelectedObjects, true, false);
        }

        internal bool UserDeleteObjects(DesignObjectList designObjectList)
        {
            return UserDeleteObjects(designObjectList, false, false);
        }

        internal bool UserDeleteObjects(DesignObjectList designObjectList, bool cutObjectsToClipboard, bool bypassCheckAllowDelete)
        {
            // Unless checks are bypassed, one undeletable object cancels the whole deletion.
            // Otherwise the objects go to the clipboard (for cut), then an undo snapshot,
            // data-field removal actions and the end of any drag follow, before the objects are
            // removed. Returns whether anything was deleted.
            if (bypassCheckAllowDelete || CheckObjectDeleteAllowed(designObjectList))
            {
                if (cutObjectsToClipboard)
                    PlaceObjectsOnClipboard(ClipboardOperation.Cut, designObjectList);
                
                ActionHandler.Push(new CardObjectAction(CardActions.Deleted, this, CloneDesignObjectList(designObjectList)));
                HandleDataFieldRemoveAction(DataFieldActionHandler, designObjectList);

                EndDrag(true);

                // ToArray because RemoveObject also takes each object out of SelectedObjects,
                // which may be the list passed in.
                foreach (AsDesignObjectDrawn obj in designObjectList.ToArray())
                    this.RemoveObject(obj);

                this.Invalidate();
                return true;
            }
            return false;
        }

        internal void Copy()
        {
            PlaceObjectsOnClipboard(ClipboardOperation.Copy, this.SelectedObjects);
        }

        internal void Paste(Point offset)
        {
            IDataObject ido = Clipboard.GetDataObject();
            if (ido != null)
                PasteDragOrCopyObject(ido, offset);
        }

        internal void Paste()
        {
            // A default paste puts the group's top-left corner 5 units in from the card's
            // upper-left corner.
            Paste(new Point(5, 5));
        }

        public Point Pixel2Asure(Point pt)
        {
            // Converts a scroll-adjusted pixel point to surface Asure units under the current zoom
            // and AsureBounds; PointToCardCoordinates is still needed for card-relative
            // coordinates.
            using (Graphics gr = CreateGraphics())
            {
                Globals.SetToAsureUnits(gr, ZoomFactor, AsureBounds);
                return Globals.Pixel2Asure(gr, pt);
            }
        }

        public Size Pixel2Asure(Size screenSize)
        {
            using (Graphics gr = CreateGraphics())
            {
                Globals.SetToAsureUnits(gr, ZoomFactor, AsureBounds);
                return Globals.Pixel2Asure(gr, screenSize);
            }
        }


        internal void AlignObjects(AsDesignControl.AlignDirection direction)
        {
            // The focused object's rectangle is the reference and every selected object, itself
            // included, is moved to match the chosen edge or centre line. With focus at x 100,
            // width 200 (centre 200), Center moves an object at x 50, width 60 (centre 80) right
            // by 120. An undo snapshot is pushed first.
            if (m_objFocus == null)
                return; // No objects selected.
            
            // Creates the undo align action
            ActionHandler.Push(new CardObjectAction(CardActions.Modified, this, CloneDesignObjectList(this.SelectedObjects)));

            Rectangle rectFocus = m_objFocus.Coordinates;
            int top = rectFocus.Top;
            int left = rectFocus.Left;
            int right = left + rectFocus.Width;
            int bottom = top + rectFocus.Height;
            foreach (AsDesignObjectDrawn obj in SelectedObjects)
            {
                obj.Invalidate();
                Rectangle loc = obj.Coordinates;

                switch (direction)
                {
                    case AsDesignControl.AlignDirection.Top:
                        loc.Location = new Point(loc.Left, top);
                        break;
                    case AsDesignControl.AlignDirection.Left:
                        loc.Location = new Point(left, loc.Top);
                        break;
                    case AsDesignControl.AlignDirection.Bottom:
                        loc.Location = new Point(loc.Left, bottom - loc.Height);
                        break;
                    case AsDesignControl.AlignDirection.Right:
                        loc.Location = new Point(right - loc.Width, loc.Top);
                        break;
                    case AsDesignControl.AlignDirection.Center:
                        int xDiff = left + (right - left) / 2 - (loc.Left + loc.Width / 2);
                        loc.Offset(xDiff, 0);
                        break;
                    case AsDesignControl.AlignDirection.Middle:
                        int yDiff = top + (bottom - top) / 2 - (loc.Top + loc.Height / 2);
                        loc.Offset(0, yDiff);
                        break;
                }

                obj.Coordinates = loc;
            }
        }

        internal void CenterObjectsOnCard(Orientation orientation)
        {
            // Each selected object is centred on the card on its own along one axis: a 1000-wide
            // object on a 3000-wide card ends at x 1000.
            if (m_objFocus == null)
                return; // No objects selected.
            
            // Creates the undo align action
            ActionHandler.Push(new CardObjectAction(CardActions.Modified, this, CloneDesignObjectList(this.SelectedObjects)));

            Size szCard = CardSize;
            Rectangle r;

            foreach (AsDesignObjectDrawn obj in SelectedObjects)
            {
                r = obj.Coordinates;
                switch (orientation)
                {
                    case System.Windows.Forms.Orientation.Horizontal:
                        obj.Coordinates = new Rectangle(new Point((szCard.Width / 2) - (r.Width / 2), r.Y), obj.Coordinates.Size);
                        break;
                    case System.Windows.Forms.Orientation.Vertical:
                        obj.Coordinates = new Rectangle(new Point(r.X, (szCard.Height / 2) - (r.Height / 2)), obj.Coordinates.Size);
                        break;
                }
            }
        }

        /// <summary>
        /// Records an undo action for fitting the selected objects to the laser area.
        /// </summary>
        internal void FitToLaserArea()
        {
            if (m_objFocus == null)
                return; // No objects selected.

            // Creates the undo fit action
            ActionHandler.Push(new CardObjectAction(CardActions.Modified, this, CloneDesignObjectList(this.SelectedObjects)));

        }
        /// <summary>
        /// Uses the current snap to grid settings to determine where to snap the
        /// points in an array
        /// </summary>
        /// <param name="apt"></param>
        internal void SnapPointsToGrid(Point[] apt)
        {
            // Points are snapped in place only when SnapToGrid is on; otherwise the array is left
            // unchanged.
            if (SnapToGrid)
            {
                for (int i = apt.GetLowerBound(0); i <= apt.GetUpperBound(0); i++)
                {
                    apt[i] = SnapPoint(apt[i], Size.Empty);
                }
            }
        }

        internal void MakeSameSize(AsDesignControl.Axis axis)
        {
            // Copies the focused object's width or height to every selected object, keeping each
            // position. No undo record is pushed here.
            if (m_objFocus == null)
                return; // No objects selected.

            Rectangle r = m_objFocus.Coordinates;
            int width = r.Width;
            int height = r.Height;
            foreach (AsDesignObject obj in SelectedObjects)
            {
                r = obj.Coordinates;
                if (axis == AsDesignControl.Axis.Horizontal)
                    r.Width = width;
                else if (axis == AsDesignControl.Axis.Vertical)
                    r.Height = height;
                obj.Coordinates = r;
            }
        }

        internal void SpaceEvenly(AsDesignControl.Axis axis)
        {
            // Sorts the selected objects by left or top edge and places those edges at equal steps
            // between the smallest and largest. Edges 0, 10 and 100 give a step of 50, so the
            // middle object moves to 50. Fewer than two objects do nothing, and no undo record is
            // pushed.
            int minLoc = int.MaxValue, maxLoc = int.MinValue, locs = 0;
            List<KeyValuePair<int, AsDesignObject>> dict = new List<KeyValuePair<int, AsDesignObject>>();

            foreach (AsDesignObject obj in SelectedObjects)
            {
                Rectangle r = obj.Coordinates;
                int axisLoc = (axis == AsDesignControl.Axis.Horizontal ? r.Left : r.Top);
                minLoc = Math.Min(axisLoc, minLoc);
                maxLoc = Math.Max(axisLoc, maxLoc);
                dict.Add(new KeyValuePair<int, AsDesignObject>(axisLoc, obj));
                ++locs;
            }

            if (locs < 2)
                return;

            double spaceStep = (maxLoc - minLoc) / (double)(locs - 1);
            double spaceLoc = minLoc;
            Rectangle rCoord;

            dict.Sort(delegate(KeyValuePair<int, AsDesignObject> a, KeyValuePair<int, AsDesignObject> b) { return a.Key.CompareTo(b.Key); });
            foreach (KeyValuePair<int, AsDesignObject> kvp in dict)
            {
                rCoord = kvp.Value.Coordinates;

                if (axis == AsDesignControl.Axis.Horizontal)
                    rCoord.Location = new Point((int)Math.Round(spaceLoc), rCoord.Top);
                else
                    rCoord.Location = new Point(rCoord.Left, (int)Math.Round(spaceLoc));

                spaceLoc += spaceStep;

                kvp.Value.Coordinates = rCoord;
            }
        }

        // Determines which panel the point will lie in.
        internal bool AddObject(AsDesignObjectDrawn obj, ELBETO.AsureID.Template.PanelType panel, bool bSelect)
        {
            // Adds an existing object to the given panel's layer, wires its selection event and
            // container, optionally selects and focuses it, and fires Add. Returns false when the
            // panel has no layer.
            AsDesignObjectLayer layer = PanelManager[panel];

            if (layer == null)
                return false;

            layer.Add(obj);

            obj.SelectionChanged += new EventHandler(DesignObjSelectionChanged);
            obj.Container = this;
            obj.Selected = bSelect;
            if (bSelect)
            {
                // Add the object to the selected objects list.
                SelectedObjects.Add(obj);
                SetFocus(obj);
            }

            FireObjectModifiedEvent(obj, ObjectAction.Add);
            return true;
        }

        /// <summary>
        /// Adds a standard design object to the layer at the mouse-pointer coordinates. Adds an empty object.
        /// </summary>
        /// <param name="type">The type of object to create from AsDesignObjectDrawn</param>
        /// <param name="rectCoordinates">Mouse-pointer coordinates in design surface units (i.e. in the "world")</param>
        /// <param name="templateObject">The templateObject to make this object respresent (may be null)</param>
        /// <param name="panel">The extents that this will paint over. Panel.FPanel is the one used for legacy cards and is not a print color.</param>
        /// <returns>The object added.</returns>
        internal AsDesignObjectDrawn AddObject(Type type, Rectangle rectCoordinates, ELBETO.AsureID.Template.ITemplateObject templateObject, ELBETO.AsureID.Template.PanelType panel)
        {
            // Creates the object through its (AsCardSideControl, ITemplateObject) constructor and
            // adds it to the layer for the panel argument. Without a template object it is a new
            // insertion: snapped coordinates, defaults, and the properties dialog, whose cancel
            // removes it and returns null. With one, the coordinates are used as given. Printable
            // objects in a visible layer end up selected and focused.
            System.Type[] types = new Type[] { typeof(AsCardSideControl), typeof(ELBETO.AsureID.Template.ITemplateObject) };
            object[] paramObjects = new object[] { this, templateObject };

            // No insertion happens without a current layer, even though the object goes into the
            // panel argument's layer rather than the current one.
            if (CurrentLayer == null)
                return null;

            if (!type.IsSubclassOf(typeof(AsDesignObjectDrawn)))
                return null;

            AsDesignObjectDrawn designObj = null;
            try
            {
                // Any constructor failure, including a missing constructor, returns null instead
                // of throwing.
                designObj = (AsDesignObjectDrawn)type.GetConstructor(types).Invoke(paramObjects);
            }
            catch (Exception)
            {
                return null;
            }

            if (designObj == null)
                return null;

  
            PanelManager[panel].Add(designObj);
           
            designObj.SelectionChanged += new EventHandler(DesignObjSelectionChanged);
            // If templateObject is null, this is a new object, otherwise the templateObject controls the properties.
            if (templateObject == null)
            {
                // Set the coordinates first - must happen before SetDefaultObjectAttributes() because the default 
                // values for a barcode (when inserting a new barcode) use the size of the object in coordinates member.
                designObj.Coordinates = new Rectangle(SnapPoint(rectCoordinates.Location, Size.Empty), rectCoordinates.Size.IsEmpty ? designObj.DefaultSize : rectCoordinates.Size);
                
                // Sets the PictureField type, ImagingFormat type, default background color, foreground color, line width, and line color if applicable.
                SetDefaultObjectAttributes(designObj, rectCoordinates.Size.IsEmpty);

                // Complete the postinitialization property setting - fires up the view properties form.
                if (designObj.ShowProperties(true, PropertiesInfo.Default, LaserFunctionalitiesVisible))
                {
                    FireObjectModifiedEvent(designObj, ObjectAction.Add);
                }
                else
                {   // Abort the add
                    designObj.SelectionChanged -= new EventHandler(DesignObjSelectionChanged);
                    RemoveObject(designObj);
                    if (ObjectInsertAbandoned != null)
                    {
                        ObjectInsertAbandoned(this, EventArgs.Empty);
                    }
                    return null;
                }

                // Add the current object to the list, insert further points if necessary
                if (type == typeof(AsDesignObjectPolyLine) || type == typeof(AsDesignObjectLine))
                    m_bAddingPoly = true;
            }
            else
            {
                designObj.Coordinates = rectCoordinates;
            }

            // If the layer the object was added to is visible, it should also be selected.
            if (PanelManager[designObj.Panel].Visible && !designObj.NonPrintable)
            {
                designObj.Selected = true;
                SelectedObjects.Add(designObj);
                SetFocus(designObj);
            }

            FireObjectModifiedEvent(designObj, ObjectAction.Add);
            return designObj;
        }

        internal void RemoveObject(AsDesignObjectDrawn obj)
        {
            RemoveObject(obj, true);
        }

        internal void RemoveObject(AsDesignObjectDrawn obj, bool DisposeObject)
        {
            RemoveObject(obj, DisposeObject, true);
        }

        /// <summary>
        /// Removes the object from the card.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="fireObjectModifiedEvents">False when this event is fired by undo-action execution (which send the modified event based on the execute result)</param>
        internal void RemoveObject(AsDesignObjectDrawn obj, bool DisposeObject, bool FireObjectModifiedEvents)
        {
            // Clears capture, focus and selection references first so none points at a removed
            // object, then takes it out of its layer. System string fields stop there, with no
            // event and no dispose. Others fire Remove unless suppressed for undo execution, and
            // are disposed with their data field when asked.
            if (obj != null)
            {
                if (obj == m_objCapture)
                    m_objCapture = null;
                if (obj == m_objFocus)
                    m_objFocus = null;
                SelectedObjects.Remove(obj);
                AsDesignObjectLayer layer = GetLayerFromObject(obj);
                if (layer != null)
                {
                    layer.Remove(obj);
                }

                // System strings not cloneable, so do not fire any events to the data field or undo handlers
                if (obj is AsDesignObjectStringField && Global.SystemFields.Contains((obj as AsDesignObjectStringField).FieldName))
                {
                    this.Invalidate();
                    return;
                }
				
                if (FireObjectModifiedEvents)
                    FireObjectModifiedEvent(obj, ObjectAction.Remove);

                if (DisposeObject)
                    obj.Dispose(this.DataSourceManager.DesignControl, true);
                this.Invalidate();
            }
        }

        internal AsDesignObjectLayer GetLayerFromObject(AsDesignObject inObj)
        {
            // Compares by reference and returns null when the object is in no layer.
            foreach (AsDesignObjectLayer layer in m_panelManager)
            {
                foreach (AsDesignObjectDrawn objIter in layer)
                {
                    if (objIter == inObj)
                        return layer;
                }
            }
            return null;
        }

        internal void SelectObject(AsDesignObjectDrawn obj)
        {
            // don't allow selection of objects in a layer that isn't visible
            if (PanelManager[obj.Panel].Visible && !obj.NonPrintable)
            {
                // bring all focus to the singly selected object
                DeselectAll(obj);
            }
        }

        private void SelectObjects(DesignObjectList selectedObjects)
        {
            // The first object in the list gets focus. m_objFocus is set directly rather than
            // through SetFocus, so ObjectFocusChanged isn't raised.
            DeselectAll(null);
            foreach (AsDesignObjectDrawn obj in selectedObjects)
            {
                if (m_objFocus == null)
                {
                    m_objFocus = obj;
                    obj.Focus = true;
                }
                else
                {
                    obj.Focus = false;
                }

                obj.Selected = true;
                SelectedObjects.Add(obj);
            }
            
            if (ObjectsSelected != null)
            {
                ObjectsSelected(this, new ObjectsSelectedArgs(SelectedObjects, this));
            }
        }

        public void SelectAll()
        {
            SelectObjects(new DesignObjectList(VisibleObjectList));
        }

        internal void SetFocus(AsDesignObjectDrawn obj)
        {
            // Takes keyboard focus for the control, sets the Focus flag on this object only,
            // clears it on every other object on the side, and raises ObjectFocusChanged with the
            // object as sender. Passing null clears focus everywhere.
            this.Focus();
            m_objFocus = obj;
            foreach (AsDesignObjectDrawn objIter in AllObjectList)
            {
                if (obj == objIter)
                    objIter.Focus = true;
                else
                    objIter.Focus = false;
            }

            if (ObjectFocusChanged != null)
                ObjectFocusChanged(obj, new EventArgs());
        }

        internal void RemoveFocus(AsDesignObjectDrawn obj)
        {
            // Leaves the object selected; only its focus is dropped.
            if (obj.Focus)
                obj.Focus = false;

            if (obj == m_objFocus)
                m_objFocus = null;
        }

        internal DataObject CreateDragOrCopyObject(ClipboardOperation operation)
        {
            return CreateDragOrCopyObject(operation, SelectedObjects);
        }

        internal DataObject CreateDragOrCopyObject(ClipboardOperation operation, DesignObjectList copyObjects)
        {
            // Serializes each template object to XML as TemplateObjectVisualBase, skipping
            // magstripes and non-visual objects, and stores its design type's assembly-qualified
            // name and the template ID so the paste side can rebuild it. Data fields also carry
            // their data-field properties as XML: one string, or a list of strings for compound
            // fields. An empty list yields an empty DataObject.
            DataObject data = new DataObject();

            if (copyObjects.Count > 0)
            {
                List<ClipboardObject> allSerializedObjects = new List<ClipboardObject>(copyObjects.Count);
                XmlSerializer serializer = new XmlSerializer(typeof(Objects.TemplateObjectVisualBase));

                // Assemble the serialized object list
                foreach (AsDesignObjectDrawn designObject in copyObjects)
                {
                    if ((designObject.TemplateObject is Objects.TemplateObjectVisualBase) && !(designObject.TemplateObject is Objects.TemplateObjectMagstripe))
                    {
                        object extraInfo = null;
                        if (designObject is IDesignObjectDataField)
                        {
                            IDesignObjectDataField objData = designObject as IDesignObjectDataField;

                            // The field's table name is reset to the active table before its
                            // properties are captured.
                            TemplateManager.ResetClonedFieldTableName(objData.TemplateDataContainer, this.DataSourceManager.DesignControl.ActiveTableName);

                            DataFieldProperties.AssignDataFieldPropertiesToDesignObjectDataField(objData);

                            if (objData is AsDesignObjectCompoundField)
                            {
                                List<DataFieldProperties> tempInternalList = (List<DataFieldProperties>)(objData as AsDesignObjectCompoundField).UndoDataFieldInfo;
                                List<string> serializedFieldProperties = new List<string>(tempInternalList.Count);
                                foreach (DataFieldProperties dataFieldProp in tempInternalList)
                                {
                                    serializedFieldProperties.Add(SerializeDataFieldProperties(dataFieldProp));
                                }
                                extraInfo = serializedFieldProperties;
                            }
                            else
                            {
                                extraInfo = SerializeDataFieldProperties(objData.UndoDataFieldInfo as DataFieldProperties);
                            }
                        }

                        using (StringWriter textWriter = new StringWriter(new StringBuilder(256)))
                        {
                            serializer.Serialize(textWriter, designObject.TemplateObject);
                            string templateObjectSerialization = textWriter.ToString();
                            allSerializedObjects.Add(new ClipboardObject(operation, templateObjectSerialization, designObject.GetType().AssemblyQualifiedName, this.DataSourceManager.DesignControl.RuntimeTemplateID, extraInfo));
                        }
                    }
                }
                // Place on the clipboard - or return in dropped format
                data.SetData(allSerializedObjects.GetType().ToString(), allSerializedObjects);
            }

            return data; // Give back an empty data object array for nothing selected - this should not be dropped
        }

        /// <param name="data"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        internal bool PasteDragOrCopyObject(IDataObject data, Point offset)
        {
            try
            {
                // Clipboard lists are handled in two passes: first every object is deserialized
                // and the top-left of the copied or dragged group found, then each is added at the
                // offset plus its distance from that corner. A tree node drop instead moves an
                // existing object, crossing sides through cut and paste. Errors are shown in a
                // message box and return false.
                if (data.GetDataPresent(typeof(List<ClipboardObject>).ToString()))
                {
                    List<ClipboardObject> allSerializedObjects = (List<ClipboardObject>)data.GetData(typeof(List<ClipboardObject>).ToString());

                    XmlSerializer serializer = new XmlSerializer(typeof(Objects.TemplateObjectVisualBase));

                    DeselectAll(null);

                    // deserialize list of objects into copy list
                    List<PasteObject> allPasteObjects = new List<PasteObject>(allSerializedObjects.Count);

                    Point offsetBase = Point.Empty;
                    bool firstObj = true;
                    bool boundObjectWarningDisplayed = false;
                    foreach (ClipboardObject copyObject in allSerializedObjects)
                    {
                        StringReader reader = new StringReader(copyObject.SerializedObject);

                        ELBETO.AsureID.Template.Objects.TemplateObjectVisualBase newTemplateObject = (Objects.TemplateObjectVisualBase)serializer.Deserialize(reader);
                        allPasteObjects.Add(new PasteObject(copyObject.Operation, newTemplateObject, copyObject.DesignObjectType, copyObject.TemplateID, copyObject.ExtraInfo));
                        if (copyObject.Operation == ClipboardOperation.Copy || copyObject.Operation == ClipboardOperation.DragDrop)
                        {
                            if (firstObj)
                            {
                                offsetBase = newTemplateObject.Position;
                                firstObj = false;
                            }
                            else
                            {
                                // offsetBase ends as the minimum X and the minimum Y, taken
                                // separately: positions (100,50) and (40,80) give (40,50).
                                if (newTemplateObject.Position.X < offsetBase.X)
                                    offsetBase = new Point(newTemplateObject.Position.X, offsetBase.Y);
                                if (newTemplateObject.Position.Y < offsetBase.Y)
                                    offsetBase = new Point(offsetBase.X, newTemplateObject.Position.Y);
                            }
                        }
                    }

                    // restore design objects from list
                    DesignObjectList designObjectList = new DesignObjectList(allPasteObjects.Count);
                    foreach (PasteObject pasteObj in allPasteObjects)
                    {
                        ELBETO.AsureID.Template.Objects.TemplateObjectVisualBase templateObject = pasteObj.TemplateObject;
                        if (templateObject is ITemplateDataContainer)
                        {
                            // The Solo limit is checked for each data container other than static
                            // text; refused objects are skipped, so a paste can be partial.
                            if (!((templateObject as ITemplateDataContainer).FieldType == DataField.DataFieldType.StaticText) && SoloLicenseDataFieldLimitExceeded() == true)
                            {
                                XtraMessageBox.Show(Resources.SoloDataFieldLimitMessage, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                continue;
                            }

                            // Dropping from the data field window can allow names to be duplicated if we are not careful.
                            // There's already a data field with that name, convert this to a copy operation.
                            if (pasteObj.Operation != ClipboardOperation.Copy && DataSourceManager.ContainsFieldWithName(((INamedObject)(templateObject as ITemplateDataContainer)).FieldName))
                                pasteObj.Operation = ClipboardOperation.Copy;
                        }

                        // Copies of compound, barcode and static text objects get new unique field
                        // names here; other copied data fields are renamed in
                        // CopyInternalDataField.
                        if (pasteObj.Operation == ClipboardOperation.Copy && templateObject is INamedObject)
                        {
                            INamedObject namedObject = templateObject as INamedObject;

                            //Create a new field
                            if (namedObject is Objects.TemplateObjectCompoundField)
                            {
                                namedObject.FieldName = AsDesignObjectCompoundField.GenerateUniqueFieldName(this.DataSourceManager);
                            }
                            else if (namedObject is Objects.TemplateObjectBarcode)
                            {
                                namedObject.FieldName = AsDesignObjectBarcode.GenerateUniqueFieldName(this.DataSourceManager);
                            }
                            else if (namedObject is Objects.TemplateObjectText && (namedObject as Objects.TemplateObjectText).FieldType == DataField.DataFieldType.StaticText)
                            {
                                namedObject.FieldName = AsDesignObjectStringField.GenerateUniqueFieldName(this.DataSourceManager);
                            }
                        }

                        // Calculate the offset of the design object based on the upper-left most original position of object stored on the clipboard.
                        if (pasteObj.Operation == ClipboardOperation.Copy || pasteObj.Operation == ClipboardOperation.DragDrop)
                        {
                            // Cut objects keep their original positions; only Copy and DragDrop
                            // objects are repositioned.
                            templateObject.Position = new Point(offset.X + (templateObject.Position.X - offsetBase.X), offset.Y + (templateObject.Position.Y - offsetBase.Y));
                        }

                        // Type.GetType resolves the assembly-qualified design type recorded at
                        // copy time.
                        AsDesignObjectDrawn designObject = AddObject(Type.GetType(pasteObj.DesignObjectType), templateObject.BoundingRect, templateObject, templateObject.Panel);

                        if (designObject is IDesignObjectDataField)
                        {
                            //     1) Copy - newly pasted fields get new data fields created from the copied properties.
                            //     2) DragDrop/Cut - the object retains its data field properties, which are restored.

                            IDesignObjectDataField designObjectData = designObject as IDesignObjectDataField;
                            switch (pasteObj.Operation)
                            {
                                case ClipboardOperation.Copy:
                                    if (designObjectData is AsDesignObjectCompoundField)
                                    {
                                        AsDesignObjectCompoundField designCompoundField = designObjectData as AsDesignObjectCompoundField;
                                        List<DataFieldProperties> dataFieldPropertiesList = DeserializeCompoundDataFieldProperties((List<string>)pasteObj.ExtraInfo);
                                        // Relies on the compound field's member list matching the
                                        // serialized list index by index.
                                        for (int i = 0; i < dataFieldPropertiesList.Count; ++i)
                                        {
                                            CopyInternalDataField(designCompoundField.FieldList[i], dataFieldPropertiesList[i]);
                                        }
                                    }
                                    else
                                    {
                                        CopyInternalDataField(designObjectData.TemplateDataContainer, DeserializeDataFieldProperties(pasteObj.ExtraInfo as string));
                                    }
                                    break;
                                default:
                                    if (designObjectData is AsDesignObjectCompoundField)
                                    {
                                        designObjectData.UndoDataFieldInfo = DeserializeCompoundDataFieldProperties((List<string>)pasteObj.ExtraInfo);
                                    }
                                    else
                                    {
                                        designObjectData.UndoDataFieldInfo = DeserializeDataFieldProperties(pasteObj.ExtraInfo as string);
                                    }

                                       // Cut and dragged fields get their original data fields
                                       // back from the stored properties instead of new ones.
                                       DataFieldProperties.RestoreDesignObjectDataFields(this.DataSourceManager, designObjectData);
                                    break;
                            }

                            // For objects from another template, those bound to the template's
                            // data source are removed with one warning per paste, and others lose
                            // their MasterBind flag.
                            if (pasteObj.TemplateID != this.DataSourceManager.DesignControl.RuntimeTemplateID)
                            {
                                if (designObjectData.UsesTemplateBindDataSource)
                                {
                                    this.RemoveObject(designObject);
                                    if (boundObjectWarningDisplayed == false)
                                    {
                                        XtraMessageBox.Show(Resources.PasteBoundObjectRestricted, Resources.Warning, MessageBoxButtons.OK);
                                        boundObjectWarningDisplayed = true;
                                    }
                                    continue;   // Don't paste this one in at all - give them a clear failure
                                }
                                else if (designObjectData.TemplateDataContainer.MasterBind == true)
                                {
                                    designObjectData.TemplateDataContainer.MasterBind = false;
                                }
                            }
                        }
                        designObjectList.Add(designObject);
                    }

                    // Update the action list.
                    ActionHandler.Push(new CardObjectAction(CardActions.Added, this, CloneDesignObjectList(designObjectList)));
                    HandleDataFieldAddAction(DataFieldActionHandler, designObjectList); // Update the linked data field.
                    return true;
                }
                else if (data.GetDataPresent(typeof(TreeListNode)))
                {
                    TreeListNode objectToAdd = (TreeListNode)data.GetData(typeof(TreeListNode));
                    if (objectToAdd != null && objectToAdd.Tag is DesignObjectNodeInfo && (objectToAdd.Tag as DesignObjectNodeInfo).DesignObject != null)
                    {
                        AsDesignObjectDrawn dragObj = (objectToAdd.Tag as DesignObjectNodeInfo).DesignObject;

                        // Dropping a tree node from the other side cuts the object there with
                        // checks bypassed, then pastes it here from the clipboard at the drop
                        // point.
                        if (dragObj.Side != this.Side)
                        {
                            // Need to move the object to the other side
                            foreach (AsCardSideControl cardSide in this.Card.CardSides)
                            {
                                if (cardSide.Side == dragObj.Side)
                                {
                                    dragObj.Visibility = FieldVisibility.VisibleWithFocus;
                                    dragObj.Coordinates = new Rectangle(offset, dragObj.Coordinates.Size);
                                    // We may fail to remove the object from the source side if for example we could not remove the data field from the linked list due to it not being empty
                                    // If this occurs do not paste the new object successfully in the dest side
                                    if(cardSide.UserDeleteObjects(new DesignObjectList(dragObj), true, true))
                                        Paste(offset);

                                    break;
                                }
                            }
                        }
                        else
                        {
                            // The ObjectAction from the user drag/drop move. Use a copy of the actual design obj action
                            ActionHandler.Push(new CardObjectAction(CardActions.Modified, this, new DesignObjectList(dragObj.Clone())));
                            dragObj.Coordinates = new Rectangle(offset, dragObj.BoundingRect.Size);
                            dragObj.Visibility = FieldVisibility.VisibleWithFocus;
                            dragObj.Invalidate();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Error pasting data from clipboard - " + e.Message);
            }

            return false;
        }

        /// <summary>
        /// Deserializes the data field properties of each member of a compound field.
        /// </summary>
        /// <param name="serializedCompoundFieldDataInfo"></param>
        /// <returns></returns>
        private List<DataFieldProperties> DeserializeCompoundDataFieldProperties(List<string> serializedCompoundFieldDataInfo)
        {
            // Order is kept so element i matches compound member i.
            List<DataFieldProperties> retValue = new List<DataFieldProperties>(serializedCompoundFieldDataInfo.Count);
            foreach (string serValue in serializedCompoundFieldDataInfo)
            {
                retValue.Add(DeserializeDataFieldProperties(serValue));
            }
            return retValue;
        }

        private string SerializeDataFieldProperties(DataFieldProperties dataFieldProps)
        {
            using (StringWriter textWriter = new StringWriter(new StringBuilder(256)))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DataFieldProperties));
                serializer.Serialize(textWriter, dataFieldProps);
                return textWriter.ToString();
            }
        }

        private DataFieldProperties DeserializeDataFieldProperties(string serializedDataFieldInfo)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DataFieldProperties));
            using (StringReader reader = new StringReader(serializedDataFieldInfo))
            {
                return (DataFieldProperties)serializer.Deserialize(reader);
            }
        }

        private void CopyInternalDataField(ITemplateDataContainer templateDataObj, DataFieldProperties dataFieldProps)
        {
            // Only supported field types get a fresh data field: the name is reset, a new field
            // created in the data source, and it is filled from the copied properties.
            if (DataFieldManager.IsSupportedFieldType(templateDataObj.FieldType))
            {
                templateDataObj.ResetFieldName();
                ((INamedObject)templateDataObj).FieldName = DataSourceManager.CreateDataField(templateDataObj.FieldType);
                dataFieldProps.PopulateDataField(this.DataSourceManager, templateDataObj.Field.InternalDataField, true);
            }
        }

        /// <summary>
        /// Empty and rebuild the UndoData list for DesignObjects. Should catch memory leaks for compound fields that remove/add data fields.
        /// </summary>
        /// <param name="dataFieldActionHandler"></param>
        /// <param name="designObjectList"></param>
        internal static void HandleDataFieldAddAction(ELBETO.AsureID.Template.DataFieldActionHandler dataFieldActionHandler, DesignObjectList designObjectList)
        {
            // Queues an add action for each real data field: every non-static member of a compound
            // field, and each other data-field object except static text and background images.
            foreach (AsDesignObjectDrawn designObject in designObjectList)
            {
                if (designObject is AsDesignObjectCompoundField)
                {
                    foreach (Objects.TemplateObjectText textObj in (designObject as AsDesignObjectCompoundField).FieldList)
                    {
                        if (textObj.FieldType == DataField.DataFieldType.StaticText)
                            continue;
                        dataFieldActionHandler.EnqueueAction(new ELBETO.AsureID.Template.DataFieldAddedAction(textObj.Field.InternalDataField));
                    }
                }
                else if (designObject is IDesignObjectDataField)
                {
                    IDesignObjectDataField dataField = designObject as IDesignObjectDataField;
                    // Filter out textlabel - not directly undoable - only by
                    // full compound field delete/cut method
                    if (dataField.FieldType != DataField.DataFieldType.StaticText
                     && dataField.FieldType != DataField.DataFieldType.BackgroundImage)
           
                    {
                        dataFieldActionHandler.EnqueueAction(new ELBETO.AsureID.Template.DataFieldAddedAction(dataField.TemplateDataContainer.Field.InternalDataField));
                    }
                }
            }
        }

        /// <summary>
        /// Empty and rebuild the UndoData list for DesignObjects. Should catch memory leaks for compound fields that remove/add data fields.
        /// </summary>
        /// <param name="dataFieldActionHandler"></param>
        /// <param name="designObjectList"></param>
        internal static List<uint> HandleDataFieldRemoveAction(ELBETO.AsureID.Template.DataFieldActionHandler dataFieldActionHandler, DesignObjectList designObjectList)
        {
            // Same filter as for adding, except background images are included; returns the values
            // EnqueueAction gave back, in queue order.
            List<uint> retList = new List<uint>();

            foreach (AsDesignObjectDrawn designObject in designObjectList)
            {
                if (designObject is AsDesignObjectCompoundField)
                {
                    foreach (Objects.TemplateObjectText textObj in (designObject as AsDesignObjectCompoundField).FieldList)
                    {
                        // Skip TextLabel - it is only reverted by removing the entire compound field.
                        if (textObj.FieldType == DataField.DataFieldType.StaticText)
                            continue;

                        retList.Add(dataFieldActionHandler.EnqueueAction(new ELBETO.AsureID.Template.DataFieldRemovedAction(textObj.Field.InternalDataField)));
                    }
                }
                else if (designObject is IDesignObjectDataField)
                {
                    IDesignObjectDataField dataField = designObject as IDesignObjectDataField;
                    // Filter out textlabel - not directly undoable - only by
                    // full compound field delete/cut method
                    if (dataField.FieldType != DataField.DataFieldType.StaticText)
                    {
                        retList.Add(dataFieldActionHandler.EnqueueAction(new ELBETO.AsureID.Template.DataFieldRemovedAction(dataField.TemplateDataContainer.Field.InternalDataField)));
                    }
                }
            }

            return retList;
        }

        internal void FitToView(CardView view, float screenPercentage)
        {
            // Resets scrolling, then for single or dual views picks a zoom that fits the card plus
            // a border on each side into the control, optionally limited to a screenPercentage
            // strictly between 0 and 1. A zoom is only taken when it exceeds 1, otherwise 1 is
            // used; other views reset to 1.
            ScrollableCardSurface.AutoScrollPosition = Point.Empty;
            int nCardOffset = Globals.Inch2Asure(250); // Account for card side border

            switch (view)
            {
                case CardView.FrontSide:
                case CardView.BackSide:
                case CardView.DualSide:
                    using (Graphics g = CreateGraphics())
                    {
                        Globals.SetToAsureUnits(g, 1, RectangleF.Empty);
                        Size szCard = CardSize;
                        Size szAsure = Globals.Pixel2Asure(g, this.Size);

                        if (screenPercentage > 0 && screenPercentage < 1)
                        {
                            szAsure.Width = (int)(szAsure.Width * screenPercentage);
                            szAsure.Height = (int)(szAsure.Height * screenPercentage);
                        }

                        // Aspects are how far the card could grow to fill width or height after
                        // the border; remainders are the space left on the other axis at that
                        // zoom. For a 10000×7000 area, border 1000 and card 3000×2000: aspects
                        // 2.67 and 2.5, width remainder 2500, height remainder 1667, so 2.5 is
                        // used.
                        float fWidthAspect = ((float)szAsure.Width - (nCardOffset * 2)) / szCard.Width;
                        float fHeightAspect = ((float)szAsure.Height - (nCardOffset * 2)) / szCard.Height;

                        float fWidthRemainder = szAsure.Width - (szCard.Width * fHeightAspect);
                        float fHeightRemainder = szAsure.Height - (szCard.Height * fWidthAspect);

                        //decide which aspect ratio leaves the least bottom margin and fit the whole card into view
                        if (fHeightAspect > 1 && fWidthRemainder > 0 && fWidthRemainder > fHeightRemainder)
                            ZoomFactor = fHeightAspect;
                        else if (fWidthAspect > 1 && fHeightRemainder > 0)
                            ZoomFactor = fWidthAspect;
                        else
                            ZoomFactor = 1;

                        Zoom(ZoomFactor, ZoomStyle.UpperLeft);
                        
                        MaxCardAreaInBounds();
                    }
                    break;
                default:
                    Zoom(1f, ZoomStyle.UpperLeft);
                    MaxCardAreaInBounds();
                    break;
            }
        }

        [Obsolete("Use other Zoom method, instead")]
        internal void Zoom(float zoomFactor, ZoomStyle zoomStyle, PointF coords)
        {
            Zoom(zoomFactor, zoomStyle);
        }

        internal void Zoom(float zoomFactor, ZoomStyle zoomStyle)
        {
            // Keeps the scroll offset in Asure units across the zoom change: converted at the old
            // zoom, AsureBounds recomputed at the new zoom, extents reset, then converted back.
            // Center subtracts half the visible size, UpperLeft clamps at zero, and an axis whose
            // surface fits in view scrolls to 0.
            using (Graphics g = CreateGraphics())
            {
                Globals.SetToAsureUnits(g, ZoomFactor, Rectangle.Empty);
                
                //Convert from pixels to Asure coords
                Point scrPos = Pixel2Asure(new Point(-m_scrollableCardSurface.AutoScrollPosition.X, -m_scrollableCardSurface.AutoScrollPosition.Y));
                ZoomFactor = zoomFactor;
                Globals.SetToAsureUnits(g, ZoomFactor, Rectangle.Empty);
                AsureBounds = new Rectangle(Point.Empty, Globals.Pixel2Asure(g, this.Size));
                
                SetScrollbars();
                
                //convert back
                Point newPos = Globals.Asure2Pixel(g, scrPos);
                Size szTmp = UnitConverter.ConvertUnits(g, new SizeF(AsureBounds.Width, AsureBounds.Height), GraphicsUnit.Document, GraphicsUnit.Pixel).ToSize();
                
                if (zoomStyle == ZoomStyle.Center)
                {
                    ScrollableCardSurface.AutoScrollPosition = new Point(
                        (SurfaceSizeInAsure.Width <= AsureBounds.Width) ? 0 : (int)(newPos.X - (szTmp.Width / 2f)), 
                        (SurfaceSizeInAsure.Height <= AsureBounds.Height) ? 0 : (int)(newPos.Y - (szTmp.Height / 2f)));
                }
                else if (zoomStyle == ZoomStyle.UpperLeft)
                {
                    ScrollableCardSurface.AutoScrollPosition = new Point(
                        Math.Max(0,(SurfaceSizeInAsure.Width <= AsureBounds.Width) ? 0 : newPos.X), 
                        Math.Max(0, (SurfaceSizeInAsure.Height <= AsureBounds.Height) ? 0 : newPos.Y));
                }
            }
        }

        /// <summary>
        /// Zoom in or out by using the predefined incremental values
        /// </summary>
        /// <param name="direction"></param>
        public void ZoomIncrement(ZoomDirection direction)
        {
            // Steps to the neighbouring entry of ZOOM_INCREMENT_LIST. A factor within 0.001 of an
            // entry counts as that entry, so 1.0004 steps in to 2. A factor between entries goes
            // to the nearest entry in that direction: 1.5 goes in to 2 or out to 1. Past either
            // end nothing changes.
            float currentZoom = ZoomFactor;
            Predicate<float> match = delegate(float compare)
            {
                if (compare > (currentZoom - 0.001f) && compare < (currentZoom + 0.001f))
                    return true;
                else
                    return false;
            };

            int currentZoomIdx = ZOOM_INCREMENT_LIST.FindIndex(match);
            float nextZoom = ZoomFactor; // Initialize to the current value, set another value if appropriate.
            if (currentZoomIdx < 0) // This zoomfactor isn't in the list, it must be between values
            {
                if (direction == ZoomDirection.Out)
                {
                    // Iterate the list in reverse order to find the next lower number.
                    float tempLess = float.MaxValue;
                    for (int listIndex = ZOOM_INCREMENT_LIST.Count - 1; listIndex >= 0; --listIndex)
                    {
                        if (currentZoom > ZOOM_INCREMENT_LIST[listIndex] && currentZoom < tempLess)
                        {
                            nextZoom = ZOOM_INCREMENT_LIST[listIndex];
                            break;
                        }

                        tempLess = ZOOM_INCREMENT_LIST[listIndex];
                    }
                }
                else
                {
                    // Iterate the list in forward order to find the next higher number.
                    float tempMore = float.MinValue;
                    for (int listIndex = 0; listIndex < ZOOM_INCREMENT_LIST.Count; ++listIndex)
                    {
                        if (currentZoom < ZOOM_INCREMENT_LIST[listIndex] && currentZoom > tempMore)
                        {
                            nextZoom = ZOOM_INCREMENT_LIST[listIndex];
                            break;
                        }
                        tempMore = ZOOM_INCREMENT_LIST[listIndex];
                    }
                }
            }
            else if (direction == ZoomDirection.In && currentZoomIdx < (ZOOM_INCREMENT_LIST.Count - 1))
            {
                nextZoom = ZOOM_INCREMENT_LIST[currentZoomIdx + 1];
            }
            else if (direction == ZoomDirection.Out && currentZoomIdx > 0)
            {
                nextZoom = ZOOM_INCREMENT_LIST[currentZoomIdx - 1];
            }

            if (nextZoom != currentZoom)
            {
                // Zoom from the center of the visible scrolling area.
                Zoom(nextZoom, ZoomStyle.Center);
            }
        }

        public void ScrollOffset(ScrollOrientation direction, int offset)
        {
            // AutoScrollPosition reads negative but is set with positive values, so the current
            // position is negated before the offset is added.
            if (direction == ScrollOrientation.HorizontalScroll)
                ScrollableCardSurface.AutoScrollPosition = new Point(-ScrollableCardSurface.AutoScrollPosition.X + offset, -ScrollableCardSurface.AutoScrollPosition.Y);
            else
                ScrollableCardSurface.AutoScrollPosition = new Point(-ScrollableCardSurface.AutoScrollPosition.X, -ScrollableCardSurface.AutoScrollPosition.Y + offset);
            if (CardViewPropertiesChanged != null)
                CardViewPropertiesChanged(this, CreateCardViewProperties());
        }

        public void ScrollPosition(ScrollOrientation direction, int position)
        {
            // Sets an absolute, positive position on one axis and keeps the other axis where it
            // is.
            if (direction == ScrollOrientation.HorizontalScroll)
                ScrollableCardSurface.AutoScrollPosition = new Point(position, -ScrollableCardSurface.AutoScrollPosition.Y);
            else
                ScrollableCardSurface.AutoScrollPosition = new Point(-ScrollableCardSurface.AutoScrollPosition.X, position);

            if (CardViewPropertiesChanged != null)
                CardViewPropertiesChanged(this, CreateCardViewProperties());
        }

        private void PlaceObjectsOnClipboard(ClipboardOperation operation, DesignObjectList clipboardObjects)
        {
            try
            {
                // Clipboard failures are shown in a message box rather than thrown to the caller.
                Clipboard.SetDataObject(CreateDragOrCopyObject(operation, clipboardObjects));
            }
            catch (Exception e)
            {
                MessageBox.Show("Error copying data to clipboard - " + e.Message);
            }
        }

        /// <summary>
        /// Set the defaults for a design object control when a user adds the control to the card (or clones it).
        /// </summary>
        /// <param name="obj">The newly created control.</param>
        /// <param name="tool">The active tool (which determines the field type, usually).</param>
        internal void SetDefaultObjectAttributes(AsDesignObjectDrawn obj, ToolState tool, ELBETO.AsureID.Template.DataField.DataFieldType dataFieldType, bool recalcDefaultSize)
        {
            // The tool decides the setup: DataField uses the given type and creates a data field,
            // Text becomes auto-sized static text, Portrait, Signature and Fingerprint create
            // image data fields in the card's default image format, Image becomes a background
            // image, and shapes take colours and line settings from ObjPropertyHandler.
            switch (tool)
            {
                case ToolState.CompoundField:
                    AssignDataFieldDefaults(obj as AsDesignObjectCompoundField, AsDesignControl.DefaultCompoundFieldFormat, recalcDefaultSize);
                    break;
                case ToolState.DataField:
                    AsDesignObjectStringField strField = obj as AsDesignObjectStringField;
                    strField.FieldType = dataFieldType;
                    strField.DataFieldManager = this.DataSourceManager.DataFieldManager;
                    strField.FieldName = this.DataSourceManager.CreateDataField(dataFieldType);
                    AssignDataFieldDefaults(strField, AsDesignControl.DefaultDataFieldFormat, recalcDefaultSize);
                    break;
                case ToolState.Text:
                    // This is a Text Tool, not a field of Simple field Type.
                    AsDesignObjectStringField tInfo = obj as AsDesignObjectStringField;
                    tInfo.LabelText = Resources.TextLabelDefaultValue;
                    tInfo.FieldType = DataField.DataFieldType.StaticText;
                    tInfo.AutoSizeStaticText = true;
                    AssignDataFieldDefaults(tInfo, AsDesignControl.DefaultTextLabelFormat, recalcDefaultSize);
                    
                    if (tInfo.AutoSizeStaticText)
                        tInfo.AutoSizeStaticTextBounds(this, this.CreateGraphics()); // so labels don't shrink-to-fit
                    break;
                case ToolState.Portrait:
                    (obj as AsDesignObjectImageField).FieldType = dataFieldType == DataField.DataFieldType.FingerPrint ? dataFieldType : DataField.DataFieldType.Portrait;
                    AsDesignObjectImageField image = obj as AsDesignObjectImageField;
                    image.FieldName = this.DataSourceManager.CreateDataField(DataField.DataFieldType.Portrait);
                    image.Field.DataFieldManager = this.DataSourceManager.DataFieldManager;
                    image.ImageFormat = Card.DefaultImageFormat;
                    break;
                case ToolState.Signature:
                    (obj as AsDesignObjectImageField).FieldType = DataField.DataFieldType.Signature;
                    (obj as AsDesignObjectImageField).FieldName = this.DataSourceManager.CreateDataField(DataField.DataFieldType.Signature);
                    AsDesignObjectImageField sig = obj as AsDesignObjectImageField;
                    sig.Field.DataFieldManager = this.DataSourceManager.DataFieldManager;
                    sig.ImageFormat = Card.DefaultImageFormat;
                    break;
                case ToolState.Fingerprint:
                    (obj as AsDesignObjectImageField).Visibility = FieldVisibility.Hide;
                    (obj as AsDesignObjectImageField).FieldType = DataField.DataFieldType.FingerPrint;
                    (obj as AsDesignObjectImageField).FieldName = this.DataSourceManager.CreateDataField(DataField.DataFieldType.FingerPrint);
                    AsDesignObjectImageField fp = obj as AsDesignObjectImageField;
                    fp.Field.DataFieldManager = this.DataSourceManager.DataFieldManager;
                    fp.ImageFormat = Card.DefaultImageFormat;
                    break;
                case ToolState.Image:
                    (obj as AsDesignObjectImageField).FieldType = DataField.DataFieldType.BackgroundImage;
                    break;
                case ToolState.Line:
                case ToolState.Polyline:
                case ToolState.Rectangle:
                case ToolState.Ellipse:
                    AsDesignObjectShape shape = obj as AsDesignObjectShape;
                    ObjPropertyHandler.SetBackColor(shape);
                    ObjPropertyHandler.SetForeColor(shape);
                    ObjPropertyHandler.SetLineWidth(shape);
                    ObjPropertyHandler.SetLineStyle(shape);

                    break;
            }

            // Resize the object to the default value.
            if (recalcDefaultSize)
            {
                // This resize checks ActiveTool rather than the tool argument.
                switch (ActiveTool)
                {
                    case ToolState.Image:
                    case ToolState.Portrait:
                    case ToolState.Signature:
                    case ToolState.Fingerprint:
                        obj.Coordinates = new Rectangle(obj.Coordinates.Location, obj.DefaultSize);
                        break;
                }
            }
        }

        private void AssignDataFieldDefaults(AsDesignObjectStringField dataFieldObj, Objects.TemplateObjectText defaultTextFormattingObj, bool applyDefaultSize)
        {
            // Without a formatting template only colour and font come from ObjPropertyHandler;
            // with one, size (when asked), panel, alignment, frame, rotation, wrapping and pen are
            // copied as well.
            if (defaultTextFormattingObj == null)
            {
                ObjPropertyHandler.SetTextColor(dataFieldObj);
                dataFieldObj.FontStyle = ObjPropertyHandler.FontStyle;
                dataFieldObj.FontName = ObjPropertyHandler.FontName;
                dataFieldObj.FontHeight = ObjPropertyHandler.FontSize;
            }
            else
            {
                if (applyDefaultSize)
                {
                    dataFieldObj.Coordinates = new Rectangle(dataFieldObj.Coordinates.Location, defaultTextFormattingObj.Size);
                }
                dataFieldObj.AutoSizeStaticText = defaultTextFormattingObj.AutoSizeStaticText;
                dataFieldObj.FillColor = defaultTextFormattingObj.FillColor;
                dataFieldObj.FontColor = defaultTextFormattingObj.TextColor;
                dataFieldObj.FontHeight = defaultTextFormattingObj.FontHeight;
                dataFieldObj.FontStyle = defaultTextFormattingObj.FontStyle;
                dataFieldObj.FontName = defaultTextFormattingObj.FontName;
                dataFieldObj.FrameColor = defaultTextFormattingObj.FrameColour;
                dataFieldObj.FrameWidth = defaultTextFormattingObj.FrameWidth;
                dataFieldObj.HAlign = defaultTextFormattingObj.HorizontalAlignment;
                dataFieldObj.Panel = defaultTextFormattingObj.Panel;
                dataFieldObj.ReduceFontSizeToFit = defaultTextFormattingObj.ReduceToFit;
                dataFieldObj.RotationAngle = defaultTextFormattingObj.Rotation;
                dataFieldObj.VAlign = defaultTextFormattingObj.VerticalAlignment;
                dataFieldObj.WordWrap = defaultTextFormattingObj.WordWrap;
                dataFieldObj.PenId = defaultTextFormattingObj.PenId;
            }
        }

        internal void SetDefaultObjectAttributes(AsDesignObjectDrawn obj, bool recalcDefaultSize)
        {
            // Uses the active tool and an undefined data field type.
            SetDefaultObjectAttributes(obj, ActiveTool, DataField.DataFieldType.NotDefined, recalcDefaultSize);
        }

        /// <summary>
        /// If the card is taking up less space than the bounds, resize it to ensure that the ENTIRE
        /// card is visible in the window. This is used when you maximize/restore the app so that your window
        /// is back to its original size.
        /// </summary>
        private void MaxCardAreaInBounds()
        {
            // Brings the card into view after a resize or zoom. If the card's right or bottom edge
            // lies past the visible area, it scrolls either to a small margin or by the deficit;
            // if the view starts inside the border and the card ends within it, it scrolls back
            // toward the left or top.
            using (Graphics graph = CreateGraphics())
            {
                Rectangle rectCard = new Rectangle(CardOrigin, CardSize);
                int nCardOffset = Globals.Inch2Asure(250); // Account for card side border
                // A quarter-inch margin scaled by the zoom, in pixels.
                PointF ptZoomMargin = UnitConverter.ConvertUnits(graph, new PointF(CARD_MARGIN_IN_INCHES * ZoomFactor, CARD_MARGIN_IN_INCHES * ZoomFactor), GraphicsUnit.Inch, GraphicsUnit.Pixel);
                
                // 1) See if the card is hidden off the right/bottom of the visible surface.
                Rectangle rectDrawingSurface = ScrolledAsureBounds;

                if (rectDrawingSurface.Right < rectCard.Right)
                {
                    int widthScrollDeficit = rectCard.Right - rectDrawingSurface.Right;
                    // Can we align the card to the upper left corner if its left is not in?
                    if (rectDrawingSurface.Left + widthScrollDeficit > rectCard.Left)
                    {
                        ScrollPosition(ScrollOrientation.HorizontalScroll, (int)ptZoomMargin.X);
                    }
                    else
                    {
                        float newScroll = UnitConverter.ConvertUnits(graph, System.Windows.Forms.Orientation.Horizontal, (float)(widthScrollDeficit) * ZoomFactor, GraphicsUnit.Document, GraphicsUnit.Pixel);
                        ScrollOffset(ScrollOrientation.HorizontalScroll, Math.Max((int)newScroll, 0));
                    }
                }

                if (rectDrawingSurface.Bottom < rectCard.Bottom)
                {
                    int heightScrollDeficit = rectCard.Bottom - rectDrawingSurface.Bottom;
                    // Can we align the card to the upper left corner if its left is not in?
                    if (rectDrawingSurface.Top + heightScrollDeficit > rectCard.Top)
                    {
                        ScrollPosition(ScrollOrientation.VerticalScroll, (int)ptZoomMargin.Y);
                    }
                    else
                    {
                        float newScroll = UnitConverter.ConvertUnits(graph, System.Windows.Forms.Orientation.Vertical, (float)(heightScrollDeficit) * ZoomFactor, GraphicsUnit.Document, GraphicsUnit.Pixel);
                        ScrollOffset(ScrollOrientation.VerticalScroll, Math.Max((int)newScroll, 0));
                    }
                }

                // 2) See if the card is visible off the left or top. If it is, shift appropriately to give a 1/4" margin - this happens
                // if the user just resizes the screen while the card is visible on the left/top somewhat.
                if (rectDrawingSurface.Left > 0 && rectDrawingSurface.Left <= nCardOffset && rectCard.Right < rectDrawingSurface.Right)
                {
                    int newScroll = Math.Min(AsureBounds.Left, AsureBounds.Left - (AsureBounds.Right - rectCard.Right));
                    ScrollPosition(ScrollOrientation.HorizontalScroll, newScroll);
                }

                if (rectDrawingSurface.Top > 0 && rectDrawingSurface.Top <= nCardOffset && rectCard.Bottom < rectDrawingSurface.Bottom)
                {
                    int newScroll = Math.Min(AsureBounds.Top, rectDrawingSurface.Top - (rectDrawingSurface.Bottom - rectCard.Bottom));
                    ScrollPosition(ScrollOrientation.VerticalScroll, newScroll);
                }
            }
        }

        private bool CheckObjectDeleteAllowed(DesignObjectList designObjectList)
        {
            // Stops at the first object that refuses deletion or is a system string field; an
            // empty list is allowed.
            foreach (AsDesignObjectDrawn obj in designObjectList)
            {
                if (!obj.CheckIfObjectCanBeDeleted(this.DataSourceManager))
                    return false;

                AsDesignObjectStringField strObj = obj as AsDesignObjectStringField;

                if (strObj != null && Global.SystemFields.Contains(strObj.FieldName))
                {
                    // System fields cannot be deleted.
                    return false;
                }
            }
            return true;
        }
        
        private void HandleAddObject(MouseEventArgs e)
        {
            // Turns the marquee, or a single click, into Asure units, shifts it to card
            // coordinates and adds an object of TypeAdding in the current layer. Shift makes the
            // marquee square. A drag under MARQUEE_OBJECT_ADD_MIN_SIZE in both axes becomes empty
            // so the default size applies; a 40×200 drag stays as drawn because its height passes.
            DeselectAll(null);   // in case we draw over an existing object accidentally
            Rectangle rectDrag;  // rect drawn when Add clicked (for polylines, just line containing first point)
            AsDesignObjectDrawn obj;   // object returned from Add

            if (m_bDrawingMarquee)
            {
                using (Graphics g = CreateGraphics())
                {
                    Globals.SetToAsureUnits(g, ZoomFactor, AsureBounds);
                    //Modify based upon the "shift" key - we need the card relative coordinates to make all positions consistent.
                    Point pt = ((System.Windows.Forms.Control.ModifierKeys & Keys.Shift) != 0 ? GetAspectRatioRectEndpoint(m_ptClick.Value, AdjustMousePosForScrollbar(e.Location)) : AdjustMousePosForScrollbar(e.Location));
                    Point[] points = Globals.Pixel2Asure(g, new Point[] { m_ptClick.Value, pt });

                    rectDrag = new Rectangle(points[0], new Size(points[1] - new Size(points[0])));
                    NormalizeRect(ref rectDrag);

                    // If it's too small, make it 0 so we get the default size
                    if (rectDrag.Width < MARQUEE_OBJECT_ADD_MIN_SIZE.Width && rectDrag.Height < MARQUEE_OBJECT_ADD_MIN_SIZE.Height)
                    {
                        rectDrag.Size = Size.Empty;
                    }
                }
            }
            else
            {
                rectDrag = new Rectangle(Pixel2Asure(AdjustMousePosForScrollbar(e.Location)), new Size(0, 0));
            }

            obj = AddObject(TypeAdding, new Rectangle(PointToCardCoordinates(rectDrag.Location), rectDrag.Size), null, CurrentLayer.PanelType);
            if (obj != null)
            {
                ActionHandler.Push(new CardObjectAction(CardActions.Added, this, new DesignObjectList(obj.Clone())));
                HandleDataFieldAddAction(DataFieldActionHandler, new DesignObjectList(obj));
            }
        }
        
        internal void HandleAddObject(Type theTypeToAdd)
        {
            // Adds at the Asure point under pixel (0,0) of the scrolled view, the top-left of the
            // visible area, in the current layer.
            DeselectAll(null);   // in case we draw over an existing object accidentally
            Rectangle rectDrag;  // rect drawn when Add clicked (for polylines, just line containing first point)
            AsDesignObjectDrawn obj;   // object returned from Add

            Point ptMouseDownClick = new Point(0,0);
            rectDrag = new Rectangle(Pixel2Asure(AdjustMousePosForScrollbar(ptMouseDownClick)), new Size(0, 0));

            obj = AddObject(theTypeToAdd, new Rectangle(PointToCardCoordinates(rectDrag.Location), rectDrag.Size), null, CurrentLayer.PanelType);
            if (obj != null)
            {
                ActionHandler.Push(new CardObjectAction(CardActions.Added, this, new DesignObjectList(obj.Clone())));
                HandleDataFieldAddAction(DataFieldActionHandler, new DesignObjectList(obj));
            }
        }
        
        private void FireObjectModifiedEvent(AsDesignObject obj, ObjectAction action)
        {
            // Every event carries this side, so listeners can tell front from back.
            if (ObjectModified != null)
                ObjectModified(this, new ObjectModifiedEventArgs(obj, action, this.Side));
        }

        private void AddObjectImmediate(Point mousePtInPixels, Point mousePtInAsure, ELBETO.AsureID.Template.ITemplateObject templateObject)
        {
            // Builds the object without a marquee at the snapped point with zero size and selects
            // it. If it takes mouse capture, drawing continues through mouse moves and mouse up;
            // otherwise its dialog opens at once and cancel removes it.
            DeselectAll(null);

            Type[] types = new Type[] { typeof(AsCardSideControl), typeof(ELBETO.AsureID.Template.ITemplateObject) };
            object[] paramObjects = new object[] { this, templateObject };

            if (CurrentLayer == null)
                return;
            AsDesignObjectDrawn objDesign = (AsDesignObjectDrawn)TypeAdding.GetConstructor(types).Invoke(paramObjects);

            CurrentLayer.Add(objDesign);
            SetDefaultObjectAttributes(objDesign, false);
            objDesign.Coordinates = new Rectangle(mousePtInAsure, new Size(0, 0));
            objDesign.SelectionChanged += new EventHandler(DesignObjSelectionChanged);
            SelectObject(objDesign);

            // Stored so mouse moves can measure the drag distance from the press.
            m_ptClick = mousePtInPixels;
            FireObjectModifiedEvent(objDesign, ObjectAction.Add);
            if (!AddObjectImmediateCapture(objDesign))
            {
                if (objDesign.ShowProperties(true, PropertiesInfo.Default, LaserFunctionalitiesVisible))
                {
                    FireObjectModifiedEvent(objDesign, ObjectAction.Add);
                    ActionHandler.Push(new CardObjectAction(CardActions.Added, this, new DesignObjectList(objDesign.Clone())));
                    HandleDataFieldAddAction(DataFieldActionHandler, new DesignObjectList(objDesign)); // Add the linked data field.
                }
                else
                {
                    RemoveObject(objDesign);
                    if (ObjectInsertAbandoned != null)
                        ObjectInsertAbandoned(this, EventArgs.Empty);
                }
            }
        }

        internal bool AddObjectImmediateCapture(AsDesignObjectDrawn objDesign)
        {
            // Objects that want to keep drawing under the mouse take capture and become
            // m_objCapture.
            if (objDesign.AddImmediate())
            {
                this.Capture = true;
                m_objCapture = objDesign;
                return true;
            }
            return false;
        }

        private void HandleRightMouseDown(Point pt)
        {
            // Finishes a polyline, ends a drag, or picks the context menu: an object under the
            // pointer is selected, focused and gets the object menu; empty space gets the
            // background menu.
            FinishDrawingPolyline();
            if (m_bDragging) // cancel drag
            {
                EndDrag(true);
            }
            else
            {
                AsDesignObjectDrawn pObj;
                AsDesignObjectDrawn.HitPos nHit = HitTest(Pixel2Asure(pt), out pObj); // hit test in Asure coords

                if (nHit != AsDesignObjectDrawn.HitPos.None)
                {
                    pObj.HandleMouseDown(Keys.None); // force this object to become the selected object
                    SetFocus(pObj);
                    
                    // When laser functions are hidden, the laser pen link is removed if it is
                    // still the last link of the object menu.
                    if(!LaserFunctionalitiesVisible && this.objectPopupMenu.ItemLinks.Count > 0 &&
                        this.objectPopupMenu.ItemLinks[this.objectPopupMenu.ItemLinks.Count - 1].Item == this.itemLaserPen)
                    {
                        this.objectPopupMenu.ItemLinks.RemoveAt(this.objectPopupMenu.ItemLinks.Count - 1);
                    }
                    // Tells the bar manager which popup menu to show for this control's context
                    // menu.
                    barManager1.SetPopupContextMenu(this, objectPopupMenu);
                }
                else
                {
                    // Background context menu.
                    barManager1.SetPopupContextMenu(this, backgroundPopupMenu);
                }
            }
        }

        /// <summary>
        /// Completes a polyline that is being added.
        /// </summary>
        private bool FinishDrawingPolyline()
        {
            // Finish Polyline
            bool isNowFinishingPolyline = m_bAddingPoly; // Add this to the action queue below only if a polyline addition was actually in progress
            // Returns whether a polyline was being added. If one was, it is completed and its
            // dialog opened: OK fires Add and pushes an undo record, cancel removes it. A failure
            // while completing is reported in a message box and the dialog still opens.
            if (m_bAddingPoly)
            {
                m_bAddingPoly = false;
                try
                {
                    ((AsDesignObjectPolyLine)m_objCapture).FinishedAdding();
                }
                catch
                {
                    MessageBox.Show("Error: inserting polyline object");
                }
                if (m_objCapture.ShowProperties(true, PropertiesInfo.Default, LaserFunctionalitiesVisible))
                {
                    FireObjectModifiedEvent(m_objCapture, ObjectAction.Add);
                    ActionHandler.Push(new CardObjectAction(CardActions.Added, this, new DesignObjectList(m_objCapture.Clone())));
                    m_objCapture = null;
                }
                else
                {
                    RemoveObject(m_objCapture);
                }
            }
            return isNowFinishingPolyline;
        }

        /// <summary>
        /// Sets the cursor according to the active tool and the object under the point.
        /// </summary>
        /// <param name="pt"></param>
        private void SetCursor(Point pt)
        {
            // Text tools show an I-beam and other add tools a cross. With the arrow tool the
            // focused object chooses first, then visible objects from the topmost down; the first
            // one that sets a cursor wins, otherwise the default cursor is used.
            ToolState currentTool = ActiveTool;
            switch (currentTool)
            {
                case ToolState.Text:
                case ToolState.DataField:
                case ToolState.CompoundField:
                case ToolState.RichText:
                    Cursor = Cursors.IBeam;
                    break;

                case ToolState.Arrow:
                    if (m_bAddingPoly)
                        Cursor = Cursors.Cross;
                    else
                    {
                        if (m_objFocus != null && m_objFocus.Focus)
                        {
                            if (m_objFocus.SetCursor(PointToCardCoordinates(pt)))
                                break;
                        }

                        ReadOnlyDesignObjectCollection objVisibleObjectList = VisibleObjectList;
                        AsDesignObjectDrawn[] incomingCollection = new AsDesignObjectDrawn[objVisibleObjectList.Count];
                        objVisibleObjectList.CopyTo(incomingCollection, 0);
                        for (int i = incomingCollection.Length - 1; i >=0; --i)
                        {
                            if (incomingCollection[i].SetCursor(PointToCardCoordinates(pt)))
                                return;
                        }

                        Cursor = Cursors.Default;
                    }
                    break;
                default:
                    Cursor = Cursors.Cross;
                    break;
            }
        }

        private Point PointToCardCoordinates(Point CardSurfacePoint)
        {
            // Surface point minus the card origin: with the origin at (250,250), (1000,400)
            // becomes (750,150).
            return new Point(CardSurfacePoint.X - m_cardOrigin.X, CardSurfacePoint.Y - m_cardOrigin.Y);
        }

        private Point CardToPointCoordinates(Point CardSurfacePoint)
        {
            return new Point(CardSurfacePoint.X + m_cardOrigin.X, CardSurfacePoint.Y + m_cardOrigin.Y);
        }

        private AsDesignObjectDrawn.HitPos HitTest(Point pt, out AsDesignObjectDrawn obj)
        {
            // The focused object is tested first so its handles win where they overlap other
            // objects; then visible printable objects are tested topmost first. Returns None with
            // a null object when nothing is hit or there is no current layer.
            AsDesignObjectDrawn.HitPos nHitRetValue = AsDesignObjectDrawn.HitPos.None;

            if (m_objFocus != null && m_objFocus.Focus)
            {
                nHitRetValue = m_objFocus.HitTest(PointToCardCoordinates(pt));
                if (nHitRetValue != AsDesignObjectDrawn.HitPos.None)
                {
                    obj = m_objFocus;
                    return nHitRetValue;
                }
            }

            if (CurrentLayer == null)
            {
                obj = null;
                return AsDesignObjectDrawn.HitPos.None;
            }

            ReadOnlyDesignObjectCollection objVisibleObjectList = VisibleObjectList;
            for (int i = objVisibleObjectList.Count - 1; i >= 0; i--)
            {
                nHitRetValue = objVisibleObjectList[i].HitTest(PointToCardCoordinates(pt));
                if (nHitRetValue != AsDesignObjectDrawn.HitPos.None)
                {
                    obj = objVisibleObjectList[i];
                    return nHitRetValue;
                }
            }

            obj = null;
            return nHitRetValue;
        }

        private Point AdjustMousePosForScrollbar(Point mousePos)
        {
            // AutoScrollPosition is negative when scrolled, so subtracting it adds the scroll
            // offset: a click at (10,10) with the view scrolled 100 to the right gives (110,10).
            return mousePos - new Size(ScrollableCardSurface.AutoScrollPosition);
        }

        private void HandleLeftMouseDown(MouseEventArgs e)
        {
            // If we're already capturing, don't take any more actions
            if (Capture && m_objCapture != null)
                return;

            Focus();
            AsDesignObjectDrawn pObj;
            AsDesignObjectDrawn.HitPos nHit = HitTest(Pixel2Asure(AdjustMousePosForScrollbar(e.Location)), out pObj); // hit test in Asure coords
            if (nHit != AsDesignObjectDrawn.HitPos.None)
            {
                if (nHit == AsDesignObjectDrawn.HitPos.Inside)
                    pObj.HandleMouseDown(System.Windows.Forms.Control.ModifierKeys);
                else
                    pObj.HandleStartResize(nHit);

                SetFocus(pObj);
                Capture = true;
                m_objCapture = pObj;

                // Sets the mouse click in pixels.
                m_ptClick = AdjustMousePosForScrollbar(e.Location);
            }
            else
            {
                BeginDragSelect(e);
            }
        }

        private void BeginDragSelect(MouseEventArgs e)
        {
            // Only arms the marquee; drawing starts once the mouse moves past nDragDelta.
            m_ptClick = AdjustMousePosForScrollbar(e.Location); 
            m_bMarqueeMode = true;
            m_bDrawingMarquee = false;

        }

        private void BeginAddObject(Point mousePtInPixels)
        {
            // The marquee for an insertion starts at the snapped press point supplied by the
            // mouse-down handler.
            this.m_ptClick = mousePtInPixels;
            m_bMarqueeMode = true;
            m_bDrawingMarquee = false;
        }

        private void HandleDragSelect(MouseEventArgs e)
        {
            // Without Ctrl the selection is cleared before the marquee is applied.
            if ((System.Windows.Forms.Control.ModifierKeys & Keys.Control) == 0)
            {
                DeselectAll(null);
            }

            Point[] pts;
            using (Graphics g = this.CreateGraphics())
            {
                Globals.SetToAsureUnits(g, ZoomFactor, AsureBounds);
                pts = Globals.Pixel2Asure(g, new Point[] { m_ptClick.Value, AdjustMousePosForScrollbar(e.Location) });
            }

            Rectangle rectDrag = new Rectangle(pts[0], new Size(pts[1] - new Size(pts[0])));
            NormalizeRect(ref rectDrag);

            rectDrag.Width += 1; // n.b. Rectangle.Contains() acts differently from Rectangle.IntesectsWith() for the
            rectDrag.Height += 1; // zero-area rectangle (possible when user single-clicks rather than drags to select)
            
            ReadOnlyDesignObjectCollection origList = ActiveObjectList;
            DesignObjectList objList = new DesignObjectList(origList.Count);

            foreach (AsDesignObjectDrawn obj in origList)
            {
                if (!obj.NonPrintable)
                {
                    Rectangle rectObjDesign = obj.BoundingRect;
                    // Bounds are card-relative, so they are shifted by the origin before comparing
                    // with the surface-space marquee.
                    rectObjDesign.Offset(m_cardOrigin.X, m_cardOrigin.Y);
                    if (rectDrag.IntersectsWith(rectObjDesign))
                    {
                        objList.Add(obj);
                    }
                }
            }

            SelectObjects(objList);
        }

        private void HandleDrag(Point point)
        {
            // Moves the selection by the distance from the drag start. If the pointer leaves the
            // surface bounds, a drag object is built, the move ended, DragDropStarted raised with
            // clones, the objects removed here, and DoDragDrop run until the drop finishes. The
            // data-field tree is repopulated on each move.
            if (point != m_ptLastDrag)
            {
                MoveSelectedObjects(new Size(point - new Size(m_ptDragStart)));
                if (m_dragAndDropInProgress == false)
                {
                    if (!ScrollableCardSurface.Bounds.Contains(point + new Size(ScrollableCardSurface.AutoScrollPosition)))
                    {    // dragging outside of our window
                        DataObject dataobj = CreateDragOrCopyObject(ClipboardOperation.DragDrop);
                        EndDrag(true); // restore them to where they were

                        if (DragDropStarted != null)
                            DragDropStarted(this, new DragDropEventArgs(this, CloneDesignObjectList(SelectedObjects)));

                        // remove them from our control
                        foreach (AsDesignObjectDrawn designObj in SelectedObjects.ToArray())
                        {
                            // Names of dragged string fields are recorded while the tree
                            // repopulates and cleared right after.
                            if (designObj is AsDesignObjectStringField)
                                Global.DraggingFieldNames.Add((designObj as AsDesignObjectStringField).FieldName);
                            RemoveObject(designObj);
                        }

                        if (dataobj != null)
                        {
                            m_dragAndDropInProgress = true;

                            // DoDragDrop blocks until the drop completes or is cancelled, so the
                            // flag covers the whole transfer.
                            ScrollableCardSurface.DoDragDrop(dataobj, DragDropEffects.Copy);

                            m_dragAndDropInProgress = false;
                        }
                    }
                }

                (Global.TheDataFieldTree as DataFieldTree).PopulateControl();
                Global.DraggingFieldNames.Clear();
                m_ptLastDrag = point;
            }
        }

        private void BeginDrag(Point ptOrigin)
        {
            
            // The magstripe stays where it is. The undo snapshot of the selection is taken now,
            // and the move baseline is reset so MoveSelectedObjects records the focused object's
            // start position on the first move.
            if (this.MagstripeDesignObject != null && SelectedObjects.Contains(MagstripeDesignObject))
                SelectedObjects.Remove(MagstripeDesignObject); // Let them drag everything but a magstripe.

            m_objCapture.ResolvePendingClick(true);
            m_bDragging = true;
            m_ptDragStart = ptOrigin;
            m_ptLastDrag = ptOrigin;

            m_moveOriginalUpperLeftPt = invalidMoveStartPoint;
            m_moveObjectsUndoAction = new CardObjectAction(CardActions.Modified, this, CloneDesignObjectList(this.SelectedObjects));
                
            Capture = true;
        }

        private void EndDrag(bool bCancel)
        {
            // A normal end pushes the pending undo record and keeps each moved object within the
            // visible area. If a drag-and-drop transfer was under way, DragDropCancelled is
            // raised.
            if (m_bDragging)
            {
                Capture = false;
                m_bDragging = false;

                if (bCancel)
                {
                    MoveSelectedObjects(new Size(m_ptDragStart - new Size(m_ptDragStart)));
                }
                else
                {
                    if (m_moveObjectsUndoAction != null)
                    {
                        ActionHandler.Push(m_moveObjectsUndoAction);
                        m_moveObjectsUndoAction = null;
                    }

                    // Ensures that visiblilty of objects maintained after moving
                    Rectangle visibleRect = this.ScrolledAsureBounds;
                    foreach (AsDesignObjectDrawn designObj in SelectedObjects)
                    {
                        designObj.EnsureVisible(visibleRect);
                    }
                }

                // The objects were being transferred outside this window and have already been removed.
                if (m_dragAndDropInProgress)
                {
                    // Transfer was canceled
                    m_dragAndDropInProgress = false; // Finally back to a normal state
                    if (DragDropCancelled != null)
                        DragDropCancelled(this, new DragDropEventArgs(this, new DesignObjectList(0)));
                }
            }
        }

        private void CurrentBGProperties()
        {
            if (this.CurrentBackground != null)
                ModifyBackground(CurrentBackground, false);
        }

        public Background FindBackgroundByName(string bgName)
        {
            // Exact, case-sensitive name match; the first background in ID order wins.
            foreach (Background bgObj in m_lstBG.Values)
            {
                if (bgObj.Name.Equals(bgName))
                    return m_lstBG[bgObj.ID];
            }
            return null;
        }

        private void NormalizeRect(ref Rectangle rect)
        {
            // Flips a negative width or height so the rectangle starts at its top-left corner: X
            // 100 with width −30 becomes X 70 with width 30.
            if (rect.Width < 0)
            {
                rect.Width = -rect.Width;
                rect.X -= rect.Width;
            }

            if (rect.Height < 0)
            {
                rect.Height = -rect.Height;
                rect.Y -= rect.Height;
            }
        }

        private void DrawMarquee(Point point)
        {
            // Invalidates both the new and the previous marquee rectangles so the old outline is
            // erased and the new one drawn; each grows by one so its right and bottom edges
            // repaint too.
            if (m_ptClick == null)
            {
                EndMarquee();
                return;
            }

            Point start = (Point)m_ptClick;
            // Shift keeps the marquee square.
            Point end = ((System.Windows.Forms.Control.ModifierKeys & Keys.Shift) != 0 ? GetAspectRatioRectEndpoint(start, point) : point);

            Rectangle marqueeRect = new Rectangle(start, new Size(end - new Size(start)));
            NormalizeRect(ref marqueeRect);

            marqueeRect.Width += 1;
            marqueeRect.Height += 1;
            this.Invalidate(marqueeRect);

            marqueeRect = new Rectangle(start, new Size(m_ptLastDrag - new Size(start)));
            NormalizeRect(ref marqueeRect);

            marqueeRect.Width += 1;
            marqueeRect.Height += 1;
            this.Invalidate(marqueeRect);

            m_ptLastDrag = end;
        }


        private void EndMarquee()
        {
            // Clears both marquee flags and invalidates the last rectangle so its outline
            // disappears.
            m_bDrawingMarquee = false;
            m_bMarqueeMode = false;
            
            if (m_ptClick != null)
            {
                Point start = (Point)m_ptClick;
                Rectangle marqueeRect = new Rectangle(start, new Size(m_ptLastDrag - new Size(start)));
                NormalizeRect(ref marqueeRect);

                marqueeRect.Width += 1;
                marqueeRect.Height += 1;
                this.Invalidate(marqueeRect);
            }
        }

        private Point GetAspectRatioRectEndpoint(Point ptStart, Point ptEnd)
        {
            // Shortens the longer side of the drag to the shorter one, keeping its direction: from
            // (0,0) an end of (50,20) becomes (20,20), and (−50,20) becomes (−20,20).
            Point endpt = ptEnd;
            Size szDrag = new Size(ptEnd - new Size(ptStart));

            int width = Math.Abs(szDrag.Width);
            int height = Math.Abs(szDrag.Height);
            
            if (width > height)
            {
                if (szDrag.Width > 0)
                    endpt.X -= width - height;
                else
                    endpt.X += width - height;
            }
            else
            {
                if (szDrag.Height > 0)
                    endpt.Y -= height - width;
                else
                    endpt.Y += height - width;
            }
            return endpt;
        }

        /// <summary>
        /// Deals with snapping the design object to the current grid point nearest the input point.
        /// </summary>
        /// <param name="pt">The Asure units point</param>
        /// <param name="size">The size (used to calculate the center of an object)</param>
        /// <returns>the point in Asure units</returns>
        private Point SnapPoint(Point pt, Size size)
        {
            // Without snapping returns pt + size. With snapping the step is converted to document
            // units and pt + size rounded to the nearest multiple: step 75 and 110 give (110 +
            // 37.5) / 75 = 1.97, cell 1, result 75.
            if (!SnapToGrid)
            {
                return pt + size;
            }

            using (Graphics g = this.CreateGraphics())
            {
                // Convert the snap sizes to a suitable sized document point (having already converted to Asure units)
                float snapWidth = UnitConverter.ConvertUnits(g, System.Windows.Forms.Orientation.Horizontal, GridSnapSize, GridSpaceUnits, GraphicsUnit.Document);
                float snapHeight = UnitConverter.ConvertUnits(g, System.Windows.Forms.Orientation.Vertical, GridSnapSize, GridSpaceUnits, GraphicsUnit.Document);

                int nearestCellX = (int)((pt.X + size.Width + (snapWidth / 2)) / snapWidth);
                int nearestCellY = (int)((pt.Y + size.Height + (snapHeight / 2)) / snapHeight);

                return new Point( (int)(snapWidth * nearestCellX), (int)(snapHeight * nearestCellY) );
            }
        }

        /// <summary>
        /// Sentinel meaning no move baseline has been recorded yet; BeginDrag resets the baseline
        /// to it.
        /// </summary>
        private static Point invalidMoveStartPoint = new Point( int.MinValue, int.MinValue );
        private Point m_moveOriginalUpperLeftPt = invalidMoveStartPoint;
        IUndoRedoAction m_moveObjectsUndoAction = null;
        
        private void MoveSelectedObjects(Size offsetInPixels)
        {
            // Moves by the total drag offset from where the focused object started: start plus
            // offset (in Asure units) is snapped, and every selected object shifts by that target
            // minus the focused object's current position. With start 100, current 150 and offset
            // 70, everything moves by 20 (unsnapped).
            if (m_objFocus != null)
            {
                using (Graphics gr = this.CreateGraphics())
                {
                    Point focusUpperLeft = m_objFocus.Coordinates.Location; // this object is the one that captured the 'click' event
                    if (m_moveOriginalUpperLeftPt == invalidMoveStartPoint)
                        m_moveOriginalUpperLeftPt = focusUpperLeft; // snapped in Asure units
                    
                    Globals.SetToAsureUnits(gr, ZoomFactor, AsureBounds);
                    Size finalDiffSize = new Size(m_moveOriginalUpperLeftPt - new Size(focusUpperLeft) + Globals.Pixel2Asure(gr, offsetInPixels));
                    Point snappedUpperLeft = SnapPoint(focusUpperLeft, finalDiffSize);  // make snap occur on drags within the card.
                    

                    if (snappedUpperLeft != focusUpperLeft) // position is different from the original focus object (i.e. the object that the cursor is gripping)
                    {
                        Size delta = new Size(focusUpperLeft - new Size(snappedUpperLeft));
                        foreach (AsDesignObjectDrawn obj in this.SelectedObjects)
                        {
                            obj.Coordinates = new Rectangle(obj.Coordinates.Location - delta, obj.Coordinates.Size);
                            obj.Invalidate();
                        }
                    }
                }
            }
        }

        private void NudgeSelectedObjects(Size sizeOffset)
        {
            // Moves without snapping, keeps each object within the visible area, and pushes no
            // undo record.
            Rectangle visibleRect = this.ScrolledAsureBounds;
            foreach (AsDesignObjectDrawn obj in SelectedObjects)
            {
                obj.Coordinates = new Rectangle(obj.Coordinates.Location + sizeOffset, obj.Coordinates.Size);
                obj.EnsureVisible(visibleRect);
                obj.Invalidate();
            }
        }

        private void SetScrollbars()
        {
            // Scroll extents follow the zoomed surface size in pixels.
            ScrollableCardSurface.AutoScrollMinSize = SurfaceSizeInPixels;
            ScrollableCardSurface.Invalidate();
        }

        private CardViewPropertiesEventArgs CreateCardViewProperties()
        {
            // Reports the zoom and the visible rectangle converted into the grid's unit.
            using (Graphics g = CreateGraphics())
            {
                // In terms of cardgraphicsunits, 
                PointF ptTemp = UnitConverter.ConvertUnits(g, ScrollbarOffsetInAsure, GraphicsUnit.Document, m_cardGraphicsUnit);
                SizeF szTemp = UnitConverter.ConvertUnits(g, AsureBounds.Size, GraphicsUnit.Document, m_cardGraphicsUnit);
                
                return new CardViewPropertiesEventArgs(m_zoomFactor, new RectangleF(ptTemp, szTemp), m_cardGraphicsUnit);
            }
        }

        // Event Handler for the dragging process
        private void ScrollableCardSurface_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // The user cancels the drag operation
            if (e.Action == DragAction.Cancel)
            {
                if (DragDropCancelled != null)
                    DragDropCancelled(this, new DragDropEventArgs(this, new DesignObjectList(0)));
            }
            // This is a workaround since DragDrop event handler is not fired on drops
            // outside the app window - if after 1/2 second the event gets fired then this
            // member will be false.
            if ((e.Action & DragAction.Drop) != 0)
                dragDropTimeoutTimer.Start();
        }
        

        // Event Handler for the dragging process when the object enters the control
        private void ScrollableCardSurface_DragEnter(object sender, DragEventArgs e)
        {
            // Move is accepted only when the source allows nothing but Move; anything else is
            // accepted as Copy.
            if (e.AllowedEffect == DragDropEffects.Move)
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.Copy;
        }

        // Event handler when the user drops the object
        private void ScrollableCardSurface_DragDrop(object sender, DragEventArgs e)
        {
            // The drop arrived, so stop the timeout timer
            if (dragDropTimeoutTimer.Enabled)
                dragDropTimeoutTimer.Stop();
            // Drops from elsewhere are pasted at the drop point, converted through the usual
            // client, scroll, Asure and card-coordinate chain.
            if ((sender is XtraScrollableControl) && (!m_dragAndDropInProgress))
            {
                // Convert the position to the parent form control
                Point controlPoint = this.PointToClient(new Point(e.X, e.Y));
                PasteDragOrCopyObject(e.Data, PointToCardCoordinates(Pixel2Asure(AdjustMousePosForScrollbar(controlPoint))));
                if (DragDropCompleted != null)
                    DragDropCompleted(this, new DragDropEventArgs(this, new DesignObjectList(0)));
            }
            else if (m_dragAndDropInProgress)
            {
                // Dropped back onto the source control - treat as cancelled.
                if (DragDropCancelled != null)
                    DragDropCancelled(this, new DragDropEventArgs(this, new DesignObjectList(0)));
            }
        }

        private void dragDropTimeoutTimer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first makes the timeout fire once per drop.
            dragDropTimeoutTimer.Stop();
            if (DragDropTimeout != null)
                DragDropTimeout(this, new DragDropEventArgs(this, new DesignObjectList(0)));
        }

        /// <summary>
        /// Config values can be updated by other applications. In this case, the card window is running,
        /// you turn on the flag in the other app and save to DB - the Config_ConfigValueInternallyUpdated event
        /// fires and the class must respond by reading the key again and reassigning the local state.
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="value"></param>
        private void Config_ConfigValueInternallyUpdated(string keyName, string value)
        {
            // bool.Parse accepts only true or false, ignoring case and surrounding spaces; any
            // other text throws.
            if ((keyName == "CardDesignShowDataFieldsInCompoundFields") && (value != null))
            {   // A different program has updated the CardDesignShowDataFieldsInCompoundFields key.
                ShowDataFieldsInCompoundFields = bool.Parse(value);
            }
        }

        private void Layers_LayerVisibilityChanged(object sender, LayerEventArgs e)
        {
            // A layer may have been hidden, which would include the layer that holds the selected (focused) design object.
            // This design object needs to be dropped when its layer is hidden, otherwise it will be exposed on
            // the mouse-click - it should be purely a visibility event, and should not modify the data (and hence not flag the
            // Save button as active).
            if (e != null)
            {
                if (e.layer.Visible == false)
                {
                    m_objFocus = null;
                    if (this.m_editingStringField)
                        this.m_editingStringField = false;
                    foreach (AsDesignObjectDrawn objVisOff in e.layer)
                    {
                        objVisOff.Selected = false;
                        this.SelectedObjects.Remove(objVisOff);
                    }

                    if (ObjectsSelected != null)
                    {
                        ObjectsSelected(this, new ObjectsSelectedArgs(SelectedObjects, this));
                    }
                }
            }
            // Repaint happens for every visibility change, whether a layer was shown or hidden.
            this.Invalidate();
        }

        private void Layers_CurrentLayerChanged(object sender, LayerEventArgs e)
        {
            // Selection never spans a change of current layer; capture and focus are dropped as
            // well.
            m_objFocus = null;
            m_objCapture = null;
            DeselectAll(null);
        }

        private void itemAddBackground_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The menu entry always goes through the dialog path, so cancel discards the new
            // background.
            AddBackground(new Background(null, this.DataSourceManager), true);
        }
        
        private void itemModifyBackground_ItemClick(object sender, ItemClickEventArgs e)
        {
            ModifyBackground(CurrentBackground, false);
        }

        private void itemRemoveBackground_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A user removal pushes undo and asks before displacing another focus background when
            // choosing the next one.
            RemoveBackground(CurrentBackground, true, true);
        }

        private void bgNew_NameChanged(object sender, ELBETO.AsureID.Template.ObjectChangedEventArgs<string> e)
        {
            // Renames are re-announced so lists built from the backgrounds refresh their names.
            FireBackgroundModifiedEvent();
        }

        #endregion Private Methods

        /// <summary>
        /// A card background wrapping its template background object.
        /// </summary>
        public class Background : ICloneable
        {
            /// <summary>
            /// ID is the key of this background in the side's sorted list.
            /// </summary>
            private uint m_id;
            private DataSourceManager m_dataSourceManager;
            private Objects.TemplateObjectBackground m_templateBackground;
            /// <summary>
            /// Static counter shared by every Background: each construction takes the next value as
            /// ID, and new backgrounds use it in their default name. Clone overrides the ID
            /// afterwards to keep the source's.
            /// </summary>
            private static uint m_fieldCount;

            public event EventHandler<ELBETO.AsureID.Template.ObjectChangedEventArgs<string>> NameChanged;

            internal uint ID
            {
                get { return m_id; }
                set { m_id = value; }
            }

            internal DataSourceManager DataSourceManager
            {
                get { return m_dataSourceManager; }
                private set { m_dataSourceManager = value; }
            }

            internal Objects.TemplateObjectBackground TemplateBackground
            {
                get { return m_templateBackground; }
                set { m_templateBackground = value; }
            }

            internal Objects.BackgroundType BGType
            {
                get { return m_templateBackground.BgType; }
            }

            internal Image Image
            {
                get { return m_templateBackground.BackgroundImage; }
            }

            internal Color Color
            {
                get { return m_templateBackground.BackgroundColour; }
            }

            internal FieldVisibility BackgroundVisibility
            {
                // Visibility is stored on the template object, so it is saved with the template.
                get { return ((Objects.TemplateObjectVisualBase)m_templateBackground).Visibility; }
                set { ((Objects.TemplateObjectVisualBase)m_templateBackground).Visibility = value; }
            }

            internal bool PreviewOnly
            {
                get { return m_templateBackground.PreviewOnly; }
                set { m_templateBackground.PreviewOnly = value; }
            }

            public IBooleanExpression DisplayCondition
            {
                get { return ((Objects.TemplateObjectVisualBase)m_templateBackground).Condition; }
                // Values that aren't BooleanExpressionBase become null through the as cast.
                set { ((Objects.TemplateObjectVisualBase)m_templateBackground).Condition = value as BooleanExpressionBase; }
            }

            public string Name
            {
                get { return m_templateBackground.Name; }
                set { m_templateBackground.Name = value; }
            }

            public Background(Objects.TemplateObjectBackground obj, DataSourceManager dataSourceManager)
            {
                this.DataSourceManager = dataSourceManager;
                // Takes the current counter as ID; the counter is incremented below whichever
                // branch runs.
                ID = m_fieldCount;
                if (obj == null)
                {
                    m_templateBackground = new Objects.TemplateObjectBackground();
                    // New backgrounds are named from the prefix and the counter, e.g. prefix_3 for
                    // the fourth one created.
                    Name = String.Format("{0}_{1}", Resources.FieldPrefixBackground, m_fieldCount);
                }
                else
                {
                    m_templateBackground = obj;
                }
                m_fieldCount++;
                // Renames of the template object are forwarded as this background's NameChanged.
                m_templateBackground.NameChanged += new EventHandler<ELBETO.AsureID.Template.ObjectChangedEventArgs<string>>(m_templateBackground_NameChanged);
            }

            public void Set(Color col)
            {
                m_templateBackground.BackgroundColour = col;
            }

            public void Set(Image image, ELBETO.AsureID.CardData.DataSource.ImageFormat imageFormat)
            {
                m_templateBackground.BackgroundImage = image;
                m_templateBackground.ImageFormat = imageFormat;
            }

            public void DrawContent(CardSideRenderInfo renderInfo)
            {
                ((Objects.TemplateObjectVisualBase)m_templateBackground).DrawContent(renderInfo, new object[0]);
            }

            public bool ShowProperties(IList<string> bgNameList)
            {
                return ShowProperties(bgNameList, false);
            }

            public bool ShowProperties(IList<string> bgNameList, bool autoSelectDefault)
            {
                // Loads the dialog with the current colour or image, name, condition, visibility
                // and preview flag. Only OK with a style other than None writes back, setting
                // colour or image by style; returns whether it did.
                BackgroundPropertiesControl propertiesControl = new BackgroundPropertiesControl(bgNameList);
                using (PropertiesDialog dialog = new PropertiesDialog(propertiesControl))
                {
                    propertiesControl.DataSourceManager = this.DataSourceManager;
                    if (BGType == Objects.BackgroundType.Color)
                    {
                        propertiesControl.SetCurrentBg(Color, Name);
                    }
                    else if (m_templateBackground.BackgroundImage != null)
                    {
                        propertiesControl.SetCurrentBg(m_templateBackground.BackgroundImage, m_templateBackground.ImageFormat, Name, false, true);
                    }
                    propertiesControl.BGName = Name;
                    propertiesControl.BGCondition = DisplayCondition as TemplateBooleanExpression;
                    propertiesControl.BGVisibility = BackgroundVisibility;
                    propertiesControl.PreviewOnly = PreviewOnly;

                    if (dialog.ShowDialog() == DialogResult.OK && propertiesControl.BGStyle != Objects.BackgroundType.None)
                    {
                        if (propertiesControl.BGStyle == Objects.BackgroundType.Color)
                            Set(propertiesControl.BGColor);
                        else
                            Set(propertiesControl.BGImage, propertiesControl.BGImageFormat);

                        DisplayCondition = propertiesControl.BGCondition;
                        BackgroundVisibility = propertiesControl.BGVisibility;
                        PreviewOnly = propertiesControl.PreviewOnly;
                        Name = propertiesControl.BGName;
                        return true;
                    }
                    return false;
                }
            }

            private void m_templateBackground_NameChanged(object sender, ELBETO.AsureID.Template.ObjectChangedEventArgs<string> e)
            {
                if (NameChanged != null)
                    NameChanged(this, e);
            }

            public void Dispose(ICard card, bool disposeDataField)
            {
                // Releases the data source and template object; properties that read the template
                // object can't be used afterwards.
                m_dataSourceManager = null;
                ((Objects.TemplateObjectVisualBase)m_templateBackground).Dispose(card, disposeDataField);
                m_templateBackground = null;
            }

            public object Clone()
            {
                // The template object is cloned and the source's ID restored, so the copy has the
                // same key in m_lstBG as the original.
                return new Background((Objects.TemplateObjectBackground)((Objects.TemplateObjectVisualBase)TemplateBackground).Clone(), this.DataSourceManager) { ID = ID };
            }
        }
    }
}
