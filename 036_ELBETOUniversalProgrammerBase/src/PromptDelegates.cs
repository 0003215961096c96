/*
 * Callback signatures for prompting for SNMP admin keys and for unlocking a SAM. Their results
 * come back through out parameters.
 */
namespace ELBETO.UniversalProgrammer.Base
{
    public delegate bool PromptForAdminKeys(bool newKeys, out SnmpEncoderAdminKeys encoderAdminKeys);

    public delegate UnlockSamResult PromptToUnlockSam(ISamAuthManager samAuthManager, System.Collections.Generic.List<string> users, out UserCredential helpfulUser);
}
