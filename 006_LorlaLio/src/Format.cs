using ELBETO.iDirector;
using ELBETO.iDirector.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ELBETO.PACSFormat;

namespace LorlaLio
{
    /// <summary>
    /// Card Format Definition
    /// </summary>
    public class Format
    {
        private int m_nDerFormatTypes;            // number of given format
        internal int m_iCurIndex;                       // current selected format
        private bool m_bDirty;                    // indiciate whether we need to write back
        private FmtAppDriver m_drv;
        public bool Dirty
        {
            get { return (m_bDirty); }
        }
        List<CDFFileParser> m_pc3Formats = new List<CDFFileParser>();


        public Format(FmtAppDriver drv)
        {
            m_drv = drv;
            init();
        }

        /// <summary>
        /// m_drv stays null with this constructor.
        /// </summary>
        public Format(string fmtName)
        {
            init();
            SetCurFmt(fmtName);
        }

        void init()
        {
            // load the format files from the \DER and \EFI folders under iDirector.NET root
            string derFmtFolder = DirHelper.GetiDirectorNetDir() + "\\DER";
            string efiFmtFolder = DirHelper.GetiDirectorNetDir() + "\\EFI";

            // only load DER formats if the directory is there
            if (Directory.Exists(derFmtFolder))
            {
                // DirLoadDirFiles returns the count of loaded formats; that count is the boundary
                // of the index space, so DER indices must come first.
                m_nDerFormatTypes = FormatAPI.DirLoadDirFiles(derFmtFolder, true);
            }
            
            // only load PC3 formats if the directory is there
            if (Directory.Exists(efiFmtFolder))
            {
                string summary;
                foreach (string file in Directory.EnumerateFiles(efiFmtFolder, "*.EFI"))
                {
                    try
                    {
                        // An unreadable or unparsable EFI file is skipped without notice and takes
                        // no index.
                        m_pc3Formats.Add(FormatUtils.GetFormatInfo(File.ReadAllBytes(file), out summary));
                    }
                    catch { }
                }
            }

            // we have read in nothing
            m_iCurIndex = -1;
        }


        // return the total format count
        public int FormatCount { get { return m_nDerFormatTypes + m_pc3Formats.Count; } }

        // you can use either strings to get all formats to display to the user or use the internal IDs
        // to get all formats you pass in null
        public string[] GetAllFormat(int[] fmtIDs)
        {
            // null lists every loaded format in index order; an array lists only those indices, in
            // the order given.
            if (fmtIDs == null)
            {
                string[] fmts = new string[m_nDerFormatTypes + m_pc3Formats.Count];
                int i;
                for (i = 0; i < m_nDerFormatTypes; i++)
                    fmts[i] = FormatAPI.DirGetFmtNameSafe(i);
                foreach (CDFFileParser parser in m_pc3Formats)
                    fmts[i++] = parser.CustomerName;

                return fmts;
            }
            else
            {
                string[] fmts = new string[fmtIDs.Length];
                for (int i = 0; i < fmtIDs.Length; i++)
                    fmts[i] = (fmtIDs[i] < m_nDerFormatTypes) ? FormatAPI.DirGetFmtNameSafe(fmtIDs[i]) : m_pc3Formats[fmtIDs[i] - m_nDerFormatTypes].CustomerName;

                return fmts;
            }
        }

