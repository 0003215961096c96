using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.AsureID.DataMapping
{
    /// <summary>
    /// A list box that draws an icon beside one item (IconIndex; the key column of a table box)
    /// and reports when its items scroll, so join lines drawn to its rows can follow.
    /// </summary>
    public class ListBoxEx : ListBox
    {
        private int m_lastTopIndex;

        /// <summary>
        /// Raised when the first shown item changes.
        /// </summary>
        public event ScrollEventHandler Scrolled;

        /// <summary>
        /// The icon drawn before the item at <see cref="IconIndex"/>.
        /// </summary>
        public Image Icon { get; set; }

        /// <summary>
        /// The item that gets the icon; -1 for none.
        /// </summary>
        public int IconIndex { get; set; }

        /// <summary>
        /// The index of the first shown item.
        /// </summary>
        public int VerticalScollPosition
        {
            get { return TopIndex; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            CheckScrolled();
            if (e.Index < 0 || e.Index >= Items.Count)
            {
                return;
            }
            e.DrawBackground();
            int textLeft = e.Bounds.Left + 2;
            if (Icon != null)
            {
                if (e.Index == IconIndex)
                {
                    e.Graphics.DrawImage(Icon, e.Bounds.Left + 1, e.Bounds.Top + (e.Bounds.Height - Math.Min(Icon.Height, e.Bounds.Height)) / 2,
                        Math.Min(Icon.Width, e.Bounds.Height), Math.Min(Icon.Height, e.Bounds.Height));
                }
                textLeft += e.Bounds.Height;
            }
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, new Rectangle(textLeft, e.Bounds.Top, e.Bounds.Right - textLeft, e.Bounds.Height),
                e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.DrawFocusRectangle();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            CheckScrolled();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            CheckScrolled();
        }

        private void CheckScrolled()
        {
            if (TopIndex != m_lastTopIndex)
            {
                var args = new ScrollEventArgs(TopIndex > m_lastTopIndex ? ScrollEventType.SmallIncrement : ScrollEventType.SmallDecrement,
                    m_lastTopIndex, TopIndex, ScrollOrientation.VerticalScroll);
                m_lastTopIndex = TopIndex;
                Scrolled?.Invoke(this, args);
            }
        }
    }
}
