using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using ELBETO.AsureID.TemplateConversion;
using ELBETO.iDirector;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.CardDesign.Control
{
    class Globals : UnitConverter
    {
        public const int TOOLTIP_POPUP_DURATION = 2500;

        #region Translation

        /// <summary>
        /// GraphicsUnit.Document is 1/300 inch, so at zoomFactor 1 one page unit is one layout
        /// unit; at 2 each unit covers twice the pixels. The translation maps bounds.X/Y to the
        /// page origin.
        /// </summary>
        internal static void SetToAsureUnits(Graphics g, float zoomFactor, RectangleF bounds)
        {
            g.PageUnit = GraphicsUnit.Document;
            SetPageScale(g, zoomFactor);
            g.TranslateTransform(-bounds.X, -bounds.Y);
        }

        /// <summary>
        /// Sets the page scale. Mono's libgdiplus keeps PageScale but draws without it, so there the
        /// world transform scales the drawing as well.
        /// </summary>
        internal static void SetPageScale(Graphics g, float scale)
        {
            g.PageScale = scale;
            if (System.Type.GetType("Mono.Runtime") != null)
                g.ScaleTransform(scale, scale);
        }


        /// <summary>
        /// Page to device (toDevice) or back: the page unit and scale, what
        /// Graphics.TransformPoints between those spaces does (Mono's libgdiplus leaves it undone).
        /// </summary>
        private static void ScalePoints(Graphics g, Point[] apt, bool toDevice)
        {
            float unitsPerInch = g.PageUnit == GraphicsUnit.Document ? 300f : g.PageUnit == GraphicsUnit.Inch ? 1f :
                g.PageUnit == GraphicsUnit.Point ? 72f : g.PageUnit == GraphicsUnit.Millimeter ? 25.4f : g.DpiX;
            float scale = g.PageScale * g.DpiX / unitsPerInch;
            if (!toDevice)
                scale = 1 / scale;
            for (int i = 0; i < apt.Length; i++)
                apt[i] = new Point((int)System.Math.Round(apt[i].X * scale), (int)System.Math.Round(apt[i].Y * scale));
        }

        /// <summary>
        /// Converts an array of Point structures from Pixels to Asure coordinates 
        /// based on Graphics object.
        /// </summary>  
        public static Point[] Pixel2Asure(Graphics g, Point[] apt, bool translate)
        {
            ScalePoints(g, apt, false);
            if (translate)
            {
                for (int i = apt.Length - 1; i >= 0; i--)
                {
                    apt[i].Offset((int)g.VisibleClipBounds.X, (int)g.VisibleClipBounds.Y);
                }
            }
            return apt;
       }

        /// <summary>
        /// Converts an array of Points structures from Pixels to Asure coordinates based on Graphics object.
        /// </summary>  
        /// <param name="g">Graphics object</param>
        /// <param name="apt"> Array of normalized Points to convert</param>
        public static Point[] Pixel2Asure(Graphics g, Point[] apt)
        {
            return Pixel2Asure(g, apt, true);
            
        }

        /// <summary>
        /// Converts an Point structure from Pixels to Asure coordinates based on Graphics object.
        /// </summary>  
        /// <param name="g">Graphics object</param>
        /// <param name="pt"> Point in pixels to convert</param>
        public static Point Pixel2Asure(Graphics g, Point pt)
        {
            return Pixel2Asure(g, pt, true);
        }

        /// <summary>
        /// Wrapping the point in a new array leaves the caller's Point untouched.
        /// </summary>
        public static Point Pixel2Asure(Graphics g, Point pt, bool translate)
        {
            return Pixel2Asure(g, new Point[] { pt }, translate)[0];
        }


        /// <summary>
        /// Converts an Size structure from Pixels to Asure coordinates based on Graphics object.
        /// </summary>
        public static Size Pixel2Asure(Graphics g, Size sz)
        {
            // A size is an extent, not a position, so it is never offset by the clip bounds.
            return new Size(Pixel2Asure(g, new Point[] { new Point(sz) }, false)[0]);
        }

        /// <summary>
        /// Converts an array of Points structures from Asure coordinates to Pixel based on Graphics object.
        /// </summary>  
        /// <param name="g">Graphics object</param>
        /// <param name="apt"> Array of Points to convert</param>
        /// <param name="translate">Whether to offset the points by the visible clip bounds</param>
        public static Point[] Asure2Pixel(Graphics g, Point[] apt, bool translate)
        {
            if (translate)
            {
                for (int i = apt.Length - 1; i >= 0; i--)
                {
                    apt[i].Offset((int) -g.VisibleClipBounds.X, (int) -g.VisibleClipBounds.Y);
                }
            }
            
            ScalePoints(g, apt, true);
            return apt;
        }

        public static Point Asure2Pixel(Graphics g, Point pt, bool translate)
        {
            return Asure2Pixel(g, new Point[] { pt }, translate)[0];
        }
        public static Point Asure2Pixel(Graphics g, Point pt)
        {
            return Asure2Pixel(g, pt, true);

        }

        /// <summary>
        /// Converts an Size structure from Asure to Pixel coordinates based on Graphics object.
        /// </summary>
        public static Size Asure2Pixel(Graphics g, Size sz)
        {
            return new Size(Asure2Pixel(g, new Point[] { new Point(sz) }, false)[0]);
        }

        #endregion

        /// <summary>
        /// Truncates toward zero: 125 thousandths gives 37.5, returned as 37.
        /// </summary>
        public static int Inch2Asure(int nThousandths)
        {
            return (int)Inch2Asure((float)nThousandths);
        }

        /// <summary>
        /// Thousandths of an inch to 300-dpi units: 1000 gives 300, 500 gives 150.
        /// </summary>
        public static float Inch2Asure(float nThousandths)
        {
            return (nThousandths * 300f / 1000.0f);
        }

        /// <summary>
        /// Only Pixel and Millimeter are converted; any other unit is returned unchanged, so a
        /// value in Inch passes through as is.
        /// </summary>
        public static float ConvertUnitsToInches(Graphics g, Orientation orientation, float measurement, GraphicsUnit unit)
        {
            switch (unit)
            {
                case GraphicsUnit.Pixel:
                    // Uses the DPI of the given axis: 192 px at 96 dpi gives 2 inches.
                    return measurement / (float)((orientation == Orientation.Horizontal) ? g.DpiX : g.DpiY);

                case GraphicsUnit.Millimeter:
                    return measurement / 25.4f;

                default:
                    return measurement;
            }
        }

        public static float PixelsToUnits(Graphics g, Orientation orientation, int screenPixels, GraphicsUnit unit)
        {
            // Display is handled the same as Pixel and returned unchanged.
            if ((unit == GraphicsUnit.Display) || (unit == GraphicsUnit.Pixel))
            {
                return (float)screenPixels;
            }
            else
            {
                float inches = (float)screenPixels / ((orientation == Orientation.Horizontal) ? g.DpiX : g.DpiY);
                return ELBETO.AsureID.Template.UnitConverter.ConvertInchesToUnits(g, orientation, inches, unit);
            }
        }

        public static PointF ConvertUnitsToPixel(Graphics g, PointF pt, GraphicsUnit unit)
        {
            return ConvertUnits(g, pt, GraphicsUnit.Pixel, unit);
        }

        public static bool FloatEquals(float obj1, float obj2, float float_delta)
        {
            // Both bounds are strict, so a difference exactly equal to float_delta is not equal,
            // and a delta of zero or below never matches.
            return ((obj1 - obj2) < float_delta) && ((obj1 - obj2) > -float_delta);
        }

        #region DesignObjectConversion

        /// <summary>
        /// Returns null for any type not listed, so callers must check. The first matching type
        /// wins, so if one listed type derives from another, the derived check must stay above it.
        /// </summary>
        internal static AsDesignObjectDrawn NewDesignObjectDrawnFromTemplate(ITemplateObject obj, AsCardSideControl cs)
        {
            if ((obj as AsVisualObjectEllipse) != null)
            {
                return new AsDesignObjectEllipse(cs, obj);
            }
            else if ((obj as TemplateObjectRectangle) != null)
            {
                return new AsDesignObjectRectangle(cs, obj);
            }
            else if ((obj as TemplateObjectLine) != null)
            {
                return new AsDesignObjectLine(cs, obj);
            }
            else if ((obj as TemplateObjectPolyline) != null)
            {
                return new AsDesignObjectPolyLine(cs, obj);
            }
            else if ((obj as TemplateObjectCompoundField) != null)
            {
                return new AsDesignObjectCompoundField(cs, obj);
            }
            else if ((obj as TemplateObjectText) != null)
            {
                return new AsDesignObjectStringField(cs, obj);
            }
            else if ((obj as TemplateObjectImage) != null)
            {
                return new AsDesignObjectImageField(cs, obj);
            }
            else if ((obj as TemplateObjectBarcode) != null)
            {
                return new AsDesignObjectBarcode(cs, obj);
            }
            else if ((obj as TemplateObjectMagstripe) != null)
            {
                return new AsDesignObjectMagstripe(cs, obj);
            }
            else
            {
                return null;
            }

        }
        #endregion
    }
}
