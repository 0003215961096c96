/*
 * Declares a COM coclass that stores numbered fields (text, binary, image and template data),
 * reports space use and field metadata, and renders output as a bitmap file, a memory buffer or a
 * raw VARIANT. Every member is an extern InternalCall that the runtime forwards to the COM object
 * created from the class GUID, so no state lives in managed code. Field contents and licensing
 * state persist inside the component between calls. Many operations come in two shapes: one takes
 * byte field numbers and raw buffers, the other (often A-suffixed or Variant-based) takes int
 * field numbers and VARIANTs. Without PreserveSig, a failing HRESULT surfaces as a COM exception,
 * and each int or byte result is the method's retval, not the HRESULT.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DATASTRIP2DELib
{
    /// <summary>
    /// ComImport with this Guid makes new Datastrip2DEncodeClass() create the registered COM object
    /// with that CLSID instead of a managed instance. FCanCreate marks the coclass creatable, and
    /// ClassInterfaceType.None generates no class interface, so clients reach members through the
    /// implemented interfaces. ComSourceInterfaces names the outgoing event interface in the
    /// null-separated, double-null-terminated list form that the attribute parses.
    /// </summary>
    [ComImport, Guid("00AD6E32-7DAC-11D4-810D-0050040AEC7F"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("DATASTRIP2DELib._IDatastrip2DEncodeEvents\0\0")]
    public class Datastrip2DEncodeClass : IDatastrip2DEncode, Datastrip2DEncode, _IDatastrip2DEncodeEvents_Event
    {
        /// <summary>
        /// Each DispId must equal the dispatch ID in the component's type library, because
        /// late-bound IDispatch callers find members by that number. IDs mix decimal and hex: this
        /// one is 30 and the next is 0x1f = 31. Renumbering or reusing one sends late-bound calls
        /// to the wrong member.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetUserDataSpaceStripMax();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1f)]
        public virtual extern int GetUserDataSpaceStripUsed();
        /// <summary>
        /// The space queries each return a bare int whose unit this declaration does not fix, so
        /// check that two results share a unit before subtracting one from another.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x20)]
        public virtual extern int GetUserDataSpaceStripUsedCompressed();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x21)]
        public virtual extern int GetUserDataSpaceStripSafeAvailable();
        /// <summary>
        /// Returns void, so the only sign of failure is the COM exception raised by the interop
        /// layer for a failing HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x22)]
        public virtual extern void StripDeleteAllFields();
        /// <summary>
        /// The count is an int, while the byte-indexed accessors below accept only 0–255 at the
        /// call site. Field numbers above 255 can be passed only through the int-taking A-suffixed
        /// members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x23)]
        public virtual extern int StripGetNumberOfFields();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x24)]
        public virtual extern void StripDeleteField([In] byte nFieldNum);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x25)]
        public virtual extern byte StripGetFieldSecurity([In] byte bFieldNum);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x26)]
        public virtual extern byte StripGetFieldType([In] byte bFieldNum);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x27)]
        public virtual extern byte StripGetFieldSubType([In] byte bFieldNum);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(40)]
        public virtual extern void ReInitialize();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x29)]
        public virtual extern int StripGetFieldLength([In] byte bFieldNum);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2a)]
        public virtual extern int StripGenerateBitmapFile([In] short sFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(0x2b), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGenerateBitmapMemory([In] ref byte pBuffer, [In] int lBufferSize);
        [DispId(0x2c), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetBitmapMemoryBufferSize();
        [DispId(0x2d), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReleaseBmpHandleMemory([In] int hBitmap);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2e)]
        public virtual extern int IsStripFullMax();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2f)]
        public virtual extern int IsStripFullSafe();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(60)]
        public virtual extern int StripGetTextField([In] byte nFieldNum, [Out, MarshalAs(UnmanagedType.BStr)] out string pString);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x41)]
        public virtual extern byte StripPutTextField([In] byte bFieldNum, [In] byte bSecurity, [In] byte bSubType, [In, MarshalAs(UnmanagedType.BStr)] string bstrString);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(70)]
        public virtual extern int StripGetBinaryField([In] byte nFieldNum, out byte pBinaryData);
        [DispId(0x47), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetBinaryFieldAsFile([In] byte bFieldNum, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(0x4b), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern byte StripPutBinaryField([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] ref byte pBinaryData, [In] int lBinaryDataLength);
        [DispId(0x4c), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern byte StripPutBinaryFieldFromFile([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(80)]
        public virtual extern int StripGetJPEGField([In] byte bFieldNum, out byte pJPEGImage);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x51)]
        public virtual extern int StripGetJPEGFieldBmpHandle([In] byte bFieldNum, [In] ref int pHandle);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x52)]
        public virtual extern int StripGetJPEGFieldAsFile([In] byte bFieldNum, byte bFileType, [MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x55)]
        public virtual extern byte StripPutJPEGField([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] ref byte pJPEGImage, [In] int lJPEGImageSize);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x56)]
        public virtual extern byte StripPutJPEGFieldBmpHandle([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] short sCompressionLevel, [In] int hBitmap);
        [DispId(0x57), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern byte StripPutJPEGFieldFromFile([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] short sCompressionLevel, [In] byte bFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x58)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetSoftwareVersion();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(90)]
        public virtual extern int StripGetSummusField([In] byte bFieldNum, out byte pSummusImage);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x5b)]
        public virtual extern int StripGetSummusFieldBmpHandle([In] byte bFieldNum, [In] ref int pHandle);
        [DispId(0x5c), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetSummusFieldAsFile([In] byte bFieldNum, [In] byte bFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x5f)]
        public virtual extern byte StripPutSummusField([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] ref byte pSummusImage, [In] int lSummusImageSize);
        /// <summary>
        /// Unlike the JPEG puts, the compression level here is a float, e.g. 10.0f, so JPEG level
        /// values cannot be reused without conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60)]
        public virtual extern byte StripPutSummusFieldBmpHandle([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] float fCompressionLevel, [In] int hBitmap);
        [DispId(0x61), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern byte StripPutSummusFieldFromFile([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] float fCompressionLevel, [In] byte bFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(100), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetAgoraFpField([In] byte bFieldNum, out byte pAgoraTemplate);
        /// <summary>
        /// The bitmap crosses as two VARIANTs, header and bits, each marshaled through
        /// UnmanagedType.Struct. The match score comes back through out piScore, separate from the
        /// int return.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x65)]
        public virtual extern int StripGetAgoraFpFieldMatchToVariant([In] byte bFieldNum, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits, out int piScore);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x66)]
        public virtual extern int StripGetAgoraFpFieldMatchToHandle([In] byte bFieldNum, [In] int hBitmap, out int piScore);
        [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetAgoraFpFieldMatchToFile([In] byte bFieldNum, [In] byte bFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName, out int piScore);
        [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern byte StripPutAgoraFpField([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] ref byte pAgoraTemplate, [In] int lAgoraTemplateSize);
        /// <summary>
        /// Takes the same header/bits VARIANT pair as the match call above, so one captured bitmap
        /// can be used both to store a field and to match against one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6a)]
        public virtual extern byte StripPutAgoraFpFieldFromVariant([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern byte StripPutAgoraFpFieldBmpHandle([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] int hBitmap);
        [DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern byte StripPutAgoraFpFieldFromFile([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] byte bFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(110)]
        public virtual extern int StripGetIdentixFpField([In] byte bFieldNum, out byte pIdentixFpTemplate);
        /// <summary>
        /// Unlike StripGetAgoraFpFieldMatchToVariant, the Identix match calls have no out score
        /// parameter, so their int return is the only result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6f)]
        public virtual extern int StripGetIdentixFpFieldMatchToVariant([In] byte bFieldNum, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x70)]
        public virtual extern int StripGetIdentixFpFieldMatchToHandle([In] byte bFieldNum, [In] int hBitmap);
        [DispId(0x71), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetIdentixFpFieldMatchToFile([In] byte bFieldNum, [In] byte bFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// bFieldNum lacks [In], which makes no difference for a by-value byte; it is marshaled in
        /// exactly as on the other members.
        /// </summary>
        [DispId(0x72), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern byte StripPutIdentixFpField(byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] ref byte pIdentixTemplate, [In] int lIdentixTemplateSize);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x73)]
        public virtual extern byte StripPutIdentixFpFieldFromVariant([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x74)]
        public virtual extern byte StripPutIdentixFpFieldBmpHandle([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] int hBitmap);
        [DispId(0x75), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern byte StripPutIdentixFpFieldFromFile([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] byte bFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// The VARIANT result is converted to a managed object whose runtime type depends on what
        /// the component puts in it, so test the type before casting.
        /// </summary>
        [DispId(0x7f), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GenerateRawDataToVariant();
        /// <summary>
        /// Takes an int criterion and returns an int code; neither value is interpreted in managed
        /// code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x80)]
        public virtual extern int GetLockingCode([In] int lLockCriteria);
        /// <summary>
        /// The license text is passed as a BSTR. Any effect it has is held inside the component,
        /// and later calls depend on it only as the component decides.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x81)]
        public virtual extern void AddLicenseString([In, MarshalAs(UnmanagedType.BStr)] string bstrLicenseString);
        /// <summary>
        /// From here, the A-suffixed and Variant members take the field number as int and return
        /// int. A byte value read earlier widens implicitly (200 stays 200), and numbers above 255
        /// are passed through unchanged.
        /// </summary>
        [DispId(130), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StripDeleteFieldA([In] int lFieldNumber);
        [DispId(0x83), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetFieldTypeA([In] int lFieldNumber);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x84)]
        public virtual extern int StripGetFieldSubTypeA([In] int lFieldNumber);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x85)]
        public virtual extern int StripGetFieldSecurityA([In] int lFieldNumber);
        [DispId(0x86), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetFieldLengthA([In] int lFieldNumber);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x87)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string StripGetTextFieldA([In] int lFieldNumber);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x88)]
        public virtual extern int StripPutTextFieldA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFieldText);
        [DispId(0x89), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object StripGetBinaryFieldAsVariant([In] int lFieldNumber);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x8a)]
        public virtual extern int StripGetBinaryFieldAsFileA([In] int lFieldNumber, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(0x8b), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripPutBinaryFieldFromFileA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(140), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripPutBinaryFieldFromVariant([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varBinaryFieldData);
        [DispId(0x8d), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object StripGetJPEGFieldAsVariant([In] int lFieldNumber);
        [DispId(0x8e), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetJPEGFieldBmpHandleA([In] int lFieldNumber);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x8f)]
        public virtual extern int StripGetJPEGFieldAsFileA([In] int lFieldNumber, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x90)]
        public virtual extern int StripPutJPEGFieldFromVariant([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varJPEGImageData);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x91)]
        public virtual extern int StripPutJPEGFieldBmpHandleA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] int lCompressionLevel, [In] int hBitmap);
        /// <summary>
        /// Security, subtype, level and file type all widen to int here, matching the other
        /// A-suffixed put methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x92)]
        public virtual extern int StripPutJPEGFieldFromFileA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] int lCompressionLevel, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(0x93), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object StripGetSummusFieldAsVariant([In] int lFieldNumber);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x94)]
        public virtual extern int StripGetSummusFieldBmpHandleA([In] int lFieldNumber);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x95)]
        public virtual extern int StripGetSummusFieldAsFileA([In] int lFieldNumber, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(150)]
        public virtual extern int StripPutSummusFieldFromVariant([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varSummusImageData);
        /// <summary>
        /// The compression level stays a float, as in the byte-indexed
        /// StripPutSummusFieldBmpHandle, while the other arguments widen to int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x97)]
        public virtual extern int StripPutSummusImageBmpHandleA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] float fCompressionLevel, [In] int hBitmap);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x98)]
        public virtual extern int StripPutSummusFieldFromFileA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] float fCompressionLevel, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(0x99), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object StripGetAgoraFpFieldAsTemplateVariant([In] int lFieldNumber);
        /// <summary>
        /// This int-indexed match has no out piScore, unlike the byte-indexed
        /// StripGetAgoraFpFieldMatchToVariant, so only the int return comes back.
        /// </summary>
        [DispId(0x9a), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetAgoraFpFieldMatchToVariantA([In] int lFieldNumber, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x9b)]
        public virtual extern int StripGetAgoraFpFieldMatchToHandleA([In] int lFieldNumber, [In] int hBitmap);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x9c)]
        public virtual extern int StripGetAgoraFpFieldMatchToFileA([In] int lFieldNumber, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(0x9d), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripPutAgoraFpFieldFromTemplateVariant([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varAgoraFpTemplate);
        [DispId(0x9e), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripPutAgoraFpFieldFromVariantA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        /// <summary>
        /// The hBitmap handle is an int, like the handles the BmpHandle getters return, so a handle
        /// obtained from one field can be passed straight in here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x9f)]
        public virtual extern int StripPutAgoraFpFieldFromBmpHandleA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] int hBitmap);
        [DispId(160), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripPutAgoraFpFieldFromFileA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(0xa1), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object StripGetIdentixFpFieldAsTemplateVariant([In] int lFieldNumber);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xa2)]
        public virtual extern int StripGetIdentixFpFieldMatchToVariantA([In] int lFieldNumber, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xa3)]
        public virtual extern int StripGetIdentixFpFieldMatchToHandleA([In] int lFieldNumber, [In] int hBitmap);
        [DispId(0xa4), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetIdentixFpFieldMatchToFileA([In] int lFieldNumber, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xa5)]
        public virtual extern int StripPutIdentixFpFieldFromTemplateVariant([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varIdentixTemplate);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xa6)]
        public virtual extern int StripPutIdentixFpFieldFromVariantA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        /// <summary>
        /// All numeric arguments are int, so security and subtype codes read with the byte getters
        /// must be widened before they are passed in.
        /// </summary>
        [DispId(0xa7), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripPutIdentixFpFieldBmpHandleA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] int hBitmap);
        [DispId(0xa8), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripPutIdentixFpFieldFromFileA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// SpecialName with the get_ prefix marks these three as getters of parameterized
        /// properties indexed by lFeatureIndex, so late-bound callers reach them as property gets
        /// on DispIds 0xab–0xad.
        /// </summary>
        [DispId(0xab), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern int get_FeatureLicensed([In] int lFeatureIndex);
        [DispId(0xac), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_FeatureName([In] int lFeatureIndex);
        [DispId(0xad), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_FeatureVersion([In] int lFeatureIndex);
        /// <summary>
        /// The image parameter is a ref int rather than the ref byte used by the other raw-buffer
        /// calls, so callers pass an int location, not the first element of a byte array.
        /// </summary>
        [DispId(0xae), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetJPEG2000Field([In] int lFieldNum, [In] ref int pJPEG2000Image);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xaf)]
        public virtual extern int StripPutJPEG2000Field([In] int lFieldNum, [In] int lSecurity, [In] int lSubType, [In] ref int pJPEG2000Image, [In] int lJPEG2000ImageSize);
        /// <summary>
        /// flCompressionRatio is a float, and the remaining arguments are int, as in the other
        /// A-style members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xb0)]
        public virtual extern int StripPutJPEG2000FieldFromFile([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] float flCompressionRatio, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xb1)]
        public virtual extern int StripPutJPEG2000FieldBmpHandle([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] float flCompressionRatio, [In] int hBitmap);
        [DispId(0xb2), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripPutJPEG2000FieldFromVariant([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varJPEG2000ImageData);
        [DispId(0xb3), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetJPEG2000FieldAsFile([In] int lFieldNumber, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(180), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetJPEG2000FieldBmpHandle([In] int lFieldNumber);
        [DispId(0xb5), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object StripGetJPEG2000FieldAsVariant([In] int lFieldNumber);
        /// <summary>
        /// This getter indexes with a byte and takes a ref byte, while the rest of the Cogent group
        /// uses int field numbers, so calls in this group mix the two field-number types.
        /// </summary>
        [DispId(0xb6), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetCogentFpField([In] byte bFieldNum, [In] ref byte pCogentFpField);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xb7)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object StripGetCogentFpFieldAsTemplateVariant([In] int lFieldNum);
        [DispId(0xb8), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetCogentFpFieldMatchToVariant([In] int lFieldNum, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        [DispId(0xb9), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetCogentFpFieldMatchToHandle([In] int lFieldNumber, [In] int hBitmap);
        [DispId(0xba), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripGetCogentFpFieldMatchToFile([In] int lFieldNumber, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// The only byte-indexed Cogent put. It returns a byte, unlike the int-returning Cogent
        /// puts that follow.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xbb)]
        public virtual extern byte StripPutCogentFpField([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] ref byte pCogentTemplate, [In] int lCogentTemplateSize);
        [DispId(0xbc), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripPutCogentFpFieldFromVariant([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        [DispId(0xbd), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int StripPutCogentFpFieldBmpHandle([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] int hBitmap);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(190)]
        public virtual extern int StripPutCogentFpFieldFromFile([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xbf)]
        public virtual extern int StripPutCogentFpFieldFromTemplateVariant([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varCogentTemplate);
        /// <summary>
        /// Takes no field number, so its only input is the file name, and the int return is its
        /// only result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xc6)]
        public virtual extern int CogentImageQualityCheckFromFile([In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// Takes the same header/bits VARIANT pair as the FromVariant puts and match calls, so one
        /// captured bitmap can be checked here before it is stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xc7)]
        public virtual extern int CogentImageQualityCheckFromVariant([In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
    }
}
