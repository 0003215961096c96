namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// Progress reports from code running in another app domain.
    /// </summary>
    public interface ICrossAppDomainProgressNotifier
    {
        void Notify(string message, uint percentComplete);
    }

    /// <summary>
    /// Objects handed between app domains as their XML text.
    /// </summary>
    public interface ICrossAppDomainXmlSerializable
    {
    }
}
