// Stand-in for DevExpress (see stubs/DevExpress/DevExpress.csproj): members the data-entry control
// (014 AsEntryControl) calls that the stand-in lacked.
using System.IO;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>Ids of the editors' built-in texts.</summary>
    public enum StringId
    {
        InvalidValueText
    }

    /// <summary>Gives the editors' built-in texts; a subclass replaces some of them.</summary>
    public class Localizer
    {
        public virtual string GetLocalizedString(StringId id)
        {
            return id == StringId.InvalidValueText ? "Invalid Value" : id.ToString();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>The layout save/restore calls that also take layout options (all of the layout is kept).</summary>
    public static class ColumnViewLayoutOptionsExtensions
    {
        public static void SaveLayoutToStream(this ColumnView view, Stream stream, OptionsLayoutBase options)
        {
            view.SaveLayoutToStream(stream);
        }

        public static void RestoreLayoutFromStream(this ColumnView view, Stream stream, OptionsLayoutBase options)
        {
            view.RestoreLayoutFromStream(stream);
        }
    }
}
