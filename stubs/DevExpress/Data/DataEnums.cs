// Stand-in for DevExpress (not the real library): DevExpress.Data enums.
namespace DevExpress.Data
{
    public enum CacheRowValuesMode { CacheAll, Disabled }

    public enum ColumnSortOrder { None, Ascending, Descending }

    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }

    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
}

namespace DevExpress.Data.Mask
{
    /// <summary>The culture a mask reads numbers and dates in (the code imports the namespace).</summary>
    public class MaskCultureInfo
    {
        public System.Globalization.CultureInfo Culture { get; set; }
    }
}
