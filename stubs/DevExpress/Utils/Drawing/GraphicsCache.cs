// Stand-in for DevExpress (not the real library): a drawing helper around a Graphics, and object states.
using System;
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    [Flags]
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }

    /// <summary>Draws on a Graphics; brushes and pens it makes are freed with it.</summary>
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
        }

        public GraphicsCache(System.Windows.Forms.PaintEventArgs e) : this(e.Graphics) { }

        public Graphics Graphics { get; private set; }
        public System.Windows.Forms.PaintEventArgs PaintArgs { get; set; }

        /// <summary>
        /// Each call makes a new brush, pen or font, and Dispose below frees none of them.
        /// DevExpress's GraphicsCache keeps these objects and frees them when it is disposed.
        /// </summary>
        public Brush GetSolidBrush(Color color) => new SolidBrush(color);
        public Pen GetPen(Color color) => new Pen(color);
        public Pen GetPen(Color color, int width) => new Pen(color, width);
        public Font GetFont(Font font, FontStyle style) => new Font(font, style);

        public void FillRectangle(Brush brush, Rectangle rect) { Graphics.FillRectangle(brush, rect); }
        public void FillRectangle(Color color, Rectangle rect) { using (var brush = new SolidBrush(color)) Graphics.FillRectangle(brush, rect); }
        public void DrawRectangle(Pen pen, Rectangle rect) { Graphics.DrawRectangle(pen, rect); }
        public void DrawImage(Image image, Rectangle rect) { Graphics.DrawImage(image, rect); }
        public void DrawImage(Image image, Point point) { Graphics.DrawImage(image, point); }
        public void DrawLine(Pen pen, Point a, Point b) { Graphics.DrawLine(pen, a, b); }
        public void DrawString(string text, Font font, Brush brush, Rectangle rect) { Graphics.DrawString(text, font, brush, rect); }
        public void DrawString(string text, Font font, Brush brush, Rectangle rect, StringFormat format) { Graphics.DrawString(text, font, brush, rect, format); }
        public void DrawString(string text, Font font, Brush brush, RectangleF rect, StringFormat format) { Graphics.DrawString(text, font, brush, rect, format); }
        public SizeF CalcTextSize(string text, Font font, StringFormat format, int maxWidth) => Graphics.MeasureString(text, font, maxWidth, format);

        public void Dispose() { }
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>What a painter draws: bounds, state and the cache to draw with.</summary>
    public class ObjectInfoArgs
    {
        public ObjectInfoArgs() { }

        public ObjectInfoArgs(GraphicsCache cache)
        {
            Cache = cache;
        }

        public ObjectInfoArgs(GraphicsCache cache, System.Drawing.Rectangle bounds, ObjectState state) : this(cache)
        {
            Bounds = bounds;
            State = state;
        }

        public GraphicsCache Cache { get; set; }
        public System.Drawing.Graphics Graphics => Cache?.Graphics;
        public System.Drawing.Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
    }
}
