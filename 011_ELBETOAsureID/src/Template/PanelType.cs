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
		I_PANEL = 4,

		/// <summary>
		/// Names callers use for the panels above.
		/// </summary>
		Color = CYM_PANEL,
		Front = CYM_PANEL,
		Default = CYM_PANEL,
		Panel = CYM_PANEL,
		K = K_PANEL,
		KPanel = K_PANEL,
		Keyed = K_PANEL,
		Back = K_PANEL,
		Film = F_PANEL,
		FPanel = F_PANEL,
		Foil = F_PANEL,
		Overlay = O_PANEL,
		Image = I_PANEL,

		/// <summary>
		/// Not printed on any ribbon panel.
		/// </summary>
		None = 5,

		/// <summary>
		/// Layers of the back of the card.
		/// </summary>
		BackPvc = 6,
		Magstripe = 7,
		Signature = 8,
		Takeover = 9
	}
}
