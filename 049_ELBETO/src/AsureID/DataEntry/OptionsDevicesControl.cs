/*
 * Presents the photo, signature and fingerprint capture libraries as an options page and writes
 * the user's choices back to configuration when the dialog closes with OK. The owner fills the
 * three lists exposed by the getters before the Load event, because OptionsDevicesControl_Load
 * reads them once to populate the combo boxes and preselect the stored values. Choosing a photo
 * library repopulates the device list, and each device selection records a library/device pair in
 * m_selectedDevice. On close, only settings that differ from the stored value are updated (the
 * photo device is always written), each is mirrored to the parent form, and one DeviceInfoUpdated
 * event is raised if anything reached the parent form.
 */
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.DataEntry.Properties;
using ELBETO.ImageCapture;
using ELBETO.RibbonApp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace ELBETO.AsureID.DataEntry
{
    /// <summary>
    /// Main option UI for editing available photo, signature, and fingerprint devices
    /// </summary>
    public class OptionsDevicesControl : DevExpress.XtraEditors.XtraUserControl ,  IOptionsDialogControl
    {
        #region Public Properties

        /// <summary>
        /// Photo ImageCapture device libraries
        /// </summary>
 
        public List<IMultiDeviceImageCaptureLib> PhotoLibs
        {
            get
            {
                // Returns the live list itself, so a caller fills it by adding to this property;
                // entries added after Load do not appear in the combo box.
                return m_photoLibs;
            }
        }

        /// <summary>
        /// Signature ImageCapture device libraries
        /// </summary>
        public List<ImageCaptureTechnologyType> SignatureLibs
        {
            get
            {
                // Order matters: LoadSignatureLibaryInfo adds combo items in this order, and
                // OnOptionsDialogClosing maps the combo's selected index straight back into this
                // list.
                return m_signatureLibs;
            }
        }

        /// <summary>
        /// Fingerprint ImageCapture device libraries
        /// </summary>
        public List<IFingerprintCaptureLib> FingerprintLibs
        {
            get
            {
                // Entries are added to the combo box as objects, so the selected item is one of
                // these library instances.
                return m_fingerprintLibs;
            }
        }


        #endregion

        #region Public Events

        /// <summary>
        /// Device information was updated
        /// </summary>
        public event EventHandler<EventArgs> DeviceInfoUpdated;


        #endregion

        #region IOptionsDialogControl Members


        /// <summary>
        /// Name of the options page
        /// </summary>
        public string OptionName
        {
            get { return Resources.OptionsNameDevices; }
        }

        /// <summary>
        /// Control to display
        /// </summary>
        public System.Windows.Forms.Control OptionControl
        {
            get { return this; }
        }


        /// <summary>
        /// The option control was selected
        /// </summary>
        /// <param name="selected">Control is selected.</param>
        public void OnOptionControlSelected(bool selected)
        {
            
        }

        /// <summary>
        /// The options dialog is closing.  Save any changes needed.
        /// </summary>
        /// <param name="dialogResult">The dialog result if "OK" then save any changes.
        /// Any other value just dispose of the control.</param>
        public void OnOptionsDialogClosing(DialogResult dialogResult)
        {
            // Set only when a value is also pushed to the parent form, so with no parent form the
            // event below never fires even though Config is updated.
            bool bDeviceInfoUpdated = false;
            // Save global objects.
            if (dialogResult == DialogResult.OK)
            {
                // Update photo library
                AppData.Config PhotoLibConfig = Config.Get("PhotoLib");

                // The PhotoLib row is rewritten only when it exists and the enum name differs from
                // what is stored.
                if ((PhotoLibConfig != null) && (m_selectedDevice.TechnologyType.ToString() != PhotoLibConfig.ConfigValue))
                {
                    Config.Update("PhotoLib", m_selectedDevice.TechnologyType.ToString());
                    
                    if (m_parentForm != null)
                    {
                        m_parentForm.SetGlobalString("PhotoLib", m_selectedDevice.TechnologyType.ToString());
                        bDeviceInfoUpdated = true;
                    }
                }

                // The "no photo device" placeholder is stored as an empty string; unlike the other
                // settings this one is written on every OK, changed or not.
                string photoDeviceConfigValue = m_selectedDevice.DeviceName == Resources.strNoPhotoDevice ? "" : m_selectedDevice.DeviceName;
                Config.Update("PhotoDevice", photoDeviceConfigValue);
                if (m_parentForm != null)
                {
                    m_parentForm.SetGlobalString("PhotoDevice", photoDeviceConfigValue);
                    bDeviceInfoUpdated = true;
                }

                // Update signature device
                AppData.Config SignatureDeviceConfig = Config.Get("SignatureDevice");

                if (SignatureDeviceConfig != null)
                {
                    // Get selected index.
                    int iSigDevIndex = this.signatureLibComboBox.SelectedIndex;

                    // -1 means nothing is selected; the upper bound keeps the combo index inside
                    // SignatureLibs, whose order matches the combo items.
                    if ((iSigDevIndex != -1 ) && (iSigDevIndex < this.SignatureLibs.Count))
                    {
                        System.Diagnostics.Debug.Assert(iSigDevIndex < this.SignatureLibs.Count);
                        // Determine the device
                        ImageCaptureTechnologyType eCaptureTechType = this.SignatureLibs[iSigDevIndex];

                        // The stored value is the enum name, not the localized text shown in the
                        // combo, so the comparison uses ToString of the enum.
                        if (eCaptureTechType.ToString() != SignatureDeviceConfig.ConfigValue)
                        {
                            Config.Update("SignatureDevice", eCaptureTechType.ToString());

                            if (m_parentForm != null)
                            {
                                m_parentForm.SetGlobalString("SignatureDevice", eCaptureTechType.ToString());
                                bDeviceInfoUpdated = true;
                            }
                        }
                    }
                }
                
                // Update fingerprint capture lib
                AppData.Config oFingerprintLibConfig = Config.Get("FingerprintLib");
                // The `as` cast yields null for anything that is not a library object, which skips
                // the fingerprint update below.
                IFingerprintCaptureLib oSelectedFingerprintLib = (fingerprintLibComboBox.SelectedItem != null) ? fingerprintLibComboBox.SelectedItem as IFingerprintCaptureLib : null;

                if ((oFingerprintLibConfig != null) && (oSelectedFingerprintLib != null))
                {
                    // Fallback id kept when the stored value is empty or fails to parse; a parse
                    // failure is logged and the fallback stays. Example: stored "3" and selected
                    // LibID 3 writes nothing; selected LibID 5 writes "5".
                    int iLibId = 9;
                    if (!string.IsNullOrEmpty(oFingerprintLibConfig.ConfigValue))
                    {
                        try
                        {
                            iLibId = Int32.Parse(oFingerprintLibConfig.ConfigValue);
                        }
                        catch (Exception oEx)
                        {
                            Logging.Instance.LogException(this, TraceEventType.Error, oEx);
                        }
                    }

                    if (oSelectedFingerprintLib.LibID !=iLibId)
                    {
                        Config.Update("FingerprintLib", oSelectedFingerprintLib.LibID.ToString());

                        if (m_parentForm != null)
                        {
                            // The parent form receives the value under the key
                            // "FingerprintDevice", while the config row is "FingerprintLib".
                            m_parentForm.SetGlobalString("FingerprintDevice", oSelectedFingerprintLib.LibID.ToString());
                            bDeviceInfoUpdated = true;
                        }
                    }
                }

            }

            // Raised at most once, after all three device kinds are processed.
            if (bDeviceInfoUpdated && DeviceInfoUpdated != null)
            {
                DeviceInfoUpdated(this, new EventArgs());
            }

        }

        #endregion

        #region Private/Protected Methods

        private void findDevicesButton_Click(object sender, System.EventArgs e)
        {
        }

        private void technologyComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Find image capture lib for the technology type.
            foreach (IMultiDeviceImageCaptureLib oImageCaptureLib in PhotoLibs)
            {
                string sCaptureDevice = Config.GetStringValue("PhotoDevice");
                // Combo items are the libraries' TechnologyType names added in
                // LoadPhotoLibraryInfo, so matching by string finds the library behind the
                // selection.
                if (photoLibComboBox.EditValue.ToString() == oImageCaptureLib.TechnologyType.ToString())
                {
                    // Assigned before the list is cleared and reselected, because those steps
                    // raise devicesListBox_SelectedIndexChanged, which reads this field.
                    m_imageCaptureLib = oImageCaptureLib;
                   
                    this.devicesListBox.Items.Clear();
                    this.devicesListBox.Items.Add(Resources.strNoPhotoDevice);
                    // Preselects the placeholder so a stored device that is no longer present
                    // falls back to "no photo device".
                    this.devicesListBox.SelectedIndex = 0;

                    oImageCaptureLib.UpdateDeviceList();

                    // Example: stored "Cam A" and DeviceList ["Cam B", "Cam A"] give items 0
                    // placeholder, 1 "Cam B", 2 "Cam A", and index 2 ends up selected.
                    if (oImageCaptureLib.DeviceList.Count > 0)
                    {
                        foreach (string deviceName in oImageCaptureLib.DeviceList)
                        {
                            int iControlIndex = this.devicesListBox.Items.Add(deviceName);

                            if (deviceName == sCaptureDevice)
                            {
                                this.devicesListBox.SelectedIndex = iControlIndex;
                            }
                        }
                    }
                }
            }
        }

        private void devicesListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Ignores selection changes that happen before any photo library has been chosen.
            if (m_imageCaptureLib == null)
            {
                return;
            }

            if (this.devicesListBox.SelectedIndex >= 0)
            {
                // Update selected device.  This is used when dialog is closed to update the config values
                m_selectedDevice = new ImageCaptureDeviceInfo();
                // The technology type is copied from the current library so the saved device and
                // library always form a pair.
                m_selectedDevice.DeviceName = this.devicesListBox.SelectedItem.ToString();
                m_selectedDevice.TechnologyType = m_imageCaptureLib.TechnologyType;
            }
        }

        private void OptionsDevicesControl_Load(object sender, System.EventArgs e)
        {
            // The control is disabled for this license level, but the lists below still load so
            // the current settings remain visible.
            if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.ePROFESSIONAL_FIX)
            {
                this.Enabled = false;
            }

            // Photo loading comes first; selecting a library inside it raises
            // technologyComboBox_SelectedIndexChanged, which fills the device list.
            LoadPhotoLibraryInfo();
            LoadSignatureLibaryInfo();
            LoadFingerprintLibaryInfo();
        }

        /// <summary>
        /// Load the photo library configuration
        /// </summary>
        private void LoadPhotoLibraryInfo()
        {
            string configPhotoLib = Config.GetStringValue("PhotoLib");

            // Default to the WIA device
            if (string.IsNullOrEmpty(configPhotoLib))
            {
                // The default is compared with enum names ignoring case, so it selects a library
                // only if the resource text equals a TechnologyType name.
                configPhotoLib = Resources.Options_Devices_DeviceType_WIA;
            }

            // Check if the config value matches the library tech type and update selection in combo box
            this.photoLibComboBox.Properties.Items.Clear();

            // The Clear above removes the items the designer placed in the combo, leaving exactly
            // one item per library in m_photoLibs order.
            foreach (IMultiDeviceImageCaptureLib photoLib in m_photoLibs)
            {
                int itemIndex = this.photoLibComboBox.Properties.Items.Add(photoLib.TechnologyType.ToString());
                if (configPhotoLib.ToUpper() == photoLib.TechnologyType.ToString().ToUpper())
                {
                    // Setting the index raises SelectedIndexChanged, which loads the devices for
                    // this library.
                    this.photoLibComboBox.SelectedIndex = itemIndex;
                }
            }
        }

        /// <summary>
        /// Load the signature lib configuration
        /// </summary>
        private void LoadSignatureLibaryInfo()
        {
            string configSigLib = Config.GetStringValue("SignatureDevice");

            // Default to the Topaz device
            if (string.IsNullOrEmpty(configSigLib))
            {
                configSigLib = Resources.Options_Devices_DeviceType_Topaz;
            }

            // Configure the tech type stings
            foreach (ImageCaptureTechnologyType eCaptureTechType in m_signatureLibs)
            {
                // The display text comes from GetTechnologyTypeString, while matching below uses
                // the enum name; the item index equals the position in m_signatureLibs.
                int iItemIndex = this.signatureLibComboBox.Properties.Items.Add(GetTechnologyTypeString(eCaptureTechType));

                // Find and set index of the selected type
                if (eCaptureTechType.ToString().ToUpper() == configSigLib.ToUpper())
                {
                    this.signatureLibComboBox.SelectedIndex = iItemIndex;
                }
            }
        }

        private void LoadFingerprintLibaryInfo()
        {
            string sFingerprintDevice = Config.GetStringValue("FingerprintLib");

            foreach (IFingerprintCaptureLib oFingerprintLib in m_fingerprintLibs)
            {
                this.fingerprintLibComboBox.Properties.Items.Add(oFingerprintLib);
                try
                {
                    // The stored value is parsed again for each library; a null or non-numeric
                    // value throws on every pass and is swallowed, leaving nothing selected.
                    int iId = Int32.Parse(sFingerprintDevice);

                    if (oFingerprintLib.LibID == iId)
                    {
                        fingerprintLibComboBox.SelectedItem = oFingerprintLib;
                    }
                }
                catch
                {
                }
            }

            // Falls back to the first library when no stored id matched; with no libraries the
            // combo stays empty.
            if ((this.fingerprintLibComboBox.SelectedItem == null) && (this.fingerprintLibComboBox.Properties.Items.Count > 0))
            {
                this.fingerprintLibComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Maps a technology to its localized display text; any value not listed gives an empty
        /// string.
        /// </summary>
        private string GetTechnologyTypeString(ImageCaptureTechnologyType techType)
        {
            switch (techType)
            {
                case ImageCaptureTechnologyType.InkPad: return Resources.Options_Devices_DeviceType_Ink;
                case ImageCaptureTechnologyType.TopazPad: return Resources.Options_Devices_DeviceType_Topaz;
                case ImageCaptureTechnologyType.TWAIN: return Resources.Options_Devices_DeviceType_Twain;
                case ImageCaptureTechnologyType.WIA: return Resources.Options_Devices_DeviceType_WIA;
                case ImageCaptureTechnologyType.GenericSignature: return Resources.Options_Devices_DeviceType_Generic;
                case ImageCaptureTechnologyType.WacomSignature: return Resources.Options_Devices_DeviceType_Wacom;
            }
            return string.Empty;
        }

        #endregion

        #region Private Members

        private List<IMultiDeviceImageCaptureLib> m_photoLibs = new List<IMultiDeviceImageCaptureLib>();
        private List<ImageCaptureTechnologyType> m_signatureLibs = new List<ImageCaptureTechnologyType>();
        private List<IFingerprintCaptureLib> m_fingerprintLibs = new List<IFingerprintCaptureLib>();

        /// <summary>
        /// Library currently chosen in the photo combo; null until the first selection.
        /// </summary>
        private IMultiDeviceImageCaptureLib m_imageCaptureLib;
        /// <summary>
        /// Rebuilt on each device-list selection and read by OnOptionsDialogClosing when saving.
        /// </summary>
        private ImageCaptureDeviceInfo m_selectedDevice;

        /// <summary>
        /// May be null; every SetGlobalString call checks it first.
        /// </summary>
        private SuiteRibbonForm m_parentForm;

        #endregion


        // Public Methods

        public OptionsDevicesControl(SuiteRibbonForm mainForm)
        {
            InitializeComponent();
            m_parentForm = mainForm;
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton findDevicesButton;
        private DevExpress.XtraEditors.GroupControl photoGroupControl;
        private DevExpress.XtraEditors.ComboBoxEdit photoLibComboBox;
        private DevExpress.XtraEditors.ListBoxControl devicesListBox;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.GroupControl signatureGroupControl;
        private DevExpress.XtraEditors.LabelControl lblDeviceType;
        private DevExpress.XtraEditors.ComboBoxEdit signatureLibComboBox;
        private DevExpress.XtraEditors.ComboBoxEdit fingerprintLibComboBox;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases designer-created components only on an explicit dispose, then lets the base
            // class clean up the control itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the fingerprint combo sits in signatureGroupControl and the signature
        /// combo in groupControl1. Only the photo combo and device list have selection handlers;
        /// the other two combos are read only at close.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsDevicesControl));
            this.findDevicesButton = new DevExpress.XtraEditors.SimpleButton();
            this.photoGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.devicesListBox = new DevExpress.XtraEditors.ListBoxControl();
            this.photoLibComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.signatureGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.lblDeviceType = new DevExpress.XtraEditors.LabelControl();
            this.fingerprintLibComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.signatureLibComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.photoGroupControl)).BeginInit();
            this.photoGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.devicesListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.photoLibComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.signatureGroupControl)).BeginInit();
            this.signatureGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fingerprintLibComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.signatureLibComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // findDevicesButton
            // 
            resources.ApplyResources(this.findDevicesButton, "findDevicesButton");
            this.findDevicesButton.Name = "findDevicesButton";
            this.findDevicesButton.Click += new System.EventHandler(this.findDevicesButton_Click);
            // 
            // photoGroupControl
            // 
            this.photoGroupControl.Controls.Add(this.labelControl1);
            this.photoGroupControl.Controls.Add(this.devicesListBox);
            this.photoGroupControl.Controls.Add(this.photoLibComboBox);
            this.photoGroupControl.Controls.Add(this.findDevicesButton);
            resources.ApplyResources(this.photoGroupControl, "photoGroupControl");
            this.photoGroupControl.Name = "photoGroupControl";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // devicesListBox
            // 
            resources.ApplyResources(this.devicesListBox, "devicesListBox");
            this.devicesListBox.Name = "devicesListBox";
            this.devicesListBox.SelectedIndexChanged += new System.EventHandler(this.devicesListBox_SelectedIndexChanged);
            // 
            // photoLibComboBox
            // 
            resources.ApplyResources(this.photoLibComboBox, "photoLibComboBox");
            this.photoLibComboBox.Name = "photoLibComboBox";
            this.photoLibComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("photoLibComboBox.Properties.Buttons"))))});
            this.photoLibComboBox.Properties.Items.AddRange(new object[] {
            resources.GetString("photoLibComboBox.Properties.Items"),
            resources.GetString("photoLibComboBox.Properties.Items1")});
            this.photoLibComboBox.Properties.NullValuePrompt = resources.GetString("photoLibComboBox.Properties.NullValuePrompt");
            this.photoLibComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.photoLibComboBox.SelectedIndexChanged += new System.EventHandler(this.technologyComboBox_SelectedIndexChanged);
            // 
            // signatureGroupControl
            // 
            this.signatureGroupControl.Controls.Add(this.lblDeviceType);
            this.signatureGroupControl.Controls.Add(this.fingerprintLibComboBox);
            resources.ApplyResources(this.signatureGroupControl, "signatureGroupControl");
            this.signatureGroupControl.Name = "signatureGroupControl";
            // 
            // lblDeviceType
            // 
            resources.ApplyResources(this.lblDeviceType, "lblDeviceType");
            this.lblDeviceType.Name = "lblDeviceType";
            // 
            // fingerprintLibComboBox
            // 
            resources.ApplyResources(this.fingerprintLibComboBox, "fingerprintLibComboBox");
            this.fingerprintLibComboBox.Name = "fingerprintLibComboBox";
            this.fingerprintLibComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("fingerprintLibComboBox.Properties.Buttons"))))});
            this.fingerprintLibComboBox.Properties.NullValuePrompt = resources.GetString("fingerprintLibComboBox.Properties.NullValuePrompt");
            this.fingerprintLibComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // signatureLibComboBox
            // 
            resources.ApplyResources(this.signatureLibComboBox, "signatureLibComboBox");
            this.signatureLibComboBox.Name = "signatureLibComboBox";
            this.signatureLibComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("signatureLibComboBox.Properties.Buttons"))))});
            this.signatureLibComboBox.Properties.NullValuePrompt = resources.GetString("signatureLibComboBox.Properties.NullValuePrompt");
            this.signatureLibComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.signatureLibComboBox);
            this.groupControl1.Controls.Add(this.labelControl2);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // OptionsDevicesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.signatureGroupControl);
            this.Controls.Add(this.photoGroupControl);
            this.Name = "OptionsDevicesControl";
            this.Load += new System.EventHandler(this.OptionsDevicesControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.photoGroupControl)).EndInit();
            this.photoGroupControl.ResumeLayout(false);
            this.photoGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.devicesListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.photoLibComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.signatureGroupControl)).EndInit();
            this.signatureGroupControl.ResumeLayout(false);
            this.signatureGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fingerprintLibComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.signatureLibComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
