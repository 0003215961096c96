namespace ELBETO.AsureID.Template.DataField
{
	/// <summary>
	/// Describes the type of list.
	/// </summary>
	public enum ListType
	{
		/// <summary>
		/// Defined list type.
		/// </summary>
		Static,

		/// <summary>
		/// LiveLink type.
		/// </summary>
		Dynamic
	}
}
