// Stand-in for a reader configuration plug-in (a separate product that drives a reader): its
// configuration is the text in its control, and the config card goes to the encoder through the
// encoder SDK stand-in, which reports that no encoder is attached.
using System.Windows.Forms;
using ELBETO.UniversalProgrammer.Base;
using QuaroFen.Smartcard.PCSC;
using ProtocolType = QuaroFen.Smartcard.PCSC.ProtocolType;
using ShareMode = QuaroFen.Smartcard.PCSC.ShareMode;

namespace ReaderConfigPlugins
{
    /// <summary>
    /// A reader configuration plug-in whose configuration is the text of its text box.
    /// </summary>
    public class TextReaderConfigPlugin : IReaderConfigPlugin
    {
        private readonly Panel _panel = new Panel();
        private readonly TextBox _text = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private readonly Label _status = new Label { Dock = DockStyle.Bottom, Height = 24 };

        public TextReaderConfigPlugin()
        {
            _panel.Controls.Add(_text);
            _panel.Controls.Add(_status);
        }

        public string Name
        {
            get { return "Text reader configuration"; }
        }

        public Control Control
        {
            get { return _panel; }
        }

        public void InitializePlugin()
        {
        }

        public void SetCurrentReader(string Readername)
        {
            _status.Text = "Reader: " + Readername;
        }

        /// <summary>
        /// Sends the configuration to the card on the named reader's encoder; false, with the
        /// reason shown under the text, when the encoder does not answer.
        /// </summary>
        public bool ProgramConfigCard(string ReaderName, int NumberOfCredits)
        {
            try
            {
                using (PCSC reader = new PCSC(ReaderName, ShareMode.Shared, ProtocolType.T1))
                {
                    reader.Transmit(string.Format("CONFIG {0} {1}", NumberOfCredits, _text.Text));
                }
                _status.Text = "Config card written on " + ReaderName;
                return true;
            }
            catch (PCSCException ex)
            {
                _status.Text = ex.Message;
                return false;
            }
        }

        public bool LoadConfiguration(string Configuration)
        {
            _text.Text = Configuration;
            return true;
        }

        public string SaveConfiguration()
        {
            return _text.Text;
        }
    }
}
