using System.Windows.Forms;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Drop-down list of the print panels an object can be placed on.
    /// </summary>
    public class PrintPanelsComboBox : ComboBox
    {
        public PrintPanelsComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (PanelType panel in System.Enum.GetValues(typeof(PanelType)))
            {
                if (!Items.Contains(panel))
                    Items.Add(panel);
            }
        }

        public PanelType Panel
        {
            get { return SelectedItem == null ? default(PanelType) : (PanelType)SelectedItem; }
            set { SelectedItem = value; }
        }
    }
}
