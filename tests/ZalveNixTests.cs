/*
 * Drives a MainForm in this process through its buttons: button2 moves forward and button1 back.
 * Page state is read through Machine's reflection helpers. One Machine fixture serves the whole
 * class, so each test first calls Seed to rewrite the registry and config. Each form sits in a
 * using block so it is disposed before the next test. Message boxes are answered through
 * Answering, and their texts are compared with resource strings looked up by name.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZalveNix;
using ZalveNix.Pages;
using static Machine;

// ZalveNix's window in this process, driven through MainForm's own buttons.
public class ZalveNixTests : IClassFixture<Machine>
{
    readonly Machine machine;

    public ZalveNixTests(Machine machine)
    {
        this.machine = machine;
    }

    /// <summary>
    /// Capability 00001 gives the One title and 10000 the Biz title; a filled GUID opens the form
    /// on Status instead of Welcome.
    /// </summary>
    [Theory]
    [InlineData("00001", false, "TRUST DELETE One", MainForm.WizPage.Welcome)]
    [InlineData("10000", false, "TRUST DELETE Biz", MainForm.WizPage.Welcome)]
    [InlineData("00001", true, "TRUST DELETE One", MainForm.WizPage.Status)]
    public void StartOpensThePageOfTheMachineInItsEdition(string capability, bool registered, string title, MainForm.WizPage page)
    {
        machine.Seed(capability, registered);
        using (var form = Open())
        {
            Assert.Equal(title, form.Text);
            Assert.Equal(page, Page(form));
        }
    }

    [Theory]
    [InlineData("00001", "/one")]
    [InlineData("10000", "/login")]
    public void StatusShowsTheAgentSettingsAndTheMissingLicence(string capability, string link)
    {
        // The server root points at DeadPort. The link keeps that root and adds /one or /login by
        // edition.
        machine.Seed(capability, registered: true, serverUp: false);
        using (var form = Open())
        {
            var status = Get<Status>(form, "pg_Status");
            // The config's PollingInterval=300 shows as 5, that is 300 divided by 60.
            Assert.Equal("5", Get<TextBox>(status, "textBox_Interval").Text);
            Assert.Equal("Default Policy", Get<TextBox>(status, "textBox_Policy").Text);
            // LastCommTime=3600 reads as seconds after 1970-01-01 00:00 UTC, so 01:00 that day,
            // shown in local time with the full date/time pattern.
            Assert.Equal(new DateTime(1970, 1, 1, 1, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString("F"),
                Get<TextBox>(status, "textBox_ConnectionTime").Text);
            Assert.Equal("http://127.0.0.1:" + Machine.DeadPort + link, Get<LinkLabel>(status, "linkLabel1").Text);
            Assert.Equal(Res("ERROR_UnregisteredOrExpired"), Get<Label>(status, "label_Error").Text);
        }
    }

    [Fact]
    public void StatusOfAMachineThatNeverConnectedShowsNoConnectionTime()
    {
        // An empty LastCommTime leaves the box empty rather than showing a 1970 time.
        machine.Seed("10000", registered: true, serverUp: false, lastComm: "");
        using (var form = Open())
        {
            var status = Get<Status>(form, "pg_Status");
            Assert.Equal("", Get<TextBox>(status, "textBox_ConnectionTime").Text);
            Assert.Equal("http://127.0.0.1:" + Machine.DeadPort + "/login", Get<LinkLabel>(status, "linkLabel1").Text);
        }
    }

    [Fact]
    public void StatusAsksTheLicenceServerForTheOneLicence()
    {
        machine.Seed("00001", registered: true);
        using (var form = Open())
        {
            var status = Get<Status>(form, "pg_Status");
            Assert.Equal(Res("LicenseLimit") + Res("Unknown"), Get<Label>(status, "label_licenseLimit").Text);
            Assert.Equal(Res("ERROR_Unregistered"), Get<Label>(status, "label_Error").Text);
            Assert.False(Get<Button>(status, "button_Recover").Visible);
        }
    }

    [Fact]
    public void SyncShowsTheNewLastConnectionTime()
    {
        machine.Seed("10000", registered: true);
        using (var form = Open())
        {
            var time = Get<TextBox>(Get<Status>(form, "pg_Status"), "textBox_ConnectionTime");
            string before = time.Text;
            Get<Button>(Get<Status>(form, "pg_Status"), "button_Sync").PerformClick();
            // Pumps messages for up to 100 rounds of 50 ms (about 5 seconds) so the sync can
            // finish and update the box.
            for (int i = 0; i < 100 && time.Text == before; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.NotEqual(before, time.Text);
            // On GetDirectionEx the service rewrites LastCommTime with the current time, so the
            // seeded 3600 must be gone.
            Assert.DoesNotContain("LastCommTime=3600", File.ReadAllText(machine.Config));
        }
    }

    [Fact]
    public void AboutShowsTheAgentVersionAndTheContactAndReturnsToStatus()
    {
        machine.Seed("10000", registered: true);
        using (var form = Open())
        {
            Click(form, "button2");
            var about = Get<About>(form, "pg_About");
            Assert.Equal(MainForm.WizPage.About, Page(form));
            Assert.Equal(Res("AgentVer") + "5.2.1.0", Get<Label>(about, "label_version").Text);
            // ContactInfo holds a literal backslash-n, which the page is expected to split into
            // two lines; carriage returns and blank lines are dropped before comparing.
            Assert.Equal(new[] { "Help desk", "0120-000-000" },
                Get<RichTextBox>(about, "richTextBox1").Lines.Select(l => l.Trim('\r')).Where(l => l != ""));
            Click(form, "button2");
            Assert.Equal(MainForm.WizPage.Status, Page(form));
        }
    }

    [Theory]
    [InlineData(DialogResult.Yes, "Win32_OperatingSystem.Reboot\n")]
    [InlineData(DialogResult.No, "")]
    public void RebootAsksOnClosingAndRebootsOnYes(DialogResult answer, string log)
    {
        // The log lives in the shared Dir, and the Yes case writes it, so it is deleted before
        // each case.
        File.Delete(machine.Dir + "/reboot.log");
        machine.Seed("10000", registered: true);
        using (var form = Open())
        {
            // Setting reboot directly triggers the closing prompt. On Yes the WMI layer appends
            // Win32_OperatingSystem.Reboot to WMI_LOG; on No nothing is written.
            form.reboot = true;
            Assert.Equal(new[] { Res("RebootMessage") }, Answering(answer, form.Close));
        }
        Assert.Equal(log, File.Exists(machine.Dir + "/reboot.log") ? File.ReadAllText(machine.Dir + "/reboot.log") : "");
    }

    [Fact]
    public void LocationModeOneStartsTDLoc()
    {
        File.Delete(machine.Dir + "/tdloc.log");
        machine.Seed("10000", registered: true, locationMode: 1);
        using (var form = Open())
        {
            // Waits up to 100 rounds of 50 ms for the started program to write its log.
            for (int i = 0; i < 100 && !File.Exists(machine.Dir + "/tdloc.log"); i++)
                Thread.Sleep(50);
            // Mono hands the arguments on by the shell's rules, so the backslashes of DATA_PATH go.
            Assert.Equal("/pp /usr/shareCalnoRexTrustDeleteTDLocationData.txt\n", File.ReadAllText(machine.Dir + "/tdloc.log"));
        }
    }

    [Fact]
    public void MergeRegisterInfoHasTheServiceStoreTheRegistration()
    {
        machine.Seed("10000");
        // Calls the service over its pipe with no form. It returns 0, and the empty GUID and
        // LicenseKey lines under [Regist] are replaced in place.
        Assert.Equal(0, new TDSvcCommunicator().MergeRegisterInfo("4C4C4544-0042", "AB12CD34"));
        Assert.EndsWith("[Regist]\nGUID=4C4C4544-0042\nLicenseKey=AB12CD34\n", File.ReadAllText(machine.Config));
    }

    [Fact]
    public void WelcomeNeedsTheServer()
    {
        // Next on Welcome checks the server. With DeadPort one box shows
        // ERROR_NoInternetConnection and the page stays on Welcome.
        machine.Seed("00001", serverUp: false);
        using (var form = Open())
        {
            Assert.Equal(new[] { Res("ERROR_NoInternetConnection") }, Answering(DialogResult.OK, () => Click(form, "button2")));
            Assert.Equal(MainForm.WizPage.Welcome, Page(form));
        }
    }

    [Fact]
    public void OneWizardShowsTheEulaAndEndsAtTheCheckOfATypedKey()
    {
        machine.Seed("00001");
        using (var form = Open())
        {
            var eula = Get<EULA>(form, "pg_EULA");
            var next = Get<Button>(form, "button2");
            Click(form, "button2");
            Assert.Equal(MainForm.WizPage.EULA, Page(form));
            Assert.Contains("END USER LICENSE AGREEMENT", Get<RichTextBox>(eula, "rtb_EULA").Text);
            // Next stays disabled on the EULA page until the agree box is ticked.
            Assert.False(next.Enabled);
            eula.cb_Agree.Checked = true;
            Assert.True(next.Enabled);
            Click(form, "button1");
            Assert.Equal(MainForm.WizPage.Welcome, Page(form));
            Click(form, "button2");
            // Going back to Welcome and forward again clears the agreement, while coming back from
            // Registration keeps it, as the enabled Next at the next check shows.
            Assert.False(eula.cb_Agree.Checked);
            eula.cb_Agree.Checked = true;
            Click(form, "button2");
            Assert.Equal(MainForm.WizPage.Registration, Page(form));
            Click(form, "button1");
            Assert.Equal(MainForm.WizPage.EULA, Page(form));
            Assert.True(next.Enabled);
            Click(form, "button2");
            var registration = Get<Registration>(form, "pg_Registration");
            registration.tb_serialHigh.Text = "ABCDE12345";
            registration.tb_serialLow.Text = "FGHIJ67890";
            // These two halves are refused with ERROR_LicenseInvalid, and the wizard stays on
            // Registration.
            Assert.Equal(new[] { Res("ERROR_LicenseInvalid") }, Answering(DialogResult.OK, () => Click(form, "button2")));
            Assert.Equal(MainForm.WizPage.Registration, Page(form));
        }
    }

    [Fact]
    public void OneTrialChecksTheUserRegistrationAndEndsAtNoTrial()
    {
        machine.Seed("00001");
        using (var form = Open())
        {
            Click(form, "button2");
            Get<EULA>(form, "pg_EULA").cb_Agree.Checked = true;
            Click(form, "button2");
            // Next on Registration with no key typed leads to the user registration page.
            Click(form, "button2");
            Assert.Equal(MainForm.WizPage.userReg, Page(form));
            var user = Get<UserReg>(form, "pg_UserReg");
            // Each row should produce exactly one error box. Passwords of 3 and 33 characters are
            // refused for length.
            foreach (var (mail, mail2, password, password2, error) in new[] {
                ("user@example", "user@example", "abcd", "abcd", "ERROR_eMailFormatInvalid"),
                ("user@example.com", "usr@example.com", "abcd", "abcd", "ERROR_eMailNotMatch"),
                ("user@example.com", "user@example.com", "abcd", "abce", "ERROR_PasswordNotMatch"),
                ("user@example.com", "user@example.com", "abc", "abc", "ERROR_PasswordLengthInvalid"),
                ("user@example.com", "user@example.com", new string('a', 33), new string('a', 33), "ERROR_PasswordLengthInvalid") })
            {
                user.textBox1.Text = mail;
                user.textBox4.Text = mail2;
                user.textBox2.Text = password;
                user.textBox3.Text = password2;
                Assert.Equal(new[] { Res(error) }, Answering(DialogResult.OK, () => Click(form, "button2")));
                Assert.Equal(MainForm.WizPage.userReg, Page(form));
            }
            // 32 characters is accepted, so 32 is the longest length this test shows as valid, one
            // below the refused 33.
            user.textBox2.Text = user.textBox3.Text = new string('a', 32);
            Click(form, "button2");
            Assert.Equal(MainForm.WizPage.Confirmation, Page(form));
            var confirmation = Get<Confirmation>(form, "pg_Confirmation");
            // No key was typed, so the confirmation shows the None text.
            Assert.Equal(Res("None"), confirmation.label_LicenseKey.Text);
            Assert.Equal("user@example.com", confirmation.label_MailAddress.Text);
            Click(form, "button1");
            Assert.Equal(MainForm.WizPage.userReg, Page(form));
            Click(form, "button1");
            Assert.Equal(MainForm.WizPage.Registration, Page(form));
            // Forward again through userReg to Confirmation, whose Next gets ERROR_NoTrial and
            // returns the wizard to Registration.
            Click(form, "button2");
            Click(form, "button2");
            Assert.Equal(new[] { Res("ERROR_NoTrial") }, Answering(DialogResult.OK, () => Click(form, "button2")));
            Assert.Equal(MainForm.WizPage.Registration, Page(form));
        }
    }

    [Fact]
    public void SkipEulaGoesFromWelcomeToRegistrationAndBack()
    {
        machine.Seed("00001");
        using (var form = Open())
        {
            // With skipEULA, Welcome and Registration are neighbours in both directions.
            form.skipEULA = true;
            Click(form, "button2");
            Assert.Equal(MainForm.WizPage.Registration, Page(form));
            Click(form, "button1");
            Assert.Equal(MainForm.WizPage.Welcome, Page(form));
        }
    }

    [Fact]
    public void BizSerialRegistrationEndsAtTheRefusedLicence()
    {
        machine.Seed("10000");
        using (var form = Open())
        {
            Click(form, "button2");
            Assert.Equal(MainForm.WizPage.SerialReg, Page(form));
            var serial = Get<SerialReg>(form, "pg_SerialReg").tb_Serial;
            serial.Text = "ABC-1234";
            Assert.Equal(new[] { Res("ERROR_SerialInvalid") }, Answering(DialogResult.OK, () => Click(form, "button2")));
            serial.Text = "ABCD1234";
            // ABCD1234 gets past the serial check, and the first box shows the expired message
            // followed by MainForm.expireDate.
            Assert.Equal(Res("ERROR_LicenseExipred") + MainForm.expireDate, Answering(DialogResult.OK, () => Click(form, "button2"))[0]);
            Assert.Equal(MainForm.WizPage.SerialReg, Page(form));
        }
    }
}
