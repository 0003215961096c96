/*
 * Builds the encoding page of the options dialog lazily, reading nothing from config until the
 * page is first selected. On that first selection, BindDropDowns creates one tab for each
 * technology device, fills the magstripe printer list and loads the encoder timeout. Each tab
 * holds a TechnologyEncodingControl: the first is initialized during binding, and each of the
 * others is initialized when its tab is selected. When the dialog closes with OK, Save writes the
 * magstripe printer, the timeout and the settings of every initialized tab, and it does nothing if
 * the page was never bound.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Properties;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ELBETO.RibbonApp;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;

namespace ELBETO.AsureID.Options
{
	public class OptionsNewAdvancedEncodingControl : XtraUserControl, IOptionsDialogControl
	{
		/// <summary>
		/// Set once BindDropDowns has run. It stops the tabs from being built twice and keeps Save
		/// from writing values that were never loaded.
		/// </summary>
		bool _binded = false;
		private IContainer components;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.GroupControl groupControl3;
		private DevExpress.XtraEditors.LabelControl lblBook1;
		private DevExpress.XtraEditors.ComboBoxEdit ddlMagstripe;
		private DevExpress.XtraEditors.GroupControl groupControl2;
		private ImageList imageList1;
		private GroupControl timeoutGroupControl;
		private SpinEdit encodeTimeoutSpinEdit;
		private LabelControl labelControl1;
		private XtraTabControl technologyTabControl;

		public OptionsNewAdvancedEncodingControl()
		{
			InitializeComponent();
		}

		#region IOptionsDialogControl Members

		public string OptionName
		{
			get { return Resources.OptionsNameEncoding; }
		}

		public Control OptionControl
		{
			get { return this; }
		}

		public void OnOptionControlSelected(bool selected)
		{
			if (selected)
			{
				BindDropDowns();
			}
		}

		public void OnOptionsDialogClosing(DialogResult dialogResult)
		{
			if (dialogResult == DialogResult.OK)
			{
				Save();
			}
		}

		#endregion

		/// <summary>
		/// The device info is stored both in the page Tag and in the hosted control. The caller
		/// decides whether the control is initialized now or on first tab selection.
		/// </summary>
		XtraTabPage AddTabPage(Image image, string text, TechnologyDeviceInfo techDeviceInfo, bool initialize)
		{
			var xtraTabPage1 = new XtraTabPage
			{
				Text = text,
                Tag = techDeviceInfo,
			};
			var tce = new TechnologyEncodingControl(techDeviceInfo) { Dock = DockStyle.Fill };
			if (initialize)
			{
				tce.Initialize();
			}

			xtraTabPage1.Controls.Add(tce);

            technologyTabControl.TabPages.Add(xtraTabPage1);
            return xtraTabPage1;
		}

		void BindDropDowns()
		{
			if (!_binded)
			{
				TechnologyDeviceInfo firstDevice = null;
				foreach (var devInfo in TechnologyUtils.DeviceInfoList)
				{
					// add page
					AddTabPage(devInfo.TechImage48x48, devInfo.LocalizedName, devInfo, firstDevice == null);
					if (firstDevice == null)
						firstDevice = devInfo;
				}

                TechnologyEncodingControl.LoadPrintersIntoComboBox(ddlMagstripe);
				ddlMagstripe.SelectedIndex =
					ddlMagstripe.Properties.Items.IndexOf(DA.Config.GetStringValue("MagstripePrinterSettingsUsed"));
				// A saved printer name that is not in the list gives index -1, so the first entry
				// is used instead.
				if (ddlMagstripe.SelectedIndex < 0)
					ddlMagstripe.SelectedIndex = 0;

                int timeout = DA.Config.GetIntValue("EncoderTimeoutInSeconds");
			    // A stored timeout of 0 or below falls back to CardEncoding.ENCODE_TIMEOUT, so a
			    // stored 0 gives the default and a stored 30 keeps 30.
			    encodeTimeoutSpinEdit.Value = timeout > 0 ? timeout : CardEncoding.ENCODE_TIMEOUT;
				_binded = true;
			}
		}

		private void Save()
		{
			if (_binded)
			{
				DA.Config.Update("MagstripePrinterSettingsUsed", ddlMagstripe.SelectedItem.ToString());

			    // A missing key is added with the value's text, and an existing key is updated
			    // with the value cast to int.
			    if (DA.Config.Find("EncoderTimeoutInSeconds") == false)
			    {
			        DA.Config.Add("EncoderTimeoutInSeconds", encodeTimeoutSpinEdit.Value.ToString());
			    }
			    else DA.Config.Update("EncoderTimeoutInSeconds", (int) encodeTimeoutSpinEdit.Value);


			    foreach (XtraTabPage xtraTabPage in technologyTabControl.TabPages)
				{
					foreach (Control control in xtraTabPage.Controls)
					{
						if (control is TechnologyEncodingControl)
						{
							// A tab that was never selected was never initialized, so its device
							// info stays as loaded. This break leaves only the loop over this
							// page's controls, so the next tab is still checked.
							if (!(control as TechnologyEncodingControl).Initialized) break; // uninitialized
							var techSettings = (control as TechnologyEncodingControl).GetCurrentTechSettings();
							techSettings.DeviceInfo.SetPrinterSettingsUsed(techSettings.PrinterSettingsUsed);
							techSettings.DeviceInfo.SetUsesStandAloneEncoder(techSettings.UsesStandaloneEncoder);
							techSettings.DeviceInfo.SetDefaultReader(techSettings.Reader);
							techSettings.DeviceInfo.SetDefaultPort(techSettings.Port);
							break;
						}
					}
				}
									

			}
		}

		private void technologyTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
		{
			// Initializes a tab's control the first time its page is selected and shows a wait
			// cursor meanwhile; the finally block restores the cursor even if Initialize throws.
			foreach (Control c in e.Page.Controls)
			{
				if (!(c is TechnologyEncodingControl))
					continue;
				if ((c as TechnologyEncodingControl).Initialized)
					break;
				
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					(c as TechnologyEncodingControl).Initialize();
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
				break;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionsNewAdvancedEncodingControl));
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.ddlMagstripe = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblBook1 = new DevExpress.XtraEditors.LabelControl();
			this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
			this.technologyTabControl = new DevExpress.XtraTab.XtraTabControl();
			this.timeoutGroupControl = new DevExpress.XtraEditors.GroupControl();
			this.encodeTimeoutSpinEdit = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.imageList1 = new System.Windows.Forms.ImageList();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ddlMagstripe.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
			this.groupControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.technologyTabControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeoutGroupControl)).BeginInit();
			this.timeoutGroupControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.encodeTimeoutSpinEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.ddlMagstripe);
			this.groupControl1.Controls.Add(this.lblBook1);
			resources.ApplyResources(this.groupControl1, "groupControl1");
			this.groupControl1.Name = "groupControl1";
			// 
			// ddlMagstripe
			// 
			resources.ApplyResources(this.ddlMagstripe, "ddlMagstripe");
			this.ddlMagstripe.Name = "ddlMagstripe";
			this.ddlMagstripe.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ddlMagstripe.Properties.Buttons"))))});
			this.ddlMagstripe.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			// 
			// lblBook1
			// 
			resources.ApplyResources(this.lblBook1, "lblBook1");
			this.lblBook1.Name = "lblBook1";
			// 
			// groupControl3
			// 
			this.groupControl3.Controls.Add(this.technologyTabControl);
			this.groupControl3.Controls.Add(this.timeoutGroupControl);
			resources.ApplyResources(this.groupControl3, "groupControl3");
			this.groupControl3.Name = "groupControl3";
			this.groupControl3.ShowCaption = false;
			// 
			// technologyTabControl
			// 
			this.technologyTabControl.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("technologyTabControl.Appearance.BackColor")));
			this.technologyTabControl.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(this.technologyTabControl, "technologyTabControl");
			this.technologyTabControl.Name = "technologyTabControl";
			this.technologyTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.technologyTabControl_SelectedPageChanged);
			// 
			// timeoutGroupControl
			// 
			this.timeoutGroupControl.Controls.Add(this.encodeTimeoutSpinEdit);
			this.timeoutGroupControl.Controls.Add(this.labelControl1);
			resources.ApplyResources(this.timeoutGroupControl, "timeoutGroupControl");
			this.timeoutGroupControl.Name = "timeoutGroupControl";
			// 
			// encodeTimeoutSpinEdit
			// 
			resources.ApplyResources(this.encodeTimeoutSpinEdit, "encodeTimeoutSpinEdit");
			this.encodeTimeoutSpinEdit.Name = "encodeTimeoutSpinEdit";
			this.encodeTimeoutSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.encodeTimeoutSpinEdit.Properties.IsFloatValue = false;
			this.encodeTimeoutSpinEdit.Properties.Mask.EditMask = resources.GetString("encodeTimeoutSpinEdit.Properties.Mask.EditMask");
			this.encodeTimeoutSpinEdit.Properties.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			// 
			// labelControl1
			// 
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// groupControl2
			// 
			this.groupControl2.Controls.Add(this.groupControl3);
			resources.ApplyResources(this.groupControl2, "groupControl2");
			this.groupControl2.Name = "groupControl2";
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			resources.ApplyResources(this.imageList1, "imageList1");
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// OptionsNewAdvancedEncodingControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupControl2);
			this.Controls.Add(this.groupControl1);
			this.Name = "OptionsNewAdvancedEncodingControl";
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ddlMagstripe.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
			this.groupControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.technologyTabControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeoutGroupControl)).EndInit();
			this.timeoutGroupControl.ResumeLayout(false);
			this.timeoutGroupControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.encodeTimeoutSpinEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
