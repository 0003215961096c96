/*
 * Text dialog shared by the ASCII and Unicode plugins, whose OutputMode picks ASCII or UTF-16 for
 * converting between the memo text and bytes. The mode therefore has to be set before CustomValue
 * is read or written.
 */
using System.Text;
using System.Windows.Forms;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DefaultCustomDataPlugins
{
    public enum TextOutputMode { ASCII, Unicode }

    public partial class TextCustomDataEntryForm : DevExpress.XtraEditors.XtraForm
    {
        public TextOutputMode OutputMode { get; set; }
        public TextCustomDataEntryForm()
        {
            InitializeComponent();
        }

        public TextCustomDataEntryForm(TextOutputMode outputMode)
            : this()
        {
            this.OutputMode = outputMode;
        }

        public byte[] CustomValue
        {
            get
            {
                // Encoding.ASCII turns each non-ASCII char into '?'.
                return this.OutputMode == TextOutputMode.ASCII ? Encoding.ASCII.GetBytes(this.memoEdit1.Text) : Encoding.Unicode.GetBytes(this.memoEdit1.Text);
            }

            set
            {
                // A null value leaves the current text unchanged.
                if (value != null)
                {
                    this.memoEdit1.Text = this.OutputMode == TextOutputMode.ASCII ? Encoding.ASCII.GetString(value) : Encoding.Unicode.GetString(value);
                }
            }
        }
    }
}
