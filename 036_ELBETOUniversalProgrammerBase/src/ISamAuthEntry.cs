/*
 * One SAM login record per engine and user name. It holds three keys and tracks whether it is new
 * or dirty.
 */
namespace ELBETO.UniversalProgrammer.Base
{
    public interface ISamAuthEntry
    {
        string EngineID { get; set; }
        string Username { get; set; }
        string AuthKey { get; set; }
        string PrivacyKey { get; set; }
        string SecureChannelKey { get; set; }

        bool IsNew { get; }

        bool Dirty { get; set; }

        void Load();
        void Save();
        void Delete();
    }
}
