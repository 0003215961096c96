using System.Drawing.Drawing2D;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Supplies the clip path of a card side in place of its default rounded outline.
	/// </summary>
	public delegate GraphicsPath GraphicsPathDelegate();
}
