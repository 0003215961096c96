using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace ELBETO.AsureID.Common.Controls
{
  /// <summary>
  /// Controls Use: This control will present a single line text editor control with a
  /// Cancel and OK button. The control will set the TextEntry string to what the user entered.
  /// The control defaults TextEntry to the empty string.
  /// </summary>

	public partial class TextEntryDialog : DevExpress.XtraEditors.XtraForm
	{

    public TextEntryDialog()
		{
      InitializeComponent();           
		}

    /// <summary>
    /// Reads the editor directly, so after Cancel this still holds whatever was typed; check the
    /// dialog result first.
    /// </summary>
    public string TextEntry
    {
      set
      {
        textEdit1.Text = value;
      } 
      get
      {
        return textEdit1.Text;
      }
    }

    /// <summary>
    /// Passes through to the editor's MaxLength.
    /// </summary>
    public int MaxTextEntryLength
    {
      set { this.textEdit1.Properties.MaxLength = value; }
      get { return this.textEdit1.Properties.MaxLength; }
    }
	}
}
