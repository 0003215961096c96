/*
 * Lets the user pick a reader and a port for a named device, then runs detection of either the
 * device configuration or one application's configuration when the form is closed with OK. The two
 * static helpers build the dialog, show it modally and copy out DetectedConfigType and
 * DetectedConfigParam, returning true only for an OK result. Choosing a reader refills the port
 * list. On closing, detection runs on a background thread while a modal progress form is shown,
 * and the thread marshals CloseProgressForm back through Invoke to end it. A detection failure
 * cancels the close so the user can try again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using ELBETO.AsureID.Template.Objects;
using ELBETO.iDirector;

namespace ELBETO.AsureID.Common.Controls.iDirector
{
    public partial class iDirectorAutoDetectDialog : XtraForm
    {
        /// <summary>
        /// Written only by the detection thread on success, so both stay null when detection failed
        /// or never ran.
        /// </summary>
        public string DetectedConfigType { get; private set; }
        public object DetectedConfigParam { get; private set; }

        private string _deviceName;
        /// <summary>
        /// Null in device mode; only its ID is read, and only in application mode.
        /// </summary>
        private DirApplicationObject _detectApp;

        /// <summary>
        /// Kept as a field so CloseProgressForm, invoked from the detection thread, can reach the
        /// progress form created in the closing handler.
        /// </summary>
        private ProgressBarForm _progressForm;

        [System.ComponentModel.DefaultValue(false)]
        public bool CardDetectError { get; private set; }

        /// <summary>
        /// Left at Device (0) when the parameterless constructor is used.
        /// </summary>
        private DetectType _detectType;

        //==============================================================================
        public iDirectorAutoDetectDialog()
        {
            InitializeComponent();
        }

        //==============================================================================
        public iDirectorAutoDetectDialog(string deviceName, DirApplicationObject detectApp, DetectType detectType,
                string defaultReader, string defaultPort)
            : this()
        {
            // These fields must be set before the reader combo is filled, because selecting a
            // reader runs the handler that reads _deviceName.
            _deviceName = deviceName;
            _detectApp = detectApp;
            _detectType = detectType;

            List<string> readers = TemplateIDirectorTechnology.AvailableReaders(_deviceName);
            foreach (string reader in readers)
                readerComboBox.Properties.Items.Add(reader);

            // Selecting a reader fires readerComboBox_SelectedIndexChanged, which fills the port
            // list, so the port default below can only match after this step. With readers
            // ["A","B"] and defaultReader "C", "A" is selected; with a null defaultReader nothing
            // is selected and the port list stays empty.
            if (readerComboBox.Properties.Items.Count > 0 && defaultReader != null)
                readerComboBox.SelectedItem = readerComboBox.Properties.Items.Contains(defaultReader) ? defaultReader : readers[0];

            if (defaultPort != null && portComboBox.Properties.Items.Contains(defaultPort))
                portComboBox.SelectedItem = defaultPort;
        }

        //==============================================================================
        public static bool AutoDetectDevice(string deviceName, IWin32Window parentWindow,
                string defaultReader, string defaultPort, out string detectedConfigType, out object detectedConfigParams)
        {
            // Device mode passes no application object; the dialog is disposed only after the out
            // values are copied.
            using (iDirectorAutoDetectDialog dialog = new iDirectorAutoDetectDialog(deviceName, null, DetectType.Device, defaultReader, defaultPort))
            {
                DialogResult result = dialog.ShowDialog(parentWindow);

                detectedConfigType = dialog.DetectedConfigType;
                detectedConfigParams = dialog.DetectedConfigParam;

                return result == DialogResult.OK;
            }
        }

        //==============================================================================
        public static bool AutoDetectApplication(string deviceName, DirApplicationObject detectApp, IWin32Window parentWindow,
                string defaultReader, string defaultPort, out string detectedConfigType, out object detectedConfigParams)
        {
            using (iDirectorAutoDetectDialog dialog = new iDirectorAutoDetectDialog(deviceName, detectApp, DetectType.Application, defaultReader, defaultPort))
            {
                DialogResult result = dialog.ShowDialog(parentWindow);

                detectedConfigType = dialog.DetectedConfigType;
                detectedConfigParams = dialog.DetectedConfigParam;

                return result == DialogResult.OK;
            }
        }

        //==============================================================================
        private void DetectThreadStart()
        {
            string configurationName = "";
            object CurrentConfigValue = null;
            // Cleared on each run so an earlier failure does not block a later success.
            CardDetectError = false;

            if (_detectType == DetectType.Device)
            {

                // Selected items that are not strings are passed as null.
                if (TemplateIDirectorTechnology.DetectDeviceConfigType(_deviceName, readerComboBox.SelectedItem as string,
                        portComboBox.SelectedItem as string, out configurationName, out CurrentConfigValue))
                {
                    DetectedConfigType = configurationName;
                    DetectedConfigParam = CurrentConfigValue;
                }
                else
                {
                    CardDetectError = true;
                }
            }
            else if (TemplateIDirectorTechnology.DetectApplicationConfigType(_deviceName, readerComboBox.SelectedItem as string,
                    portComboBox.SelectedItem as string, _detectApp.ID, out configurationName, out CurrentConfigValue))
            {
                DetectedConfigType = configurationName;
                DetectedConfigParam = CurrentConfigValue;
            }
            else
            {
                CardDetectError = true;
            }

            // Invoke runs the close on the UI thread, so the progress form's ShowDialog returns
            // OK.
            Invoke(new MethodInvoker(CloseProgressForm));
        }

        //==============================================================================
        private void CloseProgressForm()
        {
            // The progress form may already be disposed if its using block ended first.
            if (_progressForm != null && _progressForm.IsDisposed == false)
            {
                _progressForm.DialogResult = DialogResult.OK;
                _progressForm.Close();
            }
        }

        //==============================================================================
        private void iDirectorAutoDetectDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Detection runs only on an OK close with both a reader and a port selected; otherwise
            // the form closes with no detected values.
            if ((sender as Form).DialogResult == DialogResult.OK && readerComboBox.SelectedItem != null && portComboBox.SelectedItem != null)
            {
                System.Threading.Thread detectThread = new System.Threading.Thread(new System.Threading.ThreadStart(DetectThreadStart));

                using (_progressForm = new ProgressBarForm())
                {
                    _progressForm.Text = Properties.Resources.iDirectorDetecting;
                    _progressForm.ProgressBarPercent = 0;
                    _progressForm.StartProgressCycle();
                    detectThread.Start(); 

                    // When the user cancels the progress form while detection is still running,
                    // the thread is aborted and the dialog stays open.
                    if (_progressForm.ShowDialog(this) == DialogResult.Cancel)
                    {
                        if (detectThread.IsAlive)
                        {
                            detectThread.Abort();
                            e.Cancel = true;
                        }
                    }

                    // Reports the port and device and keeps the dialog open so another reader or
                    // port can be tried.
                    if (CardDetectError)
                    {
                        XtraMessageBox.Show(string.Format(Properties.Resources.iDirectorNoCardOnReaderMessage,
                            SelectedPort, _deviceName), Properties.Resources.iDirectorNoCardDetected);
                        e.Cancel = true;
                    }
                }
            }
        }

        //==============================================================================
        public string SelectedReader
        {
            get
            {
                // Returns an empty string rather than null when nothing is selected.
                return (readerComboBox.SelectedItem == null) ? string.Empty : readerComboBox.SelectedItem.ToString();
            }
        }

        //==============================================================================
        public string SelectedPort
        {
            get
            {
                return (portComboBox.SelectedItem == null) ? string.Empty : portComboBox.SelectedItem.ToString();
            }
        }
        
        //==============================================================================
        private void readerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (readerComboBox.SelectedItem != null)
            {
                // The previous reader's ports are cleared first. The first port is preselected; an
                // empty list leaves no port, so OK then skips detection.
                List<string> retList = TemplateIDirectorTechnology.AvailablePorts(_deviceName, readerComboBox.SelectedItem as string);

                portComboBox.Properties.Items.Clear();
                foreach (string item in retList)
                    portComboBox.Properties.Items.Add(item);

                if (retList.Count > 0)
                    portComboBox.SelectedItem = retList[0];
            }
        }

        //==============================================================================
        public enum DetectType
        {
            Device = 0,
            Application
        }
    }
}
