// Stand-in for DevExpress XtraBars (not the real library): sub-namespaces the parts import, each with the one type they may use.
namespace DevExpress.XtraBars.Localization
{
    /// <summary>Bar captions by id; the stand-in keeps the default strings.</summary>
    public class BarLocalizer
    {
        public static BarLocalizer Active { get; set; } = new BarLocalizer();
        public virtual string GetLocalizedString(BarString id) => id.ToString();
    }

    public enum BarString { None }
}

namespace DevExpress.XtraBars.Navigation
{
    /// <summary>Navigation pane of the newer suites; the parts import the namespace only.</summary>
    public class NavigationPane : System.Windows.Forms.TabControl { }
}

namespace DevExpress.XtraBars.Alerter
{
    /// <summary>Pop-up alert windows; the parts import the namespace only.</summary>
    public class AlertControl : System.ComponentModel.Component { }
}

namespace DevExpress.XtraBars.ViewInfo
{
    /// <summary>Layout of one item link; the parts import the namespace only.</summary>
    public class BarLinkViewInfo { }
}
