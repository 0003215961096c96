using System.Collections.Generic;
using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.SDK
{
    /// <summary>
    /// Card records printed as one range.
    /// </summary>
    public class CardRecordCollection : List<CardRecord>
    {
    }
}
