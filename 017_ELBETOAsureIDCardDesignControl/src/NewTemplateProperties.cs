/*
 * Holds the settings of a template that is being created or loaded, as plain public fields. By
 * default it describes a single-sided landscape CR80 card with no magstripe, no technologies and
 * an empty file path. NewTemplateControl treats an empty TemplateFilePath as meaning that no
 * template was chosen.
 */
using System.Drawing;
using System.Collections.Generic;

using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;


namespace ELBETO.AsureID.CardDesign.Control
{
    public class NewTemplateProperties
    {
        public NewTemplateOperation Operation = NewTemplateOperation.CreateNew;
        public CardSize CardSize = CardSize.CR80;
        public bool DualSided = false;
        public CardOrientation CardOrientation = CardOrientation.LandScape;
        public bool MagstripeEnabled = false;
        /// <summary>
        /// Starts at the CR80 size in inches so that it matches the default CardSize and
        /// CustomCardSizeUnits.
        /// </summary>
        public SizeF CustomCardSize = CardSizeInfo.GetCardSizeInInches(CardSize.CR80);
        public GraphicsUnit CustomCardSizeUnits = GraphicsUnit.Inch;
        public List<TechnologyDeviceInfo> TechDeviceInfoList = new List<TechnologyDeviceInfo>(0);
        public string TemplateFilePath = "";

        public NewTemplateProperties(NewTemplateOperation operation)
        {
            this.Operation = operation;
        }

    }//class
}//ns
