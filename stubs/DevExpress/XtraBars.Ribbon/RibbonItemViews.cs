// Stand-in for DevExpress XtraBars.Ribbon (not the real library): the WinForms controls that show ribbon groups and items.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>Makes the controls of a page group and keeps them in step with their items.</summary>
    internal static class RibbonItemViews
    {
        private const int GroupHeight = 90;
        private static readonly ToolTip Hints = new ToolTip();

        public static Control CreateGroupBox(RibbonControl ribbon, RibbonPageGroup group)
        {
            var box = new GroupBox { Text = group.Text, Tag = group, Height = GroupHeight };
            var flow = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = true,
                AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, MaximumSize = new Size(0, GroupHeight - 20)
            };
            box.Controls.Add(flow);
            // the group is as wide as its items' columns (Mono's GroupBox does not grow with a wrapping panel)
            flow.Layout += (s, e) => box.Width = flow.GetPreferredSize(new Size(0, GroupHeight - 20)).Width + 6;
            foreach (var link in group.ItemLinks) AddLink(ribbon, flow, link);
            if (group.ShowCaptionButton && group.Page != null)
            {
                // The DevExpress ribbon raises CaptionButtonClick from a small button in the group
                // caption's corner. In this stub, a double-click anywhere on the group box raises
                // it, and only if the group already had a page when its box was made.
                box.DoubleClick += (s, e) => group.RaiseCaptionButtonClick();
            }
            return box;
        }

        private static void AddLink(RibbonControl ribbon, FlowLayoutPanel flow, BarItemLink link)
        {
            var item = link.Item;
            // An expand/collapse item gets no control in this stub, so there is no button to
            // minimize the ribbon as DevExpress shows.
            if (item is RibbonExpandCollapseItem) return;
            var buttonGroup = item as BarButtonGroup;
            if (buttonGroup != null)
            {
                var inner = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = new Padding(1) };
                foreach (var child in buttonGroup.ItemLinks) AddLink(ribbon, inner, child);
                ribbon.Bind(item, (s, e) => inner.Visible = link.CanVisible);
                flow.Controls.Add(inner);
                return;
            }
            var gallery = item as RibbonGalleryBarItem;
            Control control = gallery != null ? CreateGallery(gallery) : IsLarge(item) ? CreateLarge(link) : CreateSmall(link);
            if (link.BeginGroup) flow.SetFlowBreak(control, false);
            ribbon.Bind(item, (s, e) => Refresh(control, link));
            flow.Controls.Add(control);
        }

        private static bool IsLarge(BarItem item)
        {
            if (item is BarStaticItem || item is BarEditItem) return false;
            var style = item.RibbonStyle;
            return style == RibbonItemStyles.Large || style == RibbonItemStyles.All || (style == RibbonItemStyles.Default && item.LargeGlyph != null);
        }

        private static Control CreateLarge(BarItemLink link)
        {
            var control = CreateButton(link);
            control.Size = new Size(64, 70);
            var button = (ButtonBase)control;
            button.TextImageRelation = TextImageRelation.ImageAboveText;
            return control;
        }

        /// <summary>A small control for a link: label, text box, check button or push button.</summary>
        public static Control CreateSmall(BarItemLink link)
        {
            var item = link.Item;
            if (item is BarStaticItem) return new Label { AutoSize = true, Margin = new Padding(3, 5, 3, 3) };
            var edit = item as BarEditItem;
            if (edit != null)
            {
                var panel = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
                var label = new Label { AutoSize = true, Margin = new Padding(3, 5, 3, 3) };
                // the item's repository item makes the editor (combo, spin, colour...); its value is the item's EditValue
                var box = edit.Edit != null ? (Control)edit.Edit.CreateEditor() : new TextBox();
                box.Width = edit.EditWidth > 0 ? edit.EditWidth : 100;
                var editor = box as DevExpress.XtraEditors.BaseEdit;
                if (editor != null)
                {
                    editor.EditValue = edit.EditValue;
                    editor.EditValueChanged += (s, e) => edit.EditValue = editor.EditValue;
                }
                else
                {
                    box.Leave += (s, e) => { if (!Equals(Convert.ToString(edit.EditValue), box.Text)) edit.EditValue = box.Text; };
                    box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) edit.EditValue = box.Text; };
                }
                panel.Controls.Add(label);
                panel.Controls.Add(box);
                return panel;
            }
            var control = CreateButton(link);
            control.AutoSize = true;
            control.MinimumSize = new Size(0, 24);
            ((ButtonBase)control).TextImageRelation = TextImageRelation.ImageBeforeText;
            return control;
        }

        private static Control CreateButton(BarItemLink link)
        {
            var item = link.Item;
            var button = item as BarBaseButtonItem;
            ButtonBase control;
            if (button != null && (button is BarCheckItem || button.IsCheckStyle))
            {
                var check = new ItemCheckButton { Appearance = Appearance.Button, AutoCheck = false };
                control = check;
            }
            else
            {
                control = new ItemButton();
            }
            control.FlatStyle = FlatStyle.Flat;
            control.FlatAppearance.BorderSize = 0;
            control.Margin = new Padding(1);
            control.Click += (s, e) => Click(control, link);
            return control;
        }

        /// <summary>A click: drop-down kinds open their menu, the rest click the item.</summary>
        private static void Click(Control control, BarItemLink link)
        {
            var item = link.Item;
            var below = control.PointToScreen(new Point(0, control.Height));
            var container = item as BarLinkContainerItem;
            var list = item as BarListItem;
            var button = item as BarButtonItem;
            if (container != null || list != null)
            {
                var menu = new ContextMenuStrip();
                var entry = (ToolStripMenuItem)BarMenuBuilder.CreateMenuItem(link);
                var entries = new ToolStripItem[entry.DropDownItems.Count];
                entry.DropDownItems.CopyTo(entries, 0);
                menu.Items.AddRange(entries);
                menu.Show(below);
            }
            else if (button != null && button.ButtonStyle == BarButtonStyle.DropDown && button.DropDownControl != null
                     && (button.ActAsDropDown || !item.HasClickHandlers))
            {
                button.DropDownControl.ShowPopup(below);
            }
            else
            {
                item.PerformClick(link);
            }
        }

        /// <summary>Copies an item's caption, image, enabled, visible and pressed state to its control.</summary>
        public static void Refresh(Control control, BarItemLink link)
        {
            var item = link.Item;
            control.Visible = link.CanVisible;
            control.Enabled = item.Enabled;
            var box = control as FlowLayoutPanel;
            if (box != null && box.Controls.Count == 2)
            {
                box.Controls[0].Text = item.Caption;
                var edit = item as BarEditItem;
                var editor = box.Controls[1] as DevExpress.XtraEditors.BaseEdit;
                if (edit != null && editor != null && !Equals(editor.EditValue, edit.EditValue)) editor.EditValue = edit.EditValue;
                else if (edit != null && editor == null && !box.Controls[1].Focused) box.Controls[1].Text = Convert.ToString(edit.EditValue);
                return;
            }
            control.Text = item.Caption;
            var button = control as ButtonBase;
            if (button != null)
            {
                var large = control.Height >= 60;
                var image = large ? (item.LargeGlyph ?? item.Glyph) : (item.Glyph ?? item.LargeGlyph);
                if (image != null && !large && image.Height > 20) image = new Bitmap(image, new Size(16, 16));
                button.Image = image;
                Hints.SetToolTip(button, string.IsNullOrEmpty(item.Hint) ? null : item.Hint);
            }
            var check = control as CheckBox;
            var pressable = item as BarBaseButtonItem;
            if (check != null && pressable != null) check.Checked = pressable.Down;
        }

        /// <summary>A ribbon item's button: a click leaves the keyboard focus where it is.</summary>
        private sealed class ItemButton : Button
        {
            public ItemButton() { SetStyle(ControlStyles.Selectable, false); }
        }

        private sealed class ItemCheckButton : CheckBox
        {
            public ItemCheckButton() { SetStyle(ControlStyles.Selectable, false); }
        }

        private static Control CreateGallery(RibbonGalleryBarItem galleryItem)
        {
            // A gallery shows here as a wrapping panel of plain buttons, one per gallery item. It
            // has no scroll or drop-down buttons and no item selection, which the DevExpress
            // in-ribbon gallery has.
            var flow = new FlowLayoutPanel { AutoSize = true, WrapContents = true, MaximumSize = new Size(400, GroupHeight - 20) };
            foreach (var group in galleryItem.Gallery.Groups)
            {
                foreach (var item in group.Items)
                {
                    var galleryEntry = item;
                    var button = new ItemButton { Text = galleryItem.Gallery.ShowItemText ? item.Caption : string.Empty, Image = item.Image, AutoSize = true, TextImageRelation = TextImageRelation.ImageAboveText };
                    button.Click += (s, e) => galleryItem.Gallery.RaiseItemClick(galleryEntry);
                    flow.Controls.Add(button);
                }
            }
            return flow;
        }
    }
}
