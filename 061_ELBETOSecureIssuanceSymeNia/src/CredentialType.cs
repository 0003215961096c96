namespace ELBETO.SecureIssuance.CredentialEncoder
{
    public enum CredentialType
    {
        /// <summary>
        /// Any places no limit on stored credential types.
        /// </summary>
        Any = 0x00,
        /// <summary>
        /// Will only allow for storage of legacy 
        /// credentials.
        /// </summary>
        Legacy = 0x01,
    }
}
