/*
 * A dialog that lists image capture device names from a caller-supplied dictionary and preselects
 * the first. A double-click behaves like OK. On OK, when "make default" is checked and the chosen
 * name is still in the dictionary, it records that device in NewDefaultDevice and stores its name
 * and technology type in config. The dialog is shown through IDeviceSelector.ShowDialog.
 */
using static ELBETO.AsureID.AppData.DA;
using ELBETO.ImageCapture;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.AsureID.DataEntry.Control
{
    public class ImageCaptureDeviceSelectForm : DevExpress.XtraEditors.XtraForm, IDeviceSelector
    {
        /// <summary>
        /// Must be set, by the constructor or DeviceList, before Load, which lists its keys in the
        /// dictionary's enumeration order.
        /// </summary>
        private IDictionary<string, ImageCaptureDevice> _deviceNameList = null;

        public ImageCaptureDeviceSelectForm()
        {
            InitializeComponent();
        }

        public ImageCaptureDeviceSelectForm(IDictionary<string, ImageCaptureDevice> deviceNameList)
            : this()
        {
            _deviceNameList = deviceNameList;
        }

        #region Properties

        /// <summary>
        /// These remain false and null unless OK is pressed with the default checkbox checked and a
        /// known device selected.
        /// </summary>
        public bool DefaultDeviceChanged { get; private set; }
        public ImageCaptureDevice NewDefaultDevice { get; private set; }

        public string SelectedDeviceName
        {
            get
            {
                // An empty string, not null, stands for no selection.
                if (deviceListBox.SelectedIndex < 0)
                    return string.Empty;

                return deviceListBox.SelectedItem as string;
            }
        }

        public IDictionary<string, ImageCaptureDevice> DeviceList
        {
            get { return _deviceNameList; }
            set { _deviceNameList = value; }
        }

        #endregion

        #region Event Handlers

        private void ImageCaptureCancelForm_Load(object sender, EventArgs e)
        {
            this.deviceListBox.Items.AddRange(new List<string>(_deviceNameList.Keys).ToArray());

            if (this.deviceListBox.Items.Count > 0)
                this.deviceListBox.SelectedIndex = 0;
        }

        private void deviceListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // PerformClick runs okButton_Click and closes the dialog through the button's OK
            // DialogResult. A double-click on empty list space does the same.
            this.okButton.PerformClick();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // When the checkbox is unchecked, OK only closes the dialog, and the caller reads
            // SelectedDeviceName.
            if (!this.makeDefaultDeviceCheckEdit.Checked)
                return;

            var currentDeviceName = this.SelectedDeviceName;
            if (string.IsNullOrEmpty(currentDeviceName) || !_deviceNameList.ContainsKey(currentDeviceName))
                return;

            this.NewDefaultDevice = _deviceNameList[currentDeviceName];
            this.DefaultDeviceChanged = true;

            var currentDefaultLib = Config.Get("PhotoLib");
            var newDefaultDevice = this.NewDefaultDevice.TechnologyType;
            // PhotoLib is rewritten only when an entry already exists and differs from the new
            // type's name. When Config.Get returns null no entry is created, although PhotoDevice
            // below is still updated.
            if (currentDefaultLib != null && newDefaultDevice.ToString() != currentDefaultLib.ConfigValue)
                Config.Update("PhotoLib", newDefaultDevice.ToString());

            Config.Update("PhotoDevice", currentDeviceName);
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageCaptureDeviceSelectForm));
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.deviceListBox = new System.Windows.Forms.ListBox();
            this.makeDefaultDeviceCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.makeDefaultDeviceCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // deviceListBox
            // 
            resources.ApplyResources(this.deviceListBox, "deviceListBox");
            this.deviceListBox.FormattingEnabled = true;
            this.deviceListBox.Name = "deviceListBox";
            this.deviceListBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.deviceListBox_MouseDoubleClick);
            // 
            // makeDefaultDeviceCheckEdit
            // 
            resources.ApplyResources(this.makeDefaultDeviceCheckEdit, "makeDefaultDeviceCheckEdit");
            this.makeDefaultDeviceCheckEdit.Name = "makeDefaultDeviceCheckEdit";
            this.makeDefaultDeviceCheckEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.makeDefaultDeviceCheckEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.makeDefaultDeviceCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("makeDefaultDeviceCheckEdit.Properties.AutoHeight")));
            this.makeDefaultDeviceCheckEdit.Properties.Caption = resources.GetString("makeDefaultDeviceCheckEdit.Properties.Caption");
            // 
            // ImageCaptureDeviceSelectForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ControlBox = false;
            this.Controls.Add(this.makeDefaultDeviceCheckEdit);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.deviceListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ImageCaptureDeviceSelectForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ImageCaptureCancelForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.makeDefaultDeviceCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Designer Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.ListBox deviceListBox;
        private DevExpress.XtraEditors.CheckEdit makeDefaultDeviceCheckEdit;
        #endregion

        /// <summary>
        /// The explicit interface member forwards to the form's own modal ShowDialog with the given
        /// owner.
        /// </summary>
        System.Windows.Forms.DialogResult IDeviceSelector.ShowDialog(IWin32Window owner)
        {
            return this.ShowDialog(owner);
        }
    }
}
