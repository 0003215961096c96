/*
 * Defines an empty DevExpress user control whose layout comes entirely from its embedded
 * resources; InitializeComponent applies them, and Dispose releases the designer component
 * container when one exists.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class iDirectorAutoDetectControl : XtraUserControl
    {
        private IContainer components;

        public iDirectorAutoDetectControl()
        {
            InitializeComponent();
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(iDirectorAutoDetectControl));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "iDirectorAutoDetectControl";
            this.ResumeLayout(false);
        }
    }
}
