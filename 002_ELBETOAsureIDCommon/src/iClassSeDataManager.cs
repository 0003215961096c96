/*
 * Gathers the iCLASS SE managers behind one IDataManager. The constructor builds each manager
 * once, and the properties hand out those same instances on every read. Work-order data is backed
 * by a SQLite file under the common application data folder, while the PIN and the admin-user key
 * come from the DA store. The work-order manager receives this object, so it can reach its sibling
 * managers through it. ConnectionString throws NotSupportedException on both get and set.
 */
using System;
using ELBETO.AsureID.AppData;
using static ELBETO.AsureID.AppData.DA;
using Config = ELBETO.AsureID.AppData.DA.Config;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core.ConfigCard;
using ELBETO.UniversalProgrammer.DataManager;

namespace ELBETO.AsureID.Common
{
    public class iClassSeDataManager : IDataManager
    {
        public const string SQLITE_DB_AID_NAME = "iCLASS_SE_Work_Order_Data.db";
        /// <summary>
        /// Static but not readonly. SQLITE_DB_AID_FULL_PATH is computed once from this field's
        /// initial value, so changing this field later does not change the full path.
        /// </summary>
        public static string SQLITE_DB_AID_PATH = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ELBETO Global\\Asure ID\\";
        public static string SQLITE_DB_AID_FULL_PATH = SQLITE_DB_AID_PATH + SQLITE_DB_AID_NAME;
        private const string FAKE_ENGINE_ID = "R@nD0Mne55";

        private readonly IDynamicWorkOrderDataManager _dynamicWorkOrderDataMan;
        private readonly IReaderConfigSetupManager _readerConfigSetupMan;
        private readonly IReaderConfigDataManager _readerConfigDataMan;
        private readonly IEncoderConfigDataManager _encoderConfigDataMan;
        private readonly ISamAuthManager _samAuthManager;
        private readonly IWorkOrderManager _workOrderManager;
        private readonly IKeyManager _keyManager;
        private readonly IFormatStore _formatManager;


        public iClassSeDataManager()
        {
            _samAuthManager = new iClassSeSamAuthManager();

            // The SQLite manager is kept only as a local; the dynamic work-order data manager is
            // its sole holder.
            var sqlDbMan = new SQLiteDataManager(SQLITE_DB_AID_FULL_PATH, null);

            // This is passed in while most fields are still unset. If the work-order manager's
            // constructor reads any property other than SamAuthManager, it gets null.
            _workOrderManager = new iClassSeWorkOrderManager(this);

            _keyManager = new iClassSeKeyManager();
            _readerConfigSetupMan = new XmlFileReaderConfigCardSetupMan();
            _readerConfigDataMan = new iClassSeReaderConfigDataManager();
            _encoderConfigDataMan = new iClassSeEncoderConfigDataManager();
            _dynamicWorkOrderDataMan = new SQLiteDynamicWorkOrderDataManager(sqlDbMan);
            _formatManager = new iClassSeFormatManager();
        }

        #region IDataManager Members

        public IWorkOrderManager WorkOrderManager {
            get { return _workOrderManager; }
        }

        public ISamAuthManager SamAuthManager {
            get { return _samAuthManager; }
        }

        public IKeyManager KeyManager {
            get { return _keyManager; }
        }

        public IReaderConfigSetupManager ReaderConfigSetupMan {
            get { return _readerConfigSetupMan; }
        }

        public IReaderConfigDataManager ReaderConfigDataMan {
            get { return _readerConfigDataMan; }
        }

        public IEncoderConfigDataManager EncoderConfigDataMan {
            get { return _encoderConfigDataMan; }
        }

        public IDynamicWorkOrderDataManager DynamicWorkOrderDataMan {
            get { return _dynamicWorkOrderDataMan; }
        }

        public IFormatStore FormatManager {
            get { return _formatManager; }
        }

        /// <summary>
        /// The connection string used to access the data
        /// </summary>
        public string ConnectionString {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// primary user's password, from the DB
        /// </summary>
        public byte[] PrimaryUserObfuscatedPassword {
            // Reads the user named admin and picks either its stored password or
            // TempPrimaryUserPwd. It then passes a credential built from those values and
            // FAKE_ENGINE_ID to SamAuthentication.BuildKeyFromPassword and returns the resulting
            // bytes.
            get {
                var adminUser = AppData.DA.User.Get("admin");
                //check to see if a temp primary user password
                //exists -- i.e. non-void primary user, non persisted
                var pwdToUse = adminUser.Password;
                // The temp password is used only while this flag is true; setting
                // TempPrimaryUserPwd alone changes nothing.
                if (this.UseTempPrimaryUserPwd)
                {
                    pwdToUse = this.TempPrimaryUserPwd;
                }
                var userAuthCredential = new UserCredential(adminUser.Name, pwdToUse,
                    100);
                return SamAuthentication.BuildKeyFromPassword(userAuthCredential, FAKE_ENGINE_ID);
            }
        }

        public int LocalMachinePIN {
            // Stored under the Config key LocalMachinePIN. The setter writes through immediately,
            // with no caching here.
            get { return Config.GetIntValue("LocalMachinePIN"); }
            set { Config.Update("LocalMachinePIN", value); }
        }

        public bool UseTempPrimaryUserPwd { get; set; }
        public string TempPrimaryUserPwd { private get; set; }

        #endregion
    }
}
