using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.TemplateConversion
{
    #region Old Templates Stuff

    /*
     * Old Asure ID ATP code follows.
     */

    // Enums

    public enum OldCardType
    {
        CR80 = 0,
        CR90,
        CR100,
        CUSTOM
    }

    public enum OldOrientation
    {
        LANDSCAPRE = 0,
        PORTRAIT
    }

    public enum OldPage
    {
        FRONT_PAGE = 0,
        BACK_PAGE
    }

    public enum OldAFITypes
    {
        LOGO = 0,	/* logo bitmap */
        PHOTO = 1,	/* [portrait]-photo bitmap */
        SIGNATURE = 2,	/* [holder]-signature bitmap */
    };

    public enum Module
    {
        Unknown = 0,
        FileHeader,
        AfInfo,
        ObjectData
    }

    /// <summary>
    /// Warnings will just produce a warning in the list of errors. Minor warnings
    /// will cause template to be unreadable, but the remaining of the ATP will be fine.
    /// Major errors will possibly cause all the ATP failing to be unreadable.
    /// </summary>
    public enum ErrorSeverity
    {
        Unknown = 0,
        Warning,
        Minor,
        Major,
        TemplateCorrupt,
        VersionMismatch
    }

    [StructLayout(LayoutKind.Sequential, Size = 60)]
    public unsafe struct LOGFONT
    {
        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        private int lfHeight;
        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        private int lfWidth;
        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        private int lfEscapement;
        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        private int lfOrientation;
        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        private int lfWeight;
        [MarshalAs(UnmanagedType.I1, SizeConst = 1)]
        private byte lfItalic;
        [MarshalAs(UnmanagedType.I1, SizeConst = 1)]
        private byte lfUnderline;
        [MarshalAs(UnmanagedType.I1, SizeConst = 1)]
        private byte lfStrikeOut;
        [MarshalAs(UnmanagedType.I1, SizeConst = 1)]
        private byte lfCharSet;
        [MarshalAs(UnmanagedType.I1, SizeConst = 1)]
        private byte lfOutPrecision;
        [MarshalAs(UnmanagedType.I1, SizeConst = 1)]
        private byte lfClipPrecision;
        [MarshalAs(UnmanagedType.I1, SizeConst = 1)]
        private byte lfQuality;
        [MarshalAs(UnmanagedType.I1, SizeConst = 1)]
        private byte lfPitchAndFamily;
        private fixed char lfFaceName[32];
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public unsafe struct UUID
    {
        ulong Data1;
        ushort Data2;
        ushort Data3;
        fixed char Data4[8];
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SYSTEMTIME
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;         // DoW compat
        public ushort wDay;
        public ushort wHour;              // DoW compat
        public ushort wMinute;            // DoW compat
        public ushort mSecond;            // DoW compat (seconds)
        public ushort mMilliseconds;      // DoW compat
    };

    /// <summary>
    /// This structure maps to AFInfo type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct AFInfo
    {
        /// <summary>
        /// AFieldClassInfo enum type
        /// </summary>
        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        public int type;

        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        public int order;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ACardDefs.AFINFO_NAME_MAX)]
        public string name;

        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        public int DBtype;

        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        public int size;

        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        public int offset;

        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        public int reserved;
    }

    public enum WCADAttrTypes
    {
        NOTHING = 0,
        aLINE,
        aRECT,
        aRoundRect,
        AEllipse,
        aARC,
        aPOLY,
        GRAPHattr = 15,
        aFRAME = (1 << 24),
        aFILL = (1 << 28),
        aCONDITION = (1 << 31),
        aHIDE = (1 << 29),
        aDELETED = (1 << 30),
        aCONDITION2 = (1 << 26),
        withTEXT = (1 << 25)
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct WangString
    {
        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        public Int32 length;
        public String str;
    }

    #endregion

    public class TemplateConversion
    {
        ATPFileHeader m_FileHeader;

        CardTemplate m_cardTemplate;
        
        public TemplateErrorList m_templateErrors = new TemplateErrorList();
        #region properties

        public ATPFileHeader FileHeader
        {
            get { return m_FileHeader; }
        }

        public int ErrorCount
        {
            get { return m_templateErrors.Count; }
        }

        public TemplateErrorList TemplateErrors
        {
            get { return m_templateErrors; }
        }

        public bool IsOldVersion
        {
            get
            {
                foreach (TemplateError error in m_templateErrors)
                {
                    if (error.severity == ErrorSeverity.VersionMismatch)
                        return true;
                }
                return false;
            }
        }

        public bool IsCorruptTemplate
        {
            get
            {
                foreach (TemplateError error in m_templateErrors)
                {
                    if (error.severity == ErrorSeverity.TemplateCorrupt)
                        return true;
                }
                return false;
            }
        }
        #endregion
        #region Construction
        public TemplateConversion()
        {
        }
        #endregion

        /// <summary>
        /// Convert an ATP file into Core Data
        /// 
        /// Some errors are for informational purpose. For example, the template diesing uses x and y 
        /// coordinates in bits and later it changes to 1/300 of an inch. An entry will be placed in the 
        /// error list for users to verify if something is wrong with the template design.
        /// 
        /// There is no better source for informing about old versions. This feature was needed for informing 
        /// template designer to repeat the positions of user fields on the card. So we need this Error List!
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public CardTemplate FromFile(string fileName)
        {
            FileStream fs;
            try { fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read); }
            catch (Exception e)
            {
                e.Message.ToString();
                return null;
            }
            return FromFileStream(fs);
        }

        /// <summary>
        /// Convert an ATP file into CardTemplate
        /// 
        /// Some errors are for informational purpose. For example, the template diesing uses x and y 
        /// coordinates in bits and later it changes to 1/300 of an inch. An entry will be placed in the 
        /// error list for users to verify if something is wrong with the template design.
        /// 
        /// There is no better source for informing about old versions. This feature was needed for informing 
        /// template designer to repeat the positions of user fields on the card. So we need this Error List!
        /// </summary>
        /// <param name="fileStream"></param>
        /// <returns></returns>
        public CardTemplate FromFileStream(FileStream fileStream)
        {
            AsTemplateDesign retVal = new AsTemplateDesign();
            int length = (int)fileStream.Length;
            byte[] buffer = new byte[length];
            fileStream.Read(buffer, 0, length);
            CardTemplate retVal1 = FromBuffer(buffer);
            fileStream.Close();
            return retVal1;
        }

        /// <summary>
        /// Note. There are many points in code below returning null instead of CardTemplate. This is ok.
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public CardTemplate FromBuffer(byte[] buffer)
        {
            int offset;
            AFInfo[] afInfoArray;
            int i;
            List<WCadObjectInfo> frontAFieldList;
            List<WCadObjectInfo> backAFieldList;
            List<WCadObjectInfo> fullAFieldList;
            List<WCadObjectInfo> currentList;
            int currentOffset;
            bool noOffsetSet;


            m_cardTemplate = new CardTemplate();

            if (buffer == null)
                return null;

            // Offset at which objects data starts.
            // Verify if we have offsets or length for each object. If not we cannot read the file.

            offset = 0;


            // Read Header
            byte[] buff = new byte[ACardDefs.ATP_HEADER_SIZE];
            // The header fills the first 1024 bytes; object field descriptors start right after
            // it, so the offset advances by that fixed block size whatever the marshalled size of
            // ATPFileHeader is.
            ATPFileHeader sATPFileHeader = ACardDefs.GetBufferData<ATPFileHeader>(buffer, offset);
            offset += ACardDefs.ATP_HEADER_SIZE;

            // Verify header
            // reserved should be 0!
            // We will handle old header in a different function. If version is not after 5.0 we are off!
            if (sATPFileHeader.reserved != 0 || sATPFileHeader.header != "Asure ID template version 4")
            {
                return FromBufferOld(buffer);
            }
            if (!sATPFileHeader.IsVersionOrAfter(5, 0))
            {
                return FromBufferOld(buffer);
            }
            // m_FileHeader is set only on this path; CreateObject hands it to every object, so it
            // must be assigned before any object is read.
            m_FileHeader = sATPFileHeader;


            m_cardTemplate.TableName = sATPFileHeader.name;
            m_cardTemplate.TemplateName = sATPFileHeader.name;


            // Create the Card (and add panels)
            // Most templates will have only one card.
            CardTemplate.Card newCard = new CardTemplate.Card(m_cardTemplate, ConvertCardSize(sATPFileHeader.card_type),
                ConvertOrientation(sATPFileHeader.orientation), CardNumberOfSides.SIDE2);
            // Panel 0 on each side is where static text, barcode supplements and ordinary objects
            // are added later, so these panels must exist before the object loop.
            newCard.FrontSide.Panels.Add(new CardTemplate.CardPanel(newCard.FrontSide, PanelType.Panel));
            newCard.BackSide.Panels.Add(new CardTemplate.CardPanel(newCard.BackSide, PanelType.Panel));

            // Width and height from the header are used only for a custom card size (old CUSTOM,
            // value 3); the standard sizes keep their built-in dimensions.
            if (newCard.CardSize == CardSize.USER1)
            {
                Size newSize = new Size(sATPFileHeader.width, sATPFileHeader.height);
                newCard.CustomCardSize = newSize;
            }

            newCard.Orientation = ConvertOrientation(sATPFileHeader.orientation);


            

            // Sized to the whole buffer although only sizeOfAFInfo bytes are copied into it per
            // descriptor; each descriptor overwrites the front of it.
            byte[] afBuffer = new byte[buffer.Length];   // This one will be used for each AFInfo buffer. 
            // We want to manipulate the same buffer without initializing it constantly.

            int sizeOfAFInfo = Marshal.SizeOf(typeof(AFInfo));

            // The AFInfo list and the data length that follows it must fit into the buffer.
            if (sATPFileHeader.numFields < 0 ||
                (long)sATPFileHeader.numFields * sizeOfAFInfo + 4 > (long)buffer.Length - offset)
            {
                m_templateErrors.Add(new TemplateError(ErrorSeverity.TemplateCorrupt,
                                                    Module.AfInfo,
                                                    "Template Corrupt",
                                                    "Template Object Fields are out of range",
                                                    ""));
                return null;
            }


            // Deserialize AFInfo list
            // This will offset the buffer
            afInfoArray = new AFInfo[sATPFileHeader.numFields];
            for (i = 0; i < sATPFileHeader.numFields; i++)
            {
                // Copy buffer data into local buffer. We do this so that the buffer reads from scratch.
                Buffer.BlockCopy(buffer, offset, afBuffer, 0, sizeOfAFInfo);
                // Each descriptor is read from offset 0 of the scratch buffer rather than straight
                // from the main buffer at the running offset.
                afInfoArray[i] = ACardDefs.GetBufferData<AFInfo>(afBuffer, 0);
                offset += sizeOfAFInfo;
            }

            // wCadBytes Read objedts
            int lenghtOfData = ACardDefs.GetBufferData<int>(buffer, offset);
            if (lenghtOfData == 0)
            {
                // No data
                return null;
            }
            offset += 4;

            // offset from this point is where our data starts.
            int dataOffset = offset;

            // Lets start loading our objects.
            frontAFieldList = new List<WCadObjectInfo>();
            backAFieldList = new List<WCadObjectInfo>();
            fullAFieldList = new List<WCadObjectInfo>();

            // currentOffset tracks where the next object is expected, relative to dataOffset, and
            // is compared with each descriptor's stored offset.
            currentOffset = 0;
            noOffsetSet = false;
            for (i = 0; i < afInfoArray.Length; i++)
            {
                AFInfo afInfo = afInfoArray[i];
                int objOffset = 0;
                if (afInfo.type == (int)AFieldClassInfo.UNKNOWN)
                    continue;
                // Offset must be the same as calculated (summing unused vars like reserved
                if (afInfo.offset != -1)
                {
                    objOffset = afInfo.offset;
                    // A stored offset different from the expected one is only a warning; reading
                    // continues from the stored offset, and the warning names the previous field
                    // since its length was likely misjudged.
                    if (objOffset != currentOffset)
                    {
                        string lastAFName = "";
                        if (i > 0)
                            lastAFName = afInfoArray[i - 1].name;
                        m_templateErrors.Add(new TemplateError(ErrorSeverity.Warning, Module.ObjectData, lastAFName,
                            "Object size mismatch", sATPFileHeader.version.ToString()));
                        currentOffset = objOffset;
                    }
                }
                else
                {
                    // The ATP version is so low there is no object size used
                    noOffsetSet = true;
                    objOffset = currentOffset;
                    m_templateErrors.Add(new TemplateError(ErrorSeverity.Major,
                                                        Module.AfInfo,
                                                        afInfo.name,
                                                        "No object length set",
                                                        ""));
                    // For now skip this objects - it is old
                    continue;
                }

                int lenght = 0;

                // Next object offset is the lenght of current object
                if (!noOffsetSet && i + 1 < afInfoArray.Length)
                {
                    lenght = afInfoArray[i + 1].offset - objOffset;
                }
                else
                {
                    lenght = buffer.Length - (objOffset + dataOffset);
                }
                // A zero or negative length is reported but the loop still falls through to the
                // next descriptor without creating an object.
                if (lenght <= 0)
                {
                    m_templateErrors.Add(new TemplateError(ErrorSeverity.Major,
                                                        Module.ObjectData,
                                                        afInfo.name,
                                                        "No buffer data available",
                                                        ""));
                }
                else if (objOffset < 0 || (long)lenght + dataOffset + objOffset > buffer.Length)
                {
                    m_templateErrors.Add(new TemplateError(ErrorSeverity.TemplateCorrupt,
                                                        Module.AfInfo,
                                                        afInfo.name,
                                                        "Template Object Fields are out of range",
                                                        ""));
                    continue;
                }
                else
                {
                    byte[] individualObjBuff = new byte[lenght];
                    // Copy entire object buffer 
                    Buffer.BlockCopy(buffer, (dataOffset + objOffset), individualObjBuff, 0, lenght);

                    // Create an object to hold data
                    WCadObjectInfo newObject = CreateObject(afInfo, individualObjBuff);
                    // Unsupported field types are reported as Minor and skipped; the rest of the
                    // template is still converted.
                    if (newObject == null)
                    {
                        AFieldClassInfo afType = (AFieldClassInfo)afInfo.type;
                        string objName = afType.ToString();
                        string objText = "Don't know how to create object type ";
                        objText += objName;

                        m_templateErrors.Add(new TemplateError(ErrorSeverity.Minor,
                                                            Module.ObjectData,
                                                            objName,
                                                            objText,
                                                            ""));
                    }
                    else
                    {
                        // Increase offset for next field - only if we actually used the object
                        if (newObject.Length >= 0)
                        {
                            currentOffset += newObject.Length;
                            // Offset must acount for data precedding size
                            currentOffset += 4;
                        }

                        // System fields will have no position and we'll skip them.
                        if (!IsObjectSystemField(newObject.Name))
                        {
                            if (newObject.OnPage == OldPage.FRONT_PAGE)
                                currentList = frontAFieldList;
                            else
                                currentList = backAFieldList;
                            currentList.Add(newObject);
                            fullAFieldList.Add(newObject);
                        }
                    }
                }
            }

            // Our objects have list of specific ITemplateObjects to be used with newer framework.
            // Optimize objects where we can link complex objects into object list. Use reference fields to do so.
            foreach (WCadObjectInfo oi in fullAFieldList)
            {
                // The first invalid object stops linking and returns the template without the
                // card, so the caller gets a template with no cards.
                if (!oi.IsValidObject)
                {
                    // FromFile would have reported the error - we exit and return already built template.
                    return m_cardTemplate;
                }

                if (typeof(AFieldInfo).IsInstanceOfType(oi))
                {
                    AFieldInfo fieldInfo = (AFieldInfo)oi;
                    // Links a reference field to the field whose Order equals its ReferenceID;
                    // only the first match is taken, and ReferenceCount counts how many objects
                    // use the target.
                    if (fieldInfo.IsReferenceField)
                    {
                        foreach (WCadObjectInfo refObj in fullAFieldList)
                        {
                            if (typeof(AFieldInfo).IsInstanceOfType(refObj))
                            {
                                AFieldInfo refField = (AFieldInfo)refObj;
                                if (refField.Order == fieldInfo.ReferenceID)
                                {
                                    fieldInfo.ReferencedObject = refField;
                                    refField.ReferenceCount++;
                                    break;
                                }
                            }
                        }
                    }

                    #region optimize barcodes
                    if (typeof(AFieldBarcodeInfo).IsInstanceOfType(fieldInfo))
                    {
                        AFieldBarcodeInfo barCodeInfo = (AFieldBarcodeInfo)fieldInfo;
                        if (typeof(AFieldBarcodeTALInfo).IsInstanceOfType(fieldInfo))
                        {
                            AFieldBarcodeTALInfo barTalInfo = (AFieldBarcodeTALInfo)fieldInfo;
                            // The supplement text of a linear barcode becomes a separate static
                            // text object on the barcode's page.
                            if (barTalInfo.m_supplement.Length > 0)
                            {
                                ITemplateObjectVisual edo = CreateStaticTextTemplateObject(barTalInfo.m_supplement);
                                if (fieldInfo.OnPage == OldPage.FRONT_PAGE)
                                    newCard.FrontSide.Panels[0].Add(edo);
                                else
                                    newCard.BackSide.Panels[0].Add(edo);
                            }
                        }

                        SetFieldsGroupInfo(barCodeInfo.m_fieldsGroup, newCard, fullAFieldList, fieldInfo.OnPage == OldPage.FRONT_PAGE);
                    }
                    #endregion

                    #region optimize magnetic stripe
                    if (typeof(AFieldMagstripeInfo).IsInstanceOfType(fieldInfo))
                    {
                        AFieldMagstripeInfo magInfo = (AFieldMagstripeInfo)fieldInfo;

                        foreach (AFieldsGroupInfo afield in magInfo.m_fieldsGroupArray)
                        {
                            SetFieldsGroupInfo(afield, newCard, fullAFieldList, magInfo.OnPage == OldPage.FRONT_PAGE); 
                        }
                    }
                    #endregion

                    #region optimize condition fields
                    if (typeof(AFieldConInfo).IsInstanceOfType(fieldInfo))
                    {
                        AFieldConInfo conInfo = (AFieldConInfo)fieldInfo;

                        SetFieldsGroupInfo(conInfo.FieldsGroupInfo, newCard, fullAFieldList, conInfo.OnPage == OldPage.FRONT_PAGE);
                    }
                    #endregion

                }

                // Optimize conditional fields.
                if (oi.IsConditionalField)
                {
                    if (oi.Condition != null)
                    {
                        int conditionFieldID = oi.Condition.m_iField;
                        foreach (WCadObjectInfo refObj in fullAFieldList)
                        {
                            if (typeof(AFieldDataInfo).IsInstanceOfType(refObj))
                            {
                                AFieldDataInfo refField = (AFieldDataInfo)refObj;
                                if (refField.Order == conditionFieldID)
                                {
                                    oi.Condition.m_pField = refField;
                                }
                            }
                        }
                    }
                }
            }

            // Optimize con fields. Where the fields are not printable we need a flag to inform the object that it should exclude
            // those fields from printed layout.
            foreach (WCadObjectInfo oi in fullAFieldList)
            {
                if (typeof(AFieldConInfo).IsInstanceOfType(oi))
                {
                    AFieldConInfo conInfo = (AFieldConInfo)oi;
                    foreach (AFieldsGroupItem fg in conInfo.FieldsGroupInfo.Fields)
                    {
                        if (fg.pField != null)  // Field can be a string field (type = 0)
                        {
                            AFieldInfo fieldInfo = fg.pField;
                            if (fieldInfo.ReferenceCount == 1 &&
                                fieldInfo.IsPrintable == false)
                            {
                                fieldInfo.Exlude = true;
                            }
                        }
                    }
                }
            }

            // CAD objects' rules has been optimized. So they are included into fieldsInfoList as non existing.
            // So we go only through non CAD objects list. The others are included into a list.
            foreach (WCadObjectInfo afieldItem in frontAFieldList)
            {
                if (!afieldItem.Exlude)
                {
                    ITemplateObjectVisual edo = afieldItem.TemplateObject;
                    if (edo != null)
                    {
                        if (edo.GetType() == typeof(TemplateObjectBackground))
                        {
                            newCard.FrontSide.BackgroundObjects.Add((TemplateObjectBackground)edo);
                        }
                        else
                            newCard.FrontSide.Panels[0].Add(edo);
                    }
                }
            }

            // We don't need back page if not used
            if (backAFieldList.Count == 0)
                newCard.CardNumberOfSides = CardNumberOfSides.SIDE1;
            else
            {
                newCard.CardNumberOfSides = CardNumberOfSides.SIDE2;

                foreach (WCadObjectInfo afieldItem in backAFieldList)
                {
                    if (!afieldItem.Exlude)
                    {
                        ITemplateObjectVisual edo = afieldItem.TemplateObject;
                        if (edo != null)
                        {
                            if (edo.GetType() == typeof(TemplateObjectBackground))
                            {
                                newCard.BackSide.BackgroundObjects.Add((TemplateObjectBackground)edo);
                            }
                            else
                                newCard.BackSide.Panels[0].Add(edo);
                        }
                    }
                }
            }
            m_cardTemplate.Cards.Add(newCard);
            return m_cardTemplate;
        }
        /// <summary>
        /// When we have to create a new object via script we need to create internal data for field
        /// in order to display and print the data. We do this in a consistent way.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public ITemplateObjectVisual CreateStaticTextTemplateObject(string str)
        {
            // Passes the template's DataFieldManager when there is one, otherwise null.
            return AFieldInfo.CreateStaticTextTemplateObject((this.m_cardTemplate != null && this.m_cardTemplate.DataFieldManager != null) ? this.m_cardTemplate.DataFieldManager : null,
                str, true);    
        }
        /// <summary>
        /// For each group item a nonzero bField links to the field whose Order equals iField and
        /// raises its ReferenceCount; a zero bField means the item is literal text, added as static
        /// text on the chosen page.
        /// </summary>
        private void SetFieldsGroupInfo(

                AFieldsGroupInfo aFieldsGroupInfo, 
                CardTemplate.Card newCard, 
                List<WCadObjectInfo> fullList,
                bool putOnFrontPage)
        {
            if (aFieldsGroupInfo != null)
            {
                foreach (AFieldsGroupItem fg in aFieldsGroupInfo.Fields)
                {
                    if (fg.bField != 0)
                    {
                        // Used field
                        int fieldOrder = fg.iField;

                        foreach (WCadObjectInfo refObj in fullList)
                        {
                            if (typeof(AFieldInfo).IsInstanceOfType(refObj))
                            {
                                AFieldInfo refField = (AFieldInfo)refObj;
                                if (refField.Order == fieldOrder)
                                {
                                    fg.pField = refField;
                                    refField.ReferenceCount++;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Static text
                        ITemplateObjectVisual edo = CreateStaticTextTemplateObject(fg.str);
                        if (putOnFrontPage)
                            newCard.FrontSide.Panels[0].Add(edo);
                        else
                            newCard.BackSide.Panels[0].Add(edo);
                    }
                }
            }
        }

        
        #region Object creation (factory)

        /// <summary>
        /// This one is used when we won't to update internal fieldInfo structure,
        /// so we would like to serialize objects.
        /// </summary>
        /// <param name="afInfo"></param>
        /// <param name="buffer"></param>
        /// <returns></returns>
        WCadObjectInfo CreateObject(AFInfo afInfo, byte[] buffer)
        {
            // Also copies the object's own errors into this converter's list; the type-only
            // overload does not, so it should be reached through this one.
            WCadObjectInfo newObj = CreateObject((AFieldClassInfo)afInfo.type, buffer);
            if (newObj == null)
                return null;
            newObj.FieldInfo = afInfo;      // Save afInfo for further use

            // Copy object errors
            if (newObj.ErrorCount > 0)
            {
                foreach (TemplateError e in newObj.Errors)
                {
                    m_templateErrors.Add(e);
                }
            }
            return newObj;
        }

        /// <summary>
        /// This one creates the object and reads data from a buffer.
        /// 
        /// There is no setAfInfo here and not a safe place to leave this function
        /// without checking for Errors. Copying errors will not get done if we simply return!
        /// 
        /// See the other CreateObject with two parameters.
        /// </summary>
        /// <param name="aFieldClassInfo"></param>
        /// <param name="buffer"></param>
        /// <returns></returns>
        WCadObjectInfo CreateObject(AFieldClassInfo aFieldClassInfo, byte[] buffer)
        {
            WCadObjectInfo newObj = null;

            // Do not create any system fields
            switch (aFieldClassInfo)
            {
                case AFieldClassInfo.BARCODE:
                    newObj = new AFieldBarcodeInfo();
                    break;
                case AFieldClassInfo.BARCODE_DS:
                    newObj = new AFieldBarcodeDSInfo();
                    break;
                case AFieldClassInfo.BARCODE_LINEAR:
                    newObj = new AFieldBarcodeTALInfo();
                    break;
                case AFieldClassInfo.BARCODE_PDF:
                    newObj = new AFieldBarcodePDFInfo();
                    break;
                case AFieldClassInfo.BINARY:
                    newObj = new AFieldBinaryInfo();
                    break;
                case AFieldClassInfo.DOC:
                    newObj = new AFieldDocumentData();
                    break;
                case AFieldClassInfo.LABEL:
                    newObj = new AFieldLabelInfo();
                    break;
                case AFieldClassInfo.RICHTEXT_LABEL:
                    newObj = new AFieldRichTextLabelInfo();
                    break;
                case AFieldClassInfo.LIST:
                    newObj = new AFieldListInfo();
                    break;
                case AFieldClassInfo.MAGSTRIPE:
                    newObj = new AFieldMagstripeInfo();
                    break;
                case AFieldClassInfo.NUMBER:
                    newObj = new AFieldNum64Info();
                    break;
                case AFieldClassInfo.NUMBER64:
                    newObj = new AFieldNum64Info();
                    break;
                case AFieldClassInfo.OBJ:
                    newObj = new WCadObjectInfo();
                    break;
                case AFieldClassInfo.PASSWORD:
                    newObj = new AFieldPasswordInfo();
                    break;
                case AFieldClassInfo.PHOTO:
                    newObj = new AFieldImageInfo();
                    break;
                case AFieldClassInfo.SIGNATURE:
                    newObj = new AFieldImageInfo();
                    break;
                case AFieldClassInfo.TEXT:
                    newObj = new AFieldTextInfo();
                    break;
                case AFieldClassInfo.BOOL:
                    newObj = new AFieldBoolInfo();
                    break;
                case AFieldClassInfo.IMAGE:
                    newObj = new AFieldImageInfo();
                    break;
                case AFieldClassInfo.BK:
                    newObj = new AFieldBKData();
                    break;
                case AFieldClassInfo.DATE:
                    newObj = new AFieldDateInfo();
                    break;
                case AFieldClassInfo.CON:
                    newObj = new AFieldConInfo();
                    break;

                default:
                    return newObj;
            }
            if (newObj == null)
                return null;

            // NUMBER and NUMBER64 share one class and the old 32-bit type is recorded as NUMBER64.
            newObj.ClassInfo = (aFieldClassInfo == AFieldClassInfo.NUMBER) ? AFieldClassInfo.NUMBER64 : aFieldClassInfo;
            newObj.FileHeader = this.m_FileHeader;
            newObj.DataFieldManager = this.m_cardTemplate.DataFieldManager;
            // Read rest of the data from buffer.
            if (newObj.FromBuffer(buffer) == -1)
            {
                m_templateErrors.Add(new TemplateError(ErrorSeverity.TemplateCorrupt,
                                                    Module.ObjectData,
                                                    newObj.FieldInfo.name,
                                                    "Error reading object data, corrupt template",
                                                    ""));
                return newObj;
            }

            return newObj;
        }
        #endregion

        /// <summary>
        /// There are some system fields, that are part of every template. And we do not care 
        /// about them at all - we should not transfer or save any information for those fields.
        /// We can check for them here.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        bool IsObjectSystemField(string fieldName)
        {
            if (fieldName == null)
                return false;

            if (fieldName == "RecordID"
                || fieldName == "Status"
                || fieldName == "Date Voided"
                || fieldName == "Voided By"
                || fieldName == "Print Count"
                || fieldName == "Printed By"
                || fieldName == "Date Created"
                || fieldName == "Created By"
                || fieldName == "Date Modified"
                || fieldName == "Modified By"
                || fieldName == "Sent Count"
                || fieldName == "Date Sent"
                || fieldName == "Sent By"
                || fieldName == "Transaction ID"
                || fieldName == "Server Address"
                || fieldName == "RecordID on Server"
                || fieldName == "Status"
                || fieldName == "Date Printed")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Load a template in the old format. We do not read anything. Create an error to inform user.
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        CardTemplate FromBufferOld(byte[] buffer)
        {
            CardTemplate retVal = new CardTemplate();
            bool oldVersion = false;
            bool Corrupted = false;

            int x = ACardDefs.GetBufferData<int>(buffer, 0);
            if (x == 0)
            {
                // Here we have to interpret bytes correctly
                ATPFileHeader sATPFileHeader = ACardDefs.GetBufferData<ATPFileHeader>(buffer, 0);
                if (sATPFileHeader.header.Length == 0)
                {
                    Corrupted = true;
                }
                else if (sATPFileHeader.header == "Asure ID template version 4")
                {
                    oldVersion = true;
                }
                else
                {
                    Corrupted = true;
                }
            }
            else if (x == 1024)
            {
                // Versions 1 - 3 will have an empy first block (1024 bytes)
                oldVersion = true;
            }
            else if (x < 0)
            {
                Corrupted = true;
            }
            else if (x >> 24 <= 4)
            {
                oldVersion = true;
            }
            else
            {
                Corrupted = true;
            }
            if (Corrupted)
            {
                m_templateErrors.Add(new TemplateError(ErrorSeverity.TemplateCorrupt,
                                                Module.FileHeader,
                                                "Template Corrupt",
                                                "Corrupt File or version older than 4",
                                                ""));
            }
            if (oldVersion)
            {
                m_templateErrors.Add(new TemplateError(ErrorSeverity.VersionMismatch,
                                                Module.FileHeader,
                                                "Version Error",
                                                "Template version not supported",
                                                m_FileHeader.version.ToString()));
            }
            return retVal;
        }

        #region Common functions

        /// <summary>
        /// Converts the card size from old template format to the new one.
        /// </summary>
        /// <param name="cardSize"></param>
        /// <returns></returns>
        public static CardSize ConvertCardSize(int cardSize)
        {
            switch (cardSize)
            {
                case 0:
                    return CardSize.CR80;
                case 1:
                    return CardSize.CR90;
                case 2:
                    return CardSize.CR100;
                case 3:
                    return CardSize.USER1;
                default:
                    return CardSize.CR80;
            }
        }
        /// <summary>
        /// Converts the orientation from old template format to the new one.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private static CardOrientation ConvertOrientation(int p)
        {
            switch (p)
            {
                case 0: return CardOrientation.Landscape;
                case 1: return CardOrientation.Portrait;
                default: return CardOrientation.Landscape;
            }
        }
        #endregion
    }
}
