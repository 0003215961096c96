// Stand-in for the encoder SDK's applet manager (QuaroFen.Smartcard.CardEdge.Artemis.Interpreter):
// which assemblies are resident on the SAM, a device not attached here.
using System;

namespace QuaroFen.Smartcard.CardEdge.Artemis.Interpreter
{
    public enum ApplicationManagerStatus
    {
        Success = 0,
        AssemblyNotPresent = 1
    }

    public class ApplicationManagerException : Exception
    {
        public ApplicationManagerStatus Status { get; private set; }

        public ApplicationManagerException(ApplicationManagerStatus status) : base(status.ToString())
        {
            Status = status;
        }
    }

    public class ResidentAssemblyInfo
    {
        public string Name { get; set; }
        public Version Version { get; set; }
    }

    public class ApplicationManager
    {
        private readonly ArtemisSam _sam;

        public ApplicationManager(ArtemisSam sam)
        {
            _sam = sam;
        }

        public bool IsAssemblyPresent(string assemblyName, out ResidentAssemblyInfo info)
        {
            string version = _sam.Exchange("ASSEMBLY " + assemblyName);
            info = string.IsNullOrEmpty(version) ? null : new ResidentAssemblyInfo { Name = assemblyName, Version = new Version(version) };
            return info != null;
        }
    }
}
