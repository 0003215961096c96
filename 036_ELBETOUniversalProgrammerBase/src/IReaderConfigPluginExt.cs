/*
 * Adds the hive file names and the credential counter flag to reader configuration plug-ins.
 */
namespace ELBETO.UniversalProgrammer.Base
{
    public interface IReaderConfigPluginExt
    {
        string[] AssociatedHiveFiles { get; }

        bool CredentialCounterRequired { get; }
    }
}
