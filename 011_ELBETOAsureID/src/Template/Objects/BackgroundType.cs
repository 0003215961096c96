namespace ELBETO.AsureID.Template.Objects
{
	/// <summary>
	/// Describes the type of image or background associated with the clip path.
	/// </summary>
	public enum BackgroundType
	{
		/// <summary>
		/// An image will be used to paint the clip path.
		/// </summary>
		Image,

		/// <summary>
		/// A color will be used to paint teh clip path.
		/// </summary>
		Color,

		/// <summary>
		/// No image/color will be used to paint the clip region.
		/// </summary>
		None
	}
}
