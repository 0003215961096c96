using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace ELBETO.AsureID.Laser
{
    /// <summary>
    /// A laser engraver driver.
    /// </summary>
    public interface ILaserManager
    {
        string IpAddress { get; set; }

        bool ResetLaser();

        LaserDeviceStatus GetDeviceStatus();

        LaserEngraveResult EngraveCard(ILaserCard laserCard, LaserEngraveMode engraveMode);
    }

    /// <summary>
    /// A card to engrave: its front, back and the CLI/MLI sides.
    /// </summary>
    public interface ILaserCard
    {
        LaserCardSide Front { get; }

        LaserCardSide Back { get; }

        LaserCardSide Cli1 { get; }

        LaserCardSide Cli2 { get; }

        LaserCardSide Mli1 { get; }

        LaserCardSide Mli2 { get; }

        bool SingleSided { get; }
    }

    /// <summary>
    /// An object a laser card side engraves (text, image, barcode).
    /// </summary>
    public interface ILaserableObject
    {
        string Name { get; set; }

        PointF Position { get; set; }

        SizeF Size { get; set; }

        bool LegacyCliMliPositioning { get; set; }

        bool IsUpdateable { get; }

        void AddXmlObjectAttributes(PointF globalObjectOffset, List<LaserPen> systemList, List<LaserPen> assignedPenList, XmlElement xmlEntityElement, bool updateOnly, bool isCliObject, bool isMliObject, int rotationAngle, Version ixlaApiVersion);
    }
}
