using System;
using System.Linq;
using ELBETO.SecureIssuance.SymeNia;

namespace ELBETO.SecureIssuance.CredentialEncoder
{
    /// <summary>
    /// Base of the credential encoder readers: a PC/SC reader, addressed by its name, with one
    /// service context and at most one card connection at a time. Subclasses add the reader's own
    /// commands (firmware, board type, PACS and serial-number reads).
    /// </summary>
    public abstract class Reader : IDisposable
    {
        protected nint _readerContext = IntPtr.Zero;
        protected nint _cardHandle = IntPtr.Zero;
        protected bool _isInitialized;
        protected bool _isConnected;
        protected ShareMode _shareMode = ShareMode.SCARD_SHARE_SHARED;
        protected ProtocolType _activeProtocol = ProtocolType.SCARD_PROTOCOL_T0 | ProtocolType.SCARD_PROTOCOL_T1;

        /// <summary>
        /// The reader's name as the smart card service lists it.
        /// </summary>
        public string PcscReaderName { get; protected set; }

        public abstract bool UsingSecureChannel { get; }

        public abstract byte[] GetReaderFirmwareVersion(out string errorMsg);

        public abstract string GetReaderBoardType(out string errorMsg);

        public abstract byte[] GetReaderUniqueID(out string errorMsg);

        public abstract bool RestoreReaderDefaultConfiguration(out string errorMsg);

        public abstract byte[] ReadPacsFormatData(CredentialType credentialType, out string errorMsg);

        public abstract string ReadCardSerialNumber(out string errorMsg);

        public abstract void Dispose();

        /// <summary>
        /// Establishes the service context once; true while it is held.
        /// </summary>
        protected bool InitializeReader()
        {
            if (!_isInitialized)
            {
                _isInitialized = SCardInterop.SCardEstablishContext(0 /* user scope */, IntPtr.Zero, IntPtr.Zero, ref _readerContext) == ErrorType.Success;
            }
            return _isInitialized;
        }

        /// <summary>
        /// Connects to the card in the reader with the share mode and protocols set in _shareMode and
        /// _activeProtocol; _activeProtocol then holds the protocol the card uses. An open connection
        /// is kept unless reconnect is asked for.
        /// </summary>
        public virtual bool Connect(out string errorMsg, bool useSecureChannel = false, bool reconnect = false)
        {
            errorMsg = string.Empty;
            if (_isConnected)
            {
                if (!reconnect)
                {
                    return true;
                }
                SCardInterop.SCardDisconnect(_cardHandle, CardDispositionMode.SCARD_LEAVE_CARD);
                _isConnected = false;
            }

            if (!InitializeReader())
            {
                errorMsg = "Error: the smart card service is not available.";
                return false;
            }

            ErrorType errCode = SCardInterop.SCardConnect(_readerContext, PcscReaderName, _shareMode, _activeProtocol, ref _cardHandle, ref _activeProtocol);
            if (errCode != ErrorType.Success)
            {
                errorMsg = "Error: unable to connect to reader \"" + PcscReaderName + "\": " + errCode;
                return false;
            }
            _isConnected = true;
            return true;
        }

        /// <summary>
        /// Closes the card connection, leaving the card as it is; false when none was open.
        /// </summary>
        public virtual bool Disconnect()
        {
            if (!_isConnected)
            {
                return false;
            }
            ErrorType errCode = SCardInterop.SCardDisconnect(_cardHandle, CardDispositionMode.SCARD_LEAVE_CARD);
            _isConnected = false;
            _cardHandle = IntPtr.Zero;
            return errCode == ErrorType.Success;
        }

        /// <summary>
        /// True when a card is in the reader, waiting up to timeoutSeconds for one to arrive (0: only
        /// look); atr gets the card's answer to reset.
        /// </summary>
        public bool IsCardPresent(int timeoutSeconds, out byte[] atr)
        {
            atr = new byte[0];
            if (string.IsNullOrEmpty(PcscReaderName) || !InitializeReader())
            {
                return false;
            }

            ReaderState[] states = { new ReaderState { szReader = PcscReaderName, dwCurrentState = CardState.SCARD_STATE_UNAWARE, rgbAtr = new byte[36] } };
            ErrorType errCode = SCardInterop.SCardGetStatusChange(_readerContext, 0, states, 1);
            if (errCode == ErrorType.Success && (states[0].dwEventState & CardState.SCARD_STATE_PRESENT) == 0 && timeoutSeconds > 0)
            {
                // Wait for the state to change from the one just read.
                states[0].dwCurrentState = states[0].dwEventState & ~CardState.SCARD_STATE_CHANGED;
                errCode = SCardInterop.SCardGetStatusChange(_readerContext, (uint)timeoutSeconds * 1000, states, 1);
            }

            if (errCode != ErrorType.Success || (states[0].dwEventState & CardState.SCARD_STATE_PRESENT) == 0)
            {
                return false;
            }
            atr = states[0].rgbAtr.Take((int)Math.Min(states[0].cbAtr, (uint)states[0].rgbAtr.Length)).ToArray();
            return true;
        }
    }
}
