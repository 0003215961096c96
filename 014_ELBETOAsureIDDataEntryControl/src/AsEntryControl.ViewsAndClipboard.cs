using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.DataEntry.Control.Properties;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Layout.Events;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// Represents a data entry control.
    /// </summary>
    public partial class AsEntryControl : UserControl,
        IEntryControlRecordAdder, IEntryControlRecordDeleter, IEntryControlRecordVoider
    {
        #region Methods

        /// <summary>
        /// Set the grid view as the main view.
        /// </summary>
        public void SetMainGridView()
        {
            // Grouping and sorting handlers are detached for the switch and reattached in finally,
            // so they come back even if the switch throws.
            try
            {
                DisconnectGroupingAndSortingEventHandlers();

                gridView1.BeginUpdate();

                // With no key value or key field name, focus falls back to row handle 0, the first
                // row.
                int rowHandle = 0;

                // Setting the main view forces a refresh of the data there.  Obviously, we need to
                // re-focus the same record after the change, so determine what the last record was
                // before we make the switch.
                String lastFocusedKeyValue = String.Empty;
                String keyFieldName = String.Empty;
                if (CurrentTemplate != null && CurrentTemplate.DataFieldManager.Count > 0)
                {
                    // The key value is read before MainView is assigned, because the assignment
                    // refreshes the data and the current record may change.
                    lastFocusedKeyValue = CurrentTemplate.DataFieldManager.KeyField.GetFormattedDisplayValue(CurrentTemplate.DataFieldManager);
                    keyFieldName = CurrentTemplate.DataFieldManager.KeyField.Name;
                }

                gridControl1.MainView = gridView1;
                gridView1.Focus();
                gridControl1.Dock = DockStyle.Fill;

                if (!lastFocusedKeyValue.Equals(String.Empty) && !keyFieldName.Equals(String.Empty))
                {
                    // Find the row in the grid that contains that key value (sadly, the views don't
                    // maintain the same order) and set the current control focus there.
                    rowHandle = ((ColumnView)gridControl1.FocusedView).LocateByDisplayText(0,
                        ((ColumnView)gridControl1.FocusedView).Columns[keyFieldName], lastFocusedKeyValue);
                }

                // Focus is set while the update is still open, so the view redraws once at
                // EndUpdate.
                gridView1.FocusedRowHandle = rowHandle;

                gridView1.EndUpdate();

                // Fire an event when records are loaded in the Control
                if (entryControlEvents != null)
                    entryControlEvents(this, new EntryControlEventArgs(gridControl1.MainView.Equals(layoutView1), DataEntryEventCategories.actionSetLayoutView));
            }
            finally
            {
                ConnectGroupingAndSortingEventHandlers();
            }
        }

        /// <summary>
        /// Sets the sorting of grid view same as layout view.
        /// </summary>
        private void SortGridView()
        {
            gridView1.SortInfo.Clear();
            GridColumnSortInfo[] sortInfo = new GridColumnSortInfo[layoutView1.SortInfo.Count];

            for (int i = 0; i < layoutView1.SortInfo.Count; i++)
            {
                // Columns are matched by FieldName, so every sorted field in the layout view needs
                // a column of the same name in the grid view.
                sortInfo[i] = new GridColumnSortInfo(
                    gridView1.Columns[layoutView1.SortInfo[i].Column.FieldName],
                    layoutView1.SortInfo[i].SortOrder);
            }

            // BeginSort and EndSort apply the whole new sort at once instead of one column at a
            // time.
            gridView1.BeginSort();
            // A group count of 0 makes every entry a plain sort column, so no grouping is carried
            // over.
            gridView1.SortInfo.ClearAndAddRange(sortInfo, 0);
            gridView1.EndSort();
        }

        /// <summary>
        /// Set the layout view as the main view.
        /// </summary>
        public void SetMainLayoutView()
        {
            try
            {
                DisconnectGroupingAndSortingEventHandlers();

                layoutView1.BeginUpdate();

                // As in SetMainGridView, row 0 is the fallback when no key value is available.
                int rowHandle = 0;

                // Setting the main view forces a refresh of the data there.  Obviously, we need to
                // re-focus the same record after the change, so determine what the last record was
                // before we make the switch.
                String lastFocusedKeyValue = String.Empty;
                String keyFieldName = String.Empty;
                if (CurrentTemplate != null && CurrentTemplate.DataFieldManager.Count > 0)
                {
                    lastFocusedKeyValue = CurrentTemplate.DataFieldManager.KeyField.GetFormattedDisplayValue(CurrentTemplate.DataFieldManager);
                    keyFieldName = CurrentTemplate.DataFieldManager.KeyField.Name;
                }

                gridControl1.MainView = layoutView1;
                layoutView1.Focus();
                gridControl1.Dock = DockStyle.Fill;

                if (!lastFocusedKeyValue.Equals(String.Empty) && !keyFieldName.Equals(String.Empty))
                {
                    // Find the row in the grid that contains that key value (sadly, the views don't
                    // maintain the same order) and set the current control focus there.
                    rowHandle = ((ColumnView)gridControl1.FocusedView).LocateByDisplayText(0,
                        ((ColumnView)gridControl1.FocusedView).Columns[keyFieldName], lastFocusedKeyValue);
                }

                layoutView1.FocusedRowHandle = rowHandle;
                // The layout view also needs UpdateFocusedRow after its focus moves, before the
                // update is closed.
                UpdateFocusedRow();

                layoutView1.EndUpdate();

                // Fire an event when records are loaded in the Control
                if (entryControlEvents != null)
                    entryControlEvents(this, new EntryControlEventArgs(gridControl1.MainView.Equals(layoutView1), DataEntryEventCategories.actionSetLayoutView));
            }
            finally
            {
                ConnectGroupingAndSortingEventHandlers();
            }
        }

        /// <summary>
        /// Sets the sorting of layout view same as grid view.
        /// </summary>
        private void SortLayoutView()
        {
            layoutView1.SortInfo.Clear();
            GridColumnSortInfo[] sortInfo = new GridColumnSortInfo[gridView1.SortInfo.Count];

            for (int i = 0; i < gridView1.SortInfo.Count; i++)
            {
                // Same matching by FieldName as SortGridView, in the other direction.
                sortInfo[i] = new GridColumnSortInfo(
                    layoutView1.Columns[gridView1.SortInfo[i].Column.FieldName],
                    gridView1.SortInfo[i].SortOrder);
            }

            layoutView1.BeginSort();
            layoutView1.SortInfo.ClearAndAddRange(sortInfo, 0);
            layoutView1.EndSort();
        }

        /// <summary>
        /// Switch to the "Template View" view mode.
        /// </summary>
        public void SwitchToTemplateMode()
        {

            // Only a data view can switch to a single template. Otherwise nothing happens.
            if (CurrentTemplate.IsDataViewTemplate)
            {

                // Get the Template of the record we last had selected in the current DataView.
                String templateName = CurrentTemplate.DataFieldManager["Template Name"].GetFormattedDisplayValue(CurrentTemplate.DataFieldManager);

                ShowHourglass(true,KEEP_HOURGLASS);
                // An empty Template Name means the focused record names no template. A warning is
                // shown and the mode stays as it is.
                if (templateName != String.Empty)
                {
                    // Grab our current CardTemplate and database for later 
                    // restoration of the "Data View" mode.
                    m_dataViewCardTemplate = CurrentTemplate;
                    m_dataViewCardDatabase = CurrentDatabase;
                    m_dataViewTemplateName = templateName;

                    // Saved so SwitchToDataViewMode can put the overview filter back.
                    m_lastDataViewFilter = ((ColumnView)gridControl1.FocusedView).ActiveFilterString;

                    String errorMessage;
                    CardDatabase database = new CardDatabase(CardTemplate.Open(templateName, false, out errorMessage), false, null);
                    if (errorMessage.Length > 0)
                    {
                        XtraMessageBox.Show(errorMessage, DataEntry.Control.Properties.Resources.strError);
                    }

                    // The key value is read while CurrentTemplate is still the data view, before
                    // it is replaced below.
                    m_currentKeyValue = CurrentTemplate.DataFieldManager.KeyField.GetFormattedDisplayValue(CurrentTemplate.DataFieldManager);
                    CurrentTemplate = database.CardTemplate;
                    CurrentDatabase = database;

                    // After repopulating, the views are filtered to the one record. For example,
                    // key field CardID with value 1005 gives the filter [CardID] = 1005.
                    PopulateControl(false);

                    // Apply the filter
                    String filter = String.Format("[{0}] = {1}",
                        CurrentTemplate.DataFieldManager.KeyField.Name,
                         m_currentKeyValue);
                    ((ColumnView)gridControl1.FocusedView).ActiveFilterCriteria = CriteriaOperator.Parse(filter);
                    ((ColumnView)gridControl1.FocusedView).ActiveFilterEnabled = true;
                    //If current view mode is layout view, apply filter to grid view.
                    //Else apply filter to layout view.
                    if (gridControl1.FocusedView.Equals(gridView1))
                    {
                        //Apply filter to layout view
                        ApplyGridFilterToLayout();
                    }
                    else
                    {
                        //Apply filter to grid view
                        ApplyLayoutFilterToGrid();
                    }

                    // The filter control is kept showing the same filter text as the active view.
                    filterManagerControl1.FilterString = ((ColumnView)gridControl1.FocusedView).ActiveFilterString;

                    // The second argument tells listeners whether the newly opened template has
                    // any fields.
                    if (DataModeChanged != null)
                        DataModeChanged(this, new DataModeChangeEventArgs(DataEntryMode.Template, CurrentTemplate.DataFieldManager.Count > 0));

                }
                else
                {
                    XtraMessageBox.Show(DataEntry.Control.Properties.Resources.strTemplateMissing,
                        DataEntry.Control.Properties.Resources.strTemplateView,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                ShowHourglass(false, DONE_HOURGLASS);


            }
        }

        /// <summary>
        /// Switch to the "Data View" view mode.
        /// </summary>
        public void SwitchToDataViewMode()
        {

            // m_dataViewCardTemplate is set only by SwitchToTemplateMode, so this does nothing
            // until a data view has been left for template mode.
            if (m_dataViewCardTemplate != null)
            {
                ShowHourglass(true,KEEP_HOURGLASS);
                // The key value is taken from the single template before the data view is swapped
                // back in, so the same record can be found again.
                m_currentKeyValue = CurrentTemplate.DataFieldManager.KeyField.GetFormattedDisplayValue(CurrentTemplate.DataFieldManager);
                CurrentTemplate = m_dataViewCardTemplate;
                CurrentDatabase = m_dataViewCardDatabase;

                // Store current filter settings so they can be reapplied.
                String filterName = CurrentTemplate.DataFieldManager.KeyField.Name;
                List<String> filterColumns = GetSearchableColumns();
                String filterValue = m_currentKeyValue;

                // Restore the PopulateControl call so that we retain all our fields
                PopulateControl(false);

                // With no saved overview filter, all filtering is cleared.
                if (String.IsNullOrEmpty(m_lastDataViewFilter))
                {
                    ((ColumnView)gridControl1.FocusedView).ActiveFilterCriteria = null;
                    ((ColumnView)gridControl1.FocusedView).ActiveFilterEnabled = false;
                }
                else
                {
                    // The saved filter is reapplied only when it differs from the active one, so
                    // an identical filter is not rebuilt and re-mirrored.
                    if (!m_lastDataViewFilter.Equals(((ColumnView)gridControl1.FocusedView).ActiveFilterString))
                    {
                        String filter = m_lastDataViewFilter;
                        ((ColumnView)gridControl1.FocusedView).ActiveFilterCriteria = CriteriaOperator.Parse(filter);
                        ((ColumnView)gridControl1.FocusedView).ActiveFilterEnabled = true;
                        //If current view mode is layout view, apply filter to grid view.
                        //Else apply filter to layout view.
                        if (gridControl1.FocusedView.Equals(gridView1))
                        {
                            //Apply filter to layout view
                            ApplyGridFilterToLayout();
                        }
                        else
                        {
                            //Apply filter to grid view
                            ApplyLayoutFilterToGrid();
                        }

                        filterManagerControl1.FilterString = ((ColumnView)gridControl1.FocusedView).ActiveFilterString;

                    }
                }

                // Reapply filter
                FindMatchingRow(0, filterColumns, filterName, filterValue, false);

                // Give this a special name so that when we switch back to template mode 
                // we'll know which card to go back to.
                CurrentTemplate.DataFieldManager["Template Name"].SetRawValue(CurrentTemplate.DataFieldManager, m_dataViewTemplateName);
                
                // The refresh makes the view show the Template Name value that was just set.
                gridControl1.FocusedView.RefreshData();

                if (DataModeChanged != null)
                    DataModeChanged(this, new DataModeChangeEventArgs(DataEntryMode.DataView, CurrentTemplate.DataFieldManager.Count > 0));

                ShowHourglass(false,DONE_HOURGLASS);

            }
        }

        /// <summary>
        /// Customize the view with right-click menu options to allow users to 
        /// customize column names, display order, etc.
        /// </summary>
        public void CustomizeView()
        {
            // If current Active view is gridView, call ShowCustomization method
            // Else call Layout view's CustomizeView method
            if (gridControl1.FocusedView.Equals(gridView1))
            {
                gridView1.ShowCustomization();
            }
            else
            {
                // The layout view's arrangement is saved right after its customization form is
                // shown. Grid view customization is not saved here.
                layoutView1.ShowCustomizationForm();
                SaveLayoutView();
            }
        }

        /// <summary>
        /// Restores the columns and the column order to what they were when card template/data view was first created.
        /// </summary>
        public void ResetLayout()
        {

            // Only the layout of the view currently shown is cleared. The other view's stored
            // layout stays as it was.
            if (CurrentTemplate != null)
            {
                if (CurrentTemplate.IsDataViewTemplate)
                {
                    AppData.DataView dv = AppData.DA.DataView.GetByName(CurrentTemplate.DataViewName);
                    if (gridControl1.MainView == layoutView1)
                    {
                        Console.WriteLine("Clearing the Layout View for dataview: {0}", CurrentTemplate.DataViewName);
                        // An empty array is what LoadLayoutView and LoadGridLayoutView treat as no
                        // saved layout.
                        dv.Layout = new byte[] { };
                        m_isLayoutLoaded = false;
                    }
                    else
                    {
                        Console.WriteLine("Clearing the Grid View for dataview: {0}", CurrentTemplate.DataViewName);
                        dv.GridLayout = new byte[] { };
                        m_isGridLayoutLoaded = false;
                    }

                    AppData.DA.DataView.Update(dv);
                    // Reopening reloads the views with the cleared layout in place.
                    OpenDataView(CurrentTemplate.DataViewName);
                }
                else
                {
                    AppData.Template temp = AppData.DA.Template.GetByName(CurrentTemplate.TemplateName);
                    if (gridControl1.MainView == layoutView1)
                    {
                        Console.WriteLine("Clearing the Layout View for template: {0}", CurrentTemplate.TemplateName);
                        temp.Layout = new byte[] { };
                        m_isLayoutLoaded = false;
                    }
                    else
                    {
                        Console.WriteLine("Clearing the Grid View for template: {0}", CurrentTemplate.TemplateName);
                        temp.GridLayout = new byte[] { };
                        m_isGridLayoutLoaded = false;
                    }

                    AppData.DA.Template.Update(temp);
                    // Same reload as for a data view, by template name.
                    OpenTemplate(CurrentTemplate.TemplateName);
                }
            }
        }

        private void gridView1_ShowCustomizationForm(object sender, EventArgs e)
        {
            // Gives the grid customization form its localized caption each time it opens.
            this.gridView1.CustomizationForm.Text = Properties.Resources.strGridCustomizationHeader;
        }

        /// <summary>
        /// Close any open dialogs such as the grid customization dialog.
        /// </summary>
        public void CloseAnyOpenDialogs()
        {
            // Only the grid view's customization form is closed here.
            gridView1.DestroyCustomization();
        }

        /// <summary>
        /// Saves LayoutView layout data into the template or data view.
        /// </summary>
        public void SaveLayoutView()
        {

            if (CurrentTemplate != null)
            {
                using (MemoryStream fs = new MemoryStream())
                {
                    DevExpress.Utils.OptionsLayoutGrid optionsLayout = new DevExpress.Utils.OptionsLayoutGrid();
                    // Storing the view's current LayoutVersion lets layoutView1_BeforeLoadLayout
                    // tell whether a saved layout was written with the same version.
                    optionsLayout.LayoutVersion = layoutView1.OptionsLayout.LayoutVersion;
                    optionsLayout.StoreAppearance = true;
                    optionsLayout.StoreAllOptions = true;
                    optionsLayout.StoreVisualOptions = true;
                    optionsLayout.StoreDataSettings = true;
                    optionsLayout.Columns.StoreAllOptions = true;
                    optionsLayout.Columns.StoreAppearance = true;
                    optionsLayout.Columns.StoreLayout = true;
                    layoutView1.SaveLayoutToStream(fs, optionsLayout);

                    if (CurrentTemplate.IsDataViewTemplate)
                    {
                        AppData.DataView dv = AppData.DA.DataView.GetByName(CurrentTemplate.DataViewName);

                        Console.WriteLine("Saving the LayoutView layout for dataview: {0}", CurrentTemplate.DataViewName);
                        dv.Layout = fs.ToArray();
                        AppData.DA.DataView.Update(dv);
                    }
                    else
                    {
                        AppData.Template temp = AppData.DA.Template.GetByName(CurrentTemplate.TemplateName);

                        Console.WriteLine("Saving the LayoutView layout for template: {0}", CurrentTemplate.TemplateName);
                        temp.Layout = fs.ToArray();
                        AppData.DA.Template.Update(temp);
                    }
                }
            }
        }

        /// <summary>
        /// Loads LayoutView layout data from the stored layout bytes.
        /// </summary>
        public void LoadLayoutView(byte[] layoutBytes)
        {
            try
            {
                
                // A null or zero-length array means no saved layout, and the view keeps its
                // present arrangement. ResetLayout relies on this by storing an empty array.
                if (layoutBytes != null && layoutBytes.Length != 0)
                {
                    using (MemoryStream fs = new MemoryStream(layoutBytes))
                    {
                        DevExpress.Utils.OptionsLayoutGrid optionsLayout = new DevExpress.Utils.OptionsLayoutGrid();

                        m_newLayoutLoading = false;
                        // The handler is attached only for the first restore and detached before
                        // the second, so it never cancels the full-options restore below.
                        layoutView1.BeforeLoadLayout += new LayoutAllowEventHandler(layoutView1_BeforeLoadLayout);
                        layoutView1.RestoreLayoutFromStream(fs, optionsLayout);
                        layoutView1.BeforeLoadLayout -= new LayoutAllowEventHandler(layoutView1_BeforeLoadLayout);

                        if (m_newLayoutLoading)
                        {
                            // These flags match the ones SaveLayoutView writes with, so every part
                            // it stored is read back.
                            optionsLayout.StoreAppearance = true;
                            optionsLayout.StoreAllOptions = true;
                            optionsLayout.StoreVisualOptions = true;
                            optionsLayout.StoreDataSettings = true;
                            optionsLayout.Columns.StoreAllOptions = true;
                            optionsLayout.Columns.StoreAppearance = true;
                            optionsLayout.Columns.StoreLayout = true;
                            // The first restore has read the stream, so it must be rewound before
                            // the second restore can read the same bytes.
                            fs.Seek(0, SeekOrigin.Begin);
                            layoutView1.RestoreLayoutFromStream(fs, optionsLayout);
                            m_isLayoutLoaded = true;
                        }
                        
                    }

                    // The header panel is always turned off after loading, whatever the saved
                    // layout held.
                    if (layoutView1.OptionsView.ShowHeaderPanel)
                    {
                        layoutView1.OptionsView.ShowHeaderPanel = false;
                    }

                    // Apply any changes to the Layout View Mode that the user may have made
                    if (LayoutView != layoutView1.OptionsView.ViewMode)
                    {
                        layoutView1.OptionsView.ViewMode = LayoutView;
                    }
                }
            }
            catch (Exception saveLayoutEx)
            {
                // Any failure while restoring clears the stored layout, so the next open of this
                // template builds a fresh one instead of failing the same way.
                Logging.Instance.LogException(this, TraceEventType.Error, saveLayoutEx);
                // Assume the layout is corrupt, and just delete it so that the next time they
                // open this Template we'll create a layout for them.
                CurrentTemplate.CardDatabase.ClearTemplateLayout();
                Logging.Instance.LogEvent(this, TraceEventType.Information, "An error occurred restoring saved layout.  Layout has been reset.");
            }
        }

        void layoutView1_BeforeLoadLayout(object sender, LayoutAllowEventArgs e)
        {
            // Matching versions cancel this first restore, and LoadLayoutView then restores again
            // with the full store options. A version mismatch lets the restore run with default
            // options and leaves m_isLayoutLoaded unchanged.
            m_newLayoutLoading = (e.PreviousVersion == layoutView1.OptionsLayout.LayoutVersion);
            e.Allow = !m_newLayoutLoading;
        }

        /// <summary>
        /// Saves GridView layout data into the template or data view.
        /// </summary>
        public void SaveGridLayoutView()
        {

            if (CurrentTemplate != null)
            {
                using (MemoryStream fs = new MemoryStream())
                {
                    DevExpress.Utils.OptionsLayoutGrid optionsLayout = new DevExpress.Utils.OptionsLayoutGrid();
                    // The grid layout is written with only StoreAllOptions, and LoadGridLayoutView
                    // reads it back with the same setting.
                    optionsLayout.StoreAllOptions = true;
                    gridView1.SaveLayoutToStream(fs, optionsLayout);

                    if (CurrentTemplate.IsDataViewTemplate)
                    {
                        AppData.DataView dv = AppData.DA.DataView.GetByName(CurrentTemplate.DataViewName);

                        Console.WriteLine("Saving the GridView layout for dataview: {0}", CurrentTemplate.DataViewName);
                        dv.GridLayout = fs.ToArray();
                        AppData.DA.DataView.Update(dv);
                    }
                    else
                    {
                        AppData.Template temp = AppData.DA.Template.GetByName(CurrentTemplate.TemplateName);

                        Console.WriteLine("Saving the GridView layout for template: {0}", CurrentTemplate.TemplateName);
                        temp.GridLayout = fs.ToArray();
                        AppData.DA.Template.Update(temp);
                    }
                }
            }
        }

        /// <summary>
        /// Loads GridView layout data from the stored layout bytes.
        /// </summary>
        public void LoadGridLayoutView(byte[] layoutBytes)
        {
            try
            {
                if (layoutBytes != null && layoutBytes.Length != 0)
                {
                    using (MemoryStream fs = new MemoryStream(layoutBytes))
                    {
                        DevExpress.Utils.OptionsLayoutGrid optionsLayout = new DevExpress.Utils.OptionsLayoutGrid();
                        optionsLayout.StoreAllOptions = true;
                        gridView1.RestoreLayoutFromStream(fs, optionsLayout);
                        // Listeners are told the restored ColumnAutoWidth value so they can match
                        // the fit-columns state the layout brought back.
                        if (FitColumnsToViewChanged != null)
                        {
                            FitColumnsToViewChanged(this, new BooleanModeChangeEventArgs(gridView1.OptionsView.ColumnAutoWidth));
                        }

                        m_isGridLayoutLoaded = true;
                    }
                }
            }
            catch (Exception saveLayoutEx)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, saveLayoutEx);
                // Assume the layout is corrupt, and just delete it so that the next time they
                // open this Template we'll create a layout for them.
                CurrentTemplate.CardDatabase.ClearTemplateGridLayout();
                Logging.Instance.LogEvent(this, TraceEventType.Information, "An error occurred restoring saved grid layout.  Layout has been reset.");
            }
        }

        /// <summary>
        /// Handle any events for the 'add new record' or 'delete record(s)' navigator buttons.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.NavigatorButtonClickEventArgs"/> instance containing the event data.</param>
        private void gridControl1_EmbeddedNavigator_ButtonClick(object sender, NavigatorButtonClickEventArgs e)
        {
            if (CurrentDatabase != null)
            {
                // Pan mode is switched off while the button's action runs and switched back on at
                // the end.
                bool isPanModeActive = false;
                if (PanModeActive)
                {
                    isPanModeActive = true;
                    PanModeActive = false;
                }

                // Save any changes the user made to the value in the current cell.
                UpdateCurrentCell();

                // Recorded so BeforeLeaveRow can move the database cursor the same way.
                // BeforeLeaveRow resets it to Custom when it finishes.
                navigatorButtonClicked = e.Button.ButtonType;
                if (e.Button.ButtonType == NavigatorButtonType.Append)
                {
                    AddRecord();
                    e.Handled = true;
                }
                else if (e.Button.ButtonType == NavigatorButtonType.Remove)
                {
                    DeleteRecords();
                    e.Handled = true;

                }
                else if (e.Button.ButtonType == NavigatorButtonType.Next)
                {
                    // The Next, Prev, First and Last moves always go through layoutView1,
                    // whichever view is the main view.
                    layoutView1.MoveNext();
                    e.Handled = true;
                }
                else if (e.Button.ButtonType == NavigatorButtonType.Prev)
                {
                    layoutView1.MovePrev();
                    e.Handled = true;
                }
                else if (e.Button.ButtonType == NavigatorButtonType.First)
                {
                    layoutView1.MoveFirst();
                    e.Handled = true;
                }
                else if (e.Button.ButtonType == NavigatorButtonType.Last)
                {
                    layoutView1.MoveLast();
                    e.Handled = true;
                }

                if (isPanModeActive)
                {
                    PanModeActive = true;
                }
            }
        }

        /// <summary>
        /// When IN_ADD is set, this returns before the try block, so navigatorButtonClicked is not
        /// reset on that path.
        /// </summary>
        void BeforeLeaveRow(object sender, RowAllowEventArgs e)
        {
            //Override the default record save behavior if the setting says
            //to automatically save record when saving a card data

            if (IN_ADD)
                return;

            // Negative row handles are not data rows and are never autosaved. Autosave is also
            // skipped while IN_SAVE is set.
            if (Config.GetBoolValue("AutoCommitSaveOnRecordChange") && !IN_SAVE && e.RowHandle >= 0)
            {
                ColumnView currentView = null;

                if (sender is GridView)
                    currentView = ((GridView)sender).FocusedColumn.View;
                else if (sender is LayoutView)
                    currentView = ((LayoutView)sender).Columns[0].View;
                else
                    return;

                //If character limit error or unique character error occur while saving the card data,
                //Dont navigate to next record
                e.Allow = AutoSaveRecord(e.RowHandle, currentView);
                // A failed save keeps focus on the row and turns off grid filtering until a later
                // save succeeds.
                if (e.Allow)
                {
                    IncorrectValueInsideRowCell = false;
                    gridView1.OptionsCustomization.AllowFilter = true;
                    gridView1.RefreshData();
                }
                else
                {
                    IncorrectValueInsideRowCell = true;
                    gridView1.OptionsCustomization.AllowFilter = false;
                }
            }

            try
            {
                // Move to a new record.
                if (CurrentDatabase != null)
                {
                    // Each navigator move is mirrored in the database cursor under
                    // m_cardDatabaseLock. These returns skip UpdateCurrentCell below but still run
                    // the finally block.
                    if (this.navigatorButtonClicked == NavigatorButtonType.First)
                    {
                        lock (m_cardDatabaseLock)
                        {
                            CurrentDatabase.GetFirstRecord();
                        }
                        return;
                    }
                    else if (this.navigatorButtonClicked == NavigatorButtonType.Last)
                    {
                        lock (m_cardDatabaseLock)
                        {
                            CurrentDatabase.GetLastRecord();
                        }
                        return;
                    }
                    else if (this.navigatorButtonClicked == NavigatorButtonType.Next)
                    {
                        lock (m_cardDatabaseLock)
                        {
                            CurrentDatabase.GetNextRecord();
                        }
                        return;
                    }
                    else if (this.navigatorButtonClicked == NavigatorButtonType.Prev)
                    {
                        lock (m_cardDatabaseLock)
                        {
                            CurrentDatabase.GetPreviousRecord();
                        }
                        return;
                    }

                    // Save any changes the user made to the value in the current cell.
                    UpdateCurrentCell();
                }
            }
            finally
            {
                // The reset means a later row change that no navigator button caused does not
                // repeat the last move.
                navigatorButtonClicked = NavigatorButtonType.Custom;
            }
        }

        /// <summary>
        /// Called when the current row has changed.
        /// This event is used to update the display of the card in the dataView (to show the newly
        /// focused card data in the focused record).
        /// </summary>
        /// <param name="sender">The control sender.</param>
        /// <param name="e">The <see cref="DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs"/> instance containing the event data.</param>
        void FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (gridControl1.FocusedView != null)
            {
                // Only a real move onto a data row is handled. Negative handles are skipped.
                if (e.PrevFocusedRowHandle != e.FocusedRowHandle && e.FocusedRowHandle >= 0)
                {
                    lock (m_cardDatabaseLock)
                    {
                        // GetDataSourceRowIndex maps the view's row handle to the record's index
                        // in the data source, since sorting and filtering make the two differ.
                        CurrentDatabase.GetRecordAt(((ColumnView)gridControl1.FocusedView).GetDataSourceRowIndex(e.FocusedRowHandle));
                        m_currentKeyValueInViewer = m_cardTemplate.DataFieldManager.KeyField.GetDisplayValue(m_cardTemplate.DataFieldManager);
                    }
                    UpdatePreview();

                    if (entryControlEvents != null)
                        entryControlEvents(this, new EntryControlEventArgs(e.FocusedRowHandle >= 0, DataEntryEventCategories.actionFocusRow));

                    // The voided flag is worked out again for each newly focused row.
                    m_focusedRowVoided = IsRecordVoided(e.FocusedRowHandle);
                    ColumnView layout = gridControl1.FocusedView as ColumnView;
                    FocusedColumnChanged(layout.FocusedColumn);
                }
            }

        }

        /// <summary>
        /// Sets the data modified property to true when the database value is changed.
        /// </summary>
        /// <param name="sender">The control sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void repositoryItem_EditValueChanged(object sender, EventArgs e)
        {
            SetDataModified(true);
        }
        #region Copy/Paste Methods

        /// <summary>
        /// Copies the data in the current cell to the clipboard.
        /// </summary>
        public void CopyToClipboard()
        {
            try
            {
                String displayText = ((ColumnView)gridControl1.FocusedView).GetFocusedDisplayText();

                // Clipboard.SetText also throws on an empty string. The empty catch absorbs that,
                // as it does every clipboard or editor failure here.
                if (displayText != null)
                {
                    System.Windows.Forms.Clipboard.SetText(displayText);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cuts the data in the current cell to the clipboard.
        /// </summary>
        public void CutToClipboard()
        {
            try
            {

                // Copying happens first so the text is on the clipboard before the cell is
                // cleared. The clearing goes through the opened editor, like a typed edit.
                CopyToClipboard();
                ((ColumnView)gridControl1.FocusedView).ShowEditor();
                ((ColumnView)gridControl1.FocusedView).ActiveEditor.Text = String.Empty;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pastes the data from the clipboard into the current cell.
        /// </summary>
        public void PasteFromClipboard()
        {
            try
            {
                // Picture and image editors are skipped, and only text on the clipboard is pasted.
                if (!(((ColumnView)gridControl1.FocusedView).ActiveEditor is PictureEdit) && !(((ColumnView)gridControl1.FocusedView).ActiveEditor is ImageEdit)
                    && System.Windows.Forms.Clipboard.ContainsText())
                {
                    ITemplateField currentField = CurrentTemplate.DataFieldManager[((ColumnView)gridControl1.FocusedView).FocusedColumn.FieldName];
                    string pasteString = System.Windows.Forms.Clipboard.GetText();
                    // Pasted text is cut to the field's MaxChars. With MaxChars 10, a 25-character
                    // clipboard pastes only its first 10 characters.
                    int chartocopy = pasteString.Length > (currentField).MaxChars ? (currentField).MaxChars : pasteString.Length;
                    ((ColumnView)gridControl1.FocusedView).ShowEditor();
                    ((ColumnView)gridControl1.FocusedView).ActiveEditor.Text = pasteString.Substring(0, chartocopy);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cuts the records from the current database to the clipboard.
        /// </summary>
        private void CutRecordsToClipboard()
        {
            // Copying happens before deletion so the records are on the clipboard before they are
            // removed.
            CopyRecordsToClipboard();
            DeleteRecords();
        }

        /// <summary>
        /// Copies the records from the current database to the clipboard.
        /// </summary>
        private void CopyRecordsToClipboard()
        {

            ClipboardString = GetRowAsString();
        }

        /// <summary>
        /// Pastes the records from the clipboard into the current database.
        /// </summary>
        private void PasteRecordsFromClipboard()
        {
            // Records are separated by '\n'. An empty clipboard yields one empty line, which is
            // still passed to PasteClipboardData.
            string[] strings = ClipboardString.Split('\n');

            if (strings.Length < 1)
            {
                return;
            }


            foreach (string line in strings)
            {
                PasteClipboardData(line);
            }

            // The data is marked modified once, after every line has been pasted.
            SetDataModified(true);

        }

        /// <summary>
        /// Gets or sets the clipboard string.
        /// </summary>
        /// <value>
        /// The clipboard string.
        /// </value>
        private string ClipboardString
        {
            get
            {
                System.Windows.Forms.IDataObject oDataObj = System.Windows.Forms.Clipboard.GetDataObject();
                if (oDataObj == null)
                {
                    // The getter returns an empty string when the clipboard has no data object or
                    // holds no text.
                    return String.Empty;
                }
                if (oDataObj.GetDataPresent(System.Windows.Forms.DataFormats.Text))
                {
                    return (string)oDataObj.GetData(System.Windows.Forms.DataFormats.Text);
                }
                return String.Empty;
            }
            set
            {
                // SetDataObject without the copy flag does not keep the data on the clipboard
                // after the application exits.
                System.Windows.Forms.Clipboard.SetDataObject(value);
            }
        }

        #endregion
        #endregion
    }
}
