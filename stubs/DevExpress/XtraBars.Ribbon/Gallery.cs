// Stand-in for DevExpress XtraBars.Ribbon galleries (not the real library): gallery items, groups, the ribbon gallery item and the gallery drop-down.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon.Gallery;

namespace DevExpress.XtraBars.Ribbon
{
    public enum GallerySizeMode { None, Vertical, Both }

    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);

    public class GalleryItemClickEventArgs : EventArgs
    {
        public GalleryItemClickEventArgs(GalleryItem item, BaseGallery gallery) { Item = item; Gallery = gallery; }
        public GalleryItem Item { get; private set; }
        public BaseGallery Gallery { get; private set; }
    }

    public class GalleryItem
    {
        public GalleryItem() { }
        public GalleryItem(Image image, string caption, string description) { Image = image; Caption = caption; Description = description; }
        public Image Image { get; set; }
        public Image HoverImage { get; set; }
        public string Caption { get; set; }
        public string Description { get; set; }
        public string Hint { get; set; }
        public object Tag { get; set; }
        public bool Checked { get; set; }
        public bool Visible { get; set; } = true;
        public int ImageIndex { get; set; } = -1;
    }

    public class GalleryItemCollection : Collection<GalleryItem>
    {
        public void AddRange(GalleryItem[] items) { foreach (var i in items) Add(i); }
    }

    public class GalleryItemGroup
    {
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public GalleryItemCollection Items { get; } = new GalleryItemCollection();
    }

    public class GalleryItemGroupCollection : Collection<GalleryItemGroup>
    {
        public void AddRange(GalleryItemGroup[] groups) { foreach (var g in groups) Add(g); }
    }

    /// <summary>Groups of picture items; a click on one raises ItemClick.</summary>
    public class BaseGallery
    {
        public GalleryItemGroupCollection Groups { get; } = new GalleryItemGroupCollection();
        public int ColumnCount { get; set; }
        public int RowCount { get; set; }
        public Size ImageSize { get; set; }
        public bool AllowFilter { get; set; }
        public bool DrawImageBackground { get; set; }
        public bool ShowItemText { get; set; }
        public bool ShowGroupCaption { get; set; } = true;
        public GallerySizeMode AutoSize { get; set; }
        public ShowScrollBar ShowScrollBar { get; set; }
        public event GalleryItemClickEventHandler ItemClick;
        public event EventHandler GalleryChanged;

        public void RefreshGallery() { GalleryChanged?.Invoke(this, EventArgs.Empty); }

        internal void RaiseItemClick(GalleryItem item) { ItemClick?.Invoke(this, new GalleryItemClickEventArgs(item, this)); }
    }

    public class InRibbonGallery : BaseGallery { }
    public class GalleryDropDownGallery : BaseGallery { }

    /// <summary>A popup menu holding a gallery; a click on a gallery item raises GalleryItemClick.</summary>
    public class GalleryDropDown : PopupMenu, ISupportInitialize
    {
        public GalleryDropDown() { Gallery.ItemClick += (s, e) => GalleryItemClick?.Invoke(this, e); }
        public GalleryDropDown(IContainer container) : this() { container?.Add(this); }

        public GalleryDropDownGallery Gallery { get; } = new GalleryDropDownGallery();
        public event GalleryItemClickEventHandler GalleryItemClick;

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// Shows the gallery as flat menu entries, one per visible item, with group captions as
        /// bold labels. DevExpress shows the items as a grid of images instead. ColumnCount,
        /// RowCount, AllowFilter, DrawImageBackground, AutoSize and ShowScrollBar have no effect on
        /// this menu.
        /// </summary>
        internal override void FillMenu(ContextMenuStrip strip)
        {
            foreach (var group in Gallery.Groups)
            {
                if (!group.Visible) continue;
                if (strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                if (Gallery.ShowGroupCaption && !string.IsNullOrEmpty(group.Caption)) strip.Items.Add(new ToolStripLabel(group.Caption) { Font = new Font(strip.Font, FontStyle.Bold) });
                foreach (var item in group.Items)
                {
                    if (!item.Visible) continue;
                    var entry = item;
                    var image = item.Image != null && !Gallery.ImageSize.IsEmpty ? new Bitmap(item.Image, Gallery.ImageSize) : item.Image;
                    strip.Items.Add(new ToolStripMenuItem(Gallery.ShowItemText ? item.Caption : string.Empty, image, (s, e) => Gallery.RaiseItemClick(entry)) { Checked = item.Checked, ImageScaling = ToolStripItemImageScaling.None });
                }
            }
            base.FillMenu(strip);
        }
    }
}

namespace DevExpress.XtraBars.Ribbon.Gallery
{
    public enum ShowScrollBar { Auto, Show, Hide }
}

namespace DevExpress.XtraBars
{
    /// <summary>A gallery shown inside a ribbon group.</summary>
    public class RibbonGalleryBarItem : BarItem
    {
        public RibbonGalleryBarItem() { Gallery.ItemClick += (s, e) => GalleryItemClick?.Invoke(this, e); }
        public DevExpress.XtraBars.Ribbon.InRibbonGallery Gallery { get; } = new DevExpress.XtraBars.Ribbon.InRibbonGallery();
        public DevExpress.XtraBars.Ribbon.GalleryDropDown GalleryDropDown { get; set; }
        public event DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler GalleryItemClick;
    }
}
