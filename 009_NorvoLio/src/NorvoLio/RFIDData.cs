using System;
using System.Collections.Generic;
using System.Linq;
using ELBETO.iDirector;
using ELBETO.iDirector.Driver.iClassVolumeDriver;

namespace NorvoLio
{
	//======================================================================
	//
	//		Class:			RFIDData
	//
	//		Purpose:		Stores an Airid credential, 
	//						stores the ObjMMP structure to do the read/write.
	//
	//						This class came from the NorvoLio driver that was developed
	//						in the core.  During the rapid iteration with the design team
	//						this class was simplified from the core as an extension that
	//						should be developed outside of the core code.  This class can
	//						be a bit of a mess since we can't modify the core acceptable
	//						input format API's to the iClass driver.
	//
	//						If we ever decide to make another airid driver this section
	//						should simply be re-written from a cleaner slate.
	//======================================================================
	class RFIDData
	{
		//==================================================================
		//		Interface functions
		//==================================================================
		public RFIDData(ReaderType rt)
		{
			// One buffer per credential, indexed by CredentialID minus one, so Credential1 maps to
			// slot 0 and Credential3 to slot 2.
			mDataBuffers = new RFIDDataBuffer[3];
			mDataBuffers[0] = new RFIDDataBuffer(rt);
			mDataBuffers[1] = new RFIDDataBuffer(rt);
			mDataBuffers[2] = new RFIDDataBuffer(rt);
		}

		public RFIDDataBuffer GetDataBuf(CredentialID cred)
		{
			// CredentialID values are taken to run from 1 to 3; any other value indexes outside
			// the array and throws.
			return mDataBuffers[(int)cred - 1];
		}

		/// <summary>
		/// Changes how every buffer parses keystrokes, so DataBytes and the size checks change for
		/// all three credentials at once.
		/// </summary>
		public void SetReaderType(ReaderType rt)
		{
			mDataBuffers[0].mReaderType = rt;
			mDataBuffers[1].mReaderType = rt;
			mDataBuffers[2].mReaderType = rt;
		}

		public int GetDataSize(CredentialID crd)
		{
			// DataBytes is rebuilt on every call, so this parses all keystrokes again each time it
			// is asked.
			return mDataBuffers[(int)crd - 1].DataBytes.Length;
		}

		/// <summary>
		/// Checks that one credential's bytes fit its application area and records the block count
		/// it needs; it needs a location already set by SetMemoryMap.
		/// </summary>
		bool ValidateDataSize(iClassCard card, CredentialID iCrd)
		{
			int iC = (int)iCrd - 1;

			int iSize = GetDataSize(iCrd);	// total number of bytes
			// Adding 7 before dividing by 8 rounds up to whole 8-byte blocks, for example 17 bytes
			// become 24 / 8 = 3 blocks.
			iSize += 7;						// round up division by 8
			int nNumBlocksNeeded = iSize / 8;	// number of blocks to store data

			byte startPos = card.GetAppAreaStartBlock(mLocations[iC].Book, mLocations[iC].Page, mLocations[iC].AppArea);
			byte endPos = card.GetAppAreaEndBlock(mLocations[iC].Book, mLocations[iC].Page, mLocations[iC].AppArea);

			int iBlks = Math.Min(endPos - startPos + 1, (int)mLocations[iC].NumBlocksReserved);
			// A start block of 0 is treated as an area that does not exist on the card.
			if (startPos != 0 && iBlks >= nNumBlocksNeeded)
			{
				// NumBlocksUsed is written only on success, so a failing credential keeps its
				// earlier value.
				mLocations[iC].NumBlocksUsed = (byte)nNumBlocksNeeded;
				return true;
			}

			return false;
		}

		public bool ValidateDataSize(iClassCard card)
		{
			// Stops at the first credential that does not fit, so later credentials are not
			// checked and their NumBlocksUsed stays as it was.
			if (!ValidateDataSize(card, CredentialID.Credential1))
				return false;
			if (!ValidateDataSize(card, CredentialID.Credential2))
				return false;
			if (!ValidateDataSize(card, CredentialID.Credential3))
				return false;

			return true;
		}

