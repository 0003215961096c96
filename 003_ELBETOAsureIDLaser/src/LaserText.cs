using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace ELBETO.AsureID.Laser
{
    /// <summary>
    /// Class that represents a laserable text.
    /// </summary>
    public class LaserText : LaserObjectBase
    {
        public LaserText(string name) : base(name)
        {
        }

        #region Properties
        public string Text { get; set; }

        public string Font { get; set; }

        public double FontHeightInMM { get; set; }

        public double Spacing { get; set; }

        /// <summary>
        /// Gets and sets the boolean indication that this is a static text.
        /// </summary>
        public bool IsStaticText { get; set; }

        public override bool IsUpdateable
        {
            // Only texts that are not static are sent in update documents.
            get { return !this.IsStaticText; }
        }
        #endregion

        #region Public Methods
        public override void AddXmlObjectAttributes(PointF globalObjectOffset, List<LaserPen> systemList, List<LaserPen> assignedPenList, XmlElement xmlEntityElement, bool updateOnly, bool isCliObject, bool isMliObject, int rotationAngle, Version ixlaApiVersion)
        {
            base.AddXmlObjectAttributes(globalObjectOffset, systemList, assignedPenList, xmlEntityElement, updateOnly, isCliObject, isMliObject, rotationAngle, ixlaApiVersion);
            // The text is written in update mode too, so a value can change without a full layout.
            xmlEntityElement.SetAttribute("Text", this.Text);

            if (!updateOnly)
            {
                xmlEntityElement.SetAttribute("Type", "Text");
                xmlEntityElement.SetAttribute("CharSize", this.FontHeightInMM.ToString("n2", CultureInfo.CreateSpecificCulture("de-DE")));
                xmlEntityElement.SetAttribute("Font", this.Font);
                xmlEntityElement.SetAttribute("Spacing", this.Spacing.ToString("n2", CultureInfo.CreateSpecificCulture("de-DE")));
            }
        }
        #endregion
    }
}
