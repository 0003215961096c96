/*
 * Builds the Oracle connection page in code, laying it out top to bottom with a running y offset.
 * Each public property reads or writes its editor directly, and the user name and password come
 * from the nested UserNameAndPassword control. UseTnsName decides which editors are enabled
 * through UpdateModeControls. That method runs on the check box's CheckedChanged event, from the
 * property setter and once at the end of the constructor.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.Common.Controls.WizardControls
{
    /// <summary>
    /// The Oracle page of the data source wizard: either a TNS alias, or server, port and SID;
    /// then user, password and schema. Its .resx also holds the texts the wizard shows for a
    /// missing field (EmptyTNSName, EmptyServerName, EmptyPort, EmptySID).
    /// </summary>
    public class OracleConnection : XtraUserControl, IAuth
    {
        private readonly CheckEdit useTnsNameCheckEdit = new CheckEdit();
        private readonly TextEdit tnsNameTextEdit = new TextEdit();
        private readonly TextEdit serverNameTextEdit = new TextEdit();
        private readonly TextEdit portTextEdit = new TextEdit();
        private readonly TextEdit sidTextEdit = new TextEdit();
        private readonly TextEdit schemaNameTextEdit = new TextEdit();
        private readonly UserNameAndPassword userNameAndPassword1 = new UserNameAndPassword();
        private readonly CheckEdit readOnlyCheckBox = new CheckEdit();

        public OracleConnection()
        {
            Size = new Size(400, 270);
            // y grows by 30 per row: the check box at 0, then TNS name, server, port, SID and
            // schema at 30 to 150, the credentials at 180 and the read-only box at 240.
            int y = 0;
            useTnsNameCheckEdit.Name = "useTnsNameCheckEdit";
            useTnsNameCheckEdit.Text = "Use a TNS name";
            useTnsNameCheckEdit.SetBounds(0, y, 300, 22);
            useTnsNameCheckEdit.CheckedChanged += (sender, e) => UpdateModeControls();
            Controls.Add(useTnsNameCheckEdit);
            y += 30;
            // Anonymous rows pair a label text with its editor; each label sits 4 pixels lower to
            // line up with its editor's text.
            foreach (var row in new[] { new { Label = "TNS name:", Edit = tnsNameTextEdit }, new { Label = "Server:", Edit = serverNameTextEdit },
                new { Label = "Port:", Edit = portTextEdit }, new { Label = "SID:", Edit = sidTextEdit }, new { Label = "Schema:", Edit = schemaNameTextEdit } })
            {
                Controls.Add(new LabelControl { Text = row.Label, Location = new Point(0, y + 4) });
                row.Edit.SetBounds(100, y, 200, 22);
                Controls.Add(row.Edit);
                y += 30;
            }
            // The editor names are set after the loop; the labels added in the loop get no name.
            tnsNameTextEdit.Name = "tnsNameTextEdit";
            serverNameTextEdit.Name = "serverNameTextEdit";
            portTextEdit.Name = "portTextEdit";
            sidTextEdit.Name = "sidTextEdit";
            schemaNameTextEdit.Name = "schemaNameTextEdit";
            userNameAndPassword1.Name = "userNameAndPassword1";
            userNameAndPassword1.Location = new Point(0, y);
            Controls.Add(userNameAndPassword1);
            y += 60;
            readOnlyCheckBox.Name = "readOnlyCheckBox";
            readOnlyCheckBox.Text = "Read only";
            readOnlyCheckBox.SetBounds(0, y, 200, 22);
            // Hidden until ShowReadOnlyCheckbox turns it on; IsReadOnly can still be read and set
            // while it is hidden.
            readOnlyCheckBox.Visible = false;
            Controls.Add(readOnlyCheckBox);
            // Puts the editors in the state for the unchecked box: server, port and SID enabled,
            // TNS name disabled.
            UpdateModeControls();
        }

        public bool UseTnsName
        {
            get { return useTnsNameCheckEdit.Checked; }
            // CheckedChanged already updates the editors when the value changes; the explicit call
            // also covers setting the same value again.
            set { useTnsNameCheckEdit.Checked = value; UpdateModeControls(); }
        }

        public string TnsName
        {
            get { return tnsNameTextEdit.Text; }
            set { tnsNameTextEdit.Text = value; }
        }

        public string ServerName
        {
            get { return serverNameTextEdit.Text; }
            set { serverNameTextEdit.Text = value; }
        }

        public string Port
        {
            get { return portTextEdit.Text; }
            // Port is kept as text; no number check is made here.
            set { portTextEdit.Text = value; }
        }

        public string SID
        {
            get { return sidTextEdit.Text; }
            set { sidTextEdit.Text = value; }
        }

        public string SchemaName
        {
            get { return schemaNameTextEdit.Text; }
            set { schemaNameTextEdit.Text = value; }
        }

        public string UserName
        {
            get { return userNameAndPassword1.UserName; }
            set { userNameAndPassword1.UserName = value; }
        }

        public string Password
        {
            get { return userNameAndPassword1.Password; }
            set { userNameAndPassword1.Password = value; }
        }

        public bool IsReadOnly
        {
            get { return readOnlyCheckBox.Checked; }
            set { readOnlyCheckBox.Checked = value; }
        }

        public bool ShowReadOnlyCheckbox
        {
            get { return readOnlyCheckBox.Visible; }
            set { readOnlyCheckBox.Visible = value; }
        }

        /// <summary>
        /// Whether the page edits an existing data source.
        /// </summary>
        public bool IsUpdate { get; set; }

        /// <summary>
        /// The TNS alias and the server, port and SID exclude each other.
        /// </summary>
        private void UpdateModeControls()
        {
            // Disabled editors keep their text, so the values for the mode not in use can still be
            // read through the properties.
            tnsNameTextEdit.Enabled = UseTnsName;
            serverNameTextEdit.Enabled = portTextEdit.Enabled = sidTextEdit.Enabled = !UseTnsName;
        }
    }
}