		public uint[] GetMemoryMap(iClassCard card)
		{
			// Credentials that share a book, page and area give the same ID, so the result holds
			// one to three entries.
			List<uint> sNewMMP = new List<uint>();

			for (int iC = 0; iC < 3; ++iC)
			{
				uint newID = iClassObjIDBuilder.MakeID(mLocations[iC].Book, false, mLocations[iC].Page, false,
												(int)mLocations[iC].AppArea, true, 0);

				if (!sNewMMP.Contains(newID))
					sNewMMP.Add(newID);
			}
			return sNewMMP.ToArray();
		}

		public uint[] GetMemoryMap(iClassCard card, CredentialID cred)
		{
			List<uint> sNewMMP = new List<uint>();
			int crdIdx = (int)cred - 1;

			uint newID = iClassObjIDBuilder.MakeID(mLocations[crdIdx].Book, false, mLocations[crdIdx].Page, false,
											(int)mLocations[crdIdx].AppArea, true, 0);

			// The list is always empty here, so this check always passes; the result always has
			// exactly one entry.
			if (!sNewMMP.Contains(newID))
				sNewMMP.Add(newID);

			return sNewMMP.ToArray();
		}
	
		/// <summary>
		/// An application limit of 18 on book 0, page 0 marks the page whose area 1 is used for
		/// user data.
		/// </summary>
		bool IsOnELBETOApp(int iB, int iP, int iAA, iClassCard card)
		{
			// we cannot use GetPageSize() because it is an Area Size, not an app size
			return iB == 0 && iP == 0 && iAA == 1 && card.GetAppLimit(0, 0) == 18;
		}
		//==================================================================
		//		Application
		//==================================================================
		public bool SetMemoryMap(int iB, int iP, int iAA, bool bCred1, bool bCred2, bool bCred3, iClassCard card, bool bSetMMP)
		{
			// A zero or negative area, such as -1 for a page entry, falls through to the
			// page-based overload at the end.
			if (iAA > 0)
			{
				int iArea = card.GetAppAreaStartBlock(iB, iP, iAA);
				if (iArea == 0)
					return false;
				int iEnd = card.GetAppAreaEndBlock(iB, iP, iAA);
				int nBlks = iEnd - iArea + 1;
				// 13 blocks is the least room this layout will accept for one credential.
				if (nBlks < 13)		//space for smallest data (credential)
					return false;

				// kin has 5 blocks + credential format of upto 48 bits
				// standard is 2 * 5 blocks + credential format of upto 126 bits
				int nNumBlocksPerCredential = (nBlks >= 26) ? 9 : 5;
				// Credentials are packed in order 1, 2, 3 from the area start; each selected one
				// moves the next start on by a fixed block count.
				int iStartBlock = iArea;
				// The highest selected credential is the last one, and it gets all the blocks left
				// to the end of the area.
				int iEnd1 = (bCred3) ? 2 : ((bCred2) ? 1 : 0);

				for (int i = 0; i < 3; ++i)
					if ((((i == 0) & bCred1) || ((i == 1) & bCred2) || ((i == 2) & bCred3)))
					{
						if (bSetMMP)
						{
							mLocations[i].Book = (byte)iB;
							mLocations[i].Page = (byte)iP;
							mLocations[i].AppArea = (byte)iAA;
							mLocations[i].StartBlock = (byte)iStartBlock;
						}
						// A negative or zero remainder means the earlier fixed-size slots already
						// reach past the end of the area.
						if (i == iEnd1)	// the last data is more than 9 blocks, need to use all the 
										// remaining blocks
						{
							int nBlksUsed = iEnd - iStartBlock + 1;
							if (nBlksUsed <= 0)
								return false;
							if (bSetMMP)
								mLocations[i].NumBlocksReserved = (byte)nBlksUsed;
						}
						else
						{
							if (bSetMMP)
								mLocations[i].NumBlocksReserved = (byte)nNumBlocksPerCredential;
						}
						// This advances for every selected credential, including the last one,
						// which the loop does not use again.
						iStartBlock += nNumBlocksPerCredential;
					}

				return true;
			}

			// bSetMMP false runs the same fit checks without writing mLocations, which is how
			// VerifyMemoryMap tests a map.
			return SetMemoryMap(iB, iP, bCred1, bCred2, bCred3, card, bSetMMP);
		}

