using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

namespace ELBETO.AsureID.Laser
{
    /// <summary>
    /// Laser card object which contains all data for laser template creation.
    /// </summary>
    public class LaserCard : ILaserCard
    {
        private LaserCardOrientation _orientation;
        /// <summary>
        /// Template side names. Their order differs from the order in which layouts are built
        /// below.
        /// </summary>
        internal static string[] TEMPLATE_SIDE_NAMES = new string[] { "Front", "Rear", "MLI", "MLI2", "CLI", "CLI2" };

        /// <summary>
        /// Only the first flag marks an inner layer as CLI and only the second marks it as MLI, so
        /// front and back have neither set.
        /// </summary>
        public LaserCardSide _front = new LaserCardSide(false, false);
        public LaserCardSide _back = new LaserCardSide(false, false);
        public LaserCardSide _cli1 = new LaserCardSide(true, false);
        public LaserCardSide _cli2 = new LaserCardSide(true, false);
        public LaserCardSide _mli1 = new LaserCardSide(false, true);
        public LaserCardSide _mli2 = new LaserCardSide(false, true);

        #region Public Properties

        /// <summary>
        /// Gets and sets the Front LaserCardSide.
        /// </summary>
        public LaserCardSide Front
        {
            get { return _front; }
            set { _front = value; }
        }

        /// <summary>
        /// Gets and sets the Back LaserCardSide.
        /// </summary>
        public LaserCardSide Back
        {
            get { return _back; }
            set { _back = value; }
        }

        /// <summary>
        /// Gets and sets the 1st CLI LaserCardSide.
        /// </summary>
        public LaserCardSide Cli1
        {
            get { return _cli1; }
            set { _cli1 = value; }
        }

        /// <summary>
        /// Gets and sets the 2nd CLI LaserCardSide.
        /// </summary>
        public LaserCardSide Cli2
        {
            get { return _cli2; }
            set { _cli2 = value; }
        }

        /// <summary>
        /// Gets and sets the 1st MLI LaserCardSide.
        /// </summary>
        public LaserCardSide Mli1
        {
            get { return _mli1; }
            set { _mli1 = value; }
        }
        /// <summary>
        /// Gets/Sets the 2nd MLI LaserCardSide.
        /// </summary>
        public LaserCardSide Mli2
        {
            get { return _mli2; }
            set { _mli2 = value; }
        }

        /// <summary>
        /// Single sided property.
        /// </summary>
        public bool SingleSided
        {
            // A card counts as single sided only by an empty Back list. Objects on the inner
            // layers do not affect this.
            get { return Back.LaserObjectList.Count == 0; }
        }
        
        /// <summary>
        /// Gets/Sets the card orientation.
        /// </summary>
        public LaserCardOrientation Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        /// <summary>
        /// Gets/Sets the global front offset for laser objects
        /// </summary>
        public PointF GlobalObjectFrontOffset { get; set; }

        /// <summary>
        /// Gets/Sets the global back offset for laser objects
        /// </summary>
        public PointF GlobalObjectBackOffset { get; set; }

