// Stand-in for the ADOX 2.8 COM interop (the Access catalog that creates new .mdb files). There is
// no Access engine here, so creating a catalog fails as on a machine without Access.
using System.Runtime.InteropServices;

namespace ADOX28
{
    /// <summary>
    /// ADOX catalog: only Create, which the Access connector calls to make a new database file.
    /// </summary>
    public class Catalog
    {
        /// <summary>
        /// Creates a database from a connection string; always fails, as no Access engine is installed.
        /// </summary>
        public object Create(string ConnectString)
        {
            // REGDB_E_CLASSNOTREG, as the COM activation reports it without Access.
            throw new COMException("Class not registered: the Access database engine (ADOX) is not installed.", unchecked((int)0x80040154));
        }
    }
}
