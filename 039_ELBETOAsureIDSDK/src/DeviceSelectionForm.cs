using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ELBETO.ImageCapture;

namespace ELBETO.AsureID.SDK
{
    public partial class DeviceSelectionForm : Form, IDeviceSelector
    {
        //This form was added to be shown by capture devices as a way to select a specific device to use.
        // The photo capture process for devices was modified to optionally accept an IDeviceSelector, so the 
        // capture device doesn't need to be known ahead of time.

        #region ------------- Fields -----------
        IDictionary<string, ELBETO.ImageCapture.ImageCaptureDevice> _deviceNameList;
        #endregion

        #region ------------- Members -----------
        /// <summary>
        /// Returns an empty string, never null, when no row is selected.
        /// </summary>
        public string SelectedDeviceName
        {
            get
            {
                if (deviceListBox.SelectedIndex < 0)
                    return string.Empty;

                return deviceListBox.SelectedItem as string;
            }
        }

        #endregion
        #region ------------- Constructor ------------
        public DeviceSelectionForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Gives the form the devices to list. With the parameterless constructor, DeviceList must
        /// be set before the form loads.
        /// </summary>
        public DeviceSelectionForm(IDictionary<string, ELBETO.ImageCapture.ImageCaptureDevice> deviceNameList)
            : this()
        {
            this._deviceNameList = deviceNameList;
        }
        #endregion

        #region ------------- Event Handler ------------
        private void DeviceSelectionForm_Load(object sender, EventArgs e)
        {
            // Only the keys are listed. The caller looks up the chosen device in its own
            // dictionary using SelectedDeviceName.
            deviceListBox.Items.AddRange(new List<string>(_deviceNameList.Keys).ToArray());
            // Preselecting the first row means pressing Enter right away confirms a device instead
            // of returning an empty name.
            if (deviceListBox.Items.Count > 0)
                deviceListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// okButton carries DialogResult.OK, so a double-click closes the dialog as if OK had been
        /// pressed.
        /// </summary>
        private void deviceListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            okButton.PerformClick();
        }
        #endregion

        #region ------------- IDeviceSelector Implementation ------------
        public IDictionary<string, ELBETO.ImageCapture.ImageCaptureDevice> DeviceList
        {
            get
            {
                return this._deviceNameList;
            }
            set
            {
                this._deviceNameList = value;
            }
        }

        DialogResult IDeviceSelector.ShowDialog(IWin32Window owner)
        {
            return this.ShowDialog(owner);
        }
        #endregion

    }


}
