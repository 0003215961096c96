/*
 * Holds the objects to engrave on one card surface, with flags marking it as a CLI or MLI area,
 * and turns them into XML for the laser. BuildCardSideXmlLayout makes a full layout element with
 * orientation settings and one entity per object that passes the element-type filter.
 * AddCardSideXmlUpdateElements emits update-mode entities only for updateable objects. Each
 * entity's attributes come from the object's own AddXmlObjectAttributes, which receives this
 * side's CLI/MLI flags and LaserAngle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace ELBETO.AsureID.Laser
{
    /// <summary>
    /// Class used to contain side specific laser objects, vision system profile, 
    /// laser angle, and card location parameters.
    /// </summary>
    public class LaserCardSide
    {
        /// <summary>
        /// Public field backing LaserObjectList, so callers can reach the same list either way; it
        /// starts empty.
        /// </summary>
        public List<ILaserableObject> _laserObjectList = new List<ILaserableObject>();

        #region Constructors
        /// <summary>
        /// This constructor leaves IsMliCardSide false.
        /// </summary>
        public LaserCardSide(bool isCliCardSide)
        {
            this.IsCliCardSide = isCliCardSide;
        }
        public LaserCardSide(bool isCliCardSide, bool isMliCardSide)
        {
            this.IsCliCardSide = isCliCardSide;
            this.IsMliCardSide = isMliCardSide;
        }
        #endregion
        #region Public Properties
        public bool IsCliCardSide { get; set; }

        public bool IsMliCardSide { get; set; }

        /// <summary>
        /// Gets/Sets the vision profile used for optimized card position detection.
        /// </summary>
        public LaserVisionProfile VisionProfile { get; set; }

        /// <summary>
        /// Gets/Sets the rotational angle of the laser objects.
        /// </summary>
        public int LaserAngle { get; set; }

        /// <summary>
        /// Gets list of ILaserableObjects on this LaserCardSide.
        /// </summary>
        public List<ILaserableObject> LaserObjectList
        {
            get { return _laserObjectList; }
        }

        #endregion

        #region Internal Other Methods

        /// <summary>
        /// laserFileName becomes the layout's Name attribute; LaserCard passes names such as
        /// "front" and "rear".
        /// </summary>
        internal XmlElement BuildCardSideXmlLayout(PointF globalObjectOffset, List<LaserPen> systemList, List<LaserPen> assignedPenList, XmlDocument xmlDoc, string laserFileName, LaserCardOrientation orientation, LaserElementType elementType, Version ixlaApiVersion)
        {
            XmlElement laserCardSideElement = xmlDoc.CreateElement("layout");
            laserCardSideElement.SetAttribute("Name", laserFileName);
            // Landscape gives Rotation 0 with offsets 0,0; any other orientation gives Rotation 90
            // with XOffset 17 and YOffset 14.
            laserCardSideElement.SetAttribute("Rotation", (orientation == LaserCardOrientation.Landscape ? "0" : "90"));
            laserCardSideElement.SetAttribute("XOffset", (orientation == LaserCardOrientation.Landscape ? "0" : "17"));
            laserCardSideElement.SetAttribute("YOffset", (orientation == LaserCardOrientation.Landscape ? "0" : "14"));

            foreach (ILaserableObject laserObject in this.LaserObjectList)
            {
                // All takes every object, TextOnly only LaserText, and ImagesOnly LaserImage and
                // LaserBarcode. Any other element type adds no entities and leaves an empty
                // layout.
                if (elementType == LaserElementType.All || (elementType == LaserElementType.TextOnly && laserObject is LaserText) || (elementType == LaserElementType.ImagesOnly && (laserObject is LaserImage || laserObject is LaserBarcode)))
                {
                    XmlElement laserEntityElement = xmlDoc.CreateElement("entity");
                    // Full mode (updateOnly false) makes the object pick and number its pen in
                    // assignedPenList, which is shared across every side of the card.
                    laserObject.AddXmlObjectAttributes(globalObjectOffset, systemList, assignedPenList, laserEntityElement, false, this.IsCliCardSide, this.IsMliCardSide, this.LaserAngle, ixlaApiVersion);
                    laserCardSideElement.AppendChild(laserEntityElement);
                }
            }
            return laserCardSideElement;
        }

        internal void AddCardSideXmlUpdateElements(XmlDocument xmlDoc, XmlElement parentElement, Version ixlaApiVersion)
        {
            foreach (ILaserableObject laserObject in this.LaserObjectList)
            {
                // Static images report IsUpdateable false and are skipped, as is any object
                // keeping the base default of false.
                if (laserObject.IsUpdateable)
                {
                    XmlElement laserEntityElement = xmlDoc.CreateElement("entity");
                    // The base class skips the pen and position work when updateOnly is true, so
                    // the empty offset and null pen lists are not used there.
                    laserObject.AddXmlObjectAttributes(PointF.Empty, null, null, laserEntityElement, true, this.IsCliCardSide, this.IsMliCardSide, this.LaserAngle, ixlaApiVersion);
                    parentElement.AppendChild(laserEntityElement);
                }
            }
        }


        /// <summary>
        /// Gets boolean value indicating if there are any text objects on this card side.
        /// </summary>
        public bool ContainsTextObjects
        {
            get
            {
                // Stops at the first LaserText; an empty list gives false.
                foreach (ILaserableObject laserObject in this.LaserObjectList)
                {
                    if (laserObject is LaserText)
                        return true;
                }
                return false;
            }
        }

        #endregion
    }
}
