namespace ELBETO.UniversalProgrammer.Base
{
	public enum ProtocolType
	{
		SCARD_PROTOCOL_UNDEFINED = 0x0000, //There is no active protocol. 
		SCARD_PROTOCOL_T0 = 0x0001, //T=0 is the active protocol. 
		SCARD_PROTOCOL_T1 = 0x0002, //T=1 is the active protocol. 
		/// <summary>
		/// Values match the PC/SC constants of the same names. RAW sits in a separate high bit,
		/// apart from T0 and T1.
		/// </summary>
		SCARD_PROTOCOL_RAW = 0x00010000

	}
}
