/*
 * Dialog that captures a fingerprint template from a sensor listed by LumidigmLib, either once or
 * as best of three. Loading the form or clicking the refresh link fills the sensor list. The
 * capture button copies the selected sensor and template format into the library, then calls
 * CaptureTemplate one or three times. After a successful run, FingerprintTemplateBytes holds the
 * chosen template and OK is enabled for the caller to accept. The template format and capture mode
 * are exposed as properties that map onto combo box and radio group indexes.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ELBETO.ImageCapture.Properties;

namespace ELBETO.ImageCapture
{
    public partial class FingerprintCaptureForm : XtraForm
    {
        /// <summary>
        /// Created lazily by LoadSensors and reused afterwards; the capture handler depends on
        /// LoadSensors having run before the first click.
        /// </summary>
        private LumidigmLib _lumidigmLib;
        /// <summary>
        /// The three captures of a best-of-three run; they are cleared each time the form loads.
        /// </summary>
        private byte[] _template1, _template2, _template3;
        public FingerprintCaptureForm()
        {
            InitializeComponent();
            statusLabel.Text = string.Empty;
        }

        public  string SelectedDeviceName
        {
            get
            {
                if (captureDeviceComboBox.SelectedItem == null)
                {
                    return string.Empty;
                }
                return captureDeviceComboBox.SelectedItem as string;
            }
            set
            {
                // The setter reloads the sensor list first, which selects the first sensor. A name
                // that is not in the list therefore leaves that first sensor selected.
                LoadSensors();
                if (captureDeviceComboBox.Properties.Items.Contains(value))
                {
                    captureDeviceComboBox.SelectedItem = value;   
                }
            }
        }

        public byte[] FingerprintTemplateBytes { get; set; }

        public TemplateType TemplateStyle
        {
            get
            {
                // Index 0 means ANSI378; any other index, including -1 when nothing is selected,
                // gives ISO/IEC 19794-2.
                if (templateTypeComboBox.SelectedIndex == 0)
                    return TemplateType.ANSI378;
                else
                    return TemplateType.ISO_IEC_19794_2;
            }
            set
            {
                templateTypeComboBox.SelectedIndex = (value == TemplateType.ANSI378) ? 0 : 1;
            }
        }

        public bool UseBestOfThree
        {
            get
            {
                // Index 1 is best of three; index 0 or no selection means a single capture.
                return captureOptionsRadioGroup.SelectedIndex == 1;
            }
            set
            {
                captureOptionsRadioGroup.SelectedIndex = (value)?1:0;
            }
        }

        private void LoadSensors()
        {
            if (_lumidigmLib == null)
            {
                _lumidigmLib = new LumidigmLib();
            }
            // With no sensors found, the list stays empty and the capture button keeps whatever
            // enabled state it had.
            captureDeviceComboBox.Properties.Items.Clear();
            foreach (string s in _lumidigmLib.DeviceList)
            {
                captureDeviceComboBox.Properties.Items.Add(s);
            }

            if (captureDeviceComboBox.Properties.Items.Count > 0)
            {
                captureDeviceComboBox.SelectedIndex = 0;
                captureButton.Enabled = true;
            }
        }

        private void captureButton_Click(object sender, EventArgs e)
        {
            // The sensor and format are pushed into the library before every capture, so changes
            // made between clicks take effect.
            _lumidigmLib.DefaultDevice = captureDeviceComboBox.SelectedItem as string;
            _lumidigmLib.TemplateMode = TemplateStyle;




            statusLabel.Text = Resources.CapturingBiometricData;
            statusLabel.ForeColor = System.Drawing.Color.Blue;
            // Repaints the label at once, because the capture below blocks the UI thread before
            // the message loop could paint it.
            statusLabel.Refresh();
            try
            {
                // Disabled while capturing; every path that does not end in success turns it back
                // on.
                captureButton.Enabled = false;
                if (_lumidigmLib.CaptureTemplate())
                {
                    // The first template becomes the result immediately, so a single capture needs
                    // no further step.
                    this.FingerprintTemplateBytes = _template1 = _lumidigmLib.FingerprintTemplate;
                    if (captureOptionsRadioGroup.SelectedIndex == 1)
                    {
                        statusLabel.Text = Resources.CapturingBiometricData;
                        statusLabel.ForeColor = System.Drawing.Color.Blue;

                        // Cancelling this prompt discards the first capture and clears the result.
                        if (DevExpress.XtraEditors.XtraMessageBox.Show(Resources.SecondFingerprintCapture, Resources.CaptureBiometricData, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                        {
                            this._template1 = null;
                            this.FingerprintTemplateBytes = null;
                            captureButton.Enabled = true;
                            return;
                        }

                        if (_lumidigmLib.CaptureTemplate())
                        {
                            this.FingerprintTemplateBytes = _template2 =  _lumidigmLib.FingerprintTemplate;

                            statusLabel.Text = Resources.CapturingBiometricData;
                            statusLabel.ForeColor = System.Drawing.Color.Blue;
                            
                            if (DevExpress.XtraEditors.XtraMessageBox.Show(Resources.ThirdFingerprintCapture, Resources.CaptureBiometricData, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                            {
                                this._template2 = null;
                                // Cancelling at the third prompt drops both earlier templates and
                                // clears the result.
                                this.FingerprintTemplateBytes = this._template1 = null;
                                captureButton.Enabled = true;
                                return;
                            }
                            if (_lumidigmLib.CaptureTemplate())
                            {
                                this.FingerprintTemplateBytes = _template3 =  _lumidigmLib.FingerprintTemplate;

                                statusLabel.Text = Resources.SuccessfullyCapturedFingerprintTemplate;
                                statusLabel.ForeColor = System.Drawing.Color.Blue;
                                statusLabel.Refresh();

                                // Each template is scored against the other two, and the template
                                // with the highest sum wins. For example, pair scores 1–2=50,
                                // 1–3=40 and 2–3=70 give totals of 90, 120 and 110, so template 2
                                // is chosen. Because the comparisons are strict, a tie such as 90,
                                // 90, 80 falls through to template 3.
                                uint score1 = _lumidigmLib.MatchTemplates(_template1, _template2);
                                uint score2 = _lumidigmLib.MatchTemplates(_template1, _template3);
                                uint score3 = _lumidigmLib.MatchTemplates(_template2, _template3);
                                uint t1total = score1 + score2;
                                uint t2total = score1 + score3;
                                uint t3total = score2 + score3;
                                Console.WriteLine("Fingerprint match Score 1: {0}, Score 2: {1}, Score 3: {2}.", t1total, t2total, t3total);
                                if ((t1total > t2total) && (t1total > t3total))
                                    FingerprintTemplateBytes = _template1;
                                else if ((t2total > t1total) && (t2total > t3total))
                                    FingerprintTemplateBytes = _template2;
                                else
                                    FingerprintTemplateBytes = _template3;

                                btnOk.Enabled = true;
                                btnOk.Focus();
                                return;
                            }
                        }
                        // Reached when the second or third capture returns false; the button is
                        // re-enabled so the user can try again.
                        captureButton.Enabled = true;

                    }
                    else
                    {
                        btnOk.Enabled = true;
                        btnOk.Focus();
                        statusLabel.Text = Resources.SuccessfullyCapturedFingerprintTemplate;
                        statusLabel.ForeColor = System.Drawing.Color.Blue;
                        return;
                    }
                }
                else
                {
                    // On failure the library's last error message is shown in red.
                    statusLabel.Text = _lumidigmLib.LastErrorMessage;
                    statusLabel.ForeColor = System.Drawing.Color.Red;
                    captureButton.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the library or the prompts is shown in red with its message
                // appended.
                statusLabel.Text = Resources.UnknownFingerprintCaptureError + Environment.NewLine + ex.Message;
                statusLabel.ForeColor = System.Drawing.Color.Red;
                captureButton.Enabled = true;
            }
        }

        private void FingerprintCaptureForm_Load(object sender, EventArgs e)
        {
            // Templates are reset on every load, while the sensor list is loaded only if it is
            // still empty. This keeps a selection made earlier through SelectedDeviceName.
            this._template1 = _template2 = this._template3 = null; 
            
            if(captureDeviceComboBox.Properties.Items.Count == 0)
            {
                LoadSensors();
            }
        }

        private void refreshSensorsHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            LoadSensors();
        }
    }
}
