using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.OracleClient;
using Leadtools;
using Leadtools.Codecs;
using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.ImportExportUtil
{
    /// <summary>
    /// delegate to handle import and export data events
    /// </summary>
    /// <param name="e"></param>
    public delegate void ImportExportEventHandler(ImportExportEventArgs e);
}
