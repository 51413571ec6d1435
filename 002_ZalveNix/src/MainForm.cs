/*
 * Runs a setup wizard, and a silent command-line mode, that registers this machine with a
 * configured server and then passes the machine UUID and serial to
 * TDSvcCommunicator.MergeRegisterInfo. Main_Load collects state in a fixed order: install paths,
 * capability and client version from the registry; hardware identity through WMI; the server URL
 * and prior registration from the configuration profile; and, for the One capability, expiry data
 * from data.xml. It then either exits with a status code, runs autoregister, or shows the first
 * page. From then on curentPage drives two shared buttons: button1_Click steps back, and
 * button2_Click validates the current page, calls the server and advances, each time through
 * movePageTo, which swaps the page control and relabels the buttons. The static fields carry the
 * state that every step shares, so their values depend on Main_Load having run and on which pages
 * were passed through.
 */
using System;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using ZalveNix.Pages;
using System.Net;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Text;
using System.Xml;
using System.IO;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace ZalveNix
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Capability codes compared against the Capability registry value and sent to the server
        /// as "cap". An empty registry value is treated as Biz.
        /// </summary>
        public class ProdType
        {
            public const string One = "00001";
            public const string SMS_Melbetec = "01000";
            public const string Biz = "10000";
        }

        /// <summary>
        /// Exit codes for the checkreg switch. NOT_REGISTERED is 0 and REGISTERED is 1, chosen by
        /// whether the stored GUID is empty.
        /// </summary>
        private enum registration_status
        {
            NOT_REGISTERED,
            REGISTERED,
        }

        /// <summary>
        /// Exit codes for silent registration, numbered from 0: OK_SUCCEEDED 0, ERROR_NOT_BIZ 1,
        /// ERROR_INVALID_SERIAL 2, ERROR_NO_SERAIL_ON_SERVER 3, ERROR_NO_INTERNET_CONNECTION 4,
        /// ERROR_ALREADY_REGISTERED 5, ERROR_OTHER 6. Reordering the members changes the codes a
        /// calling process sees.
        /// </summary>
        private enum silent_result
        {
            OK_SUCCEEDED = 0,
            ERROR_NOT_BIZ,
            ERROR_INVALID_SERIAL,
            ERROR_NO_SERAIL_ON_SERVER,
            ERROR_NO_INTERNET_CONNECTION,
            ERROR_ALREADY_REGISTERED,
            ERROR_OTHER,
        }

        /// <summary>
        /// Integer values are compared with the subsc_status the server returns. NONE (0) means no
        /// subscription, and PAUSED (2) and CANCELLED (3) are the values the Confirmation step acts
        /// on.
        /// </summary>
        public enum subscription_status
        {
            NONE,
            ON_GOING,
            PAUSED,
            CANCELLED,
            UNREGISTERED
        }

        /// <summary>
        /// Wizard steps. curentPage holds one of them, and both button handlers switch on it. Other
        /// has no case in either handler, so clicks while it is current do nothing.
        /// </summary>
        public enum WizPage
        {
            Status,
            Welcome,
            EULA,
            SmartConnect,
            Registration,
            userReg,
            Thankyou,
            About,
            Confirmation,
            Other,
            SerialReg
        }

        /// <summary>
        /// True when the GUID entry in the configuration profile is non-empty. It is decided once,
        /// in Main_Load.
        /// </summary>
        private bool isRegistered;
        /// <summary>
        /// Set in Main_Load when the agent executable at a fixed path exists and its file major
        /// version is at least 4. It decides whether the SmartConnect page follows registration.
        /// </summary>
        private bool supportISCT;

        /// <summary>
        /// UUID from Win32_ComputerSystemProduct. It is sent to the server both as guid and as
        /// machineuuid, and passed to MergeRegisterInfo.
        /// </summary>
        public static string uuid = "";
        static string vendorName = "";
        /// <summary>
        /// Filled first from the Win32_ComputerSystemProduct Name, then overwritten by the
        /// Win32_ComputerSystem Model if that query returns an instance.
        /// </summary>
        public static string modelName = "";
        /// <summary>
        /// CSName from Win32_OperatingSystem, sent as pcname on registration.
        /// </summary>
        public static string hostName = "";
        /// <summary>
        /// Starts as the LicenseKey profile value. The Confirmation step replaces it with the
        /// server's serial_key, and the SerialReg step with the typed 8-character serial.
        /// </summary>
        public static string serialNumber = "";
        public static string emailAddress = "";
        public static string accountPass = "";
        /// <summary>
        /// True when both license key boxes on the Registration page are empty; in that case no
        /// license check is made.
        /// </summary>
        public static bool trial = false;

        /// <summary>
        /// Base address read from the profile. Every request path is appended to it, and
        /// IsInternetConnected sends a HEAD request to it as it stands.
        /// </summary>
        public static string serverURL = "";
        /// <summary>
        /// The two Registration boxes joined without a separator, so "ABCD" and "EFGH" give
        /// "ABCDEFGH". An empty value means trial. It is sent as license_key and as licenseid.
        /// </summary>
        public static string license_key = "";

        /// <summary>
        /// BIOS serial and SMBIOS version, sent as exid1 and biosver on registration.
        /// </summary>
        public static string biosSerial = "";
        public static string biosVer = "";

        /// <summary>
        /// FileVersion of the service executable under path, sent as version on registration.
        /// </summary>
        public static string clientVersion = "";

        /// <summary>
        /// Expiry text kept exactly as read, either from data.xml at startup or from the server's
        /// expiration element. It is parsed as a date only in the Confirmation step.
        /// </summary>
        public static string expireDate = "";
        public static string capability = "";

        /// <summary>
        /// Install directories from the registry. They are joined to file names by plain
        /// concatenation, so each value must end in a separator.
        /// </summary>
        public static string path = "";
        public static string path_Tool = "";

        /// <summary>
        /// Per-machine data folder under CommonApplicationData. It ends in a backslash so DATA_FILE
        /// can be appended directly.
        /// </summary>
        public static string DATA_PATH = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\CalnoRex\\TrustDelete\\";
        public const string DATA_FILE = "data.xml";
        /// <summary>
        /// Profile name passed to the NativeMethods profile readers.
        /// </summary>
        public const string CONFIG_INI = "____01";

        /// <summary>
        /// Mirrors subsc_status != 0 wherever subsc_status is set from a file or a server reply.
        /// </summary>
        public static bool subscribe = false;

        public static int subsc_status = 0;

        /// <summary>
        /// Set from command-line switches in Main_Load and read later by the navigation handlers
        /// and the closing handler.
        /// </summary>
        public bool skipEULA;
        public bool reboot;

        /// <summary>
        /// Switch flags read only by Main_Load's start decision and by autoregister. autoregist
        /// runs silent registration, noisct stops the tool from being launched, and checkregist
        /// only reports state through the exit code.
        /// </summary>
        private bool autoregist;
        private bool noisct;
        private bool checkregist;

        /// <summary>
        /// Set in the Confirmation step when there is no subscription and the parsed expiry date is
        /// before today.
        /// </summary>
        public static bool IsExpired = false;

        /// <summary>
        /// Starts as Other, which neither button handler acts on, until Main_Load calls movePageTo.
        /// </summary>
        private WizPage curentPage = WizPage.Other;

        /// <summary>
        /// Each page control is created once and reused. movePageTo only removes and re-adds these
        /// instances, so text typed on a page survives going back and forth.
        /// </summary>
        private Pages.Status pg_Status = new Pages.Status();
        private Pages.Welcome pg_Welcome = new Pages.Welcome();
        private Pages.SmartConnect pg_SmartConnect = new Pages.SmartConnect();
        private Pages.EULA pg_EULA = new Pages.EULA();
        private Pages.Registration pg_Registration = new Pages.Registration();
        private Pages.Thankyou pg_Thankyou = new Pages.Thankyou();
        private Pages.About pg_About = new Pages.About();
        private Pages.UserReg pg_UserReg = new Pages.UserReg();
        private Pages.Confirmation pg_Confirmation = new Pages.Confirmation();
        private Pages.SerialReg pg_SerialReg = new Pages.SerialReg();

        /// <summary>
        /// The raw box texts are kept so the Confirmation page can show them with a hyphen between
        /// them.
        /// </summary>
        public string license_key_high = "";
        public string license_key_low = "";

        public MainForm()
        {
            InitializeComponent();

            // Wires the EULA checkbox before any page is shown, so button2 follows agreement from
            // the first visit. The ServicePointManager setting that follows applies to the whole
            // process, so it also covers every WebClient and HttpWebRequest created later.
            pg_EULA.cb_Agree.CheckedChanged += new EventHandler(cb_Agree_CheckedChanged);

            //これを入れないと接続時に400 bad Requestが発生する
            System.Net.ServicePointManager.Expect100Continue = false;

        }

        /// <summary>
        /// Keeps button2 enabled exactly when the agreement box is checked. It also runs when code
        /// changes Checked, as both button handlers do right after moving to the EULA page.
        /// </summary>
        private void cb_Agree_CheckedChanged(object sender, EventArgs e)
        {
            if (this.pg_EULA.cb_Agree.Checked)
                button2.Enabled = true;
            else
                button2.Enabled = false;

        }
        #region Form action

        /// <summary>
        /// Gathers all shared state first and only then picks the start path. The serial and GUID
        /// must already be read from the profile, because the status exit and autoregister rely on
        /// them.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {

            string exePath = "";

            string tdRegKey;
            string toolRegKey;

            // On 64-bit Windows the keys are read under Wow6432Node, the 32-bit view. Both keys
            // must exist under HKLM, because OpenSubKey returns null for a missing key and the
            // GetValue calls on it would then throw.
            if (Environment.Is64BitOperatingSystem)
            {
                // 64bit
                tdRegKey = "Software\\Wow6432Node\\CalnoRex\\TrustDelete";
                toolRegKey = "Software\\Wow6432Node\\CalnoRex\\TrustDeleteTools";
            }
            else
            {
                tdRegKey = "Software\\CalnoRex\\TrustDelete";
                toolRegKey = "Software\\CalnoRex\\TrustDeleteTools";

            }


            RegistryKey rk = Registry.LocalMachine.OpenSubKey(tdRegKey);
            path = (string)rk.GetValue("Path");
            // An absent or empty Capability value becomes Biz, so such an install takes the
            // serial-only registration path.
            capability = (string)rk.GetValue("Capability");
            if (string.IsNullOrEmpty(capability))
                capability = MainForm.ProdType.Biz;

            rk.Close();

            //ツールのインストールディレクトリ取得
            RegistryKey rkTool = Registry.LocalMachine.OpenSubKey(toolRegKey);
            path_Tool = (string)rkTool.GetValue("INSTALLDIR");


            rkTool.Close();

            // path is joined without a separator, so the registry value must end with one.
            // GetVersionInfo throws FileNotFoundException if the executable is missing.
            exePath = path + "TDSvc.exe";

            FileVersionInfo fi1 = FileVersionInfo.GetVersionInfo(exePath);

            clientVersion = fi1.FileVersion;

            // Only One and Biz change the title and logo. Any other capability, SMS_Melbetec
            // included, keeps the designer defaults.
            switch (capability)
            {
                case MainForm.ProdType.One:
                    this.Text = "TRUST DELETE One";
                    this.pictureBox_logo.Image = Properties.Resources.logo_td;

                    break;
                case MainForm.ProdType.Biz:
                    this.Text = "TRUST DELETE Biz";
                    this.pictureBox_logo.Image = Properties.Resources.logo_TDBiz;
                    break;
                default:
                    break;
            }


            // GetCommandLineArgs returns the program name first, and every element is lowercased
            // and searched by substring. So "/SkipEULA", "-skipeula" and "--skipeula" all set the
            // same flag. The flags are independent and can be combined.
            string[] args = Environment.GetCommandLineArgs();

            foreach (string s in args)
            {
                if (s.ToLower().Contains("-skipeula") || s.ToLower().Contains("/skipeula"))
                    skipEULA = true;

                if (s.ToLower().Contains("-reboot") || s.ToLower().Contains("/reboot"))
                    reboot = true;

                if (s.ToLower().Contains("-autoreg") || s.ToLower().Contains("/autoreg"))
                    autoregist = true;

                if (s.ToLower().Contains("-noisct") || s.ToLower().Contains("/noisct"))
                    noisct = true;

                if (s.ToLower().Contains("-checkreg") || s.ToLower().Contains("/checkreg"))
                    checkregist = true;

            }

            // Each query keeps the values of the last instance it returns. Only
            // ManagementException is caught: a WMI error shows a message and leaves the identity
            // strings not yet reached at their earlier values, which are empty at first.
            try
            {
                ManagementObjectSearcher computerItems =
                    new ManagementObjectSearcher("root\\CIMV2",
                        "SELECT * FROM Win32_ComputerSystemProduct");

                foreach (ManagementObject computerItem in computerItems.Get())
                {
                    uuid = computerItem["UUID"].ToString();
                    vendorName = computerItem["Vendor"].ToString();
                    modelName = computerItem["Name"].ToString();

                }

                ManagementObjectSearcher hostnameItems =
                    new ManagementObjectSearcher("root\\CIMV2",
                        "SELECT * FROM Win32_OperatingSystem");

                foreach (ManagementObject hostnameItem in hostnameItems.Get())
                {
                    hostName = hostnameItem["CSName"].ToString();
                }

                ManagementObjectSearcher biosItems =
                    new ManagementObjectSearcher("root\\CIMV2",
                        "SELECT * FROM Win32_BIOS");

                foreach (ManagementObject biosItem in biosItems.Get())
                {
                    biosSerial = biosItem["SerialNumber"].ToString();
                    biosVer = biosItem["SMBIOSBIOSVersion"].ToString();
                }

                // Runs after the product query, so the Model found here replaces the product Name
                // in modelName.
                ManagementObjectSearcher modelItems =
                    new ManagementObjectSearcher("root\\CIMV2",
                        "SELECT * FROM Win32_ComputerSystem");

                foreach (ManagementObject modelItem in modelItems.Get())
                {
                    modelName = modelItem["Model"].ToString();
                }

            }
            catch (ManagementException err)
            {
                System.Windows.Forms.MessageBox.Show(
                    Properties.Resources.ERROR_WMI + err.Message);
            }

            // Each profile read passes its buffer's Capacity as the size. That is 64 for the URL
            // and GUID buffers, and 16 (the default for new StringBuilder()) for the others.
            StringBuilder server_url = new StringBuilder(64);
            NativeMethods.TDGetPrivateProfileString("Server", "ServerRoot1", "",
                server_url, (uint)server_url.Capacity, CONFIG_INI);
            serverURL = server_url.ToString();

            // This local license_key hides the static field of the same name for the rest of
            // Main_Load, so the static field is not changed here.
            StringBuilder license_key = new StringBuilder();
            NativeMethods.TDGetPrivateProfileString("Regist", "LicenseKey", "",
                license_key, (uint)license_key.Capacity, "____01");

            uint polling_interval = NativeMethods.TDGetPrivateProfileInt("Agent", "PollingInterval", 0, CONFIG_INI);

            StringBuilder setting_name = new StringBuilder();
            NativeMethods.TDGetPrivateProfileString("Agent", "SettingName", "",
                setting_name, (uint)setting_name.Capacity, CONFIG_INI);

            StringBuilder agent_guid = new StringBuilder(64);
            NativeMethods.TDGetPrivateProfileString("Regist", "GUID", "",
                agent_guid, (uint)agent_guid.Capacity, CONFIG_INI);

            // serialNumber starts from the same LicenseKey entry, and autoregister validates this
            // value as its serial.
            StringBuilder serial_key = new StringBuilder();
            NativeMethods.TDGetPrivateProfileString("Regist", "LicenseKey", "",
                serial_key, (uint)serial_key.Capacity, "____01");
            serialNumber = serial_key.ToString();

            // Registration state rests only on whether the GUID entry is non-empty.
            if (agent_guid.ToString() == "")
                isRegistered = false;
            else
                isRegistered = true;

            // The agent path is fixed. The tool counts as supported only when the file exists and
            // its major version is 4 or higher: version 4.0 qualifies, 3.9 does not.
            exePath = "C:\\Program Files\\Intel\\Intel(R) Smart Connect Technology Agent\\iSCTAgent.exe";

            //ファイルが存在しない場合はISCT未使用
            if (System.IO.File.Exists(exePath))
            {
                fi1 = FileVersionInfo.GetVersionInfo(exePath);
                if (fi1.FileMajorPart >= 4)
                    supportISCT = true;
                else
                    supportISCT = false;
            }
            else
                supportISCT = false;

            // data.xml is read only for the One capability. Other installs keep expireDate and the
            // subscription fields at their defaults.
            if (capability == ProdType.One)
            {
                if (System.IO.File.Exists(DATA_PATH + DATA_FILE))
                {
                    XmlDocument xDoc = new XmlDocument();
                    // A null resolver means DTDs or external entities referenced by the file are
                    // not fetched.
                    xDoc.XmlResolver = null;
                    try
                    {
                        //XmlDocumentにdata.xmlを読み込む

                        xDoc.Load(DATA_PATH + DATA_FILE);

                        // Each child of the root repeats the same document-wide lookup of the
                        // first license and subsc_status elements. The result is therefore the
                        // same for one child or many, and a root with no children leaves the
                        // values unchanged.
                        foreach (XmlElement root in xDoc.DocumentElement)
                        {

                            //xDoc.DocumentElement一段目のタグ情報を取得する↓
                            XmlElement element = root;


                            expireDate = xDoc.GetElementsByTagName("license")[0].InnerText;

                            // TryParse writes 0 for a non-numeric value, which also clears
                            // subscribe.
                            int.TryParse(xDoc.GetElementsByTagName("subsc_status")[0].InnerText, out subsc_status);
                            if (subsc_status == 0)
                                subscribe = false;
                            else
                                subscribe = true;

                        }
                    }
                    catch (XmlException err)
                    {
                        // An empty or malformed file clears expireDate but leaves the subscription
                        // fields as they were.
                        string errstr = err.Message;
                        //読み込むファイルが空だった場合
                        expireDate = "";
                    }
                    catch (NullReferenceException)
                    {
                        //古いdata.xmlの場合にnullが返却されるので対処
                        subscribe = false;
                        // A file without one of the tags throws, because the node list indexer
                        // returns null for a missing element. A license value read before the
                        // failure stays in expireDate.
                        subsc_status = 0;
                    }
                }

            }

            // checkreg takes precedence over autoreg. If registered: checkreg exits with 1,
            // autoreg exits with 5, otherwise the Status page opens. If not registered: checkreg
            // exits with 0, autoreg runs silent registration, otherwise the Welcome page opens.
            // Any exit here happens before the window is shown.
            if (isRegistered == true)
            {
                if (checkregist == true)
                    Environment.Exit((int)registration_status.REGISTERED);

                else if (autoregist == true)
                    Environment.Exit((int)silent_result.ERROR_ALREADY_REGISTERED);
                else
                    movePageTo(WizPage.Status);

            }
            else
            {
                if (checkregist == true)
                    Environment.Exit((int)registration_status.NOT_REGISTERED);
                else if (autoregist == true)
                    autoregister();
                else
                    movePageTo(WizPage.Welcome);

            }

        }

        /// <summary>
        /// Back button. Only pages with a previous step have a case, and each one goes through
        /// movePageTo so the button labels and enabling follow the target page.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            switch (curentPage)
            {
                case WizPage.EULA:
                    movePageTo(WizPage.Welcome);
                    break;

                // Going back to EULA re-checks the agreement box after the move, and the checkbox
                // handler then enables button2. Registration is reached from EULA only after
                // agreeing.
                case WizPage.Registration:
                    if (skipEULA)
                        movePageTo(WizPage.Welcome);
                    else
                    {
                        movePageTo(WizPage.EULA);
                        pg_EULA.cb_Agree.Checked = true;
                    }
                    break;


                case WizPage.userReg:
                    movePageTo(WizPage.Registration);

                    break;

                case WizPage.Confirmation:
                    movePageTo(WizPage.userReg);

                    break;
                // SerialReg is reached from Welcome for Biz installs, so back returns there.
                case WizPage.SerialReg:
                    movePageTo(WizPage.Welcome);

                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Next button. Each case validates the current page and calls movePageTo only on success,
        /// so an early break leaves the user on the same page to correct their input.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            switch (curentPage)
            {
                case WizPage.Status:
                    movePageTo(WizPage.About);

                    break;
                case WizPage.About:
                    movePageTo(WizPage.Status);

                    break;

                // Reachability is checked before leaving Welcome. Biz goes straight to SerialReg,
                // skipping EULA and key entry. Other installs go to EULA unless skipEULA is set.
                case WizPage.Welcome:
                    if (!IsInternetConnected())
                    {

                        System.Windows.Forms.MessageBox.Show(
                            Properties.Resources.ERROR_NoInternetConnection,
                            Properties.Resources.ERROR,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        break;

                    }
                    else
                    {
                        if (capability == ProdType.Biz)
                            movePageTo(WizPage.SerialReg);

                        else if (skipEULA)
                            movePageTo(WizPage.Registration);

                        else
                        {
                            movePageTo(WizPage.EULA);
                            // The box is cleared after the move so each fresh visit needs
                            // agreement again; if it was checked, the checkbox handler then
                            // disables button2.
                            pg_EULA.cb_Agree.Checked = false;
                        }
                    }

                    break;


                case WizPage.EULA:
                    movePageTo(WizPage.Registration);

                    break;

                // Three server steps span the wizard: licensechk with req 9 here, then
                // regmailpwchk with req 10 and register with req 1 in the Confirmation step.
                case WizPage.Registration:

                    license_key_high = this.pg_Registration.tb_serialHigh.Text;
                    license_key_low = this.pg_Registration.tb_serialLow.Text;

                    // Both boxes empty means a trial. Otherwise the joined key is checked with the
                    // server before moving on.
                    license_key = license_key_high + license_key_low;
                    if (license_key == "")
                    {
                        trial = true;
                    }
                    else
                    {
                        trial = false;

                        //入力した登録キーのチェック
                        string url = serverURL + "/agent/licensechk";

                        // Posts req and license_key as form fields. A WebException shows its
                        // message and keeps the user on this page.
                        string reqType = "9";

                        WebClient wc = new WebClient();

                        wc.Proxy = WebRequest.GetSystemWebProxy();
           
                        System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();

                        parameters.Add("req", reqType);
                        parameters.Add("license_key", license_key);

                        byte[] resByte = null;

                        try
                        {
                            resByte = wc.UploadValues(url, parameters);
                        }
                        catch (WebException ex)
                        {
                            //サーバーからの応答に異常がある場合
                            System.Windows.Forms.MessageBox.Show(
                            ex.Message,
                            Properties.Resources.ERROR,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                            break;

                        }

                        wc.Dispose();

                        // The reply is parsed as XML and only the document's whole InnerText is
                        // compared. Exactly "false" rejects the key; any other text is accepted.
                        string resStr = Encoding.UTF8.GetString(resByte);

                        XmlDocument xd1 = new XmlDocument();
                        xd1.XmlResolver = null;
                        xd1.LoadXml(resStr);

                        if (xd1.InnerText == "false")
                        {
                            System.Windows.Forms.MessageBox.Show(
                                Properties.Resources.ERROR_LicenseInvalid,
                                Properties.Resources.ERROR,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            break;
                        }

                    }

                    // Trial users and accepted keys both continue to account entry.
                    movePageTo(WizPage.userReg);
                    break;

                // Checks run in this order: address format, address repeated, password repeated,
                // password length. The first failure shows its message and stops.
                case WizPage.userReg:

                    string mailAddress = this.pg_UserReg.textBox1.Text;
                    string mailAddress2 = this.pg_UserReg.textBox4.Text;
                    string password = this.pg_UserReg.textBox2.Text;
                    string password2 = this.pg_UserReg.textBox3.Text;

                    if (string.IsNullOrEmpty(mailAddress) || !Regex.IsMatch(mailAddress,
                    @"^(?("")(""[^""]+?""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
                    @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9]{2,17}))$",
                    RegexOptions.IgnoreCase))
                    {
                        System.Windows.Forms.MessageBox.Show(
                            Properties.Resources.ERROR_eMailFormatInvalid,
                            Properties.Resources.ERROR,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        break;
                        
                    }

                    if (mailAddress != mailAddress2)
                    {
                        System.Windows.Forms.MessageBox.Show(
                            Properties.Resources.ERROR_eMailNotMatch,
                            Properties.Resources.ERROR,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        break;
                    }

                    if (password != password2)
                    {
                        System.Windows.Forms.MessageBox.Show(
                            Properties.Resources.ERROR_PasswordNotMatch,
                            Properties.Resources.ERROR,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        break;
                    }

                    // Length must be 4 to 32 inclusive: "abc" fails and "abcd" passes.
                    if (password.Length < 4 || password.Length > 32)
                    {
                        System.Windows.Forms.MessageBox.Show(
                            Properties.Resources.ERROR_PasswordLengthInvalid,
                            Properties.Resources.ERROR,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        break;
                    }


                    // These are stored only after every check passes; the Confirmation step then
                    // shows and sends them.
                    emailAddress = mailAddress;
                    accountPass = password;

                    movePageTo(WizPage.Confirmation);

                    break;
                // Sends the collected key, address, password and machine UUID. If the post fails,
                // the handler returns and the page stays as it is.
                case WizPage.Confirmation:

                    string url1 = serverURL + "/agent/regmailpwchk";
  
                    string reqType1 = "10";

                    WebClient wc1 = new WebClient();

                    wc1.Proxy = WebRequest.GetSystemWebProxy();

                    System.Collections.Specialized.NameValueCollection parameters1 = new System.Collections.Specialized.NameValueCollection();

                    parameters1.Add("req", reqType1);
                    parameters1.Add("license_key", license_key);
                    parameters1.Add("email", emailAddress);
                    parameters1.Add("password", accountPass);
                    parameters1.Add("guid", uuid);

                    byte[] resByte1 = null;

                    try
                    {
                        resByte1 = wc1.UploadValues(url1, parameters1);
                    }
                    catch (WebException ex)
                    {
                        //サーバーからの応答に異常がある場合
                        System.Windows.Forms.MessageBox.Show(
                        ex.Message,
                        Properties.Resources.ERROR,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                        return;
                       

                    }

                    wc1.Dispose();
                    // Cleared because the same collection is reused for the register call.
                    // NameValueCollection.Add on an existing key appends, so leftover fields would
                    // be sent as joined values such as "10,1".
                    parameters1.Clear();

                    string resStr1 = Encoding.UTF8.GetString(resByte1);

                    XmlDocument xd2 = new XmlDocument();
                    xd2.XmlResolver = null;
                    xd2.LoadXml(resStr1);

                    // Reply texts: "false" and "not_new_license" send the user back to account
                    // entry, while "different_License" and "not_trial" send them back to key
                    // entry. Any other text is treated as success, and serial_key and expiration
                    // are read from it.
                    if (xd2.InnerText == "false")
                    {
                        System.Windows.Forms.MessageBox.Show(Properties.Resources.ERROR_PasswordInvalid,
                            Properties.Resources.ERROR,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        movePageTo(WizPage.userReg);
                        break;
                    }
                    else if (xd2.InnerText == "different_License")
                    {
                        System.Windows.Forms.MessageBox.Show(Properties.Resources.ERROR_LicenseUsebyOthers,
                          Properties.Resources.ERROR,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
                        
                        movePageTo(WizPage.Registration);
                        break;
                    }
                    else if (xd2.InnerText == "not_new_license")
                    {
                        System.Windows.Forms.MessageBox.Show(Properties.Resources.ERROR_PasswordInvalid,
                        Properties.Resources.ERROR,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                        movePageTo(WizPage.userReg);

                        break;
                    }
                    else if (xd2.InnerText == "not_trial")
                    {
                        System.Windows.Forms.MessageBox.Show(Properties.Resources.ERROR_NoTrial,
                        Properties.Resources.ERROR,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                        movePageTo(WizPage.Registration);

                        break;
                    }

                    serialNumber = xd2.GetElementsByTagName("serial_key")[0].InnerText;
                    expireDate = xd2.GetElementsByTagName("expiration")[0].InnerText;
                    try
                    {
                        // A reply without subsc_status makes the node list indexer return null,
                        // which throws here. That case counts as 0, meaning no subscription.
                        subsc_status = int.Parse(xd2.GetElementsByTagName("subsc_status")[0].InnerText);
                    }
                    catch (NullReferenceException )
                    {
                        //古いデータの場合は存在せずnullが返却されるので0=非申込みとする
                        subsc_status = 0;
                    }

                    // With a subscription, CANCELLED (3) sends the user back to key entry and
                    // PAUSED (2) asks whether to continue. Other nonzero values go on to
                    // registration.
                    if (subsc_status != 0)
                    {
                        subscribe = true;
                        if(subsc_status == (int)subscription_status.CANCELLED)
                        {
                            System.Windows.Forms.MessageBox.Show(Properties.Resources.ERROR_LicenseCanceled,
                            Properties.Resources.ERROR,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                            movePageTo(WizPage.Registration);

                            break;
                        }
                        else if(subsc_status == (int)subscription_status.PAUSED)
                        {
                            DialogResult resuRet = System.Windows.Forms.MessageBox.Show(Properties.Resources.WARNING_LicensePaused,
                            Properties.Resources.WARNING,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning);
                            if (resuRet == System.Windows.Forms.DialogResult.No)
                            {
                                movePageTo(WizPage.Registration);
                                break;
                            }

                        }

                    }
                    else
                    {
                        // Without a subscription, the expiry date decides. TryParse leaves
                        // DateTime.MinValue when the text does not parse, and that is before
                        // today, so an empty or unreadable date is treated as expired and the user
                        // is asked.
                        DateTime exDate;
                        DateTime.TryParse(expireDate, out exDate);
                        subscribe = false;
                        if (exDate < DateTime.Today)
                        {
                            IsExpired = true;
                            DialogResult resuRet = System.Windows.Forms.MessageBox.Show(Properties.Resources.WARNING_LicenseExpired,
                            Properties.Resources.WARNING,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning
                            );
                            if (resuRet == System.Windows.Forms.DialogResult.No)
                            {
                                movePageTo(WizPage.Registration);
                                break;
                            }

                        }
                        else
                            IsExpired = false;
                    }

                    // Registers the machine, with retry "0" on the first attempt. The collection
                    // was cleared above, so these are its only fields.
                    reqType1 = "1";
                    string retry = "0";

                    url1 = serverURL + "/agent/register";

                    wc1 = new WebClient();

                    wc1.Proxy = WebRequest.GetSystemWebProxy();



                    parameters1.Add("req", reqType1);
                    parameters1.Add("guid", uuid);
                    parameters1.Add("licensekey", serialNumber);
                    parameters1.Add("retry", retry);
                    parameters1.Add("pcname", hostName);
                    parameters1.Add("version", clientVersion);
                    parameters1.Add("machineuuid", uuid);
                    parameters1.Add("exid1", biosSerial);
                    parameters1.Add("biosver", biosVer);
                    parameters1.Add("model", modelName);
                    parameters1.Add("cap", capability);
                    parameters1.Add("licenseid", license_key);

                    resByte1 = null;

                    try
                    {
                        resByte1 = wc1.UploadValues(url1, parameters1);
                    }
                    catch (WebException ex)
                    {
                        //サーバーからの応答に異常がある場合
                        HttpWebResponse hWebResponse = ex.Response as HttpWebResponse;
                        // 402 Payment Required shows the expiry text with the stored date and
                        // returns to key entry. 409 Conflict asks whether to register anyway and,
                        // on Retry, resends the same fields with retry "1". Any other failure
                        // shows the exception text and stays on this page.
                        if (hWebResponse != null && hWebResponse.StatusCode == HttpStatusCode.PaymentRequired)
                        {
                           System.Windows.Forms.MessageBox.Show(
                               Properties.Resources.ERROR_LicenseExipred + expireDate
                               );
                            wc1.Dispose();
                            movePageTo(WizPage.Registration);
                            break;
                        }

                        if (hWebResponse != null && hWebResponse.StatusCode == HttpStatusCode.Conflict)
                        {

                            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(
                            Properties.Resources.WARNING_SystemRegistered,
                            Properties.Resources.WARNING,
                            MessageBoxButtons.RetryCancel,
                            MessageBoxIcon.Warning);

                            if (result == System.Windows.Forms.DialogResult.Retry)
                            {
                                retry = "1";

                                // Cleared first so retry is sent as "1" rather than the appended
                                // "0,1".
                                parameters1.Clear();

                                parameters1.Add("req", reqType1);
                                parameters1.Add("guid", uuid);
                                parameters1.Add("licensekey", serialNumber);
                                parameters1.Add("retry", retry);
                                parameters1.Add("pcname", hostName);
                                parameters1.Add("version", clientVersion);
                                parameters1.Add("machineuuid", uuid);
                                parameters1.Add("exid1", biosSerial);
                                parameters1.Add("biosver", biosVer);
                                parameters1.Add("model", modelName);
                                parameters1.Add("cap", capability);
                                parameters1.Add("licenseid", license_key);

                                resByte1 = null;

                                try
                                {
                                    resByte1 = wc1.UploadValues(url1, parameters1);
                                }
                                catch (WebException ex1)
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                    ex1.Message,
                                    Properties.Resources.ERROR,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);

                                    break;
                                }
                            }
                            else
                            {
                                movePageTo(WizPage.Registration);
                                break;
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(
                            ex.Message,
                            Properties.Resources.ERROR,
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);

                            wc1.Dispose();
                            break;
                        }


                    }

                    wc1.Dispose();

                    // Reached after a successful first post or a successful retry; resByte1 holds
                    // that reply.
                    string resStr2 = Encoding.UTF8.GetString(resByte1);

                    XmlDocument xd3 = new XmlDocument();
                    xd3.XmlResolver = null;
                    xd3.LoadXml(resStr2);

                    // A whole-text reply of "usedkey" means the key is already taken and sends the
                    // user back to key entry.
                    if (xd3.InnerText == "usedkey")
                    {
                        System.Windows.Forms.MessageBox.Show(Properties.Resources.ERROR_LicenseUsed,
                            Properties.Resources.ERROR,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        movePageTo(WizPage.Registration);
                        break;
                    }
                    // Local registration runs only after the server has accepted the machine,
                    // using the UUID and the serial the server returned.
                    TDSvcCommunicator tdsvc = new TDSvcCommunicator();
                    tdsvc.MergeRegisterInfo(uuid, serialNumber);

                    //data.xmlファイルを作成
                    DirectoryInfo dataDir = new DirectoryInfo(DATA_PATH);
                    if (!Directory.Exists(DATA_PATH))
                    {
                        dataDir.Create();
                    }
                    // Writes a root element holding license (the expiry text) and subsc_status.
                    // This is the same layout saveData writes and Main_Load reads back, and it
                    // replaces any earlier file.
                    XmlDocument xD = new XmlDocument();
                    XmlDeclaration xDec = xD.CreateXmlDeclaration("1.0", "UTF-8", null);
                    XmlElement xRoot = xD.CreateElement("root");

                    xD.AppendChild(xDec);
                    xD.AppendChild(xRoot);


                    XmlElement xml_tag = xD.CreateElement("license");
                    xml_tag.InnerText = expireDate;
                    xRoot.AppendChild(xml_tag);

                    xml_tag = xD.CreateElement("subsc_status");
                    xml_tag.InnerText = subsc_status.ToString();
                    xRoot.AppendChild(xml_tag);


                    xD.Save(DATA_PATH + DATA_FILE);

                    // With the reboot switch set, an allow rule granting the current user full
                    // control is added to data.xml's access list.
                    if (reboot == true)
                    {
                        System.Security.AccessControl.FileSystemAccessRule rule = new System.Security.AccessControl.FileSystemAccessRule(new System.Security.Principal.NTAccount(Environment.UserName), System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
                        System.Security.AccessControl.FileSecurity security = System.IO.File.GetAccessControl(DATA_PATH + DATA_FILE);
                        security.AddAccessRule(rule);
                        System.IO.File.SetAccessControl(DATA_PATH + DATA_FILE, security);

                    }

                    // The ISCT page is offered only when the agent check in Main_Load succeeded.
                    if (supportISCT == true)
                    {
                        movePageTo(WizPage.SmartConnect);
                    }
                    else
                        movePageTo(WizPage.Thankyou);

                    break;

                case WizPage.SmartConnect:

                    // Launching the tool blocks until it exits, so the window does not respond
                    // until then.
                    if (this.pg_SmartConnect.checkBox_isct.Checked == true)
                    {
                        // iscttoolで起動
                        set_isct();

                    }

                    // The wizard moves on whether or not the box was ticked.
                    movePageTo(WizPage.Thankyou);
                    break;

                case WizPage.Thankyou:

                    // With the reboot switch set, Yes reboots through WMI and No exits with code
                    // 0. Without it the form closes normally and raises FormClosing, which does
                    // nothing when reboot is false.
                    if (reboot == true)
                    {
                        System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(
                                Properties.Resources.RebootMessage,
                                Properties.Resources.Product_short,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Asterisk,
                                MessageBoxDefaultButton.Button1);
                        //OKの時は再起動
                        if (result == System.Windows.Forms.DialogResult.Yes)
                        {
                            // EnablePrivileges turns on the privileges the connection holds, which
                            // Win32_OperatingSystem.Reboot needs. Reboot is then invoked on each
                            // instance the query returns.
                            ConnectionOptions oConn = new ConnectionOptions();
                            oConn.EnablePrivileges = true;
                            ManagementScope oMs = new ManagementScope(@"\\.\root\CIMV2", oConn);
                            oMs.Connect();
                            ObjectQuery oQuery = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                            ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oMs, oQuery);
                            ManagementObjectCollection oReturns = oSearcher.Get();

                            foreach (ManagementObject oReturn in oReturns)
                            {
                                object[] instancesArray = new object[] { };
                                oReturn.InvokeMethod("Reboot", instancesArray);

                            }
                        }
                        else
                            Environment.Exit(0);
                    }
                    else
                    {
                        this.Close();
                    }

                    break;
                // Biz path. The serial must be exactly 8 ASCII letters or digits: "AB12CD34"
                // passes and "AB12-CD3" fails. No license check or account step is involved.
                case WizPage.SerialReg:


                    string strSerial = this.pg_SerialReg.tb_Serial.Text;

                    if (!Regex.Match(strSerial, "^[a-zA-Z0-9]{8}$").Success)
                    {
                        System.Windows.Forms.MessageBox.Show(
                            Properties.Resources.ERROR_SerialInvalid,
                            Properties.Resources.ERROR,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        break;
                    }

                    serialNumber = strSerial;

                    reqType1 = "1";
                    retry = "0";

                    // Same register request as in the Confirmation step but without licenseid. The
                    // collection is new, so no earlier fields remain.
                    url1 = serverURL + "/agent/register";

                    wc1 = new WebClient();

                    wc1.Proxy = WebRequest.GetSystemWebProxy();

                    parameters1 = new System.Collections.Specialized.NameValueCollection();

                    parameters1.Add("req", reqType1);
                    parameters1.Add("guid", uuid);
                    parameters1.Add("licensekey", serialNumber);
                    parameters1.Add("retry", retry);
                    parameters1.Add("pcname", hostName);
                    parameters1.Add("version", clientVersion);
                    parameters1.Add("machineuuid", uuid);
                    parameters1.Add("exid1", biosSerial);
                    parameters1.Add("biosver", biosVer);
                    parameters1.Add("model", modelName);
                    parameters1.Add("cap", capability);

                    resByte1 = null;

                    try
                    {
                        resByte1 = wc1.UploadValues(url1, parameters1);
                    }
                    catch (WebException ex)
                    {
                        //サーバーからの応答に異常がある場合
                        HttpWebResponse hWebResponse = ex.Response as HttpWebResponse;
                        // A 402 shows the expiry text and then, not being a Conflict, reaches the
                        // last branch, which also shows the exception text and stays on this page.
                        // A Conflict asks whether to retry; Cancel or a failed retry also stays
                        // here.
                        if (hWebResponse != null && hWebResponse.StatusCode == HttpStatusCode.PaymentRequired)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                Properties.Resources.ERROR_LicenseExipred + expireDate
                                );
                        }

                        if (hWebResponse != null && hWebResponse.StatusCode == HttpStatusCode.Conflict)
                        {

                            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(
                            Properties.Resources.WARNING_SystemRegistered,
                            Properties.Resources.WARNING,
                            MessageBoxButtons.RetryCancel,
                            MessageBoxIcon.Warning);

                            if (result == System.Windows.Forms.DialogResult.Retry)
                            {
                                retry = "1";

                                parameters1.Clear();

                                parameters1.Add("req", reqType1);
                                parameters1.Add("guid", uuid);
                                parameters1.Add("licensekey", serialNumber);
                                parameters1.Add("retry", retry);
                                parameters1.Add("pcname", hostName);
                                parameters1.Add("version", clientVersion);
                                parameters1.Add("machineuuid", uuid);
                                parameters1.Add("exid1", biosSerial);
                                parameters1.Add("biosver", biosVer);
                                parameters1.Add("model", modelName);
                                parameters1.Add("cap", capability);

                                resByte1 = null;

                                try
                                {
                                    resByte1 = wc1.UploadValues(url1, parameters1);
                                }

                                catch (WebException ex1)
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                    ex1.Message,
                                    Properties.Resources.ERROR,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);

                                    wc1.Dispose();
                                    break;
                                }

                            }
                            else
                            {
                                wc1.Dispose();
                                break;
                            }

                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(
                            ex.Message,
                            Properties.Resources.ERROR,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                            wc1.Dispose();
                            break;
                        }


                    }

                    // On success this runs the same local registration and ISCT choice as the
                    // other path. No data.xml is written on this path.
                    wc1.Dispose();
                    TDSvcCommunicator tdsvcbiz = new TDSvcCommunicator();
                    tdsvcbiz.MergeRegisterInfo(uuid, serialNumber);

                    if (supportISCT == true)
                    {
                        movePageTo(WizPage.SmartConnect);
                    }
                    else
                        movePageTo(WizPage.Thankyou);

                    break;

                default:
                    break;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Sends a HEAD request to serverURL through the system proxy and returns true if a
        /// response arrives without an exception. Any exception returns false, including an empty
        /// or malformed serverURL or an error status, which GetResponse raises as WebException. It
        /// checks the configured server, not connectivity in general.
        /// </summary>
        public static bool IsInternetConnected()
        {
            HttpWebRequest webRequest = null;
            HttpWebResponse webResponse = null;

            try
            {
                webRequest = (HttpWebRequest)WebRequest.Create(serverURL);
                webRequest.Proxy = WebRequest.GetSystemWebProxy();//nullだと取れない
                webRequest.Method = "HEAD";
                webResponse = (HttpWebResponse)webRequest.GetResponse();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                // Closing the response releases its connection, whichever way the try block ended.
                if (webResponse != null) webResponse.Close();
            }
        }

        /// <summary>
        /// 指定ページへ移動
        /// </summary>
        /// <param name="PAGE"></param>
        private void movePageTo(WizPage PAGE)
        {
            // Set first so the next click is handled for the new page. Every case clears
            // panel_contents and adds the cached page; Clear removes the controls without
            // disposing them, so the instances stay usable.
            curentPage = PAGE;

            switch (PAGE)
            {
                case WizPage.Welcome:

                    button1.Visible = button1.Enabled = false;
                    button2.Visible = button2.Enabled = true;
                    button2.Text = Properties.Resources.Next;
                    panel_contents.Controls.Clear();
                    panel_contents.Controls.Add(pg_Welcome);

                    break;

                case WizPage.EULA:

                    button1.Visible = button2.Visible = button1.Enabled = true;
                    button2.Enabled = false;
                    button1.Text = Properties.Resources.Prev;
                    button2.Text = Properties.Resources.Next;
                    panel_contents.Controls.Clear();
                    panel_contents.Controls.Add(pg_EULA);
                    // Overrides the false set above, so the button matches a box that may already
                    // be checked from an earlier visit.
                    button2.Enabled = pg_EULA.cb_Agree.Checked;
                    break;
                case WizPage.Registration:
                    button1.Visible = button2.Visible = true;
                    button1.Enabled = button2.Enabled = true;
                    button1.Text = Properties.Resources.Prev;
                    button2.Text = Properties.Resources.Next;
                    panel_contents.Controls.Clear();
                    panel_contents.Controls.Add(pg_Registration);
                    break;

                case WizPage.userReg:
                    button1.Visible = button2.Visible = true;
                    button1.Enabled = button2.Enabled = true;
                    button1.Text = Properties.Resources.Prev;
                    button2.Text = Properties.Resources.Next;
                    panel_contents.Controls.Clear();
                    panel_contents.Controls.Add(pg_UserReg);
                    break;

                case WizPage.Confirmation:

                    button1.Visible = button2.Visible = true;
                    button1.Enabled = button2.Enabled = true;
                    button1.Text = Properties.Resources.Prev;
                    button2.Text = Properties.Resources.Next;
                    panel_contents.Controls.Clear();
                    panel_contents.Controls.Add(pg_Confirmation);

                    // Shows the key with a hyphen, such as "ABCD-EFGH", or the None text for a
                    // trial.
                    this.pg_Confirmation.label_LicenseKey.Text = license_key_high + "-" + license_key_low;
                    if (license_key == "")
                    {
                        this.pg_Confirmation.label_LicenseKey.Text = Properties.Resources.None;
                    }
                    this.pg_Confirmation.label_MailAddress.Text = emailAddress;

                    break;

                case WizPage.SmartConnect:

                    // After registration there is no step to go back to, so button1 is hidden.
                    button1.Visible = button1.Enabled = false;
                    button2.Visible = button2.Enabled = true;
                    button2.Text = Properties.Resources.Next;
                    panel_contents.Controls.Clear();
                    panel_contents.Controls.Add(pg_SmartConnect);

                    break;
                case WizPage.Thankyou:

                    button1.Visible = button1.Enabled = false;
                    button2.Visible = button2.Enabled = true;
                    button2.Text = Properties.Resources.Close;
                    panel_contents.Controls.Clear();
                    panel_contents.Controls.Add(pg_Thankyou);
                    break;
                case WizPage.Status:

                    button1.Visible = button1.Enabled = false;
                    button2.Visible = button2.Enabled = true;
                    button2.Text = Properties.Resources.About;
                    panel_contents.Controls.Clear();
                    panel_contents.Controls.Add(pg_Status);
                    break;
                case WizPage.About:

                    button1.Visible = button1.Enabled = false;
                    button2.Visible = button2.Enabled = true;
                    button2.Text = Properties.Resources.Prev;
                    panel_contents.Controls.Clear();
                    panel_contents.Controls.Add(pg_About);
                    break;
                case WizPage.SerialReg:

                    button1.Visible = button1.Enabled = true;
                    button2.Visible = button2.Enabled = true;
                    button1.Text = Properties.Resources.Prev;
                    button2.Text = Properties.Resources.Next;
                    panel_contents.Controls.Clear();
                    panel_contents.Controls.Add(pg_SerialReg);
                    break;
                default:
                    break;
            }
        }

        #endregion


        /// <summary>
        /// Any close while the reboot switch is set asks whether to reboot, whatever page is
        /// showing. Yes invokes the WMI Reboot; No simply lets the form close.
        /// </summary>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (reboot == true)
            {
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(
                        Properties.Resources.RebootMessage,
                        Properties.Resources.Product_short,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1);
                //OKの時は再起動
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    ConnectionOptions oConn = new ConnectionOptions();
                    oConn.EnablePrivileges = true;
                    ManagementScope oMs = new ManagementScope(@"\\.\root\CIMV2", oConn);
                    oMs.Connect();
                    ObjectQuery oQuery = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                    ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oMs, oQuery);
                    ManagementObjectCollection oReturns = oSearcher.Get();

                    foreach (ManagementObject oReturn in oReturns)
                    {
                        object[] instancesArray = new object[] { };
                        oReturn.InvokeMethod("Reboot", instancesArray);

                    }
                }
            }
        }

        /// <summary>
        /// Rewrites data.xml with the given expiry text and status in the layout Main_Load reads,
        /// creating DATA_PATH first if it is missing. The subsc_status parameter hides the static
        /// field of the same name.
        /// </summary>
        public static void saveData(string expiration,int subsc_status)
        {
            
            DirectoryInfo dataDir = new DirectoryInfo(DATA_PATH);
            if (!Directory.Exists(DATA_PATH))
            {
                dataDir.Create();
            }
            XmlDocument xD = new XmlDocument();
            XmlDeclaration xDec = xD.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement xRoot = xD.CreateElement("root");

            xD.AppendChild(xDec);
            xD.AppendChild(xRoot);


            XmlElement xml_tag = xD.CreateElement("license");
            xml_tag.InnerText = expiration;
            xRoot.AppendChild(xml_tag);

            xml_tag = xD.CreateElement("subsc_status");
            xml_tag.InnerText = subsc_status.ToString();
            xRoot.AppendChild(xml_tag);

            xD.Save(DATA_PATH + DATA_FILE);

        }
        /// <summary>
        /// Runs iscttool.exe from path_Tool with -startisct, no console window and no shell, so
        /// path_Tool must end with a separator. Start throws if the file cannot be launched, and
        /// WaitForExit blocks the calling thread until the tool ends.
        /// </summary>
        private void set_isct()
        {
            //iscttoolで起動

            string exePath = path_Tool + "iscttool.exe";
            string arg = " -startisct";


            //外部プロセス
            Process p = new Process();

            //プロセスのスタートアップの設定をするオブジェクトを作成
            p.StartInfo.CreateNoWindow = true;  //コンソール・ウィンドウを開かない
            p.StartInfo.UseShellExecute = false;    //シェル機能を使用しない

            //起動する実行ファイルのパスを作成
            p.StartInfo.FileName = exePath;
            //起動する実行ファイルのパス+引数 で、プロセスを起動する
            p.StartInfo.Arguments = arg;
            p.Start();

            //プロセス終了まで待機するには
            p.WaitForExit();

            p.Close();
            p.Dispose();
        }
        /// <summary>
        /// Silent registration for the autoreg switch. It never returns and ends the process with a
        /// silent_result code. Checks run in this order: server reachable (else 4), Biz capability
        /// (else 1), serial format (else 2).
        /// </summary>
        private void autoregister()
        {
            if (!IsInternetConnected())
                Environment.Exit((int)MainForm.silent_result.ERROR_NO_INTERNET_CONNECTION);

            if (capability != ProdType.Biz)
                Environment.Exit((int)MainForm.silent_result.ERROR_NOT_BIZ);

            // The serial comes from the LicenseKey profile entry read in Main_Load. "AB12CD34"
            // passes, while an empty entry exits with code 2.
            string strSerial = serialNumber;

            if (!Regex.Match(strSerial, "^[a-zA-Z0-9]{8}$").Success)
            {
                Environment.Exit((int)MainForm.silent_result.ERROR_INVALID_SERIAL);
            }

            serialNumber = strSerial;

            string reqType = "1";
            string retry = "0";

            string url =serverURL + "/agent/register";

            WebClient wc = new WebClient();

            wc.Proxy = WebRequest.GetSystemWebProxy();

            System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();

            parameters.Add("req", reqType);
            parameters.Add("guid", uuid);
            parameters.Add("licensekey", serialNumber);
            parameters.Add("retry", retry);
            parameters.Add("pcname", hostName);
            parameters.Add("version", clientVersion);
            parameters.Add("machineuuid", uuid);
            parameters.Add("exid1", biosSerial);
            parameters.Add("biosver", biosVer);
            parameters.Add("model", modelName);
            parameters.Add("cap", capability);


            // The reply body is never inspected; only HTTP failures matter. A 402 exits with 3. A
            // 409 resends with retry "1" without asking and exits with 6 if that fails. Any other
            // failure exits with 6.
            try
            {
                wc.UploadValues(url, parameters);
            }
            catch (WebException ex)
            {
                //サーバーからの応答に異常がある場合
                HttpWebResponse hWebResponse = ex.Response as HttpWebResponse;
                if (hWebResponse != null && hWebResponse.StatusCode == HttpStatusCode.PaymentRequired)
                {
                    Environment.Exit((int)MainForm.silent_result.ERROR_NO_SERAIL_ON_SERVER);
                }

                if (hWebResponse != null && hWebResponse.StatusCode == HttpStatusCode.Conflict)
                {

                    retry = "1";

                    parameters.Clear();

                    parameters.Add("req", reqType);
                    parameters.Add("guid", uuid);
                    parameters.Add("licensekey", serialNumber);
                    parameters.Add("retry", retry);
                    parameters.Add("pcname", hostName);
                    parameters.Add("version", clientVersion);
                    parameters.Add("machineuuid", uuid);
                    parameters.Add("exid1", biosSerial);
                    parameters.Add("biosver", biosVer);
                    parameters.Add("model", modelName);
                    parameters.Add("cap", capability);

                    try
                    {
                        wc.UploadValues(url, parameters);

                    }
                    catch (WebException)
                    {
                        Environment.Exit((int)MainForm.silent_result.ERROR_OTHER);

                    }


                }
                else
                {
                    Environment.Exit((int)MainForm.silent_result.ERROR_OTHER);
                }


            }

            wc.Dispose();

            // After the server succeeds, the steps are: local registration; the tool, unless
            // noisct is set or ISCT is unsupported; a reboot with no prompt when the reboot switch
            // is set; and finally exit code 0.
            TDSvcCommunicator tdsvcbiz = new TDSvcCommunicator();
            tdsvcbiz.MergeRegisterInfo(uuid, serialNumber);

            if (this.supportISCT == true && this.noisct == false)
            {
                set_isct();

            }

            // Same WMI reboot call as the interactive paths. If the call returns, the process
            // still exits with 0 below.
            if (reboot == true)
            {

                ConnectionOptions oConn = new ConnectionOptions();
                oConn.EnablePrivileges = true;
                ManagementScope oMs = new ManagementScope(@"\\.\root\CIMV2", oConn);
                oMs.Connect();
                ObjectQuery oQuery = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oMs, oQuery);
                ManagementObjectCollection oReturns = oSearcher.Get();

                foreach (ManagementObject oReturn in oReturns)
                {
                    object[] instancesArray = new object[] { };
                    oReturn.InvokeMethod("Reboot", instancesArray);
                }

            }

            Environment.Exit((int)MainForm.silent_result.OK_SUCCEEDED);

        }

    }
}
