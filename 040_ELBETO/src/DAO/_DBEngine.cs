using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace DAO
{
    /// <summary>
    /// The interop type of DAO's engine, built in stubs/AccessEngine: the GUID must match DAO's engine interface, or casts to it fail.
    /// </summary>
    [CompilerGenerated, Guid("00000021-0000-0010-8000-00AA006D2EA4"), DefaultMember("Workspaces")]
    [ComImport]
    public interface _DBEngine : _DAO
    {
        [DispId(0)]
        Workspaces Workspaces
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0)]
            get;
        }
        /// <summary>
        /// Omitted optional arguments reach DAO as missing VARIANTs. DstName must not already
        /// exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000A)]
        void CompactDatabase([In, MarshalAs(UnmanagedType.BStr)] string SrcName, [In, MarshalAs(UnmanagedType.BStr)] string DstName, [Optional, In, MarshalAs(UnmanagedType.Struct)] object DstLocale, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Options, [Optional, In, MarshalAs(UnmanagedType.Struct)] object SrcLocale);
    }
}
