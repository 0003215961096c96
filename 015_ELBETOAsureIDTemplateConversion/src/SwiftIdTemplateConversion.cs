/*
 * Builds a CardTemplate from an XML card design made of "item" elements, each marked with a type
 * attribute. ImportFromFile loads the file and sends each item, in document order, to a Process
 * method chosen by its type. The "top" item has to be handled before the others, because every
 * other handler adds to Cards[0]. Each handler reads the item's layout group (side, position,
 * size, rotation) and its attributes group, then places the result on the front or back of that
 * card. The handlers share _template, the _singleSided flag (cleared whenever anything lands on
 * the back) and the _textFields counter used to name plain text items.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;

using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.TemplateConversion
{
    public class SwiftIdTemplateConversion
    {
        #region Constants
        // element names
        public const string TYPE_TOP = "top";
        public const string TYPE_BACKGROUND = "background";
        public const string TYPE_IMAGE = "image";
        public const string TYPE_TEXT = "text";
        public const string TYPE_DATAFIELD = "datafield";
        public const string TYPE_PHOTOFIELD = "photoField";
        public const string TYPE_BARCODE = "barcode";
        public const string TYPE_MAGSTRIPE = "magstripe";
        /// <summary>
        /// Names of the children of an item's layout group, matched by ProcessLayout and, for the
        /// side only, by ProcessBackground.
        /// </summary>
        public const string SIDE = "layout_side";
        public const string Z_POSITION = "layout_z_position";
        public const string X = "layout_x";
        public const string Y = "layout_y";
        public const string WIDTH = "layout_width";
        public const string HEIGHT = "layout_height";
        public const string ROTATION = "layout_rotation";
        public const string LOCK_SCALE = "lock_scale";
        /// <summary>
        /// Names of the children of an item's attributes group, matched by the per-type handlers
        /// and by ProcessTextAttributes.
        /// </summary>
        public const string VERSION = "attribute_version";
        public const string ORIENTATION = "attribute_orientation";
        public const string IMAGE_URL = "attribute_image_url";
        public const string IMAGE_DATA = "attribute_image_data";
        public const string BACKGROUND_COLOR = "attribute_background_color";
        public const string TYPE = "attribute_type";
        public const string FIELD_NAME = "attribute_field_name";
        public const string FONT = "attribute_font";
        public const string FONT_STYLES = "attribute_font_styles";
        public const string ALIGNMENT = "attribute_alignment";
        public const string FONT_SIZE = "attribute_font_size";
        public const string FONT_COLOR = "attribute_font_color";
        public const string BORDER = "attribute_border";
        public const string BORDER_COLOR = "attribute_border_color";
        public const string TEXT = "attribute_text";
        public const string MAGSTRIPE_TRACK1 = "attribute_track_1";
        public const string MAGSTRIPE_TRACK2 = "attribute_track_2";
        public const string MAGSTRIPE_TRACK3 = "attribute_track_3";
        // text styles
        public const int FONT_STYLE_BOLD = 1;
        /// <summary>
        /// These are bit flags that add together, so a stored style of 3 means bold plus italics.
        /// ProcessTextAttributes casts the integer straight to System.Drawing.FontStyle, whose
        /// Bold, Italic and Underline values are also 1, 2 and 4.
        /// </summary>
        public const int FONT_STYLE_ITALICS = 2;
        public const int FONT_STYLE_UNDERLINE = 4;
        // orientation attribute values
        public const string ORIENTATION_LANDSCAPE = "landscape";
        public const string ORIENTATION_PORTRAIT = "portrait";
        // data field type attribute values
        public const string TYPE_ = "static";
        public const string TYPE_USER = "user_input";
        /// <summary>
        /// Alignment words as stored in the XML. ProcessTextAttributes turns them into horizontal
        /// or vertical StringAlignment values depending on the text's rotation.
        /// </summary>
        public const string ALIGNMENT_LEFT = "left";
        public const string ALIGNMENT_CENTER = "center";
        public const string ALIGNMENT_RIGHT = "right";
        /// <summary>
        /// ProcessBorder maps these to frame widths 0, 4, 6 and 8. Any other word leaves the frame
        /// width unchanged.
        /// </summary>
        public const string BORDER_NONE = "None";
        public const string BORDER_SMALL = "Small";
        public const string BORDER_MEDIUM = "Medium";
        public const string BORDER_LARGE = "Large";
        /// <summary>
        /// Only an exact "front" gives the front side. Every other side value, including a misspelt
        /// one, is treated as the back.
        /// </summary>
        public const string SIDE_FRONT = "front";
        public const string SIDE_BACK = "back";
        public const string SCALE_LOCKED = "scale_locked";
        public const string SCALE_UNLOCKED = "scale_unlocked";
        // Item group atribute
        public const string GROUP_LAYOUT = "layout";
        public const string GROUP_ATTRIBUTES = "attributes";
        #endregion

        /// <summary>
        /// Handlers start with FrontSide, so an item without a layout group, or without a side
        /// entry, goes on the front.
        /// </summary>
        private enum SideOfCard
        {
            FrontSide = 0,
            BackSide = 1
        }

        /// <summary>
        /// Replaced with a new CardTemplate at the start of each ImportFromFile call. The Template
        /// property then returns the last import's result.
        /// </summary>
        private CardTemplate _template = null;
        /// <summary>
        /// Set to true at the start of each import and cleared by any background or object placed
        /// on the back. It is read only after all items have been handled.
        /// </summary>
        private bool _singleSided = false;
        /// <summary>
        /// Never reset by ImportFromFile. On a reused instance, names carry on from the previous
        /// import: after three text items, the next import's first text is "Swt_Text_3".
        /// </summary>
        private Int32 _textFields = 0;

        /// <summary>
        /// Returns null until ImportFromFile has been called.
        /// </summary>
        public CardTemplate Template
        {
            get { return this._template; }
        }
        public SwiftIdTemplateConversion()
        {

        }

        /// <summary>
        /// Throws on a missing or malformed file, and on an item without a type attribute, since
        /// its Value is read directly. Nothing is caught, so a failure part-way leaves _template
        /// partly built.
        /// </summary>
        public CardTemplate ImportFromFile(string fileName)
        {
            this._template = new CardTemplate();
            this._singleSided = true;
            XmlDocument document = new XmlDocument();
            // With no resolver, the load does not fetch external DTDs or entities that the file
            // refers to.
            document.XmlResolver = null;
            document.Load(fileName);
            // GetElementsByTagName finds "item" elements at any depth, in document order, so the
            // top item must appear before any item that uses Cards[0].
            foreach (XmlNode node in document.GetElementsByTagName("item"))
            {
                // Item types without a case here add nothing to the template.
                switch (node.Attributes["type"].Value)
                {
                    case TYPE_TOP:
                        ProcessTop(node);
                        break;
                    case TYPE_BACKGROUND:
                        ProcessBackground(node);
                        break;
                    case TYPE_IMAGE:
                        ProcessImage(node);
                        break;
                    case TYPE_TEXT:
                        ProcessText(node);
                        break;
                    case TYPE_DATAFIELD:
                        ProcessDataField(node);
                        break;
                    case TYPE_PHOTOFIELD:
                        ProcessPhotoField(node);
                        break;
                    case TYPE_BARCODE:
                        break;
                }
            }
            // Checked only after the loop, because any later item on the back side can still clear
            // the flag.
            if (_singleSided)
            {
                // Overrides the Dual setting given to the card in ProcessTop.
                _template.Cards[0].CardNumberOfSides = CardNumberOfSides.Single;
            }
            return _template;
        }

        private void ProcessTop(XmlNode item)
        {
            // Any orientation value other than "landscape" gives portrait. A missing orientation
            // node or empty element throws here.
            CardOrientation orientation =
                item.SelectSingleNode("attributes/attribute_orientation").FirstChild.Value == ORIENTATION_LANDSCAPE ?
                    CardOrientation.Landscape : CardOrientation.Portrait;
            // A second top item would add a second card, but every handler below writes only to
            // Cards[0].
            CardTemplate.Card card = new CardTemplate.Card(this._template, CardSize.ISO, orientation, CardNumberOfSides.Dual);
            // Each side gets one Default panel so that AddTemplateObjectToTemplate can find it
            // with GetPanelOfType.
            card.FrontSide.Panels.Add(new CardTemplate.CardPanel(card.FrontSide, PanelType.Default));
            card.BackSide.Panels.Add(new CardTemplate.CardPanel(card.BackSide, PanelType.Default));
            _template.Cards.Add(card);
        }

        private void ProcessBackground(XmlNode item)
        {
            // Backgrounds have no position or size, so only the side is read from the layout group
            // rather than calling ProcessLayout.
            TemplateObjectBackground backgroundPanel = new TemplateObjectBackground();
            SideOfCard sideOfCard = SideOfCard.FrontSide;
            foreach (XmlNode node in item.ChildNodes)
            {
                switch (node.Name)
                {
                    case GROUP_LAYOUT:
                        // Expects the layout group to contain a side element with text. Without
                        // one, SelectSingleNode returns null and the FirstChild access throws.
                        sideOfCard = node.SelectSingleNode(SIDE).FirstChild.Value == SIDE_FRONT ? SideOfCard.FrontSide : SideOfCard.BackSide;
                        break;
                    case GROUP_ATTRIBUTES:
                        foreach (XmlNode attribute in node.ChildNodes)
                        {
                            switch (attribute.Name)
                            {
                                case BACKGROUND_COLOR:
                                    backgroundPanel.BackgroundColour = GetColorFromNode(attribute);
                                    break;
                                case IMAGE_DATA:
                                    backgroundPanel.BackgroundImage = GetImageFromNode(attribute);
                                    break;
                            }
                        }
                        break;
                }
            }
            // Backgrounds go into the side's BackgroundObjects, not into the Default panel used
            // for other objects.
            if (sideOfCard == SideOfCard.FrontSide)
                this._template.Cards[0].FrontSide.BackgroundObjects.Add(backgroundPanel);
            else
            {
                this._template.Cards[0].BackSide.BackgroundObjects.Add(backgroundPanel);
                _singleSided = false;
            }
        }

        private void ProcessImage(XmlNode item)
        {
            TemplateObjectImage image = new TemplateObjectImage();
            // All objects share the template's DataFieldManager, so the data fields registered
            // below belong to the whole template.
            image.DataFieldManager = _template.DataFieldManager;
            SideOfCard sideOfCard = SideOfCard.FrontSide;
            foreach (XmlNode node in item.ChildNodes)
            {
                switch(node.Name)
                {
                    case GROUP_LAYOUT:
                        // ProcessLayout sets the position, size, rotation and aspect lock on the
                        // object directly and returns the side for placement.
                        sideOfCard = ProcessLayout(node, image);
                        break;
                    case GROUP_ATTRIBUTES:
                        foreach (XmlNode attribute in node.ChildNodes)
                        {
                            switch (attribute.Name)
                            {
                                case IMAGE_DATA:
                                    image.Image = GetImageFromNode(attribute);
                                    break;
                                case BORDER:
                                    ProcessBorder(attribute, image);
                                    break;
                                case BORDER_COLOR:
                                    image.FrameColour = GetColorFromNode(attribute);
                                    break;
                            }
                        }
                        break;
                }
            }            
            // Plain images register no data field, unlike photo fields.
            AddTemplateObjectToTemplate(image, sideOfCard);
        }

        private void ProcessText(XmlNode item)
        {
            TemplateObjectText label = new TemplateObjectText();
            label.DataFieldManager = _template.DataFieldManager;

            //Give the text field a name
            label.FieldType = DataFieldType.TextField;
            // Names run Swt_Text_0, Swt_Text_1 and so on in the order the items are met. No data
            // field is registered for these names.
            label.FieldName = "Swt_Text_" + _textFields;
            _textFields++;
            
            //process each section of the xml file
            SideOfCard sideOfCard = SideOfCard.FrontSide;
            foreach (XmlNode node in item.ChildNodes)
            {
                switch (node.Name)
                {
                    case GROUP_LAYOUT:
                        sideOfCard = ProcessLayout(node, label);
                        break;
                    case GROUP_ATTRIBUTES:
                        // ProcessTextAttributes reads the object's Rotation to choose the
                        // alignment, so alignment is rotation-aware only when the layout group
                        // comes before the attributes group. Its returned field name is ignored
                        // for plain text.
                        ProcessTextAttributes(node, label);
                        break;
                }
            }

            AddTemplateObjectToTemplate(label, sideOfCard);
        }

        /// <summary>
        /// PhotoFields are a special data field, in AsureID these come under images
        /// </summary>
        /// <param name="item"></param>
        private void ProcessPhotoField(XmlNode item)
        {
            TemplateObjectImage image = new TemplateObjectImage();
            image.DataFieldManager = _template.DataFieldManager;

            //Give the photo field its type
            image.FieldType = DataFieldType.PhotoField;

            SideOfCard sideOfCard = SideOfCard.FrontSide;
            foreach (XmlNode node in item.ChildNodes)
            {
                switch (node.Name)
                {
                    case GROUP_LAYOUT:
                        sideOfCard = ProcessLayout(node, image);
                        break;
                    case GROUP_ATTRIBUTES:
                        foreach (XmlNode attribute in node.ChildNodes)
                        {
                            switch (attribute.Name)
                            {
                                case IMAGE_DATA:
                                    image.Image = GetImageFromNode(attribute);
                                    break;
                                case BORDER:
                                    ProcessBorder(attribute, image);
                                    break;
                                case BORDER_COLOR:
                                    image.FrameColour = GetColorFromNode(attribute);
                                    break;
                                case FIELD_NAME:
                                    // If the item has no field name entry, FieldName keeps
                                    // whatever value the new object started with, and that value
                                    // is still registered below.
                                    image.FieldName = attribute.FirstChild.Value;
                                    break;
                            }
                        }
                        break;
                }
            }

            // Runs after all groups are read, so the registered name is the last field name entry
            // found in the item.
            image.DataFieldManager.CreateAndAddDataField(image.FieldType, image.FieldName);
            AddTemplateObjectToTemplate(image, sideOfCard);
        }

        private void ProcessDataField(XmlNode item)
        {
            TemplateObjectText label = new TemplateObjectText();
            label.DataFieldManager = _template.DataFieldManager;

            // The type is set before the attributes are read, and CreateAndAddDataField registers
            // the field with it.
            label.FieldType = DataFieldType.TextAsDatagrid;
            
            SideOfCard sideOfCard = SideOfCard.FrontSide;
            foreach (XmlNode node in item.ChildNodes)
            {
                switch (node.Name)
                {
                    case GROUP_LAYOUT:
                        sideOfCard = ProcessLayout(node, label);
                        break;
                    case GROUP_ATTRIBUTES:
                        // Empty string when the attributes group has no field name entry. That
                        // empty name is then registered as the data field.
                        label.FieldName = ProcessTextAttributes(node, label);
                        break;
                }
            }

            label.DataFieldManager.CreateAndAddDataField(label.FieldType, label.FieldName);
            AddTemplateObjectToTemplate(label, sideOfCard);
        }

        /// <summary>
        /// Obtain the properties of the template object held in the layout group of the template
        /// </summary>
        /// <param name="Layout"></param>
        /// <param name="TemplateObject"></param>
        /// <returns></returns>
        private SideOfCard ProcessLayout(XmlNode Layout, ITemplateObjectVisual TemplateObject)
        {
            SideOfCard sideOfCard = SideOfCard.FrontSide;
            // Invariant format, so "12.5" parses the same on machines whose culture uses a comma
            // as the decimal mark.
            var nf = System.Globalization.NumberFormatInfo.InvariantInfo;
            foreach (XmlNode layoutNode in Layout.ChildNodes)
            {
                switch (layoutNode.Name)
                {
                    case SIDE:
                        sideOfCard = layoutNode.FirstChild.Value == SIDE_FRONT ? SideOfCard.FrontSide : SideOfCard.BackSide;
                        break;
                    case X:
                        // The float is cast to int, which truncates toward zero: "12.7" gives 12
                        // and "-3.9" gives -3. Each case replaces only one coordinate, so X and Y
                        // may come in either order.
                        TemplateObject.Position = new Point((int)Convert.ToSingle(layoutNode.FirstChild.Value, nf), TemplateObject.Position.Y);
                        break;
                    case Y:
                        TemplateObject.Position = new Point(TemplateObject.Position.X, (int)Convert.ToSingle(layoutNode.FirstChild.Value, nf));
                        break;
                    case WIDTH:
                        TemplateObject.Size = new Size((int)Convert.ToSingle(layoutNode.FirstChild.Value, nf), TemplateObject.Size.Height);
                        break;
                    case HEIGHT:
                        TemplateObject.Size = new Size(TemplateObject.Size.Width, (int)Convert.ToSingle(layoutNode.FirstChild.Value, nf));
                        break;
                    case ROTATION:
                        // The rotation is only recorded here. The position and size are adjusted
                        // after the loop, so the rotation element may come before or after the
                        // size elements.
                        if (TemplateObject is TemplateObjectImage)
                        {
                            TemplateObjectImage img = TemplateObject as TemplateObjectImage;
                            switch(layoutNode.FirstChild.Value)
                            {
                                case "90":
                                    img.Rotation = ImageRotation.RotateCW90;
                                    break;
                                case "180":
                                    img.Rotation = ImageRotation.RotateCW180;
                                    break;
                                case "-90":
                                    img.Rotation = ImageRotation.RotateCCW90;
                                    break;
                            }
                        }
                        if (TemplateObject is TemplateObjectText)
                        {
                            TemplateObjectText txt = TemplateObject as TemplateObjectText;
                            switch (layoutNode.FirstChild.Value)
                            {
                                // Text rotation is stored in degrees in the opposite direction to
                                // the source: a source "90" becomes 270 and "-90" becomes 90.
                                // Values other than the three listed leave the rotation at its
                                // default.
                                case "90":
                                    txt.Rotation = 270;
                                    break;
                                case "180":
                                    txt.Rotation = 180;
                                    break;
                                case "-90":
                                    txt.Rotation = 90;
                                    break;
                            }
                        }
                        
                        break;
                    case LOCK_SCALE:
                        if (TemplateObject is TemplateObjectImage)
                        {
                            (TemplateObject as TemplateObjectImage).MaintainAspect = layoutNode.FirstChild.Value == SCALE_LOCKED;
                        }
                        break;
                }
            }
            //reposition dependent on rotation
            if (TemplateObject is TemplateObjectImage && ((TemplateObjectImage)TemplateObject).Rotation != ImageRotation.None)
            {
                TemplateObjectImage img = TemplateObject as TemplateObjectImage;
                switch (img.Rotation)
                {
                    case ImageRotation.RotateCW90:
                        img.Position = new Point(img.Position.X - img.Size.Height, img.Position.Y);
                        img.Size = new Size(img.Size.Height, img.Size.Width);
                        break;
                    case ImageRotation.RotateCW180:
                        // A half turn moves the point back by the full size: x=100, y=50, width
                        // 200, height 40 gives (-100,10), with the size unchanged.
                        img.Position = new Point(img.Position.X - img.Size.Width, img.Position.Y - img.Size.Height);
                        break;
                    case ImageRotation.RotateCCW90:
                        img.Position = new Point(img.Position.X, img.Position.Y - img.Size.Width);
                        img.Size = new Size(img.Size.Height, img.Size.Width);
                        break;
                }
            }

            // Text at 90 is adjusted like an image at RotateCCW90, and text at 270 like
            // RotateCW90, matching the reversed mapping above.
            if (TemplateObject is TemplateObjectText && ((TemplateObjectText)TemplateObject).Rotation != 0)
            {
                TemplateObjectText txt = TemplateObject as TemplateObjectText;
                int rotation = txt.Rotation;
                switch(rotation)
                {
                    case 90:
                        txt.Position = new Point(txt.Position.X, txt.Position.Y - txt.Size.Width);
                        txt.Size = new Size(txt.Size.Height, txt.Size.Width);
                        break;
                    case 180:
                        txt.Position = new Point(txt.Position.X - txt.Size.Width, txt.Position.Y - txt.Size.Height);
                        break;
                    case 270:
                        txt.Position = new Point(txt.Position.X - txt.Size.Height, txt.Position.Y);
                        txt.Size = new Size(txt.Size.Height, txt.Size.Width);
                        break;
                }
            }
            return sideOfCard;
        }

        /// <summary>
        /// Obtain the properties of the template object from the attributes group of the template
        /// </summary>
        /// <param name="Attributes"></param>
        /// <param name="TemplateObject"></param>
        /// <returns></returns>
        private string ProcessTextAttributes(XmlNode Attributes, TemplateObjectText TemplateObject)
        {
            // Stays empty when the group has no field name entry. ProcessDataField uses this
            // return value as the data field name.
            string fieldName = string.Empty;
            foreach (XmlNode attribute in Attributes.ChildNodes)
            {
                switch (attribute.Name)
                {
                    case TEXT:
                        TemplateObject.LabelText = attribute.FirstChild.Value;
                        break;
                    case FONT_STYLES:
                        // The integer is cast straight to FontStyle, so "5" gives Bold and
                        // Underline. A non-numeric value throws FormatException.
                        TemplateObject.FontStyle = (System.Drawing.FontStyle)Convert.ToInt32(attribute.FirstChild.Value);
                        break;
                    case FONT_COLOR:
                        TemplateObject.TextColor = GetColorFromNode(attribute);
                        break;
                    case ALIGNMENT:
                        // Rotated text runs vertically at 90 and 270, so left, centre and right
                        // set VerticalAlignment instead. Left and right swap at 90 and 180 because
                        // the text is turned. The Rotation seen here is whatever ProcessLayout has
                        // set so far, and 0 if it has not run yet.
                        switch (TemplateObject.Rotation)
                        {
                            case 0:
                                switch (attribute.FirstChild.Value)
                                {
                                    case ALIGNMENT_LEFT:
                                        TemplateObject.HorizontalAlignment = StringAlignment.Near;
                                        break;
                                    case ALIGNMENT_CENTER:
                                        TemplateObject.HorizontalAlignment = StringAlignment.Center;
                                        break;
                                    case ALIGNMENT_RIGHT:
                                        TemplateObject.HorizontalAlignment = StringAlignment.Far;
                                        break;
                                }
                                break;
                            case 90:
                                switch (attribute.FirstChild.Value)
                                {
                                    case ALIGNMENT_LEFT:
                                        TemplateObject.VerticalAlignment = StringAlignment.Far;
                                        break;
                                    case ALIGNMENT_CENTER:
                                        TemplateObject.VerticalAlignment = StringAlignment.Center;
                                        break;
                                    case ALIGNMENT_RIGHT:
                                        TemplateObject.VerticalAlignment = StringAlignment.Near;
                                        break;
                                }
                                break;
                            case 180:
                                switch (attribute.FirstChild.Value)
                                {
                                    case ALIGNMENT_LEFT:
                                        TemplateObject.HorizontalAlignment = StringAlignment.Far;
                                        break;
                                    case ALIGNMENT_CENTER:
                                        TemplateObject.HorizontalAlignment = StringAlignment.Center;
                                        break;
                                    case ALIGNMENT_RIGHT:
                                        TemplateObject.HorizontalAlignment = StringAlignment.Near;
                                        break;
                                }
                                break;
                            case 270:
                                switch (attribute.FirstChild.Value)
                                {
                                    case ALIGNMENT_LEFT:
                                        TemplateObject.VerticalAlignment = StringAlignment.Near;
                                        break;
                                    case ALIGNMENT_CENTER:
                                        TemplateObject.VerticalAlignment = StringAlignment.Center;
                                        break;
                                    case ALIGNMENT_RIGHT:
                                        TemplateObject.VerticalAlignment = StringAlignment.Far;
                                        break;
                                }
                                break;
                        }
                        break;
                    case FONT_SIZE:
                        // Parsed with the invariant format, like the layout numbers, so "10.5"
                        // reads the same in every culture.
                        TemplateObject.FontHeight = Convert.ToSingle(attribute.FirstChild.Value, System.Globalization.NumberFormatInfo.InvariantInfo);
                        break;
                    case FONT:
                        TemplateObject.FontName = attribute.FirstChild.Value;
                        break;
                    case FIELD_NAME:
                        fieldName = attribute.FirstChild.Value;
                        break;
                    case BORDER:
                        ProcessBorder(attribute, TemplateObject);
                        break;
                    case BORDER_COLOR:
                        TemplateObject.FrameColour = GetColorFromNode(attribute);
                        break;
                }
            }
            return fieldName;
        }

        private void ProcessBorder(XmlNode BorderNode, ITemplateObjectVisual TemplateObject)
        {
            // Values other than the four border names leave FrameWidth as it was.
            switch (BorderNode.FirstChild.Value)
            {
                case BORDER_NONE:
                    TemplateObject.FrameWidth = 0;
                    break;
                case BORDER_SMALL:
                    TemplateObject.FrameWidth = 4;
                    break;
                case BORDER_MEDIUM:
                    TemplateObject.FrameWidth = 6;
                    break;
                case BORDER_LARGE:
                    TemplateObject.FrameWidth = 8;
                    break;
            }
        }

        private void AddTemplateObjectToTemplate(ITemplateObjectVisual TemplateObject, SideOfCard Side)
        {
            // Relies on the Default panel that ProcessTop added to both sides of Cards[0].
            if (Side == SideOfCard.FrontSide)
                this._template.Cards[0].FrontSide.Panels.GetPanelOfType(PanelType.Default).Add(TemplateObject);
            else
            {
                this._template.Cards[0].BackSide.Panels.GetPanelOfType(PanelType.Default).Add(TemplateObject);
                _singleSided = false;
            }
        }

        private Color GetColorFromNode(XmlNode Node)
        {
            // The colour is a decimal integer packing 0xRRGGBB. For example, "16711680" is
            // 0xFF0000, giving red 255, green 0 and blue 0. The top byte is dropped and FromArgb
            // with three values gives an opaque colour. A value above Int32.MaxValue throws
            // OverflowException.
            Int32 color = Convert.ToInt32(Node.FirstChild.Value);
            int red = (color >> 16) & 0xFF;
            int green = (color >> 8) & 0xFF;
            int blue = color & 0xFF;
            return System.Drawing.Color.FromArgb(red, green, blue);
        }
        private Bitmap GetImageFromNode(XmlNode Node)
        {
            // Invalid base64 throws FormatException. The MemoryStream is left open, because a
            // Bitmap loaded from a stream needs that stream for the image's lifetime.
            return new Bitmap(new System.IO.MemoryStream(Convert.FromBase64String(Node.FirstChild.Value)));
        }
    }
}
