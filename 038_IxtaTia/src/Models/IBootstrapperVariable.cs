/*
 * Contract for a named bootstrapper variable whose name is read-only and whose value can be set.
 */
namespace IxtaTia.Models
{
    public interface IBootstrapperVariable
    {
        string Name { get; }
        string Value { get; set; }
    }
}
