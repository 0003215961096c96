// Stand-in for DevExpress (not the real library): rich tool tips and the tool tip controller.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>One element of a super tool tip.</summary>
    public abstract class BaseToolTipItem
    {
        public object Tag { get; set; }
    }

    /// <summary>A text (and image) element of a super tool tip.</summary>
    public class ToolTipItem : BaseToolTipItem
    {
        public ToolTipItem()
        {
            Appearance = new AppearanceObject();
        }

        public string Text { get; set; }
        public Image Image { get; set; }
        public int LeftIndent { get; set; }
        public bool AllowHtmlText { get; set; }
        public AppearanceObject Appearance { get; private set; }
        public ToolTipItemImageOptions ImageOptions { get; } = new ToolTipItemImageOptions();
    }

    public class ToolTipItemImageOptions
    {
        public Image Image { get; set; }
        public Svg.SvgImage SvgImage { get; set; }
    }

    /// <summary>The title element of a super tool tip.</summary>
    public class ToolTipTitleItem : ToolTipItem
    {
    }

    /// <summary>A separator line between super tool tip elements.</summary>
    public class ToolTipSeparatorItem : BaseToolTipItem
    {
    }

    /// <summary>The elements of a super tool tip.</summary>
    public class ToolTipItemCollection : List<BaseToolTipItem>
    {
        public ToolTipTitleItem AddTitle(string text)
        {
            var item = new ToolTipTitleItem { Text = text };
            Add(item);
            return item;
        }

        public ToolTipItem Add(string text)
        {
            var item = new ToolTipItem { Text = text };
            Add(item);
            return item;
        }

        public ToolTipSeparatorItem AddSeparator()
        {
            var item = new ToolTipSeparatorItem();
            Add(item);
            return item;
        }
    }

    /// <summary>Title, contents and footer given to <see cref="SuperToolTip.Setup"/>.</summary>
    public class SuperToolTipSetupArgs
    {
        public ToolTipTitleItem Title { get; } = new ToolTipTitleItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
        public ToolTipTitleItem Footer { get; } = new ToolTipTitleItem();
        public bool ShowFooterSeparator { get; set; }
        public bool AllowHtmlText { get; set; }
    }

    /// <summary>A tool tip made of several items; shown as their joined text.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
        public int MaxWidth { get; set; }
        public bool FixedTooltipWidth { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }

        public bool IsEmpty => Items.Count == 0;

        /// <summary>Replaces the items with the title, contents and footer of <paramref name="args"/>.</summary>
        public void Setup(SuperToolTipSetupArgs args)
        {
            Items.Clear();
            if (!string.IsNullOrEmpty(args.Title.Text) || args.Title.Image != null)
            {
                Items.Add(args.Title);
            }
            if (!string.IsNullOrEmpty(args.Contents.Text) || args.Contents.Image != null)
            {
                Items.Add(args.Contents);
            }
            if (!string.IsNullOrEmpty(args.Footer.Text))
            {
                if (args.ShowFooterSeparator)
                {
                    Items.Add(new ToolTipSeparatorItem());
                }
                Items.Add(args.Footer);
            }
        }

        /// <summary>The text of all items, one per line.</summary>
        public override string ToString()
        {
            return string.Join(Environment.NewLine, Items.OfType<ToolTipItem>().Select(i => i.Text).Where(t => !string.IsNullOrEmpty(t)));
        }
    }

    /// <summary>What a tool tip shows for the object under the mouse.</summary>
    public class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }

        public ToolTipControlInfo(object obj, string text)
        {
            Object = obj;
            Text = text;
        }

        public ToolTipControlInfo(object obj, string text, string title) : this(obj, text)
        {
            Title = title;
        }

        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipIconType IconType { get; set; }
        public ToolTipType ToolTipType { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object selectedObject, ToolTipControlInfo info, Point controlMousePosition)
        {
            SelectedControl = control;
            SelectedObject = selectedObject;
            Info = info;
            ControlMousePosition = controlMousePosition;
        }

        public Control SelectedControl { get; private set; }
        public object SelectedObject { get; private set; }
        public ToolTipControlInfo Info { get; set; }
        public Point ControlMousePosition { get; private set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Shows tool tips for the controls attached to it, asking GetActiveObjectInfo what to show.</summary>
    public class ToolTipController : Component
    {
        private readonly ToolTip toolTip = new ToolTip();
        private readonly HashSet<Control> attached = new HashSet<Control>();
        private object lastObject;

        public ToolTipController() { }

        public ToolTipController(IContainer container) : this()
        {
            container?.Add(this);
        }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        public static ToolTipController DefaultController { get; } = new ToolTipController();

        public bool Active { get => toolTip.Active; set => toolTip.Active = value; }
        public int InitialDelay { get => toolTip.InitialDelay; set => toolTip.InitialDelay = value; }
        public int AutoPopDelay { get => toolTip.AutoPopDelay; set => toolTip.AutoPopDelay = value; }
        public int ReshowDelay { get => toolTip.ReshowDelay; set => toolTip.ReshowDelay = value; }
        /// <summary>
        /// AllowHtmlText, ToolTipType, Rounded, ShowBeak and Appearance are stored only and never
        /// read. Tool tips here are plain WinForms text, while DevExpress changes how its tool tips
        /// are drawn based on these settings.
        /// </summary>
        public bool AllowHtmlText { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public bool Rounded { get; set; }
        public bool ShowBeak { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>Makes the controller ask GetActiveObjectInfo as the mouse moves over <paramref name="control"/>.</summary>
        public void Attach(Control control)
        {
            if (control == null || !attached.Add(control))
            {
                return;
            }
            control.MouseMove += (s, e) =>
            {
                var args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, null, null, e.Location);
                GetActiveObjectInfo?.Invoke(this, args);
                object shown = args.Info?.Object;
                if (args.Info == null)
                {
                    lastObject = null;
                }
                else if (!Equals(shown, lastObject))
                {
                    lastObject = shown;
                    // A super tool tip is shown as the plain text of its items, one item per line,
                    // from SuperToolTip.ToString, so its images and separators are lost.
                    // DevExpress draws the title, contents and footer with their own formatting.
                    toolTip.Show(args.Info.SuperTip?.ToString() ?? args.Info.Text, control, e.X + 12, e.Y + 18, AutoPopDelay);
                }
            };
            control.MouseLeave += (s, e) => { lastObject = null; toolTip.Hide(control); };
        }

        public void SetToolTip(Control control, string text)
        {
            toolTip.SetToolTip(control, text);
        }

        public string GetToolTip(Control control)
        {
            return toolTip.GetToolTip(control);
        }

        public void SetSuperTip(Control control, SuperToolTip superTip)
        {
            toolTip.SetToolTip(control, superTip?.ToString());
        }

        /// <summary>
        /// Does nothing in this stub, so the title never appears; DevExpress keeps it and shows it
        /// above the control's tool tip text.
        /// </summary>
        public void SetTitle(Control control, string title) { }

        /// <summary>
        /// Does nothing in this stub, so no icon appears; DevExpress shows the chosen icon in the
        /// control's tool tip.
        /// </summary>
        public void SetToolTipIconType(Control control, ToolTipIconType type) { }

        public void ShowHint(string text)
        {
            ShowHint(text, Cursor.Position);
        }

        public void ShowHint(string text, Point screenPosition)
        {
            var form = Form.ActiveForm;
            if (form != null)
            {
                toolTip.Show(text, form, form.PointToClient(screenPosition), AutoPopDelay);
            }
        }

        public void ShowHint(ToolTipControlInfo info)
        {
            ShowHint(info.SuperTip?.ToString() ?? info.Text);
        }

        public void HideHint()
        {
            foreach (var control in attached)
            {
                toolTip.Hide(control);
            }
            if (Form.ActiveForm != null)
            {
                toolTip.Hide(Form.ActiveForm);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
