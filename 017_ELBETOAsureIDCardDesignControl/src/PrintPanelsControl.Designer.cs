using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.CardDesign.Control
{
    partial class PrintPanelsControl
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PrintPanelsControl));
            defaultLookAndFeel1 = new DefaultLookAndFeel(components);
            xtraScrollableControl1 = new XtraScrollableControl();
            oPanelButton = new PrintPanelButton();
            iPanelButton = new PrintPanelButton();
            fPanelButton = new PrintPanelButton();
            kPanelButton = new PrintPanelButton();
            colorPanelButton = new PrintPanelButton();
            xtraScrollableControl1.SuspendLayout();
            SuspendLayout();
            // 
            // xtraScrollableControl1
            // 
            xtraScrollableControl1.Appearance.BackColor = Color.Transparent;
            xtraScrollableControl1.Appearance.Options.UseBackColor = true;
            xtraScrollableControl1.Controls.Add(oPanelButton);
            xtraScrollableControl1.Controls.Add(iPanelButton);
            xtraScrollableControl1.Controls.Add(fPanelButton);
            xtraScrollableControl1.Controls.Add(kPanelButton);
            xtraScrollableControl1.Controls.Add(colorPanelButton);
            resources.ApplyResources(xtraScrollableControl1, "xtraScrollableControl1");
            xtraScrollableControl1.Name = "xtraScrollableControl1";
            // 
            // oPanelButton
            // 
            oPanelButton.Activated = false;
            oPanelButton.AllowUserToDeactivate = false;
            resources.ApplyResources(oPanelButton, "oPanelButton");
            oPanelButton.Appearance.BackColor = Color.Transparent;
            oPanelButton.Appearance.Options.UseBackColor = true;
            oPanelButton.Checked = true;
            oPanelButton.CheckedImage = (Image)resources.GetObject("oPanelButton.CheckedImage");
            oPanelButton.ImageHAlign = HorizontalAlignment.Left;
            oPanelButton.ImageVAlign = VertAlignment.Center;
            oPanelButton.Name = "oPanelButton";
            oPanelButton.TextHAlign = HorizontalAlignment.Left;
            oPanelButton.TextVAlign = VertAlignment.Center;
            oPanelButton.UncheckedImage = (Image)resources.GetObject("oPanelButton.UncheckedImage");
            // 
            // iPanelButton
            // 
            iPanelButton.Activated = false;
            iPanelButton.AllowUserToDeactivate = false;
            resources.ApplyResources(iPanelButton, "iPanelButton");
            iPanelButton.Appearance.BackColor = Color.Transparent;
            iPanelButton.Appearance.Options.UseBackColor = true;
            iPanelButton.Checked = true;
            iPanelButton.CheckedImage = (Image)resources.GetObject("iPanelButton.CheckedImage");
            iPanelButton.ImageHAlign = HorizontalAlignment.Left;
            iPanelButton.ImageVAlign = VertAlignment.Center;
            iPanelButton.Name = "iPanelButton";
            iPanelButton.TextHAlign = HorizontalAlignment.Left;
            iPanelButton.TextVAlign = VertAlignment.Center;
            iPanelButton.UncheckedImage = (Image)resources.GetObject("iPanelButton.UncheckedImage");
            // 
            // fPanelButton
            // 
            fPanelButton.Activated = false;
            fPanelButton.AllowUserToDeactivate = false;
            resources.ApplyResources(fPanelButton, "fPanelButton");
            fPanelButton.Appearance.BackColor = Color.Transparent;
            fPanelButton.Appearance.Options.UseBackColor = true;
            fPanelButton.Checked = true;
            fPanelButton.CheckedImage = (Image)resources.GetObject("fPanelButton.CheckedImage");
            fPanelButton.ImageHAlign = HorizontalAlignment.Left;
            fPanelButton.ImageVAlign = VertAlignment.Center;
            fPanelButton.Name = "fPanelButton";
            fPanelButton.TextHAlign = HorizontalAlignment.Left;
            fPanelButton.TextVAlign = VertAlignment.Center;
            fPanelButton.UncheckedImage = (Image)resources.GetObject("fPanelButton.UncheckedImage");
            // 
            // kPanelButton
            // 
            kPanelButton.Activated = false;
            kPanelButton.AllowUserToDeactivate = false;
            resources.ApplyResources(kPanelButton, "kPanelButton");
            kPanelButton.Appearance.BackColor = Color.Transparent;
            kPanelButton.Appearance.Options.UseBackColor = true;
            kPanelButton.Checked = true;
            kPanelButton.CheckedImage = (Image)resources.GetObject("kPanelButton.CheckedImage");
            kPanelButton.ImageHAlign = HorizontalAlignment.Left;
            kPanelButton.ImageVAlign = VertAlignment.Center;
            kPanelButton.Name = "kPanelButton";
            kPanelButton.TextHAlign = HorizontalAlignment.Left;
            kPanelButton.TextVAlign = VertAlignment.Center;
            kPanelButton.UncheckedImage = (Image)resources.GetObject("kPanelButton.UncheckedImage");
            // 
            // colorPanelButton
            // 
            colorPanelButton.Activated = true;
            colorPanelButton.AllowUserToDeactivate = false;
            resources.ApplyResources(colorPanelButton, "colorPanelButton");
            colorPanelButton.Appearance.BackColor = Color.Transparent;
            colorPanelButton.Appearance.Options.UseBackColor = true;
            colorPanelButton.Checked = true;
            colorPanelButton.CheckedImage = (Image)resources.GetObject("colorPanelButton.CheckedImage");
            colorPanelButton.ImageHAlign = HorizontalAlignment.Left;
            colorPanelButton.ImageVAlign = VertAlignment.Center;
            colorPanelButton.Name = "colorPanelButton";
            colorPanelButton.TextHAlign = HorizontalAlignment.Left;
            colorPanelButton.TextVAlign = VertAlignment.Center;
            colorPanelButton.UncheckedImage = (Image)resources.GetObject("colorPanelButton.UncheckedImage");
            // 
            // PrintPanelsControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(xtraScrollableControl1);
            Name = "PrintPanelsControl";
            xtraScrollableControl1.ResumeLayout(false);
            ResumeLayout(false);
        }

        private DefaultLookAndFeel defaultLookAndFeel1;
        private PrintPanelButton colorPanelButton;
        private XtraScrollableControl xtraScrollableControl1;
        private PrintPanelButton kPanelButton;
        private PrintPanelButton fPanelButton;
        private PrintPanelButton iPanelButton;
        private PrintPanelButton oPanelButton;
    }
}
