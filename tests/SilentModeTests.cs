/*
 * Runs stubs/zalvenix.sh through bash with the scenario's variables set in front of it, and checks
 * only the exit code. Output is discarded. Every run uses the fixed RUN_DIR zalvenix-silent under
 * temp and port 18767, apart from the Machine fixture's ports.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

// The silent modes run as their own process, started by the README's start command.
public class SilentModeTests
{
    static int Start(string args, string env)
    {
        var start = new ProcessStartInfo("bash", "-c \"" + env + " RUN_DIR=" + Path.GetTempPath() + "zalvenix-silent PORT=18767 " +
            CheckEsimSlotTests.Root + "/stubs/zalvenix.sh " + args + " >/dev/null 2>&1\"") { UseShellExecute = false };
        using (var process = Process.Start(start))
        {
            process.WaitForExit();
            return process.ExitCode;
        }
    }

    /// <summary>
    /// -checkreg exits 1 for a registered machine and 0 otherwise.
    /// </summary>
    [Theory]
    [InlineData("REGISTERED=1", 1)]
    [InlineData("REGISTERED=0", 0)]
    public void CheckregTellsWhetherTheMachineIsRegistered(string env, int exitCode)
    {
        Assert.Equal(exitCode, Start("-checkreg", env));
    }

    /// <summary>
    /// Expected codes: 1 for the One capability; 2 for ABC-1234, the serial the wizard calls
    /// invalid; 3 for ABCD1234; 4 with the server off; 5 when already registered.
    /// </summary>
    [Theory]
    [InlineData("CAPABILITY=00001", 1)]
    [InlineData("CAPABILITY=10000 SERIAL=ABC-1234", 2)]
    [InlineData("CAPABILITY=10000 SERIAL=ABCD1234", 3)]
    [InlineData("CAPABILITY=10000 SERIAL=ABCD1234 SERVER=0", 4)]
    [InlineData("CAPABILITY=10000 SERIAL=ABCD1234 REGISTERED=1", 5)]
    public void AutoregExitsWithItsResult(string env, int exitCode)
    {
        Assert.Equal(exitCode, Start("-autoreg", env));
    }
}
