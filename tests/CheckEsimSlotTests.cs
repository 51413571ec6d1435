/*
 * Runs CheckEsimSlot.exe under mono as a child process, once per device folder, and checks its
 * exit code and standard output. Run puts the stubs/netsh folder first on PATH and names the
 * device folder in NETSH_DEVICE; both paths come from the repository root that FindRoot finds.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

// Runs CheckEsimSlot.exe as a user would: the stand-in cmd.exe first on PATH, one device folder each.
public class CheckEsimSlotTests
{
    internal static readonly string Root = FindRoot();

    /// <summary>
    /// Walks up from the test binaries' folder until it reaches one that holds All.sln. If none
    /// does, the directory turns null at the filesystem root and Path.Combine throws.
    /// </summary>
    static string FindRoot()
    {
        string dir = System.AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "All.sln")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    static (int, string) Run(string device, string args)
    {
        var start = new ProcessStartInfo("mono", Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "CheckEsimSlot.exe") + " " + args)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            StandardOutputEncoding = System.Text.Encoding.UTF8,
        };
        // Uses the Unix ":" separator; putting the folder first means its programs are found
        // before the system's.
        start.EnvironmentVariables["PATH"] = Path.Combine(Root, "stubs/netsh") + ":" + start.EnvironmentVariables["PATH"];
        start.EnvironmentVariables["NETSH_DEVICE"] = Path.Combine(Root, "tests/devices", device);
        using (var process = Process.Start(start))
        {
            // Reading all output before WaitForExit keeps the child from blocking on a full output
            // pipe.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return (process.ExitCode, output);
        }
    }

    /// <summary>
    /// Each row pairs a device folder with the expected exit code and full output. For example,
    /// en-othermap reports SlotIndex -1 and exits 3, and en-noif prints an empty name and exits 2
    /// without a slot line.
    /// </summary>
    [Theory]
    [InlineData("en-esim", 1, "CharType = ShiftJIS\nname = Cellular\nSlotIndex = 1\nUsing eSIM = True\nExitCode = 1\n")]
    [InlineData("ja-sjis-physical", 0, "CharType = ShiftJIS\nname = 携帯電話\nSlotIndex = 0\nUsing eSIM = False\nExitCode = 0\n")]
    [InlineData("ja-utf8-physical", 0, "CharType = utf-8\nname = 携帯電話\nSlotIndex = 0\nUsing eSIM = False\nExitCode = 0\n")]
    [InlineData("en-noif", 2, "CharType = ShiftJIS\nname = \nExitCode = 2\n")]
    [InlineData("en-othermap", 3, "CharType = ShiftJIS\nname = Cellular\nSlotIndex = -1\nExitCode = 3\n")]
    public void ExitCodeTellsTheSlotState(string device, int exitCode, string output)
    {
        Assert.Equal((exitCode, output), Run(device, ""));
    }

    [Fact]
    public void DbgPrintsTheRawNetshOutputs()
    {
        var (exitCode, output) = Run("en-esim", "/dbg");
        Assert.Equal(1, exitCode);
        Assert.Contains("Model              : EM1000", output);
        Assert.Contains("Executor index 0 is mapped to slot index:", output);
        Assert.Contains("Slot index 1 has state : Active eSIM", output);
    }
}
