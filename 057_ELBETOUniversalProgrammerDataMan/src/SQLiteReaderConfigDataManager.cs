/*
 * Hands out reader configuration cards from the ConfigCard table, using the owning data manager's
 * connection string.
 */
using System.Collections.Generic;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DataManager
{
  public class SQLiteReaderConfigDataManager : Base.IReaderConfigDataManager
  {
    SQLiteDataManager _dataManager = null;

    public SQLiteReaderConfigDataManager(SQLiteDataManager dataManager)
    {
      _dataManager = dataManager;
    }

    public List<Base.IConfigCard> ListAll()
    {
      List<Base.IConfigCard> cardList = new List<Base.IConfigCard>();
      foreach (SQLiteConfigCard card in SQLiteConfigCard.ListAll(_dataManager.ConnectionString))
      {
        cardList.Add(card);
      }

      return cardList;
    }

    /// <summary>
    /// Makes the same call as GenerateConfigCard. An existing row with that name is loaded;
    /// otherwise the card has IsNew set and only the name filled.
    /// </summary>
    public IConfigCard LoadReaderConfig(string readerConfiguration)
    {
        return new SQLiteConfigCard(_dataManager.ConnectionString, readerConfiguration);
    }

    public IConfigCard GenerateConfigCard(string readerConfiguration)
    {
        return new SQLiteConfigCard(_dataManager.ConnectionString, readerConfiguration);
    }
  }
}
