// Stand-in for DevExpress XtraGrid.Views.Base (not the real library): the option groups of grid views.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Base
{
    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool AutoFocusCardOnScrolling { get; set; }
        public bool AutoFocusNewCard { get; set; }
        public bool FocusLeaveOnTab { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowPartialGroups { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowGroupExpandAnimation { get; set; }
        public DevExpress.Utils.DefaultBoolean AlignGroupSummaryInGroupRow { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public DevExpress.Data.CacheRowValuesMode CacheValuesOnRowUpdating { get; set; }
        public ScrollVisibility ScrollVisibility { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowAddRows { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowDeleteRows { get; set; }
        public EditorShowMode EditorShowMode { get; set; }
    }

    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }

    public class ColumnViewOptionsSelection
    {
        private bool m_focusedRow = true;
        internal System.Action Changed;
        public bool MultiSelect { get; set; }
        /// <summary>Whether the focused row is drawn picked; the view repaints when it changes.</summary>
        public bool EnableAppearanceFocusedRow { get { return m_focusedRow; } set { m_focusedRow = value; Changed?.Invoke(); } }
        /// <summary>
        /// Unlike EnableAppearanceFocusedRow, this property and the other options in these classes
        /// are plain properties that report no change, whereas in DevExpress every option setter
        /// notifies the view so that it updates.
        /// </summary>
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool InvertSelection { get; set; }
        public DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode MultiSelectMode { get; set; }
    }

    public class ColumnViewOptionsFilter
    {
        public bool UseNewCustomFilterDialog { get; set; }
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public DevExpress.Utils.DefaultBoolean AllowFilterIncrementalSearch { get; set; }
        public bool ShowAllTableValuesInFilterPopup { get; set; }
    }

    public class ColumnViewOptionsLayout
    {
        public string LayoutVersion { get; set; }
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
        public bool StoreDataSettings { get; set; } = true;
        public bool StoreVisualOptions { get; set; } = true;
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
    }

    public class OptionsColumnLayout
    {
        public bool AddNewColumns { get; set; } = true;
        public bool RemoveOldColumns { get; set; } = true;
        public bool StoreAppearance { get; set; }
        public bool StoreLayout { get; set; } = true;
    }

    public class ColumnViewOptionsPrint
    {
        public bool AutoWidth { get; set; } = true;
        public bool PrintHeader { get; set; } = true;
        public bool PrintFooter { get; set; } = true;
        public bool PrintDetails { get; set; }
        public bool UsePrintStyles { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
    }

    public class ColumnViewOptionsFind
    {
        public bool AlwaysVisible { get; set; }
        public bool AllowFindPanel { get; set; } = true;
        public bool ShowCloseButton { get; set; } = true;
    }

    public class ColumnViewOptionsView
    {
        public bool ShowViewCaption { get; set; }
        public bool ShowFilterPanel { get; set; }
        public DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        /// <summary>
        /// This is a bool here, whereas DevExpress types this option as ShowButtonModeEnum, the
        /// same type that GridColumn.ShowButtonMode has in this stub.
        /// </summary>
        public bool ShowButtonMode { get; set; }
        public bool ShowHeaderPanel { get; set; } = true;
    }

    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public class ColumnViewOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowAutoFilterRowItem { get; set; } = true;
        public bool ShowGroupSortSummaryItems { get; set; } = true;
    }

    public class ColumnViewOptionsNavigation
    {
        public bool AutoFocusNewRow { get; set; }
        public bool AutoMoveRowFocus { get; set; } = true;
        public bool EnterMoveNextColumn { get; set; }
        public bool UseTabKey { get; set; } = true;
    }

    public class ColumnViewOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public DevExpress.Utils.DefaultBoolean AllowMergedGrouping { get; set; }
        public bool AllowBandMoving { get; set; } = true;
        public bool AllowBandResizing { get; set; } = true;
        public bool AllowChangeColumnParent { get; set; }
        public bool AllowChangeBandParent { get; set; }
        public bool ShowBandsInCustomizationForm { get; set; } = true;
        public bool AllowRowSizing { get; set; }
    }
}
