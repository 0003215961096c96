/*
 * Drives a SAM-backed Picopass programmer to configure, encode, read or roll keys on an iCLASS
 * card for one work order. Execute is the entry point: it opens a dispatcher and SAM for the named
 * encoder and starts a secure session. It then reads the card serial number and chip
 * configuration, configures a blank card if the memory map asks for it, and hands off to a read,
 * write or key-rolling helper chosen by InstructionType, DataType and CredentialType. Each helper
 * gets key OIDs from OIDFinder using the key set names on KeySetiCLASS, checks them against the
 * work order's known and customer keys, and passes parameter objects to the programmer. Most
 * failures inside the card session come back as errorMsg text and a false result.
 * GetReferencedKeyInfo follows the same branches to list the key OIDs and non-standard key set
 * names a work order needs.
 */
namespace ELBETO.UniversalProgrammer.iClassUniversalPlugin
{
    using ELBETO.PACSFormat;
    using ELBETO.UniversalProgrammer.Base;
    using QuaroFen.Asn1.Messaging.Artemis;
    using QuaroFen.Asn1.Messaging.Artemis.Support;
    using QuaroFen.Smartcard.CardEdge.Artemis;
    using QuaroFen.Smartcard.Reader.Artemis.Configuration;
    using QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// Encapsulates information that the encoder uses for work orders. You may add to this class.
    /// </summary>
    [Serializable]
    public class iClassWorkOrderInstruction : WorkOrderInstruction
    {
        /// <summary>
        /// The name of the standard iCLASS key set.
        /// </summary>
        internal const string ICLASS_STANDARD_KEYSET_NAME = "Standard";

        /// <summary>
        /// Initializes a new instance of the <see cref="iClassWorkOrderInstruction"/> class.
        /// </summary>
        public iClassWorkOrderInstruction()
        {
            // Starts from an empty format with no parameters, so FormatInfo is never null when
            // BuildParameters and BuildSOParameters pass it to the format store's
            // GenerateFormatData.
            FormatInfo = new Format(string.Empty, new List<FormatParameter>(0));
            // Encode is the default, so Execute writes a credential or custom data unless the
            // caller switches InstructionType to Read or RollKeys before running it.
            InstructionType = WorkInstructionType.Encode;
            // A fresh iClassKeySet gives every helper a non-null key set. Its Configuration,
            // SoKeyConfiguration, RollKeyConfiguration and ChangeKeyConfiguration names are what
            // every OIDFinder lookup in this class is keyed on.
            KeySet = new iClassKeySet();
        }

        /// <summary>
        /// Gets the <see cref="iClassKeySet"/>.
        /// </summary>
        /// <value>The <see cref="iClassKeySet"/>.</value>
        public iClassKeySet KeySetiCLASS
        {
            // A direct cast is used, so if KeySet is replaced with a key set of another type,
            // every access to this property throws InvalidCastException instead of returning null.
            get { return (iClassKeySet)KeySet; }
        }

        /// <summary>
        /// Gets the unique identifier of the plugin.
        /// </summary>
        /// <value>The <see cref="uint"/> that represents the plugin ID.</value>
        public override uint PluginID
        {
            get { return 1; }     // 1 reserved for iClass Plugin.
        }

        /// <summary>
        /// Gets the last known value for a SAM credential counter.
        /// </summary>
        /// <param name="readerName">The SAM name the card is connected to.</param>
        /// <param name="counterType">The card data model for the card.</param>
        /// <returns>
        /// A <see cref="uint"/> representing the last known counter value; zero (0), if the counter type is not supported.
        /// </returns>
        /// <remarks>These values come from the card data model (CCT).  Until configuration has occurred, this method should return zero. </remarks>
        public uint GetCredentialCounter(string readerName, CounterType counterType)
        {
            // A dispatcher and SAM are opened for this one call and disposed before it returns, so
            // no reader connection is held between calls. The counter value itself comes from
            // iClassUtils for the requested counter type.
            using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(readerName))
            {
                using (ArtemisSam artemisSam = dispatcher.GetArtemisSam())
                {
                    // The value is returned from inside both using blocks, so the SAM is disposed
                    // first and then the dispatcher, after the counter has been read.
                    return iClassUtils.GetCredentialCounter(artemisSam, counterType);
                }
            }
        }

        /// <summary>
        /// Gets the applet version of the SAM attached to the reader.
        /// </summary>
        /// <param name="readerName">The reader name for the SAM attached.</param>
        /// <returns>Returns a <see cref="Version"/> value representing the encoder supported version.</returns>
        public override Version GetAppletVersion(string readerName)
        {
            // Passes the reader name straight to iClassUtils. No dispatcher or SAM is opened in
            // this class for this query.
            return iClassUtils.GetAppletVersion(readerName);
        }

