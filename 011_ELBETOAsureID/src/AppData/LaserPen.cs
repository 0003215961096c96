/*
 * Maps stored laser engraver pens of two kinds, text and image, to and from table rows.
 * LaserPenBase holds the settings both kinds share. Its Read fills them from one CardRecordSet
 * row, and its Values turns them back into a dictionary keyed by column name, which each subclass
 * extends with its own columns. Each subclass's row constructor first chains to its default
 * constructor, which loads the config defaults, and then overwrites them from the row. IPen and
 * IImagePen expose the subset of settings the pen controls edit.
 */
using System;
using System.Collections.Generic;
using ELBETO.AsureID.Core.Common.Leonardo;
using ELBETO.AsureID.Core.Enums;
using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.AppData
{
    /// <summary>
    /// The engraver settings every stored laser pen has, as the pen controls edit them.
    /// </summary>
    public interface IPen
    {
        int PulseLength { get; set; }
        int FirstPulse { get; set; }
        int JumpSpeed { get; set; }
        int LoopCount { get; set; }
        int JumpDelay { get; set; }
        int MarkDelay { get; set; }
        int PolyDelay { get; set; }
        int LaserOnDelay { get; set; }
        int LaserOffDelay { get; set; }
    }

    /// <summary>
    /// A pen for images: its own pixel map (zones 0-100; -1 while unset).
    /// </summary>
    public interface IImagePen : IPen
    {
        int PixelMapZone0 { get; set; }
        int PixelMapZone1 { get; set; }
        int PixelMapZone2 { get; set; }
        int PixelMapZone3 { get; set; }
        int PixelMapZone4 { get; set; }
        int PixelMapZone5 { get; set; }
    }

    /// <summary>
    /// One row of the LaserTextPens or LaserImagePens table: the settings both kinds share.
    /// </summary>
    public abstract class LaserPenBase : IPen, ICloneable
    {
        /// <summary>
        /// The row key. Values leaves it out, so it never appears among the column values the
        /// dictionary carries.
        /// </summary>
        public long ID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Power, Speed and Frequency live here but not in IPen, so code holding only an IPen
        /// cannot reach them.
        /// </summary>
        public int Power { get; set; }
        public int Speed { get; set; }
        public int Frequency { get; set; }
        public int PulseLength { get; set; }
        public int FirstPulse { get; set; }
        public int JumpSpeed { get; set; }
        public int LoopCount { get; set; }
        public int JumpDelay { get; set; }
        public int MarkDelay { get; set; }
        public int PolyDelay { get; set; }
        public int LaserOnDelay { get; set; }
        public int LaserOffDelay { get; set; }

        /// <summary>
        /// MemberwiseClone returns an object of the same runtime type, so cloning a LaserImagePen
        /// yields a LaserImagePen. Every field in both subclasses is a number, bool, enum or
        /// string, so changing a property on the copy never affects the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Reads the shared columns of one row.
        /// </summary>
        protected void Read(CardRecordSet cardRecordSet, int i)
        {
            ID = DA.GetFieldInt64Value(cardRecordSet, i, "ID");
            Name = DA.GetFieldStringValue(cardRecordSet, i, "Name");
            Power = DA.GetFieldIntValue(cardRecordSet, i, "Power");
            Speed = DA.GetFieldIntValue(cardRecordSet, i, "Speed");
            Frequency = DA.GetFieldIntValue(cardRecordSet, i, "Frequency");
            PulseLength = DA.GetFieldIntValue(cardRecordSet, i, "PulseLength");
            FirstPulse = DA.GetFieldIntValue(cardRecordSet, i, "FirstPulse");
            JumpSpeed = DA.GetFieldIntValue(cardRecordSet, i, "JumpSpeed");
            LoopCount = DA.GetFieldIntValue(cardRecordSet, i, "LoopCount");
            JumpDelay = DA.GetFieldIntValue(cardRecordSet, i, "JumpDelay");
            MarkDelay = DA.GetFieldIntValue(cardRecordSet, i, "MarkDelay");
            PolyDelay = DA.GetFieldIntValue(cardRecordSet, i, "PolyDelay");
            LaserOnDelay = DA.GetFieldIntValue(cardRecordSet, i, "LaserOnDelay");
            LaserOffDelay = DA.GetFieldIntValue(cardRecordSet, i, "LaserOffDelay");
        }

        /// <summary>
        /// The values of the row, by column (the key left out).
        /// </summary>
        internal virtual Dictionary<string, object> Values()
        {
            return new Dictionary<string, object>
            {
                { "Name", Name },
                { "Power", (long)Power },
                { "Speed", (long)Speed },
                { "Frequency", (long)Frequency },
                { "PulseLength", (long)PulseLength },
                { "FirstPulse", (long)FirstPulse },
                { "JumpSpeed", (long)JumpSpeed },
                { "LoopCount", (long)LoopCount },
                { "JumpDelay", (long)JumpDelay },
                { "MarkDelay", (long)MarkDelay },
                { "PolyDelay", (long)PolyDelay },
                { "LaserOnDelay", (long)LaserOnDelay },
                { "LaserOffDelay", (long)LaserOffDelay },
            };
        }
    }

    /// <summary>
    /// A stored text pen; a new one holds the engineering defaults of <see cref="TextPenConfig"/>.
    /// </summary>
    public class LaserTextPen : LaserPenBase
    {
        /// <summary>
        /// Loads every setting, shared and text-specific, from TextPenConfig, so a pen created in
        /// code is complete before it is saved.
        /// </summary>
        public LaserTextPen()
        {
            Name = TextPenConfig.Name_default;
            Power = TextPenConfig.Power_default;
            Speed = TextPenConfig.Speed_default;
            Frequency = TextPenConfig.Frequency_default;
            PulseLength = TextPenConfig.PulseLength_default;
            FirstPulse = TextPenConfig.FirstPulse_default;
            JumpSpeed = TextPenConfig.JumpSpeed_default;
            LoopCount = TextPenConfig.LoopCount_default;
            JumpDelay = TextPenConfig.JumpDelay_default;
            MarkDelay = TextPenConfig.MarkDelay_default;
            PolyDelay = TextPenConfig.PolyDelay_default;
            LaserOnDelay = TextPenConfig.LaserOnDelay_default;
            LaserOffDelay = TextPenConfig.LaserOffDelay_default;
            BeamComp = TextPenConfig.BeamCompensation_default;
            CharSpacing = TextPenConfig.CharSpacing_default;
            HatchDistance = TextPenConfig.HatchDistance_default;
            // The cast does not check that the number is a defined member of
            // LaserTextPenHatchStyle. Any int in the config passes through unchanged.
            HatchStyle = (LaserTextPenHatchStyle)TextPenConfig.HatchStyle_default;
            MarkContour = TextPenConfig.MarkContour_default;
            MarkHatch = TextPenConfig.MarkHatch_default;
        }

        /// <summary>
        /// The order matters. this() sets the text defaults, Read then replaces the shared
        /// settings, and the lines below replace the text-only ones.
        /// </summary>
        public LaserTextPen(CardRecordSet cardRecordSet, int i) : this()
        {
            Read(cardRecordSet, i);
            BeamComp = DA.GetFieldFloatValue(cardRecordSet, i, "BeamComp");
            CharSpacing = DA.GetFieldFloatValue(cardRecordSet, i, "CharSpacing");
            HatchDistance = DA.GetFieldFloatValue(cardRecordSet, i, "HatchDistance");
            // HatchStyle is stored as an int column. As with the default, any stored number
            // becomes the enum without a check, and Values writes it back as a long.
            HatchStyle = (LaserTextPenHatchStyle)DA.GetFieldIntValue(cardRecordSet, i, "HatchStyle");
            MarkContour = DA.GetFieldBoolValue(cardRecordSet, i, "MarkContour");
            MarkHatch = DA.GetFieldBoolValue(cardRecordSet, i, "MarkHatch");
        }

        public float BeamComp { get; set; }
        public float CharSpacing { get; set; }
        public float HatchDistance { get; set; }
        public LaserTextPenHatchStyle HatchStyle { get; set; }
        public bool MarkContour { get; set; }
        public bool MarkHatch { get; set; }

        /// <summary>
        /// Starts from the base dictionary and adds the text columns. BeamComp, CharSpacing and
        /// HatchDistance stay boxed floats, and the mark flags stay boxed bools. Only HatchStyle is
        /// widened, so a style of 2 is stored as 2L.
        /// </summary>
        internal override Dictionary<string, object> Values()
        {
            Dictionary<string, object> values = base.Values();
            values["BeamComp"] = BeamComp;
            values["CharSpacing"] = CharSpacing;
            values["HatchDistance"] = HatchDistance;
            values["HatchStyle"] = (long)HatchStyle;
            values["MarkContour"] = MarkContour;
            values["MarkHatch"] = MarkHatch;
            return values;
        }
    }

    /// <summary>
    /// A stored image pen; a new one holds the engineering defaults of <see cref="ImagePenConfig"/>.
    /// ScanDirection true is vertical, ImageMode true is monochrome.
    /// </summary>
    public class LaserImagePen : LaserPenBase, IImagePen
    {
        /// <summary>
        /// Loads every setting from ImagePenConfig. ScanDirection and ImageMode come from int
        /// config values, and any nonzero value becomes true: a ScanDirection_default of 1 gives
        /// true, which means vertical.
        /// </summary>
        public LaserImagePen()
        {
            Name = ImagePenConfig.Name_default;
            Power = ImagePenConfig.Power_default;
            Speed = ImagePenConfig.Speed_default;
            Frequency = ImagePenConfig.Frequency_default;
            PulseLength = ImagePenConfig.PulseLength_default;
            FirstPulse = ImagePenConfig.FirstPulse_default;
            JumpSpeed = ImagePenConfig.JumpSpeed_default;
            LoopCount = ImagePenConfig.LoopCount_default;
            JumpDelay = ImagePenConfig.JumpDelay_default;
            MarkDelay = ImagePenConfig.MarkDelay_default;
            PolyDelay = ImagePenConfig.PolyDelay_default;
            LaserOnDelay = ImagePenConfig.LaserOnDelay_default;
            LaserOffDelay = ImagePenConfig.LaserOffDelay_default;
            Bidirectional = ImagePenConfig.Bidirectional_default;
            ScanDirection = ImagePenConfig.ScanDirection_default != 0;
            Brightness = ImagePenConfig.Brightness_default;
            Intensity = ImagePenConfig.Intensity_default;
            Ditherstep = ImagePenConfig.Ditherstep_default;
            ImageMode = ImagePenConfig.ImageMode_default != 0;
            InvertImage = ImagePenConfig.InvertImage_default;
            // The zone defaults are read from the config members PixelMapZone0 to PixelMapZone5,
            // which lack the _default suffix the other members use.
            PixelMapZone0 = ImagePenConfig.PixelMapZone0;
            PixelMapZone1 = ImagePenConfig.PixelMapZone1;
            PixelMapZone2 = ImagePenConfig.PixelMapZone2;
            PixelMapZone3 = ImagePenConfig.PixelMapZone3;
            PixelMapZone4 = ImagePenConfig.PixelMapZone4;
            PixelMapZone5 = ImagePenConfig.PixelMapZone5;
        }

        /// <summary>
        /// Same order as the text pen. Defaults come first, Read replaces the shared settings, and
        /// the image-only columns follow.
        /// </summary>
        public LaserImagePen(CardRecordSet cardRecordSet, int i) : this()
        {
            Read(cardRecordSet, i);
            Brightness = DA.GetFieldFloatValue(cardRecordSet, i, "Brightness");
            Intensity = DA.GetFieldFloatValue(cardRecordSet, i, "Intensity");
            Ditherstep = DA.GetFieldFloatValue(cardRecordSet, i, "Ditherstep");
            // ImageMode and ScanDirection are int columns turned into bools. A stored 2 reads as
            // true and is written back by Values as 1L, so any nonzero value is normalised to 1 on
            // the next save.
            ImageMode = DA.GetFieldIntValue(cardRecordSet, i, "ImageMode") != 0;
            ScanDirection = DA.GetFieldIntValue(cardRecordSet, i, "ScanDirection") != 0;
            // Bidirectional and InvertImage are read as bool columns, unlike the two int-backed
            // flags above.
            Bidirectional = DA.GetFieldBoolValue(cardRecordSet, i, "Bidirectional");
            InvertImage = DA.GetFieldBoolValue(cardRecordSet, i, "InvertImage");
            PixelMapZone0 = DA.GetFieldIntValue(cardRecordSet, i, "PixelMapZone0");
            PixelMapZone1 = DA.GetFieldIntValue(cardRecordSet, i, "PixelMapZone1");
            PixelMapZone2 = DA.GetFieldIntValue(cardRecordSet, i, "PixelMapZone2");
            PixelMapZone3 = DA.GetFieldIntValue(cardRecordSet, i, "PixelMapZone3");
            PixelMapZone4 = DA.GetFieldIntValue(cardRecordSet, i, "PixelMapZone4");
            PixelMapZone5 = DA.GetFieldIntValue(cardRecordSet, i, "PixelMapZone5");
        }

        public bool ScanDirection { get; set; }
        public bool Bidirectional { get; set; }
        public float Brightness { get; set; }
        public float Intensity { get; set; }
        public float Ditherstep { get; set; }
        public bool ImageMode { get; set; }
        public bool InvertImage { get; set; }
        public int PixelMapZone0 { get; set; }
        public int PixelMapZone1 { get; set; }
        public int PixelMapZone2 { get; set; }
        public int PixelMapZone3 { get; set; }
        public int PixelMapZone4 { get; set; }
        public int PixelMapZone5 { get; set; }

        /// <summary>
        /// Starts from the base dictionary and adds the image columns. ImageMode and ScanDirection
        /// go back as 1L or 0L to match their int columns, while Bidirectional and InvertImage stay
        /// boxed bools. The zones are widened to long, so an unset zone of -1 is written as -1L.
        /// </summary>
        internal override Dictionary<string, object> Values()
        {
            Dictionary<string, object> values = base.Values();
            values["Brightness"] = Brightness;
            values["Intensity"] = Intensity;
            values["Ditherstep"] = Ditherstep;
            values["ImageMode"] = ImageMode ? 1L : 0L;
            values["ScanDirection"] = ScanDirection ? 1L : 0L;
            values["Bidirectional"] = Bidirectional;
            values["InvertImage"] = InvertImage;
            values["PixelMapZone0"] = (long)PixelMapZone0;
            values["PixelMapZone1"] = (long)PixelMapZone1;
            values["PixelMapZone2"] = (long)PixelMapZone2;
            values["PixelMapZone3"] = (long)PixelMapZone3;
            values["PixelMapZone4"] = (long)PixelMapZone4;
            values["PixelMapZone5"] = (long)PixelMapZone5;
            return values;
        }
    }
}
