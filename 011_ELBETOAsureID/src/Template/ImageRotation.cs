using System;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Describes the rotation of an image.
    /// 
    /// Enum constants are defined such that they can be subjected to bitwise operations representing
    /// an addition in algebraic field of the bits specified in the Rotation part of the bitfield.
	/// </summary>
	public enum ImageRotation : int
	{
		/// <summary>
		/// Zero degree rotation.
		/// </summary>
		None = 0x0000,

		/// <summary>
		/// 90 degree rotation.
		/// </summary>
		Rotate90 = 0x0001,

		/// <summary>
		/// 180 degree rotation.
		/// </summary>
		Rotate180 = 0x0002,

		/// <summary>
		/// 270 degree rotation.
		/// </summary>
		Rotate270 = 0x0003,

		// Names callers use for the rotations above.
		rotate_None = None,
		Clockwise90 = Rotate90,
		RotateCW90 = Rotate90,
		Clockwise180 = Rotate180,
		RotateCW180 = Rotate180,
		Clockwise270 = Rotate270,
		RotateCCW90 = Rotate270
	}
}
