using System;

namespace ELBETO.iDirector.Driver.iClassVolumeDriver
{
	/// <summary>
	/// Simple iClass Builder for mapping numbers to what book, page, app area and block is referenced.
	/// The number is in the form of:
	///  BPAbbb
	///      1-digit  : Book #
	///      1-digit  : Page # (9 = on the book itself)
	///      1-digit  : AppArea # (9 = on the page itself)
	///      3-digit  : Block # (900 = on the app area itself)
	/// </summary>
	public class iClassObjIDBuilder
	{
		public static UInt32 MakeID(int iBook, bool bOnBook, int iPage, bool bOnPage, int iAppArea, bool bOnAppArea, int iBlock)
		{
			if (bOnBook)
			{
				iPage = 9;
				iAppArea = 0;
				iBlock = 0;
			}
			else if (bOnPage)
			{
				iAppArea = 9;
				iBlock = 0;
			}
			else if (bOnAppArea)
			{
				iBlock = 900;
			}

			// Book 1, page 2, area 1, block 30 gives 121030; fields above 9 or block above 999
			// spill into the next digit.
			return (uint)iBlock + (uint)iAppArea * 1000 + (uint)iPage * 10000 + (uint)iBook * 100000;
		}

		/// <summary>
		/// Returns whether the enumerator is at a Book, Page, AppArea, or block position
		/// </summary>
		public static void ParseID(uint id, out int iBook, out bool bOnBook, out int iPage, out bool bOnPage, out int iAppArea, out bool bOnAppArea, out int iBlock)
		{
			// An id at or above 200000 yields a book of 2 or more, which CheckParams rejects.
			iBook = (int)(id / 100000);
			iPage = (int)(id % 100000 / 10000);
			iAppArea = (int)(id % 10000 / 1000);
			iBlock = (int)(id % 1000);

			bOnAppArea = bOnBook = bOnPage = false;

			// Page 9 marks the book itself and overrides any other digits; area 9 then marks the
			// page and block 900 or higher the app area.
			if (9 == iPage)
			{
				bOnBook = true;
				iAppArea = 0;
				iBlock = 0;
				iPage = 0;//Not really needed but done to protect against abuse of the function
			}
			else if (9 == iAppArea)
			{
				bOnPage = true;
				iAppArea = 0;
				iBlock = 0;
			}
			else if (iBlock >= 900)
			{
				bOnAppArea = true;
				iBlock = 0;
			}
		}

		/// <summary>
		/// Ensure we haven't gone off the end of any of our sections
		/// </summary>
		public static bool CheckParams(int iBook, bool bOnBook, int iPage, bool bOnPage, int iAppArea, bool bOnAppArea, int iBlock)
		{
			//Fail if out of range
			if (iBook < 0 || iBook > 1)
				return false;

			//Fail if we are behind page 0
			if (iPage < 0)
				return false;

			//Fail if we have exceed the highest possible iPage number
			if (iPage > 7 && !bOnBook)
				return false;

			//Fail if we are behind AppArea 0
			if (iAppArea < 0)
				return false;

			//Fail if we have exceed the highest possible apparea number
			if (iAppArea > 2 && !bOnPage)
				return false;

			//Fail if we are behind block 0
			if (iBlock < 0)
				return false;

			// Blocks up to 255 cover a single page 256 block book; the on-area marker 900 passes
			// only with bOnAppArea.
			if (iBlock > 255 && !bOnAppArea)
				return false;

			return true;
		}

		/// <summary>
		/// Ensure we haven't gone off the end of any of our sections
		/// </summary>
		public static bool CheckParams(int iBook, bool bOnBook, int iPage, bool bOnPage, int iAppArea, bool bOnAppArea, int iBlock, iClassCard card)
		{
			//Fail if out of range
			if (iBook < 0 || iBook >= card.GetNumBooks())
				return false;

			// Each nested level is checked only when the id points below it, so book and page ids
			// skip block checks.
			if (!bOnBook)
			{
				if (iPage < 0 || card.GetNumPages(iBook) <= iPage)
					return false;

				if (!bOnPage)
				{
					bool bAppArea1, bAppArea2;
					card.GetNumAppAreas(iBook, iPage, out bAppArea1, out bAppArea2);

					if (1 == iAppArea && !bAppArea1)
						return false;
					if (2 == iAppArea && !bAppArea2)
						return false;

					if (!bOnAppArea)
					{
						if (iAppArea > 0)
						{
							if (iBlock < card.GetAppAreaStartBlock(iBook, iPage, iAppArea))
								return false;

							if (iBlock > card.GetAppAreaEndBlock(iBook, iPage, iAppArea))
								return false;
						}

						// Blocks 0, 1, 3 and 4 are refused; block 2 is allowed, and area 0 ids
						// reach only this test.
						if (iBlock < 5 && iBlock != 2)
							return false;
					}
				}
			}

			return true;
		}

	}
}
