/*
 * Declares a sequential interop struct holding one X and Y coordinate pair.
 */
using System.Runtime.InteropServices;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.TemplateConversion
{
    #region old header defines, classes and struct
    [StructLayout(LayoutKind.Sequential)]
    public struct XY
    {
        /// <summary>
        /// Both fields marshal as 4-byte integers, so the struct spans 8 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        public uint X;
        [MarshalAs(UnmanagedType.I4, SizeConst = 4)]
        public uint Y;
    }
    #endregion
}
