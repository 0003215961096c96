using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Threading;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core;
using Logging = ELBETO.AsureID.Common.Logging;

namespace ELBETO.AsureID.Printing
{
    /// <summary>
    /// Encodes a card's technologies (smart card, prox, command line) through their encoders, and
    /// its magnetic stripe through the printer's track commands. The card is moved to the encoder
    /// station with the printer's feed commands where an application asks for a dock.
    /// </summary>
    public class CardEncoding
    {
        /// <summary>
        /// Encoder timeout in seconds when the options hold none ("EncoderTimeoutInSeconds").
        /// </summary>
        public const int ENCODE_TIMEOUT = 30;

        private readonly string _printerDriverName;
        private readonly User _user;
        private ITemplateTechnology _currentTechnology;
        private volatile bool _cancelEncoding;

        /// <summary>
        /// The encoder's wait for the card: the number of seconds to wait and the second reached.
        /// </summary>
        public class EncodingStatusArgs : EventArgs
        {
            public int TimerCount { get; private set; }
            public int CurrentTimer { get; private set; }

            public EncodingStatusArgs(int timerCount, int currentTimer)
            {
                TimerCount = timerCount;
                CurrentTimer = currentTimer;
            }
        }

        public event EventHandler<EncodingStatusArgs> EncodingStatusChanged;
        public event TechnologyStatusUpdate StatusUpdateCallback;
        public event EventHandler<PasswordPromptEventArgs> PromptForSamPassword;
        public event EventHandler<EncodingErrorEventArgs> EncodingErrorNotification;
        public event EventHandler<ManualParameterEntryEventArgs> PromptForUserEnteredCommandLineParam;
        public event EventHandler<UserPromptBeforeContinueEventArgs> UserPromptBeforeContinueHandler;
        public event LowCreditWarningDelegate LowCreditWarningHandler;

        /// <summary>
        /// Lock shared with the printing code around moving the database to a record.
        /// </summary>
        public object CardDatabaseLock { get; set; }

        /// <summary>
        /// Moves the card database to the record being encoded, when records go by key value.
        /// </summary>
        public CardPrinting.RecordPtrOperation GetRecordCallback { get; set; }

        public CardPrinting.CardRecordPointer RecordPointer { get; set; }

        public CardEncoding() : this(null, null)
        {
        }

        public CardEncoding(string printerDriverName, User user)
        {
            _printerDriverName = printerDriverName;
            _user = user;
        }

        /// <summary>
        /// Gets the printer settings (feed and track commands) whose key word is the longest one
        /// found in the driver name.
        /// </summary>
        /// <exception cref="NoPrinterEncodingCommandsException">No key word matches the driver name.</exception>
        public static Printer GetPrinterSettings(string printerName, string printerDriverName)
        {
            PrinterKeyWord keyword = null;
            foreach (PrinterKeyWord kw in DA.PrinterKeyWord.GetList())
            {
                if (printerDriverName != null && printerDriverName.Contains(kw.KeyWord) && (keyword == null || kw.KeyWord.Length > keyword.KeyWord.Length))
                {
                    keyword = kw;
                }
            }
            Printer printer = keyword != null ? DA.Printer.Get(keyword.PrinterID) : null;
            if (printer == null)
            {
                throw new NoPrinterEncodingCommandsException(printerDriverName);
            }
            return printer;
        }

        /// <summary>
        /// Sends the printer the feed command that moves the card to the station of dockCommand.
        /// </summary>
        /// <returns>true once the command was sent; false for a dock without a feed command.</returns>
        public static bool MoveCardToEncodingStation(PrinterDockCommandType dockCommand, string printerName, Printer printerSettings)
        {
            byte[] command = FeedCommand(dockCommand, printerSettings);
            if (command == null || command.Length == 0)
            {
                return false;
            }
            PrinterHelper.SendBytesToPrinter(printerName, string.Empty, command);
            return true;
        }

