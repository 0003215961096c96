/*
 * Declares the Windows Image Acquisition COM interfaces and enums that WIALib uses. Each type is
 * matched to the registered WIA type library by its GUID and type identifier. Methods are
 * dispatched by DispId, and enum values are passed unchanged to the COM component.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WIA {
	[ComImport, TypeIdentifier, Guid("B4760F13-D9F3-4DF8-94B5-D225F86EE9A1")]
	public interface ICommonDialog {
		/// <summary>
		/// Every parameter has a default, but WIALib passes all seven explicitly, so the defaults
		/// apply only to callers that omit them.
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ImageFile ShowAcquireImage([In] WiaDeviceType DeviceType = WiaDeviceType.UnspecifiedDeviceType, [In] WiaImageIntent Intent = WiaImageIntent.UnspecifiedIntent, [In] WiaImageBias Bias = WiaImageBias.MaximizeQuality, [In, MarshalAs(UnmanagedType.BStr)] string FormatID = "{00000000-0000-0000-0000-000000000000}", [In] bool AlwaysSelectDevice = false, [In] bool UseCommonUI = true, [In] bool CancelError = false);
	}

	[ComImport, TypeIdentifier, Guid("68F2BF12-A755-4E2B-9BCD-37A22587D078")]
	public interface IItem {
		/// <summary>
		/// Returns an untyped object; WIALib converts it with "as ImageFile" and treats any other
		/// result as a failed capture.
		/// </summary>
		[DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Transfer([In, MarshalAs(UnmanagedType.BStr)] string FormatID = "{00000000-0000-0000-0000-000000000000}");
	}
	[Guid("E1FCB780-C848-4076-9637-7609156F47A2")]
	[TypeIdentifier("94a0e92d-43c0-494e-ac29-fd45948a5221", "WIA.WiaDeviceType")]
	public enum WiaDeviceType {
		/// <summary>
		/// WIALib's dialog path passes UnspecifiedDeviceType, so the dialog is not limited to one
		/// kind of device.
		/// </summary>
		UnspecifiedDeviceType,
		ScannerDeviceType,
		CameraDeviceType,
		VideoDeviceType
	}
	[Guid("19E509B8-519E-48DE-90DC-D732144F7B9A")]
	[TypeIdentifier("94a0e92d-43c0-494e-ac29-fd45948a5221", "WIA.WiaImageBias")]
	public enum WiaImageBias {
		MinimizeSize = 65536,
		MaximizeQuality = 131072
	}
	[Guid("6165F914-C665-442C-B90B-D73DE216BE77")]
	[TypeIdentifier("94a0e92d-43c0-494e-ac29-fd45948a5221", "WIA.WiaImageIntent")]
	public enum WiaImageIntent {
		UnspecifiedIntent = 0,
		ColorIntent = 1,
		GrayscaleIntent = 2,
		TextIntent = 4
	}
}
