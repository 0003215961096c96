using System;
using System.Drawing;
using System.Drawing.Imaging;

using ELBETO.AsureID.Enums;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Provides basic properties for work with images.
	/// </summary>
	public interface ITemplateObjImage : ITemplateObject, ICloneable, ITemplateDataContainer, INamedObject
	{
		/// <summary>
		/// Image is the displayed form; OriginalImage is kept so edits can start again from the
		/// source.
		/// </summary>
		Image Image
		{
			get;
			set;
		}

		Image OriginalImage
		{
			get;
			set;
		}

		bool MaintainAspect
		{
			get;
			set;
		}

		/// <summary>
		/// Transparency and ChromaKey are stored as integers; ImageRotation gives Rotation in
		/// quarter turns.
		/// </summary>
		int Transparency
		{
			get;
			set;
		}

		int ChromaKey
		{
			get;
			set;
		}

		ImageRotation Rotation
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the vertical alignment of the image.
		/// </summary>
		ContentVerticalAlignment VerticalAlignment
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the horizontal alignment of the image.
		/// </summary>
		ContentHorizontalAlignment HorizontalAlignment
		{
			get;
			set;
		}
	}
}