        /// <summary>
        /// Select the format with the given name
        /// </summary>
        public bool SetCurFmt(string fmtName)
        {
            // Name matching goes through DirHelper.EqualString; when two formats share a name, the
            // lower index wins.
            for (int i = 0; i < m_nDerFormatTypes + m_pc3Formats.Count; i++)
                if (DirHelper.EqualString(((i < m_nDerFormatTypes) ? FormatAPI.DirGetFmtNameSafe(i) : m_pc3Formats[i - m_nDerFormatTypes].CustomerName), fmtName))
                {
                    m_iCurIndex = i;
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Set the current format to the one matching the format code
        /// </summary>
        /// <param name="fmtCode">Format code in hex format (ie. "H10302")</param>
        /// <returns>True if we found a match, false otherwise</returns>
        public bool SetCurFmtByHCode(string fmtCode)
        {
            for (int i = 0; i < m_nDerFormatTypes + m_pc3Formats.Count; i++)
                if (((i < m_nDerFormatTypes) ? FormatAPI.DirGetFmtHCodeSafe(i) : m_pc3Formats[i - m_nDerFormatTypes].CustomerName) == fmtCode)
                {
                    m_iCurIndex = i;
                    return true;
                }

            return false;
        }
        public string GetCurFmtName()
        {
            // An EFI index past the list gives an empty name instead of throwing.
            if(m_iCurIndex >= m_nDerFormatTypes)
                return ((m_iCurIndex - m_nDerFormatTypes < m_pc3Formats.Count) ? m_pc3Formats[m_iCurIndex - m_nDerFormatTypes].CustomerName : "");
            else
                return FormatAPI.DirGetFmtNameSafe(m_iCurIndex);
        }

        public string GetCurFmtHCode()
        {
            // An EFI format uses its customer name as its code, the same value SetCurFmtByHCode matches.
            if (m_iCurIndex >= m_nDerFormatTypes)
                return ((m_iCurIndex - m_nDerFormatTypes < m_pc3Formats.Count) ? m_pc3Formats[m_iCurIndex - m_nDerFormatTypes].CustomerName : "");
            return FormatAPI.DirGetFmtHCodeSafe(m_iCurIndex);
        }

        public bool CheckPattern(byte[] data)
        {
            if (m_iCurIndex < 0)
                throw new IndexOutOfRangeException();

            // Pattern checks exist only for DER formats; EFI formats always give false.
            if (m_iCurIndex >= m_nDerFormatTypes)
                return false;

            return FormatAPI.DirCheckPattern(m_iCurIndex, data, data.Length);
        }

        // for a given format return a list of field names
        public string[] GetFmtFields()
        {
            if (m_iCurIndex < 0)
                throw new IndexOutOfRangeException();

            List<string> list = new List<string>(2);
            if (m_iCurIndex < m_nDerFormatTypes)
            {
                for (int i = 0; i < FormatAPI.DirGetNumFields(m_iCurIndex); i++)
                    list.Add(FormatAPI.DirGetFieldNameSafe(m_iCurIndex, i));
            }
            else if ((m_pc3Formats.Count > 0) && (m_iCurIndex - m_nDerFormatTypes < m_pc3Formats.Count))
            {
                string summary;
                foreach (FormatParameter param in FormatUtils.GetFormatFieldInfo(m_pc3Formats[m_iCurIndex - m_nDerFormatTypes], out summary))
                    list.Add(param.ParamName);
            }
            return list.ToArray();
        }

        // given a field name returns the field index
        public int FindField(string fieldName)
        {
            if (m_iCurIndex < 0)
                throw new IndexOutOfRangeException();

            if (m_iCurIndex < m_nDerFormatTypes)
            {
                int nFields = FormatAPI.DirGetNumFields(m_iCurIndex);
                for (int i = 0; i < nFields; i++)
                    if (DirHelper.EqualString(FormatAPI.DirGetFieldNameSafe(m_iCurIndex, i), fieldName))
                        return i;
            }
            else if ((m_iCurIndex - m_nDerFormatTypes < m_pc3Formats.Count))
            {
                string summary;
                List<FormatParameter> fieldInfo = FormatUtils.GetFormatFieldInfo(m_pc3Formats[m_iCurIndex - m_nDerFormatTypes], out summary);
                for (int i = 0; i < fieldInfo.Count; i++)
                    if (fieldInfo[i].ParamName == fieldName)
                        return i;
            }
            return -1;
        }

        // given a field index a data buffer with the values returns the value of the specified field
        public ulong GetFmtValue(int iField, byte[] data)
        {
            if (m_iCurIndex < 0)
                throw new IndexOutOfRangeException();

            if (m_iCurIndex < m_nDerFormatTypes)
            {
                return FormatAPI.DirGetFieldValue(m_iCurIndex, iField, data, data.Length);
            }
            else if ((m_iCurIndex - m_nDerFormatTypes < m_pc3Formats.Count))
            {
                string summary;
                List<FormatParameter> fieldInfo = FormatUtils.GetFormatFieldInfo(m_pc3Formats[m_iCurIndex - m_nDerFormatTypes], out summary);
                // Field indices outside the EFI field list fall through to 0, and a value of 0 is
                // returned in that case.
                if (fieldInfo.Count > iField)
                    return FormatUtils.ParseFormatDataBytes(data, m_pc3Formats[m_iCurIndex - m_nDerFormatTypes], out summary)[fieldInfo[iField].ParamName];
            }

            return 0;
        }

        // given a field index return the name of the field
        public string GetFieldName(int iField)
        {
            if (m_iCurIndex < m_nDerFormatTypes)
                return FormatAPI.DirGetFieldNameSafe(m_iCurIndex, iField);
            else if (m_iCurIndex - m_nDerFormatTypes < m_pc3Formats.Count)
            {
                string summary;
                List<FormatParameter> fieldInfo = FormatUtils.GetFormatFieldInfo(m_pc3Formats[m_iCurIndex - m_nDerFormatTypes], out summary);
                if (fieldInfo.Count > iField)
                    return fieldInfo[iField].ParamName;
            }
            
            return "";
        }

        // get the index of the card numbner
        public int GetCardNumIndex()
        {
            if (m_iCurIndex < m_nDerFormatTypes)
                return FormatAPI.DirGetCardNumIndex(m_iCurIndex);
            else if (m_iCurIndex - m_nDerFormatTypes < m_pc3Formats.Count)
            {
                string summary;
                List<FormatParameter> fieldInfo = FormatUtils.GetFormatFieldInfo(m_pc3Formats[m_iCurIndex - m_nDerFormatTypes], out summary);
                for (int i = 0; i < fieldInfo.Count; i++)
                    if (fieldInfo[i].IsCardNumber)
                        return i;
            }
            // 0 is also returned when no EFI field is flagged as the card number.
            return 0;
        }
    }

}
