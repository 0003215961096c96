// Stand-in for DevExpress XtraNavBar.ViewInfo (not the real library): the view registrators and painters a nav bar subclass plugs in.
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraNavBar.ViewInfo
{
    /// <summary>Names a nav bar view and makes its view info and group painter.</summary>
    public class BaseViewInfoRegistrator
    {
        public virtual string ViewName => "BaseView";
        /// <summary>
        /// This stub's NavBarControl never calls these factories, so a subclassed view info or
        /// group painter takes no part in its layout or drawing. In DevExpress the registrator of
        /// the current view builds the objects the bar paints with.
        /// </summary>
        public virtual NavBarViewInfo CreateViewInfo(NavBarControl navBar) => new NavBarViewInfo(navBar);
        public virtual BaseNavGroupPainter CreateGroupPainter(NavBarControl navBar) => new BaseNavGroupPainter(navBar);
    }

    public class SkinExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator
    {
        public override string ViewName => NavBarViewNames.ExplorerBar;
    }

    public class SkinNavigationPaneViewInfoRegistrator : BaseViewInfoRegistrator
    {
        public override string ViewName => NavBarViewNames.NavigationPane;
        public override NavBarViewInfo CreateViewInfo(NavBarControl navBar) => new SkinNavigationPaneViewInfo(navBar);
        public override BaseNavGroupPainter CreateGroupPainter(NavBarControl navBar) => new SkinNavigationPaneGroupPainter(navBar);
    }

    public class NavBarViewInfo
    {
        public NavBarViewInfo(NavBarControl navBar) { NavBar = navBar; }
        public NavBarControl NavBar { get; private set; }
    }

    public class SkinNavigationPaneViewInfo : NavBarViewInfo
    {
        public SkinNavigationPaneViewInfo(NavBarControl navBar) : base(navBar) { }
        protected virtual NavigationPaneHeaderPainter CreateNavPaneHeaderPainter() => new SkinNavigationPaneHeaderPainter(this);
    }

    /// <summary>Measures a nav bar element; the minimum size is the element's own bounds.</summary>
    public class NavBarObjectPainter
    {
        public virtual Rectangle CalcObjectMinBounds(ObjectInfoArgs e) => e == null ? Rectangle.Empty : e.Bounds;
    }

    public class NavigationPaneHeaderPainter : NavBarObjectPainter
    {
        public NavigationPaneHeaderPainter(SkinNavigationPaneViewInfo viewInfo) { ViewInfo = viewInfo; }
        public SkinNavigationPaneViewInfo ViewInfo { get; private set; }
    }

    public class SkinNavigationPaneHeaderPainter : NavigationPaneHeaderPainter
    {
        public SkinNavigationPaneHeaderPainter(SkinNavigationPaneViewInfo viewInfo) : base(viewInfo) { }
    }

    public class BaseNavGroupPainter : NavBarObjectPainter
    {
        public BaseNavGroupPainter(NavBarControl navBar) { NavBar = navBar; }
        public NavBarControl NavBar { get; private set; }
    }

    public class SkinNavigationPaneGroupPainter : BaseNavGroupPainter
    {
        public SkinNavigationPaneGroupPainter(NavBarControl navBar) : base(navBar) { }
    }
}
