using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using ELBETO.AsureID.AppData;
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.CardDesign.Properties;

namespace ELBETO.AsureID.CardDesign
{
    /// <summary>
    /// This represents all data associated with the view's display mode, including grid settings and ruler units.  
    /// </summary>
    public class ViewModeSettings
    {
        /// <summary>
        /// A lookup for all supported snap grid intervals.
        /// </summary>
        internal static Dictionary<GraphicsUnit, float[]> SnapGridIntervalTable
        {
            get
            {
                // Built once on first access. Each unit's intervals run from smallest to largest.
                // The keys cover the Inch fallback and the four units UnitStringToGraphicsUnit
                // recognizes.
                if (_snapGridIntervalTable == null)
                {
                    _snapGridIntervalTable = new Dictionary<GraphicsUnit, float[]>();
                    _snapGridIntervalTable.Add(GraphicsUnit.Document, new[] { 25f, 75f, 150f });
                    _snapGridIntervalTable.Add(GraphicsUnit.Inch, new[] { 0.1f, 0.25f, 0.5f, 1.0f });
                    _snapGridIntervalTable.Add(GraphicsUnit.Millimeter, new[] { 2f, 5f, 10f });
                    _snapGridIntervalTable.Add(GraphicsUnit.Pixel, new[] { 10f, 25f, 50f, 100f });
                    _snapGridIntervalTable.Add(GraphicsUnit.Point, new[] { 5f, 10f, 25f, 50f });
                }
                return _snapGridIntervalTable;
            }
        }
        private static Dictionary<GraphicsUnit, float[]> _snapGridIntervalTable;

        //
        // Member data
        //
        GraphicsUnit _unit = GraphicsUnit.Inch;
        /// <summary>
        /// The default of 0.1 is the smallest Inch entry in SnapGridIntervalTable, which matches
        /// the default Inch unit.
        /// </summary>
        float _smallSnapGridInterval = 0.1f;
        bool _showGridlines;
        bool _showRulers = true;
        bool _snapObjectsToGrid = true;
        bool _cardDesignPreviewMode;
        bool _initialized;
        bool _showSmartChip;

        /// <summary>
        /// Constructor
        /// </summary>
        public ViewModeSettings()
        {
            // Loading goes through the property setters, so each stored value that differs from a
            // default is written back to the configuration and raises PropertyModified. No handler
            // can be attached yet, so no one sees those events.
            InitFromDatabase();
        }

        /// <summary>
        /// Unit of measurement of view ruler.  
        /// </summary>
        public GraphicsUnit Unit
        {
            get { return _unit; }
            set
            {
                // Assigning the current value does nothing: there is no configuration write and no
                // event. The other setters follow the same rule.
                if (_unit != value)
                {
                    _unit = value;
                    DA.Config.Update("CardDesignRulerUnits", value.ToString());
                    FirePropertyModifiedEvent();
                }
            }
        }

        /// <summary>
        /// Get the current grid snap interval.  You should snap your objects to the nearest multiple of this value.  
        /// </summary>
        public float GridSnapInterval
        {
            get { return _smallSnapGridInterval; }
            set
            {
                if (_smallSnapGridInterval != value)
                {
                    _smallSnapGridInterval = value;
                    // Stored as the number plus the culture name so InitFromDatabase can parse it
                    // with the culture that wrote it. For example, 0.25 under de-DE is saved as
                    // "0,25+de-DE".
                    var snapValueString = value + "+" + CultureInfo.CurrentCulture;
                    DA.Config.Update("CardDesignGridSnapInterval", snapValueString);
                    FirePropertyModifiedEvent();
                }
            }
        }

        /// <summary>
        /// Get or set whether we are drawing gridlines on the card design canvas.  
        /// </summary>
        public bool ShowGridlines
        {
            get { return _showGridlines; }
            set
            {
                if (_showGridlines != value)
                {
                    _showGridlines = value;
                    DA.Config.Update("CardDesignShowGridlines", value);
                    FirePropertyModifiedEvent();
                }
            }
        }

        /// <summary>
        /// Get or set whether we are showing rulers gridlines on the card design canvas.  
        /// </summary>
        public bool ShowRulers
        {
            get { return _showRulers; }
            set
            {
                if (_showRulers != value)
                {
                    _showRulers = value;
                    DA.Config.Update("CardDesignShowRulers", value);
                    FirePropertyModifiedEvent();
                }
            }
        }



        /// <summary>
        /// Get or set whether we are snapping card design objects to the active grid snap interval.  
        /// </summary>
        public bool SnapObjectsToGrid
        {
            get { return _snapObjectsToGrid; }
            set
            {
                if (_snapObjectsToGrid != value)
                {
                    _snapObjectsToGrid = value;
                    DA.Config.Update("CardDesignSnapObjectsToGrid", value);
                    FirePropertyModifiedEvent();
                }
            }
        }

