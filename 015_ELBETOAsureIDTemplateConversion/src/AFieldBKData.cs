/*
 * Reads a background field from a template buffer and converts it into a background template
 * object. FromBuffer starts at the offset the shared header parse returns, then reads optional
 * embedded image bytes and a one-byte aspect flag. ToTemplateObject copies the colour and the
 * image onto the object.
 */
using System.Drawing;
using ELBETO.AsureID.Core;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// WCad BackGround Data
    /// </summary>
    public class AFieldBKData : AFieldInfo
    {
        #region Public Vars  

        public Image theImage;
        public bool keepAspectRatio;
        
        #endregion

        #region Public Member Functions

        public override int FromBuffer(byte[] inBuffer)
        {
            int k = base.FromBuffer(inBuffer);
            if (k == -1)
            {
                return -1;
            }
            // The cursor moves past a 4-byte slot, and past the returned bytes only when some came
            // back, so a missing image still takes four bytes.
            byte[] data = ACardDefs.GetWangMemory(inBuffer, k);
            k += sizeof(int);
            if (data != null && data.Length > 0)
            {
                System.IO.MemoryStream memory = new System.IO.MemoryStream(data, 0, data.Length);
                theImage = new Bitmap(memory);
                k += data.Length;
            }

            // Any nonzero byte turns keepAspectRatio on.
            keepAspectRatio = ((inBuffer[k++] == 0) ? false : true);
            
            this.m_bufferLength = k;

            return k;
        }
        public override ITemplateObjectVisual ToTemplateObject()
        {
            // The object is created before the base call so the base reuses it instead of picking
            // a shape from attr.
            if (m_templateObject == null)
            {
                m_templateObject = new TemplateObjectBackground();
            }

            base.ToTemplateObject();

            TemplateObjectBackground bkgd = m_templateObject as TemplateObjectBackground;

            // This runs after the base call, so foreColor replaces any fill the base set from
            // bkColor.
            bkgd.BackgroundColour = ColorTranslator.FromWin32((int)foreColor);
            bkgd.FillColor = ColorTranslator.FromWin32((int)foreColor);

            if (theImage != null)
            {
                bkgd.BackgroundImage = theImage;
            }
            
            return m_templateObject;
        }
        #endregion
    }
}
