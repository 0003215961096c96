using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using QuaroFen.Smartcard.CardEdge.Artemis;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// The encoder did not take the new admin keys; the old ones stay in force.
    /// </summary>
    public class ChangingSamAdminKeysFailedException : Exception
    {
        public ChangingSamAdminKeysFailedException(Exception innerException)
            : base("Changing the SAM admin keys failed.", innerException)
        {
        }
    }

    /// <summary>
    /// The SAM login of the current encoder for the current user (UserAuthentication). The login
    /// keys of each user and engine are kept in the SAM login store (ISamAuthManager); a user's
    /// keys are derived from the user's password and the engine ID.
    /// </summary>
    public class SamAuthentication
    {
        private const string ADMIN_USER = "admin";

        /// <summary>
        /// Asks the user for the encoder's admin keys (new ones, or the current ones).
        /// </summary>
        public static event PromptForAdminKeys PromptUserForAdminKeys;

        public static SamAuthentication CurrentSam { get; private set; }

        public ISamAuthManager SamAuthManager { get; private set; }
        public string ReaderName { get; private set; }

        /// <summary>
        /// The engine ID of the encoder's SAM; null when no encoder answers.
        /// </summary>
        public string EngineID { get; set; }

        public SamAuthenticationStatus Status { get; private set; }

        public SamAuthentication(ISamAuthManager samAuthManager, string readerName)
        {
            SamAuthManager = samAuthManager;
            ReaderName = readerName;
            EngineID = SamManager.GetSamEngineID(readerName);
        }

        public static void SetCurrentReader(ISamAuthManager samAuthManager, string readerName)
        {
            CurrentSam = new SamAuthentication(samAuthManager, readerName);
        }

        public bool Authenticate()
        {
            return Authenticate(null);
        }

        /// <summary>
        /// Logs the current user on to the SAM with the user's stored keys, or with keys derived from
        /// the password when none are stored yet (then stored). False without an encoder or user.
        /// </summary>
        public bool Authenticate(IWin32Window owner)
        {
            Status = SamAuthenticationStatus.Failed;
            UserCredential user = UserAuthentication.CurrentUser;
            if (string.IsNullOrEmpty(EngineID) || user == null)
            {
                Logging.Instance.LogEvent(this, TraceEventType.Warning, "No encoder SAM or no user to authenticate on reader {0}.", ReaderName);
                return false;
            }

            ISamAuthEntry entry = SamAuthManager.GetByEngineIdAndUserName(EngineID, user.Username);
            if (entry.IsNew)
            {
                string key = Helper.ByteArrayToHexString(BuildKeyFromPassword(user, EngineID));
                entry.AuthKey = key;
                entry.PrivacyKey = key;
                entry.SecureChannelKey = key;
            }

            try
            {
                using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(ReaderName))
                using (ArtemisSam sam = dispatcher.GetArtemisSam())
                {
                    ((SamWithSnmpSupport)sam).Login(user.Username, entry.AuthKey, entry.PrivacyKey);
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return false;
            }

            entry.Dirty = false;
            entry.Save();
            Status = user.Username.ToLower() == ADMIN_USER ? SamAuthenticationStatus.OverriddenAdminKeys : SamAuthenticationStatus.Unknown;
            return true;
        }

        public string GetSecureChannelKey()
        {
            return Authenticate() ? GetSecureChannelKeyPassive() : null;
        }

        /// <summary>
        /// The stored secure channel key of the current user, without logging on.
        /// </summary>
        public string GetSecureChannelKeyPassive()
        {
            UserCredential user = UserAuthentication.CurrentUser;
            if (user == null || string.IsNullOrEmpty(EngineID))
                return null;
            ISamAuthEntry entry = SamAuthManager.GetByEngineIdAndUserName(EngineID, user.Username);
            return entry.IsNew ? null : entry.SecureChannelKey;
        }

        /// <summary>
        /// The stored admin keys of this encoder, or null.
        /// </summary>
        public SnmpEncoderAdminKeys GetEncoderAdminKeysPassive()
        {
            if (string.IsNullOrEmpty(EngineID))
                return null;
            ISamAuthEntry entry = SamAuthManager.GetByEngineIdAndUserName(EngineID, ADMIN_USER);
            return entry.IsNew ? null : new SnmpEncoderAdminKeys { AuthKey = entry.AuthKey, PrivacyKey = entry.PrivacyKey, SecureChannelKey = entry.SecureChannelKey };
        }

        /// <summary>
        /// True when the encoder answers and no admin keys of its own are stored for it.
        /// </summary>
        public bool UnsecuredSamCheck()
        {
            return !string.IsNullOrEmpty(EngineID) && GetEncoderAdminKeysPassive() == null;
        }

        /// <summary>
        /// Asks for new admin keys, writes them to the SAM and stores them; throws
        /// ChangingSamAdminKeysFailedException when the SAM does not take them.
        /// </summary>
        public void ChangeAdminKeys()
        {
            SnmpEncoderAdminKeys keys;
            if (PromptUserForAdminKeys == null || !PromptUserForAdminKeys(true, out keys) || keys == null)
                return;
            try
            {
                using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(ReaderName))
                using (ArtemisSam sam = dispatcher.GetArtemisSam())
                {
                    ((SamWithSnmpSupport)sam).ChangeUserKeys(ADMIN_USER, keys.AuthKey, keys.PrivacyKey);
                }
            }
            catch (Exception ex)
            {
                throw new ChangingSamAdminKeysFailedException(ex);
            }
            ISamAuthEntry entry = SamAuthManager.GetByEngineIdAndUserName(EngineID, ADMIN_USER);
            entry.AuthKey = keys.AuthKey;
            entry.PrivacyKey = keys.PrivacyKey;
            entry.SecureChannelKey = keys.SecureChannelKey;
            entry.Save();
        }

        /// <summary>
        /// Re-derives the stored keys of the user from the new password, for every encoder of the
        /// user; the encoder at hand gets the new keys too.
        /// </summary>
        public void RollKeysNewUserPassword(UserCredential oldCredential, UserCredential newCredential)
        {
            foreach (ISamAuthEntry entry in SamAuthManager.ListByUser(oldCredential.Username))
            {
                string key = Helper.ByteArrayToHexString(BuildKeyFromPassword(newCredential, entry.EngineID));
                if (entry.EngineID == EngineID)
                {
                    using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(ReaderName))
                    using (ArtemisSam sam = dispatcher.GetArtemisSam())
                    {
                        ((SamWithSnmpSupport)sam).ChangeUserKeys(entry.Username, key, key);
                    }
                }
                else
                {
                    entry.Dirty = true;
                }
                entry.AuthKey = key;
                entry.PrivacyKey = key;
                entry.SecureChannelKey = key;
                entry.Save();
            }
        }

        /// <summary>
        /// A 16-byte key from the user's name, password and the engine ID.
        /// </summary>
        public static byte[] BuildKeyFromPassword(UserCredential credential, string engineID)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes((credential.Username ?? string.Empty).ToLower() + "\0" + credential.Password + "\0" + engineID));
                byte[] key = new byte[16];
                Array.Copy(hash, key, key.Length);
                return key;
            }
        }

        /// <summary>
        /// AES (CBC, PKCS7) keyed by the 32-byte hash; the IV is taken from the hash as well.
        /// </summary>
        public static RijndaelManaged GetRijndael(byte[] hash)
        {
            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.KeySize = 256;
            rijndael.Key = hash;
            byte[] iv = new byte[16];
            for (int i = 0; i < iv.Length; i++)
                iv[i] = (byte)(hash[i] ^ hash[i + 16]);
            rijndael.IV = iv;
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;
            return rijndael;
        }
    }
}
