// Stand-in for DevExpress (not the real library): a named list of images shared by controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>The images of an <see cref="ImageCollection"/>, also reachable by key.</summary>
    public class ImageCollectionImages : List<Image>
    {
        private readonly Dictionary<string, Image> byKey = new Dictionary<string, Image>();

        public Image this[string key] => byKey.TryGetValue(key, out var image) ? image : null;

        public void Add(Image image, string key)
        {
            Add(image);
            byKey[key] = image;
        }

        public void AddImage(Image image)
        {
            Add(image);
        }

        public void AddImage(Image image, string key)
        {
            Add(image, key);
        }

        public bool ContainsKey(string key) => byKey.ContainsKey(key);
    }

    /// <summary>A component holding images by index and key.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection() { }

        public ImageCollection(IContainer container) : this()
        {
            container?.Add(this);
        }

        public ImageCollectionImages Images { get; } = new ImageCollectionImages();
        public Size ImageSize { get; set; } = new Size(16, 16);
        public Color TransparentColor { get; set; }
        public ImageListStreamer ImageStream { get; set; }

        public void AddImage(Image image)
        {
            Images.Add(image);
        }

        public void AddImage(Image image, string key)
        {
            Images.Add(image, key);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
