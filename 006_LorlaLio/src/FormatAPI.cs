using System;
using System.Runtime.InteropServices;
using ELBETO.iDirector;


namespace LorlaLio
{
    /// <summary>
    /// Wrapper for dir format parser dll
    /// </summary>
    class FormatAPI
    {
        #region Dll Direct API-declaration
        // returns how many fmt definition given
        [DllImport("IDirFMTParser.dll")]
        public extern static int DirLoadDirFiles(string folder, bool bCorp1K);

        // check if above definitions match the given data
        [DllImport("IDirFMTParser.dll", CharSet = CharSet.Auto)]
        public extern static int DirDetectFmt(byte[] pData, int nSize, bool bSentinalBit, int iCurFmt);

        /// <summary>
        /// Returns a pointer to a native ANSI string; use DirGetFmtNameSafe to get a managed copy.
        /// </summary>
        [DllImport("IDirFMTParser.dll", CharSet = CharSet.Auto)]
        internal extern static IntPtr DirGetFmtName(int iFmt);

        [DllImport("IDirFMTParser.dll", CharSet = CharSet.Auto)]
        internal extern static IntPtr DirGetFmtHCode(int iFmt);

        // given format X, returns number of data fields Y
        [DllImport("IDirFMTParser.dll", CharSet = CharSet.Auto)]
        public extern static int DirGetNumFields(int iFmt);

        // given format X and data field Y, returns the name(in string buffer ,e.g. FacilityCode) of data field Y
        [DllImport("IDirFMTParser.dll", CharSet = CharSet.Auto)]
        internal extern static IntPtr DirGetFieldName(int iFmt, int iField);

        // given format and card data, return whether the pattern matchs the given card
        [DllImport("IDirFMTParser.dll", CharSet = CharSet.Auto)]
        public extern static bool DirCheckPattern(int iFmt, byte[] data, int len);

        // returns the value of the given format field
        [DllImport("IDirFMTParser.dll", CharSet = CharSet.Auto)]
        public extern static uint DirGetFieldValue(int iFmt, int iField, byte[] data, int len);

        //PLUS card format changes
        [DllImport("IDirFMTParser.dll", CharSet = CharSet.Auto)]
        public extern static int DirGetNumFormats();

        [DllImport("IDirFMTParser.dll", CharSet = CharSet.Auto)]
        public extern static int DirGetCardNumIndex(int iFmt);

        [DllImport("IDirFMTParser.dll", CharSet = CharSet.Auto)]
        public extern static int DirMakeFormat(int iFmt, long[] pValues, int nNumValues, byte[] data, int datalen);
        #endregion

        #region Secondary safe-API declaration
        
        /// <summary>
        /// The Safe wrappers copy native ANSI strings into managed strings, giving null for a null
        /// pointer.
        /// </summary>
        public static string DirGetFieldNameSafe(int iFmt, int iField)
        {
            return (Marshal.PtrToStringAnsi(DirGetFieldName(iFmt, iField)));
        }

        public static string DirGetFmtNameSafe(int iFmt)
        {
            return (Marshal.PtrToStringAnsi(DirGetFmtName(iFmt)));
        }

        public static string DirGetFmtHCodeSafe(int iFmt)
        {
            return (Marshal.PtrToStringAnsi(DirGetFmtHCode(iFmt)));
        }

        public static int FindFormat(string fmtName)
        {
            // Counts the formats known to the DLL; this excludes the EFI formats held in Format.
            int nCount = DirGetNumFormats();

            for (int i = 0; i < nCount; i++)
                if (DirHelper.EqualString(DirGetFmtNameSafe(i), fmtName))
                    return i;

            return -1;
        }

        /// <summary>
        /// H codes are compared exactly, unlike names, which go through DirHelper.EqualString.
        /// </summary>
        public static int FindFormatByHCode(string fmtHCode)
        {
            int nCount = DirGetNumFormats();
            for (int i = 0; i < nCount; i++)
                if (DirGetFmtHCodeSafe(i) == fmtHCode)
                    return i;
            return -1;
        }
        #endregion
    }
}
