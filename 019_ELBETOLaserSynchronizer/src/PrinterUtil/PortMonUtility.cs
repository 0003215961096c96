using System;
using Microsoft.Win32;

namespace ELBETO.Laser.Synchronizer.PrinterUtil
{
    /// <summary>
    /// Reads a printer's port configuration from the spooler's registry keys.
    /// </summary>
    public class PortMonUtility
    {
        private const string PRINTERS_KEY = @"SYSTEM\CurrentControlSet\Control\Print\Printers\";
        private const string TCP_PORTS_KEY = @"SYSTEM\CurrentControlSet\Control\Print\Monitors\Standard TCP/IP Port\Ports\";

        /// <summary>
        /// Gets the address of the network printer behind a printer name (its Standard TCP/IP
        /// port's host).
        /// </summary>
        /// <exception cref="InvalidOperationException">The printer is not on a network port.</exception>
        public string IPAddressFromPrinterName(string PrinterName)
        {
            string port = null;
            using (RegistryKey printerKey = Registry.LocalMachine.OpenSubKey(PRINTERS_KEY + PrinterName))
            {
                if (printerKey != null)
                {
                    port = printerKey.GetValue("Port") as string;
                }
            }
            if (!string.IsNullOrEmpty(port))
            {
                using (RegistryKey portKey = Registry.LocalMachine.OpenSubKey(TCP_PORTS_KEY + port))
                {
                    if (portKey != null)
                    {
                        string address = (portKey.GetValue("IPAddress") as string);
                        if (string.IsNullOrEmpty(address))
                        {
                            address = portKey.GetValue("HostName") as string;
                        }
                        if (!string.IsNullOrEmpty(address))
                        {
                            return address;
                        }
                    }
                }
            }
            throw new InvalidOperationException(string.Format("Printer {0} is not on a TCP/IP port.", PrinterName));
        }
    }
}
