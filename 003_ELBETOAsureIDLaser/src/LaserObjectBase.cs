/*
 * Shared base for laserable objects that writes the entity attributes common to them all: always
 * the name, and in a full, non-update layout a pen number and X/Y positions formatted with the
 * de-DE culture, which uses a comma decimal separator. A pen is picked from the system list the
 * first time it is needed and numbered by its order of first use in a list shared across the whole
 * card, so objects sharing a pen share a number. Subclasses such as LaserBarcode call this first
 * and then add their own attributes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Globalization;

namespace ELBETO.AsureID.Laser
{
    /// <summary>
    /// Base class that represents laserable physical objects such as text or images.
    /// </summary>
    public abstract class LaserObjectBase : ILaserableObject
    {
        public LaserObjectBase(string name)
        {
            this.Name = name;
        }

        #region Properties
        public string Name { get; set; }

        public PointF Position { get; set; }

        public SizeF Size { get; set; }
        
        public int LaserPower { get; set; }
        
        public int LaserFrequency { get; set; }
        
        public double LaserFocus { get; set; }
        
        public bool UseDithering { get; set; }
        
        public bool OverrideVisionSystemParam { get; set; }
                
        public string VisionSystemParam { get; set; }
        
        public double LaserPointDistance { get; set; }
        
        public LaserPen Pen { get; set; }
        
        public bool LegacyCliMliPositioning { get; set; }
        
        /// <summary>
        /// False by default, so update layouts skip objects unless a subclass overrides this.
        /// </summary>
        public virtual bool IsUpdateable
        {
            get { return false; }
        }
        #endregion

        #region Public Methods
        public virtual void AddXmlObjectAttributes(PointF globalObjectOffset, List<LaserPen> systemList, List<LaserPen> assignedPenList, XmlElement xmlEntityElement, bool updateOnly, bool isCliObject, bool isMliObject, int rotationAngle, Version ixlaApiVersion)
        {
            xmlEntityElement.SetAttribute("Name", this.Name);

            if (!updateOnly)
            {
                // Add the default pen entry...
                int penNumber = 1;

                // Only an object without a pen picks one, and it keeps that pen on later calls.
                // Text takes the first non-bitmap pen and any other object the first bitmap pen,
                // skipping null entries; if none matches, Pen stays null.
                if (this.Pen == null)
                {
                    foreach (LaserPen laserPen in systemList)
                    {
                        // Check to see if the system has any pen at the moment.
                        //
                        if (laserPen != null)
                        {
                            // Assign the current object with the first laser pen
                            // that matches the pen type of this object.
                            //
                            if (this is LaserText && !laserPen.BitmapPen)
                            {
                                this.Pen = laserPen;
                                break;
                            }
                            else if (!(this is LaserText) && laserPen.BitmapPen)
                            {
                                this.Pen = laserPen;
                                break;
                            }
                        }
                    }
                }

                // Check to see if this pen has been assigned before...
                if (!assignedPenList.Contains(this.Pen))
                {
                    // A new pen is numbered by the list's count after adding, so the second
                    // distinct pen gets 2.
                    assignedPenList.Add(this.Pen);
                    penNumber = assignedPenList.Count; // Pen indices start at 1
                }
                else
                {
                    // A pen already used by an earlier object, possibly on another side, reuses
                    // that object's number.
                    penNumber = assignedPenList.IndexOf(this.Pen) + 1;
                }

                // Text pens are offset by 32 in the ixla frontend,
                // while bitmap pens start at 1. 
                if (this is LaserText)
                    penNumber = penNumber + 32;

                // Create the XML "pen" element and add it to the entity element.
                // Numeric values are written using the de-DE culture.
                xmlEntityElement.SetAttribute("Pen", penNumber.ToString());

                // MLI objects use a stretched Y position unless legacy positioning is set; legacy
                // MLI objects take the else branch.
                if (!this.LegacyCliMliPositioning && isMliObject)
                {
                    xmlEntityElement.SetAttribute("XPos", (this.Position.X + globalObjectOffset.X).ToString(CultureInfo.CreateSpecificCulture("de-DE")));
                    var cosine = Math.Cos(rotationAngle * (Math.PI / 180));
                    // Y is divided by the absolute cosine of the angle: at 60 degrees the cosine
                    // is 0.5, so Position.Y 10 becomes 20.
                    var stretchedYPos = this.Position.Y / Math.Abs(cosine);
                    // In every branch the global Y offset is subtracted while the X offset is
                    // added.
                    xmlEntityElement.SetAttribute("YPos", (stretchedYPos - globalObjectOffset.Y).ToString(CultureInfo.CreateSpecificCulture("de-DE")));
                }
                else
                {
                    if (isCliObject)
                    {
                        // CLI X starts at minus half the width plus the global X offset;
                        // Position.X only counts when the sum leaves -28..28, and then 28 is taken
                        // back toward the range. Width 10, offset 0 and Position.X 40 give -5,
                        // then 35 > 28, so XPos is 7; Position.X 20 gives 15, in range, so XPos
                        // stays -5.
                        float xPos = (-(this.Size.Width) / 2) + globalObjectOffset.X;
                        if (this.Position.X + xPos < -28)
                        {
                            xPos = (this.Position.X + xPos) + 28;
                        }
                        else if (this.Position.X + xPos > 28)
                        {
                            xPos = (this.Position.X + xPos) - 28;
                        }
                        xmlEntityElement.SetAttribute("XPos", xPos.ToString(CultureInfo.CreateSpecificCulture("de-DE")));
                    }
                    else
                    {
                        xmlEntityElement.SetAttribute("XPos", (this.Position.X + globalObjectOffset.X).ToString(CultureInfo.CreateSpecificCulture("de-DE")));
                    }
                    // Non-MLI and legacy objects use Position.Y unstretched.
                    xmlEntityElement.SetAttribute("YPos", (this.Position.Y - globalObjectOffset.Y).ToString(CultureInfo.CreateSpecificCulture("de-DE")));
                }
            }
        }
        #endregion
    }
}
