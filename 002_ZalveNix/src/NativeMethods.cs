using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZalveNix
{
    /// <summary>
    /// Native calls: the agent config reader of the product's library and the shell folder lookup.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("TDConfig.dll", CharSet = CharSet.Ansi)]
        internal static extern uint TDGetPrivateProfileString(string section, string key, string defaultValue,
            StringBuilder returnedString, uint size, string config);

        [DllImport("TDConfig.dll", CharSet = CharSet.Ansi)]
        internal static extern uint TDGetPrivateProfileInt(string section, string key, int defaultValue, string config);

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        internal static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, StringBuilder path, int folder, bool create);
    }
}
