namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Comparison of a data field's value in a template condition.
	/// </summary>
	public enum CompareOperator
	{
		Equal = 0,
		NotEqual = 1,
		LessThan = 2,
		LessThanEquals = 3,
		GreaterThan = 4,
		GreaterThanEquals = 5,
		IsNull = 6,
		IsNotNull = 7,
		IsNullOrBlank = 8,
		IsNotNullOrBlank = 9
	}
}
