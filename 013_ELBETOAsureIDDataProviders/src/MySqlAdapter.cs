/*
 * Gives the MySQL adapter backticks as its identifier quote characters.
 */
namespace ELBETO.AsureID.Data.Providers
{
    internal partial class MySqlAdapter : BaseAdapter
    {
        protected override char[] QuoteChar { get { return new char[] { '`', '`' }; } }
    }
}