		/// <summary>
		/// Lays out credentials across a whole page when no area is given; block numbers here are
		/// counted from the start of the page.
		/// </summary>
		public bool SetMemoryMap(int iB, int iP, bool bCred1, bool bCred2, bool bCred3, iClassCard card, bool bSetMMP)
		{
			// we need to reserve an estimated number of blocks first based on page size
			// check if we need to use app 1
			int iStartPos = 6;  // (6-23) are user memory optional on ELBETO page
			int nPgSize = card.GetPageSize(iB);
			if (iB == 0 && iP == 0 && card.GetAppLimit(iB, iP) == 18)
			{
				iStartPos = 19; // (19-31) are user memory optional on ELBETO application
				// 104 bytes is the 13 blocks of 8 bytes taken up by application 0 on this page.
				nPgSize -= 104; // we are using Application 1 so do not include 13 blocks in App0
			}

			// GetPageSize is used as a byte count here: 8 bytes to a block.
			int nNumBlocks = nPgSize / 8;
			int nTotBlocksUsed;

			// kin has 5 blocks + credential format of upto 48 bits
			// standard is 2 * 5 blocks + credential format of upto 126 bits
			int nNumBlocksPerCredential1 = (nNumBlocks >= 26) ? 9 : 5;
			nTotBlocksUsed = 0;

			int iEnd = (bCred3) ? 2 : ((bCred2) ? 1 : 0);

			for (int i = 0; i < 3; ++i)
				if ((((i == 0) & bCred1) || ((i == 1) & bCred2) || ((i == 2) & bCred3)))
				{
					// first we allocate a computed number of blocks based on page size
					if (bSetMMP)
					{
						mLocations[i].Book = (byte)iB;
						mLocations[i].Page = (byte)iP;
						mLocations[i].StartBlock = (byte)(iStartPos + nTotBlocksUsed);

						// The area is derived from the start block, so a credential can land in
						// whichever area holds that block.
						mLocations[i].AppArea = card.GetBlockAA(iB, iP, mLocations[i].StartBlock);
					}
					if (i == iEnd)	// the last data is more than 9 blocks, need to use all the remaining blocks
					{
						// Counts remaining blocks from the page size, not from iStartPos, so the
						// start offset is not subtracted.
						int nBlocksToUse = nNumBlocks - nTotBlocksUsed;

						if (nBlocksToUse <= 0)
							return false;
						if (bSetMMP)
							mLocations[i].NumBlocksReserved = (byte)nBlocksToUse;
					}
					else
					{
						if (bSetMMP)
							mLocations[i].NumBlocksReserved = (byte)nNumBlocksPerCredential1;
					}

					// Both nBlocks and the per-credential size come from page size alone, so the
					// same input always gives the same layout.
					nTotBlocksUsed += nNumBlocksPerCredential1;
				}

			return true;
		}

		//==================================================================
		//		Memory Map
		//==================================================================

