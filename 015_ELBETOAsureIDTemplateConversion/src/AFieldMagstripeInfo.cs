/*
 * Parses a magstripe field made of three track layouts and converts it into a magstripe template
 * object. After the shared header, FromBuffer hands the running offset to each of the three field
 * groups in turn, and each returns the offset where the next one begins. It then reads three
 * single bytes. ToTemplateObject copies groups 0, 1 and 2 into the track 1, 2 and 3 name lists.
 */
using ELBETO.AsureID.Core;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// WCad Magstripe Data
    /// </summary>
    public class AFieldMagstripeInfo : AFieldInfo
    {
        #region Protected Members
            
        protected byte m_fillWith;
        protected byte m_pos;
        protected byte m_type;

        #endregion

        #region Public Members
         
        public AFieldsGroupInfo[] m_fieldsGroupArray = new AFieldsGroupInfo[3];

        /// <summary>
        /// All three slots are filled so FromBuffer can parse into each one directly.
        /// </summary>
        public AFieldMagstripeInfo()
        {
            for (int i = 0; i < m_fieldsGroupArray.Length; ++i)
            {
                m_fieldsGroupArray[i] = new AFieldsGroupInfo();
            }
        }
        #endregion

        public override int FromBuffer(byte[] inBuffer)
        {
            int i = base.FromBuffer(inBuffer);
            if (i == -1)
            {
                return -1;
            }
            foreach (AFieldsGroupInfo item in m_fieldsGroupArray)
            {
                i = item.FromBuffer(inBuffer, i);
            }
            m_fillWith = inBuffer[i++];
            m_pos = inBuffer[i++];
            m_type = inBuffer[i++];
            m_bufferLength = i;
            return i;
        }        
        public override ITemplateObjectVisual ToTemplateObject()
        {
            if (m_templateObject == null)
            {
                // The object is built before the base call so the base keeps it rather than making
                // a shape from attr.
                m_templateObject = new TemplateObjectMagstripe();
            }

            base.ToTemplateObject();
            
            TemplateObjectMagstripe magstripe = m_templateObject as TemplateObjectMagstripe;

            m_fieldsGroupArray[0].AddToStringList(magstripe.Track1DataFieldNames);
            m_fieldsGroupArray[1].AddToStringList(magstripe.Track2DataFieldNames);
            m_fieldsGroupArray[2].AddToStringList(magstripe.Track3DataFieldNames);

            return m_templateObject;
        }
    }
}
