/*
 * Builds the agent's status page, showing polling interval, policy name, last contact time,
 * license state and a management-server link. Values come from the INI file named by
 * MainForm.CONFIG_INI and, when capability is "00001" and the machine is online, from the server's
 * checkexpiration endpoint. Status_Load localizes the controls and calls updateParameters on the
 * UI thread. The Sync button runs TDSvcCommunicator.GetDirectionEx on a thread-pool thread, and
 * its completion callback calls updateParameters again, which then routes every control write
 * through Invoke. The public fields carry license state between these calls and are seeded from
 * MainForm at load.
 */
using System;
using System.Diagnostics;
using System.Collections.Specialized;
using System.Drawing;
using System.Net;
using System.Text;
using System.Xml;
using System.Windows.Forms;

namespace ZalveNix.Pages
{
    public partial class Status : UserControl
    {
        /// <summary>
        /// True when the license is treated as a subscription. It is copied from MainForm at load,
        /// then reset by updateParameters from the server's subsc_status.
        /// </summary>
        public bool subscribe = false;
        /// <summary>
        /// Last known expiration date string, taken from MainForm.expireDate at load only when that
        /// value is non-empty and the license is not a subscription. updateParameters compares it
        /// with on_expiration to decide whether to save.
        /// </summary>
        public string expiration = "";
        /// <summary>
        /// Subscription state: 1 ongoing, 2 paused, 3 canceled, 0 not a subscription. It is set to
        /// 4 when the server answers "nodata" for a subscriber, and any other value is shown as
        /// Unknown.
        /// </summary>
        public int on_subsc_status = 0;

        /// <summary>
        /// Expiration string from the most recent server reply, or empty after a "nodata" reply.
        /// </summary>
        public String on_expiration = "";
        /// <summary>
        /// License id from the last server reply. button_Recover_Click sends it back when
        /// capability is "00001".
        /// </summary>
        public string licenseid = "";
        /// <summary>
        /// Copied from MainForm.capability at load. Only the value "00001" enables the license
        /// lookup and the "/one" link.
        /// </summary>
        public string capability = "";

        public Status()
        {
            InitializeComponent();
            // Process-wide switch that stops later HTTP POSTs, including the WebClient uploads
            // below, from sending an "Expect: 100-continue" header and waiting for the interim
            // reply.
            System.Net.ServicePointManager.Expect100Continue = false;

            this.button_Recover.Text = Properties.Resources.Repair;
            // Draws the system shield icon at 16x16 pixels and places it left of the repair
            // button's text.
            this.button_Recover.Image = new Icon(SystemIcons.Shield, new Size(16, 16)).ToBitmap();
            this.button_Recover.TextImageRelation = TextImageRelation.ImageBeforeText;  // テキストの左に表示
        }

        private void Status_Load(object sender, EventArgs e)  // status画面が開かれた時
        {
            // Load state is taken from MainForm before updateParameters runs, because that method
            // reads these fields rather than MainForm.
            subscribe = MainForm.subscribe;
			capability = MainForm.capability;

            label_Title.Text = Properties.Resources.Status_Title;
            button_Sync.Text = Properties.Resources.Sync;
            label_body.Text = Properties.Resources.Status_Body;
            groupBox_setting.Text = Properties.Resources.Status_Group;

            label_PollingInterval.Text = Properties.Resources.PollingInterval;
            label_min.Text = Properties.Resources.min;

            label_PolicyName.Text = Properties.Resources.PolicyName;
            label_LastConnection.Text = Properties.Resources.LastConnection;

            // Starts empty. The capability check below or updateParameters fills it.
            label_licenseLimit.Text = "";
            label_Error.Text = "";

            groupBox2.Text = Properties.Resources.MgMtSvrUrl;

            // All three boxes are display-only. Together with ShortcutsEnabled being off in the
            // designer, this leaves the user no way to edit the values.
            textBox_Interval.ReadOnly
                = textBox_Policy.ReadOnly
                = textBox_ConnectionTime.ReadOnly
                = true;
			
			if (MainForm.capability == "00001") {
				if (subscribe) {
					label_licenseLimit.Text = Properties.Resources.MonthlySubscription;
				} else {
					// An empty expireDate leaves the previous expiration untouched, so
					// updateParameters keeps showing Unknown until the server replies.
					if (MainForm.expireDate != "") {
						expiration = MainForm.expireDate;
					}
				
					label_licenseLimit.Text = Properties.Resources.LicenseLimit;
				}
			}
			
            // Mode 1 under [Location] launches TDLoc.exe with the data file path. The absent or
            // default value 0 skips the launch.
            uint f_mode = NativeMethods.TDGetPrivateProfileInt("Location", "Mode", 0, MainForm.CONFIG_INI);
            if (f_mode == 1)
            {
                Process process = new Process();
                process.StartInfo.FileName = MainForm.path + "TDLoc.exe";
                process.StartInfo.Arguments = " /pp " + MainForm.DATA_PATH + "TDLocationData.txt";
                try
                {
                    process.Start();
                    // Close releases this Process object without waiting for or ending TDLoc.exe.
                    // Any failure to start is swallowed, so loading goes on.
                    process.Close();
                }
                catch
                {
                    process.Dispose();
                }
            }
            
            // Runs synchronously on the UI thread here, so InvokeRequired is false and the direct
            // branch at the end of updateParameters sets the controls.
            updateParameters();
           
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)  // リンクをクリックした時の動作
        {
            // PolicyのURLを開いたことにする
            this.linkLabel1.LinkVisited = true;
            // Hands the displayed URL, built by updateParameters from ServerRoot1, to
            // Process.Start so the shell opens it.
            System.Diagnostics.Process.Start(linkLabel1.Text);
        }

