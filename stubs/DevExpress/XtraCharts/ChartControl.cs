// Stand-in for DevExpress XtraCharts (not the real library): an owner-drawn pie chart of series points on WinForms.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraCharts
{
    public enum PieSeriesLabelPosition { Inside, Outside, TwoColumns, Radial, Tangent }
    public enum PointView { Argument, Values, ArgumentAndValues, SeriesName, Undefined }
    public enum NumericFormat { General, Scientific, FixedPoint, Currency, Percent, Number }

    public class NumericOptions
    {
        public NumericFormat Format { get; set; }
        public int Precision { get; set; } = 2;
    }

    public class PointOptions
    {
        public PointView PointView { get; set; } = PointView.Values;
        public NumericOptions ValueNumericOptions { get; } = new NumericOptions();
    }

    public class PiePointOptions : PointOptions { }

    /// <summary>Designer code brackets each chart element's set-up in BeginInit/EndInit; nothing is deferred here.</summary>
    public class ChartElement : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SeriesLabelBase : ChartElement
    {
        public bool Visible { get; set; } = true;
        public bool LineVisible { get; set; }
        public Font Font { get; set; }
        public Color TextColor { get; set; }
    }

    public class PieSeriesLabel : SeriesLabelBase { public PieSeriesLabelPosition Position { get; set; } }
    public class Pie3DSeriesLabel : PieSeriesLabel { }

    public class SeriesViewBase : ChartElement { }
    public class PieSeriesView : SeriesViewBase { public int ExplodedDistancePercentage { get; set; } }
    public class Pie3DSeriesView : PieSeriesView { public int Depth { get; set; } }

    public class Diagram : ChartElement { }
    public class SimpleDiagram : Diagram { }
    public class SimpleDiagram3D : SimpleDiagram { public string RotationMatrixSerializable { get; set; } }

    public class SeriesPoint
    {
        public SeriesPoint(object argument, params double[] values) { Argument = Convert.ToString(argument); Values = values; }
        public SeriesPoint(object argument, object[] values, int id) { Argument = Convert.ToString(argument); Values = values.Select(Convert.ToDouble).ToArray(); Id = id; }
        public string Argument { get; set; }
        public double[] Values { get; set; }
        public int Id { get; set; }
        public Color Color { get; set; }
    }

    public class SeriesPointCollection : Collection<SeriesPoint>
    {
        public void AddRange(SeriesPoint[] points) { foreach (var p in points) Add(p); }
    }

    public class Series : ChartElement
    {
        public Series() { }
        /// <summary>
        /// The viewType argument is ignored, so View stays a PieSeriesView and the series is drawn
        /// as a pie. DevExpress instead builds a view of the given type.
        /// </summary>
        public Series(string name, ViewType viewType) { Name = name; }
        public string Name { get; set; }
        public SeriesPointCollection Points { get; } = new SeriesPointCollection();
        public SeriesLabelBase Label { get; set; } = new PieSeriesLabel();
        public SeriesViewBase View { get; set; } = new PieSeriesView();
        public PointOptions PointOptions { get; set; } = new PiePointOptions();
        public bool Visible { get; set; } = true;
    }

    public enum ViewType { Pie, Pie3D, Doughnut, Bar, Line }

    public class SeriesCollection : Collection<Series>
    {
        public void AddRange(Series[] series) { foreach (var s in series) Add(s); }
    }

    public class ChartTitle
    {
        public string Text { get; set; }
        public bool WordWrap { get; set; }
        public bool Visible { get; set; } = true;
        public Font Font { get; set; }
        public StringAlignment Alignment { get; set; } = StringAlignment.Center;
    }

    public class ChartTitleCollection : Collection<ChartTitle>
    {
        public void AddRange(ChartTitle[] titles) { foreach (var t in titles) Add(t); }
    }

    public class BorderOptions { public Color Color { get; set; } public bool Visible { get; set; } = true; }
    public class Legend { public bool Visible { get; set; } = true; }

    /// <summary>Draws the first visible series as a pie, each slice labelled by its argument and/or value.</summary>
    public class ChartControl : Control, ISupportInitialize
    {
        private static readonly Color[] Palette = { Color.FromArgb(79, 129, 189), Color.FromArgb(192, 80, 77), Color.FromArgb(155, 187, 89), Color.FromArgb(128, 100, 162), Color.FromArgb(75, 172, 198), Color.FromArgb(247, 150, 70) };

        public ChartControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        public SeriesCollection Series { get; } = new SeriesCollection();
        public Series SeriesTemplate { get; } = new Series();
        public ChartTitleCollection Titles { get; } = new ChartTitleCollection();
        public BorderOptions BorderOptions { get; } = new BorderOptions();
        public Legend Legend { get; } = new Legend();
        public Diagram Diagram { get; set; }

        public Series[] SeriesSerializable
        {
            get { return Series.ToArray(); }
            set { Series.Clear(); if (value != null) Series.AddRange(value); Invalidate(); }
        }

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }
        public void RefreshData() { Invalidate(); }

        private static string Label(Series series, SeriesPoint point, double total)
        {
            var options = series.PointOptions ?? new PiePointOptions();
            double value = point.Values.Length > 0 ? point.Values[0] : 0;
            // Only NumericFormat.Percent is handled here; every other format (Currency,
            // Scientific, FixedPoint, General, Number) is written as "N" with the precision.
            // DevExpress formats each kind in its own way.
            string valueText = options.ValueNumericOptions.Format == NumericFormat.Percent
                ? (total > 0 ? (value / total).ToString("P" + options.ValueNumericOptions.Precision) : "0%")
                : value.ToString("N" + options.ValueNumericOptions.Precision);
            switch (options.PointView)
            {
                case PointView.Argument: return point.Argument;
                case PointView.ArgumentAndValues: return point.Argument + ": " + valueText;
                // PointView.SeriesName falls through to the value text here. In DevExpress that
                // option shows the series name.
                default: return valueText;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            var area = ClientRectangle;
            foreach (var title in Titles.Where(t => t.Visible && !string.IsNullOrEmpty(t.Text)))
            {
                var font = title.Font ?? new Font(Font.FontFamily, 11f);
                var size = TextRenderer.MeasureText(g, title.Text, font, new Size(area.Width, 0), TextFormatFlags.WordBreak);
                // Title Alignment and WordWrap are never read, so every title is centred and
                // word-wrapped. DevExpress places the title by its Alignment.
                TextRenderer.DrawText(g, title.Text, font, new Rectangle(area.X, area.Y, area.Width, size.Height), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);
                area = new Rectangle(area.X, area.Y + size.Height + 4, area.Width, area.Height - size.Height - 4);
            }
            // Legend, Diagram, BorderOptions, the view's ExplodedDistancePercentage and Depth, and
            // the label's Position are never read. So no legend, border, explosion or 3D depth is
            // drawn, and labels always sit inside the slice. DevExpress draws all of these.
            var series = Series.FirstOrDefault(s => s.Visible);
            if (series == null || series.Points.Count == 0) return;
            double total = series.Points.Sum(p => Math.Max(0, p.Values.Length > 0 ? p.Values[0] : 0));
            int diameter = Math.Max(10, Math.Min(area.Width, area.Height) - 8);
            var pie = new Rectangle(area.X + (area.Width - diameter) / 2, area.Y + (area.Height - diameter) / 2, diameter, diameter);
            float angle = -90;
            for (int i = 0; i < series.Points.Count; i++)
            {
                var point = series.Points[i];
                double value = Math.Max(0, point.Values.Length > 0 ? point.Values[0] : 0);
                float sweep = total > 0 ? (float)(value / total * 360) : (i == 0 ? 360 : 0);
                var color = point.Color.IsEmpty ? Palette[i % Palette.Length] : point.Color;
                using (var brush = new SolidBrush(color)) g.FillPie(brush, pie, angle, sweep);
                g.DrawPie(Pens.White, pie, angle, sweep);
                if (series.Label == null || series.Label.Visible)
                {
                    double mid = (angle + sweep / 2) * Math.PI / 180;
                    var centre = new PointF(pie.X + pie.Width / 2f + (float)(Math.Cos(mid) * pie.Width / 4), pie.Y + pie.Height / 2f + (float)(Math.Sin(mid) * pie.Height / 4));
                    var text = Label(series, point, total);
                    var size = g.MeasureString(text, Font);
                    g.DrawString(text, Font, Brushes.White, centre.X - size.Width / 2, centre.Y - size.Height / 2);
                }
                angle += sweep;
            }
        }
    }
}
