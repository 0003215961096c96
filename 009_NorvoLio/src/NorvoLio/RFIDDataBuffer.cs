/*
 * Holds one credential's reader output: keystrokes sent before it, the credential text, and
 * keystrokes sent after it. DataBytes turns these into one byte sequence in that order, using the
 * USB parsers when the reader type is KeyboardWedge and the RS232 parsers otherwise. The reader
 * type is read on every call, so changing mReaderType changes the bytes the next call produces.
 * The string forms join the entries with commas and split on commas, newlines, tabs and carriage
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorvoLio
{
	class RFIDDataBuffer
	{
		// Initialization
		public RFIDDataBuffer(ReaderType connT)
		{
			mReaderType = connT;
		}


		// Pre keyboard strokes
		public string[] PreKeyStrokes
		{
			get { return mPreKeyStrokes; }
			set { mPreKeyStrokes = value; }
		}
		bool VerifyKeyStroke(string keyStroke)
		{
			try
			{
				// Uses the same reader-type choice as DataBytes, so a keystroke that passes here
				// goes through the same parser when the bytes are built. Any exception the parser
				// throws counts as an invalid keystroke.
				if (mReaderType == ReaderType.KeyboardWedge)
					KeyStroke.ParseOneKeyStrokeUSB(keyStroke);
				else
					KeyStroke.ParseOneKeyStrokeRS232(keyStroke);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		public bool VerifyKeyStrokes(string[] kss)
		{
			// Stops at the first invalid entry. An empty array returns true; a null array throws
			// from the foreach.
			foreach(string item in kss)
			{
				if (!VerifyKeyStroke(item))
				{
					return false;
				}
			}
			return true;
		}
		public bool VerifyKeyStrokes(string kss)
		{
			// Splits like the keystroke string setters, on commas, newlines, tabs and carriage returns.
			return VerifyKeyStrokes(kss.Split(new char[]{',', '\n', '\t', '\r'}));
		}
		public string PreKeyStrokesString
		{
			get
			{
				string strRet = "";
				if (mPreKeyStrokes != null)
				{
					for (int i = 0; i < mPreKeyStrokes.Length; i++)
					{
						if (i != 0)
							strRet += ",";
						// A comma inside an entry becomes "COMMA" so it is not read as a
						// separator; for example {"a,b", "c"} gives "aCOMMAb,c".
						strRet += mPreKeyStrokes[i].Replace(",", "COMMA");
					}
				}
				return strRet;
			}
			set
			{
				// Split keeps empty entries, so "A,,B" gives three entries, the middle one empty.
				// A null value throws.
				PreKeyStrokes = value.Split(new char[]{',', '\n', '\t', '\r'});
			}
		}

		public string CredentialText
		{
			get
			{
				return mCredText;
			}
			set
			{
				mCredText = value;
			}
		}

		// Post keystrokes
		public string[] PostKeyStrokes
		{
			get { return mPostKeyStrokes; }
			set { mPostKeyStrokes = value; }
		}
		public string PostKeyStrokesString
		{
			get
			{
				string strRet = "";
				if (mPostKeyStrokes != null)
				{
					for (int i = 0; i < mPostKeyStrokes.Length; i++)
					{
						if (i != 0)
							strRet += ",";
						strRet += mPostKeyStrokes[i].Replace(",", "COMMA");
					}
				}
				return strRet;
			}
			set
			{
				// Like the pre-keystroke setter, this splits on commas, newlines, tabs and carriage returns.
				PostKeyStrokes = value.Split(new char[]{',', '\n', '\t', '\r'});
			}
		}


		// Output data
		public byte[] DataBytes
		{
			get
			{
				// Pre keystrokes, credential text and post keystrokes are appended in that order;
				// any part left null is skipped.
				List<byte> bytes = new List<byte>();
				if (mPreKeyStrokes != null)
				{
					foreach (string keystroke in mPreKeyStrokes)
					{
						List<byte> oneKeyStroke;
						if (mReaderType == ReaderType.KeyboardWedge)
							oneKeyStroke = KeyStroke.ParseOneKeyStrokeUSB(keystroke);
						else
							oneKeyStroke = KeyStroke.ParseOneKeyStrokeRS232(keystroke);
						bytes.AddRange(oneKeyStroke);
					}
				}

				// Credential text data
				if (mCredText != null)
				{
					List<byte> parsed;
					if (mReaderType == ReaderType.KeyboardWedge)
						parsed = KeyStroke.ParseStringUSB(mCredText);
					else
						parsed = KeyStroke.ParseStringRS232(mCredText);
					bytes.AddRange(parsed);
				}

				// Post keystrokes
				if (mPostKeyStrokes != null)
				{
					foreach (string keystroke in mPostKeyStrokes)
					{
						List<byte> oneKeyStroke;
						if (mReaderType == ReaderType.KeyboardWedge)
							oneKeyStroke = KeyStroke.ParseOneKeyStrokeUSB(keystroke);
						else
							oneKeyStroke = KeyStroke.ParseOneKeyStrokeRS232(keystroke);
						bytes.AddRange(oneKeyStroke);
					}
				}
				// Builds a new array on each read. It is empty when all three parts are null, and
				// its length is what RFIDData uses to size a credential.
				return bytes.ToArray();
			}
		}

		public ReaderType mReaderType;	// RS232 or KeyboardWedge type of driver
		private string[] mPreKeyStrokes;
		private string[] mPostKeyStrokes;
		private string mCredText;
	}
}