		bool SetMemoryMap(iClassCard card, uint[] mmp, bool bSet)
		{
			// Only a real set clears the old locations; a verify pass leaves them as they are.
			if (bSet)
				initLocations();

			List<int> sBooks, sPages, sAAs;
			if (!ValidateMM(card, mmp, out sBooks, out sPages, out sAAs))
				return false;

			int iNumMapEntries = sAAs.Count;
			// At most three distinct entries are accepted because there are only three credentials
			// to place.
			if (iNumMapEntries == 0 || iNumMapEntries > 3)
				return false;

			// take the three area/app definitions and determine how to store the data
			// there are 4 determinations: [-] [1] [2] [12]
			if (iNumMapEntries == 1)
			{
				if (sAAs[0] == -1)
					return SetMemoryMap(sBooks[0], sPages[0], -1, true, true, true, card, bSet);
				else
					return SetMemoryMap(sBooks[0], sPages[0], sAAs[0], true, true, true, card, bSet);
			}

			if (iNumMapEntries == 2)
			{
				if (sAAs[0] != -1)
				{
					if (sAAs[1] == -1)
					{
						if (!SetMemoryMap(sBooks[0], sPages[0], sAAs[0], true, false, false, card, bSet))
							return false;
						if (!SetMemoryMap(sBooks[1], sPages[1], -1, false, true, true, card, bSet))
							return false;
					}
					else
					{
						// With two application areas the larger one takes two credentials and the
						// other takes the last.
						int nC = card.GetNumBlocks(sBooks[0], sPages[0], sAAs[0]);
						int nN = card.GetNumBlocks(sBooks[1], sPages[1], sAAs[1]);
						if (nC > nN)
						{
							if (!SetMemoryMap(sBooks[0], sPages[0], sAAs[0], true, true, false, card, bSet))
								return false;
							if (!SetMemoryMap(sBooks[1], sPages[1], sAAs[1], false, false, true, card, bSet))
								return false;
						}
						else
						{
							if (!SetMemoryMap(sBooks[0], sPages[0], sAAs[0], true, false, false, card, bSet))
								return false;
							if (!SetMemoryMap(sBooks[1], sPages[1], sAAs[1], false, true, true, card, bSet))
								return false;
						}
					}
				}
				else
				{
					if (sAAs[1] == -1)
					{
						if (!SetMemoryMap(sBooks[0], sPages[0], -1, true, false, false, card, bSet))
							return false;
						if (!SetMemoryMap(sBooks[1], sPages[1], -1, false, true, true, card, bSet))
							return false;
					}
					else
					{
						if (!SetMemoryMap(sBooks[0], sPages[0], -1, true, true, false, card, bSet))
							return false;
						if (!SetMemoryMap(sBooks[1], sPages[1], sAAs[1], false, false, true, card, bSet))
							return false;
					}
				}
			}
			else
			{
				// this may not be correct...need to estimate how much memory for a given application
				// NOTE: ELBETO will cry if 12bits in app0
				if (!SetMemoryMap(sBooks[0], sPages[0], sAAs[0], true, false, false, card, bSet))
					return false;
				// Each of the three entries takes one credential, in map order.
				if (!SetMemoryMap(sBooks[1], sPages[1], sAAs[1], false, true, false, card, bSet))
					return false;
				if (!SetMemoryMap(sBooks[2], sPages[2], sAAs[2], false, false, true, card, bSet))
					return false;
			}

			return true;
		}


		public void SetMemoryMap(iClassCard card, uint[] mmp)
		{
			// allocate space in locations array if we decide need it
			DataLocation[] savedLocations = mLocations;
			mLocations = null;
			initLocations();

			if (!SetMemoryMap(card, mmp, true))
			{
				// restore buffer
				mLocations = savedLocations;
				// On failure the earlier locations come back unchanged and the caller gets an
				// exception instead of a false result.
				throw new DirExceptionMemoryMapNotSupported();
			}
		}

		/// <summary>
		/// Runs the full layout with writes off, so mLocations is not changed whatever the result.
		/// </summary>
		public bool VerifyMemoryMap(iClassCard card, uint[] newMMP)
		{
			return SetMemoryMap(card, newMMP, false);
		}

