/*
 * Rebuilds the data-entry control for the current template or data view: it resets state, creates
 * and opens a record database, binds its records to a grid view and a card-style layout view, and
 * then sets up each column's editor, marker icon, read-only state and visibility from the
 * template's field definitions. Saved layouts are read from the data-view or template record and
 * applied twice, once before the database is opened so a saved filter can drive the query, and
 * again after the columns are rebuilt. Sorting, grouping and column-resize handlers are detached
 * for the whole rebuild and reattached in a finally block. The layout caption is cleared at the
 * start and restored at the end. Any exception is shown in a message box, and the preview and
 * record count are refreshed afterwards.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Security.AccessControl;
using ELBETO.AsureID.AppData;
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls.FilterManager;
using ELBETO.AsureID.Core;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Printing.Dialogs;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.Utils;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Tile.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Layout.Events;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Base.Drawing;
using DevExpress.XtraGrid.Views.Layout.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.GridFilterPopup;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraPrinting;
using System.Drawing.Imaging;
using CoreResources = ELBETO.AsureID.Core.Properties.Resources;

namespace ELBETO.AsureID.DataEntry.Control
{

    /// <summary>
    /// The entry control.
    /// </summary>
    public partial class AsEntryControl : UserControl, IEntryControlRecordAdder, IEntryControlRecordDeleter,
         IEntryControlRecordVoider
    {
        #region PopulateControl

        /// <summary>
        /// Rebuilds everything from CurrentTemplate; when forOpeningDataViewOnly is true, the flag
        /// is only passed on to the new CardDatabase. Work runs between GridControlBeginUpdate and
        /// GridControlEndUpdate so the grid is not redrawn at each step, and the finally block
        /// always reconnects handlers and ends the update, even when an exception was shown.
        /// </summary>
        public void PopulateControl(bool forOpeningDataViewOnly = false)
        {
            // The hourglass is turned off only at the end, after the preview and record count have
            // been updated, and those steps run even when the main block caught an exception.
            ShowHourglass(true);
            // Both captions are blanked while rebuilding; the card caption is rebuilt in the
            // finally block from the template or data-view resource string.
            layoutView1.CardCaptionFormat = string.Empty;
            layoutView1.ViewCaption = string.Empty;
            GridControlBeginUpdate();
            try
            {
                // not 100% sure we need this here, but to be safe, we'll enable all
                // external validating calls to the control
                Global.EntryControlPopulated = true;
                // Detached so that loading layouts and populating columns do not fire the sort,
                // group, position and width handlers; ConnectGroupingAndSortingEventHandlers
                // restores them in the finally block.
                DisconnectGroupingAndSortingEventHandlers();

                // Resets both mandatory and live-link state; the column loop below sets them back
                // to true as matching fields are found.
                HasLiveLink = m_hasMandatory = false;
                // The unique flags restart at false and are set to true only when the column loop
                // finds a unique field.
                HasUnique = m_hasUnique = false;

                // wipe the gridControl Datasource
                gridControl1.DataSource = null;

                // Create a database object
                CurrentDatabase = new CardDatabase(CurrentTemplate,
                    forOpeningDataViewOnly);
                // The database shares the control's lock object and resolves sorted positions
                // through GetSortedIndex, so those two must be set before Open is called below.
                CurrentDatabase.Name = "Data Entry";
                CurrentDatabase.CardDatabaseLock = m_cardDatabaseLock;
                CurrentDatabase.SortedIndexResolver = GetSortedIndex;

                // disable data modified flag
                SetDataModified(false);

                // set the two side visibility and fill the card objects
                cardPreviewControl1.PreviewCardSide = CurrentTemplate.Cards[0].FrontSide;
                // Two-sidedness is taken from the first card only; the back preview is shown, and
                // given the back side, only in that case.
                CurrentTemplateTwoSided = cardPreviewControl2.Visible =
                    (CurrentTemplate.Cards[0].CardNumberOfSides == ELBETO.AsureID.Template.CardNumberOfSides.TwoSided);
                if (CurrentTemplateTwoSided)
                {
                    cardPreviewControl2.PreviewCardSide = CurrentTemplate.Cards[0].BackSide;
                }

                // With no data fields the grid is hidden and the empty-grid label is shown
                // instead, and the whole open and column setup below is skipped.
                gridControl1.Visible = (CurrentTemplate.DataFieldManager.Count > 0);
                lblEmptyGrid.Visible = (CurrentTemplate.DataFieldManager.Count == 0);

                // Record refreshes stay off while the database opens and the columns are built;
                // they are switched back on after the columns are populated and again after the
                // filters are synced.
                m_refreshRecordsDisabled = true;

                // content for the record layout
                AppData.DataView dv = null;
                // Only one of dv or tv is fetched, depending on IsDataViewTemplate, and the later
                // branches read from the same one, so the two checks must stay in step.
                AppData.Template tv = null;
                byte[] layoutContent = null;
                byte[] gridContent = null;
                bool hasLayoutContent = false;
                bool hasGridLayoutContent = false;

                if (CurrentTemplate.IsDataViewTemplate)
                {
                    dv = AppData.DA.DataView.GetByName(CurrentTemplate.DataViewName);
                    // A null or empty layout byte array counts as no saved layout, because the
                    // null-conditional comparison yields false for null.
                    hasLayoutContent = dv.Layout?.Length > 0;
                    hasGridLayoutContent = dv.GridLayout?.Length > 0;
                }
                else
                {
                    tv = AppData.DA.Template.GetByName(CurrentTemplate.TemplateName);
                    hasLayoutContent = tv.Layout?.Length > 0;
                    hasGridLayoutContent = tv.GridLayout?.Length > 0;
                }

                // This first layout load happens before the database is opened, so the focused
                // view's saved filter can be read further down and turned into the query.
                if (hasLayoutContent)
                {
                    if (CurrentTemplate.IsDataViewTemplate)
                    {
                        layoutContent = dv.Layout;
                        Console.WriteLine("Loading the Record layout for dataview: {0}", CurrentTemplate.DataViewName);
                    }
                    else
                    {
                        layoutContent = tv.Layout;
                        Console.WriteLine("Loading the Record layout for template: {0}", CurrentTemplate.TemplateName);
                    }

                    // The same bytes are kept in layoutContent and loaded again after
                    // PopulateColumns, which rebuilds the columns.
                    LoadLayoutView(layoutContent);
                }

                if (hasGridLayoutContent)
                {
                    if (CurrentTemplate.IsDataViewTemplate)
                    {
                        gridContent = dv.GridLayout;
                        Console.WriteLine("Loading the Gridview layout for dataview: {0}", CurrentTemplate.DataViewName);
                    }
                    else
                    {
                        gridContent = tv.GridLayout;
                        Console.WriteLine("Loading the Gridview layout for template: {0}", CurrentTemplate.TemplateName);
                    }

                    // As with the record layout, gridContent is kept so the grid layout can be
                    // reapplied once the columns exist.
                    LoadGridLayoutView(gridContent);
                }

                DevExpress.Data.Filtering.CriteriaOperator criteria = null;

                // Read after the saved layouts are loaded, so it reflects whichever main view is
                // in effect at that point; the value is passed to every Open call.
                bool isGridView = gridControl1.MainView.Equals(gridView1);

                if (CurrentTemplate.DataFieldManager.Count > 0)
                {
                    // For a global find the database is opened with no query first; if the total
                    // is below Global.MaxQueryRecords the startup key is cleared, and the database
                    // may still be opened again below with a query or in full.
                    if (ViaGlobalFind)
                    {
                        CurrentDatabase.Open(isGridView);
                        if (CurrentDatabase.TotalRecordCount < Global.MaxQueryRecords)
                        {
                            StartupKeyValue = string.Empty;
                        }
                    }

                    // When the config flag is set, the quick filter decides the criteria and
                    // StartupFilterCriteria is ignored; otherwise the startup criteria win over
                    // any filter carried by the loaded layout.
                    if (AppData.DA.Config.GetBoolValue("ForceQuickFilterOnTemplateOpen"))
                    {
                        try
                        {
                            // The filter-changed handlers are removed so applying the quick filter
                            // does not re-enter ColumnFilterChanged, and the finally block adds
                            // them back even if an exception escapes.
                            layoutView1.ColumnFilterChanged -= ColumnFilterChanged;
                            gridView1.ColumnFilterChanged -= ColumnFilterChanged;
                            // Criteria are taken from the focused view only when
                            // QuickFilterRecords reports true; otherwise criteria stays null and
                            // all records are opened.
                            if (QuickFilterRecords())
                            {
                                criteria = (this.gridControl1.FocusedView as ColumnView).ActiveFilterCriteria;
                            }
                        }
                        catch (OutOfMemoryException oofme)
                        {
                            // An out-of-memory error here is reported and the method carries on
                            // with criteria still null.
                            XtraMessageBox.Show(oofme.Message, Properties.Resources.strError, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }
                        finally
                        {
                            layoutView1.ColumnFilterChanged += ColumnFilterChanged;
                            gridView1.ColumnFilterChanged += ColumnFilterChanged;
                        }
                    }
                    else
                    {
                        if (StartupFilterCriteria != null)
                        {
                            criteria = StartupFilterCriteria;
                        }
                        else
                        {
                            criteria = (this.gridControl1.FocusedView as ColumnView).ActiveFilterCriteria;
                        }
                    }

                    // A non-null criteria is converted into a QueryContext against the template's
                    // fields so only matching records are opened; null falls through to opening
                    // all records.
                    if (criteria != null)
                    {
                        try
                        {
                            QueryContext qc =
                                FilterCriteriaConverter.FilterCriteriaToQueryContext(criteria,
                                    CurrentTemplate.DataFieldManager);

                            // Specify query to open a CardDatabase
                            try
                            {
                                // An out-of-memory error from the query open is shown and
                                // swallowed, and the code below still reads VirtualDataTable from
                                // the database.
                                CurrentDatabase.Open(qc, isGridView);
                            }
                            catch (OutOfMemoryException oofme)
                            {
                                XtraMessageBox.Show(oofme.Message, Properties.Resources.strError, MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                            }

                        }
                        catch (ArgumentException ae)
                        {
                            // An ArgumentException, raised by the conversion or by the query open,
                            // is reported, the startup key is cleared and the database is reopened
                            // with no query; criteria keeps its value and is still re-applied to
                            // the view at the end.
                            XtraMessageBox.Show(ae.Message, Properties.Resources.strError, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            this.StartupKeyValue = string.Empty;
                            try
                            {
                                // no query specified, default to get all records
                                CurrentDatabase.Open(isGridView);
                            }
                            catch (OutOfMemoryException oofme)
                            {
                                XtraMessageBox.Show(oofme.Message, Properties.Resources.strError, MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                            }
                        }
                    }
                    else
                    {
                        // no query specified, default to get all records
                        try
                        {
                            CurrentDatabase.Open(isGridView);
                        }
                        catch (OutOfMemoryException oofme)
                        {
                            XtraMessageBox.Show(oofme.Message, Properties.Resources.strError, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }
                    }
                    // From here the control works on the database's virtual table and record list,
                    // whichever open succeeded.
                    this.CurrentDataTable = CurrentDatabase.VirtualDataTable;

                    // The database is moved to its first record before the record list is bound as
                    // the grid's data source.
                    CurrentDatabase.GetFirstRecord();

                    gridControl1.DataSource = CurrentDatabase.VirtualRecordList;

                    filterManagerControl1.FilteredObjectName = CurrentTemplate.TemplateName;
                    // The filter manager is given the template name and the same table the views
                    // use, so its columns match the grid's.
                    filterManagerControl1.DataSource = CurrentDataTable;

                    m_refreshRecordsDisabled = true;
                    // PopulateColumns rebuilds the columns of both views from the table, which is
                    // why the saved layouts are loaded again just below; the refresh flag is held
                    // true around it and set back to false afterwards.
                    gridView1.PopulateColumns(CurrentDataTable);
                    layoutView1.PopulateColumns(CurrentDataTable);
                    m_refreshRecordsDisabled = false;
                    // The mandatory-column list is rebuilt from scratch by the column loop, so
                    // columns from a previous template do not remain in it.
                    mandatoryColumns.Clear();

                    // Layout
                    if (hasLayoutContent)
                    {
                        // The second load reapplies the saved column settings to the columns that
                        // PopulateColumns just created.
                        LoadLayoutView(layoutContent);
                    }
                    if (hasGridLayoutContent)
                    {
                        LoadGridLayoutView(gridContent);
                    }

                    // sync the filter up
                    filterManagerControl1.FilterString = (this.gridControl1.FocusedView as ColumnView).ActiveFilterString;

                    if (this.gridControl1.FocusedView.Equals(this.gridView1))
                    {
                        ApplyGridFilterToLayout();
                    }
                    else
                    {
                        ApplyLayoutFilterToGrid();
                    }

                    // restore refresh
                    m_refreshRecordsDisabled = false;


                    // Without a saved grid layout, column auto-width is turned off and listeners
                    // are told fit-to-view is off, so any toolbar state matches the view.
                    if (!m_isGridLayoutLoaded)
                    {
                        gridView1.OptionsView.ColumnAutoWidth = false;
                        if (FitColumnsToViewChanged != null)
                        {
                            FitColumnsToViewChanged(this, new BooleanModeChangeEventArgs(false));
                        }
                    }

                    // Pan mode is always reported as off after a rebuild.
                    if (PanModeChanged != null)
                    {
                        PanModeChanged(this, new BooleanModeChangeEventArgs(false));
                    }

                    // Each table column is matched by name to a column in both views; the indexers
                    // assume every table column exists in gridView1 and layoutView1 after
                    // PopulateColumns.
                    foreach (DataColumn dc in CurrentDataTable.Columns)
                    {
                        gridView1.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
                        gridView1.Columns[dc.ColumnName].Caption = dc.Caption;
                        // The marker icon is first reset to -1 (none) in both views; the checks
                        // below then give the icon index: a mandatory field gets 1, and a
                        // live-link field adds 3, so a mandatory live-link field ends at 4 and a
                        // non-mandatory live-link field at 2.
                        gridView1.Columns[dc.ColumnName].ImageIndex =
                            layoutView1.Columns[dc.ColumnName].ImageIndex = -1;
                        gridView1.Columns[dc.ColumnName].OptionsColumn.AllowIncrementalSearch = false;

                        //*** Find the db template column and set attributes accordingly ***

                        AsureID.Template.DataField.ITemplateField templateField =
                            this.CurrentTemplate.DataFieldManager[dc.ColumnName];
                        if (templateField != null)
                        {
                            // Columns with no matching template field, such as the select column,
                            // skip read-only, marker and editor setup and are only handled by the
                            // select-column check at the end of the loop.
                            dc.ReadOnly = IsReadOnlyField(dc.ColumnName);
                            SetReadOnlyAttributes(dc.ColumnName, dc.ReadOnly, templateField);

                            // Only editable columns count as mandatory, so a read-only mandatory
                            // field gets no marker and is not added to mandatoryColumns.
                            if (IsMandatoryField(dc.ColumnName) && !dc.ReadOnly)
                            {
                                m_hasMandatory = true;
                                mandatoryColumns.Add(dc.ColumnName);
                                gridView1.Columns[dc.ColumnName].ImageIndex =
                                    layoutView1.Columns[dc.ColumnName].ImageIndex = 1;
                            }

                            if (IsUniqueField(dc.ColumnName))
                            {
                                m_hasUnique = true;
                            }

                            if (IsLiveLinkField(dc.ColumnName))
                            {
                                HasLiveLink = true;
                                GridColumn col = gridView1.Columns[dc.ColumnName];
                                LayoutViewColumn col1 = layoutView1.Columns[dc.ColumnName];
                                // The live-link offset is added to the layout column's current
                                // icon index, which is -1 or 1 at this point, and the same value
                                // is copied to the grid column.
                                col.ImageIndex = col1.ImageIndex = col1.ImageIndex + 3;
                            }

                            if (!templateField.IsInternal)
                            {
                                // set the cell attributes to look "white"
                                layoutView1.Columns[dc.ColumnName].AppearanceCell.BackColor = Color.White;
                            }

                            // A picklist editor is used only when the field both supports and uses
                            // a picklist; every other field gets an editor chosen by its field
                            // type, and field types not listed in the switch keep the default
                            // editor.
                            if (templateField.SupportsPicklist && templateField.UsePicklist)
                            {
                                PopulateListEditor(dc.ColumnName, templateField.GetPicklist(true));
                            }
                            else
                            {
                                switch (templateField.FieldType)
                                {
                                    case DataFieldType.String:
                                    {
                                        // One repository item is shared by both views' columns, so
                                        // its settings and EditValueChanged handler apply to edits
                                        // made in either view.
                                        RepositoryItemTextEdit editor = new RepositoryItemTextEdit();
                                        editor.EditValueChanged += new EventHandler(repositoryItem_EditValueChanged);

                                        // ***** NULLS ARE BAD *****
                                        editor.NullText = CoreResources.PicklistNullValue;

                                        // prevent having barCode values to be formatted as string, but emptiness
                                        if (templateField.Name == "Print By")
                                        {
                                            editor.NullText = string.Empty;
                                        }

                                        // Input is limited to the field's MaxChars; password
                                        // masking takes precedence over Format, so a masked field
                                        // never gets the regular-expression edit mask.
                                        editor.MaxLength = templateField.MaxChars;
                                        if ((templateField as IMaskableField).MaskPasswordChars)
                                        {
                                            editor.PasswordChar = '*';
                                        }
                                        else if (!string.IsNullOrEmpty(templateField.Format))
                                        {
                                            // A Format string is used as a regular-expression mask
                                            // that also drives the display, with a blank
                                            // placeholder and literals left out of the saved
                                            // value.
                                            editor.Mask.MaskType = MaskType.Regular;
                                            editor.Mask.EditMask = templateField.Format;
                                            editor.Mask.UseMaskAsDisplayFormat = true;
                                            editor.Mask.PlaceHolder = ' ';
                                            editor.Mask.SaveLiteral = false;
                                        }

                                        gridView1.Columns[dc.ColumnName].ColumnEdit = editor;
                                        layoutView1.Columns[dc.ColumnName].ColumnEdit = editor;
                                        layoutView1.Columns[dc.ColumnName].OptionsField.SortFilterButtonShowMode =
                                            SortFilterButtonShowMode.OnMouseHover;
                                    }

                                        break;

                                    case DataFieldType.Integer:
                                    case DataFieldType.UShortHex:
                                        {
                                            // Integer and UShortHex fields share this editor,
                                            // which is right-aligned so numbers line up.
                                            RepositoryItemTextEdit intEditor = new RepositoryItemTextEdit();
                                            intEditor.EditValueChanged += new EventHandler(repositoryItem_EditValueChanged); 

                                            // ***** NULLS ARE BAD *****
                                            intEditor.NullText = CoreResources.PicklistNullValue;

                                            intEditor.Appearance.TextOptions.HAlignment = HorzAlignment.Far;

                                            // prevent having printById & printCount field displaying empty
                                            if (templateField.Name == "Print Count")
                                            {
                                                // For the Print Count field an empty value displays
                                                // as 0 instead of the picklist null text.
                                                intEditor.NullText = "0";
                                            }

                                            intEditor.MaxLength = templateField.MaxChars;
                                            if ((templateField as IMaskableField).MaskPasswordChars)
                                            {
                                                intEditor.PasswordChar = '*';
                                            }
                                            else if (!string.IsNullOrEmpty(templateField.Format))
                                            {
                                                // Hex-formatted fields get a regular-expression mask
                                                // and the hex formatting handler below; every other
                                                // format is treated as a numeric mask.
                                                intEditor.Mask.MaskType = templateField.FormatType ==
                                                                          AsureID.Template.DataField.FormatType.HexNumeric
                                                    ? MaskType.Regular
                                                    : MaskType.Numeric;

                                                intEditor.Mask.EditMask = templateField.Format;
                                                intEditor.Mask.UseMaskAsDisplayFormat = true;
                                                intEditor.Mask.PlaceHolder = ' ';
                                                intEditor.Mask.SaveLiteral = false;

                                                if (templateField.FormatType == AsureID.Template.DataField.FormatType.HexNumeric)
                                                {
                                                    intEditor.FormatEditValue += numEditor_FormatEditHexValue;
                                                }
                                            }

                                            gridView1.Columns[dc.ColumnName].ColumnEdit = intEditor;
                                            layoutView1.Columns[dc.ColumnName].ColumnEdit = intEditor;
                                            layoutView1.Columns[dc.ColumnName].OptionsField.SortFilterButtonShowMode =
                                                SortFilterButtonShowMode.OnMouseHover;
                                        }
                                        break;

                                    case DataFieldType.Image:
                                    case DataFieldType.Photo:
                                    case DataFieldType.Signature:
                                    case DataFieldType.Sketch:
                                        // The four image-like field types share this setup; the
                                        // grid column always uses imageEditor, while the layout
                                        // column uses pictureEdit (100 pixels high, with its menu
                                        // shown) for all but Photo fields.
                                        DataFieldType tfieldtype = DataFieldType.Image;
                                        RepositoryItemImageEdit imageEditor = new RepositoryItemImageEdit();
                                        imageEditor.EditValueChanged += repositoryItem_EditValueChanged;
                                        // Buffered firing means EditValueChanged is raised after a
                                        // short delay rather than on each change.
                                        imageEditor.EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered;

                                        // ***** NULLS ARE BAD *****
                                        imageEditor.NullText = CoreResources.PicklistNullValue;

                                        imageEditor.SizeMode = PictureSizeMode.Squeeze;
                                        imageEditor.ShowMenu = false;
                                        imageEditor.Popup += repositoryImageEditItem_Popup;
                                        imageEditor.CloseUp += repositoryImageEditItem_CloseUp;

                                        // provide a popup editor for signatures and give them a custom height
                                        RepositoryItemPictureEdit pictureEdit = new RepositoryItemPictureEdit();
                                        pictureEdit.EditValueChanged += new EventHandler(repositoryItem_EditValueChanged);
                                        pictureEdit.EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered;
                                        pictureEdit.ShowMenu = true;
                                        pictureEdit.CustomHeight = 100;
                                        pictureEdit.SizeMode = PictureSizeMode.Squeeze;

                                        // The concrete type is looked up again here because the
                                        // case labels cover four types and the choices below
                                        // depend on which one it is.
                                        tfieldtype = GetTemplateDataFieldType(dc.ColumnName);

                                        // client does not want a popup for Photo View ( BZ 853 ) 
                                        if (tfieldtype == DataFieldType.Photo)
                                        {
                                            // Photo fields have their buttons removed and their
                                            // drop-down disabled, so they have no popup;
                                            // double-click is then the only way to change them.
                                            imageEditor.Buttons.Clear();

                                            // prevent tiny arrows placeholder to show in photo section
                                            imageEditor.ShowDropDown = ShowDropDown.Never;
                                        }

                                        // Double-click opens signature capture for Signature
                                        // fields and photo capture or edit for the other image
                                        // types, and is wired only for fields that are not
                                        // read-only; the non-signature case also requires the data
                                        // column to be editable.
                                        if (!templateField.IsReadOnlyField)
                                        {
                                            if (tfieldtype.Equals(DataFieldType.Signature))
                                            {
                                                pictureEdit.DoubleClick += signatureCaptureMenu_ItemClick;
                                                imageEditor.DoubleClick += signatureCaptureMenu_ItemClick;
                                            }
                                            else if (!dc.ReadOnly)
                                            {
                                                pictureEdit.DoubleClick += PhotoCaptureOrEdit;
                                                imageEditor.DoubleClick += PhotoCaptureOrEdit;
                                            }
                                        }

                                        // The Tag holds the field as a FieldImage, or null when
                                        // the field is not of that type, for use by code that
                                        // reads the column.
                                        gridView1.Columns[dc.ColumnName].Tag = templateField as FieldImage;
                                        layoutView1.Columns[dc.ColumnName].Tag = templateField as FieldImage;
                                        gridView1.Columns[dc.ColumnName].ColumnEdit = imageEditor;
                                        layoutView1.Columns[dc.ColumnName].ColumnEdit =
                                            (tfieldtype == DataFieldType.Photo) ? imageEditor : pictureEdit;
                                        // Sorting is turned off for image columns in the layout
                                        // view only.
                                        layoutView1.Columns[dc.ColumnName].OptionsColumn.AllowSort =
                                            DefaultBoolean.False;

                                        break;

                                    case DataFieldType.Date:
                                        RepositoryItemDateEdit dateEditor = new RepositoryItemDateEdit();
                                        dateEditor.EditValueChanged +=
                                            new EventHandler(repositoryItem_EditValueChanged);
                                        // The picker includes a time editor, the clear button is
                                        // hidden, and the calendar opens on a single click; the
                                        // field's Format is the edit mask and also drives the
                                        // display.
                                        dateEditor.VistaEditTime = DefaultBoolean.True;

                                        dateEditor.ShowClear = false;
                                        dateEditor.ShowDropDown = ShowDropDown.SingleClick;
                                        dateEditor.EditMask = templateField.Format;
                                        dateEditor.Mask.UseMaskAsDisplayFormat = true;

                                        // For the Print Date field an empty value shows as blank
                                        // instead of the default null text.
                                        if (templateField.Name == "Print Date")
                                        {
                                            dateEditor.NullText = string.Empty;
                                        }

                                        gridView1.Columns[dc.ColumnName].ColumnEdit = dateEditor;
                                        layoutView1.Columns[dc.ColumnName].ColumnEdit = dateEditor;
                                        layoutView1.Columns[dc.ColumnName].OptionsField.SortFilterButtonShowMode =
                                            SortFilterButtonShowMode.OnMouseHover;
                                        break;
                                }
                            }

                            // Cloned fields are hidden only in a view with no saved layout; when
                            // both layouts exist, the saved visibility is left as it is.
                            if (!(hasGridLayoutContent && hasLayoutContent)
                                && templateField.IsClonedField(CurrentTemplate.TableName))
                            {
                                if (!hasGridLayoutContent)
                                {
                                    gridView1.Columns[dc.ColumnName].Visible = false;
                                }
                                if (!hasLayoutContent)
                                {
                                    layoutView1.Columns[dc.ColumnName].Visible = false;
                                }
                            }
                            // Internal fields are always made read-only at the end of this block,
                            // replacing the read-only state set earlier for the column.
                            if (templateField.IsInternal)
                            {
                                if (!(hasGridLayoutContent && hasLayoutContent))
                                {
                                    // Every card's visual objects are searched for a non-printable
                                    // data container bound to this field, and a match hides the
                                    // column. If there is no match the column is hidden anyway
                                    // unless it is a key field, so an internal field stays visible
                                    // only when it is a key field with no such object. The break
                                    // only leaves the inner loop, and hiding the same column again
                                    // later has no further effect.
                                    bool foundCorrectObject = false;
                                    foreach (AsureID.Template.ICard c in CurrentTemplate.Cards)
                                    {
                                        var objs = c.GetVisualObjects();
                                        foreach(AsureID.Template.ITemplateObjectVisual o in objs)
                                        {
                                            // a couple of fields are internal but are also HasPicklist
                                            // so this has to come first
                                            if ((o is AsureID.Template.ITemplateDataContainer)
                                                && (((o as AsureID.Template.ITemplateDataContainer).InternalDataField) == templateField)
                                                && o.NonPrintable)
                                            {
                                                if (!hasGridLayoutContent)
                                                {
                                                    gridView1.Columns[dc.ColumnName].Visible = false;
                                                }
                                                if (!hasLayoutContent)
                                                {
                                                    layoutView1.Columns[dc.ColumnName].Visible = false;
                                                }
                                                foundCorrectObject = true;
                                                break;
                                            }  
                                        }
                                    }
                                    if (!foundCorrectObject && !templateField.IsKeyField)
                                    {
                                        if (!hasGridLayoutContent)
                                        {
                                            gridView1.Columns[dc.ColumnName].Visible = false;
                                        }
                                        if (!hasLayoutContent)
                                        {
                                            layoutView1.Columns[dc.ColumnName].Visible = false;
                                        }
                                    }
                                }
                                SetReadOnlyAttributes(dc.ColumnName, true, templateField);
                            }
                        }


                        // *** IMPORTANT ***  This is part of the extra field pass along, the "Select" column is not 
                        // a part of the main asureid DB, its a second table the program holds the placement of the
                        // checkbox selects in.  The main program is unware of the values here, specifically
                        if (dc.ColumnName.Equals(m_selectColumnName))
                        {
                            // One check editor is shared by both views; CheckedChanged goes to
                            // SelectColumnClick and EditValueChanged to the common edit handler,
                            // and both captions use the localized select label.
                            RepositoryItemCheckEdit extraFieldCheckValueEditor = new RepositoryItemCheckEdit();
                            extraFieldCheckValueEditor.EditValueChanged +=
                                new EventHandler(repositoryItem_EditValueChanged);
                            extraFieldCheckValueEditor.CheckedChanged +=
                                new EventHandler(SelectColumnClick);

                            LayoutViewColumn extraFieldColumn = layoutView1.Columns[m_selectColumnName];
                            GridColumn extraFieldGridColumn = gridView1.Columns[m_selectColumnName];
                            extraFieldGridColumn.ColumnEdit = extraFieldCheckValueEditor;
                            extraFieldColumn.ColumnEdit = extraFieldCheckValueEditor;
                            extraFieldGridColumn.Caption = Properties.Resources.strSelect;
                            extraFieldColumn.Caption = Properties.Resources.strSelect;
                            extraFieldColumn.OptionsField.SortFilterButtonShowMode = SortFilterButtonShowMode.OnMouseHover;
                        }
                    }
                }

                // set the filter again, it gets lost in the ExtraFields migration swim.
                if (criteria != null)
                {
                    (this.gridControl1.FocusedView as ColumnView).ActiveFilterCriteria = criteria;
                    (this.gridControl1.FocusedView as ColumnView).ActiveFilterEnabled = true;
                    filterManagerControl1.FilterString = (this.gridControl1.FocusedView as ColumnView).ActiveFilterString;
                }

            }
            catch (Exception exc)
            {
                // Any other exception is shown and swallowed, so the finally block and the preview
                // and count updates still run on a partly built control.
                XtraMessageBox.Show(exc.Message, Properties.Resources.strError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                ConnectGroupingAndSortingEventHandlers();
                GridControlEndUpdate();
                // The caption prefix depends on whether a data view or a template is open and is
                // followed by the shared layout-view caption format.
                layoutView1.CardCaptionFormat = (CurrentTemplate.IsDataViewTemplate
                    ? CoreResources.GlobalFindDataView
                    : CoreResources.GlobalFindTemplate) + " " + TemplateResources.LayoutViewCaptionFormat;
            }

            UpdatePreview();
            UpdateRecordCountStatus();
            ShowHourglass(false);
        }

        /// <summary>
        /// Adds the four grid handlers that DisconnectGroupingAndSortingEventHandlers removes;
        /// calls to the two should be paired, since adding twice would subscribe each handler
        /// twice.
        /// </summary>
        private void ConnectGroupingAndSortingEventHandlers()
        {
            this.gridView1.ColumnPositionChanged += gridView1_ColumnPositionChanged;
            this.gridView1.ColumnWidthChanged += gridView1_ColumnWidthChanged;
            this.gridView1.EndSorting += gridView1_EndSorting;
            this.gridView1.EndGrouping += gridView1_EndGrouping;
        }

        /// <summary>
        /// Removing a handler that is not subscribed has no effect in C#, so this is harmless when
        /// the handlers were never connected.
        /// </summary>
        private void DisconnectGroupingAndSortingEventHandlers()
        {
            this.gridView1.ColumnPositionChanged -= gridView1_ColumnPositionChanged;
            this.gridView1.ColumnWidthChanged -= gridView1_ColumnWidthChanged;
            this.gridView1.EndSorting -= gridView1_EndSorting;
            this.gridView1.EndGrouping -= gridView1_EndGrouping;
        }
        #endregion
    }
}
