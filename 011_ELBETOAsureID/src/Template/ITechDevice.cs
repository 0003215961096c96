namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Defines capabilities of objects that are technology devices.
	/// </summary>
	public interface ITechDevice
	{
		/// <summary>
		/// Reader and port used when no other device is chosen.
		/// </summary>
		string DefaultReader{ get; set; }
		string DefaultPort{ get; set; }
	}
}
