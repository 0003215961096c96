/*
 * Lets callers write TechData.TechnologyType.iClass and similar names for values of the
 * TechnologyType enum.
 */
namespace ELBETO.SecureIssuance.SymeNia
{
    /// <summary>
    /// Technology data of the encoder. TechData.TechnologyType names the members of the
    /// <see cref="global::ELBETO.SecureIssuance.SymeNia.TechnologyType"/> enum.
    /// </summary>
    public static class TechData
    {
        /// <summary>
        /// Inside TechData, this nested class hides the enum's name, which is why every member
        /// reaches the enum through global::.
        /// </summary>
        public static class TechnologyType
        {
            public const global::ELBETO.SecureIssuance.SymeNia.TechnologyType iClass = global::ELBETO.SecureIssuance.SymeNia.TechnologyType.iClass;
            public const global::ELBETO.SecureIssuance.SymeNia.TechnologyType MiFARE = global::ELBETO.SecureIssuance.SymeNia.TechnologyType.MiFARE;
            public const global::ELBETO.SecureIssuance.SymeNia.TechnologyType Prox = global::ELBETO.SecureIssuance.SymeNia.TechnologyType.Prox;
            public const global::ELBETO.SecureIssuance.SymeNia.TechnologyType DESFire = global::ELBETO.SecureIssuance.SymeNia.TechnologyType.DESFire;
            public const global::ELBETO.SecureIssuance.SymeNia.TechnologyType Seos = global::ELBETO.SecureIssuance.SymeNia.TechnologyType.Seos;
        }
    }
}
