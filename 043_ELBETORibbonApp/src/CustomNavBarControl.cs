/*
 * Adds a custom navigation-pane view to a DevExpress NavBarControl. Its header and group painters
 * report an empty minimum size. The control registers the custom registrator next to the base
 * views. When the active look-and-feel style is Skin, it returns that registrator in place of the
 * standard navigation pane. The registrator creates the view info, which supplies the header
 * painter, and it creates the group painter. The string returned by ViewName has to match the key
 * used in GetNavigationPaneView, or the lookup will not find the view.
 */
using DevExpress.XtraNavBar;
using DevExpress.LookAndFeel;
using DevExpress.XtraNavBar.ViewInfo;

using System.Drawing;
using DevExpress.Utils.Drawing;

namespace ELBETO.RibbonApp
{
    public class CustomNavBarControl : NavBarControl
    {
        public CustomNavBarControl()
            : base()
        {
        }

        protected override void RegisterAvailableNavBarViews()
        {
            // The base registration has to run first so the standard NavigationPane view exists
            // for the fallback lookup below.
            base.RegisterAvailableNavBarViews();
            AvailableNavBarViews.Add(new CustomNavPaneViewInfoRegistrator());
        }

        protected override BaseViewInfoRegistrator GetNavigationPaneView(ActiveLookAndFeelStyle activeStyle)
        {
            // Only the Skin style gets the custom view; every other style falls back to the
            // standard navigation pane.
            if (activeStyle == ActiveLookAndFeelStyle.Skin)
                return AvailableNavBarViews["CustomNavPaneView"];

            return AvailableNavBarViews[NavBarViewNames.NavigationPane];
        }
    }

    public class CustomNavPaneViewInfo : SkinNavigationPaneViewInfo
    {
        public CustomNavPaneViewInfo(NavBarControl navBar) : base(navBar)
        { }

        protected override NavigationPaneHeaderPainter CreateNavPaneHeaderPainter()
        {
            return new CustomNavPaneHeaderPainter(this);
        }
    }
    public class CustomNavPaneHeaderPainter : SkinNavigationPaneHeaderPainter
    {
        public CustomNavPaneHeaderPainter(SkinNavigationPaneViewInfo npvi)
            : base(npvi)
        {
        }

        /// <summary>
        /// Returns a zero width and height as the header's minimum bounds instead of the base
        /// painter's calculation.
        /// </summary>
        public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e)
        {
            return Rectangle.Empty;
        }
    }
    public class CustomNavPaneGroupPainter : SkinNavigationPaneGroupPainter
    {
        public CustomNavPaneGroupPainter(NavBarControl navBar) : base(navBar)
        { }

        /// <summary>
        /// Same as the header painter: groups report an empty minimum size.
        /// </summary>
        public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e)
        {
            return Rectangle.Empty;
        }
    }

    public class CustomNavPaneViewInfoRegistrator : SkinNavigationPaneViewInfoRegistrator
    {
        public override string ViewName
        {
            get
            {
                // This name is the key that GetNavigationPaneView uses to look the view up.
                return "CustomNavPaneView";
            }
        }

        public override BaseNavGroupPainter CreateGroupPainter(NavBarControl navBar)
        {
            return new CustomNavPaneGroupPainter(navBar);
        }
        public override NavBarViewInfo CreateViewInfo(NavBarControl navBar)
        {
            return new CustomNavPaneViewInfo(navBar);
        }
    }
}
