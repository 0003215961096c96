/*
 * Reads the header every template field carries after the drawing-object data parsed by
 * WCadObjectInfo: maximum and minimum size, a send flag, from 5.1 a reference id and ordinal, and
 * from 5.0 two extra bytes. A refID other than -1 marks a field that points at another field
 * through ReferencedObject, whose template object the data-field conversion copies instead of
 * building its own. Hidden static text objects are also built here for use as literal parts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ELBETO.AsureID.Core;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// Field Info (Virtual object)
    /// </summary>
    public class AFieldInfo : WCadObjectInfo
    {
        public enum Alignment : int
        {
            /// <summary>
            /// LEFT and TOP share 0 and RIGHT and BOTTOM share 2, so the same codes serve both axes
            /// and line up with StringAlignment Near, Center and Far.
            /// </summary>
            LEFT = 0, RIGHT = 2, TOP = 0, BOTTOM = 2, CENTER = 1
        }

        #region Protected Members

        protected int maxSize;
        protected int minSize;
        protected bool bSend;
        /// <summary>
        /// -1 means the field is not a reference; files before 5.1 never set another value.
        /// </summary>
        protected int refID = -1;
        protected int ordinal = -1;
        protected AFieldInfo objectReferenced;
        protected List<ITemplateObjectVisual> m_dataObjects = new List<ITemplateObjectVisual>();

        protected uint m_refCount;
        
        #endregion

        #region Public Properties

        public bool IsReferenceField 
        {
            get { return (refID != -1); }
        }
        public int ReferenceID
        {
            get { return refID; }
        }
        public AFieldInfo ReferencedObject
        {
            get { return objectReferenced; }
            set { objectReferenced = value; }
        }
        public ReadOnlyCollection<ITemplateObjectVisual> DataObjects
        {
            get { return m_dataObjects.AsReadOnly(); }
        }
        public uint ReferenceCount
        {
            set { m_refCount = value; }
            get { return m_refCount; }
        }

        #endregion

        #region Public Member Functions

        public override int FromBuffer(byte[] inBuffer)
        {
            int i = base.FromBuffer(inBuffer);
            if (i == -1)
            {
                return -1;
            }

            // i starts after the drawing-object data; each int takes 4 bytes, so a 5.1 file
            // consumes 4+4+1+4+4+2 = 19 bytes in this method.
            maxSize = ACardDefs.GetBufferData<int>(inBuffer, i);
            i += sizeof(int);

            minSize = ACardDefs.GetBufferData<int>(inBuffer, i);
            i += sizeof(int);

            bSend = ((inBuffer[i] == 0) ? false : true);
            ++i;

            if (m_fileHeader.IsVersionOrAfter(5, 1))
            {
                refID = ACardDefs.GetBufferData<int>(inBuffer, i);
                i += sizeof(int);

                ordinal = ACardDefs.GetBufferData<int>(inBuffer, i);
                i += sizeof(int);
            }
            if (m_fileHeader.IsVersionOrAfter(5, 0))
            {
                // These two bytes are consumed to keep i in step with the 5.0 layout; their values
                // are not stored.
                byte bFormulaType = inBuffer[i++];
                byte bDCM = inBuffer[i++];
            }

            m_bufferLength = i;

            return i;
        }
        public override ITemplateObjectVisual ToTemplateObject()
        {
            return base.ToTemplateObject();
        }
        /// <summary>
        /// Uses this field's DataFieldManager and asks for a generated field name.
        /// </summary>
        public ITemplateObjectVisual CreateStaticTextTemplateObject(string str)
        {
            return CreateStaticTextTemplateObject(DataFieldManager, str, true);
        }

        #endregion

        public static ITemplateObjectVisual CreateStaticTextTemplateObject( DataFieldManager dataFieldManager
                                                                          , string str
                                                                          , bool generateFieldName )
        {
            TemplateObjectText txt = new TemplateObjectText();
            txt.Visibility = FieldVisibility.Hidden;

            if (generateFieldName == false)
            {
                txt.FieldName = String.Empty;
            }
            else 
            {
                // For str "ID" the name is the label prefix resource followed by "_ID", while a
                // blank or whitespace str uses the prefix alone; with a manager the name is made
                // unique, otherwise it is used as is.
                string fieldName = String.IsNullOrWhiteSpace(str) == true ? ELBETO.AsureID.Core.Properties.Resources.FieldPrefixTextLabel : String.Format("{0}_{1}", ELBETO.AsureID.Core.Properties.Resources.FieldPrefixTextLabel, str);

                // really not even needed to use field names, but for conversion, to uniquely id the field, store the name
                txt.FieldName = dataFieldManager != null ? dataFieldManager.CreateUniqueFieldName(fieldName, 0u) : fieldName;
            }

            txt.LabelText = str;

            return txt;
        }
    }
}