        /// <summary>
        /// Converts a seconds-since-epoch string to local time. For example, "86400" is 1970-01-02
        /// 00:00 UTC, then shifted to the local zone. double.Parse throws on non-numeric text, so
        /// callers pass it only non-empty strings.
        /// </summary>
        static DateTime FromUnixTime(string unixTime)
        {
            DateTime timeOrigin = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            DateTime convTime = timeOrigin.AddSeconds(double.Parse(unixTime));
            return TimeZoneInfo.ConvertTimeFromUtc(convTime, TimeZoneInfo.Local);
        }

        private void button_Sync_Click(object sender, EventArgs e)
        {
            BeginAsyncPolling(new AsyncCallback(Callback));
        }

        static void BeginAsyncPolling(AsyncCallback callback)
        {
            Action action = AsyncWork;
            // The delegate's BeginInvoke runs AsyncWork on a thread-pool thread and calls the
            // callback on that same worker thread when it finishes.
            action.BeginInvoke(callback, null);
        }

        static void AsyncWork()
        {
            int result;
			TDSvcCommunicator tdc= new TDSvcCommunicator();
            // Asks the service to fetch directions from the server so that the INI values read by
            // updateParameters are current.
            tdc.GetDirectionEx(true, out result);
        }

        private void Callback(IAsyncResult ar)
        {
            // This runs on the worker thread, so updateParameters takes its InvokeRequired branch
            // and marshals each UI write.
            updateParameters();
        }

