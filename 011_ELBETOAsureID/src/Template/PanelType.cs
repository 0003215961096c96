namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Describes the panel type of a core visual object.
	/// </summary>
	public enum PanelType
	{
		/// <summary>
		/// Cyan, magenta, yellow ribbon panel.
		/// </summary>
		CYM_PANEL = 0,

		/// <summary>
		/// Black ribbon panel.
		/// </summary>
		K_PANEL = 1,

		/// <summary>
		/// Film coating.
		/// </summary>
		F_PANEL = 2,

		/// <summary>
		/// Clear overlay.
		/// </summary>
		O_PANEL = 3,

		/// <summary>
		/// Invisible panel for overlay encoding.
		/// </summary>
		I_PANEL = 4
	}
}
