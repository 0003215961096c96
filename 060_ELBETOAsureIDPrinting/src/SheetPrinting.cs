/*
 * Lays out the cards of a template in a grid on sheet paper, and either prints them or renders a
 * preview bitmap. Each public print method fills a queue of record indexes, where -1 stands for an
 * unbound template. PrintInternal then starts a PrintDocument whose page handler draws up to
 * CardsAcross times CardsDown cards per page, dequeuing as it goes, until the queue is empty. The
 * layout comes from the instance's own SheetPrintingSettings, else from the static DefaultSettings
 * loaded from configuration, else from settings derived from the first card's size. Drawing moves
 * the template's current record, so RenderToGraphics puts it back afterwards.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Drawing.Printing;
using System.Data;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.CardData;

namespace ELBETO.AsureID.Printing
{
	public class SheetPrinting
	{
		private const string DEFAULT_DOCUMENT_NAME = "Asure ID 6.0";

		// Member variables
		private ITemplate _cardTemplate;
		private string _documentName = DEFAULT_DOCUMENT_NAME;
		private string _printerName = "";
		private int _copies = 1;
		private bool _collate = false;
		/// <summary>
		/// Handle to a printer DEVMODE block; when non-zero it is applied after the printer name is
		/// set.
		/// </summary>
		private IntPtr _pDevmode;
		/// <summary>
		/// Record indexes chosen by PrintAllCards or PrintSelectedCards, before
		/// PutItemsToPrintQueue expands them by Copies.
		/// </summary>
		private List<int> _cardIndexesToPrint;
		/// <summary>
		/// Shared by the print methods and the page handler: each page dequeues its cards from it,
		/// and the job ends once it is empty; -1 entries mean no record.
		/// </summary>
		private Queue<int> _printRecordQueue;
		private SheetPrintingSettings _sheetPrintingSettings;
		/// <summary>
		/// Static defaults shared by every instance; the static constructor fills them from
		/// configuration.
		/// </summary>
		private static string g_defaultPrinter = null;
		private static SheetPrintingSettings g_sheetPrintingSetting = null;

		//Accessor properties
		public string DocumentName
		{
			get { return _documentName; }
			set { _documentName = value; }
		}

		public string PrinterName
		{
			get { return _printerName; }
			set { _printerName = value; }
		}

		public int Copies
		{
			get { return _copies; }
			set { _copies = value; }
		}
		
		public bool Collate
		{
			get { return _collate; }
			set { _collate = value; }
		}

		public IntPtr Devmode
		{
			get { return _pDevmode; }
			set { _pDevmode = value; }
		}

		public SheetPrintingSettings SheetPrintingSettings
		{
			get { return _sheetPrintingSettings; }
			set { _sheetPrintingSettings = value; }
		}

		public static string DefaultPrinter
		{
			// Null is reported as an empty string, so callers can test Length without a null
			// check.
			get { return g_defaultPrinter==null ? "" : g_defaultPrinter; }
			set { g_defaultPrinter = value; }
		}

		public static SheetPrintingSettings DefaultSettings
		{
			get { return g_sheetPrintingSetting; }
			set { g_sheetPrintingSetting = value; }
		}
		
		/// <summary>
		/// An empty name means the system default printer. The card size comes from the first side
		/// of the first card, so the template needs at least one card with a side; the grid is then
		/// fitted with the zero margins and spacing a new settings object starts with.
		/// </summary>
		public static SheetPrintingSettings GetDefaultSettings(string PrinterName, ITemplate Template)
		{
			if (string.IsNullOrEmpty(PrinterName))
				PrinterName = PrinterHelper.GetDefaultPrinterName();
			SheetPrintingSettings objSheetPrintingSettings;
			objSheetPrintingSettings = new SheetPrintingSettings(PrinterName);

			objSheetPrintingSettings.CardSize = Template.Cards[0].CardSides[0].CardSize;
			objSheetPrintingSettings.CalcCardsAcrossDown();
			return objSheetPrintingSettings;
		}

		// Static Initalizer
		static SheetPrinting()
		{
			// Code to initialize the SheetPrintingSettings
			g_defaultPrinter = DA.Config.GetStringValue("DefaultSheetPrinter");
			// Any failure here, such as a missing setting, bad XML or a type mismatch, is
			// swallowed and leaves DefaultSettings null; the preview and print paths then derive
			// settings from the template instead.
			try
			{
				String strSheetPrintingSettings = DA.Config.GetStringValue("SheetPrintingSettings");
				System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
				MemoryStream objMemoryStream = new MemoryStream(encoding.GetBytes(strSheetPrintingSettings));

				XmlSerializer ser = new XmlSerializer(typeof(SheetPrintingSettings));
				// XmlSerializer fills only public read-write properties, so the computed page size
				// is not part of the stored settings.
				DefaultSettings = (SheetPrintingSettings) ser.Deserialize(objMemoryStream);
			}
			catch(Exception)
			{
			}
		}

		// Constructor
		public SheetPrinting(ITemplate Template)
		{
			_cardTemplate = Template;
			_cardIndexesToPrint = new List<int>();
		}

		/// <summary>
		/// With no database the unbound design (-1) is queued. Copies become repeated queue
		/// entries, one grid cell each, so with Copies 3 and a 2-by-2 grid all three land on one
		/// page.
		/// </summary>
		public void PrintCard()
		{
			_printRecordQueue = new Queue<int>();
			int newIndex = - 1 ;
			if (_cardTemplate.IsDataBound)
				{
					newIndex = (int)_cardTemplate.CardDatabase.CurrentIndex;
				}
			for (int i = 0; i < Copies; i++)
				_printRecordQueue.Enqueue(newIndex);
			PrintInternal();
		}

		public void PrintAllCards()
		{
			// Unbound templates fall back to printing the single design, still honoring Copies.
			if(!_cardTemplate.IsDataBound)
			{
				 PrintCard();
				return;
			}
			_printRecordQueue = new Queue<int>();

			// The indexes of an earlier print call on this instance are dropped, so each call
			// prints its own records once.
			_cardIndexesToPrint.Clear();
			for (int i = 0; i < _cardTemplate.CardDatabase.RecordCount; i++)
				_cardIndexesToPrint.Add(i);
			PutItemsToPrintQueue();
			// With no records nothing is sent to the printer, so no empty job is started.
			if (_printRecordQueue.Count > 0)
				PrintInternal();
		}

		public void PrintSelectedCards()
		{
			if (!_cardTemplate.IsDataBound)
			{
				PrintCard();
				return;
			}

			_printRecordQueue = new Queue<int>();
			_cardIndexesToPrint.Clear();

			ICard card = _cardTemplate.Cards[0];
			int currentIndex = (int)_cardTemplate.CardDatabase.CurrentIndex;
			for (int i = 0; i < _cardTemplate.CardDatabase.RecordCount; i++)
			{
				// GetRecordAt makes each record current so its selection flag can be read from
				// CurrentCardRecord; this moves the database cursor, which is why the earlier
				// index is restored afterwards.
				_cardTemplate.CardDatabase.GetRecordAt(i);
				if (_cardTemplate.CardDatabase.CurrentCardRecord.IsSelected)
					_cardIndexesToPrint.Add(i);
			}
			_cardTemplate.CardDatabase.GetRecordAt(currentIndex);
			PutItemsToPrintQueue();
			if (_printRecordQueue.Count > 0)
				PrintInternal();
		}

		/// <summary>
		/// Renders one page at screen resolution without touching print counts or the activity log.
		/// Settings resolved here are kept on the instance and reused by later prints.
		/// </summary>
		public Bitmap PreviewFirstPage()
		{
			if (_sheetPrintingSettings == null)
			{
				if (g_sheetPrintingSetting == null)
				{
					_sheetPrintingSettings = GetDefaultSettings(_printerName, _cardTemplate);
				}
				else
				{
					_sheetPrintingSettings = g_sheetPrintingSetting;
				}
			}

			// PageSize is in 1/300-inch document units, so dividing by 300 and multiplying by
			// screen DPI gives pixels; for example, 2550 wide at 96 DPI gives 816 pixels.
			Bitmap bmp = new Bitmap((int)(_sheetPrintingSettings.PageSize.Width * CardRendering.ScreenResolution / 300.0f),
				(int)(_sheetPrintingSettings.PageSize.Height * CardRendering.ScreenResolution / 300.0f));
			Graphics graphics = Graphics.FromImage(bmp);
			graphics.FillRectangle(Brushes.White, new Rectangle(Point.Empty, bmp.Size));
			// The clip is the page in the document units the cards are drawn in (Mono's
			// libgdiplus rescales a clip set in pixels when the page unit changes).
			graphics.PageUnit = GraphicsUnit.Document;
			graphics.Clip = new Region(new RectangleF(PointF.Empty, _sheetPrintingSettings.PageSize));

			_printRecordQueue = new Queue<int>();

			if(_cardTemplate.IsDataBound)
			{
				// For all cards, use the first output as a preview
				int numCards = Math.Min((int)_cardTemplate.CardDatabase.RecordCount, (_sheetPrintingSettings.CardsAcross * _sheetPrintingSettings.CardsDown));
				for (int i = 0; i < numCards; i++)
				{
					_printRecordQueue.Enqueue(i);
				}
			}
			else
			{
				_printRecordQueue.Enqueue(-1);
			}

			RenderToGraphics(graphics, CardMode.Preview);

			return bmp;
		}

		/// <summary>
		/// Expands the chosen indexes by Copies. Collated, indexes [3, 5] with two copies queue 3,
		/// 5, 3, 5; uncollated they queue 3, 3, 5, 5. An empty index list, or Copies of 0 or less,
		/// queues nothing.
		/// </summary>
		private void PutItemsToPrintQueue()
		{
			if (Collate)
			{
				for (int j = 0; j < Copies; j++)
				{
					for (int i = 0; i < _cardIndexesToPrint.Count; i++)
					{
						_printRecordQueue.Enqueue(_cardIndexesToPrint[i]);
					}
				}
			}
			else
			{
				for (int i = 0; i < _cardIndexesToPrint.Count; i++)
				{
					for (int j = 0; j < Copies; j++)
					{
						_printRecordQueue.Enqueue(_cardIndexesToPrint[i]);
					}
				}
			}
		}

		private void PrintInternal()
		{
			if (_printerName.Length == 0)
				_printerName = PrinterHelper.GetDefaultPrinterName();

			// Falls back to the static default, then to settings derived from the template;
			// whichever is found stays on the instance for later calls.
			if (_sheetPrintingSettings == null)
				_sheetPrintingSettings = g_sheetPrintingSetting ?? GetDefaultSettings(_printerName, _cardTemplate);

			PrintDocument printDoc = new PrintDocument();
			printDoc.PrintPage += new PrintPageEventHandler(this.printDoc_PrintPage);
			printDoc.DocumentName = _documentName;
			printDoc.DefaultPageSettings.Landscape = _sheetPrintingSettings.Landscape;
			printDoc.DefaultPageSettings.PaperSize = _sheetPrintingSettings.PaperSize;
			printDoc.DefaultPageSettings.PaperSource = _sheetPrintingSettings.PaperSource;

			// Only Collate is passed to the printer, because copies are already present as
			// repeated queue entries.
			printDoc.PrinterSettings.Collate = _collate;
			printDoc.PrinterSettings.Duplex = Duplex.Simplex;
			printDoc.PrinterSettings.PrinterName = _printerName;
			if (_pDevmode != IntPtr.Zero)
				printDoc.PrinterSettings.SetHdevmode(_pDevmode);

			// Print raises PrintPage once per page until the handler reports that no pages remain.
			printDoc.Print();
		}

		private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
		{
			RenderToGraphics(e.Graphics, CardMode.Printer);
			e.HasMorePages = _printRecordQueue.Count > 0;
		}

		/// <summary>
		/// Draws one page. It dequeues up to CardsAcross times CardsDown records, makes each one
		/// current, places it at its grid cell and renders the first card's front side for it.
		/// </summary>
		void RenderToGraphics(Graphics g, CardMode mode = CardMode.Printer)
		{
			CardRendering cardRendering = new CardRendering(_cardTemplate.Cards[0].FrontSide);
			cardRendering.DrawRoundedCorners = true;
			// The record current before the cards are drawn is made current again after them.
			int currentIndex = _cardTemplate.IsDataBound ? (int)_cardTemplate.CardDatabase.CurrentIndex : -1;

			// Check for orientation
			if (_cardTemplate.Cards[0].Orientation == CardOrientation.Portrait
				&& _sheetPrintingSettings.CardSize.Width > _sheetPrintingSettings.CardSize.Height ||
				_cardTemplate.Cards[0].Orientation == CardOrientation.Landscape
				&& _sheetPrintingSettings.CardSize.Width < _sheetPrintingSettings.CardSize.Height)
			{
				// The swap is written back into the settings object, which may be the static
				// DefaultSettings shared with other instances, so later pages and jobs see the
				// swapped size.
				_sheetPrintingSettings.CardSize = new SizeF(_sheetPrintingSettings.CardSize.Height,
					_sheetPrintingSettings.CardSize.Width);
			}
			cardRendering.PageSize = new Size((int)_sheetPrintingSettings.CardSize.Width,
				(int)_sheetPrintingSettings.CardSize.Height);
			
			g.PageUnit = GraphicsUnit.Document;

			// One grid step is a card plus its gap; for example, width 1012 and space 20 put the
			// second column at LeftMargin + 1032.
			float dX = _sheetPrintingSettings.CardSize.Width + _sheetPrintingSettings.HorizontalSpace;
			float dY = _sheetPrintingSettings.CardSize.Height + _sheetPrintingSettings.VerticalSpace;

			for (int j = 0; j < _sheetPrintingSettings.CardsDown; j++)
			{
				for (int i = 0; i < _sheetPrintingSettings.CardsAcross; i++)
				{
					// Once the queue empties, the remaining cells stay blank; the break ends only
					// the inner loop, so each later row stops at its first cell.
					if (_printRecordQueue.Count == 0)
						break;

					int cardIndexToPrint = _printRecordQueue.Dequeue();
					CardRecord cardRecord = null;

					if (_cardTemplate.IsDataBound)
						cardRecord = _cardTemplate.CardDatabase.GetRecordAt(cardIndexToPrint);

					if (mode == CardMode.Printer)
					{
						// Printer mode counts and logs each card as printed at the moment it is
						// drawn onto the page.
						_cardTemplate.CardDatabase.IncrementPrintCountForRecordAt(cardIndexToPrint);

						if (cardRecord != null)
							DA.ActivityLog.Add(cardRecord, AppData.ActivityLog.ActivityType.Printed);
					}

					// Saving and restoring around the translation keeps one card's offset from
					// adding to the next.
					System.Drawing.Drawing2D.GraphicsState graphicsState = g.Save();
					
					float x = _sheetPrintingSettings.LeftMargin + i * dX;
					float y = _sheetPrintingSettings.TopMargin + j * dY;

					g.TranslateTransform(x, y);

					// The renderer is always called in preview mode; the mode passed to this
					// method only controls counting and logging.
					cardRendering.RenderToGraphics(g, CardMode.Preview);

					g.Restore(graphicsState);
				}
			}
			// The null-conditional call skips the restore when the template has no database.
			_cardTemplate.CardDatabase?.GetRecordAt(currentIndex);
		}
	}
}
