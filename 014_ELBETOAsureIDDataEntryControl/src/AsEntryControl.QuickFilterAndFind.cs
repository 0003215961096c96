/*
 * Captures images into the focused grid cell and writes them to the database, builds quick filters
 * as DevExpress criteria, and runs the find and replace dialog over the records grid. Two views,
 * gridView1 and layoutView1, show the same records. Every filter change on the focused view is
 * rewritten, copied to the other view, shown in the filter manager and followed by a record
 * refresh. m_refreshRecordsDisabled stops that copying from feeding back into itself.
 * quickFilterCustomizationClicked decides whether GetFilterColumnsAndTypes reads the saved custom
 * column list, and the m_findDlg* fields carry the last search settings between dialog openings,
 * FindNext and the replace loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.DataEntry.Control.Properties;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;
using ELBETO.ImageCapture;
using QueryContext = ELBETO.AsureID.Data.QueryContext;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils.Drawing;
using ELBETO.UniversalProgrammer;
using DevExpress.Utils.Menu;
using System.Security.Cryptography;
using DevExpress.XtraPrinting;

namespace ELBETO.AsureID.DataEntry.Control
{
    public partial class AsEntryControl : UserControl
        , IEntryControlRecordAdder
        , IEntryControlRecordDeleter
        , IEntryControlRecordVoider
    {
        /// <summary>
        /// Captures from the device then edits the image before setting it to the grid
        /// </summary>
        private bool CaptureImage(IImageCaptureLib captureLib, bool editImage, GridColumn column)
        {
            // Without a library there is nothing to capture from, so the user is told and no grid
            // value changes.
            if (captureLib == null)
            {
                XtraMessageBox.Show(Resources.strErrorLoadingLibrary, Resources.strError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }

            // Synchronous capture finishes inside captureLib.CaptureImage below, while
            // asynchronous capture delivers its image later through ImageEvent; both paths
            // subscribe this handler first.
            m_photoCaptureLib.ImageEvent += m_photoCaptureLib_ImageEvent;

            // For asynchronous devices the call only starts the capture, so the result is whether
            // it started, even if the user later cancels it.
            if (captureLib.IsAsycnronous)
            {
                bool bRet = captureLib.CaptureImage();
                if (bRet)
                {
                    // The control stays disabled while the modal cancel form is open, so the grid
                    // cannot change focus while an image is on its way.
                    this.Enabled = false;
                    using (var form = new ImageCaptureCancelForm())
                    {
                        // ImageEvent closes the cancel form when the image arrives.
                        // DialogResult.OK from the form means the user cancelled, so the capture
                        // is aborted. The handler is removed afterwards so a later event cannot
                        // reach a disposed form.
                        captureLib.ImageEvent += form.CloseForm;
                        if (form.ShowDialog(this) == DialogResult.OK)
                        {
                            captureLib.CancelCapture();
                        }
                        captureLib.ImageEvent -= form.CloseForm;
                    }
                    this.Enabled = true;
                }
                return bRet;
            }
            else
            {
                if (captureLib.CaptureImage())
                {
                    Image editedImage;

                    if (editImage)
                    {
                        // The raw image is resized before the editor opens, and the editor gets
                        // the storage format of the column passed in.
                        var resizedImage = Template.ImageConverter.ResizeImageFromImage(captureLib.TheImage);

                        editedImage = this.EditImage(captureLib, resizedImage, GetImageFormatForColumn(column), true);
                    }
                    else
                    {
                        editedImage = captureLib.TheImage;
                    }

                    // A null result from the editor ends the capture without touching the grid or
                    // the database.
                    if (editedImage == null)
                    {
                        return false;
                    }

                    // UpdateImage writes to the focused column, not to column, so the caller must
                    // have focused the target cell first. Saving, enabling the image buttons and
                    // refreshing the preview follow only after the value is stored.
                    UpdateImage(editedImage);

                    SaveRecords();
                    SetImageButtonsEnabled(true);
                    UpdatePreview();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Stores an image in the focused cell as a byte array in the focused column's format. When
        /// conversion returns null, nothing is stored and the data is not marked modified.
        /// </summary>
        public void UpdateImage(Image photoImage)
        {
            //Convert the image
            var imageData = Template.ImageConverter.ConvertImageToByteArray(photoImage, GetImageFormatForColumn(((ColumnView)gridControl1.FocusedView).FocusedColumn));
            if (imageData != null)
            {
                // Save the converted image to the current field
                var columnView = ((ColumnView)gridControl1.FocusedView);
                columnView.SetFocusedValue(imageData);

                // Only the focused field is written back. The companion column named field plus
                // IMAGE_DATE_FIELD_SUFFIX must exist in the view, or the lookup below returns
                // nothing to refresh.
                CurrentDatabase.UpdateRecords(true, false, columnView.FocusedColumn.FieldName);

                // refresh the Image date column for the current record.
                var dateColumn = columnView.Columns[columnView.FocusedColumn.FieldName + CardDatabase.IMAGE_DATE_FIELD_SUFFIX];
                dateColumn.View.RefreshData();

                SetDataModified(true);
            }
        }

        /// <summary>
        /// Sets a new image to the image column of the currently selected row
        /// </summary>
        public void UpdateImage(string fileName)
        {
            // Loads the file into an Image and hands it to the overload above, which does the
            // conversion and saving.
            Image photoImage = Template.ImageConverter.CreateImageFromFile(fileName);

            UpdateImage(photoImage);
        }

        /// <summary>
        /// Scales a size down, keeping its proportions, to fit 400 wide by 300 high, with integer
        /// division truncating. Example: 800x600 becomes 400x300. 500x1000 first becomes 400x800,
        /// then 150x300 once the height limit applies. A size already inside both limits is
        /// returned unchanged.
        /// </summary>
        private Size GetLimitedImageSize(Size originalSize)
        {
            Size size = originalSize;

            //If test if each element is not larger than what it should be
            if (size.Width > 400)
            {
                size.Width = 400;
                // Division by originalSize.Width is reached only when that width is above 400, so
                // it is never zero here; the same holds for the height below.
                size.Height = (size.Width * originalSize.Height) / originalSize.Width;
            }

            if (size.Height > 300)
            {
                size.Height = 300;
                size.Width = (size.Height * originalSize.Width) / originalSize.Height;
            }

            return size;
        }

        /// <summary>
        /// Finds the template object bound to the focused column, searching the front side of the
        /// first card and then its back side. Any exception, a missing object or an object that is
        /// not an image gives an empty Size of 0x0.
        /// </summary>
        public Size GetTemplateImageSize()
        {
            var size = new Size();
            try
            {
                //Find the setting of the template for this image column
                var fieldName = ((ColumnView)gridControl1.FocusedView).FocusedColumn.FieldName;
                ITemplateObject importantFields;

                importantFields = CurrentTemplate.Cards[0].FrontSide.FindDataObjectByFieldName(fieldName);
                if (importantFields == null)
                {
                    importantFields = CurrentTemplate.Cards[0].BackSide.FindDataObjectByFieldName(fieldName);
                }
                if (importantFields is TemplateObjectImage)
                {
                    var image = importantFields as TemplateObjectImage;
                    var originalSize = image.BoundingRect;
                    // rotation correction 
                    if (image.Rotation != ImageRotation.rotate_None)
                    {
                        // For a rotated image, the bounding rectangle is turned back by the
                        // rotation angle and the size of that rectangle is returned instead of the
                        // object's size.
                        var rotated = Template.UnitConverter.RotateRectangleAroundCenterpoint(-TemplateObjectImage.ImageRotationToDegrees(image.Rotation), originalSize);
                        return rotated.Size;
                    }
                    return image.Size;
                }
            }
            catch (Exception)
            {
            }
            return size;
        }

        /// <summary>
        /// Shows the quick filter form and turns its entries into the focused view's filter, then
        /// copies that filter to the other view. Returns true only when the user confirms the form;
        /// with no filterable columns it shows a warning and returns false.
        /// </summary>
        public bool QuickFilterRecords()
        {
            // Set before GetFilterColumnsAndTypes so that a saved custom column list for this
            // template is used when one exists.
            quickFilterCustomizationClicked = true;

            //get all the filterable columns and types
            var columns = GetFilterColumnsAndTypes();

            if (columns.Count > 0)
            {
                using (var filterForm = new QuickFilterForm(columns))
                {
                    //If OK was pressed then go add it to the filter manager
                    if (filterForm.ShowDialog(this) == DialogResult.OK)
                    {
                        //Get all the user inputed columns
                        var results = filterForm.FilterColumnValues;
                        var filters = new List<CriteriaOperator>();

                        foreach (var key in results.Keys)
                        {
                            // Fields left empty in the form add no condition, so clearing every
                            // field removes the whole filter below.
                            if (!results[key].Equals(string.Empty))
                            {
                                var columnType = columns[key];

                                //Create the filter for the column
                                switch (columnType)
                                {
                                    case DataFieldType.Integer:
                                    case DataFieldType.AutoIncrement:

                                        // Int64.Parse throws when the entry is not a whole number,
                                        // so the form must supply digits for numeric columns.
                                        var tempVal = Int64.Parse(results[key]);

                                        var criteria = new BinaryOperator(new OperandProperty(key), new OperandValue(tempVal), BinaryOperatorType.Equal);

                                        // Example: Print Count entered as 0 gives ([Print Count] =
                                        // 0 Or [Print Count] Is Null), so records that were never
                                        // printed are found too.
                                        if (tempVal == 0 && key == "Print Count")
                                        {
                                            //This is a special case only for the print count
                                            //the value for print count can be
                                            //blank (so no printer date) or 0.  blank and 0 mean 
                                            //the same when reading from database drivers.  The only way
                                            //to filter for 0 and not include blank is by using the
                                            //below concept

                                            CriteriaOperator str = new NullOperator(new OperandProperty(key));

                                            //Now add the 2 together which is really an OR operator
                                            filters.Add(new GroupOperator(GroupOperatorType.Or, new[] { criteria, str }));
                                        }
                                        else
                                        {
                                            filters.Add(criteria);
                                        }
                                        break;

                                    case DataFieldType.Date:

                                        //Gets the date from the date picker control and then adds a 
                                        //Day to the found date then compares it to be greater then
                                        //or less then
                                        CriteriaOperator crit = new BinaryOperator(new OperandProperty(key), new OperandValue(DateTime.Parse(results[key])), BinaryOperatorType.GreaterOrEqual);
                                        filters.Add(crit);

                                        var time = DateTime.Parse(results[key]);
                                        time = time.AddDays(1);

                                        crit = new BinaryOperator(new OperandProperty(key), new OperandValue(time), BinaryOperatorType.Less);
                                        filters.Add(crit);

                                        break;

                                    case DataFieldType.Text:
                                        // The entry is wrapped with % according to the
                                        // WildCardPosition setting; for example, Smith with the
                                        // Front setting becomes %Smith for a Like comparison.
                                        CriteriaOperator text = new BinaryOperator(new OperandProperty(key),
                                            new OperandValue(string.Format(GetWildCardPosition(), results[key])), BinaryOperatorType.Like);
                                        filters.Add(text);
                                        break;
                                }
                            }
                        }

                        // No conditions clears the filter, one is used as it is, and more than one
                        // are joined with And, so every entered field must match.
                        if (filters.Count == 0)
                        {
                            ((ColumnView)gridControl1.FocusedView).ActiveFilterCriteria = null;
                        }

                        //And all of the filters together to a single filter
                        if (filters.Count == 1)
                        {
                            ((ColumnView)gridControl1.FocusedView).ActiveFilterCriteria = filters[0];
                        }
                        else if (filters.Count > 1)
                        {
                            ((ColumnView)gridControl1.FocusedView).ActiveFilterCriteria = DevExpress.Data.Filtering.CriteriaOperator.And(filters.ToArray());
                        }

                        // The filter manager shows the resulting filter string, and the view that
                        // is not focused receives the same filter. ApplyGridFilterToLayout and
                        // ApplyLayoutFilterToGrid both read from the focused view.
                        filterManagerControl1.FilterString = ((ColumnView)gridControl1.FocusedView).ActiveFilterString;

                        if (((ColumnView)gridControl1.FocusedView).Equals(gridView1))
                        {
                            this.ApplyGridFilterToLayout();
                        }
                        else
                        {
                            this.ApplyLayoutFilterToGrid();
                        }
                        return true;
                    }
                }
            }
            else
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Resources.strQuickFilterError,
                    Resources.strQuickFilter,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }

            return false;
        }

        /// <summary>
        /// Opens the form that picks which columns the quick filter offers and saves that choice
        /// for the current template. It only opens when there are filterable columns and at least
        /// one record.
        /// </summary>
        public void CustomizeQuickFilter()
        {
            // Cleared so the customization form is offered every default filterable column rather
            // than the saved subset.
            quickFilterCustomizationClicked = false;
            var columns = GetFilterColumnsAndTypes();

            long recordCount;
            // The record count is read under m_cardDatabaseLock, the lock taken around
            // CurrentDatabase access.
            lock (m_cardDatabaseLock)
            {
                recordCount = CurrentDatabase.RecordCount;
            }

            if (columns.Count > 0 && recordCount > 0)
            {
                using (var customizeForm = new QuickFilterCustomizationForm(columns))
                {
                    if (customizeForm.ShowDialog(this) == DialogResult.OK)
                    {
                        // The saved filter is keyed by the template name with special characters
                        // replaced, the same name GetFilterColumnsAndTypes uses to read it back.
                        var name = GetTemplateNameWithOutSpecialCharacters();
                        var customFilters = new CustomFilter(customizeForm.ColumnAndTypes, name);
                        customizeForm.SaveCustomFilter(customFilters, filterManagerControl1.FileNameToSaveTo);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a string.Format pattern for Like values from the WildCardPosition setting. Front
        /// gives %{0} and End gives {0}%; Both Side and any other or missing value give %{0}%.
        /// </summary>
        private string GetWildCardPosition()
        {
            var wildCardSettings = DA.Config.GetStringValue("WildCardPosition");
            switch (wildCardSettings)
            {
                case "Front":
                    return "%{0}";
                case "End":
                    return "{0}%";
                default:
                case "Both Side":
                    return "%{0}%";
            }
        }

        /// <summary>
        /// Copies the template name, replacing each character in the list below with an underscore.
        /// Example: My Card:1 becomes My_Card_1. The output has the same length as the name.
        /// </summary>
        private string GetTemplateNameWithOutSpecialCharacters()
        {
            //List of characters not to allow
            var specialChars = " :~/\\;*?$&%@^=()|'`}[{]<.>+!#\"".ToCharArray();

            //clean out all the special chars from the file name
            var fileName = CurrentTemplate.TemplateName.ToCharArray();
            char cleanChar;
            var cleanChars = new char[fileName.Length];
            for (var i = 0; i < CurrentTemplate.TemplateName.ToCharArray().Length; i++)
            {
                cleanChar = default(char);
                // Each character starts as its original value and becomes '_' as soon as it
                // matches a listed character; the inner loop always runs because the list is not
                // empty.
                for (var j = 0; j < specialChars.Length; j++)
                {
                    if (CurrentTemplate.TemplateName[i].CompareTo(specialChars[j]) == 0)
                    {
                        cleanChar = '_';
                        break;
                    }

                    cleanChar = CurrentTemplate.TemplateName[i];
                }
                cleanChars[i] = cleanChar;
            }

            return new string(cleanChars);
        }

        /// <summary>
        /// Returns null when the focused view's filter is switched off. Otherwise the active
        /// criteria are converted against the template's data fields for the caller's query.
        /// </summary>
        public QueryContext GetQueryContext()
        {
            //pass in the query context to the quickbuilder
            QueryContext queryContext = null;

            if (((ColumnView)gridControl1.FocusedView).ActiveFilterEnabled)
            {
                queryContext = FilterCriteriaConverter.FilterCriteriaToQueryContext(((ColumnView)gridControl1.FocusedView).ActiveFilterCriteria, this.CurrentTemplate.DataFieldManager);
            }
            return queryContext;
        }

        /// <summary>
        /// Builds the field names and types the quick filter works with: a saved custom list for
        /// this template when quickFilterCustomizationClicked is set and one is stored, otherwise
        /// every searchable field.
        /// </summary>
        private Dictionary<string, DataFieldType> GetFilterColumnsAndTypes()
        {
            var columns = new Dictionary<string, DataFieldType>();

            var isCustomFilterAvailable = false;
            //These are the columns that are searchable (not embedded pictures or externally sourced pictures
            if (!string.IsNullOrEmpty(CurrentTemplate.TemplateName) && quickFilterCustomizationClicked)
            {
                var name = CurrentTemplate.TemplateName;

                name = GetTemplateNameWithOutSpecialCharacters();

                // The stored value is a '|' separated list of entries in the form Field=something,
                // and only the part before '=' is used. A field named twice makes Dictionary.Add
                // throw.
                var filtersList = DA.Config.Get("CustomFilter" + name).ConfigValue;

                if (!string.IsNullOrEmpty(filtersList))
                {
                    var allFilters = filtersList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var filter in allFilters)
                    {
                        var strs1 = filter.Split('=');
                        if (strs1.Length == 2)
                        {
                            var type = CurrentTemplate.DataFieldManager[strs1[0]].FieldType;

                            // The flag follows the last entry read: when the final entry lacks
                            // exactly one '=', the columns collected so far are dropped and the
                            // full default list is built instead.
                            isCustomFilterAvailable = true;

                            columns.Add(strs1[0], CurrentTemplate.DataFieldManager[strs1[0]].FieldType);
                        }
                        else
                        {
                            isCustomFilterAvailable = false;
                        }
                    }
                }
            }

            // The default list skips internal fields and fields cloned from another table, and
            // keeps only Text, Integer, AutoIncrement and Date fields, matching the cases
            // QuickFilterRecords can turn into criteria.
            if (!isCustomFilterAvailable)
            {
                columns = new Dictionary<string, DataFieldType>();
                foreach (var field in CurrentTemplate.DataFieldManager)
                {
                    if (CurrentTemplate != null && field != null && !field.IsInternal)
                    {
                        if (field.IsClonedField(CurrentTemplate.TableName))
                        {
                            continue;
                        }

                        switch (field.FieldType)
                        {
                            case DataFieldType.Text:
                            case DataFieldType.Integer:
                            case DataFieldType.AutoIncrement:
                            case DataFieldType.Date: //This does work it is just doesnt seem obvious
                                columns.Add(field.Name, field.FieldType);
                                break;
                        }
                    }
                }
            }

            return columns;
        }

        public void ShowNativeDataSourceStatus()
        {
            // Starts the named executable as a separate process by its bare file name and does not
            // wait for it.
            Process.Start("CompactNativeAccessDatabase.exe");
        }

        /// <summary>
        /// The dock panel is shown and the filter tab is made visible before it is selected.
        /// </summary>
        public void ShowFilterManager()
        {
            dockPanel1.Show();
            filterTabPage.PageVisible = true;
            xtraTabControl1.SelectedTabPage = filterTabPage;
            dockPanel1.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
        }

        public void HideFilterManager()
        {
            filterTabPage.PageVisible = false;
        }

        //Clears everything from filtering and filter manager and refreshes the records for the next quick search
        public void ClearFilterControl()
        {
            // Both views are unhooked from ColumnFilterChanged while the filters are cleared, so
            // the clearing does not run the rewrite, sync and refresh once per change. They are
            // hooked up again at the end.
            layoutView1.ColumnFilterChanged -= ColumnFilterChanged;
            gridView1.ColumnFilterChanged -= ColumnFilterChanged;

            ((ColumnView)gridControl1.FocusedView).ClearColumnsFilter();
            filterManagerControl1.ClearFilter();

            if (CurrentTemplate.IsDataViewTemplate)
            {
                // Data view templates also keep the last filter in m_lastDataViewFilter, which is
                // cleared with the rest.
                m_lastDataViewFilter = String.Empty;
            }
            gridView1.ActiveFilterString = null;
            layoutView1.ActiveFilterString = null;

            // Both view layouts are saved with the filter cleared, and the records are reloaded
            // once before the event handlers return.
            SaveLayoutView();
            SaveGridLayoutView();
            this.RefreshRecords(false);
            UpdatePreview();

            layoutView1.ColumnFilterChanged += ColumnFilterChanged;
            gridView1.ColumnFilterChanged += ColumnFilterChanged;
        }

        //Used When Show Filter Is pressed Shows the filter you currently are using if any
        public void RunFilterControl()
        {
            ((ColumnView)gridControl1.FocusedView).ShowFilterEditor(((ColumnView)gridControl1.FocusedView).FocusedColumn);

            foreach (GridColumn column in ((ColumnView)gridControl1.FocusedView).Columns)
            {
                if (column.FilterInfo.FilterString != string.Empty && column.ColumnType == typeof(Byte[]))
                {
                    // Example: [Photo] Is Not Null becomes [Photo (Exists)] = 'Yes' and the Photo
                    // column's own filter is cleared, so the second test below sees an empty
                    // string. An (Exists) column must exist for each filtered image column.
                    if (column.FilterInfo.FilterString.Contains("Is Not Null"))
                    {
                        ((ColumnView)gridControl1.FocusedView).Columns[column.FieldName + " (Exists)"].FilterInfo = new ColumnFilterInfo(string.Format("[{0} (Exists)] = 'Yes'", column.FieldName));
                        column.FilterInfo = new ColumnFilterInfo();
                    }
                    if (column.FilterInfo.FilterString.Contains("Is Null"))
                    {
                        ((ColumnView)gridControl1.FocusedView).Columns[column.FieldName + " (Exists)"].FilterInfo = new ColumnFilterInfo(string.Format("[{0} (Exists)] = 'No'", column.FieldName));
                        column.FilterInfo = new ColumnFilterInfo();
                    }
                }
            }

            // Both layouts are saved so that the moved filters are kept in each view.
            SaveLayoutView();
            SaveGridLayoutView();
        }

        /// <summary>
        /// Runs after any column filter change in either view. It first rewrites the null tests in
        /// each column's filter, then copies the focused view's filter to the other view, shows it
        /// in the filter manager and refreshes the records.
        /// </summary>
        private void ColumnFilterChanged(object sender, EventArgs e)
        {
            foreach (GridColumn col in ((ColumnView)gridControl1.FocusedView).Columns)
            {
                //Integer in Nullable Form "Is Null"
                var nullReplace = string.Format("[{0}] Is Null", col.FieldName);
                // On a column that is not long, a null test is widened to also match empty
                // strings, e.g. "[Name] Is Null" becomes "([Name] Is Null Or [Name] == '')". Print
                // Count is left alone because QuickFilterRecords builds its own null handling for
                // it.
                if (col.FilterInfo.FilterString.Contains(nullReplace) && col.FieldName != "Print Count")
                {
                    // The checks for an existing == '' or = '' test keep the rewrite from wrapping
                    // a filter twice when it comes back already widened. Long columns keep the
                    // plain null test.
                    var replaceText = col.FilterInfo.FilterString;

                    //String in Nullable Form
                    if (col.ColumnType != typeof(long)
                        && !replaceText.Contains(string.Format("[{0}] == ''", col.FieldName))
                        && !replaceText.Contains(string.Format("[{0}] = ''", col.FieldName)))
                    {
                        replaceText = replaceText.Replace(nullReplace, string.Format("({0} Or [{1}] == '')", nullReplace, col.FieldName));
                    }

                    col.FilterInfo = new ColumnFilterInfo(replaceText);
                }

                //String in Non-Nullable Form Is Not Null
                var nonNullReplace = string.Format("[{0}] Is Not Null", col.FieldName);
                // Example: [Name] Is Not Null becomes ([Name] Is Not Null And [Name] != '') on
                // columns that are not long, so empty strings count as missing. The != '' check
                // stops the wrapping from repeating.
                if (col.FilterInfo.FilterString.Contains(nonNullReplace))
                {
                    var replaceText = col.FilterInfo.FilterString;

                    //String in Non-Nullable Form
                    if (col.ColumnType != typeof(long) && !replaceText.Contains(string.Format("[{0}] != ''", col.FieldName)))
                    {
                        replaceText = replaceText.Replace(nonNullReplace, string.Format("({0} And [{1}] != '')", nonNullReplace, col.FieldName));
                    }

                    col.FilterInfo = new ColumnFilterInfo(replaceText);
                }

                //String Contains this else "Contains" get overwritten by shorter string
                var containsReplace = string.Format("[{0}] = ?", col.FieldName);
                // A comparison with an unset value, such as [Name] = ?, replaces the column's
                // whole filter with an Is Null test, widened with == '' on columns that are not
                // long.
                if (col.FilterInfo.FilterString.Contains(containsReplace))
                {
                    var replaceText = string.Format("[{0}] Is Null", col.FieldName);

                    //String in Non-Nullable Form
                    if (col.ColumnType != typeof(long))
                    {
                        replaceText = string.Format("[{0}] Is Null Or [{0}] == ''", col.FieldName);
                    }
                    col.FilterInfo = new ColumnFilterInfo(replaceText);
                }
            }

            if (!m_refreshRecordsDisabled)
            {
                // The copy runs only when the two views differ in filter string or enabled state.
                // m_refreshRecordsDisabled is set during the copy, so the other view's own
                // ColumnFilterChanged call neither copies back nor refreshes.
                if ((gridView1.ActiveFilterString != layoutView1.ActiveFilterString) || (gridView1.ActiveFilterEnabled != layoutView1.ActiveFilterEnabled))
                {
                    m_refreshRecordsDisabled = true;

                    if (((ColumnView)gridControl1.FocusedView).Equals(gridView1))
                    {
                        this.ApplyGridFilterToLayout();
                    }
                    else
                    {
                        this.ApplyLayoutFilterToGrid();
                    }

                    m_refreshRecordsDisabled = false;
                }
            }
            filterManagerControl1.FilterString = ((ColumnView)gridControl1.FocusedView).ActiveFilterString;

            // In a call made during the copy the flag is still set, so only the outer call
            // refreshes the records and preview, and it does so once.
            if (!m_refreshRecordsDisabled)
            {
                RefreshRecords();
                UpdatePreview();
            }

        }

        /// <summary>
        /// Copies the focused view's filter criteria, string and enabled state to layoutView1 and
        /// saves its layout. The string and enabled state are assigned only when they differ, which
        /// avoids needless reassignment.
        /// </summary>
        private void ApplyGridFilterToLayout()
        {
            layoutView1.ActiveFilterCriteria = ((ColumnView)gridControl1.FocusedView).ActiveFilterCriteria;
            if (!layoutView1.ActiveFilterString.Equals(((ColumnView)gridControl1.FocusedView).ActiveFilterString))
            {
                layoutView1.ActiveFilterString = ((ColumnView)gridControl1.FocusedView).ActiveFilterString;
            }
            if (layoutView1.ActiveFilterEnabled != ((ColumnView)gridControl1.FocusedView).ActiveFilterEnabled)
            {
                layoutView1.ActiveFilterEnabled = ((ColumnView)gridControl1.FocusedView).ActiveFilterEnabled;
            }
            this.SaveLayoutView();
        }

        /// <summary>
        /// Copies the focused view's filter to gridView1 in the same way as the method above, then
        /// saves the grid layout.
        /// </summary>
        private void ApplyLayoutFilterToGrid()
        {
            gridView1.ActiveFilterCriteria = ((ColumnView)gridControl1.FocusedView).ActiveFilterCriteria;
            if (!gridView1.ActiveFilterString.Equals(((ColumnView)gridControl1.FocusedView).ActiveFilterString))
            {
                gridView1.ActiveFilterString = ((ColumnView)gridControl1.FocusedView).ActiveFilterString;
            }
            if (gridView1.ActiveFilterEnabled != ((ColumnView)gridControl1.FocusedView).ActiveFilterEnabled)
            {
                gridView1.ActiveFilterEnabled = ((ColumnView)gridControl1.FocusedView).ActiveFilterEnabled;
            }
            this.SaveGridLayoutView();
        }

        /// <summary>
        /// Clears the found row and start row so the next search starts fresh, then opens the
        /// dialog in find mode.
        /// </summary>
        public void FindRecords()
        {
            m_foundRow = -1;
            m_startRow = -1;

            FindRecords(false);
        }

        /// <summary>
        /// Lists the current table's columns whose template field is Text, Integer, Date or
        /// AutoIncrement; the list is empty when no table is loaded.
        /// </summary>
        private List<string> GetSearchableColumns()
        {
            var list = new List<string>();

            if (this.CurrentDataTable != null)
            {
                foreach (DataColumn column in CurrentDataTable.Columns)
                {
                    if (CurrentTemplate != null && CurrentTemplate.DataFieldManager[column.ColumnName] != null)
                    {
                        switch (CurrentTemplate.DataFieldManager[column.ColumnName].FieldType)
                        {
                            case DataFieldType.Text:
                            case DataFieldType.Integer:
                            case DataFieldType.Date:
                            case DataFieldType.AutoIncrement:
                                list.Add(column.ColumnName);
                                break;
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Opens the find dialog, or the replace dialog when replaceMode is true, filled from the
        /// previous search or from the focused cell. The dialog is modal, and every search or
        /// replace request it raises is handled by ProcessFindRecordsEvent while it is open.
        /// </summary>
        public void FindRecords(bool replaceMode)
        {
            string searchColumn = string.Empty;
            string searchText = string.Empty;
            var searchableColumns = this.GetSearchableColumns();
            string replaceText = string.Empty;

            // Replace counters start at zero for each opening of the dialog, so the summary shown
            // at the end counts only this session.
            m_numberReplaced = 0;
            m_numReadOnlySkipped = 0;

            //If this the first time we are searching the search text may have
            //already been filled in if the user pressed ctrl+F but only highlighted
            //the text in one column
            if (m_findDlgSearchText != string.Empty)
            {
                searchText = m_findDlgSearchText;
            }
            else
            {
                //Cell doesnt have focus if FocusedRowHandle is -1.  We
                //dont want to bother Cell.Text if it doesnt have focus
                if (((ColumnView)gridControl1.FocusedView).FocusedRowHandle > -1 &&
                    ((ColumnView)gridControl1.FocusedView).FocusedColumn != null &&
                    CurrentTemplate.DataFieldManager[((ColumnView)gridControl1.FocusedView).FocusedColumn.FieldName] != null)
                {
                    switch (CurrentTemplate.DataFieldManager[((ColumnView)gridControl1.FocusedView).FocusedColumn.FieldName].FieldType)
                    {
                        case DataFieldType.Text:
                        case DataFieldType.Integer:
                        case DataFieldType.Date:
                        case DataFieldType.AutoIncrement:
                            // The cell's display text is used, as shown in the grid, and only when
                            // the focused column is a searchable type.
                            searchText = ((ColumnView)gridControl1.FocusedView).GetRowCellDisplayText(((ColumnView)gridControl1.FocusedView).FocusedRowHandle, ((ColumnView)gridControl1.FocusedView).FocusedColumn);
                            break;
                    }
                }
            }

            //If this the first time we are searching the search column may have
            //already been filled in if the user pressed ctrl+F but only highlighted
            //the text in one column
            if (m_findDlgSearchColumn != string.Empty)
            {
                searchColumn = m_findDlgSearchColumn;
            }
            else
            {
                if (((ColumnView)gridControl1.FocusedView).FocusedColumn != null)
                {
                    searchColumn = ((ColumnView)gridControl1.FocusedView).FocusedColumn.FieldName;
                }
            }

            //Fill in the replace text if it has been set
            if (m_findDlgReplaceText != string.Empty)
            {
                replaceText = m_findDlgReplaceText;
            }

            //ctrl+F find and ctrl+R Replace
            using (var form = new FindRecordForm(searchableColumns, searchColumn, searchText,
                replaceMode, replaceText, m_findDlgWholeWordMatch, m_findDlgUseWildcards))
            {
                form.FindRecordsEvent += this.ProcessFindRecordsEvent;
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Repeats the last search without the dialog. It does nothing when no search text is
        /// stored.
        /// </summary>
        private void FindNext()
        {
            if (m_findDlgSearchText != string.Empty)
            {
                var searchableColumns = this.GetSearchableColumns();

                // See if we are at a matching row already
                var bAtMatchingRow = IsCurrentMatchingRow(m_findDlgSearchText);

                // The search starts at the focused row, or at row 0 when no row is focused. When
                // the focused row already matches it is skipped, so calling FindNext again moves
                // on: focused row 5 matching means the search starts at 6.
                m_startRow = ((ColumnView)gridControl1.FocusedView).FocusedRowHandle > -1 ? ((ColumnView)gridControl1.FocusedView).FocusedRowHandle : 0;
                if (bAtMatchingRow)
                {
                    m_startRow++;
                }

                m_foundRow = this.FindMatchingRow(m_startRow, searchableColumns, m_findDlgSearchColumn, m_findDlgSearchText, false, m_findDlgWholeWordMatch, m_findDlgUseWildcards);
            }
        }
        /// <summary>
        /// Handles one find or replace request from the dialog. Its settings are stored for
        /// FindNext and for the next opening of the dialog; a replace-all request repeats until no
        /// more matches are found.
        /// </summary>
        private void ProcessFindRecordsEvent(object sender, EventArgs e)
        {
            bool bSkipReadonlyOnly = false;
            FindRecordForm frm = (FindRecordForm)sender;

            m_findDlgSearchText = frm.SearchString;
            m_findDlgSearchColumn = frm.SearchColumn;

            // An empty replace box leaves the earlier replace text stored rather than clearing it.
            if (frm.ReplaceString != string.Empty)
            {
                m_findDlgReplaceText = frm.ReplaceString;
            }

            m_findDlgWholeWordMatch = frm.MatchWholeWordsOnly;
            m_findDlgUseWildcards = frm.UseWildcards;

            // bReplace is true only for replace-all, which is what keeps the loop below running. A
            // single find or replace passes through the loop once.
            var bReplace = frm.ReplaceAll && frm.DoReplace;

            // Save off where we were at upon starting this operation.  We use this
            // to stop our search
            m_startingGridPosition = ((ColumnView)gridControl1.FocusedView).FocusedRowHandle > -1 ? ((ColumnView)gridControl1.FocusedView).FocusedRowHandle : 0;

            // Cleared at the start of each request, together with the starting position saved
            // above.
            m_replaceAllWrapped = false;

            do
            {
                // Can only do replace if we are at a row with a matching field
                if (frm.DoReplace)
                {
                    // A replace happens only when the focused row already matches the search text.
                    // A failed replace counts as a read-only skip in replace-all mode, while a
                    // single replace reports it to the user.
                    if (this.IsCurrentMatchingRow(frm.SearchString))
                    {
                        if (ReplaceMatchingRow(frm.SearchString, frm.ReplaceString))
                        {
                            m_numberReplaced++;
                        }
                        else
                        {
                            // Skipping readonly
                            if (bReplace)
                            {
                                m_numReadOnlySkipped++;
                                bSkipReadonlyOnly = true; //Next find is the skipped read only
                            }
                            else
                            {
                                XtraMessageBox.Show(string.Format(Resources.strUnableToReplaceReadOnly, frm.SearchString, ((ColumnView)gridControl1.FocusedView).FocusedColumn.FieldName));
                            }
                        }

                        // The focused row is recorded as found, so the search below starts at the
                        // next row instead of matching the same row again.
                        m_foundRow = ((ColumnView)gridControl1.FocusedView).FocusedRowHandle;
                    }
                }

                m_startRow = ((ColumnView)gridControl1.FocusedView).FocusedRowHandle > -1 ? ((ColumnView)gridControl1.FocusedView).FocusedRowHandle : 0;
                if (m_startRow == m_foundRow)
                {
                    m_startRow++;
                }

                m_foundRow = this.FindMatchingRow(m_startRow, frm.SearchableColumns, frm.SearchColumn, frm.SearchString, bReplace, frm.MatchWholeWordsOnly, frm.UseWildcards);
                // A negative result means no further match, which ends replace-all and any pending
                // read-only skip.
                if (m_foundRow < 0)
                {
                    // Turn off the skip because found a read only
                    bReplace = false;
                    bSkipReadonlyOnly = false;
                }
            } while (bReplace || bSkipReadonlyOnly);

            if (m_foundRow < 0)
            {
                // After a replace-all, the summary includes the number of read-only fields skipped
                // only when there were any. Every request that finds nothing closes the dialog.
                if (frm.ReplaceAll)
                {
                    if (m_numReadOnlySkipped == 0)
                    {
                        XtraMessageBox.Show(string.Format(Resources.strReplaceAllComplete, m_numberReplaced.ToString()), Resources.strReplaceAll);
                    }
                    else
                    {
                        XtraMessageBox.Show(string.Format(Resources.strReplaceAllCompleteWithSkipped, m_numberReplaced.ToString(), m_numReadOnlySkipped.ToString()), Resources.strReplaceAll);
                    }
                    bReplace = false;
                }
                frm.ForceClose();
            }
        }
    }
}