		/// <summary>
		/// Turns raw object IDs into parallel book, page and area lists; area -1 marks a whole
		/// page. The three lists always stay the same length.
		/// </summary>
		bool ValidateMM(iClassCard card, uint[] mmp, out List<int> Bs, out List<int> Ps, out List<int> As)
		{
			Bs = new List<int>();
			Ps = new List<int>();
			As = new List<int>();

			List<uint> sUniqueIDs = new List<uint>();

			// we parse the entries and verify they are correct according to the agreed upon criteria
			for (int i = 0; i < mmp.Length; ++i)
			{
				int iB, iP, iAA, nBlks;
				bool bB, bP, bAA;

				// Each flag says whether that level is named as its own secured object.
				iClassObjIDBuilder.ParseID(mmp[i], out iB, out bB, out iP, out bP, out iAA, out bAA, out nBlks);
				if (iB >= card.GetNumBooks())
				{
					return false;
				}

				//fill out the application area default
				//book/page create a page secured object (no application areas)
				if (bB)
				{
					bB = false;
					if (card.GetNumPages(iB) == 1)
					{
						iP = 0;
						// A one-page book goes to application area 2 and a multi-page book goes to
						// page 7.
						iAA = 2; // AA1, because we don't know how much data each credential is
						bAA = true;
						bP = false;
					}
					else
					{
						iP = 7;
						bP = true;
						bAA = false;
					}
				}
				//book doesn't create a secured object
				if ((!bB) && (!bP) && (!bAA))
				{
					// An entry with no flag set counts as an area entry.
					bAA = true;		//map to AA0
				}

				// construct unique ID to avoid redundancy
				uint nID = iClassObjIDBuilder.MakeID(iB, false, iP, bP, (bP) ? 1 : iAA, bAA, 0);
				if (sUniqueIDs.Contains(nID))
				{
					continue;
				}
				sUniqueIDs.Add(nID);

				if (bP)	// case: page
				{
					if (iP >= card.GetNumPages(iB))
					{
						return false;
					}
					Bs.Add(iB);
					Ps.Add(iP);
					As.Add(-1);
				}
				else
				{
					// Area entries are only accepted for areas 1 and 2.
					if (bAA && iAA != 1 && iAA != 2)
					{
						return false;
					}

					if (card.GetNumBlocks(iB, iP, iAA) == 0)
					{
						// An empty area is dropped and its ID is taken back out, so a later entry
						// with the same ID is not counted as a duplicate.
						sUniqueIDs.RemoveAt(sUniqueIDs.Count - 1);
						continue;
					}

					Bs.Add(iB);
					Ps.Add(iP);
					As.Add(iAA);
				}
			}

			// case:  PG with AA or PG is redundant
			for (int i = 0; i < sUniqueIDs.Count; ++i)
			{
				// A page entry takes in any area entries on the same book and page, and two
				// different areas on one page merge into a page entry.
				if (As[i] != -1)
				{
					// remove redundant Ps if any
					for (int j = i + 1; j < As.Count; ++j)
					{
						bool bRemoveI = false;
						bool bRemoveJ = false;
						bool bSetI = false;

						if (Bs[i] == Bs[j] && Ps[i] == Ps[j])
						{
							if (As[j] == -1)
								bRemoveI = true;
							else if (As[j] == As[i])
								bRemoveJ = true;
							else
							{
								bSetI = true;
								bRemoveJ = true;
							}
						}

						if (bRemoveJ)
						{
							// Removing at j leaves the next item at j, so j steps back to check
							// it.
							As.RemoveAt(j);
							Bs.RemoveAt(j);
							Ps.RemoveAt(j);
							sUniqueIDs.RemoveAt(j);
							--j;
						}

						if (bRemoveI)
						{
							// Once i is removed, index i holds a different entry, so the inner
							// loop starts again comparing against it.
							As.RemoveAt(i);
							Bs.RemoveAt(i);
							Ps.RemoveAt(i);
							sUniqueIDs.RemoveAt(i);
							j = i;
						}

						if (bSetI)
							As[i] = -1;

					}
				}

				// remove previously seen book/page sets
                if (As[i] == -1)
                {
                    // case:  BP derived from PG (which combines AA1/AA2)
                    // remove redundant Os if any
                    for (int j = i + 1; j < As.Count; ++j)
                    {
                        if (Bs[i] == Bs[j] && Ps[i] == Ps[j])
                        {
                            As.RemoveAt(j);
                            Bs.RemoveAt(j);
                            Ps.RemoveAt(j);
                            sUniqueIDs.RemoveAt(j);
                            --j;
                        }
                    }
                }
			}

			return true;
		}


