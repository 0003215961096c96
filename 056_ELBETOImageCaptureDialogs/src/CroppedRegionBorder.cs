namespace ELBETO.ImageCaptureDialogs
{
	/// <summary>
	/// The border ImageEditDialog draws around the cropped region; None draws none.
	/// </summary>
	public enum CroppedRegionBorder
	{
		None = 0
	}
}
