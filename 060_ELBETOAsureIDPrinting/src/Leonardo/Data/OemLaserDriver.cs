/*
 * Defines the value types passed to a laser driver to list pen sets, add or remove pens, set pen
 * options, select a pen set and save its configuration. It also defines enums that name the
 * image-pen and text-pen properties. Structs with ByValTStr fields are laid out sequentially and
 * store each string in place as a fixed 32-character buffer. Their field order and sizes therefore
 * fix the layout.
 */
using System;
using System.Runtime.InteropServices;

namespace ELBETO.AsureID.Printing.Leonardo.Data
{
	#region EnumOemLaserPenSets

	/// <summary>
	/// Enumeration of pen set data.
	/// </summary>
	internal struct OemLaserPenSet
	{
		/// <summary>
		/// A longer name is cut to 31 characters plus the terminating null when marshaled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public String PenSetName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public String DefaultImagePenName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public String DefaultTextPenName;

		public Int32 PenSetConfigSize;
	};
	#endregion

	#region OemLaserPenSetRegions

	/// <summary>
	/// Identifies the pen set whose regions are queried.
	/// </summary>
	public struct OemLaserPenSetRegions
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public String PenSetName;
	};
	#endregion

	#region EnumOemLaserPens

	/// <summary>
	/// Defines the parameters used to add or remove a Laser Pen.
	/// </summary>
	internal struct OemLaserPenAddRemove
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public String PenSetName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public String PenName;

		/// <summary>
		/// Marshaled as a four-byte BOOL, not a single byte.
		/// </summary>
		[MarshalAs(UnmanagedType.Bool)]
		public Boolean IsImagePen;

		[MarshalAs(UnmanagedType.Bool)]
		public Boolean RemoveExisiting;
	};
	#endregion

	#region SetOemLaserPenOption

	/// <summary>
	/// Used to set options for a particular laser pen.
	/// </summary>
	public struct OemLaserPenOption
	{
		public String PenSetName;
		public String PenName;
		public String Option;
		public String Value;
	};
	#endregion

	#region ImagePenProperties
	/// <summary>
	/// Enumeartion of image pen configuration.
	/// </summary>
	internal enum ImagePenProperties
	{
		/// <summary>
		/// Values follow declaration order from 0, so inserting or moving a member renumbers every
		/// member after it.
		/// </summary>
		power,
		speed,
		frequency,
		scanDirection,
		bidirectional,
		brightness,
		intensity,
		ditherstep,
		loopCount,
		imageMode,
		invertImage,
		pulseLength,
		firstPulse,
		laserOnDelay,
		laserOffDelay,
		jumpDelay,
		markDelay,
		polyDelay,
		jumpSpeed
	};
	#endregion

	#region TextPenProperties
	/// <summary>
	/// Enumeration of text pen configuration.
	/// </summary>
	internal enum TextPenProperties
	{
		/// <summary>
		/// Members with the same name need not share a value across the two enums: jumpSpeed is 16
		/// here but 18 in ImagePenProperties, and loopCount is 18 here but 8 there.
		/// </summary>
		power,
		speed,
		frequency,
		beamCompensation,
		markContour,
		markHatch,
		charSpacing,
		hatchDistance,
		hatchStyle,
		pulseLength,
		firstPulse,
		laserOnDelay,
		laserOffDelay,
		jumpDelay,
		markDelay,
		polyDelay,
		jumpSpeed,
		fontColor,
		loopCount
	};
	#endregion

	#region OemLaserPenSaveSet 

	/// <summary>
	/// Struct is used to save the pen set configuration to EEPROM.
	/// </summary>
	internal struct OemLaserPenSaveSet
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public String PenSetName;

		/// <summary>
		/// Holds only the address of the configuration bytes, which must span PenSetConfigSize
		/// bytes.
		/// </summary>
		public IntPtr PenSetConfigPointer;

		public UInt32 PenSetConfigSize;
	};
	#endregion

	#region OemLaserPenSelect 

	/// <summary>
	/// Enumeration to select laser pen set.
	/// </summary>
	public struct OemLaserPenSelect
	{
		public String PenSetName;

		public Boolean SaveConfig;

		public String Configuration;
	};
	#endregion
}
