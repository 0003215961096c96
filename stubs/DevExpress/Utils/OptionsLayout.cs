// Stand-in for DevExpress (not the real library): which parts of a layout are saved and restored.
namespace DevExpress.Utils
{
    public class OptionsLayoutBase
    {
        public string LayoutVersion { get; set; } = string.Empty;
    }

    public class OptionsColumnLayout
    {
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
        public bool StoreLayout { get; set; } = true;
        public bool AddNewColumns { get; set; } = true;
        public bool RemoveOldColumns { get; set; } = true;
    }

    public class OptionsLayoutGrid : OptionsLayoutBase
    {
        public bool StoreAppearance { get; set; }
        public bool StoreAllOptions { get; set; }
        public bool StoreVisualOptions { get; set; } = true;
        public bool StoreDataSettings { get; set; } = true;
        public bool StoreFormatRules { get; set; }
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
    }
}

namespace DevExpress.Utils
{
    /// <summary>Asks whether a saved layout may be restored; PreviousVersion is the saved LayoutVersion.</summary>
    public class LayoutAllowEventArgs : System.EventArgs
    {
        public LayoutAllowEventArgs(string previousVersion)
        {
            PreviousVersion = previousVersion;
            Allow = true;
        }

        public string PreviousVersion { get; private set; }
        public bool Allow { get; set; }
    }

    public delegate void LayoutAllowEventHandler(object sender, LayoutAllowEventArgs e);
}
