/*
 * Prepares the machine a MainForm runs on inside the test process. It creates a fresh temp folder,
 * points process-wide environment variables for the registry, config, WMI data and logs at it, and
 * puts a license file beside the host. It also starts TDSvc.exe and the Python server on Port.
 * Seed then writes the registry keys and config for one scenario, and Open shows a form. The
 * static helpers read fields by reflection and answer message boxes. Dispose kills both children.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using ZalveNix;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The machine ZalveNix runs on in these tests, set up as stubs/zalvenix.sh sets it up: the
// installer's registry keys, the agent config, the WMI data, the TDSvc stand-in and the
// management server stand-in (on Port; nothing listens on DeadPort).
public sealed class Machine : IDisposable
{
    /// <summary>
    /// The Python server listens on Port; Seed writes DeadPort as the server root when a test needs
    /// the server unreachable.
    /// </summary>
    public const int Port = 18765, DeadPort = 18766;
    public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
    /// <summary>
    /// Each Machine instance gets a new folder name, so its registry, config and logs start empty.
    /// </summary>
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "zalvenix-" + Guid.NewGuid().ToString("N"));
    // The EULA page reads license.rtf beside the running exe, which here is the test host.
    readonly string license = Path.Combine(Application.StartupPath, "license.rtf");
    /// <summary>
    /// True when no license was there and this instance copied one in, so Dispose deletes only a
    /// file it made.
    /// </summary>
    readonly bool ownLicense;
    readonly Process service, server;

    public Machine()
    {
        Directory.CreateDirectory(Dir);
        // These settings are process-wide; the collection attribute above keeps tests from running
        // at the same time over them.
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Dir + "/registry");
        Environment.SetEnvironmentVariable("TD_CONFIG_DIR", Dir);
        Environment.SetEnvironmentVariable("WMI_DATA", CheckEsimSlotTests.Root + "/stubs/wmi.ini");
        Environment.SetEnvironmentVariable("WMI_LOG", Dir + "/reboot.log");
        Environment.SetEnvironmentVariable("TDLOC_LOG", Dir + "/tdloc.log");
        Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1");
        ownLicense = !File.Exists(license);
        if (ownLicense)
            File.Copy(Bin + "license.rtf", license);
        // The service gets the config path as its argument and serves the pipe that
        // TDSvcCommunicator connects to.
        service = Process.Start("mono", Bin + "TDSvc.exe " + Config);
        server = Process.Start("python3", CheckEsimSlotTests.Root + "/stubs/server.py " + Port);
        MainForm.serverURL = "http://127.0.0.1:" + Port;
        // Tries up to 50 times, 100 ms apart (about 5 seconds), for the server to answer, and
        // carries on even if it never does.
        for (int i = 0; i < 50 && !MainForm.IsInternetConnected(); i++)
            Thread.Sleep(100);
    }

    public string Config => Dir + "/____01";

    /// <summary>
    /// Rewrites the registry and the whole config for one scenario. The defaults give an
    /// unregistered machine with a reachable server, location mode 0 and LastCommTime 3600.
    /// registered fills only the GUID; LicenseKey stays empty.
    /// </summary>
    public void Seed(string capability, bool registered = false, bool serverUp = true, int locationMode = 0, string lastComm = "3600")
    {
        using (var key = Registry.LocalMachine.CreateSubKey(@"Software\Wow6432Node\CalnoRex\TrustDelete"))
        {
            key.SetValue("Path", Bin);
            key.SetValue("Capability", capability);
        }
        using (var key = Registry.LocalMachine.CreateSubKey(@"Software\Wow6432Node\CalnoRex\TrustDeleteTools"))
            key.SetValue("INSTALLDIR", Bin);
        File.WriteAllText(Config, "[Server]\nServerRoot1=http://127.0.0.1:" + (serverUp ? Port : DeadPort) +
            "\n[Agent]\nPollingInterval=300\nSettingName=Default Policy\nLastCommTime=" + lastComm + "\nContactInfo=Help desk\\n0120-000-000" +
            "\n[Location]\nMode=" + locationMode + "\n[Regist]\nGUID=" + (registered ? "4C4C4544-0042" : "") + "\nLicenseKey=\n");
    }

    public static MainForm Open()
    {
        var form = new MainForm();
        form.Show();
        Application.DoEvents();
        return form;
    }

    /// <summary>
    /// Looks up an instance field, public or not, on the runtime type. A wrong name makes GetField
    /// return null, so GetValue throws NullReferenceException; a wrong T throws
    /// InvalidCastException.
    /// </summary>
    public static T Get<T>(object owner, string field)
    {
        return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
    }

    static readonly System.Resources.ResourceManager resources =
        new System.Resources.ResourceManager("ZalveNix.Properties.Resources", typeof(MainForm).Assembly);

    public static string Res(string name) => resources.GetString(name);

    public static MainForm.WizPage Page(MainForm form) => Get<MainForm.WizPage>(form, "curentPage");

    public static void Click(MainForm form, string button) => Get<Button>(form, button).PerformClick();

    // Runs act and answers each message box it shows with answer; returns the boxes' texts.
    public static List<string> Answering(DialogResult answer, Action act)
    {
        var texts = new List<string>();
        var answered = new HashSet<Form>();
        // A Windows Forms timer ticks on the UI thread through the message loop. A modal message
        // box keeps that loop running, so ticks still reach boxes opened inside act.
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (sender, e) =>
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                if (answered.Add(box))
                {
                    texts.Add(Get<string>(box, "msgbox_text"));
                    // Setting DialogResult closes the modal box and returns that value to the code
                    // that showed it.
                    box.DialogResult = answer;
                }
        };
        timer.Start();
        try { act(); }
        finally { timer.Dispose(); }
        return texts;
    }

    public void Dispose()
    {
        service.Kill();
        server.Kill();
        if (ownLicense)
            File.Delete(license);
    }
}
