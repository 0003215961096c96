namespace ELBETO.RibbonApp
{
    partial class DefaultApplicationMenuBottomPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton optionsButton;
        private DevExpress.XtraEditors.SimpleButton exitButton;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultApplicationMenuBottomPanel));
            this.popupControlContainer1 = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.optionsButton = new DevExpress.XtraEditors.SimpleButton();
            this.exitButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer1)).BeginInit();
            this.popupControlContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // popupControlContainer1
            // 
            resources.ApplyResources(this.popupControlContainer1, "popupControlContainer1");
            this.popupControlContainer1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("popupControlContainer1.Appearance.BackColor")));
            this.popupControlContainer1.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("popupControlContainer1.Appearance.GradientMode")));
            this.popupControlContainer1.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("popupControlContainer1.Appearance.Image")));
            this.popupControlContainer1.Appearance.Options.UseBackColor = true;
            this.popupControlContainer1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupControlContainer1.Controls.Add(this.optionsButton);
            this.popupControlContainer1.Controls.Add(this.exitButton);
            this.popupControlContainer1.Name = "popupControlContainer1";
            // 
            // optionsButton
            // 
            resources.ApplyResources(this.optionsButton, "optionsButton");
            this.optionsButton.MinimumSize = new System.Drawing.Size(75, 0);
            this.optionsButton.Name = "optionsButton";
            // 
            // exitButton
            // 
            resources.ApplyResources(this.exitButton, "exitButton");
            this.exitButton.MinimumSize = new System.Drawing.Size(75, 0);
            this.exitButton.Name = "exitButton";
            this.exitButton.TextChanged += new System.EventHandler(this.exitButton_TextChanged);
            // 
            // DefaultApplicationMenuBottomPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.popupControlContainer1);
            this.MinimumSize = new System.Drawing.Size(75, 0);
            this.Name = "DefaultApplicationMenuBottomPanel";
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer1)).EndInit();
            this.popupControlContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraBars.PopupControlContainer popupControlContainer1;
    }
}
