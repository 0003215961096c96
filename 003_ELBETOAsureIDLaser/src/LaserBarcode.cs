using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace ELBETO.AsureID.Laser
{
    /// <summary>
    /// Class that represents a laserable barcode.
    /// </summary>
    public class LaserBarcode : LaserObjectBase
    {
        public LaserBarcode(string name) : base(name)
        {
        }

        #region Properties
        public string Font { get; set; }
        
        public string Value { get; set; }
        
        public double FontHeightInMM { get; set; }
        
        public double Spacing { get; set; }
        
        public double Hatchbeam { get; set; }
        
        public string BarcodeType { get; set; }
        #endregion

        #region Public Methods
        public override void AddXmlObjectAttributes(PointF globalObjectOffset, List<LaserPen> systemList, List<LaserPen> assignedPenList, XmlElement xmlEntityElement, bool updateOnly, bool isCliObject, bool isMliObject, int rotationAngle, Version ixlaApiVersion)
        {
            base.AddXmlObjectAttributes(globalObjectOffset, systemList, assignedPenList, xmlEntityElement, updateOnly, isCliObject, isMliObject, rotationAngle, ixlaApiVersion);
            // Code is written in update mode too, so a barcode value can change without a full
            // layout.
            xmlEntityElement.SetAttribute("Code", this.Value);

            // We create and insert the full command layout only if we
            // are not in update mode...
            // 
            if (!updateOnly)
            {
                // Convert the Barcode type to a format that the laser understands.
                // Making this conversion here means that we do not expose details
                // about the IXLA api outside of the AssureID.Laser dll.
                string barcodeType = this.BarcodeType;
                // Types not listed pass through unchanged, as does null. Matching is exact and
                // case-sensitive.
                switch (barcodeType)
                {
                    case "3 OF 9": 
                        barcodeType = "3 of 9"; break;
                    case "Code 39": 
                    case "Code 93": 
                    case "Code 128":
                        // Example: "Code 128" becomes "Code-128".
                        barcodeType = barcodeType.Replace(' ', '-');
                        break;
                    case "Interleavened 2 OF 5": 
                        barcodeType = "2 of 5"; 
                        break;
                }
                xmlEntityElement.SetAttribute("Type", "Barcode");
                xmlEntityElement.SetAttribute("Format", barcodeType);
                // "n2" gives two decimals with de-DE grouping and a comma separator, for example
                // 1.234,50.
                xmlEntityElement.SetAttribute("CharSize", this.FontHeightInMM.ToString("n2", CultureInfo.CreateSpecificCulture("de-DE")));
                xmlEntityElement.SetAttribute("Font", this.Font);
                xmlEntityElement.SetAttribute("Spacing", this.Spacing.ToString("n2", CultureInfo.CreateSpecificCulture("de-DE")));
                xmlEntityElement.SetAttribute("Hatchbeam", this.Hatchbeam.ToString("n2", CultureInfo.CreateSpecificCulture("de-DE")));
            }
        }
        #endregion
    }
}
