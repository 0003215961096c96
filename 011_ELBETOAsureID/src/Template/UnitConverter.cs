using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ELBETO.AsureID.Template
{
    /// <summary>
    /// Value converter class intended to help change between units.
    /// By default the class works in units of Inches unless it specifically states a different
    /// unit is required.  Some conversions rely on Graphic device contexts which means that you
    /// must pass the control's Graphics object to that method.
    /// </summary>
    public class UnitConverter
    {
        /// <summary>
        /// According to Asure research, default dpi is 300
        /// </summary>
        public const int nDPIDefault = 300;

        // Asure methods

        /// <summary>
        /// Asure Id uses custom 1000 units = 1inch default dpi = 300, 1 pix = 3,33 units
        /// </summary>
        /// <param name="asureUnits">Value in desired units</param>
        /// <returns>Value in inches </returns>
        public static int Asure2Inch(int asureUnits)
        {
            // Scales by 1000/300 with integer arithmetic: 300 gives 1000 and 150 gives 500. An
            // input of 1 gives 3 because the division truncates.
            return (asureUnits * 1000) / nDPIDefault;
        }

        ///<summary>Package conversion value for converting document/printer units to inches</summary>
        public const Single INCH_TO_MILLIMETER_CONVERSION = 25.4F;
        ///<summary>Package conversion value for converting document/printer units to inches</summary>
        public const Single INCH_TO_DOCUMENT_CONVERSION = 300F;
        ///<summary>Package conversion value for converting document/printer units to inches</summary>
        public const Single INCH_TO_POINT_CONVERSION = 72F;

        /// <summary>
        /// Calculates the appropriate measurement of a value in inches displayed on
        /// a specific device context
        /// This method does require Graphics to determine display resolution
        /// </summary>
        /// <remarks>Pass desired control's drawing surface for display resolution accuracy,
        /// otherwise measurement can be off by roughly 20-30%</remarks>
        /// <param name="g">Control's Device Context, via Me.CreateGraphics()</param>
        /// <param name="orientation">Horizontal (X) or Vertical (Y) axis</param>
        /// <param name="inchMeasurement">Value in inches</param>
        /// <param name="unit">Unit to Convert To</param>
        /// <returns>Value in Desired Units</returns>
        public static Single ConvertInchesToUnits(Graphics g, Orientation orientation, Single inchMeasurement, GraphicsUnit unit)
        {
            return ConvertUnits(g, orientation, inchMeasurement, GraphicsUnit.Inch, unit);
        }

        /// <summary>
        /// Converts a given pointF from one GraphicsUnit type to another
        /// This method does require Graphics to determine display resolution
        /// </summary>
        /// <remarks>Pass desired control's drawing surface for display resolution accuracy,
        /// otherwise measurement can be off by roughly 20-30%</remarks>
        /// <param name="g">Control's Device Context, via Me.CreateGraphics()</param>
        /// <param name="pt">PointF to convert</param>
        /// <param name="fromUnit">Unit Conversion From</param>
        /// <param name="toUnit">Unit Conversion To</param>
        /// <returns>Converted PointF</returns>
        public static PointF ConvertUnits(Graphics g, PointF pt, GraphicsUnit fromUnit, GraphicsUnit toUnit)
        {
            // X uses the horizontal DPI and Y the vertical one. This only matters for Pixel and
            // Display units.
            Single h = ConvertUnits(g, Orientation.Horizontal, pt.X, fromUnit, toUnit);
            Single v = ConvertUnits(g, Orientation.Vertical, pt.Y, fromUnit, toUnit);
            return new PointF(h, v);
        }

        /// <summary>
        /// Converts a given SizefF from one GraphicsUnit type to another
        /// </summary>
        /// <remarks>Pass desired control's drawing surface for display resolution accuracy,
        /// otherwise measurement can be off by roughly 20-30%</remarks>
        /// <param name="g">Control's Device Context, via Me.CreateGraphics()</param>
        /// <param name="size">SizeF to convert</param>
        /// <param name="fromUnit">Unit Conversion From</param>
        /// <param name="toUnit">Unit Conversion To</param>
        /// <returns>Converted SizeF</returns>
        public static SizeF ConvertUnits(Graphics g, SizeF size, GraphicsUnit fromUnit, GraphicsUnit toUnit)
        {
            // Width follows the horizontal axis and height the vertical one.
            Single w = ConvertUnits(g, Orientation.Horizontal, size.Width, fromUnit, toUnit);
            Single h = ConvertUnits(g, Orientation.Vertical, size.Height, fromUnit, toUnit);
            return new SizeF(w, h);
        }

        /// <summary>
        /// Converts a given measurement from one GraphicsUnit type to another
        /// This method does require Graphics to determine display resolution
        /// </summary>
        /// <remarks>Pass desired control's drawing surface for display resolution accuracy,
        /// otherwise measurement can be off by roughly 20-30%</remarks>
        /// <param name="g">Control's Device Context, via Me.CreateGraphics()</param>
        /// <param name="orientation">Horizontal or Vertical axis</param>
        /// <param name="measurement">Float value to convert</param>
        /// <param name="fromUnit">Unit Conversion From</param>
        /// <param name="toUnit">Unit Conversion To</param>
        /// <returns>Converted float value</returns>
        public static Single ConvertUnits(
          Graphics g,
          Orientation orientation,
          Single measurement,
          GraphicsUnit fromUnit,
          GraphicsUnit toUnit)
        {
            // Equal units return the input unchanged, so g is not read on this path.
            if (fromUnit == toUnit)
                return measurement;

            // Every conversion goes through inches. For example, 25.4 Millimeter becomes 1 inch,
            // which then becomes 300 Document or 72 Point.
            Single valueInInches = 0F;
            switch (fromUnit)
            {
                case GraphicsUnit.Inch:
                    valueInInches = measurement;
                    break;

                case GraphicsUnit.Document:
                    valueInInches = measurement / INCH_TO_DOCUMENT_CONVERSION;
                    break;

                case GraphicsUnit.Millimeter:
                    valueInInches = measurement / INCH_TO_MILLIMETER_CONVERSION;
                    break;

                case GraphicsUnit.Point:
                    valueInInches = measurement / INCH_TO_POINT_CONVERSION;
                    break;
                // Display is handled the same as Pixel, using the device resolution of the chosen
                // axis, so g must be non-null for either. At 96 dpi, 48 pixels are 0.5 inch.
                case GraphicsUnit.Display:
                case GraphicsUnit.Pixel:
                    valueInInches = measurement / (Single)(orientation == Orientation.Horizontal ? g.DpiX : g.DpiY);
                    break;

                // World and any other unlisted unit throw ArgumentException, on either side of the
                // conversion.
                default:
                    throw new ArgumentException("ConvertUnits method only supports conversion between Document, Millimeter, Point, Pixel and Inch measurements");
            }

            switch (toUnit)
            {
                case GraphicsUnit.Inch:
                    return valueInInches;

                case GraphicsUnit.Document:
                    return valueInInches * INCH_TO_DOCUMENT_CONVERSION;

                case GraphicsUnit.Millimeter:
                    return valueInInches * INCH_TO_MILLIMETER_CONVERSION;

                case GraphicsUnit.Point:
                    return valueInInches * INCH_TO_POINT_CONVERSION;
                case GraphicsUnit.Display:
                case GraphicsUnit.Pixel:
                    // For example, 1 inch on a 120 dpi vertical axis gives 120 pixels.
                    return valueInInches * (Single)(orientation == Orientation.Horizontal ? g.DpiX : g.DpiY);

                default:
                    throw new ArgumentException("ConvertUnits method only supports conversion between Document, Millimeter, Point, Pixel and Inch measurements");
            }
        }

        /// <summary>
        /// Writes each byte as two uppercase hex digits followed by a space, so {0x0A, 0xFF} gives
        /// "0A FF " with a trailing space.
        /// </summary>
        public static String ByteToHex(byte[] input)
        {
            StringBuilder sb = new StringBuilder(64);
            foreach (byte b in input)
                sb.Append(b.ToString("X").PadLeft(2, '0').PadRight(3, ' '));
            return sb.ToString();
        }

        public static byte[] HexToByte(String input)
        {
            // Spaces are stripped first, so ByteToHex output parses back: "0A FF " gives {0x0A,
            // 0xFF}.
            input = input.Replace(" ", "");
            // After stripping, the length must be even. An odd length makes the last Substring
            // throw ArgumentOutOfRangeException, and a non-hex digit makes Byte.Parse throw
            // FormatException.
            byte[] ret = new byte[input.Length / 2];
            for (int i = 0; i < input.Length; i += 2)
            {
                ret[i / 2] = Byte.Parse(input.Substring(i, 2),
                  System.Globalization.NumberStyles.HexNumber);
            }
            return ret;
        }

        public static byte[] ConvertAsciiStringToBytes(string strAscii)
        {
            List<byte> customBytes = new List<byte>(strAscii.Length);
            foreach (char ch in strAscii)
            {
                // The cast keeps only the low 8 bits of each UTF-16 char, so characters above
                // U+00FF do not survive.
                customBytes.Add((byte)ch);
            }
            return customBytes.ToArray();
        }

        public static string ConvertBytesToAsciiString(byte[] customBytes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in customBytes)
            {
                // Each byte becomes the char with the same code from 0 to 255. This reverses
                // ConvertAsciiStringToBytes for characters up to U+00FF.
                sb.Append(Convert.ToChar(b));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the axis-aligned bounding box of the rectangle after rotating it about its
        /// centre. Example: a 100x50 rectangle at the origin rotated 90 degrees around (50,25)
        /// gives X 25, Y -25, width 50 and height 100.
        /// </summary>
        public static Rectangle RotateRectangleAroundCenterpoint(int rotateDegrees, Rectangle bounds)
        {
            using (Matrix m = new Matrix(1, 0, 0, 1, 0, 0))
            {
                Point[] ptsOrig = new Point[] { new Point(bounds.Left, bounds.Top), new Point(bounds.Right, bounds.Top), new Point(bounds.Right, bounds.Bottom), new Point(bounds.Left, bounds.Bottom) };
                // Rotate around center.
                Point centerpointToRotateAround = new Point(bounds.Left + (bounds.Width / 2), bounds.Top + (bounds.Height / 2));

                // The centre uses integer division, so an odd width or height moves the pivot half
                // a pixel toward the top-left.
                m.RotateAt(rotateDegrees, centerpointToRotateAround);
                // Transforming integer Points rounds each result to whole pixels.
                m.TransformPoints(ptsOrig);

                Rectangle newbounds = PointsToRectangle(ptsOrig);

                return newbounds;
            }
        }

        /// <summary>
        /// Gives the same kind of bounding box, but pivots on the bottom-left corner (Left,
        /// Bottom), so that corner stays fixed.
        /// </summary>
        public static Rectangle RotateRectangleAroundAroundLowerLeft(int rotateDegrees, Rectangle bounds)
        {
            using (Matrix m = new Matrix(1, 0, 0, 1, 0, 0))
            {
                Point[] ptsOrig = new Point[] { new Point(bounds.Left, bounds.Top), new Point(bounds.Right, bounds.Top), new Point(bounds.Right, bounds.Bottom), new Point(bounds.Left, bounds.Bottom) };

                // Rotate around lower left corner.
                Point centerpointToRotateAround = new Point(bounds.Left, bounds.Bottom); 

                m.RotateAt(rotateDegrees, centerpointToRotateAround);
                m.TransformPoints(ptsOrig);

                Rectangle newbounds = PointsToRectangle(ptsOrig);

                return newbounds;
            }
        }

        /// <summary>
        /// Returns the smallest rectangle that holds all the points. Width and height are max minus
        /// min, so the extreme points lie on the right and bottom edges.
        /// </summary>
        public static Rectangle PointsToRectangle(Point[] pts)
        {
            // The bounds start at the opposite extremes so that the first point sets all four.
            int minx = Int32.MaxValue;
            int miny = Int32.MaxValue;
            int maxx = Int32.MinValue;
            int maxy = Int32.MinValue;

            foreach (Point pt in pts)
            {
                if (pt.X < minx)
                    minx = pt.X;
                if (pt.Y < miny)
                    miny = pt.Y;
                if (pt.X > maxx)
                    maxx = pt.X;
                if (pt.Y > maxy)
                    maxy = pt.Y;
            }

            return new Rectangle(minx, miny, maxx - minx, maxy - miny);
        }
    }
}
