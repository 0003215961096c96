// Stand-in for DevExpress (not the real library): record navigator buttons (First, Prev, Next, Last, Append, Remove ...) and their click event.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>One navigator button.</summary>
    public class NavigatorButtonBase
    {
        public NavigatorButtonBase(NavigatorButtonType buttonType)
        {
            ButtonType = buttonType;
        }

        public NavigatorButtonType ButtonType { get; private set; }
        /// <summary>
        /// Setting Enabled or Visible on a button changes nothing on screen until the owning
        /// ControlNavigator runs UpdateButtons again. A DevExpress navigator redraws its buttons as
        /// soon as these properties change.
        /// </summary>
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public string Hint { get; set; }
        public object Tag { get; set; }
        public int ImageIndex { get; set; } = -1;
        public Image Image { get; set; }
    }

    public class NavigatorButton : NavigatorButtonBase
    {
        public NavigatorButton(NavigatorButtonType buttonType) : base(buttonType) { }
    }

    /// <summary>A button the code adds; a click reports ButtonType Custom.</summary>
    public class NavigatorCustomButton : NavigatorButtonBase
    {
        public NavigatorCustomButton() : base(NavigatorButtonType.Custom) { }

        public NavigatorCustomButton(int imageIndex, string hint) : this()
        {
            ImageIndex = imageIndex;
            Hint = hint;
        }

        public bool Checked { get; set; }
        public string Kind { get; set; }
    }

    public class NavigatorCustomButtons : Collection<NavigatorCustomButton>
    {
        public NavigatorCustomButton Add(int imageIndex, string hint)
        {
            var button = new NavigatorCustomButton(imageIndex, hint);
            Add(button);
            return button;
        }

        public void AddRange(NavigatorCustomButton[] buttons)
        {
            foreach (var button in buttons)
            {
                Add(button);
            }
        }
    }

    /// <summary>The standard navigator buttons.</summary>
    public class NavigatorButtonsBase
    {
        public NavigatorButton First { get; } = new NavigatorButton(NavigatorButtonType.First);
        public NavigatorButton PrevPage { get; } = new NavigatorButton(NavigatorButtonType.PrevPage);
        public NavigatorButton Prev { get; } = new NavigatorButton(NavigatorButtonType.Prev);
        public NavigatorButton Next { get; } = new NavigatorButton(NavigatorButtonType.Next);
        public NavigatorButton NextPage { get; } = new NavigatorButton(NavigatorButtonType.NextPage);
        public NavigatorButton Last { get; } = new NavigatorButton(NavigatorButtonType.Last);
        public NavigatorButton Append { get; } = new NavigatorButton(NavigatorButtonType.Append);
        public NavigatorButton Remove { get; } = new NavigatorButton(NavigatorButtonType.Remove);
        public NavigatorButton Edit { get; } = new NavigatorButton(NavigatorButtonType.Edit);
        public NavigatorButton EndEdit { get; } = new NavigatorButton(NavigatorButtonType.EndEdit);
        public NavigatorButton CancelEdit { get; } = new NavigatorButton(NavigatorButtonType.CancelEdit);
        public NavigatorCustomButtons CustomButtons { get; } = new NavigatorCustomButtons();
        public object ImageList { get; set; }

        /// <summary>The standard buttons in their shown order, then the custom ones.</summary>
        public NavigatorButtonBase[] All => new NavigatorButtonBase[] { First, PrevPage, Prev, Next, NextPage, Last, Append, Remove, Edit, EndEdit, CancelEdit }
            .Concat(CustomButtons).ToArray();
    }

    public class NavigatorButtonClickEventArgs : EventArgs
    {
        public NavigatorButtonClickEventArgs(NavigatorButtonBase button)
        {
            Button = button;
        }

        public NavigatorButtonBase Button { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void NavigatorButtonClickEventHandler(object sender, NavigatorButtonClickEventArgs e);

    /// <summary>
    /// A strip of navigator buttons. A click raises ButtonClick; unless handled, the owner's <see cref="DoAction"/> acts
    /// (grids set it to move the focused row, add or remove a row).
    /// </summary>
    public class ControlNavigator : FlowLayoutPanel
    {
        public ControlNavigator()
        {
            AutoSize = true;
            WrapContents = false;
            Buttons = new NavigatorButtonsBase();
        }

        public event NavigatorButtonClickEventHandler ButtonClick;

        public NavigatorButtonsBase Buttons { get; private set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool ShowToolTips { get; set; }
        public string TextStringFormat { get; set; }
        public bool TextVisible { get; set; }

        /// <summary>What a click does when no handler marks it handled.</summary>
        public Action<NavigatorButtonType> DoAction { get; set; }

        /// <summary>Rebuilds the shown buttons from <see cref="Buttons"/>.</summary>
        public void UpdateButtons()
        {
            SuspendLayout();
            Controls.Clear();
            foreach (var navigatorButton in Buttons.All.Where(b => b.Visible))
            {
                // Each button is a plain WinForms Button showing a text symbol. Hint and
                // ImageIndex are ignored, and so are the navigator's ShowToolTips, TextVisible,
                // TextStringFormat and Buttons.ImageList. DevExpress paints image buttons, shows
                // hints as tooltips and, when TextVisible is on, shows record-position text built
                // from TextStringFormat.
                var button = new Button { Text = Symbol(navigatorButton.ButtonType), Width = 24, Height = 22, Margin = Padding.Empty, Enabled = navigatorButton.Enabled, Tag = navigatorButton, Image = navigatorButton.Image };
                button.Click += (s, e) => PerformClick((NavigatorButtonBase)((Control)s).Tag);
                Controls.Add(button);
            }
            ResumeLayout();
        }

        /// <summary>Raises ButtonClick and, unless handled, runs the default action.</summary>
        public void PerformClick(NavigatorButtonBase button)
        {
            var e = new NavigatorButtonClickEventArgs(button);
            ButtonClick?.Invoke(this, e);
            if (!e.Handled && button.ButtonType != NavigatorButtonType.Custom)
            {
                DoAction?.Invoke(button.ButtonType);
            }
        }

        private static string Symbol(NavigatorButtonType type)
        {
            switch (type)
            {
                case NavigatorButtonType.First: return "|<";
                case NavigatorButtonType.PrevPage: return "<<";
                case NavigatorButtonType.Prev: return "<";
                case NavigatorButtonType.Next: return ">";
                case NavigatorButtonType.NextPage: return ">>";
                case NavigatorButtonType.Last: return ">|";
                case NavigatorButtonType.Append: return "+";
                case NavigatorButtonType.Remove: return "-";
                case NavigatorButtonType.Edit: return "e";
                case NavigatorButtonType.EndEdit: return "v";
                case NavigatorButtonType.CancelEdit: return "x";
                default: return "*";
            }
        }
    }
}
