/*
 * Wraps the Windows PC/SC API (winscard.dll, declared in PcscAPI) behind one object that owns a
 * resource-manager context and at most one card connection. The constructor fills m_hContext, and
 * Connect fills m_hCard and the negotiated protocol. The card-level calls (ATR, UID, transactions)
 * all go through that handle, so Connect must come first. Reader listing and firmware queries use
 * only the context: GetActiveReaders drops any current connection, and GetReaderFWVersion opens
 * and closes its own direct connection. Every non-success status goes through CheckErrorCode and
 * becomes a Dir exception, and Dispose disconnects before it releases the context.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using ELBETO.iDirector;


namespace ELBETO.iDirector.Driver.OKiClassReader
{
	// Provide access to PCSC smart card readers.
	public class PCSC : IDisposable
	{
		#region Private Members
		/// <summary>
		/// Context from SCardEstablishContext; reset to zero in Dispose, so a second Dispose skips
		/// the release.
		/// </summary>
		private IntPtr m_hContext = IntPtr.Zero;
		/// <summary>
		/// Card handle from SCardConnect; it is meaningful only while Connected is true.
		/// </summary>
		private IntPtr m_hCard = IntPtr.Zero;

		/// <summary>
		/// Protocol the reader chose in Connect, T0 or T1; GetUID passes it to IORequest for
		/// SCardTransmit.
		/// </summary>
		private ProtocolType m_ap;
		#endregion

		#region Constructors
		// Establishes a context to the smard card subsystem.
		public PCSC()
		{
			// A failed context throws from the constructor, so no instance is created without a
			// context.
			this.CheckErrorCode(PcscAPI.SCardEstablishContext(0, IntPtr.Zero, IntPtr.Zero, ref m_hContext));
		}
		#endregion


		#region Public Members
		// Connect to a PCSC reader.
		public void Connect(string pcscname)
		{
			// Reconnecting closes the previous card handle first, so the old handle is not left
			// open.
			if(this.Connected)
			{
				this.Disconnect();
			}
			
			// connect to reader
			this.CheckErrorCode(PcscAPI.SCardConnect(m_hContext, pcscname, ShareMode.SCARD_SHARE_SHARED, ProtocolType.SCARD_PROTOCOL_T0 | ProtocolType.SCARD_PROTOCOL_T1, ref m_hCard, ref m_ap), pcscname);

			// Set only after CheckErrorCode returns, so a failed connect leaves the instance
			// disconnected.
			this.Connected = true;
		}

		// Disconnect from the reader.
		public void Disconnect()
		{
			if(this.Connected)
			{
				// If SCardDisconnect fails, the exception is thrown before the flag is cleared, so
				// Connected stays true.
				this.CheckErrorCode(PcscAPI.SCardDisconnect(m_hCard, CardDispositionMode.SCARD_LEAVE_CARD));
				this.Connected = false;
			}
		}

		// Retrieve the ATR.
		public uint GetATR(ref byte[] ATR, out CardType ct)
		{
			// In/out length: the caller's buffer size goes in, and the number of ATR bytes written
			// comes back and is returned.
			uint iRecvLength = (uint)ATR.Length;

			ct = CardType.Unknown;
			this.CheckErrorCode(PcscAPI.SCardGetAttrib(m_hCard, DeviceAttribute.SCARD_ATTR_ATR_STRING, ATR, ref iRecvLength));

			// Classification reads bytes 0 to 2 and the low nibble of byte 16, so the buffer must
			// hold at least 17 bytes. Example: 3B 0F FF with 0x11 at byte 16 gives MiFare; the
			// same prefix with 0x23 at byte 16 (low nibble 3) gives iCLASS.
			if ((ATR[0] == 0x3B) && 
				(ATR[1] == 0x0F) && 
				(ATR[2] == 0xFF) && 
				((ATR[16] & 0x0F) == 1))
            {
                if (ATR[16] == 0x11)
                {
					// MF-1K
					ct = CardType.MiFare;
                }
                else if (ATR[16] == 0x21)
                {
					// MF-4K
					ct = CardType.MiFare;
				}
                else if (ATR[16] == 0x31)
                {
					// MF-UL
					ct = CardType.MiFare;
                }
                else
				{
					// Low nibble 1 with a high nibble other than 1, 2 or 3, for example 0x41,
					// stays Unknown.
					ct = CardType.Unknown;
				}
			}
            else if ((ATR[0] == 0x3B) && 
				(ATR[1] == 0x0F) && 
				(ATR[2] == 0xFF) && 
				((ATR[16] & 0x0F) == 3))
            {
				ct = CardType.iCLASS;
            }
            else if ((ATR[0] == 0x3B) && 
				(ATR[1] == 0x81) &&
				(ATR[2] == 0x80))
            {
				// DesFire
				ct = CardType.DesFire;
			}
            else if ((ATR[0] == 0x3B) && 
				(ATR[1] == 0x8F) &&
				(ATR[2] == 0x80))
            {
				// For the 3B 8F 80 prefix, iCLASS needs byte 13 = 0x00 and byte 14 in 0x17..0x20;
				// otherwise ct keeps the Unknown value set above.
				if (ATR[13] == 0x00 && ATR[14] >= 0x17 && ATR[14] <= 0x20)
				{
					ct = CardType.iCLASS;
				}
			}
			else if (ATR[0] == 0x3B)
			{
				// Any other ATR whose first byte is 0x3B is classed as Prox.
				ct = CardType.Prox;
			}
			else
			{
				// A first byte other than 0x3B throws, so a caller such as ReadFmt_ok never
				// receives such an ATR.
				throw new DirExceptionUnknownFailure();
			}
			// Returns the length the reader reported, not the buffer size; the classification goes
			// out through ct.
			return iRecvLength;
		}

		// The card handle of the connection, for APDUs sent through PcscAPI.
		public nint HCARD
		{
			get { return m_hCard; }
		}

		// Retrieve the ATR as long as the reader gives it.
		public byte[] ReadATR()
		{
			// 36 bytes is the largest ATR accepted; the array is then trimmed to the reported
			// length, for example 20.
			byte[] atr = new byte[36];
			uint len = (uint)atr.Length;
			this.CheckErrorCode(PcscAPI.SCardGetAttrib(m_hCard, DeviceAttribute.SCARD_ATTR_ATR_STRING, atr, ref len));
			Array.Resize(ref atr, (int)len);
			return atr;
		}

		// Retrieve the card's UID with the PC/SC Get Data command (FF CA 00 00 00).
		public byte[] GetUID()
		{
			// The IORequest is built from the protocol negotiated in Connect; the receive PCI
			// argument is passed as 0.
			IORequest iorq = new IORequest(m_ap);
			byte[] cmd = new byte[] { 0xFF, 0xCA, 0x00, 0x00, 0x00 };
			byte[] recv = new byte[32];
			uint len = (uint)recv.Length;
			this.CheckErrorCode(PcscAPI.SCardTransmit(m_hCard, ref iorq, cmd, (uint)cmd.Length, 0, recv, ref len));
			// The last two received bytes are the status word. Fewer than two bytes, or anything
			// other than 90 00, throws DataNotAvailable.
			if (len < 2 || recv[len - 2] != 0x90 || recv[len - 1] != 0x00)
				throw new DirExceptionDataNotAvailable();
			// Strips the status word: 9 bytes received give a 7-byte UID.
			Array.Resize(ref recv, (int)len - 2);
			return recv;
		}

		/// <summary>
		/// Begin and End bracket exclusive access on m_hCard. Both need an open connection, and
		/// each failure throws through CheckErrorCode.
		/// </summary>
		public void BeginTransaction()
		{
			this.CheckErrorCode(PcscAPI.SCardBeginTransaction(m_hCard));
		}

		public void EndTransaction()
		{
			// The card is left in place when the transaction ends.
			this.CheckErrorCode(PcscAPI.SCardEndTransaction(m_hCard, CardDispositionMode.SCARD_LEAVE_CARD));
		}

		/// <summary>
		/// Returns reader names, optionally only those with a card present, then optionally
		/// filtered by name and firmware range. A MaxVer of zero or less turns that filter off.
		/// </summary>
		public string[] GetActiveReaders(bool bWithCardOnly, int minVer, int MaxVer)
		{
			// Drops any current card connection before listing readers.
			this.Disconnect();

			List<string> readerNamesArray = new List<string>();

			char[] readerName = null;

			uint readerNamesLen;

			ErrorType err;

			//Get list of readers
			for (;;)
			{
				// Allocate memory for the string.
				if (readerName == null)
				{
					// The buffer starts at 1024 chars and is replaced only when the service
					// reports that it needs more.
					readerName = new char[1024];
				}
				readerNamesLen = (uint) readerName.Length;

				// Retrieve a delimited list of reader friendly names.
				err = PcscAPI.SCardListReaders(m_hContext, null, readerName, ref readerNamesLen);

				// If the error is that they didn't supply a long enough buffer then retry with the suggested length.
				if (err == ErrorType.SCARD_E_INSUFFICIENT_BUFFER)
				{
					// Retries only when the reported length exceeds the buffer; otherwise the loop
					// ends with the current contents.
					if (readerNamesLen > readerName.Length)
					{
						readerName = new char[readerNamesLen];
						continue;
					}
				}
                else if (err == ErrorType.SCARD_E_INVALID_PARAMETER || err == ErrorType.SCARD_E_NO_READERS_AVAILABLE)
				{
					// No readers, or an invalid parameter, returns an empty array instead of
					// throwing.
					return readerNamesArray.ToArray();
				}
				else if (err != ErrorType.SCARD_S_SUCCESS)
				{
					//Other error
					throw new DirExceptionLowLevelProtocolError((int)err);
				}
				break;
			}


			// Build the array containing the name of each reader.
			int readerIndex = 0;

			// For each character in the readerName string.
			for (int x = 0; x < (readerNamesLen-1); x++)
			{   
				// If we've found the null-terminating character.
				if (readerName[x] == '\0' && x != readerIndex)
				{
					// Each '\0' ends a name that starts at readerIndex, and consecutive nulls add
					// no empty name. Example: "A\0BC\0\0" with length 6 scans x = 0..4 and yields
					// "A", then "BC".
					string strName = new string(readerName, readerIndex, x-readerIndex);
					// A name that repeats is added once.
					if (!readerNamesArray.Contains(strName))
					{
						readerNamesArray.Add(strName);
					}
					readerIndex = x + 1;
				}
			}

			
			if (bWithCardOnly)
			{
				//Refine active readers list
				ReaderState[] states = new ReaderState[readerNamesArray.Count];

				for (int i = 0; i < states.Length; i++)
				{
					states[i].szReader = readerNamesArray[i];
					states[i].pvUserData = IntPtr.Zero;
					states[i].dwCurrentState = CardState.SCARD_STATE_UNAWARE;
					states[i].dwEventState = CardState.SCARD_STATE_UNAWARE;
				}

				uint StateCount = (uint)states.Length;

				// Timeout 0, with every current state UNAWARE, makes the call return at once with
				// each reader's present state in dwEventState.
				err = PcscAPI.SCardGetStatusChange(m_hContext, 0, states, StateCount);

				if (err != ErrorType.SCARD_S_SUCCESS)
				{
					throw new DirExceptionLowLevelProtocolError((int)err);
				}

				List<string> activeReadersArray = new List<string>();

				for (int i = 0; i < states.Length; i++)
				{
					// Keeps only readers whose event state has the PRESENT bit, in listing order.
					if ((states[i].dwEventState & CardState.SCARD_STATE_PRESENT) == CardState.SCARD_STATE_PRESENT)
					{
						activeReadersArray.Add(states[i].szReader);
					}
				}
				readerNamesArray = activeReadersArray;
			}

			if (MaxVer > 0)
			{
				for (int i = 0; i < readerNamesArray.Count; i++)
				{
					string name = readerNamesArray[i];
					string nameUpper = name.ToUpper();
					// Only names matching one of the two pattern groups are candidates; every
					// other reader is removed.
					if ((nameUpper.Contains("TORTENIX") && nameUpper.Contains("25") && nameUpper.Contains("-CL "))
						|| (nameUpper.Contains("TORTENIX") && nameUpper.Contains("27") && nameUpper.Contains("CK") && nameUpper.Contains("CL")))
					{
						//Tortenix reader needs check version
						try
						{
							uint uiVersion = GetReaderFWVersion(name);
							// A reader is kept only when its version lies within minVer..MaxVer
							// inclusive, for example 1..1000 as SupportedPorts passes.
							if (uiVersion < minVer || uiVersion > MaxVer)
							{
								//reader not accepted
								readerNamesArray.RemoveAt(i);
								// Stepping back after RemoveAt makes the next pass check the
								// element that moved into slot i.
								i--;
							}
						}
						catch (Exception e)
						{
							// A reader whose version cannot be read is dropped as well.
							readerNamesArray.RemoveAt(i);
							i--;
						}
					}
					else
					{
						//reader not accepted
						readerNamesArray.RemoveAt(i);
						i--;
					}
				}
			}
			return readerNamesArray.ToArray();
		}

		/// <summary>
		/// Reads a named reader's firmware version through a control code; it needs no card and
		/// does not touch m_hCard.
		/// </summary>
		public uint GetReaderFWVersion(string pcscName)
		{
			IntPtr hCard = IntPtr.Zero;
			ProtocolType ap = ProtocolType.SCARD_PROTOCOL_UNDEFINED;
			// Direct share mode with no protocol lets the connect succeed without a card in the
			// reader.
			CheckErrorCode(PcscAPI.SCardConnect(m_hContext, pcscName, ShareMode.SCARD_SHARE_DIRECT, ProtocolType.SCARD_PROTOCOL_UNDEFINED, ref hCard, ref ap), pcscName);
			try
			{
				byte[] pbRecv = new byte[300];
				uint lpBytesReturned = 300;
				CheckErrorCode(PcscAPI.SCardControl(hCard, ReaderControlCode.CM_IOCTL_GET_FW_VERSION, null, 0, pbRecv, 300, ref lpBytesReturned), pcscName);
				// The first two bytes form a little-endian 16-bit value: 0x05 then 0x01 give
				// 0x0105 = 261.
				return (uint)(pbRecv[0] + (pbRecv[1] << 8));
			}
			finally
			{
				// Runs on success and on failure, and its status is ignored, so it cannot replace
				// an exception already thrown.
				PcscAPI.SCardDisconnect(hCard, CardDispositionMode.SCARD_LEAVE_CARD);
			}
		}

		#endregion

		#region Protected Members
		protected void CheckErrorCode(ErrorType err)
		{
			this.CheckErrorCode(err, String.Empty);
		}

		/// <summary>
		/// The port name goes only into DirExceptionPortNotFound for an unknown reader. Every other
		/// non-success code throws too, and unmapped codes throw LowLevelProtocolError with the raw
		/// value.
		/// </summary>
		protected void CheckErrorCode(ErrorType err, string port)
		{
			if (err == ErrorType.SCARD_S_SUCCESS)
			{
				return;
			}
			switch (err)
			{
				case ErrorType.SCARD_E_UNKNOWN_READER:
					throw new DirExceptionPortNotFound(port);
				case ErrorType.SCARD_E_TIMEOUT:
					throw new DirExceptionDeviceTimeOut();
				case ErrorType.SCARD_E_SHARING_VIOLATION:
					throw new DirExceptionDeviceSharingViolation();
				case ErrorType.SCARD_W_REMOVED_CARD:
					throw new DirExceptionFailedConnectVolume();
				default:
					throw new DirExceptionLowLevelProtocolError((int)err);
			}
		}
		#endregion

		#region Properties

		public bool Connected
		{
			get; private set;
		}
		#endregion

		#region IDispose Members

		// Implement IDispose.
		public void  Dispose()
		{
			// The card connection is closed before the context it belongs to is released.
			this.Disconnect();

			if(m_hContext != IntPtr.Zero)
			{
				PcscAPI.SCardReleaseContext(m_hContext);
				m_hContext = IntPtr.Zero;
			}
		}

		#endregion
	}

	#region PCSC RAPI Class

	/// <summary>
	/// P/Invoke declarations for winscard.dll plus one entry point from scardsyn.dll; each returns
	/// the raw status that PCSC passes to CheckErrorCode.
	/// </summary>
	internal class PcscAPI
	{

		[DllImport("winscard.dll")]
		public static extern ErrorType SCardBeginTransaction(IntPtr hCard);

		[DllImport("winscard.dll")]
		public static extern ErrorType SCardEndTransaction(IntPtr hCard, CardDispositionMode cardDispositionMode);

		[DllImport("winscard.dll")]
		public static extern ErrorType SCardEstablishContext(uint scope, IntPtr reserved1, IntPtr reserved2, ref IntPtr hContext);

		[DllImport("winscard.dll")]
		public static extern ErrorType SCardReleaseContext(IntPtr hContext);

		[DllImport("winscard.dll")]
		public static extern ErrorType SCardConnect(IntPtr hContext, string readerName, ShareMode shareMode, ProtocolType protocol, ref IntPtr hCard, ref ProtocolType activeProtocol);

		[DllImport("winscard.dll")]
		public static extern ErrorType SCardDisconnect(IntPtr hCard, CardDispositionMode cardDispositionMode);

		[DllImport("winscard.dll")]
		public static extern ErrorType SCardReconnect(IntPtr hCard, ShareMode shareMode, ProtocolType protocol, InitializationMode initialization, ref ProtocolType activeProtocol);

		/// <summary>
		/// The ANSI entry point returns a multi-string of null-separated names, which
		/// GetActiveReaders splits.
		/// </summary>
		[DllImport("winscard.dll", EntryPoint = "SCardListReadersA", CharSet = CharSet.Ansi)]
		public static extern ErrorType SCardListReaders(IntPtr hContext, string groups, [Out] char[] readerNames, ref uint readerNamesLen);

		[DllImport("winscard.dll")]
		public static extern ErrorType SCardIsValidContext(IntPtr hContext);

		[DllImport("winscard.dll")]
		public static extern ErrorType SCardFreeMemory(IntPtr hContext, IntPtr pvMem);

		[DllImport("winscard.dll")]
		public static extern ErrorType SCardStatus(IntPtr hCard, [Out] char[] readerName, ref uint readerNameLen, ref uint cardState, ref ProtocolType protocol, [Out] byte[] atr, ref uint atrLen);

		[DllImport("winscard.dll")]
		public static extern ErrorType SCardTransmit(IntPtr hCard, [In] ref IORequest pioSendPci, [In] byte[] sendBuffer, uint sendBufferLen, int pioRecvPci, [Out] byte[] recBuffer, ref uint recBufferLen);

		[DllImport("winscard.dll")]
		public static extern ErrorType SCardControl(IntPtr hCard, ReaderControlCode dwControlCode, [In] byte[] buffer, uint bufferLen, [Out] byte[] recBuffer, uint recBufferSize, ref uint recBufferLen);

		[DllImport("winscard.dll")]
		public static extern ErrorType SCardSetAttrib(IntPtr hCard, DeviceAttribute dwAttrId, [In] byte[] pbAttr, uint cbAttrLen);

		[DllImport("winscard.dll")]
		public static extern ErrorType SCardGetAttrib(IntPtr hCard, DeviceAttribute dwAttrId, [In][Out] byte[] pbAttr, ref uint cbAttrLen);

		/// <summary>
		/// SizeParamIndex 3 ties the marshalled array length to nReaders; In/Out copies
		/// dwEventState back to the caller's array.
		/// </summary>
		[DllImport("winscard.dll", EntryPoint = "SCardGetStatusChangeA", CharSet = CharSet.Ansi)]
		public static extern ErrorType SCardGetStatusChange(IntPtr hContext, uint Timeout, [In][Out][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] ReaderState[] rgReaderStates, uint nReaders);

		[DllImport("winscard.dll")]
		public static extern ErrorType SCardCancel(IntPtr hContext);

		[DllImport("scardsyn.dll")]
		public static extern ErrorType SCardCLICCTransmit(IntPtr hCard, [In] byte[] buffer, uint bufferLen, [Out] byte[] recBuffer, ref uint recBufferLen);
	}
	#endregion
}