        /// <summary>
        /// Retrieves card information if a card is present in the field.
        /// </summary>
        /// <param name="readerName">The reader name that currently has a card present within the field.</param>
        /// <returns>A <see cref="CardInfo"/> in the event the card is currently active, else null.</returns>
        public CardInfo GetCardInfo(string readerName)
        {
            // Opens its own dispatcher for the reader, separate from any Execute run, and releases
            // it before returning whatever the scan produced.
            using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(readerName))
            {
                using (ArtemisSam artemisSam = dispatcher.GetArtemisSam())
                {
                    // A missing SAM gives the same null result as a card that is not in the field,
                    // so callers only have one not-available case to handle.
                    if (artemisSam == null)
                    {
                        return null;
                    }

                    // The programmer is created and disposed around the scan but is not otherwise
                    // used in this method.
                    using (PicopassProgrammer plugin = new PicopassProgrammer(artemisSam))
                    {
                        try
                        {
                            // Autonomous mode is suspended before scanning, in the same order
                            // Execute uses before its own field scan.
                            artemisSam.SuspendAutonomousMode();
                            // Scans the field for an ISO 14443 Type B card. The call throws
                            // ArtemisMessageException with a Timeout code when no card answers,
                            // which the catch below treats as not present.
                            CardInfo cardInfo = artemisSam.ScanFieldForCard(QuaroFen.Asn1.Messaging.Artemis.FrameProtocol.EnumType.ISO14443TypeB);
                            // The serial number is stored on the instance as a side effect. A
                            // later Execute run replaces it with the CSN of the card it processes.
                            CardSerialNumber = cardInfo.Csn;
                            // Logs the answer bytes and the CSN as hex strings on two lines,
                            // joined by Environment.NewLine.
                            Logging.Instance.LogEvent(this, TraceEventType.Information, "ATR: {0}{1}CSN:{2}", Helper.ByteArrayToHexString(cardInfo.AtsOrAtqbOrAtr), Environment.NewLine, Helper.ByteArrayToHexString(cardInfo.Csn));
                            return cardInfo;
                        }
                        catch (ArtemisMessageException ex)
                        {
                            // A Timeout code is logged as no card on the reader. Every other
                            // Artemis error code is logged with its message. Both cases return
                            // null rather than throwing.
                            if (ex.ErrorCode == ErrorCode.EnumType.Timeout)
                            {
                                Logging.Instance.LogEvent(this, TraceEventType.Error, "Card not present on the reader/encoder");
                            }
                            else
                            {
                                Logging.Instance.LogEvent(this, TraceEventType.Error, "Error connecting to card: {0}", ex.Message);
                            }

                            return null;
                        }
                        finally
                        {
                            // Runs on success, on the caught Artemis error and on any other
                            // exception, so the RF field is switched off whichever way the scan
                            // ends.
                            artemisSam.TurnOffField();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is used by the client to process the card using our work instruction.
        /// Remember, it is your job to store error messages in errorMsg string instead of throwing exceptions.
        /// </summary>
        /// <param name="encoderInfo">Type: WorkOrderExecuteInfo(ELBETO.UniversalProgrammer.Base.WorkOrderExecuteInfo) is encapsulates information needed to communicate with the the card used within a given Work Order.</param>
        /// <param name="errorMsg">Type: string is where any error messages should be returned within.</param>
        /// <returns>true if encoding is successful, false otherwise.</returns>
        public override bool Execute(WorkOrderExecuteInfo encoderInfo, out string errorMsg)
        {
            // errorMsg starts empty, so success paths that never assign it still hand back an
            // empty string, as the out contract requires.
            errorMsg = string.Empty;
            // Stored on the instance so that BuildParameters and BuildSOParameters, called later
            // in this same run, generate the PAC from this store. When the store is null they fall
            // back to GeneratedPacsData.
            _formatStore = encoderInfo.FormatStore;

            // All card traffic happens inside these two using blocks. They close only after the
            // finally below has sent the last progress note, closed the secure session and
            // switched off the field.
            using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(encoderInfo.EncoderName))
            {
                using (ArtemisSam artemisSam = dispatcher.GetArtemisSam())
                {
                    // Without a SAM nothing can reach the card, so the run fails before any
                    // programmer is created and before there is a session to close.
                    if (artemisSam == null)
                    {
                        // The same resource text is returned to the caller and written to the log.
                        errorMsg = Properties.Resources.ErrorConnectingToSam;
                        Logging.Instance.LogEvent(this, TraceEventType.Error, Properties.Resources.ErrorConnectingToSam);
                        return false;
                    }

                    // Disposal order on the way out is programmer, then SAM, then dispatcher, the
                    // reverse of the order they are opened.
                    using (PicopassProgrammer programmer = new PicopassProgrammer(artemisSam))
                    {
                        try
                        {
                            // The SAM reset and autonomous-mode suspension come first, and the
                            // secure channel key must be on the programmer before
                            // StartSecureSession. Exceptions from these three steps are not caught
                            // in this method: they pass through the finally below and leave
                            // Execute.
                            artemisSam.Reset(); // do a soft SAM reset each time.
                            programmer.SecureChannelMasterKey = _secureChannelKey;
                            artemisSam.SuspendAutonomousMode();

                            try
                            {
                                // Any failure to open the secure session stops the run with a
                                // fixed resource message and logs the exception text. The finally
                                // still sends the 100 percent note and calls CloseSecureSession.
                                programmer.StartSecureSession();
                            }
                            catch (Exception ex)
                            {
                                errorMsg = Properties.Resources.ErrorEstablishingSecureConnection;
                                Logging.Instance.LogEvent(this, TraceEventType.Error, "{0}: {1}", Properties.Resources.ErrorEstablishingSecureConnection, ex.Message);
                                return false;
                            }

                            try
                            {
                                // Records whether this run configured a blank card. It only
                                // changes the progress value reported for encoding, 66 instead of
                                // 50.
                                bool configured = false;

                                // Progress runs 0 here, 33 if a blank card is configured, then 50
                                // or 66 for the operation, and the finally reports 100 on every
                                // exit from the session.
                                SendProgressNotification(encoderInfo.ProgressNotifier, Properties.Resources.ConnectingToCard, 0u);

                                // get initial card info.
                                CardInfo cardInfo = artemisSam.ScanFieldForCard(QuaroFen.Asn1.Messaging.Artemis.FrameProtocol.EnumType.ISO14443TypeB);

                                // The CSN is recorded before any configuration or write, so
                                // CardSerialNumber holds the card's value even when a later step
                                // fails.
                                CardSerialNumber = cardInfo.Csn;
                                Logging.Instance.LogEvent(this, TraceEventType.Information, "Executing iCLASS Work Instruction on card with CSN: {0}", Helper.ByteArrayToHexString(cardInfo.Csn));

                                // get card configuration
                                PicopassConfiguration configCode;
                                // configCode receives the card's current configuration. The custom
                                // data path compares it with the configuration the memory map was
                                // built for.
                                List<PicopassBook> configuredBooks = programmer.GetCurrentChipConfiguration(out configCode);
                                // Defaults to true. Without a memory map config, no blank-card
                                // configuration is attempted and the configured-card check is
                                // skipped as well.
                                bool expectedConfigured = true;

                                // check memory map config to see if we expect this to be configured or not.  We shouldn't allow overwrite unconfigured in this case.
                                if (MemoryMapConfig != null)
                                {
                                    // ExpectsConfiguredCard chooses between two paths: require a
                                    // card that is already configured, or configure a blank card
                                    // before encoding.
                                    expectedConfigured = (MemoryMapConfig as iClassMemoryMapConfig).ExpectsConfiguredCard;

                                    if (expectedConfigured)
                                    {
                                        // The card counts as configured only if the chip reports
                                        // at least one book whose first page exists and has
                                        // IsConfigured set. A null or empty book list, or a
                                        // missing page list, fails the same way as an unconfigured
                                        // page.
                                        if (configuredBooks == null || configuredBooks.Count == 0 || configuredBooks[0].Pages == null || configuredBooks[0].Pages.Count == 0 || !configuredBooks[0].Pages[0].IsConfigured)
                                        {
                                            // This message is returned to the caller and is not
                                            // logged. The finally still runs.
                                            errorMsg = "Error: Target card is not configured.";
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        // Blank-card configuration happens only for Encode. A Read
                                        // or RollKeys run on a card that does not expect to be
                                        // configured continues without it.
                                        if (InstructionType == WorkInstructionType.Encode)
                                        {
                                            // configure any blank cards
                                            configured = true;

                                            // ConfigureCard returns true when it finds the card
                                            // already configured, so getting past this call does
                                            // not mean this run changed the card.
                                            SendProgressNotification(encoderInfo.ProgressNotifier, Properties.Resources.ConfiguringCard, 33u);
                                            if (!ConfigureCard(encoderInfo, programmer, out errorMsg))
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                }

                                // With ReadCSNOnly set, the run ends successfully once the serial
                                // number has been captured and any blank-card configuration above
                                // has run.
                                if (!ReadCSNOnly)
                                {
                                    try
                                    {
                                        // Key rolling is checked before DataType and
                                        // CredentialType, so those settings have no effect on a
                                        // RollKeys run. IsSOOnly on the programmer decides whether
                                        // the master key or the debit key is rolled.
                                        if (InstructionType == WorkInstructionType.RollKeys)
                                        {
                                            SendProgressNotification(encoderInfo.ProgressNotifier, Properties.Resources.PerformingKeyRolling, 50u);
                                            return RollKeys(encoderInfo, programmer, out errorMsg, programmer.IsSOOnly());
                                        }
                                        else
                                        {
                                            // The progress value reflects whether a blank card was
                                            // configured first: 66 after configuration, 50
                                            // otherwise.
                                            SendProgressNotification(encoderInfo.ProgressNotifier, Properties.Resources.EncodingCard, configured ? (uint)66 : (uint)50);

                                            // The custom data path is taken only when the memory
                                            // map is an iClassMemoryMapConfig. Otherwise the
                                            // credential switch below runs, even when DataType is
                                            // CustomData.
                                            if (DataType == DataType.CustomData && MemoryMapConfig != null && MemoryMapConfig is iClassMemoryMapConfig)
                                            {
                                                iClassMemoryMapConfig memoryMapConfig = MemoryMapConfig as iClassMemoryMapConfig;

                                                iClassMemoryMapLocation[] locations = memoryMapConfig.SelectedMemoryLocations;

                                                if (locations != null)
                                                {
                                                    // Sorts the caller's array in place using the
                                                    // comparison defined by iClassMemoryMapLocation.
                                                    // WriteCustomData fills locations in this order, so
                                                    // the sort decides which location receives the first
                                                    // bytes.
                                                    Array.Sort(locations);

                                                    // The per-location existence check runs only when
                                                    // the card's configuration differs from the one the
                                                    // memory map was built for. When they match, every
                                                    // selected location is taken to exist.
                                                    if (configCode != memoryMapConfig.CardConfiguration)
                                                    {
                                                        foreach (iClassMemoryMapLocation loc in locations)
                                                        {
                                                            // Each location must match a book index and then a
                                                            // page index on the card. Both inner loops break on
                                                            // the first index match, so only the first matching
                                                            // book and page are examined.
                                                            bool found = false;
                                                            foreach (PicopassBook book in configuredBooks)
                                                            {
                                                                if (book.BookIndex == loc.BookIndex)
                                                                {
                                                                    foreach (PicopassPage page in book.Pages)
                                                                    {
                                                                        if (page.PageIndex == loc.PageIndex)
                                                                        {
                                                                            // A matching page passes if the location ends at
                                                                            // block 31 or lower, or if the book is Book0 or
                                                                            // Book1 under one of the listed configurations, in
                                                                            // which case any end block passes. Example: a
                                                                            // location ending at block 40 in Book1 passes on
                                                                            // High2K but fails on Standard2K.
                                                                            if (loc.EndBlockNumber <= (uint)31 ||
                                                                                (book.BookIndex == PicopassBookIndex.Book0 &&
                                                                                    (configCode == PicopassConfiguration.Standard6X ||
                                                                                        configCode == PicopassConfiguration.High16K ||
                                                                                        configCode == PicopassConfiguration.StandardSecurityTransportKeyChange16K ||
                                                                                        configCode == PicopassConfiguration.StandardSecurityExchangeReadabilityTransportKeyChangeSpark2)) ||
                                                                                (book.BookIndex == PicopassBookIndex.Book1 &&
                                                                                    (configCode == PicopassConfiguration.High16K ||
                                                                                        configCode == PicopassConfiguration.StandardSecurityExchangeReadabilityTransportKeyChangeSpark2 ||
                                                                                        configCode == PicopassConfiguration.High2K ||
                                                                                        configCode == PicopassConfiguration.HighSecurityTransportKeyChange6X
                                                                                    )
                                                                                )
                                                                            )
                                                                            {
                                                                                found = true;
                                                                            }

                                                                            // regardless of match, we found the page index matching the book index, so break
                                                                            break;
                                                                        }
                                                                    }

                                                                    // regardless of match, we found the page index matching the book index, so break
                                                                    break;
                                                                }
                                                            }

                                                            // found stays false when no book or page index
                                                            // matches, or when the end block is out of range for
                                                            // this configuration. A single failing location
                                                            // stops the whole run before anything is read or
                                                            // written.
                                                            if (!found)
                                                            {
                                                                errorMsg = "Memory location does not exist on target card.";
                                                                return false;
                                                            }
                                                        }
                                                    }

                                                    // Read puts the bytes in Data and reports success.
                                                    // Encode, the only other type that reaches this
                                                    // point, writes the locations instead.
                                                    if (InstructionType == WorkInstructionType.Read)
                                                    {
                                                        Data = ReadCustomData(encoderInfo, programmer, locations);
                                                        return true;
                                                    }
                                                    else
                                                    {
                                                        return WriteCustomData(encoderInfo, programmer, locations, out errorMsg);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // There is no default case. A CredentialType outside
                                                // these three leaves the switch without returning,
                                                // and the method ends at the final return false.
                                                switch (CredentialType)
                                                {
                                                    case CredentialType.Legacy:
                                                        if (InstructionType == WorkInstructionType.Read)
                                                        {
                                                            // ReadLegacyCredential sets Data, and PIN when PIN
                                                            // entry is supported, itself. The secure object read
                                                            // below instead returns bytes that are assigned
                                                            // here.
                                                            ReadLegacyCredential(encoderInfo, programmer);
                                                            return true;
                                                        }
                                                        else
                                                        {
                                                            return WriteLegacyCredential(encoderInfo, programmer, out errorMsg);
                                                        }

                                                    case CredentialType.SecureObject:
                                                        if (InstructionType == WorkInstructionType.Read)
                                                        {
                                                            Data = ReadSoCredential(encoderInfo, programmer);
                                                            return true;
                                                        }
                                                        else
                                                        {
                                                            return WriteSoCredential(encoderInfo, programmer, out errorMsg);
                                                        }

                                                    // For the combined type only Encode writes both
                                                    // credentials. A Read returns the legacy credential
                                                    // alone, with no secure object data.
                                                    case CredentialType.LegacyAndSecureObject:

                                                        if (InstructionType == WorkInstructionType.Encode)
                                                        {
                                                            return WriteLegacyAndSoCredential(encoderInfo, programmer, out errorMsg);
                                                        }
                                                        else
                                                        {
                                                            ReadLegacyCredential(encoderInfo, programmer);
                                                            return true;
                                                        }
                                                }
                                            }
                                        }
                                    }
                                    catch (PicopassProgrammerException pex)
                                    {
                                        // Maps programmer status codes to user-facing text. The
                                        // six credit-shortage codes share one message that names
                                        // the credit type from GetCreditDescription. Any unlisted
                                        // status gets the generic personalization error.
                                        switch (pex.Status)
                                        {
                                            case PicopassProgrammerStatus.FailedAuthenticationError:
                                                errorMsg = "Authentication Error";
                                                break;
                                            case PicopassProgrammerStatus.PICOPASS_ALREADY_CONFIGURED:
                                                errorMsg = Properties.Resources.ErrorCardAlreadyProgrammed;
                                                break;
                                            case PicopassProgrammerStatus.PICOPASS_NOT_CONFIGURED:
                                                errorMsg = Properties.Resources.ErrorCardNotConfigured;
                                                break;
                                            case PicopassProgrammerStatus.BadSecureObjectCredit:
                                            case PicopassProgrammerStatus.BadSecureObjectCredit1:
                                            case PicopassProgrammerStatus.NotEnoughLegacyCredits:
                                            case PicopassProgrammerStatus.NotEnoughLegacyCredits1:
                                            case PicopassProgrammerStatus.NotEnoughSecureObjectCredits:
                                            case PicopassProgrammerStatus.NotEnoughSecureObjectCredits1:
                                                errorMsg = string.Format("Not enough \"{0}\" credential credits to complete the operation.", GetCreditDescription(pex.Status));
                                                break;
                                            default:
                                                errorMsg = Properties.Resources.ErrorPersonalizingMedia;
                                                break;
                                        }

                                        // The full exception is logged whichever status matched,
                                        // and the run fails.
                                        Logging.Instance.LogException(this, TraceEventType.Error, pex);
                                        return false;
                                    }
                                    catch (ArtemisMessageException amex)
                                    {
                                        // Only InvalidParameterData gets a specific message and
                                        // log entry in this handler.
                                        ErrorCode.EnumType code = amex.ErrorCode;
                                        if (code == ErrorCode.EnumType.InvalidParameterData)
                                        {
                                            errorMsg = Properties.Resources.InvalidStoreOperation;
                                            Logging.Instance.LogEvent(this, TraceEventType.Error, Properties.Resources.InvalidStoreOperation);
                                        }

                                        return false;
                                    }
                                }
                                else
                                {
                                    // no data.
                                    return true;
                                }
                            }
                            catch (ArtemisMessageException sex)
                            {
                                // Artemis errors raised outside the inner handler, such as from
                                // the field scan or the chip configuration read, land here.
                                // ProcessArtemisMessaginException fills errorMsg from the
                                // exception.
                                ProcessArtemisMessaginException(sex, out errorMsg);
                                return false;
                            }
                            catch (Exception ex)
                            {
                                // Any other exception in the card session becomes the generic
                                // personalization error, and the exception is logged.
                                errorMsg = Properties.Resources.ErrorPersonalizingMedia;
                                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                                return false;
                            }
                        }
                        finally
                        {
                            // Runs on every exit from the session try, so the 100 percent note is
                            // sent after failures as well as successes. Then the secure session
                            // closes and the field is switched off, in that order.
                            SendProgressNotification(encoderInfo.ProgressNotifier, Properties.Resources.EncodingComplete, 100u);
                            programmer.CloseSecureSession();
                            artemisSam.TurnOffField();
                        }
                    }

                    // Reached only when a path above leaves the session without returning, such as
                    // a null SelectedMemoryLocations array or a CredentialType that none of the
                    // three cases match.
                    return false;
                }
            }
        }

        // helper method to get the credit desc from  the status 
        private string GetCreditDescription(PicopassProgrammerStatus picopassProgrammerStatus)
        {
            // Maps each credit-related status to the fixed credit label shown in the shortage
            // message. Any other status falls back to the generic iCLASS label.
            switch (picopassProgrammerStatus)
            {
                case PicopassProgrammerStatus.BadSecureObjectCredit:
                    return "CRDT-A5";
                case PicopassProgrammerStatus.NotEnoughSecureObjectCredits:
                    return "CRDT-A6";
                case PicopassProgrammerStatus.NotEnoughLegacyCredits:
                    return "CRDT-A1";
                case PicopassProgrammerStatus.NotEnoughLegacyCredits1:
                    return "CRDT-A0";
                case PicopassProgrammerStatus.BadSecureObjectCredit1:
                    return "CRDT-A4";
                case PicopassProgrammerStatus.NotEnoughSecureObjectCredits1:
                    return "CRDT-A3";
                default:
                    return "iCLASS";
            }
        }

        /// <summary>
        /// Reads the so credential.
        /// </summary>
        /// <param name="executeInfo">The execute information.</param>
        /// <param name="programmer">The programmer.</param>
        /// <returns></returns>
        private byte[] ReadSoCredential(WorkOrderExecuteInfo executeInfo, PicopassProgrammer programmer)
        {
            // Starts with OpenMediaMasterKey from the configured key set. This OID is replaced
            // only after an authentication failure.
            string masterKey = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.OpenMediaMasterKey);

            try
            {
                // try open media master key first so we can fall back to the debit key.
                programmer.Authenticate(PicopassBookIndex.Book0, PicopassPageIndex.Page0, masterKey, true);
            }
            catch (PicopassProgrammerException pex)
            {
                // Only FailedAuthenticationError switches the OID to CredentialDebitKey. Any other
                // programmer status is rethrown to Execute's handlers. No second Authenticate call
                // is made with the fallback key before the read.
                if (pex.Status == PicopassProgrammerStatus.FailedAuthenticationError)
                {
                    masterKey = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.CredentialDebitKey);
                }
                else
                {
                    throw pex;
                }
            }

            // ReadSOCredentials returns bits as a bool array, which Helper packs into the byte
            // array that Execute stores in Data.
            return Helper.BoolArrayToByteArray(programmer.ReadSOCredentials(masterKey));
        }

        /// <summary>
        /// Writes the legacy and so credential.
        /// </summary>
        /// <param name="executeInfo">The execute information.</param>
        /// <param name="programmer">The programmer.</param>
        /// <param name="errorMsg">The error MSG.</param>
        /// <returns></returns>
        private bool WriteLegacyAndSoCredential(WorkOrderExecuteInfo executeInfo, PicopassProgrammer programmer, out string errorMsg)
        {
            errorMsg = string.Empty;

            // Both parameter sets are built before any key check, so the format store generates
            // PAC data once for each set.
            PicopassWriteELBETOAppParameters legacyParams = BuildParameters(executeInfo);
            PicopassWriteSOParameters soParams = BuildSOParameters(executeInfo, false);

            // Each key OID must be non-empty and present in either KnownKeys or CustomerKeys of
            // the work order's key reference. Legacy keys are checked first, so when both sets are
            // incomplete the legacy error is the one reported.
            if (string.IsNullOrEmpty(legacyParams.TransportAuthenticationKeyOID) || !(KeyExists(legacyParams.TransportAuthenticationKeyOID, executeInfo.KeyRef.KnownKeys) || KeyExists(legacyParams.TransportAuthenticationKeyOID, executeInfo.KeyRef.CustomerKeys)) ||
                string.IsNullOrEmpty(legacyParams.EncryptionKeyOID) || !(KeyExists(legacyParams.EncryptionKeyOID, executeInfo.KeyRef.KnownKeys) || KeyExists(legacyParams.EncryptionKeyOID, executeInfo.KeyRef.CustomerKeys)))
            {
                // Returned without logging. Execute passes this result and message straight back
                // to its caller.
                errorMsg = Properties.Resources.ErrorMissingiClassLegacyKeys;
                return false;
            }

            if (string.IsNullOrEmpty(soParams.MediaAuthenticationKeyOID) || !(KeyExists(soParams.MediaAuthenticationKeyOID, executeInfo.KeyRef.KnownKeys) || KeyExists(soParams.MediaAuthenticationKeyOID, executeInfo.KeyRef.CustomerKeys)) ||
                string.IsNullOrEmpty(soParams.SOEncryptionKeyOID) || !(KeyExists(soParams.SOEncryptionKeyOID, executeInfo.KeyRef.KnownKeys) || KeyExists(soParams.SOEncryptionKeyOID, executeInfo.KeyRef.CustomerKeys)))
            {
                // The secure object keys are checked only after the legacy keys have passed.
                errorMsg = Properties.Resources.ErrorMissingiClassSoKeys;
                return false;
            }

            // For a non-empty key set name other than Standard, ChangeKeyToElite tries to move the
            // card's book 0 page 0 key to the configured set before the write.
            if (!string.IsNullOrEmpty(KeySetiCLASS.Configuration) && KeySetiCLASS.Configuration != ICLASS_STANDARD_KEYSET_NAME)
            {
                // only relevant for standard key sets,
                ChangeKeyToElite(executeInfo, programmer);
            }

            // One PersonalizeMedia call writes both credentials. Programmer exceptions propagate
            // to Execute, which maps their status to errorMsg.
            programmer.PersonalizeMedia(legacyParams, soParams);
            return true;
        }

        /// <summary>
        /// Writes the securey object credentials to a card.
        /// </summary>
        /// <param name="executeInfo">The execute information.</param>
        /// <param name="programmer">The programmer.</param>
        /// <param name="errorMsg">The error MSG.</param>
        /// <returns></returns>
        private bool WriteSoCredential(WorkOrderExecuteInfo executeInfo, PicopassProgrammer programmer, out string errorMsg)
        {
            errorMsg = string.Empty;

            // true selects OpenMediaMasterKey as the media authentication key. The combined write
            // passes false and uses CredentialDebitKey instead.
            PicopassWriteSOParameters soParams = BuildSOParameters(executeInfo, true);

            // Uses the same presence rule as the combined write, applied to the two secure object
            // keys alone.
            if (string.IsNullOrEmpty(soParams.MediaAuthenticationKeyOID) || !(KeyExists(soParams.MediaAuthenticationKeyOID, executeInfo.KeyRef.KnownKeys) || KeyExists(soParams.MediaAuthenticationKeyOID, executeInfo.KeyRef.CustomerKeys)) ||
                string.IsNullOrEmpty(soParams.SOEncryptionKeyOID) || !(KeyExists(soParams.SOEncryptionKeyOID, executeInfo.KeyRef.KnownKeys) || KeyExists(soParams.SOEncryptionKeyOID, executeInfo.KeyRef.CustomerKeys)))
            {
                errorMsg = Properties.Resources.ErrorMissingiClassSoKeys;
                return false;
            }

            if (!string.IsNullOrEmpty(KeySetiCLASS.Configuration) && KeySetiCLASS.Configuration != ICLASS_STANDARD_KEYSET_NAME)
            {
                // only relevant for standard key sets,
                ChangeKeyToElite(executeInfo, programmer);
            }

            // Writes only the secure object. Failures reach Execute as PicopassProgrammerException
            // and are mapped there.
            programmer.PersonalizeMedia(soParams);
            return true;
        }

        /// <summary>
        /// Writes the legacy credential.
        /// </summary>
        /// <param name="executeInfo">The execute information.</param>
        /// <param name="programmer">The programmer.</param>
        /// <param name="errorMsg">The error MSG.</param>
        /// <returns></returns>
        private bool WriteLegacyCredential(WorkOrderExecuteInfo executeInfo, PicopassProgrammer programmer, out string errorMsg)
        {
            errorMsg = string.Empty;

            // BuildParameters also reads PIN, SupportsPINEntry and AllowOverwriteExistingData from
            // the instance, so those must be set before Execute runs.
            PicopassWriteELBETOAppParameters legacyParams = BuildParameters(executeInfo);

            if (string.IsNullOrEmpty(legacyParams.TransportAuthenticationKeyOID) || !(KeyExists(legacyParams.TransportAuthenticationKeyOID, executeInfo.KeyRef.KnownKeys) || KeyExists(legacyParams.TransportAuthenticationKeyOID, executeInfo.KeyRef.CustomerKeys)) ||
                string.IsNullOrEmpty(legacyParams.EncryptionKeyOID) || !(KeyExists(legacyParams.EncryptionKeyOID, executeInfo.KeyRef.KnownKeys) || KeyExists(legacyParams.EncryptionKeyOID, executeInfo.KeyRef.CustomerKeys)))
            {
                errorMsg = Properties.Resources.ErrorMissingiClassLegacyKeys;
                return false;
            }

            if (!string.IsNullOrEmpty(KeySetiCLASS.Configuration) && KeySetiCLASS.Configuration != ICLASS_STANDARD_KEYSET_NAME)
            {
                // only relevant for standard key sets,
                ChangeKeyToElite(executeInfo, programmer);
            }

            // Writes the legacy credential in one call. A programmer status such as already
            // configured or not enough credits surfaces through Execute's catch.
            programmer.PersonalizeMedia(legacyParams);
            return true;
        }

        /// <summary>
        /// Changes the key to elite.
        /// </summary>
        /// <param name="executeInfo">The execute information.</param>
        /// <param name="programmer">The programmer.</param>
        /// <returns></returns>
        private bool ChangeKeyToElite(WorkOrderExecuteInfo executeInfo, PicopassProgrammer programmer)
        {
            try
            {
                // The target key comes from the configured key set: OpenMediaMasterKey for
                // SecureObject, and CredentialDebitKey for Legacy and for the combined type.
                string authKey = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, (this.CredentialType != CredentialType.SecureObject) ? KeyIdentifier.CredentialDebitKey : KeyIdentifier.OpenMediaMasterKey);

                // When overwriting is allowed, a successful authentication with the target key
                // shows that the card already carries it, so no key change is made. A failure
                // there is swallowed and the change below is attempted.
                if (AllowOverwriteExistingData)
                {
                    // check if this is the first card being configured.  If not, just continue.
                    try
                    {
                        // Authenticates book 0 page 0 with the target key. The fourth argument is
                        // true here, just as in the key change below, where IsDebit is also true.
                        programmer.Authenticate(PicopassBookIndex.Book0, PicopassPageIndex.Page0, authKey, true);
                        return true;
                    }
                    catch
                    {
                        // failed in authenticating, let's try to change the key.
                    }
                }

                // The change always targets book 0 page 0 as a debit key, going from the Standard
                // key set's key of the same identifier to the configured one.
                PicopassKeyChangeParameters keyChangeParams = new PicopassKeyChangeParameters();
                keyChangeParams.Book = PicopassBookIndex.Book0;
                keyChangeParams.Page = PicopassPageIndex.Page0;
                keyChangeParams.IsDebit = true;
                keyChangeParams.CurrentMediaAuthenitcationKeyOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, (this.CredentialType != CredentialType.SecureObject) ? KeyIdentifier.CredentialDebitKey : KeyIdentifier.OpenMediaMasterKey);
                keyChangeParams.NewMediaAuthenicationKeyOID = authKey;
                // If the card's current key is not the Standard one, this call throws. The catch
                // below turns that into false, so card handling continues with whatever key the
                // card holds.
                programmer.ChangeKey(keyChangeParams);
                return true;
            }
            catch
            {
                // acccess key is elite, so we should be authenticating through it.... let's not allow card handling
                return false;
            }
        }

        /// <summary>
        /// Reads the legacy credential.
        /// </summary>
        /// <param name="executeInfo">The execute information.</param>
        /// <param name="programmer">The programmer.</param>
        private void ReadLegacyCredential(WorkOrderExecuteInfo executeInfo, PicopassProgrammer programmer)
        {
            // Both keys come from the configured set: CredentialDebitKey for authentication and
            // ELBETOLegacyEncryptionKey for the legacy data.
            string legacyAuthKey = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.CredentialDebitKey);
            string legacyEncKey = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOLegacyEncryptionKey);

            Data = Helper.BoolArrayToByteArray(programmer.ReadLegacyCredentials(legacyAuthKey, legacyEncKey));
            
            // The PIN is read with the same two keys and only when PIN entry is supported.
            // Otherwise PIN keeps whatever value it had before.
            if (SupportsPINEntry)
            {
                PIN = programmer.ReadLegacyPIN(legacyAuthKey, legacyEncKey);
            }
        }

        /// <summary>
        /// Writes the custom data.
        /// </summary>
        /// <param name="executeInfo">The execute information.</param>
        /// <param name="programmer">The programmer.</param>
        /// <param name="appAreaMemMapList">The application area memory map list.</param>
        /// <param name="errorMsg">The error MSG.</param>
        /// <returns></returns>
        private bool WriteCustomData(WorkOrderExecuteInfo executeInfo, PicopassProgrammer programmer, iClassMemoryMapLocation[] appAreaMemMapList, out string errorMsg)
        {
            // dataLength is the full custom payload. dataCopiedLength counts consumed capacity: it
            // advances by whole locations, not by the bytes actually copied.
            int dataLength = CustomInfo.CurrentValue.Length;
            int dataCopiedLength = 0;

            // Locations are filled in array order, which Execute has sorted. Once the payload is
            // used up, the remaining locations are passed over without writing.
            foreach (iClassMemoryMapLocation memMap in appAreaMemMapList)
            {
                // Locations inside the default ELBETO access app area are skipped and add no
                // capacity.
                if (dataCopiedLength < dataLength)
                {
                    // check if outside of ELBETO App Area - passed through another method
                    if (!memMap.IsInSameAppArea(iClassMemoryMapConfig.DefaultElbetoAccessAppLocation))
                    {
                        bool keyChanged = false;
                        // Capacity is eight bytes per block, counting both end blocks. Example:
                        // blocks 6 to 9 give 4 blocks and a 32-byte buffer.
                        int blocks = (int)(memMap.EndBlockNumber - memMap.StartBlockNumber) + 1;
                        int fitLength = blocks * 8;
                        byte[] dataToCopy = new byte[fitLength];
                        dataToCopy.Initialize();

                        string authKeyOid = !KeySetiCLASS.UseCustomAuthKeySet ? KeySetiCLASS.CustomAuthKey.OID : OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, GetKeyIdForBookAndPage(memMap.BookIndex, memMap.PageIndex));

                        // The authentication OID must be non-null and listed in KnownKeys or
                        // CustomerKeys. Otherwise the run fails here, although earlier locations
                        // may already have been written.
                        if (authKeyOid == null || !(KeyExists(authKeyOid, executeInfo.KeyRef.KnownKeys) || KeyExists(authKeyOid, executeInfo.KeyRef.CustomerKeys)))
                        {
                            errorMsg = Properties.Resources.ErrorMissingIClassCustomAuthKey;
                            return false;
                        }

                        string changeAuthKeyOID = !KeySetiCLASS.UseCustomChangeKeySet ? KeySetiCLASS.CustomChangeKey.OID : OIDFinder(executeInfo.KeyRef, KeySetiCLASS.ChangeKeyConfiguration, GetKeyIdForBookAndPage(memMap.BookIndex, memMap.PageIndex));

                        // A non-empty change key OID means the page key is changed first and the
                        // new key is then used for the write. An empty one leaves the current key
                        // in place.
                        if (!string.IsNullOrEmpty(changeAuthKeyOID))
                        {
                            keyChanged = true;

                            PicopassKeyChangeParameters keyChangeParams = new PicopassKeyChangeParameters();
                            keyChangeParams.Book = memMap.BookIndex;
                            keyChangeParams.Page = memMap.PageIndex;
                            keyChangeParams.CurrentMediaAuthenitcationKeyOID = authKeyOid;
                            keyChangeParams.NewMediaAuthenicationKeyOID = changeAuthKeyOID;
                            // The key counts as a debit key everywhere except book 0 page 0, the
                            // same rule BuildCustomParameters applies.
                            keyChangeParams.IsDebit = memMap.BookIndex != PicopassBookIndex.Book0 || memMap.PageIndex != PicopassPageIndex.Page0;

                            try
                            {
                                programmer.ChangeKey(keyChangeParams);
                            }
                            catch (PicopassProgrammerException ex)
                            {
                                // An authentication failure gets its own message. Other programmer
                                // errors and any other exception share the unknown-error message.
                                // All of them are logged and stop the run.
                                if (ex.Status == PicopassProgrammerStatus.FailedAuthenticationError)
                                {
                                    errorMsg = "Authentication error.  Unable to change keys.";

                                    Logging.Instance.LogEvent(this, TraceEventType.Error, errorMsg);
                                }
                                else
                                {
                                    errorMsg = Properties.Resources.UnkownErrorOccurred;
                                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                                }

                                return false;
                            }
                            catch (Exception exi)
                            {
                                Logging.Instance.LogException(this, TraceEventType.Error, exi);
                                errorMsg = Properties.Resources.UnkownErrorOccurred;
                                return false;
                            }
                        }

                        // Copies at most the bytes still remaining, and the rest of the buffer
                        // stays zero. Example: 20 bytes over a two-block then a three-block
                        // location copies 16 bytes, then 4 bytes padded to 24, and
                        // dataCopiedLength ends at 40.
                        Array.Copy(CustomInfo.CurrentValue, dataCopiedLength, dataToCopy, 0, Math.Min(fitLength, dataLength - dataCopiedLength));

                        // The block offset is 0, so writing starts at the location's own start
                        // block. The new key is used when a change was made, otherwise the current
                        // key.
                        PicopassCustomDataParameters customParams = BuildCustomParameters(WorkInstructionType.Encode, memMap, 0, dataToCopy, keyChanged ? changeAuthKeyOID : authKeyOid);

                        // BuildCustomParameters returns null when the memory map config is not an
                        // iClassMemoryMapConfig.
                        if (customParams == null)
                        {
                            errorMsg = "Error creating custom picopass parameters.";
                            return false;
                        }

                        try
                        {
                            // reacquire the card after changing key

                            // just to acquire the card before reading/writing 
                            programmer.IsGenuineELBETOCard(keyChanged ? changeAuthKeyOID : authKeyOid);
                        }
                        catch
                        {
                            // soft fail.
                        }

                        // Exceptions from the write are not caught in this method. They reach
                        // Execute's status mapping, possibly after earlier locations were written.
                        programmer.PersonalizeMedia(customParams);

                        // Advancing by the full capacity, not the copied length, is what lets the
                        // final check compare capacity against payload size.
                        dataCopiedLength += fitLength;
                    }
                }
            }

            // Success needs total capacity at least as large as the payload, so empty data passes
            // at once because 0 >= 0. Too little room across all locations fails with the size
            // error after the parts that fit have been written.
            if (dataCopiedLength >= dataLength)
            {
                errorMsg = string.Empty;
                return true;
            }
            else
            {
                errorMsg = Properties.Resources.ErrorDataSizeExceedsAllocatedSize;
                Logging.Instance.LogEvent(this, TraceEventType.Error, errorMsg);
                return false;
            }
        }

        /// <summary>
        /// Reads the custom data.
        /// </summary>
        /// <param name="executeInfo">The execute information.</param>
        /// <param name="programmer">The programmer.</param>
        /// <param name="appAreaMemMapList">The application area memory map list.</param>
        /// <returns></returns>
        private byte[] ReadCustomData(WorkOrderExecuteInfo executeInfo, PicopassProgrammer programmer, iClassMemoryMapLocation[] appAreaMemMapList)
        {
            // Only the first location outside the default app area is read. Its bytes are returned
            // at once, and later locations are not read.
            foreach (iClassMemoryMapLocation memMap in appAreaMemMapList)
            {
                // check if outside of ELBETO App Area - passed through another method
                if (!memMap.IsInSameAppArea(iClassMemoryMapConfig.DefaultElbetoAccessAppLocation))
                {
                    string blockKey = !KeySetiCLASS.UseCustomChangeKeySet ? KeySetiCLASS.CustomChangeKey.OID : OIDFinder(executeInfo.KeyRef, KeySetiCLASS.ChangeKeyConfiguration, GetKeyIdForBookAndPage(memMap.BookIndex, memMap.PageIndex));

                    // for changeKeys, the auth key will not be there, so get any auth key to try to acquire the card.
                    if (string.IsNullOrEmpty(blockKey))
                    {
                        blockKey = !KeySetiCLASS.UseCustomAuthKeySet ? KeySetiCLASS.CustomAuthKey.OID : OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, GetKeyIdForBookAndPage(memMap.BookIndex, memMap.PageIndex));
                    }

                    // The read parameters carry no data, only the block count taken from the
                    // location and the chosen key.
                    PicopassCustomDataParameters customParams = BuildCustomParameters(WorkInstructionType.Read, memMap, 0, null, blockKey);

                    // Programmer exceptions from the read propagate to Execute, where their status
                    // is mapped to errorMsg.
                    byte[] data = programmer.ReadCustomData(customParams);

                    return data;
                }
            }

            // If no location lies outside the default app area, nothing is read and an empty array
            // is returned.
            return new byte[0];
        }

