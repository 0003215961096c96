using System;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.AsureID.Common;

namespace ELBETO.AsureID.Printing.Leonardo.Data
{
	/// <summary>
	/// Class pertaining to Laser Importer Tool
	/// </summary>	
	internal class ImagePenRegion
	{
		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>The id.</value>
		public Int32 Id { get; set; }

		/// <summary>
		/// Gets or sets the name of the pen.
		/// </summary>
		/// <value>The name of the pen.</value>
		public String PenName { get; set; }

		/// <summary>
		/// Gets or sets the side of the card.
		/// </summary>
		/// <value>The side of the card.</value>
		public String CardSide { get; set; }

		/// <summary>
		/// Gets or sets the rectangle.
		/// </summary>
		/// <value>The rectangle.</value>
		public Rectangle Rectangle { get; set; }
	}
}
