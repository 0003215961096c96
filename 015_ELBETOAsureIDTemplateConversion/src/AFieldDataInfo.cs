/*
 * Parses the data-field part of a card template record from a byte buffer and turns it into a
 * template object for the newer template model. Each subclass's FromBuffer first calls its
 * parent's, which returns the offset just past the bytes it consumed (or -1), then reads its own
 * tail from there, with the layout chosen by the version in m_fileHeader. ToTemplateObject follows
 * the same chain: subclasses usually place a concrete object in m_templateObject before calling
 * the base, which attaches a data field and copies font, colour, alignment and default settings
 * onto it. FromBuffer must run before ToTemplateObject.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.TemplateConversion
{
	/// <summary>
	/// Holds the text and formatting attributes shared by the data-bearing field types; FromBuffer
	/// fills the members below and ToTemplateObject reads them.
	/// </summary>
	public abstract class AFieldDataInfo : AFieldInfo
	{
		/// <summary>
		/// Inverted into IsMandatory when the data field is set up, so a stored true makes the
		/// field optional.
		/// </summary>
		protected bool bCanNull = false;
		protected bool m_bHasPrefix = false;
		protected bool m_bReduceFont = false;
		protected bool m_bHasSuffix = false;
		protected bool m_bWordWrap = false;
		protected bool m_bForceUpper = false;

		protected int m_fontPointSize = 0;
		protected int	m_fontWeight = 0;
		protected byte	m_fontCharSet = 0;
		protected int	m_fontRotation = 0;
		protected string	m_fontFaceName;
		protected byte m_italicDegree = 0;
		protected byte m_strikeout = 0;
		protected byte m_underline = 0;
		protected uint fontColor;
		protected byte horizontalAlignment;
		protected string m_value;
		protected string m_defValue;
		protected string prefix;
		protected string suffix;
		protected byte verticalAlignment;
		protected int m_SEorder;
		/// <summary>
		/// 0 means no fill character, and any other value turns on UseUnusedSpaceChar; it stays 0
		/// for files whose version equals MakeVersion(4, 2), which do not carry it.
		/// </summary>
		protected char m_fillwith = (char)0;
		protected bool bReadOnly = false;

		/// <summary>
		/// Set from CreateAndAddDataField in ToTemplateObject; if that call throws on a first
		/// conversion it stays null, and prefix, suffix, fill and size settings are then not
		/// applied.
		/// </summary>
		protected ITemplateField templateDataField = null;
		///////////////////////////////////////////////////////////////////////////////////
		public override int FromBuffer(byte[] inBuffer)
		{
			// The base consumes the shared field header and returns the offset where this class's
			// bytes begin.
			int offset = base.FromBuffer(inBuffer);
			if (offset == -1) return -1;

			//4.2 file is missing one byte
			if (ACardDefs.MakeVersion(4, 0, 1, 2) == m_fileHeader.version)
				offset++;

			// Each flag is one byte where any non-zero value means true, so 0x01 and 0xFF both
			// give true.
			bCanNull	= (inBuffer[offset++] == 0) ? false : true;
			m_bHasPrefix = (inBuffer[offset++] == 0) ? false : true;
			m_bReduceFont= (inBuffer[offset++] == 0) ? false : true;
			m_bHasSuffix = (inBuffer[offset++] == 0) ? false : true;
			m_bWordWrap	= (inBuffer[offset++] == 0) ? false : true;

			// version 5.0 added forceupper
			if(this.m_fileHeader.IsVersionOrAfter(5, 0))
			{
				// From 5.0 the font block follows the flags; for older files the font members keep
				// their initial values (size 0, no face name).
				m_bForceUpper	= (inBuffer[offset++] == 0) ? false : true;
			
				// This overload takes offset by value, so the 4-byte width is added by hand; the
				// ref overload used further down moves offset itself.
				m_fontPointSize = ACardDefs.GetBufferData<int>(inBuffer, offset);
				offset				+= 4;
				m_fontWeight         = ACardDefs.GetBufferData<int>(inBuffer, offset);
				offset				+= 4;
				m_fontCharSet         = inBuffer[offset++];

				m_fontRotation        = ACardDefs.GetBufferData<int>(inBuffer, ref offset);

				m_fontFaceName        = ACardDefs.GetWangString(inBuffer, ref offset);

				// Way back in version 5.0 they added the optional font characteristics
				// of italic, underline and strikethrough. Each is optional, but the order
				// of the entries is decrementally defined, ie, you cannot have underline
				// without having strikethrough
				if(this.m_fileHeader.IsVersionOrAfter(5, 6))
				{
					// Each value is stored as a 4-byte int but the cast keeps only the low byte;
					// any non-zero result later turns on the matching font style.
					this.m_italicDegree = (byte)ACardDefs.GetBufferData<int>(inBuffer, ref offset);
					this.m_strikeout = (byte)ACardDefs.GetBufferData<int>(inBuffer, ref offset);
					this.m_underline = (byte)ACardDefs.GetBufferData<int>(inBuffer, ref offset);
				}
			}

			// From here the layout is common to all versions: colour, horizontal alignment, four
			// strings in fixed order (value, default, prefix, suffix), then vertical alignment.
			fontColor = ACardDefs.GetBufferData<uint>(inBuffer, ref offset);
			horizontalAlignment = inBuffer[offset++];
			m_value = ACardDefs.GetWangString(inBuffer, ref offset);
			m_defValue = ACardDefs.GetWangString(inBuffer, ref offset);
			prefix = ACardDefs.GetWangString(inBuffer, ref offset);
			suffix = ACardDefs.GetWangString(inBuffer, ref offset);
			verticalAlignment = inBuffer[offset++];

			// Only files newer than MakeVersion(4, 0, 100, 0) carry the 4-byte ordering value;
			// older ones leave m_SEorder at 0.
			if (m_fileHeader.version > ACardDefs.MakeVersion (4,0,100,0))
			{
				m_SEorder = ACardDefs.GetBufferData<int>( inBuffer, ref offset);
			}

			if (m_fileHeader.version != ACardDefs.MakeVersion (4,2))
			{	// those two missing in 4.2
				// Stored as one byte and widened to char, so only codes 0 to 255 can be
				// represented.
				m_fillwith = (char)inBuffer[offset++];
				bReadOnly = (inBuffer[offset++] == 0) ? false : true;
			}

			// Records the bytes consumed so far; each subclass overwrites it after reading its own
			// tail.
			m_bufferLength = offset;
			return offset;
		} // end of FromBuffer


		///////////////////////////////////////////////////////////////////////////////////
		public override ITemplateObjectVisual ToTemplateObject()
		{
			// A reference field reuses the template object of the field it points at; a data
			// container is cloned so the settings applied below do not change the referenced
			// field's object.
			if (IsReferenceField)
			{
				m_templateObject = ReferencedObject.TemplateObject;
				if (typeof(ITemplateDataContainer).IsAssignableFrom(m_templateObject.GetType()))
				{
					ITemplateDataContainer dc = (ITemplateDataContainer)m_templateObject;
					m_templateObject = (ITemplateObjectVisual)dc.CreateClone();
				}
			}

			// The base works on whatever object is now in m_templateObject; when none has been set
			// this method returns null.
			base.ToTemplateObject();

			if (m_templateObject == null)
				return null;

			DataFieldType dft;

			// Only plain data containers get a data field here: compound fields, labels (including
			// subclasses of AFieldLabelInfo) and reference fields skip it, the last keeping the
			// data field of the object they copied.
			if (typeof(ITemplateDataContainer).IsAssignableFrom(m_templateObject.GetType())
				&& !typeof(TemplateObjectCompoundField).IsInstanceOfType(m_templateObject)
				&& !typeof(AFieldLabelInfo).IsInstanceOfType(this)
				&& !this.IsReferenceField)
			{
				ITemplateDataContainer dc = (ITemplateDataContainer)m_templateObject;
				dc.DataFieldManager = this.m_dfm;

				// the template objects are created without datafieldmanager so that their field
				// properties cannot be set. Now that we can set datafieldmanager, we can set the 
				// properties.
				// we decided not to return the template object from CreateTemplateObject, but
				// instead return it from here, because (templateobject cast) is messier than
				// templateobject.fieldname = 
				if (m_dfm != null)
				{
					// The stored Number code is mapped to Number64, so numeric fields get 64-bit
					// data fields; every other code is cast directly.
					dft = (this.m_afInfo.type == (int)DataFieldType.Number) ? DataFieldType.Number64 : (DataFieldType)this.m_afInfo.type;// solves problem of having 2 type4's

					// code is in separate try...catch because databinding of check box doesn't work from Ocx point of view
					try
					{
						// Check boxes become static text and barcodes become text; dft keeps the
						// remapped type, so dc.FieldType below receives it too.
						if (dft == DataFieldType.CheckBox)
							dft = DataFieldType.StaticText; // Atalasoft expects a checkbox to be converted to text
						else if (dft == DataFieldType.Barcode)
							dft = DataFieldType.Text; // Atalasoft expects a barcod to be converted to a Visiblebarcode to text
						// The field's own name becomes the data field's name; the remaining
						// arguments are left empty.
						templateDataField =  					
							dc.DataFieldManager.CreateAndAddDataField(dft, name, null, null, "", "", false);
					}
					catch(Exception e)
					{
						// The failure is swallowed so the wrapper, field type and name below are
						// still set on the container.
						string s = e.Message;// This exception is intentionally not processed
					}

					dc.Field = new TemplateDataFieldWrapper(dc.DataFieldManager);
					dc.FieldType = dft;
					dc.FieldName = name;
					if (templateDataField != null)
					{
						// An empty prefix or suffix turns that feature off; the fill character
						// follows the same pattern with 0 meaning none.
						templateDataField.UsePrefix = (this.prefix != "" ? true : false);
						if(templateDataField.UsePrefix)
							templateDataField.Prefix = prefix;
						templateDataField.UseSuffix = (this.suffix != "" ? true : false);
						if (templateDataField.UseSuffix)
							templateDataField.Suffix = suffix;
						templateDataField.UseUnusedSpaceChar = (m_fillwith != 0) ? true : false;
						if (templateDataField.UseUnusedSpaceChar)
							templateDataField.UnusedSpaceChar = m_fillwith;
						// The size limits come from the common header parsed by
						// AFieldInfo.FromBuffer.
						templateDataField.MaxChars = this.maxSize;
						templateDataField.MinChars = this.minSize;
						templateDataField.IsMandatory = !bCanNull;
					}
				}
				else
					m_templateErrors.Add(new TemplateError(ErrorSeverity.Major, Module.ObjectData,
					                                       this.name, "DataFieldManager not set", ""));
			}


			// Formatting is copied onto any text object, including reference and label fields that
			// skipped the data-field setup above.
			if (typeof(TemplateObjectText).IsInstanceOfType(this.m_templateObject))
			{
				TemplateObjectText text = (TemplateObjectText)this.m_templateObject;
				// Static text shows the default as its label and Text stores it as a string; other
				// types get a typed value from ConvertToFieldType, and an empty default leaves
				// theirs unchanged. Example: a Number64 field with default "42" receives the long
				// 42.
				if (text.FieldType == DataFieldType.StaticText)
					text.LabelText = m_defValue;
				else if (text.FieldType == DataFieldType.Text)
					text.DefaultValue = m_defValue;
				else if (m_defValue != "")
					text.DefaultValue = ConvertToFieldType(text.FieldType, this.m_defValue);
				text.FontHeight = this.m_fontPointSize;
				text.FontName = m_fontFaceName;
				// fontColor is a Win32 COLORREF laid out as 0x00BBGGRR, so 0x000000FF becomes red.
				text.TextColor = System.Drawing.ColorTranslator.FromWin32((int)fontColor);
				text.WordWrap = m_bWordWrap;
				text.ReduceToFit = m_bReduceFont;
				// Windows font weights use 700 for bold, so 400 or 600 stay regular while 700 or
				// 900 add Bold.
				if (m_fontWeight >= 700)
					text.FontStyle |= FontStyle.Bold;
				if (m_italicDegree != 0)
					text.FontStyle |= FontStyle.Italic;
				if (m_strikeout != 0)
					text.FontStyle |= FontStyle.Strikeout;
				if (m_underline != 0)
					text.FontStyle |= FontStyle.Underline;
				// StringAlignment defines 0 (Near), 1 (Center) and 2 (Far), matching
				// AFieldInfo.Alignment; a stored 3 is logged as a minor error and the object keeps
				// its own alignment.
				if (Enum.IsDefined(typeof(StringAlignment), (int)horizontalAlignment))
					text.HorizontalAlignment = (StringAlignment)horizontalAlignment;
				else
					m_templateErrors.Add( new TemplateError( ErrorSeverity.Minor, Module.ObjectData, name, "Invalid Horizontal Alignment for text object.", ""));
				if (Enum.IsDefined(typeof(StringAlignment), (int)verticalAlignment))
					text.VerticalAlignment = (StringAlignment)verticalAlignment;
				else
					m_templateErrors.Add(new TemplateError(ErrorSeverity.Minor, Module.ObjectData, 
						name, "Invalid Vertical Alignment for text object.", ""));
				// this is required since templateobject rotation deals in degress whereas 5.0 rotation used deci-degrees
				text.Rotation = this.m_fontRotation / 10;
			}
			return m_templateObject;
		}

		/////////////////////////////////////////////////////////////////////////////
		private object ConvertToFieldType(DataFieldType dataFieldType, string m_defValue)
		{
			// we're justified in assuming that a default value is in US format;
			if (dataFieldType == DataFieldType.Text || dataFieldType == DataFieldType.StaticText)
				return m_defValue;

			//userFuncReturnType is not converted to anything
			switch (dataFieldType)
			{
				case DataFieldType.Date:
					// A failed parse leaves DateTime.MinValue, so unreadable text still yields a
					// value instead of an error.
					DateTime d;
					DateTime.TryParse(m_defValue, out d);
					return d;

				case DataFieldType.Number:
					// A failed parse leaves 0; both "12abc" and a number beyond int range give 0.
					int n = 0;
					int.TryParse(m_defValue, out n);
					return n;

				case DataFieldType.Boolean:
					// bool.TryParse accepts only true or false in any letter case, so "Yes" or "1"
					// give false.
					bool b = false;
					bool.TryParse(m_defValue, out b);
					return b;

				case DataFieldType.Number64:
					// Same as the Number case but with a 64-bit range; unparsable text gives 0.
					long l = 0;
					long.TryParse(m_defValue, out l);
					return l;

				default:
				{
					// Unhandled types are logged as a warning with the type name in the name slot,
					// and a plain object is returned as the default value.
					m_templateErrors.Add(new TemplateError(ErrorSeverity.Warning, Module.ObjectData,
					                                       dataFieldType.ToString(), "ConvertToFieldType can't handle data type", ""));
					return new object();
				}
			}
		}
	};

	////////////////////////////////////////////////////////////////////
	// *** --- AFieldListInfo --- ***
	////////////////////////////////////////////////////////////////////
	public class AFieldListInfo : AFieldDataInfo
	{
		/// <summary>
		/// Entries from FromBuffer in stored order; they are copied into the picklist of a text
		/// data field.
		/// </summary>
		protected List<string> theList = new List<string>();

		////////////////////////////////////////////////////////////////////////////////////
		public override int FromBuffer( byte[]  inBuffer)
		{
			int offset = base.FromBuffer( inBuffer );
			if( offset == -1 )
			{
				return -1;
			}
			
			// The entry count comes before the strings; a count of zero or below reads no strings.
			int count = ACardDefs.GetBufferData<int>(inBuffer, ref offset);
			if( count > 0 )
			{
				for( int i = 0; i < count; i++ )
				{
					string str = "";
					str = ACardDefs.GetWangString( inBuffer, ref offset );
					theList.Add( str );
				}
			}

			m_bufferLength = offset;
			return offset;
		} // end of FromBuffer

		/////////////////////////////////////////////////////////////////////////////////
		public override ITemplateObjectVisual ToTemplateObject()
		{
			// A text object must exist before the base call so the base has a container to attach
			// the data field to; an object already present is kept.
			if (m_templateObject == null)
				m_templateObject = new TemplateObjectText();
			base.ToTemplateObject();
			TemplateObjectText txtElement = (TemplateObjectText)this.m_templateObject;
			// Reference fields are skipped, so the picklist on the object they copied is left as
			// it is.
			if (!IsReferenceField && txtElement.Field != null)
			{
				Type t = txtElement.Field.InternalDataField.GetType();
				// Equals matches only FieldText itself and not types derived from it; other data
				// fields get no picklist.
				if (t.Equals(typeof(FieldText)))
				{
					FieldText fText = (FieldText)txtElement.Field.InternalDataField;
					fText.UsePicklist = true;
					// A fresh list replaces any existing picklist, so a repeated conversion does
					// not duplicate entries.
					fText.Picklist = new List<string>();
					foreach (string s in theList)
						fText.Picklist.Add(s);
				}
			}

			return m_templateObject;
		} // end of ToTemplateObject

	};

	////////////////////////////////////////////////////////////////////
	// *** --- AFieldBoolInfo --- ***
	////////////////////////////////////////////////////////////////////
	public class AFieldBoolInfo : AFieldListInfo
	{
		/// <summary>
		/// Values run from 0 to 7 in declaration order.
		/// </summary>
		public enum BOOL_TYPE : int
		{
			YESNO, YesNo, yesno, TRUEFALSE, TrueFalse, truefalse, OneZero, Custom
		}
		////
		protected int m_format = 0;
		protected bool m_v = false;
		/////////////////////////////////////////////////////////////////////////////////
		// a static class probably isn't the best thing we could've used here. Actually a static
		// hash table with some pointers would work beautifully.
		public static string GetBoolString(BOOL_TYPE boolType)
		{
			// Starts at YES/NO, so a value without a case, such as yesno, returns YES/NO, while
			// Custom returns an empty string.
			string retVal = "YES/NO";
			switch (boolType)
			{
				case BOOL_TYPE.YESNO:
					retVal = "YES/NO"; break;
				case BOOL_TYPE.OneZero:
					retVal = "0/1"; break;
				case BOOL_TYPE.TrueFalse:
					retVal = "True/False"; break;
				case BOOL_TYPE.TRUEFALSE: 
					retVal = "TRUE/FALSE"; break;
				case BOOL_TYPE.truefalse: 
					retVal = "true/false"; break;
				case BOOL_TYPE.YesNo: 
					retVal = "Yes/No"; break;
				case BOOL_TYPE.Custom: 
					retVal = ""; break;
			}
			return retVal;
		}

		////////////////////////////////////////////////////////////////////////////////////
		public override int FromBuffer( byte[]  inBuffer)
		{
			int offset = base.FromBuffer(inBuffer);
			if (offset == -1)
				return -1;

			// The format code and the stored boolean exist only from 5.0; older files leave 0 and
			// false.
			if (m_fileHeader.version >= ACardDefs.MakeVersion(5, 0))
			{
				m_format = ACardDefs.GetBufferData<int>(inBuffer, ref offset);
				m_v = (inBuffer[offset++] == 0) ? false : true;
			}

			m_bufferLength = offset;
			return offset;
		} // end of FromBuffer


		/////////////////////////////////////////////////////////////////////////////////////
		private string CreateCustomBoolString(List<string> theList)
		{
			// Joins the first two list entries with a slash, e.g. ["Oui", "Non", "Autre"] gives
			// "Oui/Non"; fewer than two entries fall back to YES/NO.
			String retVal = "";
			if (theList.Count >= 2)
			{
				retVal += theList[0];
				retVal += "/";
				retVal += theList[1];
			}
			else
				retVal = "YES/NO";
			return retVal;
		}
	};
	////////////////////////////////////////////////////////////////////
	// *** --- AFieldTextInfo --- ***
	////////////////////////////////////////////////////////////////////
	public class AFieldTextInfo : AFieldDataInfo
	{
		/// <summary>
		/// Auto-generation settings: a flag, a first value, an increment and a last value, read
		/// from the buffer in that order.
		/// </summary>
		public bool  autoGen = false;
		public string agFirst;
		public int agInc = 0;
		public string agLast;

		////////////////////////////////////////////////////////////////////////////////////
		public override int FromBuffer(byte[] inBuffer)
		{
			int offset = base.FromBuffer(inBuffer);
			if (offset == -1)
			{
				return -1;
			}

			autoGen = (inBuffer[offset++] == 0) ? false : true;
			agFirst = ACardDefs.GetWangString(inBuffer, ref offset);
			// Read by value, so the 4 bytes are skipped by hand on the next line.
			agInc = ACardDefs.GetBufferData<int>(inBuffer, offset);
			offset += 4;
			agLast = ACardDefs.GetWangString(inBuffer, ref offset);
			// This is important - in the original swift template specification,
			// ForceUpper was only a part of textinfo, so it needs to be converted. It now
			// is a part of afielddatainfo.
			if(this.m_fileHeader.version < ACardDefs.MakeVersion(5, 0))
				m_bForceUpper = ((inBuffer[offset++] == 0) ? false : true);

			m_bufferLength = offset;
			return offset;
		} // end of FromBuffer
		
		///////////////////////////////////////////////////////////////////////////////////
		public override ITemplateObjectVisual ToTemplateObject()
		{
			// A text object is supplied before the base call, which then binds the data field and
			// copies the formatting onto it.
			if (this.m_templateObject == null)
				this.m_templateObject = new TemplateObjectText();
			base.ToTemplateObject();
			return m_templateObject;
		} // end of ToTemplateObject
	};

	////////////////////////////////////////////////////////////////////
	// *** --- AFieldConInfo --- ***
	////////////////////////////////////////////////////////////////////
	public class AFieldConInfo : AFieldDataInfo
	{
		/// <summary>
		/// Parsed from the bytes after the common data-field block; each item either links to
		/// another field or holds literal text.
		/// </summary>
		protected AFieldsGroupInfo m_fields = new AFieldsGroupInfo();

		public AFieldsGroupInfo FieldsGroupInfo { get { return m_fields; } }

		//////////////////////////////////////////////////////////////////////////////////////
		public override int FromBuffer(byte[] inBuffer)
		{
			int offset = base.FromBuffer(inBuffer);
			if (offset == -1)
			{
				return -1;
			}

			// The group reader continues from the current offset and returns the offset after its
			// own data.
			offset = m_fields.FromBuffer(inBuffer, offset);
			
			m_bufferLength = offset;
			return offset;
		} // end of FromBuffer
		

		///////////////////////////////////////////////////////////////////////////////////
		public override ITemplateObjectVisual ToTemplateObject()
		{
			// The base skips data-field setup for compound objects; the parts are assembled below
			// instead.
			if (this.m_templateObject == null)
				this.m_templateObject = new TemplateObjectCompoundField();
			base.ToTemplateObject();
			TemplateObjectCompoundField compFieldObj = (TemplateObjectCompoundField)m_templateObject;
			compFieldObj.FieldName = name;

			foreach (AFieldsGroupItem item in m_fields.Fields)
			{
				// A non-zero bField marks an item linked to another field through pField; zero
				// marks literal text in str.
				if (item.bField != 0)
				{
					if (item.pField != null)
					{
						// The linked field's template object is read here, so it has to exist
						// already; only text objects can be parts, and any other kind is logged as
						// a minor error and left out.
						if (typeof(TemplateObjectText).IsAssignableFrom(item.pField.TemplateObject.GetType()))
						{
							ITemplateObjectVisual tobj = item.pField.TemplateObject;
							if (typeof(ITemplateDataContainer).IsAssignableFrom(tobj.GetType()))
							{
								ITemplateDataContainer dataCont = (ITemplateDataContainer)tobj;
								TemplateObjectText text;
								// An excluded linked field contributes its own object; otherwise a
								// clone is added, so the linked field's object is not touched by
								// the fill colour set next.
								if (item.pField.Exlude)
									text = (TemplateObjectText)dataCont;
								else
									text = (TemplateObjectText)dataCont.CreateClone();
								// Each part's fill colour comes from this compound field's font
								// colour, decoded as a COLORREF.
								text.FillColor = System.Drawing.ColorTranslator.FromWin32((int)fontColor);
								compFieldObj.CompoundFieldList.Add(text);
							}
						}
						else
							m_templateErrors.Add( new TemplateError( ErrorSeverity.Minor, Module.ObjectData, name, "Compound Field has linked non Text object", ""));
					}
				}
				else
				{
					string s = item.str;
					// Literal text becomes a static text part without a generated field name.
					ITemplateObjectVisual tText = CreateStaticTextTemplateObject(compFieldObj.DataFieldManager, s, false);
					compFieldObj.CompoundFieldList.Add((TemplateObjectText)tText);
				}
			}
			return m_templateObject;
		} // end of ToTemplateObject

	};
	////////////////////////////////////////////////////////////////////
	// *** --- AFieldLabelInfo --- ***
	////////////////////////////////////////////////////////////////////
	public class AFieldLabelInfo : AFieldDataInfo
	{
		////////////////////////////////////////////////////////////////////////////////////
		public override int FromBuffer(byte[] inBuffer)
		{
			return base.FromBuffer(inBuffer);
		} // end of FromBuffer

		///////////////////////////////////////////////////////////////////////////////////
		public override ITemplateObjectVisual ToTemplateObject()
		{
			// A new text object always replaces any existing one before the base call, and the
			// base skips data-field setup for labels.
			m_templateObject = new TemplateObjectText();
			m_templateObject = base.ToTemplateObject();
			TemplateObjectText text = (TemplateObjectText)this.m_templateObject;
			// The label shows m_value, replacing any label text the base took from the default
			// value.
			text.LabelText = m_value;
			text.FieldName = this.name;
			return m_templateObject;
		} // end of ToTemplateObject

	};

	////////////////////////////////////////////////////////////////////
	// *** --- AFieldRichTextLabelInfo --- ***
	////////////////////////////////////////////////////////////////////
	public class AFieldRichTextLabelInfo : AFieldLabelInfo
	{
		/// <summary>
		/// Builds on the label conversion, then replaces label text, colour, font and alignment
		/// with what the RTF in m_value specifies; center maps to Center, left to Near and any
		/// other alignment to Far.
		/// </summary>
		public override ITemplateObjectVisual ToTemplateObject()
		{
			if (this.m_templateObject == null)
				this.m_templateObject = new TemplateObjectText();

			base.ToTemplateObject();

			TemplateObjectText labelField = (TemplateObjectText)this.m_templateObject;

			// textbox is used to strip RTF text and to provide CSS data
			System.Windows.Forms.RichTextBox textBox = new System.Windows.Forms.RichTextBox();
			// m_value holds RTF here; the box parses it, and its Text property gives the plain
			// text used as the label.
			textBox.Rtf = this.m_value;

			labelField.LabelText = textBox.Text;

			// set style
			textBox.SelectionStart = 0;
			// Selecting all text makes the Selection properties describe the whole label;
			// SelectionFont is null when the selection mixes fonts, and the font settings from the
			// base then stay.
			textBox.SelectionLength = textBox.Text.Length;
			labelField.TextColor = textBox.SelectionColor;
			if (textBox.SelectionFont != null)
			{
				labelField.FontStyle = textBox.SelectionFont.Style;
				labelField.FontName = textBox.SelectionFont.Name;
				labelField.FontHeight = textBox.SelectionFont.Size;
			}

			// set alignment
			if (textBox.SelectionAlignment == System.Windows.Forms.HorizontalAlignment.Center)
				labelField.HorizontalAlignment = StringAlignment.Center;
			else if (textBox.SelectionAlignment == System.Windows.Forms.HorizontalAlignment.Left)
				labelField.HorizontalAlignment = StringAlignment.Near;
			else
				labelField.HorizontalAlignment = StringAlignment.Far;

			return m_templateObject;
		} // end of ToTemplateObject
	};
	////////////////////////////////////////////////////////////////////
	// *** --- AFieldNumInfo --- ***
	////////////////////////////////////////////////////////////////////
	public class AFieldNumInfo : AFieldTextInfo
	{
		////////////////////////////////////////////////////////////////////////////////////
		public override int FromBuffer(byte[] inBuffer)
		{
			// Adds nothing to AFieldTextInfo's parsing or conversion; the numeric type comes from
			// the stored type code, which the base maps from Number to Number64.
			return base.FromBuffer(inBuffer);
		} // end of FromBuffer

		///////////////////////////////////////////////////////////////////////////////////
		public override ITemplateObjectVisual ToTemplateObject()
		{
			return base.ToTemplateObject();
		} // end of ToTemplateObject
	};

	////////////////////////////////////////////////////////////////////
	// *** --- AFieldNum32Info --- ***
	////////////////////////////////////////////////////////////////////
	public class AFieldNum32Info : AFieldNumInfo
	{
	};
	////////////////////////////////////////////////////////////////////
	// *** --- AFieldNum64Info --- ***
	////////////////////////////////////////////////////////////////////
	public class AFieldNum64Info : AFieldNumInfo
	{
	};
	////////////////////////////////////////////////////////////////////
	// *** --- AFieldPasswordInfo --- ***
	////////////////////////////////////////////////////////////////////
	public class AFieldPasswordInfo : AFieldTextInfo
	{
	};
}
