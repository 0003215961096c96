/*
 * Holds the sheet layout for card printing: margins, gaps, grid size and card size, all in
 * 1/300-inch document units. The printer, paper, source and orientation are not stored in fields
 * of their own but in a wrapped PrinterSettings object. PageSize is recomputed from that printer's
 * page bounds on every read, and CalcCardsAcrossDown uses it to fit the grid.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Xml.Serialization;
using System.Drawing;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.CardData;
using ELBETO.UniversalProgrammer;

namespace ELBETO.AsureID.Printing
{
	[Serializable]
	public class SheetPrintingSettings
	{
		private bool _printFront = true;
		private bool _printBack = false;
		/// <summary>
		/// The printer, paper size, paper source and orientation properties all read and write
		/// through this object, so their values depend on the printer it names.
		/// </summary>
		private PrinterSettings _printerSettings;
		// I'm not making these private _printerSettings copies because, we are 
		// Going to save the serialized _printerSettings.
		// Notice - you can't serialized this object without a default constructor...
		// Unless you override the serialize function....

		private SizeF _cardSize;

		// Page layout variables
		private float _leftMargin = 0;
		private float _topMargin = 0;
		private int _cardsAcross = 1;
		private float _horizontalSpace = 0;
		private int _cardsDown = 1;
		private float _verticalSpace = 0;

		// Accessor properties
		public string PrinterName
		{
			get { return _printerSettings.PrinterName; }
			set { _printerSettings.PrinterName = value; }
		}

		public PaperSize PaperSize
		{
			get { return _printerSettings.DefaultPageSettings.PaperSize; }
			set { _printerSettings.DefaultPageSettings.PaperSize = value; }
		}

		public PaperSource PaperSource
		{
			get { return _printerSettings.DefaultPageSettings.PaperSource; }
			set { _printerSettings.DefaultPageSettings.PaperSource = value; }
		}

		public bool Landscape
		{
			get { return _printerSettings.DefaultPageSettings.Landscape; }
			set { _printerSettings.DefaultPageSettings.Landscape = value; }
		}

		public SizeF CardSize
		{
			get { return _cardSize; }
			set { _cardSize = value; }
		}

		public bool PrintFront
		{
			get { return _printFront; }
			set { _printFront = value; }
		}

		public bool PrintBack
		{
			get { return _printBack; }
			set { _printBack = value; }
		}

		/// <summary>
		/// Bounds are in hundredths of an inch and follow Landscape, and tripling them gives
		/// document units; for example, 850 by 1100 becomes 2550 by 3300. Being get-only, this
		/// property is not serialized by XmlSerializer.
		/// </summary>
		public SizeF PageSize
		{
			get 
			{
				Rectangle pageBounds = _printerSettings.DefaultPageSettings.Bounds;
				return new SizeF(3.0f * pageBounds.Width, 3.0f * pageBounds.Height); 
			}
		}

		public float LeftMargin
		{
			get { return _leftMargin; }
			set { _leftMargin = value; }
		}

		public float TopMargin
		{
			get { return _topMargin; }
			set { _topMargin = value; }
		}

		public int CardsAcross
		{
			get { return _cardsAcross; }
			set { _cardsAcross = value; }
		}

		public float HorizontalSpace
		{
			get { return _horizontalSpace; }
			set { _horizontalSpace = value; }
		}

		public int CardsDown
		{
			get { return _cardsDown; }
			set { _cardsDown = value; }
		}

		public float VerticalSpace
		{
			get { return _verticalSpace; }
			set { _verticalSpace = value; }
		}

		// Constructor
		public SheetPrintingSettings()
		{
			// A new PrinterSettings names the system default printer, so this form prints there
			// until PrinterName is set.
			_printerSettings = new PrinterSettings();
		}

		public SheetPrintingSettings(string printerName)
		{
			_printerSettings = new PrinterSettings();
			_printerSettings.PrinterName = printerName;
		}

		// Public methods
		public void CalcCardsAcrossDown()
		{
			// Only the left or top margin is subtracted; for example, width 2550, margin 30, card
			// 1012 and gap 20 give floor(2.44) = 2 cards across. At least one card is kept even
			// when none fits.
			CardsAcross = Math.Max(1, (int)Math.Floor((PageSize.Width - _leftMargin)/(_cardSize.Width + _horizontalSpace)));
			CardsDown = Math.Max(1, (int)Math.Floor((PageSize.Height - _topMargin)/(_cardSize.Height + _verticalSpace)));
		}



	}
}
