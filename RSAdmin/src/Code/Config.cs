/*
 * Holds the application settings as an object that is serialized to XML and reached through a
 * lazily loaded static Instance. Paths for the config, offline tree and uploads log files are
 * built once from the startup directory and then cached. LoadFromFile deserializes the config file
 * only when its stored version matches the running product version. On a mismatch it deletes the
 * file, and either way it records the upgrade flag in UIContext. SaveToFile writes the current
 * object back to the same path.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace RS.Admin.Code
{
    [Serializable]
    public class Config
    {
        // Program dir
        private static string programDir = null;
        public static string ProgramDir
        {
            get
            {
                if (programDir == null)
                    programDir = Application.StartupPath;

                return programDir;
            }
        }
        
        // Config file name
        private static string configFileName = null;
        public static string ConfigFileName
        {
            get
            {
                // A backslash is inserted only when ProgramDir does not already end with one. For
                // example, "C:\App" becomes "C:\App\" plus the file name, while "C:\" is used as
                // it is.
                if(configFileName == null)                
                    configFileName = string.Format("{0}{1}{2}", ProgramDir, ProgramDir[ProgramDir.Length - 1] != '\\' ? "\\" : string.Empty, Consts.CONFIG_FILENAME);
                
                return configFileName;
            }            
        }

        private static string treeFileName = null;
        public static string TreeFileName
        {
            get
            {
                if (treeFileName == null)
                    treeFileName = string.Format("{0}{1}{2}", ProgramDir, ProgramDir[ProgramDir.Length - 1] != '\\' ? "\\" : string.Empty, Consts.OFFLINETREE_FILENAME);
                
                return treeFileName;
            }
        }

        private static string uploadLogFileName = null;
        public static string UploadLogFileName
        {
            get
            {
                if(uploadLogFileName==null)
                    uploadLogFileName = string.Format("{0}{1}{2}", ProgramDir, ProgramDir[ProgramDir.Length - 1] != '\\' ? "\\" : string.Empty, Consts.UPLOADSLOG_FILENAME);

                return uploadLogFileName;
            }
        }

        private static Config instance;
        public static Config Instance
        {
            get
            {
                // LoadFromFile returns null when the file is missing, unreadable or from another
                // version. In that case Instance returns null, and the next read tries loading
                // again.
                if (instance == null)
                    instance = LoadFromFile();

                return instance;
            }
            set
            {
                // Any assigned value, including null, is ignored; the instance is replaced with a
                // fresh default Config.
                instance = new Config();                
            }
        }

        private bool autologon;
        private bool autoRefresh;
        private bool dragConfirmDontAsk;
        private bool dragDefaultCopy;
        private AccountType accountType;
        public bool DragConfirmDontAsk
        {
            get { return dragConfirmDontAsk; }
            set { dragConfirmDontAsk = value; }
        }

        /// <summary>
        /// Of these four flags, only DragDefaultCopy starts as true.
        /// </summary>
        public Config()
        {
            autologon = false;
            autoRefresh = false;
            dragConfirmDontAsk = false;
            dragDefaultCopy = true;
        }

        public bool IsPremium
        {
            get { return accountType == AccountType.Premium; }
        }

        public AccountType AccountType
        {
            get
            {
                return accountType;
            }
            set
            {       
                accountType = value;
            }
        }

        private UserAccount premiumAccount = new UserAccount();
        public UserAccount PremiumAccount
        {
            get
            {
                return premiumAccount;
            }
            set
            {
                premiumAccount = value;            
            }
        }

        private UserAccount collectorAccount = new UserAccount();
        public UserAccount CollectorAccount
        {
            get
            {
                return collectorAccount;
            }
            set
            {
                collectorAccount = value;
            }
        }

        public bool DragDefaultCopy
        {
            get
            {
                return dragDefaultCopy;
            }
            set
            {
                dragDefaultCopy = value;
            }
        }

        public bool AutoRefresh
        {
            get
            {
                return autoRefresh;
            }
            set
            {
                autoRefresh = value;
            }
        }

        public bool Autologon
        {
            get
            {
                return autologon;
            }
            set
            {
                autologon = value;
            }
        }

        /// <summary>
        /// Starts as the running product version and can be overwritten through the setter.
        /// </summary>
        private string programVersion = Application.ProductVersion;
        public string ProgramVersion
        {
            get
            {
                return programVersion;
            }
            set
            {
                programVersion = value;
            }
        }

        /// <summary>
        /// Defaults to true, unlike the flags set in the constructor.
        /// </summary>
        private bool uploadsAppendLogs = true;
        public bool UploadsAppendLogs
        {
            get
            {
                return uploadsAppendLogs;
            }
            set
            {

                uploadsAppendLogs = value;
            }
        }

        public UserAccount GetCurrentAccount()
        {
            // Any account type other than Premium gets CollectorAccount.
            return (accountType == AccountType.Premium) ? PremiumAccount : CollectorAccount;
        }       


        /// <summary>
        /// Returns null if the file does not exist, if its version differs, or if any step fails.
        /// </summary>
        private static Config LoadFromFile()
        {
            if (File.Exists(ConfigFileName))
            {
                try
                {
                    string configXmlString = File.ReadAllText(ConfigFileName);

                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(configXmlString);

                    XmlNode versionNode = doc.SelectSingleNode(Consts.CONFIGFILE_VERSION_XPATH);
                    // A config file without a version node is treated as a version mismatch.
                    bool versionEqual = versionNode != null;
                    if (versionEqual)
                        versionEqual = Util.IsVersionEqual(versionNode.InnerText, Application.ProductVersion);

                    // This is set before deserializing, so the upgrade flag stays set even if the
                    // steps after it throw.
                    UIContext.newVersionUpgrade = !versionEqual;                    

                    // A matching version is deserialized and returned. A mismatched file is
                    // deleted, so the next load finds no file.
                    if (versionEqual)
                        return Util.DeserializeObjectFromXml(typeof(Config), new Type[] { }, configXmlString) as Config;
                    else
                        File.Delete(ConfigFileName);
                }
                catch (Exception ex)
                {
                    // Errors from reading, parsing, deserializing or deleting are logged and
                    // swallowed, so execution falls through to return null.
                    Util.DebugWrite("Config.LoadFromFile", ex);
                }
            }

            return null;
        }

        /// <summary>
        /// Overwrites any existing config file. Errors while writing are not caught and reach the
        /// caller.
        /// </summary>
        public void SaveToFile()
        {
            string configXmlString = Util.SerializeObjectToXml(typeof(Config), new Type[] { }, this);
            File.WriteAllText(ConfigFileName, configXmlString);            
        }
    }
}
