namespace ELBETO.UniversalProgrammer.Base
{
	public enum ShareMode
	{
		SCARD_SHARE_EXCLUSIVE = 0x0001, //This application is not willing to share this card with other applications. 
		SCARD_SHARE_SHARED = 0x0002, //This application is willing to share this card with other applications. 
		/// <summary>
		/// In PC/SC, direct mode gives access to the reader itself, without a card.
		/// </summary>
		SCARD_SHARE_DIRECT = 0x0003
	}
}
