namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Whether a conditional object is shown when its condition is true or when it is false.
	/// </summary>
	public enum ConditionDisplayType
	{
		DisplayIfConditionTrue = 0,
		DisplayIfConditionFalse = 1,

		// Names callers use for the values above.
		Should = DisplayIfConditionTrue,
		ShouldNot = DisplayIfConditionFalse,
		DoNotPrint = DisplayIfConditionFalse,
		DoNotDisplay = DisplayIfConditionFalse
	}
}
