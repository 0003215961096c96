// Stand-in for DevExpress (not the real library): look-and-feel settings; accepted, nothing visible changes.
using System;
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    public enum ActiveLookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

    /// <summary>The skin name and style of a control, or of the whole program (<see cref="Default"/>).</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UserLookAndFeel
    {
        private string skinName = "DevExpress Style";
        private LookAndFeelStyle style = LookAndFeelStyle.Skin;

        public UserLookAndFeel() { }

        public UserLookAndFeel(object owner) { }

        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public event EventHandler StyleChanged;

        public string SkinName { get => skinName; set { skinName = value; OnStyleChanged(); } }
        public LookAndFeelStyle Style { get => style; set { style = value; OnStyleChanged(); } }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
        public string ActiveSkinName => UseDefaultLookAndFeel && this != Default ? Default.ActiveSkinName : skinName;
        /// <summary>
        /// ActiveStyle is always Skin here, whatever Style holds. DevExpress derives it from Style,
        /// or from the default look and feel when UseDefaultLookAndFeel is set.
        /// </summary>
        public ActiveLookAndFeelStyle ActiveStyle => ActiveLookAndFeelStyle.Skin;
        public UserLookAndFeel ActiveLookAndFeel => UseDefaultLookAndFeel && this != Default ? Default : this;

        public void SetSkinStyle(string name)
        {
            Style = LookAndFeelStyle.Skin;
            SkinName = name;
        }

        public void SetDefaultStyle()
        {
            UseDefaultLookAndFeel = true;
        }

        public void SetFlatStyle() { Style = LookAndFeelStyle.Flat; }
        public void SetStyle3D() { Style = LookAndFeelStyle.Style3D; }
        public void SetUltraFlatStyle() { Style = LookAndFeelStyle.UltraFlat; }
        public void SetOffice2003Style() { Style = LookAndFeelStyle.Office2003; }

        public void Assign(UserLookAndFeel source)
        {
            skinName = source.skinName; style = source.style; UseDefaultLookAndFeel = source.UseDefaultLookAndFeel;
            OnStyleChanged();
        }

        protected virtual void OnStyleChanged()
        {
            StyleChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The component that sets the program-wide look and feel.</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }

        public DefaultLookAndFeel(IContainer container) : this()
        {
            container?.Add(this);
        }

        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }
}
