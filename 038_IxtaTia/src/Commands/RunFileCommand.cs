/*
 * Starts the configured file through Process.Start, resolving its path against the folder of the
 * running assembly, so a bare file name resolves to a file beside the executable.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;


namespace IxtaTia.Commands
{
    public class RunFileCommand : CommandBase
    {
        private string _fileToRun;

        public RunFileCommand(string fileToRun)
        {
            _fileToRun = fileToRun;
        }

        public override void Execute(object parameter)
        {
            Process.Start(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), _fileToRun));
        }
    }
}
