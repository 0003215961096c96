namespace ELBETO.AsureID.CardDesign.Control
{
    partial class PrintPanelButton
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintPanelButton));
            this.SuspendLayout();
            // 
            // PrintPanelButton
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "PrintPanelButton";
            this.MouseLeave += new System.EventHandler(this.PrintPanelButton_MouseLeave);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PrintPanelButton_MouseClick);
            this.MouseEnter += new System.EventHandler(this.PrintPanelButton_MouseEnter);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
