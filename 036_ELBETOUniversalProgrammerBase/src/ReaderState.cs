namespace ELBETO.UniversalProgrammer.Base
{
	public enum ReaderState
	{
		/// <summary>
		/// Values match the PC/SC SCARD_ state codes and rise in order. A higher value means the
		/// card is further along, from absent to ready with a protocol set.
		/// </summary>
		SCARD_UNKNOWN = 0x0000, //This value implies the driver is unaware of the current state, and hence could not return the current state in the pdwState parameter.  
		SCARD_ABSENT = 0x0001, //There is no card in the reader.  
		SCARD_PRESENT = 0x0002, //There is a card in the reader, but it has not been moved into position for use.  
		SCARD_SWALLOWED = 0x0003, //There is a card in the reader in position for use. The card is not powered.  
		SCARD_POWERED = 0x0004, //Power is being provided to the card, but the reader driver is unaware of the mode of the card.  
		SCARD_NEGOTIABLE = 0x0005, //The card has been reset and is awaiting PTS negotiation. 
		SCARD_SPECIFIC = 0x0006 //The card has been reset and specific communication protocols have been established.
	}
}
