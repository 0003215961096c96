// Stand-in for the DAO and JRO COM interops (the Access database engine): the interop types the
// code names, beside 040's own embedded _DBEngine. No engine class is registered here, so creating
// one fails as it does on a machine without Access.
using System.Runtime.InteropServices;

namespace JRO
{
    [ComImport, Guid("9F63D980-FF25-11D1-BB6F-00C04FAE22DA")]
    public interface JetEngine
    {
        void CompactDatabase(string SourceConnection, string Destconnection);
    }
}

namespace DAO
{
    [ComImport, Guid("0000000A-0000-0010-8000-00AA006D2EA4")]
    public interface _DAO
    {
    }

    [ComImport, Guid("0000001D-0000-0010-8000-00AA006D2EA4")]
    public interface Workspaces
    {
    }

    [ComImport, Guid("00000021-0000-0010-8000-00AA006D2EA4")]
    public interface DBEngine : _DBEngine
    {
    }
}
