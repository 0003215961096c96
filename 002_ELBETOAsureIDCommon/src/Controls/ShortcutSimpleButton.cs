using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.Common.Controls
{
    /// <summary>
    /// A button that is also clicked by a shortcut key (e.g. F3) pressed anywhere in its form.
    /// </summary>
    public class ShortcutSimpleButton : SimpleButton
    {
        private Form m_form;

        public ShortcutSimpleButton()
        {
        }

        public ShortcutSimpleButton(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>
        /// The key that clicks the button.
        /// </summary>
        public Keys Shortcut { get; set; }

        /// <summary>
        /// The bar manager of the form the button sits in.
        /// </summary>
        public BarManager Manager { get; set; }

        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            if (m_form != null)
            {
                m_form.KeyDown -= Form_KeyDown;
            }
            m_form = FindForm();
            if (m_form != null)
            {
                m_form.KeyPreview = true;
                m_form.KeyDown += Form_KeyDown;
            }
        }

        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            if (Shortcut != Keys.None && e.KeyData == Shortcut && Enabled && Visible)
            {
                e.Handled = true;
                PerformClick();
            }
        }
    }
}
