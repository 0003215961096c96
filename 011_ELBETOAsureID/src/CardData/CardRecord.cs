/*
 * Pairs a lower-level card record with the CardDatabase it belongs to, and passes Fields and
 * IsSelected straight through to that record. Only the internal constructor or setter supplies the
 * record, so until then both members throw NullReferenceException.
 */
using ELBETO.AsureID.Data;
using ELBETO.AsureID.AppData;

namespace ELBETO.AsureID.CardData
{
	/// <summary>
	/// Summary description for CardRecord.
	/// </summary>
	public class CardRecord
	{
		private Data.CardRecord _asCardRecord;
		private CardDatabase _cardDatabase;

		internal Data.CardRecord AsCardRecord
		{
			get
			{
				return _asCardRecord;
			}
			set
			{
				_asCardRecord = value;
			}
		}
		public CardDatabase CardDatabase
		{
			get
			{
				return _cardDatabase;
			}
			set
			{
				_cardDatabase = value;
			}
		}
		public Data.DataFieldCollection Fields
		{
			get
			{
				return AsCardRecord.Fields;
			}
		}
		public bool IsSelected
		{
			get
			{
				return AsCardRecord.IsSelected;
			}
			set
			{
				AsCardRecord.IsSelected = value;
			}
		}

		public CardRecord()
		{
		}
		public CardRecord(CardDatabase cardDatabase)
		{
			_cardDatabase = cardDatabase;
		}
		/// <summary>
		/// Binds the database and the underlying record in one step, so Fields and IsSelected work
		/// at once.
		/// </summary>
		internal CardRecord(CardDatabase cardDatabase, Data.CardRecord asCardRecord)
		{
			_cardDatabase = cardDatabase;
			_asCardRecord = asCardRecord;
		}
	}
}
