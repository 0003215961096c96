/*
 * Declares the managed view of a COM component that holds a strip of numbered fields, where each
 * field carries a security value, a subtype, a length and content such as text, binary data,
 * images or fingerprint templates. Callers add content with the Put methods, query capacity and
 * fullness, render the strip through the bitmap generators and read fields back with the Get
 * methods; all of this state lives inside the one native object behind the interface. Many
 * operations appear twice: a byte-numbered form and an int-numbered form, usually with an A or
 * Variant name, that returns values instead of filling out parameters.
 */
namespace DATASTRIP2DELib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with a fixed Guid lets the runtime cast a COM object to this interface through
    /// QueryInterface. FDual means the native object offers both vtable and IDispatch access, so
    /// member order here must match the native vtable slot order exactly: early-bound calls go by
    /// slot position, not by name or DispId, and adding, removing or reordering members would send
    /// calls to the wrong native method. No PreserveSig is set, so a failing HRESULT surfaces as an
    /// exception and each declared return type is the native out-retval value.
    /// </summary>
    [ComImport, Guid("00AD6E31-7DAC-11D4-810D-0050040AEC7F"), TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
    public interface IDatastrip2DEncode
    {
        /// <summary>
        /// DispId supplies the dispatch number that late-bound callers use through IDispatch.
        /// InternalCall is how imported COM methods are declared, and the runtime routes each call
        /// to the native object.
        /// </summary>
        [DispId(30), MethodImpl(MethodImplOptions.InternalCall)]
        int GetUserDataSpaceStripMax();
        [DispId(0x1f), MethodImpl(MethodImplOptions.InternalCall)]
        int GetUserDataSpaceStripUsed();
        [DispId(0x20), MethodImpl(MethodImplOptions.InternalCall)]
        int GetUserDataSpaceStripUsedCompressed();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x21)]
        int GetUserDataSpaceStripSafeAvailable();
        /// <summary>
        /// Takes no argument and acts on the native field set as a whole, unlike the per-field
        /// methods that follow, which each name one field.
        /// </summary>
        [DispId(0x22), MethodImpl(MethodImplOptions.InternalCall)]
        void StripDeleteAllFields();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x23)]
        int StripGetNumberOfFields();
        /// <summary>
        /// Byte-typed field numbers confine this family to 0 to 255. A caller holding an int must
        /// cast, and an unchecked cast of 300 wraps to 44, which addresses a different field. The
        /// int-numbered A variants further down avoid that narrowing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x24)]
        void StripDeleteField([In] byte nFieldNum);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x25)]
        byte StripGetFieldSecurity([In] byte bFieldNum);
        [DispId(0x26), MethodImpl(MethodImplOptions.InternalCall)]
        byte StripGetFieldType([In] byte bFieldNum);
        [DispId(0x27), MethodImpl(MethodImplOptions.InternalCall)]
        byte StripGetFieldSubType([In] byte bFieldNum);
        [DispId(40), MethodImpl(MethodImplOptions.InternalCall)]
        void ReInitialize();
        [DispId(0x29), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetFieldLength([In] byte bFieldNum);
        /// <summary>
        /// The file name travels as a BSTR that the marshaler allocates before the call and frees
        /// after it, so native code must copy it if it keeps it. The file type is passed through as
        /// a 16-bit value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2a)]
        int StripGenerateBitmapFile([In] short sFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// Passing the first element of a managed byte array by ref gives native code the address
        /// of the array data, pinned for the call. lBufferSize is the only size information native
        /// code receives, so it must not exceed the array length. Example: for a 4096-byte array,
        /// call with ref buf[0] and 4096.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2b)]
        int StripGenerateBitmapMemory([In] ref byte pBuffer, [In] int lBufferSize);
        [DispId(0x2c), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetBitmapMemoryBufferSize();
        /// <summary>
        /// Bitmap handles cross this interface as 32-bit int values throughout, here and in the
        /// BmpHandle methods below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2d)]
        void ReleaseBmpHandleMemory([In] int hBitmap);
        /// <summary>
        /// The fullness checks return int rather than bool, so callers compare the result against
        /// native values themselves; the interop layer does no boolean conversion.
        /// </summary>
        [DispId(0x2e), MethodImpl(MethodImplOptions.InternalCall)]
        int IsStripFullMax();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2f)]
        int IsStripFullSafe();
        /// <summary>
        /// In this two-value form, the int return is the native retval and the text arrives through
        /// an out BSTR. The marshaler converts that BSTR to a managed string and frees it.
        /// StripGetTextFieldA, by contrast, returns the text directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(60)]
        int StripGetTextField([In] byte nFieldNum, [MarshalAs(UnmanagedType.BStr)] out string pString);
        /// <summary>
        /// The byte-numbered Put methods take security and subtype as separate bytes ahead of the
        /// content and return a byte, while the int-numbered Put forms return int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x41)]
        byte StripPutTextField([In] byte bFieldNum, [In] byte bSecurity, [In] byte bSubType, [In, MarshalAs(UnmanagedType.BStr)] string bstrString);
        /// <summary>
        /// Output comes through a single out byte location plus the int return value; no caller
        /// buffer size is passed alongside it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(70)]
        int StripGetBinaryField([In] byte nFieldNum, out byte pBinaryData);
        [DispId(0x47), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetBinaryFieldAsFile([In] byte bFieldNum, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// Binary content goes in as a ref to the first byte plus an explicit length. The image and
        /// template Put methods that take a pointer use the same convention, and the length must
        /// describe bytes actually present after that address.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x4b)]
        byte StripPutBinaryField([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] ref byte pBinaryData, [In] int lBinaryDataLength);
        [DispId(0x4c), MethodImpl(MethodImplOptions.InternalCall)]
        byte StripPutBinaryFieldFromFile([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(80), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetJPEGField([In] byte bFieldNum, out byte pJPEGImage);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x51)]
        int StripGetJPEGFieldBmpHandle([In] byte bFieldNum, [In] ref int pHandle);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x52)]
        int StripGetJPEGFieldAsFile([In] byte bFieldNum, byte bFileType, [MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(0x55), MethodImpl(MethodImplOptions.InternalCall)]
        byte StripPutJPEGField([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] ref byte pJPEGImage, [In] int lJPEGImageSize);
        /// <summary>
        /// The BmpHandle Put variants hand over an existing bitmap by handle. Compression level is
        /// a short for this image family but a float for the next one, so values do not carry
        /// across without conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x56)]
        byte StripPutJPEGFieldBmpHandle([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] short sCompressionLevel, [In] int hBitmap);
        [DispId(0x57), MethodImpl(MethodImplOptions.InternalCall)]
        byte StripPutJPEGFieldFromFile([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] short sCompressionLevel, [In] byte bFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// The return attribute makes the marshaler turn the native BSTR into a managed string and
        /// free the native copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x58)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSoftwareVersion();
        [DispId(90), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetSummusField([In] byte bFieldNum, out byte pSummusImage);
        [DispId(0x5b), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetSummusFieldBmpHandle([In] byte bFieldNum, [In] ref int pHandle);
        [DispId(0x5c), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetSummusFieldAsFile([In] byte bFieldNum, [In] byte bFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x5f)]
        byte StripPutSummusField([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] ref byte pSummusImage, [In] int lSummusImageSize);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60)]
        byte StripPutSummusFieldBmpHandle([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] float fCompressionLevel, [In] int hBitmap);
        [DispId(0x61), MethodImpl(MethodImplOptions.InternalCall)]
        byte StripPutSummusFieldFromFile([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] float fCompressionLevel, [In] byte bFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// Each fingerprint family follows the same layout: a raw template getter, matchers and
        /// putters. Every matcher and putter takes the image as either a header-and-bits VARIANT
        /// pair, a bitmap handle, or a file name with a file type.
        /// </summary>
        [DispId(100), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetAgoraFpField([In] byte bFieldNum, out byte pAgoraTemplate);
        /// <summary>
        /// UnmanagedType.Struct on an object parameter marshals it as a VARIANT, and a managed byte
        /// array becomes a VARIANT holding a SAFEARRAY of bytes, so header and pixel data go in as
        /// two arrays. The match result comes back through piScore, while the int return is the
        /// native retval.
        /// </summary>
        [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetAgoraFpFieldMatchToVariant([In] byte bFieldNum, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits, out int piScore);
        [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetAgoraFpFieldMatchToHandle([In] byte bFieldNum, [In] int hBitmap, out int piScore);
        [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetAgoraFpFieldMatchToFile([In] byte bFieldNum, [In] byte bFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName, out int piScore);
        [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall)]
        byte StripPutAgoraFpField([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] ref byte pAgoraTemplate, [In] int lAgoraTemplateSize);
        /// <summary>
        /// The FromVariant putters take the bitmap header and bits as two separate VARIANTs,
        /// matching the matcher signatures, rather than one buffer with a length.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6a)]
        byte StripPutAgoraFpFieldFromVariant([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6b)]
        byte StripPutAgoraFpFieldBmpHandle([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] int hBitmap);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6c)]
        byte StripPutAgoraFpFieldFromFile([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] byte bFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(110), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetIdentixFpField([In] byte bFieldNum, out byte pIdentixFpTemplate);
        /// <summary>
        /// Unlike the matchers of the family above, these have no out score parameter; the match
        /// outcome, whatever its form, is the int return value.
        /// </summary>
        [DispId(0x6f), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetIdentixFpFieldMatchToVariant([In] byte bFieldNum, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        [DispId(0x70), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetIdentixFpFieldMatchToHandle([In] byte bFieldNum, [In] int hBitmap);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x71)]
        int StripGetIdentixFpFieldMatchToFile([In] byte bFieldNum, [In] byte bFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x72)]
        byte StripPutIdentixFpField(byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] ref byte pIdentixTemplate, [In] int lIdentixTemplateSize);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x73)]
        byte StripPutIdentixFpFieldFromVariant([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        [DispId(0x74), MethodImpl(MethodImplOptions.InternalCall)]
        byte StripPutIdentixFpFieldBmpHandle([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] int hBitmap);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x75)]
        byte StripPutIdentixFpFieldFromFile([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] byte bFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// Returned VARIANTs arrive as object, and their managed type depends on what the native
        /// side stores; a byte SAFEARRAY becomes byte[]. Callers must check the type before
        /// casting.
        /// </summary>
        [DispId(0x7f), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GenerateRawDataToVariant();
        /// <summary>
        /// The licensing calls take no field argument and act on the component as a whole.
        /// </summary>
        [DispId(0x80), MethodImpl(MethodImplOptions.InternalCall)]
        int GetLockingCode([In] int lLockCriteria);
        [DispId(0x81), MethodImpl(MethodImplOptions.InternalCall)]
        void AddLicenseString([In, MarshalAs(UnmanagedType.BStr)] string bstrLicenseString);
        /// <summary>
        /// The int-numbered family starts here. It offers the same operations with int field
        /// numbers, security and subtype, and returns values in place of out parameters. Any field
        /// number that fits an int reaches native code without narrowing, and any range checking
        /// happens on the native side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(130)]
        void StripDeleteFieldA([In] int lFieldNumber);
        [DispId(0x83), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetFieldTypeA([In] int lFieldNumber);
        [DispId(0x84), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetFieldSubTypeA([In] int lFieldNumber);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x85)]
        int StripGetFieldSecurityA([In] int lFieldNumber);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x86)]
        int StripGetFieldLengthA([In] int lFieldNumber);
        /// <summary>
        /// Returns the field text directly, converted from a BSTR, instead of through an out
        /// parameter.
        /// </summary>
        [DispId(0x87), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string StripGetTextFieldA([In] int lFieldNumber);
        [DispId(0x88), MethodImpl(MethodImplOptions.InternalCall)]
        int StripPutTextFieldA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFieldText);
        /// <summary>
        /// The Variant getters return field content as a VARIANT. When that VARIANT holds a byte
        /// SAFEARRAY, it arrives as a managed array carrying its own length, so no caller buffer is
        /// needed.
        /// </summary>
        [DispId(0x89), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object StripGetBinaryFieldAsVariant([In] int lFieldNumber);
        [DispId(0x8a), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetBinaryFieldAsFileA([In] int lFieldNumber, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x8b)]
        int StripPutBinaryFieldFromFileA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// A byte[] passed here marshals as a VARIANT array that carries its own length, so no
        /// separate size argument appears.
        /// </summary>
        [DispId(140), MethodImpl(MethodImplOptions.InternalCall)]
        int StripPutBinaryFieldFromVariant([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varBinaryFieldData);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x8d)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object StripGetJPEGFieldAsVariant([In] int lFieldNumber);
        /// <summary>
        /// Returns the bitmap handle as the int result instead of writing it through a ref int, as
        /// StripGetJPEGFieldBmpHandle does.
        /// </summary>
        [DispId(0x8e), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetJPEGFieldBmpHandleA([In] int lFieldNumber);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x8f)]
        int StripGetJPEGFieldAsFileA([In] int lFieldNumber, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(0x90), MethodImpl(MethodImplOptions.InternalCall)]
        int StripPutJPEGFieldFromVariant([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varJPEGImageData);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x91)]
        int StripPutJPEGFieldBmpHandleA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] int lCompressionLevel, [In] int hBitmap);
        [DispId(0x92), MethodImpl(MethodImplOptions.InternalCall)]
        int StripPutJPEGFieldFromFileA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] int lCompressionLevel, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(0x93), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object StripGetSummusFieldAsVariant([In] int lFieldNumber);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x94)]
        int StripGetSummusFieldBmpHandleA([In] int lFieldNumber);
        [DispId(0x95), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetSummusFieldAsFileA([In] int lFieldNumber, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// This family takes its compression level as a 32-bit float in both the handle and file
        /// putters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(150)]
        int StripPutSummusFieldFromVariant([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varSummusImageData);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x97)]
        int StripPutSummusImageBmpHandleA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] float fCompressionLevel, [In] int hBitmap);
        [DispId(0x98), MethodImpl(MethodImplOptions.InternalCall)]
        int StripPutSummusFieldFromFileA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] float fCompressionLevel, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(0x99), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object StripGetAgoraFpFieldAsTemplateVariant([In] int lFieldNumber);
        [DispId(0x9a), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetAgoraFpFieldMatchToVariantA([In] int lFieldNumber, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        [DispId(0x9b), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetAgoraFpFieldMatchToHandleA([In] int lFieldNumber, [In] int hBitmap);
        [DispId(0x9c), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetAgoraFpFieldMatchToFileA([In] int lFieldNumber, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// Takes a single template VARIANT instead of a header-and-bits pair, the same shape as the
        /// value returned by this family's AsTemplateVariant getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x9d)]
        int StripPutAgoraFpFieldFromTemplateVariant([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varAgoraFpTemplate);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x9e)]
        int StripPutAgoraFpFieldFromVariantA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x9f)]
        int StripPutAgoraFpFieldFromBmpHandleA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] int hBitmap);
        [DispId(160), MethodImpl(MethodImplOptions.InternalCall)]
        int StripPutAgoraFpFieldFromFileA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(0xa1), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object StripGetIdentixFpFieldAsTemplateVariant([In] int lFieldNumber);
        [DispId(0xa2), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetIdentixFpFieldMatchToVariantA([In] int lFieldNumber, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xa3)]
        int StripGetIdentixFpFieldMatchToHandleA([In] int lFieldNumber, [In] int hBitmap);
        [DispId(0xa4), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetIdentixFpFieldMatchToFileA([In] int lFieldNumber, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(0xa5), MethodImpl(MethodImplOptions.InternalCall)]
        int StripPutIdentixFpFieldFromTemplateVariant([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varIdentixTemplate);
        [DispId(0xa6), MethodImpl(MethodImplOptions.InternalCall)]
        int StripPutIdentixFpFieldFromVariantA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        [DispId(0xa7), MethodImpl(MethodImplOptions.InternalCall)]
        int StripPutIdentixFpFieldBmpHandleA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] int hBitmap);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xa8)]
        int StripPutIdentixFpFieldFromFileA([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// SpecialName marks these as accessors of indexed COM properties. No C# property wraps
        /// them, so callers invoke them as methods with the feature index.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0xab)]
        int get_FeatureLicensed([In] int lFeatureIndex);
        [DispId(0xac), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FeatureName([In] int lFeatureIndex);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0xad)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FeatureVersion([In] int lFeatureIndex);
        /// <summary>
        /// This family uses int field numbers throughout, but it takes the image buffer as ref int
        /// rather than ref byte, so the buffer passed must be an int array's first element. The
        /// size argument travels separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xae)]
        int StripGetJPEG2000Field([In] int lFieldNum, [In] ref int pJPEG2000Image);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xaf)]
        int StripPutJPEG2000Field([In] int lFieldNum, [In] int lSecurity, [In] int lSubType, [In] ref int pJPEG2000Image, [In] int lJPEG2000ImageSize);
        /// <summary>
        /// Compression here is a ratio passed as a 32-bit float.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xb0)]
        int StripPutJPEG2000FieldFromFile([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] float flCompressionRatio, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(0xb1), MethodImpl(MethodImplOptions.InternalCall)]
        int StripPutJPEG2000FieldBmpHandle([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] float flCompressionRatio, [In] int hBitmap);
        [DispId(0xb2), MethodImpl(MethodImplOptions.InternalCall)]
        int StripPutJPEG2000FieldFromVariant([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varJPEG2000ImageData);
        [DispId(0xb3), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetJPEG2000FieldAsFile([In] int lFieldNumber, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(180)]
        int StripGetJPEG2000FieldBmpHandle([In] int lFieldNumber);
        [DispId(0xb5), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object StripGetJPEG2000FieldAsVariant([In] int lFieldNumber);
        /// <summary>
        /// This family mixes conventions. The raw-buffer getter and putter take byte field numbers,
        /// while the template, match and other put forms take ints, so a caller may need both kinds
        /// of number for the same field.
        /// </summary>
        [DispId(0xb6), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetCogentFpField([In] byte bFieldNum, [In] ref byte pCogentFpField);
        [DispId(0xb7), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object StripGetCogentFpFieldAsTemplateVariant([In] int lFieldNum);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xb8)]
        int StripGetCogentFpFieldMatchToVariant([In] int lFieldNum, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xb9)]
        int StripGetCogentFpFieldMatchToHandle([In] int lFieldNumber, [In] int hBitmap);
        [DispId(0xba), MethodImpl(MethodImplOptions.InternalCall)]
        int StripGetCogentFpFieldMatchToFile([In] int lFieldNumber, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// Returns a byte like the other byte-numbered putters, whereas this family's int-numbered
        /// putters return int.
        /// </summary>
        [DispId(0xbb), MethodImpl(MethodImplOptions.InternalCall)]
        byte StripPutCogentFpField([In] byte bFieldNum, [In] byte bSecurity, [In] byte bFieldSubType, [In] ref byte pCogentTemplate, [In] int lCogentTemplateSize);
        [DispId(0xbc), MethodImpl(MethodImplOptions.InternalCall)]
        int StripPutCogentFpFieldFromVariant([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xbd)]
        int StripPutCogentFpFieldBmpHandle([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] int hBitmap);
        [DispId(190), MethodImpl(MethodImplOptions.InternalCall)]
        int StripPutCogentFpFieldFromFile([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In] int lFileType, [In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [DispId(0xbf), MethodImpl(MethodImplOptions.InternalCall)]
        int StripPutCogentFpFieldFromTemplateVariant([In] int lFieldNumber, [In] int lSecurity, [In] int lSubType, [In, MarshalAs(UnmanagedType.Struct)] object varCogentTemplate);
        /// <summary>
        /// The quality checks take no field number; they examine an image given either as a file
        /// name or as a header-and-bits VARIANT pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xc6)]
        int CogentImageQualityCheckFromFile([In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// Uses the same header-and-bits VARIANT pair as the FromVariant and MatchToVariant
        /// methods. The int result is the native retval, and a failing HRESULT is raised as an
        /// exception instead.
        /// </summary>
        [DispId(0xc7), MethodImpl(MethodImplOptions.InternalCall)]
        int CogentImageQualityCheckFromVariant([In, MarshalAs(UnmanagedType.Struct)] object varBitmapHdr, [In, MarshalAs(UnmanagedType.Struct)] object varBitmapBits);
    }
}
