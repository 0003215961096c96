/*
 * Declares one read-only string property, TechType, for implementers to supply.
 */
namespace ELBETO.SecureIssuance.SymeNia
{
    public interface ICustomDataConfig
    {
        string TechType { get; }
    }
}
