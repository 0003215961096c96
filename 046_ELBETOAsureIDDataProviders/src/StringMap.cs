/*
 * Names three string-keyed Dictionary types, for string lists, data adapters and DbType values,
 * adding no members.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data;

namespace ELBETO.AsureID.Data.Providers
{
    public class StringMap : Dictionary<string, List<string>> { }

    public class AdapterDictionary : Dictionary<string, DbDataAdapter> { }
    public class DbTypeDictionary : Dictionary<string, DbType> { }
}
