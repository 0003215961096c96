using System;

namespace ELBETO.iDirector.Driver.iClassVolumeDriver
{
	public class iClassCard
	{
		#region Configuration Reading Helper Functions

		/// <summary>
		/// Reads the config byte from page 0 of the given book, since iBook * 8 is that book's
		/// first slot.
		/// </summary>
		private byte GetConfigByte(int iBook, int iByte)
		{
			// Since we keep ALL block 1 info in the m_block1s array,
			// there is no need to check for book2 like approxCard does

			return m_block1s[iBook * 8][iByte];
		}
		#endregion

		/// <summary>
		/// Every slot starts null, so configuration reads throw until SetBlock1 has stored page 0
		/// of book 0.
		/// </summary>
		public iClassCard()
		{
			m_block1s.Initialize();
		}

		#region Setting Bytes - Only for trusted enabled snoopers only!
		private Byte[][] m_block1s = new Byte[16][];


		public void SetBlock1(int iBook, int iPage, Byte[] bytes)
		{
			// Books and pages pack into one index as book * 8 + page, so book 1 page 3 is slot 11;
			// page must stay below 8 or it bleeds into the book bits.
			int pageIndex = iBook << 3 | iPage;
			if (null == m_block1s[pageIndex])
			{
				// The first store allocates its own eight-byte array, so the caller's buffer is
				// not kept; bytes must hold at least eight entries.
				m_block1s[pageIndex] = new Byte[] { bytes[0],bytes[1],bytes[2],bytes[3],bytes[4],bytes[5],bytes[6],bytes[7] };
			}
			else
			{
				Array.Copy(bytes, m_block1s[pageIndex], 8);
			}
		}

		/// <summary>
		/// Coalesces the block 1 allocation array into an array of bytes that can be used with iClassCardBuilder
		/// </summary>
		public Byte[][] ConfigParam
		{
			get
			{
				// Book 0 pages come first, then book 1 pages; with 8 and 8 pages the result holds
				// 16 arrays, book 1 page 0 at index 8.
				int configNumPages = GetNumPages(0);

				int numBook1Pages = 0;

				if (GetNumBooks() > 1)
				{
					numBook1Pages = GetNumPages(1);
				}

				// Build up the 2d byte array that iClassCardBuilder can use

				Byte[][] toCards = new Byte[configNumPages + numBook1Pages][];

				for (int i = 0; i < configNumPages; i++)
				{
					toCards[i] = new Byte[8];
					Array.Copy(this.GetBlock1(0, i), toCards[i], 8);
				}

				for (int i = 0; i < numBook1Pages; i++)
				{
					toCards[i + configNumPages] = new Byte[8];
					Array.Copy(this.GetBlock1(1, i), toCards[i + configNumPages], 8);
				}

				return toCards;
			}
		}


		/// <summary>
		/// Returns the stored array itself, so writes through it, as in SetAppLimit, change the
		/// card's state.
		/// </summary>
		public byte[] GetBlock1(int iBook, int iPage)
		{
			int pageIndex = iBook << 3 | iPage;
			return m_block1s[pageIndex];
		}
		#endregion Reading Config Information

		#region Returns information about the card
		public int GetNumBooks()
		{
			if ((this.GetConfigByte(0, 5) & 0x20) != 0)
				return 2;

			return 1;
		}

		/// <summary>
		/// The number of user bytes available on each block
		/// </summary>
		public Int32 GetPageSize(int iBook)
		{
			// Locked as 16 bit page transparent mode
			if (GetBookSize(iBook) == 16 && GetNumPages(iBook) == 1)
				return 2000;
			else
				return 208;
		}

		public Int32 GetNumPages(int iBook)
		{
			// Transparent, simple mode w/. 16 bytes / page
			if (GetBookSize(iBook) == 2)
				return 1;

			if ((this.GetConfigByte(iBook, 5) & 0x80) != 0)
				return 1;

			return 8;
		}

		public Int32 GetBookSize(int iBook)
		{
			if (0 != iBook)
				return 16;

			// Book 0 shrinks to 2 only when bits 0x80 and 0x20 of byte 5 are clear and bit 0x10 of
			// byte 4 is set.
			if ((this.GetConfigByte(0, 5) & 0xA0) != 0 || (this.GetConfigByte(0, 4) & 0x10) == 0)
				return 16;

			return 2;
		}

