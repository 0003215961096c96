using System;
using System.Drawing;

using ELBETO.AsureID.Printing;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Provides basic properties and methods for work with template objects.
	/// </summary>
	public interface ITemplateObject : ICloneable
	{
		/// <summary>
		/// Position and Size define BoundingRect, which is read-only.
		/// </summary>
		Point Position
		{
			get;
			set;
		}

		Size Size
		{
			get;
			set;
		}

		Rectangle BoundingRect
		{
			get;
		}


		/// <summary>
		/// Performs logic needed when an object is to be disposed.
		/// </summary>
		/// <param name="card">The card the object may belong to.</param>
		/// <param name="disposeDataField">Determines if the data field should be disposed.</param>
		void Dispose(ICard card, bool disposeDataField);

		/// <summary>
		/// Raised with the changed object as sender so handlers need no cast.
		/// </summary>
		event PropertiesChangedEventHandler PropertiesChanged;
	}

}
