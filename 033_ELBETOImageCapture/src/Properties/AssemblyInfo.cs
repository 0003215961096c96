using System.Runtime.CompilerServices;

// FingerprintCustomDataPlugin is built in the default custom-data plug-in DLL (047) and reads its
// name and description from this part's resources.
[assembly: InternalsVisibleTo("ELBETO.UniversalProgrammer.DefaultCustomDataPlugins")]
