using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;


namespace ELBETO.AsureID.CardDesign.Control
{
    partial class PanelsNavBar
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelsNavBar));
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.cardFrontNavBarGroup = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupControlContainer1 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.printPanelsControl1 = new ELBETO.AsureID.CardDesign.Control.PrintPanelsControl();
            this.navBarGroupControlContainer2 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.printPanelsControl2 = new ELBETO.AsureID.CardDesign.Control.PrintPanelsControl();
            this.cardBackNavBarGroup = new DevExpress.XtraNavBar.NavBarGroup();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            this.navBarControl1.SuspendLayout();
            this.navBarGroupControlContainer1.SuspendLayout();
            this.navBarGroupControlContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.cardFrontNavBarGroup;
            this.navBarControl1.ContentButtonHint = null;
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer1);
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer2);
            resources.ApplyResources(this.navBarControl1, "navBarControl1");
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.cardFrontNavBarGroup,
            this.cardBackNavBarGroup});
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.ExpandedWidth = 188;
            this.navBarControl1.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.NavigationPane;
            // 
            // cardFrontNavBarGroup
            // 
            resources.ApplyResources(this.cardFrontNavBarGroup, "cardFrontNavBarGroup");
            this.cardFrontNavBarGroup.ControlContainer = this.navBarGroupControlContainer1;
            this.cardFrontNavBarGroup.Expanded = true;
            this.cardFrontNavBarGroup.GroupClientHeight = 153;
            this.cardFrontNavBarGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.cardFrontNavBarGroup.Name = "cardFrontNavBarGroup";
            // 
            // navBarGroupControlContainer1
            // 
            this.navBarGroupControlContainer1.Controls.Add(this.printPanelsControl1);
            this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
            resources.ApplyResources(this.navBarGroupControlContainer1, "navBarGroupControlContainer1");
            // 
            // printPanelsControl1
            // 
            resources.ApplyResources(this.printPanelsControl1, "printPanelsControl1");
            this.printPanelsControl1.Name = "printPanelsControl1";
            // 
            // navBarGroupControlContainer2
            // 
            this.navBarGroupControlContainer2.Controls.Add(this.printPanelsControl2);
            this.navBarGroupControlContainer2.Name = "navBarGroupControlContainer2";
            resources.ApplyResources(this.navBarGroupControlContainer2, "navBarGroupControlContainer2");
            // 
            // printPanelsControl2
            // 
            resources.ApplyResources(this.printPanelsControl2, "printPanelsControl2");
            this.printPanelsControl2.Name = "printPanelsControl2";
            // 
            // cardBackNavBarGroup
            // 
            resources.ApplyResources(this.cardBackNavBarGroup, "cardBackNavBarGroup");
            this.cardBackNavBarGroup.ControlContainer = this.navBarGroupControlContainer2;
            this.cardBackNavBarGroup.Expanded = true;
            this.cardBackNavBarGroup.GroupClientHeight = 154;
            this.cardBackNavBarGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.cardBackNavBarGroup.Name = "cardBackNavBarGroup";
            // 
            // PanelsNavBar
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.navBarControl1);
            this.Name = "PanelsNavBar";
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            this.navBarControl1.ResumeLayout(false);
            this.navBarGroupControlContainer1.ResumeLayout(false);
            this.navBarGroupControlContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Private Continers & Controls
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup cardFrontNavBarGroup;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer1;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer2;
        private DevExpress.XtraNavBar.NavBarGroup cardBackNavBarGroup;
        private PrintPanelsControl printPanelsControl1;
        private PrintPanelsControl printPanelsControl2;
        #endregion
    }//class
}//ns
