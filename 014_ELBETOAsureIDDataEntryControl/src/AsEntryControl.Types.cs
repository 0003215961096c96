namespace ELBETO.AsureID.DataEntry.Control
{
    using System;
    using System.Windows.Forms;
    using DevExpress.Data;
    using DevExpress.Data.Filtering;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Layout;
    using DevExpress.XtraGrid.Views.Layout.ViewInfo;

    public partial class AsEntryControl : UserControl, IEntryControlRecordAdder, IEntryControlRecordDeleter, IEntryControlRecordVoider
    {
        #region "Delegates" 

        /// <summary>A update complete method invoker.</summary>
        /// <param name="updateResult">True to update result.</param>
        /// <param name="ex">           The exception.</param>
        private delegate void UpdateCompleteMethodInvoker(bool updateResult, Exception ex);

        #endregion


        #region "Class CustomLocalizer" 

        /// <summary>A custom localizer.</summary>
        public class CustomLocalizer : Localizer
        {
            /// <summary>Gets the localized string.</summary>
            /// <param name="id">Value to act on.</param>
            /// <returns>The localized string.</returns>
            public override string GetLocalizedString(StringId id)
            {
                // Only the invalid-value text is replaced. Every other string id falls through to
                // the stock DevExpress text, so the rest of the editor messages stay unchanged.
                if (id == StringId.InvalidValueText)
                {
                    // This reads from the project resources, so the text follows the UI culture
                    // those resources resolve for. It takes effect only after this localizer is
                    // made the active one.
                    return Properties.Resources.strInvalidValue;
                }
                // Any id other than InvalidValueText must still return the base text. Returning
                // null or an empty string here would blank those messages.
                return base.GetLocalizedString(id);
            }
        }

        #endregion    
    }

    /// <summary>Data mode change event arguments.</summary>
    public class DataModeChangeEventArgs : EventArgs
    {
        /// <summary>The contains at least one record.</summary>
        public bool ContainsAtLeastOneRecord;

        /// <summary>The data mode.</summary>
        public DataEntryMode DataMode;

        /// <summary>Initializes a new instance of the DataModeChangeEventArgs class.</summary>
        /// <param name="dataMode">                 The data mode.</param>
        /// <param name="containsAtLeastOneRecord"> True to contains at least one record.</param>
        public DataModeChangeEventArgs(DataEntryMode dataMode, bool containsAtLeastOneRecord)
        {
            this.DataMode = dataMode;
            this.ContainsAtLeastOneRecord = containsAtLeastOneRecord;
        }
    }

    /// <summary>A layout view changed event arguments.</summary>
    public class LayoutViewChangedEventArgs : EventArgs
    {
        /// <summary>The layout mode.</summary>
        public LayoutViewMode LayoutMode;

        /// <summary>Initializes a new instance of the LayoutViewChangedEventArgs class.</summary>
        /// <param name="layoutMode">The layout mode.</param>
        public LayoutViewChangedEventArgs(LayoutViewMode layoutMode)
        {
            this.LayoutMode = layoutMode;
        }
    }

    /// <summary>An entry control event arguments.</summary>
    public class EntryControlEventArgs : EventArgs
    {
        /// <summary>True to enable, false to disable the flag.</summary>
        public bool enableFlag;

        /// <summary>The ribbon event level.</summary>
        public DataEntryEventCategories ribbonEventLevel;
        #region "Constructor"

        /// <summary>Initializes a new instance of the EntryControlEventArgs class.</summary>
        /// <param name="currentEnableFlag">The current enable flag.</param>
        /// <param name="currentLevel">     The current level.</param>
        public EntryControlEventArgs(bool currentEnableFlag, DataEntryEventCategories currentLevel)
        {
            // Both the enable state and its category travel in one event. A listener can then tell
            // which group of ribbon commands the flag applies to.
            enableFlag = currentEnableFlag;
            ribbonEventLevel = currentLevel;
        }

        #endregion
    }

    /// <summary>Progress notification event arguments.</summary>
    public class ProgressNotificationEventArgs : EventArgs
    {
        /// <summary>The percent complete.</summary>
        public double PercentComplete;

        /// <summary>Initializes a new instance of the ProgressNotificationEventArgs class.</summary>
        /// <param name="percentComplete">The percent complete.</param>
        public ProgressNotificationEventArgs(double percentComplete)
        {
            // No range check is made. Whatever value the caller passes, including one outside
            // 0–100, reaches the listeners unchanged.
            this.PercentComplete = percentComplete;
        }
    }

    /// <summary>A record count status.</summary>
    public class RecordCountNotificationEventArgs : EventArgs
    {
        /// <summary>The total records status.</summary>
        public string TotalRecordsStatus;

        /// <summary>Initializes a new instance of the RecordCountNotificationEventArgs class.</summary>
        /// <param name="totalRecordsStatus">The total records status.</param>
        public RecordCountNotificationEventArgs(string totalRecordsStatus)
        {
            // This is display text, not a number, so listeners can show it but not count with it.
            // It is stored as given, null included.
            this.TotalRecordsStatus = totalRecordsStatus;
        }
    }

    /// <summary>A boolean mode change event arguments.</summary>
    public class BooleanModeChangeEventArgs : EventArgs
    {
        /// <summary>Gets the mode on.</summary>
        /// <value>The mode on.</value>
        public bool ModeOn { get; private set; }

        /// <summary>Initializes a new instance of the BooleanModeChangeEventArgs class.</summary>
        /// <param name="modeOn">True to mode on.</param>
        public BooleanModeChangeEventArgs(bool modeOn)
        {
            // The setter is private, so ModeOn is fixed once the event is raised. The other
            // argument types here expose public fields that any handler can overwrite before later
            // handlers see them.
            this.ModeOn = modeOn;
        }
    }

    /// <summary>A standalone laser information.</summary>
    internal class StandaloneLaserInfo
    {
        /// <summary>Gets the name of the printer.</summary>
        /// <value>The name of the printer.</value>
        public string PrinterName { get; set; }
        
        /// <summary>Gets the operable records.</summary>
        /// <value>The operable records.</value>
        public OperableRecords OperableRecords { get; set; }

        /// <summary>Gets the selected records.</summary>
        /// <value>The selected records.</value>
        public int[] SelectedRecords { get; set; }

        /// <summary>Initializes a new instance of the StandaloneLaserInfo class.</summary>
        /// <param name="printerName">     Name of the printer.</param>
        /// <param name="operableRecords"> The operable records.</param>
        /// <param name="selectedRecords"> The selected records.</param>
        internal StandaloneLaserInfo(string printerName, OperableRecords operableRecords, int[] selectedRecords)
        {
            // Values are stored as passed, with no null check. A null printer name or record set
            // is carried through unchanged.
            this.PrinterName = printerName;
            this.OperableRecords = operableRecords;
            // The array is kept by reference, not copied. Later changes the caller makes to its
            // own array show through in SelectedRecords.
            this.SelectedRecords = selectedRecords;
        }
    }
}
