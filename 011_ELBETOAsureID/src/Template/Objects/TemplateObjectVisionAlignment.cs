/*
 * A text label that carries a command string naming a vision profile and draws only when the card
 * is printed. It sits in the CYM panel with font height 2 at position 50,50, and draws nothing in
 * design or preview modes.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;

using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Core.Properties;

namespace ELBETO.AsureID.Template.Objects
{
    public class TemplateObjectVisionAlignment :TemplateObjectText
    {
        public string ProfileName;

        public TemplateObjectVisionAlignment(string profileName)
        {
            this.FontHeight = 2.0f;
            this.FieldType = DataFieldType.Label;
            this.Position = new Point(50, 50);
            this.Panel = PanelType.CYM_PANEL;
            this.ProfileName = profileName;
        }

        public override void DrawContent(CardSideRenderInfo renderInfo, params object[] args)
        {
            if (renderInfo.CardSide.DisplayMode == CardMode.Print)
            {
                // The label is rebuilt on every print draw, e.g. profile "P1" gives
                // "~v4:ProfileName=P1;". Setting it raises PropertiesChanged only when the text
                // differs from the last draw.
                this.LabelText = BuildVisionProfileTildaCommand();

                base.DrawContent(renderInfo, args);
            }
        }

        private string BuildVisionProfileTildaCommand()
        {
            StringBuilder strCommand = new StringBuilder("~v4:");

            strCommand.Append("ProfileName=" + ProfileName + ";");

            return strCommand.ToString();
        }
    }
}