        /// <summary>
        /// Gets boolean value indicating if there are any text objects on this card.
        /// </summary>
        public bool ContainsTextObjects
        {
            get { return this.Front.ContainsTextObjects || this.Back.ContainsTextObjects || this.Cli1.ContainsTextObjects || this.Cli2.ContainsTextObjects || this.Mli1.ContainsTextObjects || this.Mli2.ContainsTextObjects; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default card size and orientation constructor.
        /// </summary>
        /// <param name="orientation">Card Orientation</param>
        public LaserCard(LaserCardOrientation orientation)
        {
            Orientation = orientation;
        }

        #endregion

        #region IXML Layout

        /// <summary>
        /// Returns a string of card layout commands used to send card creation commands to a laser marker.
        /// </summary>
        /// <param name="engraveMode">Engrave mode to use.</param>
        /// <param name="updateOnly">Update flag; the layout is always built as a new document.</param>
        /// <param name="elementType">Element type indicator to use.</param>
        /// <param name="systemList">Collection of pens that will be used.</param>
        /// <param name="ixlaApiVersion">version of laser</param>
        /// <returns>string</returns>
        public string BuildCardXmlLayout(LaserEngraveMode engraveMode, bool updateOnly, LaserElementType elementType, List<LaserPen> systemList, Version ixlaApiVersion, out List<LaserPen> assignedPenList)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.PreserveWhitespace = false;
            XmlElement commandElement = xmlDoc.CreateElement("command");
            commandElement.SetAttribute("name", "createdocument");

            assignedPenList = new List<LaserPen>(2);

            xmlDoc.AppendChild(commandElement);

            // In reverse mode the inner layers take the back offset. The front and rear layouts
            // below still take the front and back offsets in their fixed places, even though their
            // sides are swapped.
            PointF globalObjectOffset = (engraveMode == LaserEngraveMode.ReverseFrontAndBack) ? this.GlobalObjectBackOffset : this.GlobalObjectFrontOffset;
            // When ReverseFrontBack is true, we need to Reverse/Mirror the Front/Back Calls and Mirror the Mli/Cli calls
            LaserCardSide frontSide = (engraveMode == LaserEngraveMode.ReverseFrontAndBack) ? this.Back : this.Front;
            LaserCardSide backSide = (engraveMode == LaserEngraveMode.ReverseFrontAndBack) ? this.Front : this.Back;

            // Layouts are added in this order and share one assigned pen list, so pen numbers
            // depend on which side first uses each pen.
            AddCardSideXmlElement(this.GlobalObjectFrontOffset, systemList, assignedPenList, frontSide, xmlDoc, commandElement, "front", elementType, ixlaApiVersion);
            AddCardSideXmlElement(this.GlobalObjectBackOffset, systemList, assignedPenList, backSide, xmlDoc, commandElement, "rear", elementType, ixlaApiVersion);
            AddCardSideXmlElement(globalObjectOffset, systemList, assignedPenList, this.Cli1, xmlDoc, commandElement, "Cli1", elementType, ixlaApiVersion);
            AddCardSideXmlElement(globalObjectOffset, systemList, assignedPenList, this.Cli2, xmlDoc, commandElement, "Cli2", elementType, ixlaApiVersion);
            AddCardSideXmlElement(globalObjectOffset, systemList, assignedPenList, this.Mli1, xmlDoc, commandElement, "Mli1", elementType, ixlaApiVersion);
            AddCardSideXmlElement(globalObjectOffset, systemList, assignedPenList, this.Mli2, xmlDoc, commandElement, "Mli2", elementType, ixlaApiVersion);

            return XmlDocToString(xmlDoc);
        }

        private void AddCardSideXmlElement(PointF globalObjectOffset, List<LaserPen> systemList, List<LaserPen> assignedPenList, LaserCardSide laserCardSide, XmlDocument xmlDoc, XmlElement commandElement, string side, LaserElementType elementType, Version ixlaApiVersion)
        {
            // Null or empty sides add no layout element at all.
            if (laserCardSide != null && laserCardSide.LaserObjectList != null && laserCardSide.LaserObjectList.Count > 0)
            {
                XmlElement laserCardSideElement = laserCardSide.BuildCardSideXmlLayout(globalObjectOffset, systemList, assignedPenList, xmlDoc, side, this.Orientation, elementType, ixlaApiVersion);
                if (laserCardSideElement != null)
                {
                    commandElement.AppendChild(laserCardSideElement);
                }
            }
        }

        /// <summary>
        /// Overload that builds with every element type.
        /// </summary>
        private void AddCardSideXmlElement(PointF globalObjectOffset, List<LaserPen> systemList, List<LaserPen> assignedPenList, LaserCardSide laserCardSide, XmlDocument xmlDoc, XmlElement commandElement, string side, Version ixlaApiVersion)
        {
            AddCardSideXmlElement(globalObjectOffset, systemList, assignedPenList, laserCardSide, xmlDoc, commandElement, side, LaserElementType.All, ixlaApiVersion);
        }
        #endregion

        #region XML Layout Update
        /// <summary>
        /// Only objects whose IsUpdateable is true are written here. Entities from all sides go
        /// straight under the command element, with no layout element per side.
        /// </summary>
        public string BuildCardUpdateXmlLayout(Version ixlaApiVersion)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement commandElement = xmlDoc.CreateElement("command");
            commandElement.SetAttribute("name", "updatedocument");
            xmlDoc.AppendChild(commandElement);

            this.Front.AddCardSideXmlUpdateElements(xmlDoc, commandElement, ixlaApiVersion);
            this.Back.AddCardSideXmlUpdateElements(xmlDoc, commandElement, ixlaApiVersion);
            this.Cli1.AddCardSideXmlUpdateElements(xmlDoc, commandElement, ixlaApiVersion);
            this.Cli2.AddCardSideXmlUpdateElements(xmlDoc, commandElement, ixlaApiVersion);
            this.Mli1.AddCardSideXmlUpdateElements(xmlDoc, commandElement, ixlaApiVersion);
            this.Mli2.AddCardSideXmlUpdateElements(xmlDoc, commandElement, ixlaApiVersion);

            return XmlDocToString(xmlDoc);
        }
        #endregion

        #region Private Helper Methods - XML Layout

        /// <summary>
        /// Converts an XmlDocument to a string.
        /// </summary>
        /// <param name="xmlDoc">The XmlDocument to convert.</param>
        /// <returns>Returns a string representation of an XMlDocument.</returns>
        private string XmlDocToString(XmlDocument xmlDoc)
        {
            string result;
            using (MemoryStream stream = new MemoryStream())
            {
                // A null encoding makes the writer emit UTF-8. WriteContentTo writes no XML
                // declaration, so the output is only the command element plus a trailing CRLF.
                using (XmlTextWriter dataWriter = new XmlTextWriter(stream, null))
                {
                    dataWriter.Formatting = Formatting.None;
                    xmlDoc.WriteContentTo(dataWriter);
                    dataWriter.Flush();
                    stream.Seek(0, SeekOrigin.Begin);
                    using (StreamReader streamRdr = new StreamReader(stream))
                    {
                        result = streamRdr.ReadToEnd() + "\r\n";
                    }
                }
            }
            return result;
        }
        #endregion
    }
}
