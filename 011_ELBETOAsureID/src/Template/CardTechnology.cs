namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Card technology a mini encoding application encodes, in the order the wizard lists them.
	/// </summary>
	public enum CardTechnology
	{
		iClass = 0,
		Seos = 1,
		Mifare = 2,
		Desfire = 3,
		Prox = 4
	}
}
