/*
 * Builds the language page of the options dialog. At construction it lists English plus each
 * culture whose name matches a folder under the application's base directory, shown by a
 * capitalized native name. The entry for the current culture is preselected before the change
 * handler is attached, so only a later user selection marks the language as changed. When the
 * dialog closes with OK after such a change, the user is told to restart and the chosen culture
 * name is written to the LanguageCode config setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Properties;
using ELBETO.RibbonApp;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.Options
{
	public class OptionsLanguageControl : XtraUserControl, IOptionsDialogControl
	{
		/// <summary>
		/// Set by the selection handler and read only when the dialog closes.
		/// </summary>
		private bool m_languageChanged = false;
        private IContainer components;
        private GroupControl groupControl1;
        private ListBoxControl languageListBox;
		private List<CultureInfo> cInfoList = new List<CultureInfo>();
        /// <summary>
        /// Maps each displayed native name back to the culture name that gets saved; 3 is only the
        /// initial capacity.
        /// </summary>
        Dictionary<string, string> m_languageXRref = new Dictionary<string, string>(3);

		public OptionsLanguageControl()
		{
			InitializeComponent();

            GetAvailableLanguages();

            // Uppercases only the first character so the text matches the list entries built in
            // GetAvailableLanguages, e.g. "français (France)" becomes "Français (France)".
            string currentLanguageNativeName = string.Format("{0}{1}", char.ToUpper(CultureInfo.CurrentCulture.NativeName[0]), CultureInfo.CurrentCulture.NativeName.Substring(1));
            languageListBox.SelectedItem = currentLanguageNativeName;

            // Attached after the preselection above, so setting SelectedItem in the constructor
            // does not mark the language as changed.
            languageListBox.SelectedIndexChanged +=new EventHandler(languageListBox_SelectedIndexChanged);
		}

		#region IOptionsDialogControl Members

		public string OptionName
		{
			get { return Resources.OptionsNameLanguage; }
		}

		public Control OptionControl
		{
            get { return this; }
		}

		public void OnOptionControlSelected(bool selected)
		{
		}

		public void OnOptionsDialogClosing(DialogResult dialogResult)
		{
			if (dialogResult == DialogResult.OK && m_languageChanged)
			{
				XtraMessageBox.Show(Resources.LanguageChangedRestart, Resources.InformationCaption);
                // The restart notice comes first; then the selected display name is mapped back
                // through m_languageXRref to a culture, and that culture's Name is saved.
                DA.Config.Update("LanguageCode", CultureInfo.GetCultureInfo(m_languageXRref[languageListBox.SelectedItem as string]).Name);
            }
		}

		#endregion

        private void languageListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_languageChanged = true;
        }

        private void GetAvailableLanguages()
        {
            CultureInfo ci = new CultureInfo(Resources.LanguageOptionsEnglish);
            
            string nativeName = string.Format("{0}{1}", char.ToUpper(ci.NativeName[0]), ci.NativeName.Substring(1));
            languageListBox.Items.Add(nativeName);
            m_languageXRref.Add(nativeName, ci.TextInfo.CultureName);            

            DirectoryInfo di = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);

            // A folder whose name is not a culture name makes the CultureInfo constructor throw,
            // and the empty catch skips it. Names already listed, including English, and af-ZA are
            // left out.
            foreach (var dir in di.GetDirectories())
            {
                try
                {
                    ci = new CultureInfo(dir.Name);
                    ci = CultureInfo.GetCultureInfo(ci.TextInfo.CultureName);
                    nativeName = string.Format("{0}{1}", char.ToUpper(ci.NativeName[0]), ci.NativeName.Substring(1));

                    if (!languageListBox.Items.Contains(nativeName) 
                        && !ci.TextInfo.CultureName.Equals("af-ZA"))
                    {
                        languageListBox.Items.Add(nativeName);
                        m_languageXRref.Add(nativeName, ci.TextInfo.CultureName);
                    }
                }
                catch
                {
                    //just eat it
                }
            }
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionsLanguageControl));
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.languageListBox = new DevExpress.XtraEditors.ListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.languageListBox)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.languageListBox);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // languageListBox
            // 
            resources.ApplyResources(this.languageListBox, "languageListBox");
            this.languageListBox.Name = "languageListBox";
            // 
            // OptionsLanguageControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "OptionsLanguageControl";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.languageListBox)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
	}
}
