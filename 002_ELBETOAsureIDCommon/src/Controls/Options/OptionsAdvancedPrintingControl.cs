/*
 * Keeps a named profile for each printer: card feed and eject commands, magnetic track start and
 * end strings, encode and laser options, and a list of keywords. Showing the page runs
 * BindDropDown, which reads every Printer record into _printerConfigs and the name drop-down. The
 * selection handler copies the chosen record into the editors. Save copies the editors back into a
 * cached or new Printer, stores it through DA, and reconciles its keyword rows. Delete removes the
 * record and rebinds the list. Each button writes to the data store at once; closing the dialog
 * writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ELBETO.AsureID.AppData;
using DA = ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.Common.Properties;
using ELBETO.AsureID.Template;
using ELBETO.RibbonApp;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace ELBETO.AsureID.Common.Controls.Options
{
    public partial class OptionsAdvancedPrintingControl : XtraUserControl, IOptionsDialogControl
    {
        /// <summary>
        /// Maps each printer name to its Printer record and is replaced on every BindDropDown call.
        /// Save, Delete and the selection handler use membership here to tell a stored profile from
        /// a name typed after New.
        /// </summary>
        Dictionary<string, Printer> _printerConfigs;

        #region --- Public properties and methods ---

        public OptionsAdvancedPrintingControl()
        {
            InitializeComponent();

            if ( Global.LASER_FUNCTIONALITY_DISABLED )
            {
                // Widens the encode group so its right edge meets the laser group's right edge
                // before the laser group is hidden. For example, if groupControl8 starts at X=10
                // and groupControl9.Right is 300, the width becomes 290.
                groupControl8.Width = groupControl9.Right - groupControl8.Location.X;
                groupControl9.Visible = false;
            }
        }

        public string OptionName
        {
            get { return Resources.OptionsNameAdvancedPrinting; }
        }

        public Control OptionControl
        {
            get { return this; }
        }

        public void OnOptionControlSelected( bool selected )
        {
            if ( selected )
            {
                // The list and the editors are reloaded from the data store each time the page is
                // shown, so unsaved edits on this page are lost when another page is selected and
                // then this one again.
                BindDropDown();
            }
        }

        public void OnOptionsDialogClosing( DialogResult dialogResult )
        {
            // Saving the data is no longer done here.  Instead,
            // it is done as the user defines the printers.
        }

        #endregion

        #region --- Private methods ---

        /// <summary>
        /// Names are sorted, and only the first printer with a given name is kept. The first name
        /// containing "Garderio" (case-sensitive) is preselected, otherwise the first item. Changing
        /// the selection loads that profile through ddlPrinterName_SelectedIndexChanged.
        /// </summary>
        private void BindDropDown()
        {
            // A fresh dictionary and a cleared item list mean records deleted elsewhere disappear
            // and renamed ones show their new names.
            _printerConfigs = new Dictionary<string, Printer>();
            List<Printer> printers = DA.Printer.GetList();
            printers.Sort( Printer.ComparePrinterByName );
            ddlPrinterName.Properties.Items.Clear();

            Object defaultGarderioSelection = null;

            foreach ( Printer printer in printers )
            {
                if ( !_printerConfigs.ContainsKey( printer.Name ) )
                {
                    _printerConfigs.Add( printer.Name, printer );
                    ddlPrinterName.Properties.Items.Add( printer.Name );

                    if ( defaultGarderioSelection == null && printer.Name.Contains( "Garderio" ) )
                    {
                        defaultGarderioSelection = printer.Name;
                    }
                }
            }

            if ( defaultGarderioSelection != null )
            {
                ddlPrinterName.SelectedItem = defaultGarderioSelection;
            }
            else
            {
                ddlPrinterName.SelectedIndex = 0;
            }
        }

        #endregion

        private void btnNew_Click( object sender, EventArgs e )
        {
            // Only the keywords and the name are cleared. The command, track and option editors
            // keep the values of the profile shown last, so a new profile starts as a copy of
            // them. Allowing text entry lets a name be typed that is not in the list.
            txtKeyWords.Text = string.Empty;
            ddlPrinterName.Properties.TextEditStyle = TextEditStyles.Standard;
            ddlPrinterName.Text = string.Empty;
            ddlPrinterName.Focus();
        }

        private void btnSave_Click( object sender, EventArgs e )
        {
            // Typing is turned off again before the name is read, so the combo returns to
            // pick-only mode whether the save is for a new or an existing name.
            ddlPrinterName.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;

            string name = ddlPrinterName.SelectedItem.ToString();
            // A profile is new when its name is not among the loaded names. A saved profile is
            // matched by its exact name, and renaming one is not possible here.
            bool isNew = !_printerConfigs.ContainsKey( name );
            Printer printer;

            if ( isNew )
            {
                printer = new Printer();
            }
            else
            {
                // The cached object is edited in place, so the dictionary entry shows the new
                // values even before Update runs.
                printer = _printerConfigs[name];
            }

            // Fields shown with ByteToHex in the selection handler are converted back with
            // HexToByte, so the same field pairs must be kept in step in both methods.
            printer.ProxFeedCmd = UnitConverter.HexToByte( txtFeedCardToProx.Text );
            printer.ContactlessFeedCmd = UnitConverter.HexToByte( txtFeedCardToContactless.Text );
            printer.ContactFeedCmd = UnitConverter.HexToByte( txtFeedCardToContact.Text );
            printer.MifareFeedCmd = UnitConverter.HexToByte( txtFeedCardToMiFARE.Text );
            printer.PrintFeedCmd = UnitConverter.HexToByte( txtFeedCardToPrint.Text );
            printer.EjectCmd = UnitConverter.HexToByte( txtEjectCard.Text );
            printer.MagTrack1StartCmd = txtStartTrack1.Text;
            printer.MagTrack2StartCmd = txtStartTrack2.Text;
            printer.MagTrack3StartCmd = txtStartTrack3.Text;
            printer.MagTrack1EndCmd = txtEndTrack1.Text;
            printer.MagTrack2EndCmd = txtEndTrack2.Text;
            printer.MagTrack3EndCmd = txtEndTrack3.Text;
            printer.EncodeAsync = encodeAsyncCheckEdit1.Checked;
            // The position in the drop-down is stored as the level. The selection handler maps the
            // value back to a position.
            printer.LaserSupport = laserSupportLevelComboBox.SelectedIndex;
            printer.MagTildaOnBack = chkMagTildaOnBack.Checked;            
            // A blank or non-numeric delay leaves EncodeDelay as it was on the existing or new object.
            if ( !string.IsNullOrWhiteSpace( txtEncodeDelay.Text ) )
            {
                int encodeDelay;
                if ( Int32.TryParse( txtEncodeDelay.Text, out encodeDelay ) )
                {
                    printer.EncodeDelay = encodeDelay;
                }
            }


            if ( isNew )
            {
                printer.Name = name;
                DA.Printer.Add( printer );

                // Add all the keyWords:
                foreach ( string keyWord in GetKeyWords() )
                {
                    // Keyword rows are linked by printer.PrinterID as read after Add returns.
                    DA.PrinterKeyWord.Add( keyWord, printer.PrinterID );
                }
                // Rebinding puts the new name in the list, but the selection then falls back to
                // the first "Garderio" name or to the first item, not to the profile just saved.
                BindDropDown();
            }
            else
            {
                DA.Printer.Update( printer );

                // These are the KEYWORDS that need to be kept, added, or deleted:
                List<string> keyWords = GetKeyWords();

                // These are the KEYWORDS that are currently in the database.
                List<string> dbKeyWords = new List<string>();
                // Keywords are reconciled by comparing two lists rather than by replacing them.
                // For example, stored {a, b} and entered "b;c" delete a, add c and leave b
                // untouched.
                foreach ( PrinterKeyWord keyWordData in DA.PrinterKeyWord.GetList( printer.PrinterID ) )
                {
                    dbKeyWords.Add( keyWordData.KeyWord );
                }

                // Delete the unneeded KEYWORDS
                foreach ( string keyWord in dbKeyWords )
                {
                    if ( !keyWords.Contains( keyWord ) )
                    {
                        DA.PrinterKeyWord.Delete( keyWord );
                    }
                }

                // Add the new KEYWORDS
                foreach ( string keyWord in keyWords )
                {
                    if ( !dbKeyWords.Contains( keyWord ) )
                    {
                        DA.PrinterKeyWord.Add( keyWord, printer.PrinterID );
                    }
                }
            }
        }

        private void btnDelete_Click( object sender, EventArgs e )
        {
            if ( XtraMessageBox.Show( Resources.PrintOptionDeletePrompt, Resources.WarningCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) == DialogResult.OK )
            {
                string printerName = ddlPrinterName.SelectedItem.ToString();
                if ( _printerConfigs.ContainsKey( printerName ) )
                {
                    // The keyword rows and then the printer row are removed, both by PrinterID. If
                    // the name is not a stored one, such as a name typed after New, nothing is
                    // deleted, but the rebind still drops the typed name.
                    DA.PrinterKeyWord.Delete( _printerConfigs[printerName].PrinterID );
                    DA.Printer.Delete( _printerConfigs[printerName].PrinterID );
                }
                BindDropDown();
            }
        }

        private void ddlPrinterName_SelectedIndexChanged( object sender, EventArgs e )
        {
            // A blank name is skipped. An unknown name leaves the editors as they are.
            if ( !string.IsNullOrEmpty( ddlPrinterName.SelectedItem.ToString() ) )
            {
                if ( _printerConfigs.ContainsKey( ddlPrinterName.SelectedItem.ToString() ) )
                {
                    ddlPrinterName.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                    Printer printer = _printerConfigs[ddlPrinterName.SelectedItem.ToString()];
                    txtFeedCardToProx.Text = UnitConverter.ByteToHex( printer.ProxFeedCmd );
                    txtFeedCardToContactless.Text = UnitConverter.ByteToHex( printer.ContactlessFeedCmd );
                    txtFeedCardToContact.Text = UnitConverter.ByteToHex( printer.ContactFeedCmd );
                    txtFeedCardToMiFARE.Text = UnitConverter.ByteToHex( printer.MifareFeedCmd );
                    txtFeedCardToPrint.Text = UnitConverter.ByteToHex( printer.PrintFeedCmd );
                    txtEjectCard.Text = UnitConverter.ByteToHex( printer.EjectCmd );
                    txtStartTrack1.Text = printer.MagTrack1StartCmd;
                    txtStartTrack2.Text = printer.MagTrack2StartCmd;
                    txtStartTrack3.Text = printer.MagTrack3StartCmd;
                    txtEndTrack1.Text = printer.MagTrack1EndCmd;
                    txtEndTrack2.Text = printer.MagTrack2EndCmd;
                    txtEndTrack3.Text = printer.MagTrack3EndCmd;
                    encodeAsyncCheckEdit1.Checked = printer.EncodeAsync;
                    chkMagTildaOnBack.Checked = printer.MagTildaOnBack;
                    txtEncodeDelay.Text = printer.EncodeDelay.ToString();
                    // Only stored levels 1 and 2 are selected as they are. Any other value, such
                    // as 0, -1 or 5, shows the first of the three items.
                    if ( printer.LaserSupport > 0 && printer.LaserSupport <= 2 )
                    {
                        laserSupportLevelComboBox.SelectedIndex = printer.LaserSupport;
                    }
                    else
                    {
                        laserSupportLevelComboBox.SelectedIndex = 0;
                    }
                    // Bind the KeyWords:
                    List<PrinterKeyWord> keyWordsList = DA.PrinterKeyWord.GetList( printer.PrinterID );
                    System.Text.StringBuilder keyWords = new System.Text.StringBuilder();
                    // Keywords are joined with ";" and no trailing separator, so {a, b} is shown
                    // as "a;b", which GetKeyWords splits back into the same two entries.
                    for ( int i = 0; i < keyWordsList.Count; i++ )
                    {
                        keyWords.Append( keyWordsList[i].KeyWord );
                        if ( i + 1 < keyWordsList.Count )
                        {
                            keyWords.Append( ";" );
                        }
                    }
                    txtKeyWords.Text = keyWords.ToString();
                }
            }
        }

        private List<string> GetKeyWords()
        {
            // Both ";" and "," separate keywords, and empty entries are dropped, so "a;;b," gives
            // [a, b]. Spaces are not trimmed, so "a, b" gives "a" and " b", and repeated keywords
            // stay in the list.
            return new List<string>( txtKeyWords.Text.Split( new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries ) );
        }
    }
}
