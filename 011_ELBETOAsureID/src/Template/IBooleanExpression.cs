namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// A condition over the template's data fields that decides whether an object is shown.
	/// </summary>
	public interface IBooleanExpression
	{
		/// <summary>
		/// True when the condition holds for the current field values.
		/// </summary>
		bool Evaluate();

		/// <summary>
		/// Fields the condition reads.
		/// </summary>
		DataFieldManager DataFieldManager { get; set; }
	}
}
