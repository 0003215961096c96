/*
 * Lists the stored config cards, and loads or generates one from a reader configuration string.
 */
using System.Collections.Generic;

namespace ELBETO.UniversalProgrammer.Base
{
    public interface IReaderConfigDataManager
    {
        List<IConfigCard> ListAll();
        IConfigCard LoadReaderConfig(string readerConfiguration);
        IConfigCard GenerateConfigCard(string readerConfiguration);
    }
}
