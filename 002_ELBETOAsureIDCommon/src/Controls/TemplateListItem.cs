/*
 * Holds a template's name and a detail string. A static helper builds a one-line description of a
 * database template from its side count, card size and encoding technologies, using localized
 * resource text.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ELBETO.AsureID.AppData;

namespace ELBETO.AsureID.Common.Controls
{
  public class TemplateListItem
  {
    public string TemplateName;
    public string TemplateDetail;

    public TemplateListItem(string text, string detail)
    {
      TemplateName = text;
      TemplateDetail = detail;
    }

    /// <summary>
    /// This function creates a string containing information about the 
    /// database template object (stored on the back end).
    /// </summary>
    /// <param name="dbTemplate"></param>
    /// <returns></returns>
    internal static string CreateTemplateDetailString(AppData.Template dbTemplate)
    {
      // Any value other than Dual is described as single-sided.
      string cardSideString =
          dbTemplate.CardSide == Template.CardNumberOfSides.Dual ? TemplateResources.CardDualSided : TemplateResources.CardSingleSided;
      // CR80 text is the fallback for every size except CR79 and Custom.
      string cardSizeString = TemplateResources.CardSizeCR80;
      string encoderString = "";

      // Determine the size part of the decription text
      switch (dbTemplate.CardSize)
      {
        case Template.CardSize.CR79:
          cardSizeString = TemplateResources.CardSizeCR79;
          break;
        case Template.CardSize.Custom:
          cardSizeString = TemplateResources.CardSizeCustom;
          break;
      }

      // Determine the encoding technology part of the description.
      if (dbTemplate.CardTechnology != Template.TechnologyType.None)
      {
        bool bEncoderStringNeedsComma = false;
        encoderString = ": ";
        if ((dbTemplate.CardTechnology & Template.TechnologyType.MagStripe) != 0)
        {
          encoderString += TemplateResources.MagstripeText;
          bEncoderStringNeedsComma = true;
        }
        if ((dbTemplate.CardTechnology & Template.TechnologyType.Prox_LF125) != 0)
        {
          // The flag adds a comma only when an earlier technology was already written, so the
          // first entry has no leading separator.
          encoderString += (bEncoderStringNeedsComma) ? ", " : "";
          encoderString += TemplateResources.TechNameProx;
          bEncoderStringNeedsComma = true;
        }
        if ((dbTemplate.CardTechnology & Template.TechnologyType.iClass) != 0)
        {
          encoderString += (bEncoderStringNeedsComma) ? ", " : "";
          encoderString += TemplateResources.TechNameICLASS;
          bEncoderStringNeedsComma = true;
        }
      }
      // Side and size are separated by a space. The encoder part already starts with ": ", or is
      // empty when the technology is None.
      return String.Format("{0} {1}{2}", cardSideString, cardSizeString, encoderString);
    }

  }
}
