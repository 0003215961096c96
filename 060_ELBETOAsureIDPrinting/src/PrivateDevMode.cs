/*
 * Declares managed mirrors of the native structures that make up a printer driver's private
 * device-mode block, along with the flag values for magnetic track formats. Field order, field
 * widths, the Pack and CharSet settings, and the in-place array and string sizes together fix
 * every byte offset. Changing any of them moves every field that follows.
 */
using System;
using System.Runtime.InteropServices;

// Disabling XmlDoc warnings for self-explanatory data structs and enums
#pragma warning disable 1591

namespace ELBETO.AsureID.Printing
{
	/// <summary>
	/// Color adjustment values of a device context.
	/// </summary>
	public struct COLORADJUSTMENT
	{
		/// <summary>
		/// Twelve two-byte fields, 24 bytes in all.
		/// </summary>
		public UInt16 caSize;
		public UInt16 caFlags;
		public UInt16 caIlluminantIndex;
		public UInt16 caRedGamma;
		public UInt16 caGreenGamma;
		public UInt16 caBlueGamma;
		public UInt16 caReferenceBlack;
		public UInt16 caReferenceWhite;
		public Int16 caContrast;
		public Int16 caBrightness;
		public Int16 caColorfulness;
		public Int16 caRedGreenTint;
	};

	/// <summary>
	/// Color settings of the printer driver.
	/// </summary>
	public struct GARDERIO_COLOR_DATA
	{
		/// <summary>
		/// Eighteen Int16 fields, 36 bytes, embedded in PRIVATEDEVMODE; adding or retyping one
		/// moves every later PRIVATEDEVMODE field.
		/// </summary>
		public Int16 Pyellow;
		public Int16 Pmagenta;
		public Int16 Pcyan;
		public Int16 Pblack;
		public Int16 Cyellow;
		public Int16 Cmagenta;
		public Int16 Ccyan;
		public Int16 Cblack;
		public Int16 Gyellow;
		public Int16 Gmagenta;
		public Int16 Gcyan;
		public Int16 Gblack;
		public Int16 Contrast;
		public Int16 Gamma;
		public Int16 YBalance;
		public Int16 MBalance;
		public Int16 CBalance;
		public Int16 KBalance;
	};

	/// <summary>
	/// Form information of the printer driver.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct FORM_INFO_OEM
	{
		public UInt32 Flags;
		/// <summary>
		/// Stays 8 bytes whatever the process bitness, whereas an IntPtr would take 4 bytes in a
		/// 32-bit process and shift the fields after it.
		/// </summary>
		public UInt64 LPTSTR;

		/// <summary>
		/// Under CharSet.Unicode this is 32 two-byte characters, 64 bytes in place, with at most 31
		/// usable characters plus the null.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public String FormName;

		public UInt32 eOemForm;

		[MarshalAs(UnmanagedType.Struct)]
		public SIZEL PhySize;

		[MarshalAs(UnmanagedType.Struct)]
		public RECT PhyImage;

		[MarshalAs(UnmanagedType.Struct)]
		public SIZEL LogSize;

		[MarshalAs(UnmanagedType.Struct)]
		public RECT LogImage;
	};

	/// <summary>
	/// Magnetic track encoding format flags.
	/// </summary>
	public enum MAGTRACK_FORMAT : uint
	{
		/// <summary>
		/// Flags fall into five bit groups (density, LRC, character bits, parity, offset), and each
		/// *_ALL value is the OR of its group, usable as a mask. Example: 0x00220402 is 128BPI |
		/// LRC_ODD | 7BITS | PARITY_EVEN, and masking it with MAGTRACK_LRC_ALL gives 0x400.
		/// </summary>
		MAGTRACK_75BPI = 0x00000001,
		MAGTRACK_128BPI = 0x00000002,
		MAGTRACK_210BPI = 0x00000004,
		MAGTRACK_ALL_BPI = 0x00000007,
		MAGTRACK_LRC_NONE = 0x00000100,
		MAGTRACK_LRC_EVEN = 0x00000200,
		MAGTRACK_LRC_ODD = 0x00000400,
		MAGTRACK_LRC_ALL = 0x00000700,
		MAGTRACK_5BITS = 0x00010000,
		MAGTRACK_7BITS = 0x00020000,
		MAGTRACK_8BITS = 0x00040000,
		MAGTRACK_ALL_BITS = 0x00070000,
		MAGTRACK_PARITY_NONE = 0x00100000,
		MAGTRACK_PARITY_EVEN = 0x00200000,
		MAGTRACK_PARITY_ODD = 0x00400000,
		MAGTRACK_PARITY_ALL = 0x00700000,
		MAGTRACK_OFFSET_NULL = 0x01000000,
		MAGTRACK_OFFSET_SPACE = 0x02000000,
		MAGTRACK_OFFSET_ZERO = 0x04000000,
		MAGTRACK_OFFSET_ALL = 0x07000000,
	};