        private static byte[] FeedCommand(PrinterDockCommandType dockCommand, Printer printerSettings)
        {
            switch (dockCommand)
            {
                case PrinterDockCommandType.Prox:
                case PrinterDockCommandType.ProxFromContactless:
                    return printerSettings.ProxFeedCmd;
                case PrinterDockCommandType.Contact:
                case PrinterDockCommandType.ContactFromProx:
                    return printerSettings.ContactFeedCmd;
                case PrinterDockCommandType.Contactless:
                case PrinterDockCommandType.ContactlessFromContact:
                    return printerSettings.ContactlessFeedCmd;
                case PrinterDockCommandType.MiFare:
                case PrinterDockCommandType.MifareFromContact:
                    return printerSettings.MifareFeedCmd;
                case PrinterDockCommandType.Print:
                case PrinterDockCommandType.FeedWithoutPrint:
                    return printerSettings.PrintFeedCmd;
                case PrinterDockCommandType.Eject:
                    return printerSettings.EjectCmd;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Asks for the passwords the technologies need before a batch starts: the iClass SE
        /// encoder signs in with the user's password, which is prompted for when not known.
        /// </summary>
        /// <returns>false when the user cancelled a prompt.</returns>
        public bool GetTechnologyPasswords(List<ITemplateTechnology> technologies)
        {
            foreach (ITemplateTechnology technology in technologies)
            {
                if (technology is TemplateIseTechnology && _user != null && string.IsNullOrEmpty(_user.Password))
                {
                    PasswordPromptEventArgs e = new PasswordPromptEventArgs(false, 1, 0, technology.Name);
                    if (PromptForSamPassword == null)
                    {
                        return false;
                    }
                    PromptForSamPassword(this, e);
                    if (e.Cancel)
                    {
                        return false;
                    }
                    _user.Password = e.Password;
                }
            }
            return true;
        }

        /// <summary>
        /// Gets whether a technology's application has no printer station, so the card is carried
        /// to a stand-alone encoder by hand.
        /// </summary>
        public bool CheckStandAloneEncoding(ICard card)
        {
            foreach (ITemplateTechnology technology in card.TechnologyObjects)
            {
                if (IsMagstripe(technology))
                {
                    continue;
                }
                foreach (uint appID in technology.ActiveApplicationIDs)
                {
                    if (technology.GetApplicationPrinterDockCommand(appID) == PrinterDockCommandType.None)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Encodes the card's technologies of techType (a synchronizer request).
        /// </summary>
        public EncodeResult EncodeTechnology(IDataManager dataManager, ICard card, TechnologyType techType)
        {
            return EncodeTechnology(dataManager, card, techType, true);
        }

        public EncodeResult EncodeTechnology(IDataManager dataManager, ICard card, TechnologyType techType, bool updateRecords)
        {
            string errorMessage;
            return EncodeTechnologies(dataManager, card, t => (t.TechType & techType) != 0, null, updateRecords, false, 0, out errorMessage);
        }

        /// <summary>
        /// Encodes every smart card technology of the card in the printer, docking the card at
        /// each application's station first.
        /// </summary>
        public EncodeResult SmartCardEncode(IDataManager dataManager, ICard card, string printerName, bool updateRecords)
        {
            string errorMessage;
            return EncodeTechnologies(dataManager, card, t => !IsMagstripe(t), printerName, updateRecords, false, 0, out errorMessage);
        }

        /// <summary>
        /// Encodes every smart card technology of the card on a stand-alone encoder.
        /// </summary>
        /// <returns>true when every technology encoded.</returns>
        public bool StandaloneSmartCardEncode(IDataManager dataManager, ICard card, bool updateRecords, bool readBack, int batchIndex, out string errorMessage)
        {
            return EncodeTechnologies(dataManager, card, t => !IsMagstripe(t), null, updateRecords, readBack, batchIndex, out errorMessage) == EncodeResult.Success;
        }

        /// <summary>
        /// Stops the technology being encoded and any left in this run.
        /// </summary>
        public void CancelEncoding()
        {
            _cancelEncoding = true;
            ITemplateTechnology technology = _currentTechnology;
            if (technology != null)
            {
                technology.CancelEncoding();
            }
        }

        /// <summary>
        /// Writes the magnetic stripe's tracks on the page, each between the printer's start and
        /// end commands for that track, for the printer driver to encode.
        /// </summary>
        public void MagEncode(TemplateObjectMagstripe magstripe, Graphics g, ICard card)
        {
            Printer settings;
            try
            {
                settings = GetPrinterSettings(_printerDriverName, _printerDriverName);
            }
            catch (NoPrinterEncodingCommandsException e)
            {
                OnEncodingError(Properties.Resources.Error, e.Message);
                return;
            }
            MoveToRecord();

            List<string>[] fieldNames = { magstripe.Track1DataFieldNames, magstripe.Track2DataFieldNames, magstripe.Track3DataFieldNames };
            string[] startCommands = { settings.MagTrack1StartCmd, settings.MagTrack2StartCmd, settings.MagTrack3StartCmd };
            string[] endCommands = { settings.MagTrack1EndCmd, settings.MagTrack2EndCmd, settings.MagTrack3EndCmd };
            using (Font font = new Font(FontFamily.GenericMonospace, 8))
            {
                float y = 0;
                for (int track = 0; track < 3; track++)
                {
                    string data = TrackData(fieldNames[track], card);
                    if (data.Length > 0)
                    {
                        g.DrawString(startCommands[track] + data + endCommands[track], font, Brushes.Black, 0, y);
                        y += font.GetHeight(g);
                    }
                }
            }
        }

        /// <summary>
        /// Joins the values of the track's fields: a label's text, else the field's value.
        /// </summary>
        private static string TrackData(List<string> fieldNames, ICard card)
        {
            StringBuilder data = new StringBuilder();
            if (fieldNames != null)
            {
                foreach (string fieldName in fieldNames)
                {
                    foreach (ITemplateObjectVisual visual in card.GetVisualObjects())
                    {
                        TemplateObjectText text = visual as TemplateObjectText;
                        if (text != null && text.FieldName == fieldName)
                        {
                            AppendText(data, text);
                            break;
                        }
                    }
                }
            }
            return data.ToString();
        }

        private static void AppendText(StringBuilder data, TemplateObjectText text)
        {
            if (text is TemplateObjectCompoundField)
            {
                foreach (TemplateObjectText part in (text as TemplateObjectCompoundField).CompoundFieldList)
                {
                    AppendText(data, part);
                }
            }
            else if (text.FieldType == DataFieldType.Label)
            {
                data.Append(text.LabelText);
            }
            else
            {
                data.Append(text.Field.DisplayValue);
            }
        }

        private static bool IsMagstripe(ITemplateTechnology technology)
        {
            return (technology.TechType & TechnologyType.Magstripe) != 0;
        }

        /// <summary>
        /// Moves the card database to the record being encoded, when records go by key value.
        /// </summary>
        private void MoveToRecord()
        {
            if (GetRecordCallback != null && RecordPointer != null)
            {
                lock (CardDatabaseLock ?? this)
                {
                    GetRecordCallback(RecordPointer);
                }
            }
        }

        private EncodeResult EncodeTechnologies(IDataManager dataManager, ICard card, Predicate<ITemplateTechnology> selected, string printerName,
            bool updateRecords, bool readBack, int batchIndex, out string errorMessage)
        {
            errorMessage = string.Empty;
            _cancelEncoding = false;
            MoveToRecord();

            Printer printerSettings = null;
            if (printerName != null)
            {
                try
                {
                    printerSettings = GetPrinterSettings(printerName, _printerDriverName);
                }
                catch (NoPrinterEncodingCommandsException e)
                {
                    Logging.Instance.LogException(this, TraceEventType.Warning, e);
                }
            }

            int timeout = DA.Config.GetIntValue("EncoderTimeoutInSeconds");
            if (timeout <= 0)
            {
                timeout = ENCODE_TIMEOUT;
            }

            EncodeResult result = EncodeResult.Success;
            foreach (ITemplateTechnology technology in card.TechnologyObjects)
            {
                if (!selected(technology) || technology.ActiveApplicationIDs.Count == 0)
                {
                    continue;
                }
                if (_cancelEncoding)
                {
                    return EncodeResult.UserCancel;
                }

                if (printerSettings != null)
                {
                    DockCard(technology, printerName, printerSettings);
                }

                TechnologyDeviceInfo device = technology.GetDeviceInfo();
                string reader = device != null ? device.ActiveReader : null;
                TechnologyEncodeInfo encodeInfo = new TechnologyEncodeInfo(dataManager, card.CardTemplate.DataFieldManager,
                    technology.ActiveApplicationIDs, card.TemplateDataFieldList, reader, device != null ? device.ActivePort : null, null, _user,
                    batchIndex, updateRecords, readBack, timeout * 1000, OnStatusUpdate, null, technology.GetEngineID(reader));

                technology.UserPromptBeforeContinueHandler = this.UserPromptBeforeContinueHandler;
                technology.LowCreditWarningHandler = this.LowCreditWarningHandler;
                _currentTechnology = technology;
                try
                {
                    string message;
                    result = technology.Encode(encodeInfo, out message);
                    if (result != EncodeResult.Success && result != EncodeResult.Warning)
                    {
                        errorMessage = message;
                        if (result != EncodeResult.UserCancel && result != EncodeResult.UnkownErrorSuppressMessage && result != EncodeResult.SkipRecordSuppressMessage)
                        {
                            OnEncodingError(technology.Name, message);
                        }
                        return result;
                    }
                }
                catch (Exception e)
                {
                    Logging.Instance.LogException(this, TraceEventType.Error, e);
                    errorMessage = e.Message;
                    OnEncodingError(technology.Name, e.Message);
                    return EncodeResult.UnkownError;
                }
                finally
                {
                    _currentTechnology = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Sends the feed command of the technology's first application with a station, then waits
        /// the printer's encode delay, reporting each second.
        /// </summary>
        private void DockCard(ITemplateTechnology technology, string printerName, Printer printerSettings)
        {
            foreach (uint appID in technology.ActiveApplicationIDs)
            {
                if (MoveCardToEncodingStation(technology.GetApplicationPrinterDockCommand(appID), printerName, printerSettings))
                {
                    for (int second = 1; second <= printerSettings.EncodeDelay && !_cancelEncoding; second++)
                    {
                        Thread.Sleep(1000);
                        if (EncodingStatusChanged != null)
                        {
                            EncodingStatusChanged(this, new EncodingStatusArgs(printerSettings.EncodeDelay, second));
                        }
                    }
                    return;
                }
            }
        }

        private void OnStatusUpdate(string message)
        {
            if (StatusUpdateCallback != null)
            {
                StatusUpdateCallback(message);
            }
        }

        private void OnEncodingError(string caption, string message)
        {
            if (EncodingErrorNotification != null)
            {
                EncodingErrorNotification(this, new EncodingErrorEventArgs(caption, message));
            }
        }
    }
}