        /// <summary>
        /// Get or set whether the card design is in preview mode.  
        /// </summary>
        public bool CardDesignPreviewMode
        {
            get { return _cardDesignPreviewMode; }
            set
            {
                if (_cardDesignPreviewMode != value)
                {
                    _cardDesignPreviewMode = value;
                    DA.Config.Update("CardDesignPreviewMode", value);
                    FirePropertyModifiedEvent();
                }
            }
        }


        /// <summary>
        /// Convert from a localized unit string to its enumerated value.  
        /// </summary>
        /// <param name="unitString"></param>
        /// <returns></returns>
        internal static GraphicsUnit UnitStringToGraphicsUnit(string unitString)
        {
            // Any text that matches none of these four, including the inch string, yields Inch. A
            // null string throws.
            if (unitString.Equals(Resources.UnitMillimeters))
            {
                return GraphicsUnit.Millimeter;
            }
            if (unitString.Equals(Resources.UnitDocument))
            {
                return GraphicsUnit.Document;
            }
            if (unitString.Equals(Resources.UnitPixel))
            {
                return GraphicsUnit.Pixel;
            }
            if (unitString.Equals(Resources.UnitPoint))
            {
                return GraphicsUnit.Point;
            }
            return GraphicsUnit.Inch;
        }

        /// <summary>
        /// This event is fired whenever any of our properties is modified.  
        /// </summary>
        public event EventHandler PropertyModified;

        /// <summary>
        /// Fire the PropertyModified event
        /// </summary>
        private void FirePropertyModifiedEvent()
        {
            if (PropertyModified != null)
            {
                PropertyModified(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Initializes all properties from database.  This is called only once, at first utilization.  
        /// </summary>
        private void InitFromDatabase()
        {
            if (!_initialized)
            {
                DA.Database.Open();
                // Unit and snap interval share this try, so a failure while reading the unit also
                // skips the snap interval and leaves its default.
                try
                {
                    var outUnit = GraphicsUnit.Inch;
                    // Text that does not parse as a GraphicsUnit leaves the unit at Inch.
                    if (Enum.TryParse(DA.Config.GetStringValue("CardDesignRulerUnits"), out outUnit))
                    {
                        Unit = (GraphicsUnit)Enum.Parse(typeof(GraphicsUnit), DA.Config.GetStringValue("CardDesignRulerUnits"));
                    }


                    var snapValue = 0.0f;
                    string[] splitSnap = DA.Config.Get("CardDesignGridSnapInterval").ConfigValue.Split('+');
                    // A value without a '+' suffix is read in the current culture. An unknown
                    // culture name throws, and the catch then keeps the default interval.
                    CultureInfo configCulture = splitSnap.Length < 2 ? CultureInfo.CurrentCulture : new CultureInfo(splitSnap[1]);
                    // AllowDecimalPoint alone rejects signs, group separators and surrounding
                    // spaces, so such text keeps the default. The parsed value is not checked
                    // against SnapGridIntervalTable.
                    if (float.TryParse(splitSnap[0], NumberStyles.AllowDecimalPoint, configCulture, out snapValue))
                    {
                        GridSnapInterval = snapValue;
                    }

                }
                catch
                {
                    //Ruler unit or snap interval values might not be found in the db , suppress the error.
                }
                // Each flag has its own try, so a missing or unreadable key affects only that
                // flag.
                try
                {
                    var snapObjectsToGrid = false;
                    if (Boolean.TryParse(DA.Config.Get("CardDesignSnapObjectsToGrid").ConfigValue, out snapObjectsToGrid))
                    {
                        SnapObjectsToGrid = bool.Parse(DA.Config.Get("CardDesignSnapObjectsToGrid").ConfigValue);
                    }

                }
                catch
                {
                    //"SANP ojects to Grid value might not be found in the db , suppress the error.
                }

                try
                {
                    var showGridlines = false;
                    if (Boolean.TryParse(DA.Config.Get("CardDesignShowGridlines").ConfigValue, out showGridlines))
                    {
                        ShowGridlines = bool.Parse(DA.Config.Get("CardDesignShowGridlines").ConfigValue);
                    }

                }
                catch
                {
                    //"Show grid lines might not be found in the db , suppress the error.
                }

                try
                {
                    var showRulers = false;
                    if (Boolean.TryParse(DA.Config.Get("CardDesignShowRulers").ConfigValue, out showRulers))
                    {
                        ShowRulers = bool.Parse(DA.Config.Get("CardDesignShowRulers").ConfigValue);
                    }

                }
                catch
                {
                    //"Show rulers might not be found in the db , suppress the error.
                }
                try
                {
                    var previewMode = false;
                    if (Boolean.TryParse(DA.Config.Get("CardDesignPreviewMode").ConfigValue, out previewMode))
                    {
                        CardDesignPreviewMode = bool.Parse(DA.Config.Get("CardDesignPreviewMode").ConfigValue);
                    }

                }
                catch
                {
                    //"Preview mode configuration might not be found in the db , suppress the error.
                }
                // Set even when loads failed, so a repeat call does not retry. The flag is per
                // instance, so each new object reads the database again.
                _initialized = true;
            }
        }
    }
}
