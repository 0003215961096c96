/*
 * Base parser and converter for a drawn template object. It decodes the header that every field
 * record starts with and turns it into a visual template object. FromBuffer reads attributes,
 * colours, line width, name, page, order, script, outline points and an optional condition, and
 * records errors along the way. It returns the offset where a subclass continues, or -1 when the
 * record is corrupt. ToTemplateObject reuses an object a subclass created, or builds a shape from
 * attr, then applies colours, frame width, bounds and visibility. Bits of attr select the shape
 * kind, whether the frame is drawn, whether the object prints and whether it converts at all.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using ELBETO.AsureID.Core;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// Basic  object defined in WCAD.h (virtutal object)
    /// </summary>
    public class WCadObjectInfo : ObjectInfo
    {        
        #region Protected Members

        /// <summary>
        /// Holds -1 until FromBuffer finishes, then the offset just past this record's parsed
        /// bytes; Length exposes it.
        /// </summary>
        protected int m_bufferLength = -1;
        protected List<TemplateError> m_templateErrors = new List<TemplateError>();
        protected bool m_isValidObject = true;
        
        protected uint attr;
        protected uint bkColor;
        protected uint foreColor;
        protected int lineW;
        protected int nameLength;
        protected string name;
        protected int numPoints;
        protected int onPage;
        protected uint order;
        protected int scripLength;
        protected string scrip;
        protected XY[] points;
        protected bool isConditionalField;
        protected AConditionInfo m_pCondition;
        protected AFInfo m_afInfo;
        protected DataFieldManager m_dfm;
        /// <summary>
        /// Cached conversion result. Subclasses create it before calling the base ToTemplateObject
        /// so the base does not choose a shape from attr.
        /// </summary>
        protected ITemplateObjectVisual m_templateObject;
        protected ATPFileHeader m_fileHeader;
        protected AFieldClassInfo m_classInfo;
        protected bool m_exclude;
        
        #endregion

        #region Public Members

        /// <summary>
        /// Returns the cached object unless there is none or attr has bit 0x40000000 set. Otherwise
        /// it calls the virtual ToTemplateObject, which returns null on every access while that bit
        /// is set.
        /// </summary>
        public ITemplateObjectVisual TemplateObject
        {
            get
            {
                if (m_templateObject != null && (this.attr & 0x40000000u) == 0)
                {
                    return m_templateObject;
                }
                else
                {
                    return ToTemplateObject();
                }
            }
        }
        /// <summary>
        /// Image fields read its version during FromBuffer, so assign it before parsing.
        /// </summary>
        public ATPFileHeader FileHeader
        {
            set { m_fileHeader = value; }
            get { return m_fileHeader; }
        }
        public int FileVersion
        {
            get { return m_fileHeader.version; }
        }
        public int ErrorCount
        {
            get { return m_templateErrors.Count; }
        }
        public bool IsValidObject
        {
            get { return m_isValidObject; }
        }
        public ReadOnlyCollection<TemplateError> Errors
        {
            get { return m_templateErrors.AsReadOnly(); }
        }
        public int Length
        {
            get { return this.m_bufferLength; }
        }
        public OldPage OnPage
        {
            get { return (OldPage)onPage; }
        }
        public uint Order
        {
            get { return order; }
        }
        public bool IsConditionalField
        {
            get { return isConditionalField; }
        }
        public AConditionInfo Condition
        {
            get { return m_pCondition; }
        }
        public AFInfo FieldInfo
        {
            get { return m_afInfo; }
            set { m_afInfo = value; }
        }
        public string Name
        {
            get { return name; }
        }
        public DataFieldManager DataFieldManager
        {
            get { return m_dfm; }
            set { m_dfm = value; }
        }
        public AFieldClassInfo ClassInfo
        {
            get { return m_classInfo; }
            set { m_classInfo = value; }
        }
        public bool IsPrintable
        {
            // When bit 0x20000000 is set the object is not printable, and ToTemplateObject then
            // hides it regardless of its condition.
            get { return (((attr & 0x20000000u) == 0) ? (true) : (false)); }
        }
        public bool Exlude
        {
            get { return m_exclude; }
            set { m_exclude = value; }
        }

        #endregion

        #region Public Member Functions

        /// <summary>
        /// Layout, read from offset 0: five 4-byte values (attr, bkColor, foreColor, lineW,
        /// nameLength), the ASCII name, then numPoints, onPage, order and scripLength, then the
        /// script, 8 bytes per point, a condition flag byte and, when that flag is set, the
        /// condition record.
        /// </summary>
        public virtual int FromBuffer(byte[] inBuffer)
        {            
            int k = 0;
            // An empty buffer logs a Major error under the name from FieldInfo, which must
            // therefore be set, and returns 0 rather than -1.
            if (inBuffer.Length == 0)
            {
                string name = "";
                name = m_afInfo.name;
                m_templateErrors.Add(new TemplateError(ErrorSeverity.Major, Module.ObjectData, name, "Empty Buffer", ""));
                return 0;
            }

            System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();

            attr = ACardDefs.GetBufferData<uint>(inBuffer, 0);
            k += 4;

            bkColor = ACardDefs.GetBufferData<uint>(inBuffer, k);
            k += 4;

            foreColor = ACardDefs.GetBufferData<uint>(inBuffer, k);
            k += 4;

            lineW = ACardDefs.GetBufferData<int>(inBuffer, k);
            k += 4;

            nameLength = ACardDefs.GetBufferData<int>(inBuffer, k);
            k += 4;

            // The name must end strictly before the buffer end. Example: with the header ending at
            // k = 20, a 5-byte name needs a buffer longer than 25 bytes.
            if (nameLength >= 0 && k + nameLength < inBuffer.Length)
            {
                this.name = ascii.GetString(inBuffer, k, nameLength);
                k += nameLength;
            }
            else
            {
                this.name = "";
                m_templateErrors.Add(new TemplateError(ErrorSeverity.TemplateCorrupt, Module.ObjectData, this.GetType().ToString(), "Name Value Out Of Range, corrupt template", ""));
                m_isValidObject = false;
                return -1;
            }

            numPoints = ACardDefs.GetBufferData<int>(inBuffer, k);
            k += 4;

            onPage = ACardDefs.GetBufferData<int>(inBuffer, k);
            k += 4;

            order = ACardDefs.GetBufferData<uint>(inBuffer, k);
            k += 4;
          
            scripLength = ACardDefs.GetBufferData<int>(inBuffer, k);
            k += 4;

            // The script is read only when its length is positive and it fits in the buffer;
            // otherwise scrip is empty.
            if ((scripLength > 0) && ((scripLength + k) < inBuffer.Length))
            {
                this.scrip = ascii.GetString(inBuffer, k, scripLength);
                k += scripLength;
            }
            else { this.scrip = ""; }

            // Only 1 to 99 points are accepted. Any other count marks the object invalid and
            // returns -1.
            if (numPoints > 0 && numPoints < 100)
            {
                points = new XY[numPoints];

                for (int i = 0; i < numPoints; ++i)
                {
                    // let's just make sure not to over run the buffer
                    if (k >= (inBuffer.Length - 8))
                    {
                        break;
                    }
                    
                    points[i].X = ACardDefs.GetBufferData<uint>(inBuffer, k);
                    k += 4;
                    points[i].Y = ACardDefs.GetBufferData<uint>(inBuffer, k);
                    k += 4;
                }
            }
            else
            {
                // The corrupt-points error is not logged when AFieldConInfo is a subclass of this
                // object's type, but the object is still marked invalid.
                if (!(typeof(ELBETO.AsureID.TemplateConversion.AFieldConInfo).IsSubclassOf(this.GetType())))
                {
                    m_templateErrors.Add(new TemplateError(ErrorSeverity.TemplateCorrupt, Module.ObjectData, this.name, "Points value out of range, probably a corrupt template", ""));
                }
                m_isValidObject = false;
                return -1;
            }
            
            // A single flag byte follows the points, and any nonzero value makes the field
            // conditional. The condition parser returns the offset just past its own bytes.
            byte cond = inBuffer[k++];
            isConditionalField = ((cond == (byte)0) ? false : true);

            if (isConditionalField)
            {
                m_pCondition = new AConditionInfo();
                k = m_pCondition.FromBuffer(inBuffer, k);
            }          
            
            m_bufferLength = k;

            return m_bufferLength;
        }
        /// <summary>
        /// Returns null when no object exists and attr names no known shape, and also when attr has
        /// bit 0x40000000 set. In that second case, colours, frame and geometry have already been
        /// applied to the cached object.
        /// </summary>
        public virtual ITemplateObjectVisual ToTemplateObject()
        {
            if (m_templateObject == null)
            {
                m_templateObject = this.CreateShapeObject((WCADAttrTypes)attr);

                if (m_templateObject == null)
                {
                    return null;
                }
            }

            // A zero colour counts as unset and leaves the object's colour as it was. Nonzero
            // values are Win32 COLORREF values that ColorTranslator converts.
            if (bkColor != 0x0)
            {
                m_templateObject.FillColor = System.Drawing.ColorTranslator.FromWin32((int)bkColor);
            }

            if (foreColor != 0)
            {
                m_templateObject.FrameColour = System.Drawing.ColorTranslator.FromWin32((int)foreColor);
            }

            // Frame width comes from lineW only when bit 0x01000000 is set; otherwise the frame is
            // turned off with width 0.
            if ((this.attr & 0x01000000u) == 0x01000000u)
            {
                m_templateObject.FrameWidth = (uint)lineW;
            }
            else
            {
                m_templateObject.FrameWidth = 0;
            }
            
            // This is the same 1 to 99 range FromBuffer accepts, so points is populated here. The
            // bounds come from the first two points.
            if (numPoints > 0 && numPoints < 100)
            {
                Point[] rectBoundaries = new Point[numPoints];

                for (int i = 0; i < numPoints; ++i)
                {
                    rectBoundaries[i] = new Point((int)points[i].X, (int)points[i].Y);
                }

                Rectangle r = CreateRect(rectBoundaries);

                m_templateObject.Size = r.Size;
                m_templateObject.Position = r.Location;
            }

            if ((this.attr & 0x40000000u) == 0x40000000u)
            {
                return null;
            }

            // Non-printable takes precedence over conditional. A conditional object's condition is
            // converted through the DataFieldManager, so set that manager before converting.
            if (IsPrintable == false)
            {
                m_templateObject.Visibility = FieldVisibility.Hidden;
            }
            else if (this.isConditionalField)
            {
                m_templateObject.Condition = this.m_pCondition.ToBooleanExpressionBase(m_dfm);
                m_templateObject.Visibility = FieldVisibility.Conditional;
            }
            else
            {
                m_templateObject.Visibility = FieldVisibility.Visible;
            }

            return m_templateObject;
        }

        #endregion

        #region Private Member Functions

        /// <summary>
        /// Masks attr with GRAPHattr and maps the shape kind to a new object. Any other kind yields
        /// null, which makes ToTemplateObject return null.
        /// </summary>
        private ITemplateObjectVisual CreateShapeObject(WCADAttrTypes attrType)
        {
            switch (attrType & WCADAttrTypes.GRAPHattr)
            {
                case WCADAttrTypes.aLINE:
                    {
                        return new TemplateObjectLine();
                    }
                case WCADAttrTypes.aPOLY:
                    {
                        return CreateNewPolyObject();                        
                    }
                case WCADAttrTypes.aRECT:
                    {
                        return new TemplateObjectRectangle();
                    }
                case WCADAttrTypes.aRoundRect:
                    {
                        return CreateNewRoundRect();                        
                    }
                case WCADAttrTypes.AEllipse:
                    {
                        return new AsVisualObjectEllipse();                        
                    }
                default:
                    {
                        return null;
                    }
            }
        }
        /// <summary>
        /// Corner size comes from the third point when at least three points exist, otherwise a 5
        /// by 5 default is used.
        /// </summary>
        private ITemplateObjectVisual CreateNewRoundRect()
        {
            TemplateObjectRectangle rect = new TemplateObjectRectangle();
            
            if (numPoints >= 3)
            {
                rect.CornerSize = new Size((int)points[2].X, (int)points[2].Y);
            }
            else
            {
                rect.CornerSize = new Size(5, 5);
            }

            return rect;
        }
        /// <summary>
        /// Copies every parsed point, in order, as a polyline vertex.
        /// </summary>
        private ITemplateObjectVisual CreateNewPolyObject()
        {
            TemplateObjectPolyline rect = new TemplateObjectPolyline();

            for (int i = 0; i < numPoints; ++i)
            {
                rect.Points.Add(new Point((int)points[i].X, (int)points[i].Y));
            }

            return rect;
        }
        /// <summary>
        /// Returns the low four bits of attr.
        /// </summary>
        private uint GetGraphAttr()
        {
            return (this.attr & 0x0F);  // get grapgh attributes
        }
        /// <summary>
        /// Returns an empty rectangle for null or empty input and for graph attribute 6. Otherwise
        /// the first point is the top-left and the second the bottom-right. Example: (10, 20) and
        /// (110, 70) give location (10, 20) and size 100 by 50 before ACardDefs.ConvertToNewUnits
        /// is applied.
        /// </summary>
        private Rectangle CreateRect(Point[] rectBoundaries)
        {
            Rectangle r = new Rectangle();

            if (rectBoundaries == null)
            {
                return r;
            }
            if (rectBoundaries.Length == 0)
            {
                return r;
            }
            if (GetGraphAttr() == 0x40000000u)
            {
                return r;
            }
            if (GetGraphAttr() == 6u)
            {
                return r;
            }

            // ok assume the start point is upper left corner and the end point is lower right corner

            Point startPt = new Point(rectBoundaries[0].X, rectBoundaries[0].Y);

            // Uses the second point; a single-point shape uses the first point again.
            int endIdx = (rectBoundaries.Length > 1) ? 1 : 0;
            Point endPt = new Point(rectBoundaries[endIdx].X, rectBoundaries[endIdx].Y);

            // If the second point lies above or left of the first, the size is negative and is
            // passed on as it is.
            int xSize = endPt.X - startPt.X;
            int ySize = endPt.Y - startPt.Y;

            Size sz = new Size(xSize, ySize);

            r = new Rectangle(startPt, sz);

            r = ACardDefs.ConvertToNewUnits(r);

            return r;
        }
        #endregion
    }
}
