/*
 * Builds a card programming bit frame from named field values according to a CDFFileParser format,
 * and decodes a hex frame back into values. Callers fill values with AddValue. GetProgrammingData
 * then validates them, places field bits at the positions of each field letter in OutputBitMask,
 * and applies FixedBitMask, parity and CRC masks. It then strips leading and trailing positions,
 * adds the customer code, and pads. CalculateFieldsValue runs the BIN layout backwards into the
 * same Fields dictionary. Fixed-size buffers and per-field counters live on the instance and are
 * reset at the start of each call, so concurrent calls on one instance would share them.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ELBETO.PACSFormat
{
  /// <summary>
  /// C# implementation of PACS CDF Generator.
  /// </summary>
  public class CdfBasedPacsGenerator
  {
    #region Attributes

    // buffers & stuff to adviod new buffer allocation
    private System.Text.StringBuilder _prgData = new System.Text.StringBuilder(11);
    /// <summary>
    /// Maps field label to value. AddValue and CalculateFieldsValue write it; GetProgrammingData
    /// reads it and needs every defined label to be present.
    /// </summary>
    private Dictionary<string, ulong> _fields = new Dictionary<string, ulong>(8);
    /// <summary>
    /// Working frame indexed by mask position, so OutputBitMask, FixedBitMask and the parity masks
    /// can be at most 144 characters long.
    /// </summary>
    private bool[] _bitData = new bool[144];
    /// <summary>
    /// Per-field bit counters indexed by FieldDefinition.Index, eight slots. The nth occurrence of
    /// a field's letter in the mask maps to element n of that field's encoding.
    /// </summary>
    private int[] _fieldIndex = new int[8];
    private CDFFileParser _pc3CustomerFormat;

    /// <summary>
    /// When true and positions 4..10 of OutputBitMask are all '.', the customer number is written
    /// there. GetProgrammingData sets it to false after generating a CRC, and that persists into
    /// later calls.
    /// </summary>
    private bool _addCustomerCode = true;
    private bool _useClockAndDataFormat = false;

    /// <summary>
    /// Per-label caches of MSD and BCD encodings for a single GetProgrammingData call. Each field
    /// is encoded once even though its letter recurs, and the caches are cleared at the start of
    /// every call.
    /// </summary>
    private Dictionary<string, bool[]> _tempMsdBuffers = new Dictionary<string, bool[]>();
    private Dictionary<string, bool[]> _tempBcdBuffers = new Dictionary<string, bool[]>();
    /// <summary>
    /// Scratch buffers for CalculateFieldsValue: the decoded hex bytes, their bits, and accumulated
    /// values per field index.
    /// </summary>
    private List<byte> _tempBytes = new List<byte>(6);
    private List<bool> _tempBits = new List<bool>(48);
    private ulong[] _tempValues = new ulong[8];
    private char[] _trimChars = new char[] { '0' };

    #endregion

    #region Properties

    public bool AddCustomerCode
    {
      get { return _addCustomerCode; }
      set { _addCustomerCode = value; }
    }

    /// <summary>
    /// The PC3 customer format to use.
    /// </summary>
    public CDFFileParser Pc3CustomerFormat
    {
      get { return _pc3CustomerFormat; }
      set { _pc3CustomerFormat = value; }
    }

    /// <summary>
    /// Get the internal dictionary of fields name and value.
    /// </summary>
    public Dictionary<string, ulong> Fields
    {
      get { return _fields; }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Create a new instance of <see cref="CdfBasedPacsGenerator"/> with specified Cdf file and add customer code parameter.
    /// </summary>
    /// <param name="CdfFileDefinition">The file definition.</param>
    /// <param name="addCustomerCode">Do add customer code in programming data ?</param>
    public CdfBasedPacsGenerator(CDFFileParser CdfFileDefinition, bool addCustomerCode)
    {
      this._pc3CustomerFormat = CdfFileDefinition;
      this._addCustomerCode = addCustomerCode;
    }

    /// <summary>
    /// Create a new instance of <see cref="CdfBasedPacsGenerator"/> with specified Cdf file definiton.
    /// </summary>
    /// <param name="CdfFileDefinition">The file definition.</param>
    public CdfBasedPacsGenerator(CDFFileParser CdfFileDefinition)
    {
      this._pc3CustomerFormat = CdfFileDefinition;
      this._addCustomerCode = true; //  has no effect for PC3 configs
    }

    /// <summary>
    /// Create a new instance of <see cref="CdfBasedPacsGenerator"/> with specified cdf file.
    /// </summary>
    /// <param name="CdfFilePathAndName">CDFFile</param>
    public CdfBasedPacsGenerator(string CdfFilePathAndName)
    {
      this._pc3CustomerFormat = CDFFileParser.LoadFile(CdfFilePathAndName);
      this._addCustomerCode = true; //  has no effect for PC3 configs
    }

    /// <summary>
    /// Create a new instance of <see cref="CdfBasedPacsGenerator"/>.
    /// </summary>
    public CdfBasedPacsGenerator()
    {
      // Leaves the format null. It must be assigned through Pc3CustomerFormat first, or
      // GetProgrammingData throws a Fatal CdfException.
      this._addCustomerCode = true;
    }

    /// <summary>
    /// Create a new instance of <see cref="CdfBasedPacsGenerator"/> with specified add customer code parameter.
    /// </summary>
    /// <param name="addCustomerCode">Do add customer code in programming data ?</param>
    public CdfBasedPacsGenerator(bool addCustomerCode)
    {
      this._addCustomerCode = addCustomerCode;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Clears all fields to their default value (ie: 0).
    /// </summary>
    public void ClearValues()
    {
      this._fields.Clear();
    }

    /// <summary>
    /// Add a field to the Dictionary.
    /// </summary>
    /// <param name="key">The field name.</param>
    /// <param name="value">The field value.</param>
    public void AddValue(string key, ulong value)
    {
      // Overwrites any earlier value for the key. Ranges are checked only later, in
      // GetProgrammingData.
      this._fields[key] = value;
    }

    /// <summary>
    /// Add a field to the Dictionary.
    /// </summary>
    /// <param name="index">The field index.</param>
    /// <param name="value">The field value.</param>
    public void AddValue(int index, ulong value)
    {
      // The index selects an entry of FieldsDefinition. An undefined entry throws a plain
      // Exception, not a CdfException.
      if (!this._pc3CustomerFormat.FieldsDefinition[index].IsDefined)
        throw new Exception(
          "CDF format "
          + _pc3CustomerFormat.CustomerName
          + " doens't expect parameter at index "
          + index);

      string key = _pc3CustomerFormat.FieldsDefinition[index].Label;
      this._fields[key] = value;
    }

    /// <summary>
    /// Add a command to the Dictionary.
    /// </summary>
    /// <param name="parameter">The command name.</param>
    /// <param name="value">The command value.</param>
    /// <remarks>The method convert the given character to an existing field name.</remarks>
    public void AddValue(char parameter, ulong value)
    {
      // The letter resolves to the field's label, so values added by letter, by index or by label
      // all share one dictionary entry.
      if (!this._pc3CustomerFormat.GetFieldDefinition(parameter).IsDefined)
        throw new Exception(
          "CDF format "
          + _pc3CustomerFormat.CustomerName
          + " doens't expect a "
          + parameter.ToString()
          + " parameter");

      string key = this._pc3CustomerFormat.GetFieldDefinition(parameter).Label;
      this._fields[key] = value;
    }

    /// <summary>
    /// Returns the frame bits in output order. Every defined field needs an in-range value before
    /// the call, since CheckFieldsValue throws otherwise.
    /// </summary>
    public bool[] GetProgrammingData()
    {
      bool isGenerated = false;

      if (this._pc3CustomerFormat == null)
        CdfException.Throw("_pc3CustomerFormat == null", CdfExceptionType.Fatal);
      // The buffers are reused, so bits from the previous frame and cached encodings of old values
      // must be cleared before a new frame is built.
      for (int i = 0; i < this._bitData.Length; i++)
        this._bitData[i] = false;
      for (int i = 0; i < this._fieldIndex.Length; i++)
        this._fieldIndex[i] = 0;
      this._tempMsdBuffers.Clear();
      this._tempBcdBuffers.Clear();
      // Throws on any missing or out-of-range value, which also guarantees that the _fields
      // lookups below find their keys.
      CheckFieldsValue();

      this._prgData.Length = 0;

      //BcdBits version for 7 Types
      if (this._pc3CustomerFormat.CustomerNumber == 74
        && this._pc3CustomerFormat.GetFieldDefinition('A').Type == CDFFileParser.FieldDefinition.TType.CLK)
      {
        // For customer number 74 whose field A is CLK, the result is just the 59-bit clock
        // encoding of field A. Masks, parity, stripping and padding are all skipped.
        CDFFileParser.FieldDefinition clkFd = _pc3CustomerFormat.GetFieldDefinition('A');
        return CalculateBcdBits(_fields[clkFd.Label], clkFd);
      }

      char currentField;
      CDFFileParser.FieldDefinition fd;
      bool bitValue;
      // Position i of OutputBitMask fills _bitData[i]. '1' and '0' are literal bits, '.' and 'P'
      // stay false here, and any other character is a field letter.
      for (int i = 0; i < this._pc3CustomerFormat.OutputBitMask.Length; i++)
      {
        currentField = this._pc3CustomerFormat.OutputBitMask[i];

        if (currentField == '1')
        {
          this._bitData[i] = true;
          continue;
        }
        else if (currentField == '0')
        {
          this._bitData[i] = false;
          continue;
        }

        if (currentField == '.' || currentField == 'P')
          continue;

        fd = this._pc3CustomerFormat.GetFieldDefinition(currentField);
        // A letter with no defined field leaves the bit false and advances no counter.
        if (!fd.IsDefined)
          continue;

        if (fd.Type == CDFFileParser.FieldDefinition.TType.BIN)
        {
          ulong v = this._fields[fd.Label];
          BitOrdering bo = fd.Direction == CDFFileParser.FieldDefinition.TDirection.MSB ? BitOrdering.BigEndian : BitOrdering.LittleEndian;
          // Example with BitCount 4 and value 1: MSB direction gives the four occurrences 0,0,0,1,
          // and LSB direction gives 1,0,0,0.
          bitValue = BitConverterEx.GetBitValue(this._fieldIndex[fd.Index], fd.BitCount, v, bo);
          this._bitData[i] = bitValue;
        }
        else if (fd.Type == CDFFileParser.FieldDefinition.TType.MSD)
        {
          ulong v = this._fields[fd.Label];
          // Occurrence n takes element n of the whole cached encoding, parity bits included.
          bool[] calculatedBits = CalculateMsdBits(v, fd);
          bitValue = calculatedBits[this._fieldIndex[fd.Index]];
          this._bitData[i] = bitValue;
        }
        else if (fd.Type == CDFFileParser.FieldDefinition.TType.BCD)
        {
          ulong v = this._fields[fd.Label];
          bool[] calculatedBits = CalculateBcdBits(v, fd);
          bitValue = calculatedBits[this._fieldIndex[fd.Index]];
          this._bitData[i] = bitValue;
        }
        else
        {
          // CLK and any other unlisted type end here. HandleException throws, so the frame is
          // abandoned.
          CdfException ex = new CdfException("CDF Encoding not implemented.", CdfExceptionType.Fatal);
          ex.Data["Customer Name"] = this._pc3CustomerFormat.CustomerName;
          ex.Data["Label"] = fd.Label;
          ex.Data["Encoding"] = fd.Type.ToString();
          CdfException.HandleException(ex);
        }
        // Advanced only for defined fields of a handled type, so each occurrence moves one element
        // along.
        this._fieldIndex[fd.Index]++;
      }

      // fixed bits
      for (int i = 0; i < this._pc3CustomerFormat.FixedBitMask.Length; i++)
      {
        char currentFixed = this._pc3CustomerFormat.FixedBitMask[i];
        if (currentFixed == '.')
          continue;
        else if (currentFixed == '0')
          this._bitData[i] = false;
        else if (currentFixed == '1')
          this._bitData[i] = true;
      }
      //========================================================
      // Process generic paritys
      //========================================================
      for (int pc = 0; pc < this._pc3CustomerFormat.ActiveParityCount; pc++)
      {
        string parityMask = this._pc3CustomerFormat.ParityBitMask[pc];
        int bindex_p = -1;
        bool parityMode = true;
        // -1 means no X bit was seen. It then writes false for even and true for odd.
        int parity_tot = -1;

        for (int i = 0; i < parityMask.Length; i++)
        {
          char parityPattern = parityMask[i];

          if (parityPattern == '.')
            continue;
          else if (parityPattern == 'E' || parityPattern == 'e')
          {
            bindex_p = i;
            parityMode = true;
            continue;
          }
          else if (parityPattern == 'O' || parityPattern == 'o')
          {
            bindex_p = i;
            parityMode = false;
            continue;
          }
          else if (parityPattern == 'X' || parityPattern == 'x')
          {
            if (parity_tot == -1)
              parity_tot = this._bitData[i] ? 1 : 0;
            else
              parity_tot ^= this._bitData[i] ? 1 : 0;

            continue;
          }
        }

        if (bindex_p > -1)
        {
          // parity bit found
          if (parityMode == false)
          {
            // odd parity
            parity_tot = parity_tot > 0 ? 0 : 1;
          }
          this._bitData[bindex_p] = (parity_tot > 0 ? 1 : 0) > 0;
        }
      }
      //========================================================
      // Process generic CRC
      //========================================================
      for (int pc = 0; pc < this._pc3CustomerFormat.ActiveParityCount; pc++)
      {
        string checkMask = this._pc3CustomerFormat.ParityBitMask[pc];

        List<int> crcBitMask = new List<int>(4);
        List<bool> crcDataBits = new List<bool>(4);

        for (int i = 0; i < checkMask.Length; i++)
        {
          char checkerPattern = checkMask[i];

          if (checkerPattern == '.')
            continue;

          else if (checkerPattern == 'C' || checkerPattern == 'c')
          {
            crcBitMask.Add(i);
            continue;
          }
          else if (checkerPattern == 'X' || checkerPattern == 'x')
          {
            crcDataBits.Add(this._bitData[i]);
            continue;
          }
        }
        if (crcDataBits.Count > 0 && crcBitMask.Count > 0)
        {
          byte[] bytes = BitConverterEx.ToBytes(crcDataBits.ToArray(), 0, crcDataBits.Count);
          // A CRC is computed only when the X bits pack into exactly 15 bytes, which means 113 to
          // 120 bits. Otherwise the C positions keep their earlier values. Bytes 3..14 are fed
          // first, then bytes 0..2.
          if (bytes.Length == 15)
          {
            byte crc = 89;
            for (byte i = 3; i < 15; i++)
              crc = FormatUtils.CalcCRC(crc, bytes[i]);
            for (byte i = 0; i < 3; i++)
              crc = FormatUtils.CalcCRC(crc, bytes[i]);

            int bitIndex = 0;
            foreach (int bi in crcBitMask)
            {
              // Writes MSB first across the C positions. With n positions, the first takes bit n-1
              // of crc, so only the low n bits are used.
              bool crcBitValue = BitConverterEx.GetBitValue(bitIndex++, crcBitMask.Count, crc, BitOrdering.BigEndian);
              this._bitData[bi] = crcBitValue;
            }
            // A generated CRC fixes the kept length at 128 bits and suppresses the customer code,
            // which also holds for later calls on this instance.
            isGenerated = true;
            this._addCustomerCode = false;
          }
        }
      }
      //========================================================
      // Remove redundant zeroes (ie.strip)
      //========================================================
      int cuttedIndex = -1;

      // end strip
      if (this._pc3CustomerFormat.CustomerNumber == 82)
      {
        // For customer number 82 no first used position is searched. Bit 11 is set and cuttedIndex
        // stays -1, so only the first four bits are removed below.
        this._bitData[11] = true;
      }
      else
      {
        // Finds the first position used by either mask, sets the bit just before it, and records
        // that index in cuttedIndex.
        for (int i = 0; i < this._pc3CustomerFormat.OutputBitMask.Length; i++)
        {
          char outputField = this._pc3CustomerFormat.OutputBitMask[i];
          char currentFixed = this._pc3CustomerFormat.FixedBitMask[i];

          if (outputField != '.' || currentFixed != '.')
          {
            cuttedIndex = i - 1;
            this._bitData[cuttedIndex] = true;
            break;
          }
        }
      }

      // begin strip
      bool hasCustomerCode = false;
      // Any non-'.' character in positions 4..10 means the format already places its own data
      // where the customer code would go.
      for (int i = 4; i < 11; i++)
      {
        if (this._pc3CustomerFormat.OutputBitMask[i] != '.')
        {
          hasCustomerCode = true;
          break;
        }
      }
      if (!hasCustomerCode && this._addCustomerCode)
      {
        for (int i = 4; i < 11; i++)
        {
          // Writes the 7-bit customer number MSB first: customer number 5 writes 0000101 into
          // positions 4..10.
          this._bitData[i] = BitConverterEx.GetBitValue(i - 4, 7, this._pc3CustomerFormat.CustomerNumber, BitOrdering.BigEndian);
        }
      }
      //========================================================
      // format to bool[]
      //========================================================
      List<bool> bitList = new List<bool>(this._bitData);

      // Removes indices 0..cuttedIndex, or the first four when cuttedIndex is -1. Example: a first
      // used position of 20 gives cuttedIndex 19 and drops 20 bits.
      bitList.RemoveRange(0, cuttedIndex >= 0 ? cuttedIndex + 1 : 4);
      // Without a CRC, the kept length runs to the end of OutputBitMask. Mask length 48 with
      // cuttedIndex -1 keeps indices 4..47, which is 44 bits.
      int stripEnd = isGenerated ? 128
        : cuttedIndex >= 0
          ? this._pc3CustomerFormat.OutputBitMask.Length - (cuttedIndex + 1)
          : this._pc3CustomerFormat.OutputBitMask.Length - 4;
      bitList.RemoveRange(stripEnd, bitList.Count - stripEnd);

      // pad with leading 0 or 1
      if (this._pc3CustomerFormat.CardStyleFlag == 1)
      {
        // Pads at the front to 38 bits. With 25 bits, a 1 is inserted first, then eleven 0s while
        // the count is 26..36, then a 1 at count 37. The result is 1, eleven 0s, 1, then the data.
        // With 37 bits only a single leading 1 is added.
        if (bitList.Count < 38)
        {
          bitList.Insert(0, true); // write 1
        }

        while (bitList.Count < 38)
        {
          // if total length is the same as 36 bits + stop longcount then write 1
          bitList.Insert(0, bitList.Count == 37);
        }
      }

      return bitList.ToArray();
    }

    /// <summary>
    /// Converts a hex string to bits and left-pads with false to the OutputBitMask length, so bit i
    /// lines up with mask position i. It then rebuilds each BIN field from the bits at its letter's
    /// positions. Any other encoding on a used letter throws.
    /// </summary>
    public void CalculateFieldsValue(string data)
    {
      // clear
      this._tempBytes.Clear();
      this._tempBits.Clear();
      HexConverter.GetBytes(data, this._tempBytes);
      HexConverter.ToBitArray(this._tempBytes, this._tempBits);

      //padding
      int padOffset = this._pc3CustomerFormat.OutputBitMask.Length - this._tempBits.Count;
      for (int i = 0; i < padOffset; i++)
        this._tempBits.Insert(0, false);

      // Eight slots, matching the sizes of _fieldIndex and _tempValues.
      for (int i = 0; i < 8; i++) // 8 possible fields
      {
        this._fieldIndex[i] = 0;
        this._tempValues[i] = 0;
      }
      for (int i = 0; i < this._pc3CustomerFormat.OutputBitMask.Length; i++)
      {
        char currentField = this._pc3CustomerFormat.OutputBitMask[i];

        if (currentField == '.' || currentField == 'P' || currentField == '0' || currentField == '1')
          continue;

        ulong bitValue = (_tempBits[i] ? (ulong)1 : (ulong)0);
        CDFFileParser.FieldDefinition fd = this._pc3CustomerFormat.GetFieldDefinition(currentField);

        if (fd.Type == CDFFileParser.FieldDefinition.TType.BIN)
        {
          if (fd.Direction == CDFFileParser.FieldDefinition.TDirection.MSB)
          {
            // For MSB direction the first occurrence lands in bit BitCount - 1. With BitCount 4,
            // bits 0,0,0,1 give 1 for MSB and 8 for LSB.
            ulong bitValueShifted = bitValue << (fd.BitCount - this._fieldIndex[fd.Index] - 1);
            this._tempValues[fd.Index] |= bitValueShifted;
            this._fieldIndex[fd.Index]++;
          }
          else // LSB
          {
            ulong bitValueShifted = bitValue << this._fieldIndex[fd.Index];
            this._tempValues[fd.Index] |= bitValueShifted;
            this._fieldIndex[fd.Index]++;
          }
        }
        else
        {
          CdfException ex = new CdfException("Unable to calculate fields value because CDF Encoding is not implemented.", CdfExceptionType.Fatal);
          ex.Data["Customer Name"] = this._pc3CustomerFormat.CustomerName;
          ex.Data["Label"] = fd.Label;
          ex.Data["Encoding"] = fd.Type.ToString();
          CdfException.HandleException(ex);
        }
      }
      //Process back fields value
      for (int i = 0; i < this._pc3CustomerFormat.ActiveFieldsCount; i++)
      {
        CDFFileParser.FieldDefinition fd = this._pc3CustomerFormat.FieldsDefinition[i];
        if (fd.IsDefined)
          this._fields[fd.Label] = this._tempValues[fd.Index];
      }
    }

    /// <summary>
    /// Encodes decValue as decimal digits of 5 bits each, least significant digit in the last
    /// group: four data bits then an odd-parity bit. Inside a digit the bit order is the reverse of
    /// the field direction, so MSB direction writes the digit's lowest bit first. Example: 47 in 10
    /// bits with MSB direction becomes 00100 11100. Digits beyond BitCount/5 are dropped.
    /// </summary>
    protected bool[] CalculateMsdBits(ulong decValue, CDFFileParser.FieldDefinition fd)
    {
      BitOrdering bitOrdering = fd.Direction == CDFFileParser.FieldDefinition.TDirection.MSB ? BitOrdering.BigEndian : BitOrdering.LittleEndian;

      bool[] bits = null;
      if (!this._tempMsdBuffers.ContainsKey(fd.Label))
      {
        bits = new bool[fd.BitCount];
        if (fd.BitCount % 5 != 0)
        {
          CdfException ex = new CdfException("MSB-MSD Encoding is not a multiple of 5.", CdfExceptionType.Fatal);
          ex.Data["Customer Name"] = this._pc3CustomerFormat.CustomerName;
          ex.Data["Label"] = fd.Label;
          ex.Data["Encoding"] = fd.Type.ToString();
          CdfException.HandleException(ex);
        }

        int nibbleCount = fd.BitCount / 5;
        ulong mask = 10;

        for (int i = 0; i < nibbleCount; i++)
        {
          // The remainder by mask keeps the low digits, and subtracting it leaves the rest.
          // Dividing by mask/10 isolates the current digit: for 47, at mask 100 the remainder 40
          // becomes 4.
          ulong nibbleValue = decValue % mask; // decimalWeigth
          decValue -= nibbleValue; // remove value from decValue
          nibbleValue /= (mask / 10); // decimalWeigth
          mask *= 10;
          for (int j = 0; j < 4; j++)
          {
            bits[bits.Length - ((i + 1) * 5) + j] = BitConverterEx.GetBitValue(j, 4, nibbleValue, bitOrdering == BitOrdering.BigEndian ? BitOrdering.LittleEndian : BitOrdering.BigEndian);
          }
          int parityIndex = bits.Length - 1 - (i * 5);
          int paritySubStart = parityIndex - 4;
          bits[parityIndex] = BitConverterEx.CalculateOddParity(bits, paritySubStart, 4) > 0; // calculate parity for nibble
        }
        this._tempMsdBuffers[fd.Label] = bits;
      }
      else
        bits = this._tempMsdBuffers[fd.Label];

      return bits;
    }

    /// <summary>
    /// Encodes decimal digits in 4-bit groups; BitCount must be a multiple of 4. Results are cached
    /// per label like the MSD version. In the non-CLK form the least significant digit goes last
    /// and bits follow the field direction, so 47 in 8 bits with MSB direction gives 01000111.
    /// </summary>
    protected bool[] CalculateBcdBits(ulong decValue, CDFFileParser.FieldDefinition fd)
    {
      BitOrdering bitOrdering = fd.Direction == CDFFileParser.FieldDefinition.TDirection.MSB ? BitOrdering.BigEndian : BitOrdering.LittleEndian;

      bool[] bits = null;
      if (!this._tempBcdBuffers.ContainsKey(fd.Label))
      {
        if (fd.BitCount % 4 != 0)
        {
          CdfException ex = new CdfException("MSB-BCD Encoding is not a multiple of 4.", CdfExceptionType.Fatal);
          ex.Data["Customer Name"] = this._pc3CustomerFormat.CustomerName;
          ex.Data["Label"] = fd.Label;
          ex.Data["Encoding"] = fd.Type.ToString();
          CdfException.HandleException(ex);
        }
        // CLK always yields 59 bits laid out as follows. Lead bits 111010 come first. Each digit
        // i, from the least significant, gets a 5-bit group at index 41 - 5i: four bits LSB first,
        // then a bit set when the digit has an even number of ones. Indices 46..50 are five 1s,
        // 51..54 hold the low four bits of the check value LSB first, 55 holds its lowest bit
        // again, and 56..58 are false.
        if (fd.Type == CDFFileParser.FieldDefinition.TType.CLK)
        {
          // clk version
          bits = new bool[59];
          int nibbleCount = fd.BitCount / 4;
          ulong mask = 10;

          byte crc = 4;
          bits[0] = true;
          bits[1] = true;
          bits[2] = true;
          bits[3] = false;
          bits[4] = true;
          bits[5] = false;

          for (int i = 0; i < nibbleCount; i++)
          {
            int total = 0;
            ulong nibbleValue = decValue % mask; // decimalWeigth
            decValue -= nibbleValue; // remove value from decValue
            nibbleValue /= (mask / 10); // decimalWeigth
            mask *= 10;
            for (int j = 0; j < 4; j++)
            {
              int bti = bits.Length - 18 - (i * 5) + j;
              bool bitValue = BitConverterEx.GetBitValue(j, 4, nibbleValue, BitOrdering.LittleEndian);
              total += bitValue ? 1 : 0;
              bits[bti] = bitValue;
            }
            // The check value starts at 4 and is XORed with every digit. 12 in 8 bits gives 4 ^ 2
            // ^ 1 = 7, written as 1,1,1,0.
            crc = (byte)(crc ^ nibbleValue);
            bits[bits.Length - 18 - (i * 5) + 4] = total % 2 == 0;

          }

          bits[bits.Length - 13] = true;
          bits[bits.Length - 12] = true;
          bits[bits.Length - 11] = true;
          bits[bits.Length - 10] = true;
          bits[bits.Length - 9] = true;
          bits[bits.Length - 8] = BitConverterEx.GetBitValue(0, 4, crc, BitOrdering.LittleEndian);
          bits[bits.Length - 7] = BitConverterEx.GetBitValue(1, 4, crc, BitOrdering.LittleEndian);
          bits[bits.Length - 6] = BitConverterEx.GetBitValue(2, 4, crc, BitOrdering.LittleEndian);
          bits[bits.Length - 5] = BitConverterEx.GetBitValue(3, 4, crc, BitOrdering.LittleEndian);
          bits[bits.Length - 4] = crc % 2 == 1;
        }
        else
        {
          // msb version
          bits = new bool[fd.BitCount];
          int nibbleCount = fd.BitCount / 4;
          ulong mask = 10;
          for (int i = 0; i < nibbleCount; i++)
          {
            ulong nibbleValue = decValue % mask; // decimalWeigth
            decValue -= nibbleValue; // remove value from decValue
            nibbleValue /= (mask / 10); // decimalWeigth
            mask *= 10;
            for (int j = 0; j < 4; j++)
            {
              int bti = bits.Length - ((i + 1) * 4) + j;
              bool bitValue = BitConverterEx.GetBitValue(j, 4, nibbleValue, bitOrdering);
              bits[bti] = bitValue;
            }
          }
        }

        this._tempBcdBuffers[fd.Label] = bits;
      }
      else
        bits = this._tempBcdBuffers[fd.Label];

      return bits;
    }

    /// <summary>
    /// Every defined field must have a value in Fields within [Minval, Maxval] inclusive. A missing
    /// or out-of-range value throws an Error-type CdfException through HandleException at the first
    /// offender.
    /// </summary>
    protected void CheckFieldsValue()
    {
      foreach (CDFFileParser.FieldDefinition fieldDefinition in _pc3CustomerFormat.FieldsDefinition)
      {
        if (!fieldDefinition.IsDefined)
          continue;

        if (this._fields.ContainsKey(fieldDefinition.Label))
        {
          ulong value = this._fields[fieldDefinition.Label];
          if (value < fieldDefinition.Minval || value > fieldDefinition.Maxval)
          {
            // field value out of range
            CdfException ex = new CdfException("Field value out of range.", CdfExceptionType.Error);
            ex.Data["PC3 Customer Format"] = this._pc3CustomerFormat.CustomerName;
            ex.Data["Field Name"] = fieldDefinition.Label;
            ex.Data["Field Value"] = value;
            ex.Data["Valid Range"] = string.Format("[{0},{1}]", fieldDefinition.Minval, fieldDefinition.Maxval);
            CdfException.HandleException(ex);
          }
        }
        else
        {
          // unknown fields field
          CdfException ex = new CdfException("Unknown field to program.", CdfExceptionType.Error);
          ex.Data["PC3 Customer Format"] = this._pc3CustomerFormat.CustomerName;
          ex.Data["Unknown Field"] = fieldDefinition.Label;
          CdfException.HandleException(ex);
        }
      }
    }
    #endregion
  }
}
