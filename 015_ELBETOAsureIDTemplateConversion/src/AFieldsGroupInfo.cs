/*
 * Holds the items of one field group, such as one magstripe track; each item is either a link to
 * another field or literal text. FromBuffer reads a count and then the items from a running
 * offset, and returns the offset just after them. It logs a warning for each item whose nA is not
 * all ones. AddToStringList later emits field names or text in item order. Parsing leaves pField
 * null, so field items contribute nothing until pField is assigned.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ELBETO.AsureID.Core;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.TemplateConversion
{
    public class AFieldsGroupItem
    {
        public enum TitleQouteFlag : int
        {
            UNKNOWN = 0, FIELD = 1, TEXT = 2, EITHER = 3
        }
        /// <summary>
        /// All ones is the expected value, and FromBuffer warns on anything else.
        /// </summary>
        public uint nA = 0xFFFFFFFF;
        public int bField;
        public AFieldInfo pField;
        public uint nB = 0xFFFFFFFF;
        public string str = "";
        public int iField;
    }

    public class AFieldsGroupInfo
    {
        #region Public Members

        public int ErrorCount
        {
            get { return m_templateErrors.Count; }
        }
        public ReadOnlyCollection<TemplateError> TemplateErrors
        {
            get { return m_templateErrors.AsReadOnly(); }
        }

        public List<AFieldsGroupItem> Fields
        {
            get { return m_fields; }
        }

        #endregion
        #region Private Members

        private List<TemplateError> m_templateErrors = new List<TemplateError>();        
        private List<AFieldsGroupItem> m_fields = new List<AFieldsGroupItem>();
        
        #endregion

        

        #region Public Member Fucntions

        /// <summary>
        /// Items with a positive bField add their linked field's name, and are skipped while pField
        /// is null. All other items add str.
        /// </summary>
        public void AddToStringList(List<string> list)
        {
            foreach(AFieldsGroupItem item in m_fields)
            {
                if (item.bField > 0)
                {
                    if (item.pField != null)
                    {
                        list.Add(item.pField.Name);
                    }
                }
                else
                {
                    list.Add(item.str);
                }
            }
        }
        public int FromBuffer(byte[] inBuffer, int offset)
        {
            int k = offset;

            int nCount = ACardDefs.GetBufferData<int>(inBuffer, ref k);

            // Reading stops at the stored count or when the cursor reaches the buffer end,
            // whichever comes first.
            for (int i = 0; i < nCount && k < inBuffer.Length; ++i)
            {
                AFieldsGroupItem item = new AFieldsGroupItem();

                // Item layout: an int flag, then an int index when the flag is nonzero or a string
                // when it is zero, then the uints nA and nB. The ref reads move k forward.
                item.bField = ACardDefs.GetBufferData<int>(inBuffer, ref k);

                if (item.bField != 0)
                {
                    item.iField = ACardDefs.GetBufferData<int>(inBuffer, ref k);
                }
                else
                {
                    item.str = ACardDefs.GetWangString(inBuffer, ref k);
                }

                item.pField = null;

                item.nA = ACardDefs.GetBufferData<uint>(inBuffer, ref k);
                item.nB = ACardDefs.GetBufferData<uint>(inBuffer, ref k);

                if (item.nA != 0xFFFFFFFF)
                {
                    m_templateErrors.Add(new TemplateError(ErrorSeverity.Warning, Module.ObjectData, this.ToString(), "nA field not defined", ""));
                }

                m_fields.Add(item);
            }
            return k;
        }
        public ITemplateObjectVisual ToTemplateObject(ITemplateObjectVisual templateObject)
        {
            return templateObject;
        }
        #endregion
    }
}
