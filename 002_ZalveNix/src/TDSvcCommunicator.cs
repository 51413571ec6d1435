using System.IO;
using System.IO.Pipes;

namespace ZalveNix
{
    /// <summary>
    /// Client of the agent service TDSvc. Each call sends one request line over the service's local
    /// named pipe and waits for its answer, the service's result code.
    /// </summary>
    public class TDSvcCommunicator
    {
        public const string PIPE_NAME = "TDSvc";

        /// <summary>
        /// Has the service store the registration (Regist/GUID and Regist/LicenseKey).
        /// </summary>
        public int MergeRegisterInfo(string guid, string licenseKey)
        {
            return Request("MergeRegisterInfo\t" + guid + "\t" + licenseKey);
        }

        /// <summary>
        /// Has the service poll the management server now and hands back its result code.
        /// </summary>
        public int GetDirectionEx(bool immediate, out int result)
        {
            result = Request("GetDirectionEx\t" + immediate);
            return result;
        }

        private int Request(string request)
        {
            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", PIPE_NAME, PipeDirection.InOut))
            {
                pipe.Connect(5000);
                StreamWriter writer = new StreamWriter(pipe);
                StreamReader reader = new StreamReader(pipe);
                writer.WriteLine(request);
                writer.Flush();
                return int.Parse(reader.ReadLine());
            }
        }
    }
}
