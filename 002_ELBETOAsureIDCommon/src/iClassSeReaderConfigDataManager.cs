/*
 * Serves iClass SE reader configuration cards by passing list and lookup calls to
 * DA.iClassSeReaderConfig. GenerateConfigCard only builds a new iClassSeReaderConfigData named
 * after the configuration and stores nothing.
 */
using System;
using System.Collections.Generic;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.AsureID.AppData;

namespace ELBETO.AsureID.Common
{
  public class iClassSeReaderConfigDataManager : IReaderConfigDataManager
  {
    #region Public interface
    public List<IConfigCard> ListAll()
    {
      return DA.iClassSeReaderConfig.GetList();
    }

    /// <summary>
    ///     Load a single config card
    /// </summary>
    public IConfigCard LoadReaderConfig(String readerConfiguration)
    {
      return DA.iClassSeReaderConfig.Get(readerConfiguration);
    }

    public IConfigCard GenerateConfigCard(String readerConfiguration)
    {
      return new iClassSeReaderConfigData
      {
        ConfigName = readerConfiguration
      };
    }
    #endregion
  }
}