		//======================================================================
		//
		//		Function:		UseDefaultMMP
		//
		//======================================================================
		public void UseDefaultMMP(iClassCard card, List<DataLocation> found)
		{
			// Starts from cleared locations so that any credential not placed below keeps default
			// values.
			initLocations();

			// new clarification of spec:  only ELBETO secured CSN card will have an MMP
			// match user preferences to data locations using AA rules

			// page 0 is the only card with 1 page
			if (card.GetNumPages(0) == 1)
			{
				// ELBETO MMP must be on page 0 Application 0 if it exists
				int AA = (found.Count > 0) ? found.ElementAt(0).AppArea : -1;
				// Results of the SetMemoryMap calls in this method are ignored, so a layout that
				// does not fit still returns normally.
				this.SetMemoryMap(0, 0, AA, true, true, true, card, true);
				return;
			}

			// all MFC/DESFire/LEDAccent cards will reach here
			// found set of DataLocations may come from SiO or ELBETO MMP
			// under the specs, B1/P1/S1 will never be in APP2 and B2/P2/S2 will never be in APP1

			// no previous MMP
			if (found.Count == 0)
			{
				// recommended mapping is at page 7 and AA 1
				this.SetMemoryMap(0, 7, true, true, true, card, true);
				return;
			}

			// had one page/AA combination from MMP
			if (found.Count == 1)
			{
				int aa = found.ElementAt(0).AppArea;
				// Area 0 is not used for credentials, so that whole page is used instead.
				if (aa == 0)
				{
					// this should not happen, no valid format in App 0
					this.SetMemoryMap(found.ElementAt(0).Book, found.ElementAt(0).Page, true, true, true, card, true);
					return;
				}

				// ELBETO application will be in app 1, else any app 2 will do
				this.SetMemoryMap(found.ElementAt(0).Book, found.ElementAt(0).Page, aa, true, true, true, card, true);
				return;
			}

			if (found.Count == 2)
			{
				int aa1 = found.ElementAt(0).AppArea;
				int aa2 = found.ElementAt(1).AppArea;

				// both in app 0
				if (aa2 == 0 && aa1 == 0)
				{
					// this should not happen, no valid format in App 0
					this.SetMemoryMap(found.ElementAt(0).Book, found.ElementAt(0).Page, true, false, false, card, true);
					this.SetMemoryMap(found.ElementAt(1).Book, found.ElementAt(1).Page, false, true, true, card, true);
				}
				// both not in app 0
				else if (aa1 != 0 && aa2 != 0)
				{
					this.SetMemoryMap(found.ElementAt(0).Book, found.ElementAt(0).Page, aa1, true, false, false, card, true);
					this.SetMemoryMap(found.ElementAt(1).Book, found.ElementAt(1).Page, aa2, false, true, true, card, true);
				}
				// 1 in 0
				else if (aa1 == 0)
				{
					this.SetMemoryMap(found.ElementAt(0).Book, found.ElementAt(0).Page, true, true, false, card, true);
					this.SetMemoryMap(found.ElementAt(1).Book, found.ElementAt(1).Page, aa2, false, false, true, card, true);
				}
				// 2 in 0
				else
				{
					this.SetMemoryMap(found.ElementAt(0).Book, found.ElementAt(0).Page, aa1, true, false, false, card, true);
					this.SetMemoryMap(found.ElementAt(1).Book, found.ElementAt(1).Page, false, true, true, card, true);
				}
				return;
			}

			// Only the first three found locations are used, one for each credential.
			if (found.Count >= 3)
			{
				int aa1 = found.ElementAt(0).AppArea;
				int aa2 = found.ElementAt(1).AppArea;
				byte aa3 = found.ElementAt(2).AppArea;

				//ELBETO doesn't allow anything except CHUID PIV in AA 0
                //does allow for MiFARE cards, to have credentials in AA 0, but not recommended by spec
                if (aa1 == 0)
                {
                    // this should not happen, no valid format in App 0
                    this.SetMemoryMap(found.ElementAt(0).Book, found.ElementAt(0).Page, true, false, false, card, true);
                }
                else
                {
                    this.SetMemoryMap(found.ElementAt(0).Book, found.ElementAt(0).Page, aa1, true, false, false, card, true);
                }
				if (aa2 == 0)
				{
					this.SetMemoryMap(found.ElementAt(1).Book, found.ElementAt(1).Page, false, true, false, card, true);
				}
				else
				{
					this.SetMemoryMap(found.ElementAt(1).Book, found.ElementAt(1).Page, aa2, false, true, false, card, true);
				}
				if (aa3 == 0)
				{
					this.SetMemoryMap(found.ElementAt(2).Book, found.ElementAt(2).Page, false, false, true, card, true);
				}
				else
				{
					this.SetMemoryMap(found.ElementAt(2).Book, found.ElementAt(2).Page, aa3, false, false, true, card, true);
				}

			}
		}


