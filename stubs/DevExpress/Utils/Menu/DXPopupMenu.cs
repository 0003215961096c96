// Stand-in for DevExpress (not the real library): simple popup menus, shown as WinForms context menu strips.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>A menu manager (bar manager or ribbon) that can show menus.</summary>
    public interface IDXMenuManager
    {
    }

    /// <summary>A menu command; Click is raised with the item as sender.</summary>
    public class DXMenuItem
    {
        /// <summary>
        /// Builds a tree of menu items and, on each ToContextMenuStrip call, a new WinForms
        /// ContextMenuStrip from it, raising BeforePopup first and CloseUp when that strip closes.
        /// Hidden items are left out, and a BeginGroup item gets a separator unless it comes first.
        /// An item with sub items becomes a drop-down, and any other item forwards its click to its
        /// own Click handlers, a check item flipping Checked first.
        /// </summary>
        public DXMenuItem() { }

        public DXMenuItem(string caption)
        {
            Caption = caption;
        }

        public DXMenuItem(string caption, EventHandler click) : this(caption)
        {
            if (click != null)
            {
                Click += click;
            }
        }

        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click)
        {
            Image = image;
        }

        public event EventHandler Click;

        public string Caption { get; set; }
        public Image Image { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }
        public Keys Shortcut { get; set; }

        public void GenerateClickEvent()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class DXMenuCheckItem : DXMenuItem
    {
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption, bool isChecked) : base(caption) { Checked = isChecked; }

        public bool Checked { get; set; }
    }

    public class DXMenuItemCollection : Collection<DXMenuItem>
    {
    }

    /// <summary>A sub menu holding items.</summary>
    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() { }
        public DXSubMenuItem(string caption) : base(caption) { }

        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
    }

    /// <summary>A popup menu; <see cref="ToContextMenuStrip"/> builds the WinForms menu that shows it.</summary>
    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() { }

        public DXPopupMenu(EventHandler beforePopup)
        {
            if (beforePopup != null)
            {
                BeforePopup += beforePopup;
            }
        }

        public event EventHandler BeforePopup;
        public event EventHandler CloseUp;

        public ContextMenuStrip ToContextMenuStrip()
        {
            BeforePopup?.Invoke(this, EventArgs.Empty);
            var strip = new ContextMenuStrip();
            AddItems(strip.Items, Items);
            strip.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            return strip;
        }

        public void ShowPopup(Control control, Point point)
        {
            ToContextMenuStrip().Show(control, point);
        }

        private static void AddItems(ToolStripItemCollection target, DXMenuItemCollection items)
        {
            foreach (var item in items)
            {
                if (!item.Visible)
                {
                    continue;
                }
                if (item.BeginGroup && target.Count > 0)
                {
                    target.Add(new ToolStripSeparator());
                }
                var menuItem = new ToolStripMenuItem(item.Caption, item.Image) { Enabled = item.Enabled, Tag = item, ShortcutKeys = item.Shortcut };
                if (item is DXMenuCheckItem check)
                {
                    menuItem.Checked = check.Checked;
                }
                if (item is DXSubMenuItem sub && !(item is DXPopupMenu) && sub.Items.Count > 0)
                {
                    AddItems(menuItem.DropDownItems, sub.Items);
                }
                else
                {
                    var source = item;
                    menuItem.Click += (s, e) =>
                    {
                        if (source is DXMenuCheckItem toggled)
                        {
                            toggled.Checked = !toggled.Checked;
                        }
                        source.GenerateClickEvent();
                    };
                }
                target.Add(menuItem);
            }
        }
    }

    public static class MenuManagerHelper
    {
        public static IDXMenuManager GetMenuManager(object lookAndFeel, IDXMenuManager manager) => manager;
    }
}
