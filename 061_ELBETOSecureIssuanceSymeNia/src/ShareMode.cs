/*
 * Lists the PC/SC card share modes, pairing each raw constant with a shorter alias of equal value.
 */
namespace ELBETO.SecureIssuance.SymeNia
{
    public enum ShareMode
    {
        SCARD_SHARE_EXCLUSIVE = 0x00000001,
        SCARD_SHARE_SHARED    = 0x00000002,
        SCARD_SHARE_DIRECT    = 0x00000003,
        /// <summary>
        /// Aliases share values with the raw names, so ToString may return either name.
        /// </summary>
        Exclusive = SCARD_SHARE_EXCLUSIVE,
        Shared = SCARD_SHARE_SHARED,
        Direct = SCARD_SHARE_DIRECT
    }
}