	/// <summary>
	/// Private part of the printer driver's device mode.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
	public struct PRIVATEDEVMODE
	{
		/// <summary>
		/// Pack = 8 caps member alignment at 8 bytes, so inserting or widening a field can also add
		/// or remove padding before later fields.
		/// </summary>
		public UInt32 dwPrivDataID;
		public UInt32 dwOption1;
		public UInt32 dwStateFlag1;
		public UInt32 eOemForm;

		[MarshalAs(UnmanagedType.Struct)]
		public FORM_INFO_OEM FormInfo;

		public UInt32 eRibbonType;
		public UInt32 eResMode;
		public UInt16 wPrintHeat;
		public UInt16 wPad_0x98;
		public UInt32 eLamMode;
		public UInt32 eLamType;
		public UInt16 wDwellTime1;
		public UInt16 wDwellTime2;
		public UInt16 wTemperature1;
		public UInt16 wTemperature2;
		public UInt32 eMagTrack1;
		public UInt32 eMagTrack2;
		public UInt32 eMagTrack3;
		public UInt32 eColorMatch;

		[MarshalAs(UnmanagedType.Struct)]
		public GARDERIO_COLOR_DATA GarderioColor;

		public UInt32 eDitherMode;
		public Int32 nHoriAdjust;
		public Int32 nVertAdjust;
		public Int32 nCentAdjust;
		public UInt32 dwOption2;
		public UInt32 dwStateFlag2;
		public Int32 nResinHeat0_0;
		public Int32 nResinHeat0_1;
		public Int32 nResinHeat0_2;
		public Int32 nResinHeat0_3;
		public UInt32 eMagMode;

		[MarshalAs(UnmanagedType.Struct)]
		public RECT rSmartClip;

		public UInt32 eEjectMode;
		public UInt32 eSmartMode;
		public UInt16 wDwellTime3;
		public UInt16 wTemperature3;
		public Int32 nPressure;
		public Int32 nBidiAlignColor;
		public Int32 nBidiAlignMono;
		public UInt32 dwOption3;
		public UInt32 dwStateFlag3;
		public Int32 nCustomWidth;
		public Int32 nCustomHeight;
		public Int32 nRetry;
		public Int32 nHoriAdjust2;
		public Int32 nVertAdjust2;
		public Int32 nDwellTimeImage1;
		public Int32 nDwellTimeImage2;
		public Int32 nDwellTimeImage3;
		public Int32 nTemperatureImage1;
		public Int32 nTemperatureImage2;
		public Int32 nTemperatureImage3;
		public Int32 nFlattener1;
		public Int32 nFlattener2;
		public Int32 nFlattener3;

		/// <summary>
		/// Each array is stored in place as five RECTs, 80 bytes, and must hold five elements to be
		/// marshaled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public RECT[] rcImageRect1;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public RECT[] rcImageRect2;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public RECT[] rcResinRect1;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public RECT[] rcResinRect2;

		public UInt32 eThickness;
		public UInt32 eOemType;
		public Int32 nResinHeat2_0;
		public Int32 nResinHeat2_1;
		public Int32 nResinHeat2_2;
		public Int32 nResinHeat2_3;

		/// <summary>
		/// 64 two-byte characters, 128 bytes in place.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public String tcOemString1;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public String tcOemString2;

		public UInt32 eSurfaceMode;
		public UInt32 dwOption4;
		public UInt32 dwStateFlag4;
		public UInt32 eOemType2;
		public Int32 nResinHeat3_0;
		public Int32 nResinHeat3_1;
		public Int32 nResinHeat3_2;
		public Int32 nResinHeat3_3;
		public Int32 nResinHeat3_4;
		public Int32 nResinHeat3_5;
		public Int32 nResinHeat3_6;
		public Int32 nResinHeat3_7;
		public UInt32 eColorTone;
		public Int32 nOverlayHeat;
		/// <summary>
		/// These eighteen Int32 fields take 72 bytes, which keeps HTColorAdj at a fixed offset
		/// after them.
		/// </summary>
		public Int32 nReserved_0;
		public Int32 nReserved_1;
		public Int32 nReserved_2;
		public Int32 nReserved_3;
		public Int32 nReserved_4;
		public Int32 nReserved_5;
		public Int32 nReserved_6;
		public Int32 nReserved_7;
		public Int32 nReserved_8;
		public Int32 nReserved_9;
		public Int32 nReserved_10;
		public Int32 nReserved_11;
		public Int32 nReserved_12;
		public Int32 nReserved_13;
		public Int32 nReserved_14;
		public Int32 nReserved_15;
		public Int32 nReserved_16;
		public Int32 nReserved_17;

		[MarshalAs(UnmanagedType.Struct)]
		public COLORADJUSTMENT HTColorAdj;
	};

	/// <summary>
	/// Rectangle given by its edges.
	/// </summary>
	public struct RECT
	{
		/// <summary>
		/// Four Int32 edges, 16 bytes.
		/// </summary>
		public Int32 left;
		public Int32 top;
		public Int32 right;
		public Int32 bottom;
	};

	/// <summary>
	/// Size given by its extents.
	/// </summary>
	public struct SIZEL
	{
		/// <summary>
		/// Two Int32 extents, 8 bytes.
		/// </summary>
		public Int32 cx;
		public Int32 cy;
	};
}
