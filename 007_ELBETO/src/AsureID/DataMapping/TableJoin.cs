/*
 * Joins a field of one table control to a field of another and draws the join as a connector of
 * three segments. GetDrawingPath asks each table for its field's screen point, maps both points
 * into the surface's client coordinates and adds horizontal tails, so drawing and hit testing
 * share the same shape.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ELBETO.AsureID.DataMapping
{
    public class TableJoin
    {
        #region Fields
        private const int LINK_TAIL_LENGTH_MIN = 25;

        private Color DEFAULT_COLOR = Color.Blue;
        private Color SELECTED_COLOR = Color.LawnGreen;

        private TableControl _table1;
        private TableControl _table2;
        private string _field1;
        private string _field2;
        private bool _isSelected;
        #endregion

        #region Properties
        public TableControl Table1
        {
            get { return _table1; }
        }

        public TableControl Table2
        {
            get { return _table2; }
        }

        public string Field1
        {
            get { return _field1; }
        }

        public string Field2
        {
            get { return _field2; }
        }

        public bool IsSelected {
            get { return _isSelected; }
            set { _isSelected = value; }
        }
        #endregion

        public TableJoin(TableControl Table1, string Field1, TableControl Table2, string Field2)
        {
            _table1 = Table1;
            _table2 = Table2;
            _field1 = Field1;
            _field2 = Field2;
        }

        #region Link Painting
        public void DrawJoinLine(Graphics g, Control DrawSurface)
        {
            // if Table2 is to the left of Table1, swap their order in struct
            if (_table1.Location.X > _table2.Location.X) {
                TableControl tbl = _table1;
                string fld = _field1;
                _table1 = _table2;
                _field1 = _field2;
                _table2 = tbl;
                _field2 = fld;
            }

            Pen linkPen;
            if (_isSelected) {
                linkPen = new Pen(SELECTED_COLOR, 2);
            }
            else {
                linkPen = new Pen(DEFAULT_COLOR, 2);
            }

            GraphicsPath path = GetDrawingPath(DrawSurface);
            g.DrawPath(linkPen, path);
        }

        /// <summary>
        /// HitPoint must be in DrawSurface client coordinates; the test uses a 2-pixel outline.
        /// </summary>
        public bool HitTest(Point HitPoint, Control DrawSurface)
        {
            using (GraphicsPath path = GetDrawingPath(DrawSurface))
            using (Pen hitPen = new Pen(DEFAULT_COLOR, 2)) {
                return path.IsOutlineVisible(HitPoint, hitPen);
            }
        }

        private GraphicsPath GetDrawingPath(Control DrawSurface)
        {
            Point[] points = new Point[4];
            points[0] = DrawSurface.PointToClient(_table1.CalcLinkLocation(_field1, true));
            points[3] = DrawSurface.PointToClient(_table2.CalcLinkLocation(_field2, false));
            // Example: x from 100 to 400 gives tails of 60; tables 50 apart give the minimum 25.
            int tailLength = Math.Max(LINK_TAIL_LENGTH_MIN, (points[3].X - points[0].X) / 5);
            points[1] = new Point(points[0].X + tailLength, points[0].Y);
            points[2] = new Point(points[3].X - tailLength, points[3].Y);
            GraphicsPath GPath = new GraphicsPath();
            GPath.AddLines(points);
            return GPath;
        }
        #endregion
    }
}