        /// <summary>
        /// Reads the INI values, works out license text, an error message and whether repair is
        /// offered, then writes them to the controls. It can run on the UI thread (load) or a
        /// worker thread (Sync callback). If the server request fails, it shows a message and
        /// returns before any control is updated.
        /// </summary>
        private void updateParameters()
        {
            uint pollingInterval = NativeMethods.TDGetPrivateProfileInt("Agent", "PollingInterval", 0, MainForm.CONFIG_INI);
            StringBuilder settingName = new StringBuilder(64);
            // The buffer capacity is passed as the size limit.
            NativeMethods.TDGetPrivateProfileString("Agent", "SettingName", "", settingName, (uint)settingName.Capacity, MainForm.CONFIG_INI);
            StringBuilder lastCommTime = new StringBuilder(32);
            NativeMethods.TDGetPrivateProfileString("Agent", "LastCommTime", "", lastCommTime, (uint)lastCommTime.Capacity, MainForm.CONFIG_INI);

            // LastCommTime is treated as Unix seconds. An empty value shows an empty box instead
            // of calling FromUnixTime.
            string unixTime = lastCommTime.ToString();

            StringBuilder serverRoot1 = new StringBuilder(64);
            NativeMethods.TDGetPrivateProfileString("Server", "ServerRoot1", "", serverRoot1, (uint)serverRoot1.Capacity, MainForm.CONFIG_INI);
            StringBuilder sbLicenseKey = new StringBuilder();
            // An empty Password value is what this method treats as "no valid license". It drives
            // the error text, the repair offer and the Sync button state.
            NativeMethods.TDGetPrivateProfileString("Agent", "Password", "", sbLicenseKey, (uint)sbLicenseKey.Capacity, MainForm.CONFIG_INI);
            string licenseKey = sbLicenseKey.ToString();

            bool fRecover = false;
            string errorString = "";
            // Stays Unknown unless one of the branches below finds a status or date.
            string licenseLimit = Properties.Resources.Unknown;
			
			if (capability == "00001") {
				if (subscribe) {
					switch (on_subsc_status) {
						case 1:
							licenseLimit = Properties.Resources.Subscription_Ongoing;
							break;
						case 2:
							licenseLimit = Properties.Resources.Subscription_Paused;
							break;
						case 3:
							licenseLimit = Properties.Resources.Subscription_Canceled;
							break;
						default:
							licenseLimit = Properties.Resources.Unknown;
							break;
					}
				} else {
					if (expiration != "") {
						// Shows the cached date first. A successful server reply below replaces
						// it.
						licenseLimit = DateTime.Parse(expiration).ToLongDateString();
					}
				}
				
				// 最新のライセンス情報を取得する
				if (MainForm.IsInternetConnected()) {
					var uuid              = MainForm.uuid;
					var req               = "11";
					// Posts req "11" and the device uuid as form fields. The reply is expected to
					// be XML with expiration, licenseid and optional subsc_status elements, or a
					// body whose text is "nodata".
					var messageEndPoint   = MainForm.serverURL + "/agent/checkexpiration";
					WebClient wc          = new WebClient();
					wc.Proxy              = WebRequest.GetSystemWebProxy();
					var nvc               = new NameValueCollection();
					nvc.Add("req",        req);  // リクエスト内容の指定
					nvc.Add("guid",       uuid);  // デバイスのuuidを格納する
					byte[] resultMessage  = null;

					try
					{ resultMessage = wc.UploadValues(messageEndPoint, nvc); }
					catch (WebException e)
					{
						MessageBox.Show(e.Message, Properties.Resources.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
						// Returns before wc.Dispose and before any control update, so the page
						// keeps its previous values.
						return;
					}
					wc.Dispose();

					var ret = "";
					if (resultMessage != null) {
						ret = Encoding.UTF8.GetString(resultMessage);
					}

					// ret(XML)をパース
					XmlDocument doc = new XmlDocument();
					doc.LoadXml(ret);
					if (doc.InnerText == "nodata") {
						on_expiration     = "";
						licenseid         = "";
						// Clearing the local key makes the error block below report the device as
						// unregistered.
						licenseKey        = "";

                        if (subscribe) {
                            // 4 marks a subscriber the server no longer knows. A non-subscriber
                            // keeps its current on_subsc_status.
                            on_subsc_status = 4;
                        }
                    } else {
						on_expiration     = doc.GetElementsByTagName("expiration")[0].InnerText;
						licenseid         = doc.GetElementsByTagName("licenseid")[0].InnerText;
                        try {
                            // A missing subsc_status element makes the indexer return null, so
                            // InnerText throws NullReferenceException, which maps to 0 (not a
                            // subscription).
                            on_subsc_status = int.Parse(doc.GetElementsByTagName("subsc_status")[0].InnerText);
                        }
                        catch (NullReferenceException) {
                            // null参照
                            on_subsc_status = 0;
                        }
					}

                    // The server's answer overrides the subscribe flag from load. Any non-zero
                    // status, including 4, makes the license a subscription.
                    if (on_subsc_status != 0) {
                        subscribe = true;
                        switch (on_subsc_status) {
                            case 1:
                                licenseLimit = Properties.Resources.Subscription_Ongoing;
                                break;
                            case 2:
                                licenseLimit = Properties.Resources.Subscription_Paused;
                                break;
                            case 3:
                                licenseLimit = Properties.Resources.Subscription_Canceled;
                                break;
                            default:
                                licenseLimit = Properties.Resources.Unknown;
                                break;
                        }
                    } else {
                        subscribe = false;

                        DateTime tempDate;
                        // If parsing fails, tempDate stays DateTime.MinValue, so an empty
                        // expiration would show as 1 January 0001. The unregistered branch below
                        // replaces that with Unknown.
                        DateTime.TryParse(on_expiration, out tempDate); 
                        licenseLimit = tempDate.ToLongDateString();
                    }
					
					// Persists only a change. For example, a new expiration for a dated license,
					// or a subsc_status differing from MainForm's for a subscriber.
					if ((!subscribe && on_expiration != expiration) || (subscribe && on_subsc_status != MainForm.subsc_status))
					{
						MainForm.saveData(on_expiration, on_subsc_status);
					}

					if (licenseKey == "") {
                        if (subscribe) {
                            if (on_subsc_status == 3) {
                                errorString = Properties.Resources.ERROR_Cancelled;

                            } else if (on_subsc_status == 2) {
                                errorString = Properties.Resources.ERROR_Paused;

                            } else if (on_subsc_status == 1) {
                                // Status 1 with no local key means the server still counts the
                                // subscription as ongoing, so the repair button is offered.
                                errorString = Properties.Resources.ERROR_Paused;
                                fRecover = true;
                            } else if (on_subsc_status == 4) {
                                errorString = Properties.Resources.ERROR_Unregistered;
                            }
                        } else {
                            if (on_expiration == "") {
                                errorString = Properties.Resources.ERROR_Unregistered;
                                licenseLimit = Properties.Resources.Unknown;
                            } else {
                                errorString = Properties.Resources.ERROR_Expired;

                                DateTime tempLicenseLimit = DateTime.Parse(on_expiration);
                                // Repair is offered only when the server expiration is later than
                                // today. Expiring today or earlier shows only the expired message.
                                if (tempLicenseLimit.Date > System.DateTime.Now.Date) {
                                    fRecover = true;
                                }
                            }
                        }
					}
				} else {
					// Offline with no key, the page cannot tell an unregistered device from an
					// expired one, so it shows the combined message.
					if (licenseKey == "") {
						errorString = Properties.Resources.ERROR_UnregisteredOrExpired;
                        licenseLimit = Properties.Resources.Unknown;
					}
				}
			} else {
				if (licenseKey == "") {
					errorString = Properties.Resources.ERROR_UnregisteredOrExpired;
				}
			}

            if (this.InvokeRequired)
            {
                // The Sync button is only touched when there is no key, and is enabled only for a
                // positive polling interval. Otherwise it keeps its current state.
                if (licenseKey == "") { 
                    if (pollingInterval > 0)
                    {
                        button_Sync.Invoke(new MethodInvoker(() => button_Sync.Enabled = true));  // 更新ボタンを活性化
                    }
                    else
                    {
                        button_Sync.Invoke(new MethodInvoker(() => button_Sync.Enabled = false));  // 更新ボタンを非活性化
                    }
                }
                // PollingInterval is divided by 60 for the "min." label using integer division, so
                // 300 shows 5 and 90 shows 1.
                textBox_Interval.Invoke(new MethodInvoker(() => textBox_Interval.Text = (pollingInterval / 60).ToString()));
                textBox_Policy.Invoke(new MethodInvoker(() => textBox_Policy.Text = settingName.ToString()));
                textBox_ConnectionTime.Invoke(new MethodInvoker(() => textBox_ConnectionTime.Text = unixTime == "" ? "" : FromUnixTime(unixTime).ToString("F")));
				
				if (MainForm.capability == "00001") {
					if (subscribe) {
						label_licenseLimit.Invoke(new MethodInvoker(() => label_licenseLimit.Text = Properties.Resources.MonthlySubscription + licenseLimit));
					} else {
						label_licenseLimit.Invoke(new MethodInvoker(() => label_licenseLimit.Text = Properties.Resources.LicenseLimit + licenseLimit));
					}
                    // Capability "00001" links to ServerRoot1 plus "/one"; any other capability
                    // links to "/login".
                    linkLabel1.Invoke(new MethodInvoker(() => linkLabel1.Text = serverRoot1.ToString() + "/one"));
                } else {
                    label_licenseLimit.Invoke(new MethodInvoker(() => label_licenseLimit.Text = ""));
					linkLabel1.Invoke(new MethodInvoker(() => linkLabel1.Text = serverRoot1.ToString() + "/login"));
				}
				
				label_Error.Invoke(new MethodInvoker(() => label_Error.Text = errorString));

                if (fRecover)
                {
                    button_Recover.Invoke(new MethodInvoker(() => button_Recover.Visible = true));
                }
                else
                {
                    button_Recover.Invoke(new MethodInvoker(() => button_Recover.Visible = false));
                }
				// Ends here so the direct assignments below only run on the UI thread.
				return;
            }

            // The same updates as the Invoke branch above, done directly because this call is
            // already on the UI thread.
            if (licenseKey == "")
            {
                if (pollingInterval > 0)
                {
                    button_Sync.Enabled = true;
                }
                else
                {
                    button_Sync.Enabled = false;
                }
            }
            textBox_Interval.Text = (pollingInterval / 60).ToString();
            textBox_Policy.Text = settingName.ToString();
            textBox_ConnectionTime.Text = unixTime == "" ? "" : FromUnixTime(unixTime).ToString("F");
			
			if (MainForm.capability == "00001") {
				if (subscribe) {
					label_licenseLimit.Text = Properties.Resources.MonthlySubscription + licenseLimit;
				} else {
					label_licenseLimit.Text = Properties.Resources.LicenseLimit + licenseLimit;
				}
				linkLabel1.Text = serverRoot1.ToString() + "/one";
            } else {
                label_licenseLimit.Text = "";
				linkLabel1.Text = serverRoot1.ToString() + "/login";
			}
			
			label_Error.Text = errorString;
			
			if (fRecover) {
				button_Recover.Visible = true;
			} else {
				button_Recover.Visible = false;    
			}
        }

        private void button_Recover_Click(object sender, EventArgs e)
        {
            // ライセンス情報をサーバへ問い合わせる
            if (MainForm.IsInternetConnected())
            {
                // Disabled for the request. It is re-enabled only if the upload throws.
                button_Recover.Enabled = false;

                StringBuilder baseInfo = new StringBuilder();
                // The key comes from the [Regist] section, not the [Agent] Password used by
                // updateParameters.
                NativeMethods.TDGetPrivateProfileString("Regist", "LicenseKey", "", baseInfo, (uint)baseInfo.Capacity, MainForm.CONFIG_INI);
                var req             = "1";
                var retry           = "1";
                var messageEndPoint = MainForm.serverURL + "/agent/register";
                WebClient wc        = new WebClient();
                wc.Proxy            = WebRequest.GetSystemWebProxy();
                var nvc = new NameValueCollection();
                nvc.Add("req",          req);  // リクエスト内容の指定
                nvc.Add("guid",         MainForm.uuid);  // デバイスのuuidを変数に格納する
                // 読込む。MDDの初回起動時には空になっていることに注意。
                nvc.Add("licensekey",   baseInfo.ToString());  // licenseKeyが記されたConfig.iniを読む
                // リトライを依頼
                nvc.Add("retry",        retry);
                nvc.Add("pcname",       MainForm.hostName);  // localhostのホスト名を格納する
                nvc.Add("version",      MainForm.clientVersion);  // 現在使われているMDDのバージョンを格納する
                nvc.Add("machineuuid",  MainForm.uuid);  // デバイスのuuidを変数に格納する
                nvc.Add("exid1",        MainForm.biosSerial);  // biosシリアル番号を格納する
                nvc.Add("biosver",      MainForm.biosVer);  // biosのバージョンを格納する
                nvc.Add("model",        MainForm.modelName);  // モデル名を格納する
                nvc.Add("cap",          capability);
                switch (capability) {
                    case "00001":
                        // The license id from the last checkexpiration reply is added only for
                        // capability "00001".
                        nvc.Add("licenseid", licenseid);
                        break;
                }

                byte[] resultMessage = null;
                try
                {
                    resultMessage = wc.UploadValues(messageEndPoint, nvc);
                }
                catch (WebException ex)
                {
                    MessageBox.Show(ex.Message, Properties.Resources.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    button_Recover.Enabled = true;
                    return;
                }
                wc.Dispose();

                var ret = Encoding.UTF8.GetString(resultMessage);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(ret);

                TDSvcCommunicator tdc = new TDSvcCommunicator();
                // Merges the uuid and registered key into the service's registration data before
                // the service is stopped.
                tdc.MergeRegisterInfo(MainForm.uuid, baseInfo.ToString());

                // TDSVCを停止
                Process p = new Process();
                p.StartInfo.FileName = @"C:\Windows\System32\net.exe";  // 実行するファイル
                p.StartInfo.Arguments = "stop TDSVC";
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // RunAs asks Windows for elevation, since stopping a service needs administrator
                // rights. If the user declines or the start fails, the method returns with no
                // message.
                p.StartInfo.Verb = "RunAs";
                try
                {
                    p.Start();
                    p.WaitForExit();

                    p.Close();
                }
                catch
                {
                    p.Dispose();
                    return;
                }

                MessageBox.Show(Properties.Resources.RepairComplete, Properties.Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                button_Sync.Enabled = true;
                // Re-enabling before PerformClick matters because a disabled button ignores
                // PerformClick. The click starts the async Sync path, which refreshes the page.
                button_Sync.PerformClick();
            } else {
                MessageBox.Show(Properties.Resources.ERROR_NoInternetConnection, Properties.Resources.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills a 256-character buffer with the special folder path for the given CSIDL through
        /// SHGetSpecialFolderPath and returns it as a string.
        /// </summary>
        private string getPath(int folderCSIDL)
        {
            StringBuilder pathName = new StringBuilder(256);
            NativeMethods.SHGetSpecialFolderPath(IntPtr.Zero, pathName, folderCSIDL, false);
            return pathName.ToString();
        }
    }
}