		/// <summary>
		/// Reuses DataLocation objects where they exist so outside references to them still see the
		/// cleared state.
		/// </summary>
		void initLocations()
		{
			// allocate space in locations array if we decide need it
			if (mLocations == null)
				mLocations = new DataLocation[3];
			for (int i = 0; i < 3; ++i)
				if (mLocations[i] == null)
					mLocations[i] = new DataLocation();
				else
					mLocations[i].Clear();
		}


		/// <summary>
		/// Gathers the credentials from iPos on that share one book, page and area into a single
		/// write. Returns true while more credentials remain, with iPos left at the first one not
		/// yet written.
		/// </summary>
		public bool GetWriteInfo(iClassCard card, out uint objId, out DataLocation pos, out byte[] data, ref int iPos, ushort credSig, bool bGetData)
		{
			objId = 0;
			// Each credential is written as a two-byte signature, high byte first, and then its
			// keystroke bytes.
			byte cB = 255;
			byte cP;
			byte cA;
			byte startBlk = 0;
			data = null;
			pos = new DataLocation();

			while (iPos < 3)
			{
				byte[] CredData = null;

				if (bGetData)
				{
					byte[] bData = GetDataBuf((CredentialID)(iPos + 1)).DataBytes;
					if (bData != null)
						CredData = new byte[bData.Length + 2];
					else
						CredData = new byte[4];	// we need something

					CredData.Initialize();
					CredData[0] = (byte)((credSig >> 8) & 0xff);
					CredData[1] = (byte)(credSig & 0xff);
					if (bData != null)
						Array.Copy(bData, 0, CredData, 2, bData.Length);
				}

				cB = mLocations[iPos].Book;
				cP = mLocations[iPos].Page;
				cA = mLocations[iPos].AppArea;
				uint id = iClassObjIDBuilder.MakeID(cB, false, cP, false, cA, true, 0);

				// An object ID of 0 means no credential has been taken yet in this call.
				if (objId == 0)
				{
					objId = id;
					pos.Book = cB;
					pos.Page = cP;
					pos.AppArea = cA;
				}
				else if (id != objId)
					break;

				if (bGetData)
				{
					if (data == null)
					{
						int nBlocks = card.GetNumBlocks(cB, cP, cA);
						data = new byte[nBlocks * 8];
						data.Initialize();
						startBlk = card.GetAppAreaStartBlock(cB, cP, cA);
					}
					try
					{
						// Offset is the credential's start block relative to the area start, times
						// 8 bytes; for example, start 22 in an area that starts at 19 gives offset
						// 24.
						int iRelSta = (mLocations[iPos].StartBlock - startBlk) * 8;

						Array.Copy(CredData, 0, data, iRelSta, CredData.Length);
					}
					catch (ArgumentException)
					{
						// Array.Copy throws when data runs past the area buffer, and that is
						// reported as data too long.
						throw new DirExceptionDataTooLong();
					}
				}
				++iPos;
			}

			return iPos < 3;
		}


		//==================================================================
		//		Member Variables
		//==================================================================
		// the following should not be modified directly, but through the APIs
		// that correctly set the mmp info
		RFIDDataBuffer[] mDataBuffers;
		/// <summary>
		/// Indexed the same way as mDataBuffers, credential ID minus one.
		/// </summary>
		public DataLocation[] mLocations = new DataLocation[3];	// initialized in initLocations()
	}
}