		public int GetNumAppAreas(int iBook, int iPage, out bool bAppArea1, out bool bAppArea2)
		{
			byte appLimit = this.GetAppLimit(iBook, iPage);
			int maxBlocks = GetNumBlocks(iBook);
			// Area 1 exists only when the limit passes block 6; area 2 only when the limit stops
			// before the last block.
			bAppArea1 = (appLimit > 6);
			bAppArea2 = (appLimit < (maxBlocks - 1));

			return (bAppArea1 ? 1 : 0) + (bAppArea2 ? 1 : 0);
		}

		public byte GetAppLimit(int iBook, int iPage)
		{
			return this.GetBlock1(iBook, iPage)[0];
		}


		public virtual void SetAppLimit(int iBook, int iPage, byte appLimit)
		{
			this.GetBlock1(iBook, iPage)[0] = appLimit;
		}
		#endregion

		#region Convenience Enumerator Functions


		public byte GetBlockAA(Int32 iBook, Int32 iPage, Int32 iBlock)
		{
			byte appLimit = this.GetAppLimit(iBook, iPage);

			// Blocks below 6 belong to no app area and report 0.
			if (iBlock < 6)
				return 0;
			else if (iBlock <= appLimit)
				return 1;
			else
				return 2;
		}

		public byte GetAppAreaStartBlock(int iBook, int iPage, int iAppArea)
		{
			if (1 == iAppArea)
				return 6;

			byte appLimit = this.GetAppLimit(iBook, iPage);

			// With the limit at or past the last block, area 2 is empty and 0 is returned as its
			// start.
			if (appLimit >= GetNumBlocks(iBook) - 1)
				return 0;

			return (byte)(appLimit + 1);
		}

		public byte GetAppAreaEndBlock(int iBook, int iPage, int iAppArea)
		{
			byte appLimit = this.GetAppLimit(iBook, iPage);

			byte maxBlock = (byte)(this.GetNumPages(iBook) == 1 ? (this.GetBookSize(iBook) == 2 ? 31 : 255) : 31);

			//Check if AppLimit is beyond the end
			if (appLimit > maxBlock)
				appLimit = maxBlock;

			if (1 == iAppArea)
				return appLimit;

			return maxBlock;
		}

		public int GetNumBlocks(int iBook)
		{
			int bookSize = GetBookSize(iBook);

			if (GetNumPages(iBook) == 8 || bookSize == 2)
				return 32;

			return 256;
		}

		public int GetNumBlocks(int iBook, int iPage, int iAppArea)
		{
			byte appLimit = this.GetAppLimit(iBook, iPage);

			// In single page mode a 16 book ends at 255 and a 2 book at 31; with 8 pages each ends
			// at 31.
			byte maxBlock = (byte)(this.GetNumPages(iBook) == 1 ? (this.GetBookSize(iBook) == 2 ? 31 : 255) : 31);

			//Check if the endpoint is at the maximum allowed end of the page (0xFF in multi page mode)
			if (appLimit == 0xFF)
				appLimit = maxBlock;

			if (1 == iAppArea)
				return (appLimit - 5);

			return (maxBlock - appLimit);
		}

		#endregion

		#region Configured status

		public bool Fused(int iBook, int iPage)
		{
			// A clear 0x80 bit in byte 7 means fused.
			return (this.GetBlock1(iBook, iPage)[7] & 0x80) == 0;
		}

		public bool Configured(int iBook)
		{
			// Multi page books count as configured without checking the fuse bit.
			if (GetNumPages(iBook) == 8)
				return true;

			return Fused(iBook, 0);
		}

		public bool Programed
		{
			get
			{
				//Book0 and AppLimit = 18 (0x12) this the default approx setting
				return (Configured(0) && GetAppLimit(0, 0) == 0x12);
			}
		}

		public bool AllBooksConfigured
		{
			get
			{
				return Configured(0) && (GetNumBooks() <= 1 || Configured(1));
			}
		}
		#endregion
	}
}
