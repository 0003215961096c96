namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// These enumerations are used to provide instruction regarding
	/// how a clone should be translated.
	/// </summary>
	public enum TranslationInstruction
	{
		/// <summary>
		/// The destination cloning period should not translate the source
		/// field and instead just use the source field.
		/// </summary>
		DoNotTranslate,

		/// <summary>
		/// When translating the specified fields, translate them toward the
		/// origin of the coordinate system.
		/// </summary>
		TranslateTowardOrigin,

		/// <summary>
		/// When translating the specified fields, translate them away from the
		/// origin of the coordinate system.
		/// </summary>
		TranslateAwayFromOrigin,
	}
}
