/*
 * Ribbon and event handlers for the card design applet, most of which forward a click to
 * asDesignControl1 (the design surface) or to TemplateManager; handlers that change a shown
 * property then call RefreshRibbon so the ribbon redraws. Each tool button builds a list of the
 * bar items tied to that tool plus a ToolState, and passes both to ProcessToolClick. Card size and
 * mirroring changes push a card property undo action before assigning; orientation and side-count
 * changes go through SetCardProperties with the current values for the parts that do not change.
 * Data source and data view events from the design control refresh menus and may set the template
 * name. The region at the end implements ICardDesignApplet by passing through to asDesignControl1,
 * while Dirty and IsDataBound return false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO.IsolatedStorage;
using System.Globalization;
using System.Xml.Serialization;

using ELBETO.RibbonApp;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraBars;

using ELBETO.AsureID.CardDesign.Control;
using ELBETO.AsureID.CardDesign.Properties;
using ELBETO.UniversalProgrammer.Base;
using static ELBETO.AsureID.CardDesign.Control.ObjectPropertyHandler;
using System.Collections.ObjectModel;
using static ELBETO.AsureID.CardData.DataSource;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.Core.Common;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Common.Controls;

namespace ELBETO.AsureID.CardDesign
{
    public partial class CardDesignApplet : RibbonAppletForm, ICardDesignApplet, ITemplate
    {
        private void pasteButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Paste, copy and cut leave the choice of objects and clipboard handling to the design
            // control; these handlers only route the ribbon clicks to it.
            asDesignControl1.Paste();
        }

        private void copyButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            asDesignControl1.Copy();
        }

        private void cutButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            asDesignControl1.Cut();
        }

        /// <summary>
        /// The clicked item is matched by Caption against the three fill style items, not by
        /// reference. For example, clicking fillStyleFilled sets FilledShape and the drop-down
        /// button takes that item's glyph and caption. If no caption matches, FillStyle is left
        /// alone but the drop-down still copies the clicked item's glyph and caption.
        /// </summary>
        private void fillStyle_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Item.Caption.Equals(((BarItem)fillStyleOutline).Caption))
                asDesignControl1.ObjPropertyHandler.FillStyle = ShapeFillStyle.OutlinedShape;
            else if (e.Item.Caption.Equals(((BarItem)fillStyleFilled).Caption))
                asDesignControl1.ObjPropertyHandler.FillStyle = ShapeFillStyle.FilledShape;
            else if (e.Item.Caption.Equals(((BarItem)fillStyleFilledWithOutline).Caption))
                asDesignControl1.ObjPropertyHandler.FillStyle = ShapeFillStyle.FilledShapeWithOutline;

            ((BarItem)fillStyleDropDownButton).Glyph = e.Item.Glyph;
            ((BarItem)fillStyleDropDownButton).Caption = e.Item.Caption;

            // Called after the drop-down's glyph and caption change, so the ribbon shows the
            // chosen style.
            RefreshRibbon();
        }

        /// <summary>
        /// The button's Down state is read from HasMagstripe before ModifyMagStripe(true) runs, so
        /// it reflects the stripe state at the moment of the click.
        /// </summary>
        private void magstripeButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            (magstripeButtonItem as BarBaseButtonItem).Down = asDesignControl1.HasMagstripe;
            asDesignControl1.ModifyMagStripe(true);
        }

        /// <summary>
        /// Expects sender to be an AsCardSideControl. It shows the pointer position relative to
        /// that side's CardOrigin, in the side's GridSpaceUnits, in the status bar caption.
        /// </summary>
        private void CardDesignApplet_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            AsCardSideControl cardSide = sender as AsCardSideControl;
            // The Graphics object exists only to give UnitConverter a device for the conversion;
            // the using block disposes it after each mouse move.
            using (Graphics gfx = this.CreateGraphics())
            {
                // Mouse position
                Point mousePos = cardSide.Pixel2Asure(e.Location + new Size(cardSide.ScrollbarOffsetInPixels));
                // Subtracting CardOrigin makes the card's origin read as (0, 0). The value is
                // converted from GraphicsUnit.Document, which is 1/300 inch, so 600 units from the
                // origin should read as 2 when the grid unit is inches.
                float mousePosX = UnitConverter.ConvertUnits(gfx, Orientation.Horizontal, mousePos.X - cardSide.CardOrigin.X,
                    GraphicsUnit.Document, cardSide.GridSpaceUnits);
                float mousePosY = UnitConverter.ConvertUnits(gfx, Orientation.Vertical, mousePos.Y - cardSide.CardOrigin.Y,
                    GraphicsUnit.Document, cardSide.GridSpaceUnits);

                // Each unit's FormatString from RulerUnitDictionary sets the displayed precision,
                // and CurrentCulture picks the decimal separator.
                this.mousePositionStaticItem.Caption = string.Format(CultureInfo.CurrentCulture, "({0}, {1})",
                    mousePosX.ToString(RulerInfo.RulerUnitDictionary[cardSide.GridSpaceUnits].FormatString),
                    mousePosY.ToString(RulerInfo.RulerUnitDictionary[cardSide.GridSpaceUnits].FormatString));
                // Both the static item and the parent RibbonForm's status bar are refreshed so the
                // caption changes while the mouse is still moving. The cast assumes
                // AppletParentForm is a RibbonForm.
                this.mousePositionStaticItem.Refresh();
                (this.AppletParentForm as DevExpress.XtraBars.Ribbon.RibbonForm).StatusBar.Refresh();
            }
        }

        private void zoomListItem_ListItemClick(object sender, ListItemClickEventArgs e)
        {
            // The clicked string is read from zoomListItem.Strings at the clicked index.
            string value = zoomListItem.Strings[e.Index];
            float zoomPercent;

            // One entry is the fit-to-view command; any other entry is a percentage. Spaces and
            // percent signs are trimmed from both ends before parsing, so "150 %" becomes 150 and
            // zooms the active side to a factor of 1.5 around its center. An entry that does not
            // parse is ignored.
            if (value.Equals(Resources.ZoomToFitCardInView))
                asDesignControl1.FitCardToView();
            else if (float.TryParse(value.Trim(" %".ToCharArray()), out zoomPercent))
                asDesignControl1.ActiveCardSide.Zoom(zoomPercent / 100.0f, AsCardSideControl.ZoomStyle.Center);
        }

        private void snapToGridButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The setting is stored and applied to both sides, so snapping stays the same when the
            // user switches between front and back.
            ViewRibbonButtonSettings.SnapObjectsToGrid = this.snapToGridButtonItem.Down;
            this.asDesignControl1.Sides[Side.SideA].SnapToGrid = this.snapToGridButtonItem.Down;
            this.asDesignControl1.Sides[Side.SideB].SnapToGrid = this.snapToGridButtonItem.Down;
        }

        private void CardDesignApplet_CardViewPropertiesChanged(object sender, CardViewPropertiesEventArgs e)
        {
            // Keeps the ribbon's zoom display in step with the zoom factor reported by the card
            // view.
            this.UpdateZoomInfo(e.ZoomFactor);
        }

        private void asDesignControl1_ActiveCardSideChanged(object sender, ActiveCardSideChangedEventArgs e)
        {
            // After a side switch, the zoom display shows the newly active side's factor, since
            // each side keeps its own zoom.
            this.UpdateZoomInfo(e.ActiveCardSide.ZoomFactor);
        }

        private void verticalOrientationCheckItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only the orientation changes; the current card size and number of sides are passed
            // back unchanged.
            SetCardProperties(asDesignControl1.CardSize, asDesignControl1.CardNumberOfSides,
                CardOrientation.Vertical, true);
        }

        private void horizontalOrientationCheckItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            SetCardProperties(asDesignControl1.CardSize, asDesignControl1.CardNumberOfSides,
                CardOrientation.Horizontal, true);
        }

        private void zoomOutButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The zoom buttons step the active side one zoom level down or up; the other side
            // keeps its zoom.
            this.asDesignControl1.ActiveCardSide.ZoomIncrement(ZoomDirection.ZoomDownOne);
        }

        private void zoomInButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.asDesignControl1.ActiveCardSide.ZoomIncrement(ZoomDirection.ZoomUpOne);
        }

        private void lineStyleSolidButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The solid, dashed and dotted handlers all pass their click args to the shared
            // SetLineStyle.
            this.SetLineStyle(e);
        }

        private void lineStyleDashedButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.SetLineStyle(e);
        }

        private void lineStyleDottedButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.SetLineStyle(e);
        }

        private void asDesignControl1_ObjectInsertAbandoned(object sender, EventArgs e)
        {
            // When the design control abandons an object insert, the applet leaves insert mode
            // through ExitToolInsert.
            ExitToolInsert();
        }
        
        private void CardDesignApplet_BackgroundModified(object sender, BackgroundModifiedEventArgs e)
        {
            // Any background change on the design control rebuilds the background drop-down so its
            // entries match the sides' current backgrounds.
            UpdateBackgroundDropdown();
        }

        private void backgroundGalleryDropDown_GalleryItemClick(object sender, DevExpress.XtraBars.Ribbon.GalleryItemClickEventArgs e)
        {
            // Two fixed captions add a new background to the front (SideA) or back (SideB). Any
            // other gallery item is an existing background: its Tag must hold a boxed Side value
            // and its Caption the background's name.
            if (e.Item.Caption.Equals(Resources.BackgroundAddToFront))
            {
                // change the background and remove any borders around
                this.asDesignControl1.Sides[Side.SideA].AddBackground();
            }
            else if (e.Item.Caption.Equals(Resources.BackgroundAddToBack))
            {
                // change the background and remove any borders around
                this.asDesignControl1.Sides[Side.SideB].AddBackground();
            }
            else
            {
                Side side = (Side)e.Item.Tag;
                // The background is looked up by the item's caption on the side taken from the
                // Tag, then passed to ModifyBackground with false.
                this.asDesignControl1.Sides[side].ModifyBackground( asDesignControl1.Sides[side].FindBackgroundByName(e.Item.Caption), false);
            }
        }

        private void alignLeftButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Each align button passes one AlignDirection to AlignObjects; the design control
            // decides which objects move and how.
            asDesignControl1.AlignObjects(AsDesignControl.AlignDirection.AlignLeft);
        }

        private void alignRightButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            asDesignControl1.AlignObjects(AsDesignControl.AlignDirection.AlignRight);
        }

        private void alignTopButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            asDesignControl1.AlignObjects(AsDesignControl.AlignDirection.AlignTop);
        }

        private void alignBottomButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            asDesignControl1.AlignObjects(AsDesignControl.AlignDirection.AlignBottom);
        }

        private void alignCentersButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            asDesignControl1.AlignObjects(AsDesignControl.AlignDirection.AlignCenter);
        }

        private void alignMiddlesButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            asDesignControl1.AlignObjects(AsDesignControl.AlignDirection.AlignMiddle);
        }

        private void centerHorizontallyButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Horizontal and vertical centering both go through CenterObjectsOnCard, differing
            // only in the Orientation passed.
            asDesignControl1.CenterObjectsOnCard(Orientation.Horizontal);
        }

        private void centerVerticallyButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.asDesignControl1.CenterObjectsOnCard(Orientation.Vertical);
        }

        private void selectToolButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // We need a special version of this method for this tool click for this app ONLY
            BarItem barItem = e.Item;
            // barItemsForEnabling lists every ribbon item that stands for this tool.
            // ProcessToolClick gets it together with the clicked item and the tool state.
            List<BarItem> barItemsForEnabling = new List<BarItem>(new BarItem[] { this.selectToolButtonItem });
            // TOOL_SELECT returns the design surface to selection mode.
            ToolState toolState = ToolState.TOOL_SELECT;
 
            ProcessToolClick(barItem, barItemsForEnabling, toolState);
        }

        private void textToolButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // We need a special version of this method for this tool click for this app ONLY
            BarItem barItem = e.Item;
            List<BarItem> barItemsForEnabling = new List<BarItem>(new BarItem[] { this.textToolButtonItem});
            // Each insert handler below follows the same pattern with its own ToolState and bar
            // item list.
            ToolState toolState = ToolState.TOOL_INSERT_TEXT;
 
            ProcessToolClick(barItem, barItemsForEnabling, toolState);
        }

        private void insertDataFieldButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            //  We need a special version of this method for this tool click for this app ONLY
            BarItem barItem = e.Item;
            List<BarItem> barItemsForEnabling = new List<BarItem>(new BarItem[] { this.dataFieldButtonItem });
            ToolState toolState = ToolState.TOOL_INSERT_DATA_FIELD;
 
            ProcessToolClick(barItem, barItemsForEnabling, toolState);
        }

        private void compoundDataFieldButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            //  We need a special version of this method for this tool click for this app ONLY
            BarItem barItem = e.Item;
            List<BarItem> barItemsForEnabling = new List<BarItem>(new BarItem[] { this.compoundDataFieldButton });
            ToolState toolState = ToolState.TOOL_INSERT_COMPOUND_DATA;
 
            ProcessToolClick(barItem, barItemsForEnabling, toolState);
        }

        private void insertRichTextButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            //  We need a special version of this method for this tool click for this app ONLY
            BarItem barItem = e.Item;
            List<BarItem> barItemsForEnabling = new List<BarItem>(new BarItem[] { this.insertRichTextButton });
            ToolState toolState = ToolState.TOOL_INSERT_RICH_TEXT;
 
            ProcessToolClick(barItem, barItemsForEnabling, toolState);
        }

        private void insertLineButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            //  We need a special version of this method for this tool click for this app ONLY
            BarItem barItem = e.Item;
            // The line tool appears both as an insert button and as a tool button, so both are
            // listed and the two stay in step.
            List<BarItem> barItemsForEnabling = new List<BarItem>(new BarItem[] { this.insertLineButton, this.lineToolButtonItem });
            ToolState toolState = ToolState.TOOL_INSERT_LINE;
 
            ProcessToolClick(barItem, barItemsForEnabling, toolState);
        }

        private void insertPhotoFieldButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            //  We need a special version of this method for this tool click for this app ONLY
            BarItem barItem = e.Item;
            List<BarItem> barItemsForEnabling = new List<BarItem>(new BarItem[] { this.insertPhotoFieldButton });
            ToolState toolState = ToolState.TOOL_INSERT_PHOTO_FIELD;
 
            ProcessToolClick(barItem, barItemsForEnabling, toolState);
        }

        private void insertSignatureButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            //  We need a special version of this method for this tool click for this app ONLY
            BarItem barItem = e.Item;
            List<BarItem> barItemsForEnabling = new List<BarItem>(new BarItem[] { this.insertSignatureButton });
            ToolState toolState = ToolState.TOOL_INSERT_SIGNATURE;
 
            ProcessToolClick(barItem, barItemsForEnabling, toolState);
        }

        private void insertFingerprintButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            //  We need a special version of this method for this tool click for this app ONLY
            BarItem barItem = e.Item;
            List<BarItem> barItemsForEnabling = new List<BarItem>(new BarItem[] { this.insertFingerprintButtonItem });
            ToolState toolState = ToolState.TOOL_INSERT_FINGERPRINT;
 
            ProcessToolClick(barItem, barItemsForEnabling, toolState);
        }

        private void insertImageFromFileButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            //  We need a special version of this method for this tool click for this app ONLY
            BarItem barItem = e.Item;
            // The image tool also has two ribbon entries, the insert button and the
            // image-from-file button, and both are passed.
            List<BarItem> barItemsForEnabling = new List<BarItem>(new BarItem[] {   this.insertImageFromFileButton,
                                                                                    this.imageFromFileButtonItem});
            ToolState toolState = ToolState.TOOL_INSERT_IMAGE;
 
            ProcessToolClick(barItem, barItemsForEnabling, toolState);
        }

        private void insertPolyButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            //  We need a special version of this method for this tool click for this app ONLY
            BarItem barItem = e.Item;
            // The poly, ellipse and rectangle tools each list their insert button and their tool
            // button, as the line tool does.
            List<BarItem> barItemsForEnabling = new List<BarItem>(new BarItem[] {   this.insertPolyButton,
                                                                                    this.polyToolButtonItem});
            ToolState toolState = ToolState.TOOL_INSERT_POLY;
 
            ProcessToolClick(barItem, barItemsForEnabling, toolState);
        }

        private void insertEllipseButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            //  We need a special version of this method for this tool click for this app ONLY
            BarItem barItem = e.Item;
            List<BarItem> barItemsForEnabling = new List<BarItem>(new BarItem[] {   this.insertEllipseButton,
                                                                                    this.ellipsetoolButtonItem});
            ToolState toolState = ToolState.TOOL_INSERT_ELLIPSE;
 
            ProcessToolClick(barItem, barItemsForEnabling, toolState);
        }

        private void insertRectangleButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            //  We need a special version of this method for this tool click for this app ONLY
            BarItem barItem = e.Item;
            List<BarItem> barItemsForEnabling = new List<BarItem>(new BarItem[] {   this.insertRectangleButton,
                                                                                    this.rectToolButtonItem });
            ToolState toolState = ToolState.TOOL_INSERT_RECT;
 
            ProcessToolClick(barItem, barItemsForEnabling, toolState);
        }

        private void insertBarcodeButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            //  We need a special version of this method for this tool click for this app ONLY
            BarItem barItem = e.Item;
            // The barcode tool has a single ribbon entry, so only the clicked button is listed.
            List<BarItem> barItemsForEnabling = new List<BarItem>(new BarItem[] { this.insertBarcodeButton });
            ToolState toolState = ToolState.TOOL_INSERT_BARCODE;
 
            ProcessToolClick(barItem, barItemsForEnabling, toolState);
        }

        private void fillColorEditItem_HiddenEditor(object sender, ItemClickEventArgs e)
        {
            // Applied when the color editor is hidden, that is, once the user finishes choosing.
            // EditValue must hold a Color or the unboxing cast throws.
            asDesignControl1.ObjPropertyHandler.BackColor = (Color)this.fillColorEditItem.EditValue;
            RefreshRibbon();
        }

        private void strokeColorEditItem_HiddenEditor(object sender, ItemClickEventArgs e)
        {
            // The stroke color goes to ForeColor on the property handler, not to a separate stroke
            // property.
            asDesignControl1.ObjPropertyHandler.ForeColor = (Color)this.strokeColorEditItem.EditValue;
            RefreshRibbon();
        }

        private void textColorEditItem_HiddenEditor(object sender, ItemClickEventArgs e)
        {
            // Text color is kept apart from the fill and stroke colors, and the ribbon is
            // refreshed after each change.
            asDesignControl1.ObjPropertyHandler.TextColor = (Color)this.textColorEditItem.EditValue;
            RefreshRibbon();
        }

        private void lineWidthBarEditItem_HiddenEditor(object sender, ItemClickEventArgs e)
        {
            // EditValue holds a boxed int, which must be unboxed as int before it can be converted
            // to UInt32; unboxing it straight to UInt32 would throw InvalidCastException.
            asDesignControl1.ObjPropertyHandler.LineWidth = (UInt32)(int)this.lineWidthBarEditItem.EditValue;
            RefreshRibbon();
        }

        private void AddDataSourceButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.asDesignControl1.AddDataSource();
        }

        private void LinkToTemplateDataSourceButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The applet passes itself so the design control can reach the template it is linking.
            this.asDesignControl1.LinkToTemplateDataSource(this);
        }

        private void PreviewTemplateButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.PreviewCurrentTemplate();
        }

        private void PrintTemplateButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.asDesignControl1.PrintTemplate();
        }

        private void asDesignControl1_SettingsWindowVisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
        {
            // Keeps the settings toggle button's Down state in step with the docked settings
            // window, including when that window is closed from its own caption bar.
            this.showSettingsButtonItem.Down = e.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible;
            RefreshRibbon();
        }

        private void asDesignControl1_DataViewLinkChanged(object sender, DataViewLinkChangedEventArgs e)
        {
            // The design control reports the linked data view's name, and the menus that depend on
            // it are rebuilt.
            this.UpdateLinkedDataViewMenus(e.DataViewName);
        }

        private void DataSourceManager_DataSourceAdded(object sender, DataSourceEventArgs e)
        {
            // Data source add and remove events from the manager are mirrored into the applet's
            // own lists.
            AddDataSource(e.DataSource);
        }

        private void DataSourceManager_DataSourceRemoved(object sender, DataSourceEventArgs e)
        {
            RemoveDataSource(e.DataSource);
        }

        private void DataSourceManager_DataSourceDefaultTableSet(object sender, DataSourceEventArgs e)
        {
            CardData.DataSource dataSource = e.DataSource;
            // The template is named after the default table only for an Enrollment provider with a
            // non-empty default table, and only while no template name is set yet, so an existing
            // name is never overwritten.
            if (dataSource.ProviderType == ProviderTypeEnum.Enrollment && !string.IsNullOrEmpty(dataSource.DefaultTableName) && string.IsNullOrEmpty(asDesignControl1.ActiveTemplateName))
                this.ActiveTemplate = asDesignControl1.ActiveTemplateName = dataSource.DefaultTableName;
        }

        private void DataSourceManager_DataSourcesAndViewsCleared(object sender, EventArgs e)
        {
            // Clearing all data sources and views on the manager resets the applet's matching
            // state in one step.
            ResetDataSourcesAndViews();
        }

        private void viewUnitListItem_ListItemClick(object sender, ListItemClickEventArgs e)
        {
            // The caption string is mapped back to a GraphicsUnit.
            GraphicsUnit unit = ViewModeSettings.UnitStringToGraphicsUnit(this.viewUnitListItem.Strings[e.Index]);

            ViewRibbonButtonSettings.Unit = unit;
            // The snap interval is reset to the new unit's small tick mark interval, so the grid
            // lines up with the ruler's minor ticks after a unit change.
            ViewRibbonButtonSettings.GridSnapInterval = RulerInfo.RulerUnitDictionary[unit].SmallTickMarkInterval;

            SetRulerAndGridSettings(unit,  ViewRibbonButtonSettings.GridSnapInterval);
        }

        private void snapSizeButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The item's caption is the snap size itself, parsed with the current culture;
            // float.Parse throws if it is not a number. The value is set on the design control
            // first, then stored in the settings.
            this.ViewRibbonButtonSettings.GridSnapInterval = asDesignControl1.GridSnapSize = float.Parse(e.Item.Caption, CultureInfo.CurrentCulture);
            this.snapSizeDropdown.Caption = e.Item.Caption;
        }

        private void cardSizeCustomButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Custom sizes are entered by the user through a prompt owned by the design control.
            asDesignControl1.PromptUserToChangeCustomCardSize();
        }

        private void cardSizeCR80Button_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Called before the size is assigned, so any state the undo action records is the
            // state from before the change.
            this.PushCardPropertyUndoAction();

            this.asDesignControl1.CardSize = CardSize.CR80;
        }

        private void cardSizeCR79Button_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.PushCardPropertyUndoAction();

            // Same order as for CR80: undo action first, then the new size.
            this.asDesignControl1.CardSize = CardSize.CR79;
        }

        private void cardDualSidedBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // By the time this runs the button's Down state already shows the side count the user
            // wants.
            CardNumberOfSides numSides = this.cardDualSidedBarButton.Down ? CardNumberOfSides.DualSided : CardNumberOfSides.SingleSided;

            // Will this change remove object from the back side?
            if (this.asDesignControl1.CardNumberOfSides == CardNumberOfSides.DualSided &&
                numSides == CardNumberOfSides.SingleSided)
            {
                // Only switching from dual to single sided can lose objects, so only that case
                // checks the back side.
                AsCardSideControl side = this.asDesignControl1.Sides[Side.SideB];
                if (null != side)
                {
                    // A back side with several objects warns. A single object also warns unless
                    // the card has a magstripe, so a back side holding only one object while a
                    // magstripe exists is dropped without asking.
                    int numberOfObjects = side.AllObjectList.Count;
                    if (numberOfObjects > 1 ||
                        (numberOfObjects == 1 && !this.asDesignControl1.HasMagstripe))
                    {
                        DialogResult result = XtraMessageBox.Show(Resources.DualToSingleSidedWarningText,
                            Resources.WarningText, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                        if (result == DialogResult.Yes)
                        {
                            //remove back side objects
                            side.RemoveAllObjects(false);
                        }
                        else if (result == DialogResult.No)
                        {
                            //don't change the dual sided button at all
                            cardDualSidedBarButton.Down = true;
                            return;
                        }
                    }
                }
            }

            // Size and orientation are passed back unchanged; only the number of sides is new.
            SetCardProperties(this.asDesignControl1.CardSize, numSides,
                              this.asDesignControl1.Orientation, true);

            if (numSides == CardNumberOfSides.DualSided)
                asDesignControl1.CardDesignView = CardView.CardViewBothSides;

        }

        private void cardMirrorFrontBack_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Pushed before MirrorFrontToBack changes, as for card size.
            this.PushCardPropertyUndoAction();

            this.asDesignControl1.MirrorFrontToBack = ((BarButtonItem)e.Item).Down;

            // Update all the data handlers to show the new values
            TemplateManager.DesignControlToCardTemplate(asDesignControl1);
        }

        private void selectAllButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Selection covers only the active card side.
            this.asDesignControl1.ActiveCardSide.SelectAll();
        }

        private void importAsureID5XDataButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            TemplateManager.ImportAsureID5XTemplate();          
        }

        private void importTemplateFromFileButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The design control and the applet are both passed, so an imported template can be
            // loaded into this design surface.
            TemplateManager.PromptUserToImportTemplate(asDesignControl1, this);
        }

        private void exportTemplateToFileButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            TemplateManager.ExportTemplate(this, asDesignControl1);
        }

        private void ImportSwiftIdButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            TemplateManager.LoadSwiftIdTemplate(asDesignControl1, this);
        }

        private void manageTemplatesButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The three callbacks let the applet react while the template manager deletes or
            // renames templates, including a step before a rename takes effect.
            TemplateManager.ManageTemplates(new EventHandler<TemplateDeletedEventArgs>(TemplateDeleted),
                 new EventHandler<PreTemplateRenamedEventArgs>(PreTemplateRename),
                new EventHandler<TemplateRenamedEventArgs>(TemplateRenamed));
        }

        private void undoButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Undo and redo are handled wholly by the design control, including the card property
            // actions pushed by the handlers above.
            asDesignControl1.Undo();
        }

        private void redoButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            asDesignControl1.Redo();
        }

        private void closetemplateButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            CloseTemplate();
        }

        private void samStatusButton_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        private void CreateADataViewButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.asDesignControl1.CreateDataView();
        }

        private void LinkDataViewButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Linking is refused with a warning if the template already has a data view, or if the
            // data source manager does not allow data source access; only when neither applies is
            // the template linked.
            if (asDesignControl1.IsTemplateLinkedToDataView())
            {
                // cannot do so, tell the user this
                XtraMessageBox.Show(Resources.DataViewDisabledAlreadyLinkedTooltip, Resources.WarningText, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (!asDesignControl1.DataSourceManager.AllowDataSourceAccess)
            {
                // attempting to do so while in Native mode, warn that Design View Databases will be disabled
                XtraMessageBox.Show(Resources.DataViewDisabledNativeDatabaseTooltip, Resources.WarningText, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                asDesignControl1.LinkTemplateToDataView();
            }
        }

        private void EditDataViewButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the view named by DataViewName, which reads the same name from the design
            // control.
            this.asDesignControl1.OpenExistingDataView(DataViewName);
        }
  
        private void RemoveDataViewButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Removes the link on the design control only; the ribbon is updated through the
            // DataViewLinkChanged event.
            asDesignControl1.RemoveDataViewLink();
        }

        private void previewModeButtonItem_DownChanged(object sender, ItemClickEventArgs e)
        {
            // Down shows the final card rendering; up shows the plain design view. The choice is
            // also saved in the view settings.
            this.asDesignControl1.DisplayMode = this.previewModeButtonItem.Down ? CardMode.FinalCard : CardMode.Plain;
            this.ViewRibbonButtonSettings.CardDesignPreviewMode = this.previewModeButtonItem.Down;
        }

        private void iDirectorTechButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The button's Tag is expected to carry a TechnologyDeviceInfo; with "as", any other
            // Tag reaches ProcessTechnologyButtonClick as null.
            ProcessTechnologyButtonClick( e.Item.Tag as TechnologyDeviceInfo, e.Item as BarButtonItem);
        }

        private void launchApplicationButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            LaunchApplicationConfig.LaunchApplication();
        }

        private void manageLaserPensButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.asDesignControl1.ManageLaserPens();
        }

        private void LoadCardDesignDockInfo()
        {
            // Dock layout loading is delegated to the design control.
            asDesignControl1.LoadCardDesignDockInfo();
        }

        #region Implementations From ICardDesignApplet
        /// <summary>
        /// Gets or sets the name of the template
        /// </summary>
        public String TemplateName
        {
            get
            {
                // Every property in this region reads from and writes to asDesignControl1, so the
                // applet keeps no copy of these values.
                return asDesignControl1.ActiveTemplateName;
            }

            set
            {
                asDesignControl1.ActiveTemplateName = value;
            }
        }

        /// <summary>
        /// Gets or sets the table name that will be used to connect to the DBC Database and
        /// create the tables for storing the object data.
        /// </summary>
        public String TableName
        {
            get
            {
                // TableName maps to the design control's ActiveTableName, not to the template
                // name.
                return asDesignControl1.ActiveTableName;
            }

            set
            {
                asDesignControl1.ActiveTableName = value ;
            }
        }

        /// <summary>
        /// The name of the data view associated with this template and
        /// the field names *required* for restoring data field values to the template.
        /// The data from this view must be passed into the design applet
        /// when displaying it.
        /// </summary>
        public String DataViewName
        {
            get
            {
                return asDesignControl1.DataViewName;
            }

            set
            {
                asDesignControl1.DataViewName = value;
            }
        }

        /// <summary>
        /// Gets or sets the master template ID for this complex template.
        /// </summary>
        public Int64 MasterTemplateID
        {
            get 
            {
                // The master template ID is stored on the design control as MasterBoundTemplateID.
                return asDesignControl1.MasterBoundTemplateID;
            }

            set 
            {
                asDesignControl1.MasterBoundTemplateID = value;
            }
        }

        /// <summary>
        /// Gets a list of the child templates for this complex template.
        /// </summary>
        public List<Int64> ChildTemplateIDList
        {
            get
            {
                return asDesignControl1.ChildTemplateIDList;
            }
        }

        /// <summary>
        /// Collection of cards for this template, always only 1 for AsureID
        /// </summary>
        public IList<ICard> Cards
        {
            get
            {
                // Builds a new one-element list on each call with the design control as the only
                // ICard, so adding to or removing from the returned list does not change the
                // applet.
                return new List<ICard>(new ICard[] { asDesignControl1 });
            }
        }

        /// <summary>
        /// Gets whether the template is dirty, needs to be saved
        /// </summary>
        public bool Dirty
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Whether or not a data view is connected to the template, thus the template is data bound
        /// </summary>
        public bool IsDataBound
        {
            get { return false; }
        }

        /// <summary>
        /// AsureID 5 picks fields from all available
        /// </summary>
        public ELBETO.AsureID.Template.DataFieldManager DataFieldManager
        {
            get
            {
                // Goes through the design control's DataSourceManager, so setting this replaces
                // the field manager that the data sources use.
                return asDesignControl1.DataSourceManager.DataFieldManager;
            }
            set
            {
                asDesignControl1.DataSourceManager.DataFieldManager = value;
            }
        }
        #endregion
    }
}
