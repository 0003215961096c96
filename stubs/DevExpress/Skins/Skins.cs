// Stand-in for DevExpress (not the real library): skins; elements give plain drawn images.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.Skins
{
    /// <summary>The image of a skin element: a few plain states (normal, hot, pressed) drawn in colour.</summary>
    public class SkinImage
    {
        private readonly Color baseColor;
        private ImageCollection images;

        public SkinImage(Color baseColor)
        {
            this.baseColor = baseColor;
        }

        public Image Image => GetImages().Images[0];
        public int ImageCount => GetImages().Images.Count;

        public ImageCollection GetImages()
        {
            if (images == null)
            {
                images = new ImageCollection();
                images.Images.Add(Draw(baseColor));
                images.Images.Add(Draw(ControlPaint.Light(baseColor)));
                images.Images.Add(Draw(ControlPaint.Dark(baseColor, 0.1f)));
            }
            return images;
        }

        private static Image Draw(Color color)
        {
            var bitmap = new Bitmap(24, 22);
            using (var g = Graphics.FromImage(bitmap))
            using (var brush = new LinearGradientBrush(new Rectangle(0, 0, 24, 22), ControlPaint.LightLight(color), color, LinearGradientMode.Vertical))
            using (var pen = new Pen(ControlPaint.Dark(color)))
            {
                g.FillRectangle(brush, 0, 0, 24, 22);
                g.DrawRectangle(pen, 0, 0, 23, 21);
            }
            return bitmap;
        }

        private static class ControlPaint
        {
            public static Color Light(Color c) => System.Windows.Forms.ControlPaint.Light(c);
            public static Color LightLight(Color c) => System.Windows.Forms.ControlPaint.LightLight(c);
            public static Color Dark(Color c) => System.Windows.Forms.ControlPaint.Dark(c);
            public static Color Dark(Color c, float f) => System.Windows.Forms.ControlPaint.Dark(c, f);
        }
    }

    /// <summary>One named element of a skin.</summary>
    public class SkinElement
    {
        public SkinElement(string name, Color color)
        {
            ElementName = name;
            Image = new SkinImage(color);
            Color = new SkinColor { BackColor = color };
        }

        public string ElementName { get; private set; }
        public SkinImage Image { get; private set; }
        public SkinImage Glyph => Image;
        public SkinColor Color { get; private set; }
    }

    public class SkinColor
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; } = SystemColors.ControlText;
        public Color GetBackColor() => BackColor;
        public Color GetForeColor() => ForeColor;
    }

    /// <summary>A skin: its elements by name, made on first use.</summary>
    public class Skin
    {
        private readonly Dictionary<string, SkinElement> elements = new Dictionary<string, SkinElement>();

        public Skin(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public SkinElement this[string name]
        {
            get
            {
                // An unknown element name gets a new plain element here, Highlight-coloured for
                // HighlightedItem and Control-coloured otherwise. DevExpress gives null for an
                // element the skin does not define.
                if (!elements.TryGetValue(name, out var element))
                {
                    Color color = name == CommonSkins.SkinHighlightedItem ? SystemColors.Highlight : SystemColors.Control;
                    elements[name] = element = new SkinElement(name, color);
                }
                return element;
            }
        }

        public Color GetSystemColor(Color color) => color;
    }

    /// <summary>The common skin elements.</summary>
    public static class CommonSkins
    {
        public const string SkinButton = "Button";
        public const string SkinHighlightedItem = "HighlightedItem";
        public const string SkinGroupPanelCaptionTop = "GroupPanelCaptionTop";
        public const string SkinGroupPanel = "GroupPanel";
        public const string SkinTextBorder = "TextBorder";

        private static readonly Dictionary<string, Skin> skins = new Dictionary<string, Skin>();

        public static Skin GetSkin(UserLookAndFeel lookAndFeel)
        {
            string name = (lookAndFeel ?? UserLookAndFeel.Default).ActiveSkinName ?? string.Empty;
            lock (skins)
            {
                if (!skins.TryGetValue(name, out var skin))
                {
                    skins[name] = skin = new Skin(name);
                }
                return skin;
            }
        }
    }

    public static class RibbonSkins
    {
        public static Skin GetSkin(UserLookAndFeel lookAndFeel) => CommonSkins.GetSkin(lookAndFeel);
    }

    /// <summary>Keeps the registered skin assemblies; the stand-in has no skins to load from them.</summary>
    public class SkinManager
    {
        private readonly List<Assembly> assemblies = new List<Assembly>();

        public static SkinManager Default { get; } = new SkinManager();

        public static bool AllowFormSkins { get; private set; }

        public static void EnableFormSkins() { AllowFormSkins = true; }
        public static void EnableFormSkinsIfNotVista() { AllowFormSkins = true; }
        public static void DisableFormSkins() { AllowFormSkins = false; }
        public static void EnableMdiFormSkins() { }

        /// <summary>
        /// The assembly is only listed here and no skins are loaded from it. EnableMdiFormSkins
        /// likewise has no effect.
        /// </summary>
        public void RegisterAssembly(Assembly assembly)
        {
            if (!assemblies.Contains(assembly))
            {
                assemblies.Add(assembly);
            }
        }
    }
}