        /// <summary>
        /// Standards to elite.
        /// </summary>
        /// <param name="executeInfo">The execute information.</param>
        /// <param name="programmer">The programmer.</param>
        /// <param name="errorMsg">The error MSG.</param>
        /// <returns></returns>
        private bool StandardToElite(WorkOrderExecuteInfo executeInfo, PicopassProgrammer programmer, out string errorMsg)
        {
            // Rolls the debit and legacy encryption keys from the Standard set to the configured
            // set in one PerformKeyRolling call. Any exception becomes errorMsg with a false
            // result.
            try
            {
                errorMsg = string.Empty;

                PicopassKeyRollingParameters rollParams = new PicopassKeyRollingParameters();
                // ObjectIdentifier is a random value formatted with X4, four uppercase hex digits
                // padded with zeros, so 10 becomes 000A.
                rollParams.ObjectIdentifier = RandomNumberGenerator.Next(65535).ToString("X4");

                rollParams.CurrentEncryptionKeyOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOLegacyEncryptionKey);
                rollParams.CurrentMediaAuthenitcationKeyOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.CredentialDebitKey);

                rollParams.NewEncryptionKeyOID = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOLegacyEncryptionKey);
                rollParams.NewMediaAuthenicationKeyOID = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.CredentialDebitKey);
                // The SO key set falls back to the main configuration when SoKeyConfiguration is
                // null or empty.
                rollParams.SOEncryptionKeyOID = OIDFinder(executeInfo.KeyRef, !string.IsNullOrEmpty(KeySetiCLASS.SoKeyConfiguration) ? KeySetiCLASS.SoKeyConfiguration : KeySetiCLASS.Configuration, KeyIdentifier.OSDPRollingKeyKh);

                // Everything rolls in a single programmer call. The method reports success once
                // that call returns without throwing.
                programmer.PerformKeyRolling(rollParams);
                return true;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Rolls the keys.
        /// </summary>
        /// <param name="executeInfo">The execute information.</param>
        /// <param name="programmer">The programmer.</param>
        /// <param name="errorMsg">The error MSG.</param>
        /// <param name="rollSo">if set to <c>true</c> [roll so].</param>
        /// <returns></returns>
        private bool RollKeys(WorkOrderExecuteInfo executeInfo, PicopassProgrammer programmer, out string errorMsg, bool rollSo)
        {
            // Rolls keys from the Configuration key set to RollKeyConfiguration. Any exception is
            // reduced to its message in errorMsg with a false result, which Execute returns as is.
            try
            {
                errorMsg = string.Empty;

                PicopassKeyRollingParameters rollParams = new PicopassKeyRollingParameters();
                rollParams.ObjectIdentifier = RandomNumberGenerator.Next(65535).ToString("X4");
                rollParams.SOEncryptionKeyOID = rollParams.SOEncryptionKeyOID = OIDFinder(executeInfo.KeyRef, !string.IsNullOrEmpty(KeySetiCLASS.SoKeyConfiguration) ? KeySetiCLASS.SoKeyConfiguration : KeySetiCLASS.Configuration, KeyIdentifier.OSDPRollingKeyKh);

                // The legacy encryption key is rolled in every case. Only the media authentication
                // key depends on rollSo.
                rollParams.CurrentEncryptionKeyOID = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOLegacyEncryptionKey);
                rollParams.NewEncryptionKeyOID = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.RollKeyConfiguration, KeyIdentifier.ELBETOLegacyEncryptionKey);

                // rollSo comes from IsSOOnly in Execute: true rolls OpenMediaMasterKey, false
                // rolls CredentialDebitKey.
                if (rollSo)
                {
                    rollParams.CurrentMediaAuthenitcationKeyOID = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.OpenMediaMasterKey);
                    rollParams.NewMediaAuthenicationKeyOID = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.RollKeyConfiguration, KeyIdentifier.OpenMediaMasterKey);
                }
                else
                {
                    rollParams.CurrentMediaAuthenitcationKeyOID = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.CredentialDebitKey);
                    rollParams.NewMediaAuthenicationKeyOID = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.RollKeyConfiguration, KeyIdentifier.CredentialDebitKey);
                }

                // The object identifier, SO key and both key pairs go to the card in one call.
                programmer.PerformKeyRolling(rollParams);
                return true;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Configures the card.
        /// </summary>
        /// <param name="executeInfo">The execute information.</param>
        /// <param name="programmer">The programmer.</param>
        /// <param name="errorMsg">The error MSG.</param>
        /// <returns></returns>
        private bool ConfigureCard(WorkOrderExecuteInfo executeInfo, PicopassProgrammer programmer, out string errorMsg)
        {
            errorMsg = string.Empty;

            try
            {
                PicopassConfiguration configuration;
                // Reads the chip configuration again, independent of the copy Execute read earlier
                // in the same session.
                List<PicopassBook> books = programmer.GetCurrentChipConfiguration(out configuration);

                // A card with no books, or whose first page is already configured, is left
                // untouched and counted as success, even though the event is logged at error
                // level.
                if (books.Count == 0 || books[0].Pages[0].IsConfigured)
                {
                    Logging.Instance.LogEvent(this, TraceEventType.Error, Properties.Resources.TargetCardAlreadyConfigured);
                    return true;
                }

                // The target comes from the memory map. Execute calls this method only when the
                // map does not expect a configured card.
                PicopassConfiguration targetConfiguration = (MemoryMapConfig as iClassMemoryMapConfig).CardConfiguration;

                // if this isn't custom data encoding, we need to find the equivalent standard configuration, that way we can have both ELBETO Access and ELBETO Secure Identity operate on a single card.
                if (InstructionType == WorkInstructionType.Encode && DataType == DataType.Credential && CredentialType == CredentialType.SecureObject)
                {
                    // For a secure object credential encode, each plain standard or high
                    // configuration is swapped for its security counterpart. Configurations with
                    // no mapping keep their value. Example: Standard16K becomes
                    // StandardSecurity16K.
                    switch (targetConfiguration)
                    {
                        case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.Standard16K:
                            targetConfiguration = PicopassConfiguration.StandardSecurity16K;
                            break;

                        case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.Standard6X:
                            targetConfiguration = PicopassConfiguration.StandardSecurity6X;
                            break;

                        case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.Standard2K:
                            targetConfiguration = PicopassConfiguration.StandardSecurity;
                            break;

                        case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.High16K:
                            targetConfiguration = PicopassConfiguration.HighSecurity16K;
                            break;

                        case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.High2K:
                            targetConfiguration = PicopassConfiguration.HighSecurity;
                            break;
                            
                        case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.HighSecurityExchangeReadabledTransportKeyChange16K:
                            targetConfiguration = PicopassConfiguration.HighSecurityExchangeReadabilityTransportKeyChange16K;
                            break;

                        case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.HighSecurityTransportKeyChange6X:
                            targetConfiguration = PicopassConfiguration.HighSecurity6XTransportKeyChange;
                            break;

                        case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.StandardSecurityTransportKeyChange16K:
                            targetConfiguration = PicopassConfiguration.StandardSecurity16KTransportKeyChange;
                            break;

                        case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.StandardSecurityExchangeReadabilityTransportKeyChangeSpark2:
                            targetConfiguration = PicopassConfiguration.StandardSecurity16KPlusSpark2ExchangeReadabilityTransportKeyChange;
                            break;

                        default:
                            break;
                    }
                }

                PicopassELBETOConfigurationParameters configurationParameters = new PicopassELBETOConfigurationParameters();
                // The foundry debit and credit keys always come from the Standard key set,
                // whatever key set the work order names.
                configurationParameters.DefaultTransportDebitKeyOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOFoundryDebitKey);
                configurationParameters.DefaultTransportCreditKeyOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOFoundryCreditKey);

                // Transport-key-change targets are first configured as a plain High2K or High16K
                // chip, and their extra book 1 pages are set up after ConfigureMedia below. Other
                // targets are sent as they are.
                switch (targetConfiguration)
                {
                    case PicopassConfiguration.HighSecurityTransportKeyChange6X:
                    case PicopassConfiguration.HighSecurityExchangeReadabledTransportKeyChange16K:
                    case PicopassConfiguration.HighSecurity6XTransportKeyChange:
                    case PicopassConfiguration.HighSecurityExchangeReadabilityTransportKeyChange16K:

                        // to become high 2K
                        configurationParameters.Configuration = PicopassConfiguration.High2K;
                        break;

                    case PicopassConfiguration.StandardSecurityTransportKeyChange16K:
                    case PicopassConfiguration.StandardSecurityExchangeReadabilityTransportKeyChangeSpark2:
                    case PicopassConfiguration.StandardSecurity16KTransportKeyChange:
                    case PicopassConfiguration.StandardSecurity16KPlusSpark2ExchangeReadabilityTransportKeyChange:
                        // to become high 16K

                        configurationParameters.Configuration = PicopassConfiguration.High16K;
                        break;

                    default:
                        configurationParameters.Configuration = targetConfiguration;
                        break;
                }

                // Page 0 of book 0 always gets a key pair. Pages 1 to 7 are added only when the
                // configuration sent is a 2K one.
                configurationParameters.Book0KeyPairs = new Dictionary<PicopassPageIndex, PicopassKeyPairInfo>();

                PicopassKeyPairInfo book0Key = new PicopassKeyPairInfo();

                // The book 0 page 0 debit key is OpenMediaMasterKey for the five security
                // configurations that the secure object mapping produces, and CredentialDebitKey
                // for everything else.
                switch (targetConfiguration)
                {
                    case PicopassConfiguration.StandardSecurity16K:
                    case PicopassConfiguration.StandardSecurity6X:
                    case PicopassConfiguration.StandardSecurity:
                    case PicopassConfiguration.HighSecurity16K:
                    case PicopassConfiguration.HighSecurity:
                        book0Key.KdOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.OpenMediaMasterKey);
                        break;
                    default:
                        book0Key.KdOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.CredentialDebitKey);
                        break;
                }

                // The credit key for book 0 page 0 is CustomCredentialEncryptionKey from the
                // Standard set in every case.
                book0Key.KcOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.CustomCredentialEncryptionKey);
                configurationParameters.Book0KeyPairs.Add(PicopassPageIndex.Page0, book0Key);

                // Tests the configuration actually sent, not the target, so a
                // HighSecurityTransportKeyChange6X target sent as High2K also receives pages 1 to
                // 7.
                switch (configurationParameters.Configuration)
                {
                    case PicopassConfiguration.Standard2K:
                    case PicopassConfiguration.High2K:
                    case PicopassConfiguration.StandardSecurity:
                    case PicopassConfiguration.HighSecurity:

                        // Page N pairs ELBETOProprietaryDebitN with
                        // ELBETOProprietaryEncryptionKeyN from the Standard set. A new
                        // PicopassKeyPairInfo is created for each page before it is added.
                        book0Key = new PicopassKeyPairInfo();
                        book0Key.KdOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOProprietaryDebit1);
                        book0Key.KcOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOProprietaryEncryptionKey1);
                        configurationParameters.Book0KeyPairs.Add(PicopassPageIndex.Page1, book0Key);

                        book0Key = new PicopassKeyPairInfo();
                        book0Key.KdOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOProprietaryDebit2);
                        book0Key.KcOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOProprietaryEncryptionKey2);
                        configurationParameters.Book0KeyPairs.Add(PicopassPageIndex.Page2, book0Key);

                        book0Key = new PicopassKeyPairInfo();
                        book0Key.KdOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOProprietaryDebit3);
                        book0Key.KcOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOProprietaryEncryptionKey3);
                        configurationParameters.Book0KeyPairs.Add(PicopassPageIndex.Page3, book0Key);

                        book0Key = new PicopassKeyPairInfo();
                        book0Key.KdOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOProprietaryDebit4);
                        book0Key.KcOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOProprietaryEncryptionKey4);
                        configurationParameters.Book0KeyPairs.Add(PicopassPageIndex.Page4, book0Key);

                        book0Key = new PicopassKeyPairInfo();
                        book0Key.KdOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOProprietaryDebit5);
                        book0Key.KcOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOProprietaryEncryptionKey5);
                        configurationParameters.Book0KeyPairs.Add(PicopassPageIndex.Page5, book0Key);

                        book0Key = new PicopassKeyPairInfo();
                        book0Key.KdOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOProprietaryDebit6);
                        book0Key.KcOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOProprietaryEncryptionKey6);
                        configurationParameters.Book0KeyPairs.Add(PicopassPageIndex.Page6, book0Key);

                        book0Key = new PicopassKeyPairInfo();
                        book0Key.KdOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOProprietaryDebit7);
                        book0Key.KcOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.ELBETOProprietaryEncryptionKey7);
                        configurationParameters.Book0KeyPairs.Add(PicopassPageIndex.Page7, book0Key);

                        break;

                    default:
                        break;
                }

                // High and transport-key-change targets also get a book 1 page 0 debit key from
                // the Standard set. The standard 2K, 6X and 16K targets and their security
                // counterparts do not.
                switch (targetConfiguration)
                {
                    case PicopassConfiguration.High16K:
                    case PicopassConfiguration.High2K:
                    case PicopassConfiguration.HighSecurity16K:
                    case PicopassConfiguration.HighSecurity:
                    case PicopassConfiguration.HighSecurityTransportKeyChange6X:
                    case PicopassConfiguration.HighSecurityExchangeReadabledTransportKeyChange16K:
                    case PicopassConfiguration.StandardSecurityTransportKeyChange16K:
                    case PicopassConfiguration.StandardSecurityExchangeReadabilityTransportKeyChangeSpark2:
                    case PicopassConfiguration.HighSecurity6XTransportKeyChange:
                    case PicopassConfiguration.HighSecurityExchangeReadabilityTransportKeyChange16K:
                    case PicopassConfiguration.StandardSecurity16KTransportKeyChange:
                    case PicopassConfiguration.StandardSecurity16KPlusSpark2ExchangeReadabilityTransportKeyChange:
                        configurationParameters.Book1Page0KeyPair = new PicopassKeyPairInfo();
                        configurationParameters.Book1Page0KeyPair.KdOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.CustomDefaultBook1Page0DebitKey);
                        break;
                    default:
                        break;
                }

                // The main configuration is written before the book 1 page steps that follow.
                programmer.ConfigureMedia(configurationParameters);

                // The 6X and Spark2 transport-key-change targets configure only book 1 page 0. The
                // 16K ones first call ConfigureBook1To8Pages and then configure book 1 pages 0 to
                // 7, each with the book 1 page 0 debit key.
                switch (targetConfiguration)
                {
                    case PicopassConfiguration.HighSecurityTransportKeyChange6X:
                    case PicopassConfiguration.StandardSecurityExchangeReadabilityTransportKeyChangeSpark2:
                    case PicopassConfiguration.HighSecurity6XTransportKeyChange:
                    case PicopassConfiguration.StandardSecurity16KPlusSpark2ExchangeReadabilityTransportKeyChange:
                        // GetPageConfigurationParameter looks up its key in the configured key
                        // set, while the key pair set above came from the Standard set.
                        programmer.ConfigureMedia(GetPageConfigurationParameter(executeInfo, PicopassBookIndex.Book1, PicopassPageIndex.Page0, KeyIdentifier.CustomDefaultBook1Page0DebitKey));
                        break;
                    case PicopassConfiguration.HighSecurityExchangeReadabledTransportKeyChange16K:
                    case PicopassConfiguration.StandardSecurityTransportKeyChange16K:
                    case PicopassConfiguration.HighSecurityExchangeReadabilityTransportKeyChange16K:
                    case PicopassConfiguration.StandardSecurity16KTransportKeyChange:
                        programmer.ConfigureBook1To8Pages(OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.CustomDefaultBook1Page0DebitKey));

                        programmer.ConfigureMedia(GetPageConfigurationParameter(executeInfo, PicopassBookIndex.Book1, PicopassPageIndex.Page0, KeyIdentifier.CustomDefaultBook1Page0DebitKey));
                        programmer.ConfigureMedia(GetPageConfigurationParameter(executeInfo, PicopassBookIndex.Book1, PicopassPageIndex.Page1, KeyIdentifier.CustomDefaultBook1Page0DebitKey));
                        programmer.ConfigureMedia(GetPageConfigurationParameter(executeInfo, PicopassBookIndex.Book1, PicopassPageIndex.Page2, KeyIdentifier.CustomDefaultBook1Page0DebitKey));
                        programmer.ConfigureMedia(GetPageConfigurationParameter(executeInfo, PicopassBookIndex.Book1, PicopassPageIndex.Page3, KeyIdentifier.CustomDefaultBook1Page0DebitKey));
                        programmer.ConfigureMedia(GetPageConfigurationParameter(executeInfo, PicopassBookIndex.Book1, PicopassPageIndex.Page4, KeyIdentifier.CustomDefaultBook1Page0DebitKey));
                        programmer.ConfigureMedia(GetPageConfigurationParameter(executeInfo, PicopassBookIndex.Book1, PicopassPageIndex.Page5, KeyIdentifier.CustomDefaultBook1Page0DebitKey));
                        programmer.ConfigureMedia(GetPageConfigurationParameter(executeInfo, PicopassBookIndex.Book1, PicopassPageIndex.Page6, KeyIdentifier.CustomDefaultBook1Page0DebitKey));
                        programmer.ConfigureMedia(GetPageConfigurationParameter(executeInfo, PicopassBookIndex.Book1, PicopassPageIndex.Page7, KeyIdentifier.CustomDefaultBook1Page0DebitKey));
                        break;
                    default:
                        break;
                }

                // Success is returned only after the base configuration and every page step have
                // finished without throwing.
                return true;
            }
            catch (PicopassProgrammerException ex)
            {
                // AlreadyConfigured and ConfigBlankMediaNotAllowed get resource messages. Other
                // statuses pass the exception text through. All of them are logged and return
                // false, which Execute returns unchanged.
                switch (ex.Status)
                {
                    case PicopassProgrammerStatus.AlreadyConfigured:
                        errorMsg = Properties.Resources.TargetCardAlreadyConfigured;
                        break;
                    case PicopassProgrammerStatus.ConfigBlankMediaNotAllowed:
                        errorMsg = Properties.Resources.ConfigBlankiClassCardNotAllowed;
                        break;
                    default:
                        errorMsg = ex.Message;
                        break;
                }

                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return false;
            }
            catch (Exception ex)
            {
                // Any non-programmer exception, including one raised by a key lookup, gets the
                // generic configuration error.
                errorMsg = Properties.Resources.ErrorConfiguringiClassCard;
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return false;
            }
        }

        /// <summary>
        /// Gets keys that are referenced to from this work order.
        /// </summary>
        /// <param name="executeInfo">The work order execute information.</param>
        /// <param name="referencedKeySetNames">The key set names that were used within this work order.</param>
        /// <returns>The referenced keys within this work order.</returns>
        public override IList<string> GetReferencedKeyInfo(WorkOrderExecuteInfo executeInfo, out IList<string> referencedKeySetNames)
        {
            // keys collects OIDs, and referencedKeySetNames collects key set names other than
            // Standard. Neither list removes duplicates, and the OIDs are added exactly as
            // OIDFinder returns them.
            List<string> keys = new List<string>();
            referencedKeySetNames = new List<string>();

            // The instruction type decides which keys are listed. Read and Encode depend on
            // DataType, RollKeys lists both current and rolled keys, and any other type returns
            // two empty lists.
            switch (InstructionType)
            {
                case WorkInstructionType.Read:
                case WorkInstructionType.Encode:

                    if (DataType == DataType.CustomData)
                    {
                        // The custom auth key is listed only when the custom set is in use and its
                        // OID is non-empty. Its configuration name is added when it is set and is
                        // not Standard.
                        if (KeySetiCLASS.UseCustomAuthKeySet && !string.IsNullOrEmpty(KeySetiCLASS.CustomAuthKey.OID))
                        {
                            if (KeySetiCLASS.CustomAuthKey.Configuration != null && KeySetiCLASS.CustomAuthKey.Configuration != ICLASS_STANDARD_KEYSET_NAME)
                            {
                                referencedKeySetNames.Add(KeySetiCLASS.CustomAuthKey.Configuration);
                            }

                            keys.Add(KeySetiCLASS.CustomAuthKey.OID);
                        }

                        // The change key is listed only for Encode, since Read never changes keys.
                        if (InstructionType == WorkInstructionType.Encode && KeySetiCLASS.UseCustomChangeKeySet && !string.IsNullOrEmpty(KeySetiCLASS.CustomChangeKey.OID))
                        {
                            if (KeySetiCLASS.CustomChangeKey.Configuration != null && KeySetiCLASS.CustomChangeKey.Configuration != ICLASS_STANDARD_KEYSET_NAME)
                            {
                                referencedKeySetNames.Add(KeySetiCLASS.CustomChangeKey.Configuration);
                            }

                            keys.Add(KeySetiCLASS.CustomChangeKey.OID);
                        }

                        // Per-location keys are needed when the custom auth key set is off, or for
                        // Encode when the custom change key set is off.
                        if (!KeySetiCLASS.UseCustomAuthKeySet || (InstructionType == WorkInstructionType.Encode && !KeySetiCLASS.UseCustomChangeKeySet))
                        {
                            if (MemoryMapConfig != null && MemoryMapConfig is iClassMemoryMapConfig)
                            {
                                iClassMemoryMapConfig memMapInfo = MemoryMapConfig as iClassMemoryMapConfig;

                                // Only locations outside the default app area add keys, matching
                                // the locations WriteCustomData and ReadCustomData actually use.
                                foreach (iClassMemoryMapLocation location in memMapInfo.SelectedMemoryLocations)
                                {
                                    if (!location.IsInSameAppArea(iClassMemoryMapConfig.DefaultElbetoAccessAppLocation))
                                    {
                                        // Uses the custom auth OID when that set is active,
                                        // otherwise the per-book-and-page key from the configured
                                        // set. Example: a location in book 0 page 3 looks up
                                        // ELBETOProprietaryDebit3.
                                        string authKeyOID = KeySetiCLASS.UseCustomAuthKeySet ? KeySetiCLASS.CustomAuthKey.OID : OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, GetKeyIdForBookAndPage(location.BookIndex, location.PageIndex));

                                        keys.Add(authKeyOID);

                                        if (InstructionType == WorkInstructionType.Encode)
                                        {
                                            // The change key per location comes from
                                            // ChangeKeyConfiguration unless the custom change key
                                            // set is in use.
                                            string changeAuthKeyOID = KeySetiCLASS.UseCustomChangeKeySet ? KeySetiCLASS.CustomChangeKey.OID : OIDFinder(executeInfo.KeyRef, KeySetiCLASS.ChangeKeyConfiguration, GetKeyIdForBookAndPage(location.BookIndex, location.PageIndex));

                                            keys.Add(changeAuthKeyOID);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The credential path reports the main key set name, unless it is empty or
                        // Standard, for every credential type.
                        if (!string.IsNullOrEmpty(KeySetiCLASS.Configuration))
                        {
                            if (KeySetiCLASS.Configuration != ICLASS_STANDARD_KEYSET_NAME)
                            {
                                referencedKeySetNames.Add(KeySetiCLASS.Configuration);
                            }
                        }

                        // NOTE: ALWAYS ADDING THE SO KEYS... iCLASS can have both credentials at the same time.
                        keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.RollKeyConfiguration, KeyIdentifier.OSDPRollingKeyKh));

                        // Legacy keys are listed for both the current set and the roll set.
                        if (CredentialType == CredentialType.Legacy || CredentialType == CredentialType.LegacyAndSecureObject)
                        {
                            keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.CredentialDebitKey));
                            keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOLegacyEncryptionKey));

                            keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.RollKeyConfiguration, KeyIdentifier.CredentialDebitKey));
                            keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.RollKeyConfiguration, KeyIdentifier.ELBETOLegacyEncryptionKey));
                        }
                        if (CredentialType == CredentialType.SecureObject || CredentialType == CredentialType.LegacyAndSecureObject)
                        {
                            // A separate SO key set name is reported only when it is set and is
                            // not Standard.
                            if (!string.IsNullOrEmpty(KeySetiCLASS.SoKeyConfiguration) && KeySetiCLASS.SoKeyConfiguration != ICLASS_STANDARD_KEYSET_NAME)
                            {
                                referencedKeySetNames.Add(KeySetiCLASS.SoKeyConfiguration);
                            }

                            // The SO rolling key is listed from SoKeyConfiguration here, in
                            // addition to the roll-set copy added above for every credential type.
                            keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.SoKeyConfiguration, KeyIdentifier.OSDPRollingKeyKh));
                            keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.OpenMediaMasterKey));

                            keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.RollKeyConfiguration, KeyIdentifier.OpenMediaMasterKey));
                        }

                        // Blank-card configuration keys are added only for an Encode whose memory
                        // map expects an unconfigured card. They use the key identifiers
                        // ConfigureCard uses, looked up here in the configured key set.
                        if (InstructionType == WorkInstructionType.Encode && MemoryMapConfig != null && MemoryMapConfig is iClassMemoryMapConfig)
                        {
                            iClassMemoryMapConfig memMapInfo = MemoryMapConfig as iClassMemoryMapConfig;

                            // no auth chagne blank card (we couldn't know which key type they would use, so just use dynamic)
                            if (!memMapInfo.ExpectsConfiguredCard)
                            {
                                keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOFoundryDebitKey));
                                keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOFoundryCreditKey));
                                keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.CustomCredentialEncryptionKey));

                                // The seven proprietary debit and encryption pairs are listed only
                                // for the four 2K configurations.
                                switch (memMapInfo.CardConfiguration)
                                {
                                    case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.Standard2K:
                                    case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.High2K:
                                    case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.StandardSecurity:
                                    case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.HighSecurity:
                                        keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOProprietaryDebit1));
                                        keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOProprietaryEncryptionKey1));
                                        keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOProprietaryDebit2));
                                        keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOProprietaryEncryptionKey2));
                                        keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOProprietaryDebit3));
                                        keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOProprietaryEncryptionKey3));
                                        keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOProprietaryDebit4));
                                        keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOProprietaryEncryptionKey4));
                                        keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOProprietaryDebit5));
                                        // The list matches the key pairs used by ConfigureCard.
                                        keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOProprietaryEncryptionKey5));
                                        keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOProprietaryDebit6));
                                        keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOProprietaryEncryptionKey6));
                                        keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOProprietaryDebit7));
                                        keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOProprietaryEncryptionKey7));
                                        break;

                                    default:
                                        break;
                                }

                                // The book 1 page 0 debit key is listed for the high and
                                // transport-key-change configurations.
                                switch (memMapInfo.CardConfiguration)
                                {
                                    case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.High16K:
                                    case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.High2K:
                                    case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.HighSecurity16K:
                                    case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.HighSecurity:
                                    case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.HighSecurityTransportKeyChange6X:
                                    case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.HighSecurityExchangeReadabledTransportKeyChange16K:
                                    case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.StandardSecurityTransportKeyChange16K:
                                    case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.StandardSecurityExchangeReadabilityTransportKeyChangeSpark2:
                                    case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.HighSecurity6XTransportKeyChange:
                                    case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.HighSecurityExchangeReadabilityTransportKeyChange16K:
                                    case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.StandardSecurity16KTransportKeyChange:
                                    case QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer.PicopassConfiguration.StandardSecurity16KPlusSpark2ExchangeReadabilityTransportKeyChange:
                                        keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.CustomDefaultBook1Page0DebitKey));
                                        break;

                                    default:
                                        break;
                                }
                            }
                        }
                    }

                    break;
                // Key rolling lists the SO rolling key and both media authentication keys for the
                // current and roll sets, although RollKeys uses only one of them, chosen from the
                // card at run time.
                case WorkInstructionType.RollKeys:
                    keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.SoKeyConfiguration, KeyIdentifier.OSDPRollingKeyKh));

                    keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.OpenMediaMasterKey));
                    keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.CredentialDebitKey));
                    keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOLegacyEncryptionKey));
                    keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.RollKeyConfiguration, KeyIdentifier.OpenMediaMasterKey));
                    keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.RollKeyConfiguration, KeyIdentifier.CredentialDebitKey));
                    keys.Add(OIDFinder(executeInfo.KeyRef, KeySetiCLASS.RollKeyConfiguration, KeyIdentifier.ELBETOLegacyEncryptionKey));


                    // Only the roll set's name is reported here. The Configuration and
                    // SoKeyConfiguration names are not added for RollKeys.
                    if (!string.IsNullOrEmpty(KeySetiCLASS.RollKeyConfiguration) && KeySetiCLASS.RollKeyConfiguration != ICLASS_STANDARD_KEYSET_NAME)
                    {
                        referencedKeySetNames.Add(KeySetiCLASS.RollKeyConfiguration);
                    }
                    
                    break;
                default:
                    break;
            }
            return keys;
        }

        /// <summary>
        /// Gets the page configuration parameter.
        /// </summary>
        /// <param name="executeInfo">The execute information.</param>
        /// <param name="picopassBookIndex">Index of the picopass book.</param>
        /// <param name="picopassPageIndex">Index of the picopass page.</param>
        /// <param name="keyIdentifier">The key identifier.</param>
        /// <returns>The <see cref="PicopassPageConfigurationParameters"/>.</returns>
        private PicopassPageConfigurationParameters GetPageConfigurationParameter(WorkOrderExecuteInfo executeInfo, PicopassBookIndex picopassBookIndex, PicopassPageIndex picopassPageIndex, QuaroFen.Smartcard.Reader.Artemis.Configuration.KeyIdentifier keyIdentifier)
        {
            // Every page is set up the same way: an AppArea1Limit of 18, no fusing, and the given
            // key identifier looked up in the configured key set.
            PicopassPageConfigurationParameters pageConfigParameters = new PicopassPageConfigurationParameters();
            pageConfigParameters.AppArea1Limit = 18;
            pageConfigParameters.Book = picopassBookIndex;
            pageConfigParameters.Page = picopassPageIndex;
            pageConfigParameters.ShouldFuse = false;
            pageConfigParameters.CurrentAuthenticationKeyOID = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, keyIdentifier);
            return pageConfigParameters;
        }

        /// <summary>
        /// Sends the progress notification.
        /// </summary>
        /// <param name="encodingProgressChange">The encoding progress change.</param>
        /// <param name="message">The message.</param>
        /// <param name="progressPercent">The progress percent.</param>
        private void SendProgressNotification(ICrossAppDomainProgressNotifier encodingProgressChange, string message, uint progressPercent)
        {
            // Progress reporting is optional. A null notifier turns every notification into a
            // no-op.
            if (encodingProgressChange != null)
            {
                encodingProgressChange.Notify(message, progressPercent);
            }
        }

        /// <summary>
        /// Builds the custom parameters.
        /// </summary>
        /// <param name="instructionType">Type Instruction.</param>
        /// <param name="appAreaMemMap">The application area memory map.</param>
        /// <param name="blockOffset">The block offset.</param>
        /// <param name="customData">The custom data.</param>
        /// <param name="authKeyOid">The authentication key oid.</param>
        /// <returns>The <see cref="PicopassCustomDataParameters"/>.</returns>
        private PicopassCustomDataParameters BuildCustomParameters(WorkInstructionType instructionType, iClassMemoryMapLocation appAreaMemMap, int blockOffset, byte[] customData, string authKeyOid)
        {
            // Returns null unless the memory map config is an iClassMemoryMapConfig and the
            // location lies outside the default app area. WriteCustomData checks for null;
            // ReadCustomData only passes locations outside that area.
            if (MemoryMapConfig != null && MemoryMapConfig is iClassMemoryMapConfig)
            {
                iClassMemoryMapConfig memoryMap = MemoryMapConfig as iClassMemoryMapConfig;

                if (!appAreaMemMap.IsInSameAppArea(iClassMemoryMapConfig.DefaultElbetoAccessAppLocation))
                {
                    PicopassCustomDataParameters parameters = new PicopassCustomDataParameters();
                    parameters.BookNumber = appAreaMemMap.BookIndex;
                    parameters.PageNumber = appAreaMemMap.PageIndex;
                    // blockOffset shifts the first block. Every caller here passes 0.
                    parameters.StartBlock = (int)appAreaMemMap.StartBlockNumber + blockOffset;
                    // Book 0 page 0 is the only credit-key page. Every other book and page
                    // combination is accessed as a debit key.
                    parameters.IsDebit = appAreaMemMap.BookIndex != PicopassBookIndex.Book0 || appAreaMemMap.PageIndex != PicopassPageIndex.Page0;
                    parameters.AuthenticationKeyOID = authKeyOid;
                    parameters.EncryptionKeyOID = (string.IsNullOrEmpty(KeySetiCLASS.EncryptionKey.OID)) ? string.Empty : KeySetiCLASS.EncryptionKey.OID; // if not set, will just not be used

                    if (instructionType == WorkInstructionType.Encode)
                    {
                        // Writes carry the caller's buffer, which WriteCustomData has already
                        // sized to a whole number of eight-byte blocks.
                        parameters.Data = customData;
                    }
                    else
                    {
                        // Reads cover the whole inclusive range, with a floor of one block.
                        // Example: blocks 6 to 9 read 4 blocks.
                        parameters.NumberOfBlocksToRead = (int)Math.Max(appAreaMemMap.EndBlockNumber - appAreaMemMap.StartBlockNumber + 1, 1u);
                    }

                    return parameters;
                }

            }

            return null;
        }

        /// <summary>
        /// Builds the parameters.
        /// </summary>
        /// <param name="executeInfo">The execute information.</param>
        /// <returns>The <see cref="PicopassWriteELBETOAppParameters"/>.</returns>
        private PicopassWriteELBETOAppParameters BuildParameters(WorkOrderExecuteInfo executeInfo)
        {
            PicopassWriteELBETOAppParameters parameters = new PicopassWriteELBETOAppParameters();
            parameters.TransportAuthenticationKeyOID = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.CredentialDebitKey);
            parameters.EncryptionKeyOID = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.ELBETOLegacyEncryptionKey);
            // The PAC is generated from the format store that Execute set, when there is one.
            // Otherwise GeneratedPacsData is used as it stands.
            parameters.PAC = (_formatStore != null) ? _formatStore.GenerateFormatData(FormatInfo) : GeneratedPacsData;
            // With overwrite allowed, the write may replace existing credential data. The same
            // flag also lets ChangeKeyToElite skip a key change the card does not need.
            parameters.ShouldOverwrite = AllowOverwriteExistingData;
            parameters.EncryptionType = KeySetiCLASS.LegacyEncryptionType;

            // The PIN is included only when PIN entry is supported and a non-empty PIN was set.
            if (SupportsPINEntry && !string.IsNullOrEmpty(PIN))
            {
                parameters.PIN = PIN;
            }

            return parameters;
        }

        /// <summary>
        /// Builds the so parameters.
        /// </summary>
        /// <param name="executeInfo">The execute information.</param>
        /// <param name="secureObjectOnly">if set to <c>true</c> [secure object only].</param>
        /// <returns>The <see cref="PicopassWriteSOParameters"/>.</returns>
        private PicopassWriteSOParameters BuildSOParameters(WorkOrderExecuteInfo executeInfo, bool secureObjectOnly)
        {
            PicopassWriteSOParameters parameters = new PicopassWriteSOParameters();

            // secureObjectOnly selects OpenMediaMasterKey. Combined writes use CredentialDebitKey,
            // the same key the legacy transport authentication uses.
            if (secureObjectOnly)                
                parameters.MediaAuthenticationKeyOID = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.OpenMediaMasterKey);
            else
                parameters.MediaAuthenticationKeyOID = OIDFinder(executeInfo.KeyRef, KeySetiCLASS.Configuration, KeyIdentifier.CredentialDebitKey);

            parameters.SOEncryptionKeyOID = OIDFinder(executeInfo.KeyRef, !string.IsNullOrEmpty(KeySetiCLASS.SoKeyConfiguration) ? KeySetiCLASS.SoKeyConfiguration : KeySetiCLASS.Configuration, KeyIdentifier.OSDPRollingKeyKh);
            // The SO encryption key tries SoKeyConfiguration, then Configuration, and finally the
            // Standard set if the lookup returned null or empty.
            if (string.IsNullOrEmpty(parameters.SOEncryptionKeyOID))
                parameters.SOEncryptionKeyOID = OIDFinder(executeInfo.KeyRef, ICLASS_STANDARD_KEYSET_NAME, KeyIdentifier.OSDPRollingKeyKh);
            parameters.PAC = (_formatStore != null) ? _formatStore.GenerateFormatData(FormatInfo) : GeneratedPacsData;
            // Each call draws a fresh random object identifier in the same X4 form that key
            // rolling uses.
            parameters.ObjectIdentifier = RandomNumberGenerator.Next(65535).ToString("X4");
            parameters.ShouldOverwrite = AllowOverwriteExistingData;
            return parameters;
        }

        /// <summary>
        /// Gets the key identifier for book and page.
        /// </summary>
        /// <param name="picopassBookIndex">The picopass book index.</param>
        /// <param name="picopassPageIndex">The picopass page index.</param>
        /// <returns>The <see cref="KeyIdentifier"/>.</returns>
        private KeyIdentifier GetKeyIdForBookAndPage(PicopassBookIndex picopassBookIndex, PicopassPageIndex picopassPageIndex)
        {
            // Book 0 page 0, and any book 0 page value not listed, maps to
            // CustomCredentialEncryptionKey. Pages 1 to 7 map to the matching proprietary debit
            // key, and every other book maps to the book 1 page 0 debit key.
            if (picopassBookIndex == PicopassBookIndex.Book0)
            {
                switch (picopassPageIndex)
                {
                    default:
                        return KeyIdentifier.CustomCredentialEncryptionKey;

                    case PicopassPageIndex.Page1:
                        return KeyIdentifier.ELBETOProprietaryDebit1;

                    case PicopassPageIndex.Page2:
                        return KeyIdentifier.ELBETOProprietaryDebit2;

                    case PicopassPageIndex.Page3:
                        return KeyIdentifier.ELBETOProprietaryDebit3;

                    case PicopassPageIndex.Page4:
                        return KeyIdentifier.ELBETOProprietaryDebit4;

                    case PicopassPageIndex.Page5:
                        return KeyIdentifier.ELBETOProprietaryDebit5;

                    case PicopassPageIndex.Page6:
                        return KeyIdentifier.ELBETOProprietaryDebit6;

                    case PicopassPageIndex.Page7:
                        return KeyIdentifier.ELBETOProprietaryDebit7;
                }
            }
            else
            {
                return KeyIdentifier.CustomDefaultBook1Page0DebitKey;
            }
        }
    }
}
