/*
 * Holds one printer model's settings, loaded from a row of a card record set. The settings are the
 * byte command sequences that eject a card or feed it to the print, contact, contactless, MIFARE
 * or prox station, the text that opens and closes each magnetic track, and the encoding, laser and
 * K panel options. PrinterKeyWord pairs a keyword with a PrinterID and so links it to one of these
 * rows. ComparePrinterByName sorts printers by name.
 */
using System;
using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.AppData
{
    /// <summary>
    /// A card printer's settings: the escape sequences it takes and what it supports.
    /// </summary>
    public class Printer
    {
        /// <summary>
        /// Only Name gets a value here; the command arrays and track strings stay null and the
        /// flags false until they are set or loaded.
        /// </summary>
        public Printer()
        {
            Name = string.Empty;
        }

        /// <summary>
        /// Reads the row at recordIndex through the DA getters by column name. An index at or past
        /// the record count leaves the object as the default constructor made it, with Name empty
        /// and the other strings and command arrays null.
        /// </summary>
        public Printer(CardRecordSet cardRecordSet, int recordIndex) : this()
        {
            if (recordIndex < cardRecordSet.CardRecords.Count)
            {
                PrinterID = DA.GetFieldInt64Value(cardRecordSet, recordIndex, "PrinterID");
                Name = DA.GetFieldStringValue(cardRecordSet, recordIndex, "Name");
                EjectCmd = DA.GetFieldByteValue(cardRecordSet, recordIndex, "EjectCmd");
                PrintFeedCmd = DA.GetFieldByteValue(cardRecordSet, recordIndex, "PrintFeedCmd");
                ContactFeedCmd = DA.GetFieldByteValue(cardRecordSet, recordIndex, "ContactFeedCmd");
                ContactlessFeedCmd = DA.GetFieldByteValue(cardRecordSet, recordIndex, "ContactlessFeedCmd");
                MifareFeedCmd = DA.GetFieldByteValue(cardRecordSet, recordIndex, "MifareFeedCmd");
                ProxFeedCmd = DA.GetFieldByteValue(cardRecordSet, recordIndex, "ProxFeedCmd");
                MagTrack1StartCmd = DA.GetFieldStringValue(cardRecordSet, recordIndex, "MagTrack1StartCmd");
                MagTrack1EndCmd = DA.GetFieldStringValue(cardRecordSet, recordIndex, "MagTrack1EndCmd");
                MagTrack2StartCmd = DA.GetFieldStringValue(cardRecordSet, recordIndex, "MagTrack2StartCmd");
                MagTrack2EndCmd = DA.GetFieldStringValue(cardRecordSet, recordIndex, "MagTrack2EndCmd");
                MagTrack3StartCmd = DA.GetFieldStringValue(cardRecordSet, recordIndex, "MagTrack3StartCmd");
                MagTrack3EndCmd = DA.GetFieldStringValue(cardRecordSet, recordIndex, "MagTrack3EndCmd");
                MagTildaOnBack = DA.GetFieldBoolValue(cardRecordSet, recordIndex, "MagTildaOnBack");
                EncodeAsync = DA.GetFieldBoolValue(cardRecordSet, recordIndex, "EncodeAsync");
                EncodeDelay = DA.GetFieldIntValue(cardRecordSet, recordIndex, "EncodeDelay");
                LaserSupport = DA.GetFieldIntValue(cardRecordSet, recordIndex, "LaserSupport");
                KpanelSupport = DA.GetFieldBoolValue(cardRecordSet, recordIndex, "KpanelSupport");
            }
        }

        public long PrinterID { get; set; }
        public string Name { get; set; }
        public byte[] EjectCmd { get; set; }
        public byte[] PrintFeedCmd { get; set; }
        public byte[] ContactFeedCmd { get; set; }
        public byte[] ContactlessFeedCmd { get; set; }
        public byte[] MifareFeedCmd { get; set; }
        public byte[] ProxFeedCmd { get; set; }
        public string MagTrack1StartCmd { get; set; }
        public string MagTrack1EndCmd { get; set; }
        public string MagTrack2StartCmd { get; set; }
        public string MagTrack2EndCmd { get; set; }
        public string MagTrack3StartCmd { get; set; }
        public string MagTrack3EndCmd { get; set; }
        public bool MagTildaOnBack { get; set; }
        public bool EncodeAsync { get; set; }
        public int EncodeDelay { get; set; }
        /// <summary>
        /// 0 none, 1 and 2 the laser levels the printer supports.
        /// </summary>
        public int LaserSupport { get; set; }
        public bool KpanelSupport { get; set; }

        /// <summary>
        /// Orders printers by name, ignoring case.
        /// </summary>
        public static int ComparePrinterByName(Printer x, Printer y)
        {
            // Fits Comparison<Printer>, so List.Sort(ComparePrinterByName) works. With
            // OrdinalIgnoreCase, "apple" sorts before "Banana"; a case-sensitive ordinal compare
            // would put "Banana" first because 'B' is below 'a'.
            return string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// A word in a printer's driver name that selects these printer settings.
    /// </summary>
    public class PrinterKeyWord
    {
        /// <summary>
        /// PrinterID refers to a Printer row by its PrinterID; nothing here checks that such a row
        /// exists.
        /// </summary>
        public PrinterKeyWord(long printerID, string keyWord)
        {
            PrinterID = printerID;
            KeyWord = keyWord;
        }

        public long PrinterID { get; set; }
        public string KeyWord { get; set; }
    }
}
