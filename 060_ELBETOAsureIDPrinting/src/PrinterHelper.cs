using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing.Printing;
using Timer = System.Windows.Forms.Timer;

namespace ELBETO.AsureID.Printing
{
    /// <summary>
    /// Provides methods to interact with printers using the functions in the winspool.drv
    /// and mscms.dll unmanaged DLL files.
    /// </summary>
    /// <remarks>
    /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/printing/printingreference/printingfunctions.asp
    /// </remarks>
    public class PrinterHelper
    {
        /// <summary>
        /// On Mono under Linux the printers are CUPS queues, which the Win32 spooler calls do not
        /// see: the queue, default printer and printer info come from System.Drawing.Printing.
        /// </summary>
        private static readonly bool IsUnix = Environment.OSVersion.Platform == PlatformID.Unix;

        /// <summary>
        /// PRINTER_DEFAULTS structure specifies the default printer data type, the default 
        /// device mode, and the desired access for a printer object.
        /// </summary>
        /// <remarks>
        /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/intl/nls_defines_26br.asp
        /// </remarks>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private class PRINTER_DEFAULTS
        {
            /// <summary>
            /// Pointer to a null-terminated string that specifies the default data type for 
            /// print jobs submitted by an application. This string may specify one of the data types
            /// at: http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/printing/printingreference/pristructures/dataype.asp
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public String pDatatype = null;

            /// <summary>
            /// Pointer to a DEVMODE structure that specifies the default device mode used for 
            /// security checks. GDI does not use the device mode specified by this member when creating 
            /// device contexts. To ensure that a document uses a device mode, applications should specify 
            /// the device mode through the CreateDC function.
            /// </summary>
            public IntPtr pDevMode = new System.IntPtr(0);

            /// <summary>
            /// A bitmask that specifies the type of access allowed for a printer object handle.
            /// This DesiredAccess includes PRINTER_ACCESS_USE, PRINTER_ACCESS_ADMINISTER and PRINTER_ALL_ACCESS
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 DesiredAccess = 0;
        }

        /// <summary>
        /// PRINTER_DEFAULTS_W structure specifies the default printer data type, the default 
        /// device mode, and the desired access for a printer object.
        /// </summary>
        /// <remarks>http://msdn.microsoft.com/library/default.asp?url=/library/en-us/intl/nls_defines_52jm.asp</remarks>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private class PRINTER_DEFAULTS_W
        {
            /// <summary>
            /// Pointer to a null-terminated string that specifies the default data type for 
            /// print jobs submitted by an application.  This string may specify one of the data types
            /// at http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/printing/printingreference/pristructures/dataype.asp
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public String pDatatype = null;

            /// <summary>
            /// Pointer to a DEVMODE structure that specifies the default device mode used for 
            /// security checks. GDI does not use the device mode specified by this member when creating 
            /// device contexts. To ensure that a document uses a device mode, applications should specify 
            /// the device mode through the CreateDC function.
            /// </summary>
            public IntPtr pDevMode = new System.IntPtr(0);

            /// <summary>
            /// A bitmask that specifies the type of access allowed for a printer object handle.
            /// This DesiredAccess includes PRINTER_ACCESS_USE, PRINTER_ACCESS_ADMINISTER and PRINTER_ALL_ACCESS
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 DesiredAccess = 0;
        }

        /// <summary>
        /// The PRINTER_INFO_2 structure specifies information about a printer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PRINTER_INFO_2
        {
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary> 
            public String pServerName;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            public String pPrinterName;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            public String pShareName;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            public String pPortName;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            public String pDriverName;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            public String pComment;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            public String pLocation;
            /// <summary>
            /// Pointer to a DEVMODE structure that specifies and describes the printer's default device 
            /// initialization data.
            /// </summary>
            public DEVMODE pDevMode;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            public String pSepFile;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            public String pPrintProcessor;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            public String pDatatype;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            public String pParameters;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            public IntPtr pSecurityDescriptor;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public PrinterAttributes Attributes;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Priority;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 DefaultPriority;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 StartTime;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 UntilTime;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            public PrinterStatus Status;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 cJobs;
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 AveragePPM;

            /// <summary>
            /// Builds the public struct from the raw spooler record while the unmanaged buffer
            /// still holds the pointed-to data. It must therefore run inside the UseUnmanagedBuffer
            /// callback.
            /// </summary>
            internal PRINTER_INFO_2(PRINTER_INFO_2_INTERNAL raw)
            {
                pServerName = raw.pServerName;
                pPrinterName = raw.pPrinterName;
                pShareName = raw.pShareName;
                pPortName = raw.pPortName;
                pDriverName = raw.pDriverName;
                pComment = raw.pComment;
                pLocation = raw.pLocation;
                if (raw.pDevModeInternal != IntPtr.Zero)
                    pDevMode = (DEVMODE)Marshal.PtrToStructure(raw.pDevModeInternal, typeof(DEVMODE));
                else
                    pDevMode = new DEVMODE();
                pSepFile = raw.pSepFile;
                pPrintProcessor = raw.pPrintProcessor;
                pDatatype = raw.pDatatype;
                pParameters = raw.pParameters;
                pSecurityDescriptor = raw.pSecurityDescriptor;
                Attributes = raw.Attributes;
                Priority = raw.Priority;
                DefaultPriority = raw.DefaultPriority;
                StartTime = raw.StartTime;
                UntilTime = raw.UntilTime;
                // The raw status is a plain UInt32, and this cast keeps every bit, including ones
                // PrinterStatus does not name.
                Status = (PrinterStatus)raw.Status;
                cJobs = raw.cJobs;
                AveragePPM = raw.AveragePPM;
            }
        }

        // http://msdn.microsoft.com/en-us/library/cc244847.aspx
        [StructLayout(LayoutKind.Sequential)]
        internal struct PRINTER_INFO_2_INTERNAL
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public String pServerName;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pPrinterName;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pShareName;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pPortName;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pDriverName;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pComment;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pLocation;
            public IntPtr pDevModeInternal;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pSepFile;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pPrintProcessor;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pDatatype;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pParameters;
            public IntPtr pSecurityDescriptor;
            [MarshalAs(UnmanagedType.U4)]
            public PrinterAttributes Attributes;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Priority;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 DefaultPriority;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 StartTime;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 UntilTime;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Status;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 cJobs;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 AveragePPM;
        }

        /// <summary>
        /// The PRINTER_INFO_6 structure contains printer status information.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PRINTER_INFO_6
        {
            /// <summary>
            /// WINSPOOL_PRINTER_INFO_6 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public PrinterStatus Status;

            internal PRINTER_INFO_6(PRINTER_INFO_6_INTERNAL raw)
            {
                Status = (PrinterStatus)raw.Status;
            }
        }

        // http://msdn.microsoft.com/en-us/library/cc244723.aspx
        [StructLayout(LayoutKind.Sequential)]
        internal struct PRINTER_INFO_6_INTERNAL
        {
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Status;
        };

        // http://msdn.microsoft.com/en-us/library/cc244776.aspx
        [StructLayout(LayoutKind.Sequential)]
        internal struct PRINTER_INFO_8_INTERNAL
        {
            public IntPtr pDevModeInternal;
        };

        // http://msdn.microsoft.com/en-us/library/cc244777.aspx
        [StructLayout(LayoutKind.Sequential)]
        internal struct PRINTER_INFO_9_INTERNAL
        {
            public IntPtr pDevModeInternal;
        };

        /// <summary>
        /// The DOCINFOA structure structure along with the StartDoc function describes a print job.
        /// </summary>
        /// <remarks>http://msdn.microsoft.com/library/default.asp?url=/library/en-us/intl/nls_defines_80lc.asp</remarks>
        [StructLayout(LayoutKind.Sequential)]
        private class DOCINFOA
        {
            /// <summary>
            /// WINSPOOL_DOCINFOA ;
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDocName;
            /// <summary>
            /// WINSPOOL_DOCINFOA ;
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string pOutputFile;
            /// <summary>
            /// WINSPOOL_DOCINFOA ;
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDataType;
        }

        private static readonly int IDOK = 1;
        private static readonly int IDCANCEL = 2;
        private static readonly int IDABORT = 3;
        private static readonly int IDRETRY = 4;
        private static readonly int IDIGNORE = 5;
        private static readonly int IDYES = 6;
        private static readonly int IDNO = 7;

        /// <summary>
        /// The broadcast handle addresses every top-level window, for messages such as
        /// WM_DEVMODECHANGE.
        /// </summary>
        private static readonly IntPtr HWND_BROADCAST = new System.IntPtr(0xFFFF);
        private static readonly uint WM_DEVMODECHANGE = 0x001B;

        private static readonly uint ERROR_SUCCESS = 0;
        private static readonly uint ERROR_FILE_NOT_FOUND = 2;
        private static readonly uint ERROR_MORE_DATA = 234;
        private static readonly uint ERROR_INSUFFICIENT_BUFFER = 122;
        private static readonly uint ERROR_INVALID_PRINTER_NAME = 1801;

        /// <summary>
        /// DesiredAccess parameter in the PRINTER_DEFAULTS structure, used to open a printer.
        /// </summary>
        private static readonly uint PRINTER_ACCESS_USE = 0x00000008;
        /// <summary>
        /// DesiredAccess parameter in the PRINTER_DEFAULTS structure, used to open a printer.
        /// </summary>
        private static readonly uint PRINTER_ACCESS_ADMINISTER = 0x00000004;
        /// <summary>
        /// DesiredAccess parameter in the PRINTER_DEFAULTS structure, used to open a printer.
        /// </summary>
        private static readonly uint STANDARD_RIGHTS_REQUIRED = 0x000F0000;
        /// <summary>
        /// The combined mask is 0x000F000C: use (0x8), administer (0x4) and the standard required
        /// rights (0x000F0000).
        /// </summary>
        private static readonly uint PRINTER_ALL_ACCESS =
            (PrinterHelper.PRINTER_ACCESS_USE |
            PrinterHelper.STANDARD_RIGHTS_REQUIRED |
            PrinterHelper.PRINTER_ACCESS_ADMINISTER);

        private static readonly uint REG_BINARY = 3;

        private static readonly uint JOB_CONTROL_DELETE = 5;
        private static readonly uint PRINTER_ENUM_LOCAL = 0x00000002;

        /// <summary>
        /// The maximum number of retries for a DLL call that returns ERROR_INSUFFICIENT_BUFFER.
        /// </summary>
        private const int InsufficientBufferMaxRetries = 10;

        #region SendMessageTimeout flags

        [Flags]
        public enum SendMessageTimeoutFlags : uint
        {
            Normal = 0x0,
            Block = 0x1,
            AbortIfHung = 0x2,
            NoTimeoutIfNotHung = 0x8
        }

        #endregion

        #region DocumentProperties flags

        [Flags]
        public enum DocumentPropertiesMode : uint
        {
            InBuffer = 8,
            InPrompt = 4,
            OutBuffer = 2,
        }

        #endregion

        #region DEVMODE

        public struct DEVMODE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmDeviceName;
            public short dmSpecVersion;
            public short dmDriverVersion;
            public short dmSize;
            public short dmDriverExtra;
            public DevModeFields dmFields;
            public Orientation dmOrientation;
            public short dmPaperSize;
            public short dmPaperLength;
            public short dmPaperWidth;
            public short dmScale;
            public short dmCopies;
            public short dmDefaultSource;
            public short dmPrintQuality;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmFormName;
            public short dmLogPixels;
            public short dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;
            public int dmNup;
            public int dmDisplayFrequency;
            public int dmICMMethod;
            public int dmICMIntent;
            public int dmMediaType;
            public int dmDitherType;
            public int dmReserved1;
            public int dmReserved2;
            public int dmPanningWidth;
            public int dmPanningHeight;
        }

        #endregion

        #region DEVMODE dmDevModeFields

        [Flags]
        public enum DevModeFields : uint
        {
            Orientation = 0x1,
            PaperSize = 0x2,
            PaperLength = 0x4,
            PaperWidth = 0x8,
            Scale = 0x10,
            Position = 0x20,
            Nup = 0x40,
            DisplayOrientation = 0x80,
            Copies = 0x100,
            DefaultSource = 0x200,
            PrintQuality = 0x400,
            Color = 0x800,
            Duplex = 0x1000,
            YResolution = 0x2000,
            TTOption = 0x4000,
            Collate = 0x8000,
            FormName = 0x10000,
            LogPixels = 0x20000,
            BitsPerPel = 0x40000,
            PelsWidth = 0x80000,
            PelsHeight = 0x100000,
            DisplayFlags = 0x200000,
            DisplayFrequency = 0x400000,
            ICMMethod = 0x800000,
            ICMIntent = 0x1000000,
            MediaType = 0x2000000,
            DitherType = 0x4000000,
            PanningWidth = 0x8000000,
            PanningHeight = 0x10000000,
            DisplayFixedOutput = 0x20000000,
        }

        #endregion

        #region SetPrinter Command parameter
        public enum PrinterControl : int
        {
            Pause = 1,
            Resume = 2,
            Purge = 3,
            SetStatus = 4,
        }
        #endregion

        #region PRINTER_INFO_x dwAttributes

        [Flags]
        public enum PrinterAttributes : uint
        {
            None = 0,
            Queued = 0x00000001,
            Direct = 0x00000002,
            Default = 0x00000004,
            Shared = 0x00000008,
            Network = 0x00000010,
            Hidden = 0x00000020,
            Local = 0x00000040,
            EnableDevQ = 0x00000080,
            KeepPrintedJobs = 0x00000100,
            DoCompleteFirst = 0x00000200,
            WorkOffline = 0x00000400,
            EnableBidi = 0x00000800,
            RawOnly = 0x00001000,
            Published = 0x00002000,
            Fax = 0x00004000,
            TS = 0x00008000,
        }

        #endregion

        #region PRINTER_INFO_2, PRINTER_INFO_6, PRINTER_STATUS_x and PRINTER_INFO_INTERNAL Status

        [Flags]
        public enum PrinterStatus : uint
        {
            Ready = 0x00000000,
            Paused = 0x00000001,
            Error = 0x00000002,
            PendingDeletion = 0x00000004,
            PaperJam = 0x00000008,
            PaperOut = 0x00000010,
            ManualFeed = 0x00000020,
            PaperProblem = 0x00000040,
            Offline = 0x00000080,
            IoActivate = 0x00000100,
            Busy = 0x00000200,
            Printing = 0x00000400,
            OutputBinFull = 0x00000800,
            NotAvailable = 0x00001000,
            Waiting = 0x00002000,
            Processing = 0x00004000,
            Initializing = 0x00008000,
            WarmingUp = 0x00010000,
            TonerLow = 0x00020000,
            NoToner = 0x00040000,
            PagePunt = 0x00080000,
            UserIntervention = 0x00100000,
            OutOfMemory = 0x00200000,
            DoorOpen = 0x00400000,
            ServerUnknown = 0x00800000,
            PowerSave = 0x01000000
        }

        #endregion

        #region DEVMODE dmOrientation

        public enum Orientation : short
        {
            Portrait = 1,
            Landscape = 2,
        }

        #endregion

        #region DRIVER_INFO_n

        public struct DRIVER_INFO_1
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string pName;
        }
        public struct DRIVER_INFO_6
        {
            public uint cVersion;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pEnvironment;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDriverPath;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDataFile;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pConfigFile;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pHelpFile;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDependentFiles;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pMonitorName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDefaultDataType;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pszzPreviousNames;
            public FILETIME ftDriverDate;
            public ulong dwlDriverVersion;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pszMfgName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pszOEMUrl;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pszHardwareID;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pszProvider;
        }
        #endregion

        #region PORT_INFO_n

        /// <summary>
        /// The PORT_INFO_1 structure contains the name of a port. 
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct PORT_INFO_1
        {
            /// <summary>
            /// WINSPOOL_PORT_INFO_1 ;
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public String pName;
        }

        /// <summary>
        /// The PORT_INFO_2 structure contains information about a port.
        /// </summary>
        public struct PORT_INFO_2
        {
            /// <summary>
            /// WINSPOOL_PORT_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public String pPortName;
            /// <summary>
            /// WINSPOOL_PORT_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public String pMonitorName;
            /// <summary>
            /// WINSPOOL_PORT_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public String pDescription;
            /// <summary>
            /// WINSPOOL_PORT_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 fPortType;
            /// <summary>
            /// WINSPOOL_PORT_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Reserved;
        }

        #endregion

        #region JOB_INFO_n

        /// <summary>
        /// The JOB_INFO_2 structure contains information about a print job.
        /// </summary>
        public struct JOB_INFO_2
        {
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 JobId;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            public String pPrinterName;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            public String pMachineName;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            public String pUserName;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            public String pDocument;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            public String pNotifyName;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            public String pDatatype;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            public String pPrintProcessor;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            public String pParameters;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            public String pDriverName;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            public DEVMODE pDevMode;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            public String pStatus;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            public IntPtr pSecurityDescriptor;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public JobStatus Status;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Priority;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Position;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 StartTime;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 UntilTime;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 TotalPages;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Size;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            public SYSTEMTIME Submitted;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Time;
            /// <summary>
            /// WINSPOOL_JOB_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 PagesPrinted;

            internal JOB_INFO_2(JOB_INFO_2_INTERNAL raw)
            {
                JobId = raw.JobId;
                pPrinterName = raw.pPrinterName;
                pMachineName = raw.pMachineName;
                pUserName = raw.pUserName;
                pDocument = raw.pDocument;
                pNotifyName = raw.pNotifyName;
                pDatatype = raw.pDatatype;
                pPrintProcessor = raw.pPrintProcessor;
                pParameters = raw.pParameters;
                pDriverName = raw.pDriverName;
                // As in the PRINTER_INFO_2 constructor, a job without a DEVMODE gets an empty one.
                if (raw.pDevModeInternal != IntPtr.Zero)
                    pDevMode = (DEVMODE)Marshal.PtrToStructure(raw.pDevModeInternal, typeof(DEVMODE));
                else
                    pDevMode = new DEVMODE();
                pStatus = raw.pStatus;
                pSecurityDescriptor = raw.pSecurityDescriptor;
                Status = raw.Status;
                Priority = raw.Priority;
                Position = raw.Position;
                StartTime = raw.StartTime;
                UntilTime = raw.UntilTime;
                TotalPages = raw.TotalPages;
                Size = raw.Size;
                Submitted = raw.Submitted;
                Time = raw.Time;
                PagesPrinted = raw.PagesPrinted;
            }
        }


        [StructLayout(LayoutKind.Sequential)]
        internal struct JOB_INFO_2_INTERNAL
        {
            public UInt32 JobId;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pPrinterName;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pMachineName;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pUserName;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pDocument;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pNotifyName;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pDatatype;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pPrintProcessor;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pParameters;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pDriverName;
            public IntPtr pDevModeInternal;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pStatus;
            public IntPtr pSecurityDescriptor;
            [MarshalAs(UnmanagedType.U4)]
            public JobStatus Status;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Priority;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Position;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 StartTime;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 UntilTime;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 TotalPages;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Size;
            public SYSTEMTIME Submitted;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Time;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 PagesPrinted;
        }


        #endregion

        #region JOB_INFO_2 Status

        [Flags]
        public enum JobStatus : uint
        {
            /// <summary>
            /// WINSPOOL_JOB_STATUS_ ;
            /// </summary>
            Paused = 0x00000001,
            /// <summary>
            /// WINSPOOL_JOB_STATUS_ ;
            /// </summary>
            Error = 0x00000002,
            /// <summary>
            /// WINSPOOL_JOB_STATUS_ ;
            /// </summary>
            Deleting = 0x00000004,
            /// <summary>
            /// WINSPOOL_JOB_STATUS_ ;
            /// </summary>
            Spooling = 0x00000008,
            /// <summary>
            /// WINSPOOL_JOB_STATUS_ ;
            /// </summary>
            Printing = 0x00000010,
            /// <summary>
            /// WINSPOOL_JOB_STATUS_ ;
            /// </summary>
            Offline = 0x00000020,
            /// <summary>
            /// WINSPOOL_JOB_STATUS_ ;
            /// </summary>
            PaperOut = 0x00000040,
            /// <summary>
            /// WINSPOOL_JOB_STATUS_ ;
            /// </summary>
            Printed = 0x00000080,
            /// <summary>
            /// WINSPOOL_JOB_STATUS_ ;
            /// </summary>
            Deleted = 0x00000100,
            /// <summary>
            /// WINSPOOL_JOB_STATUS_ ;
            /// </summary>
            BlockedDevq = 0x00000200,
            /// <summary>
            /// WINSPOOL_JOB_STATUS_ ;
            /// </summary>
            UserIntervention = 0x00000400,
            /// <summary>
            /// WINSPOOL_JOB_STATUS_ ;
            /// </summary>
            Restart = 0x00000800,
            /// <summary>
            /// WINSPOOL_JOB_STATUS_ ;
            /// </summary>
            Complete = 0x00001000
        }

        #endregion

        #region MONITOR_INFO_n

        /// <summary>
        /// The MONITOR_INFO_2 structure contains information about a printer monitor.
        /// </summary>
        public struct MONITOR_INFO_2
        {
            /// <summary>
            /// WINSPOOL_MONITOR_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public String pName;
            /// <summary>
            /// WINSPOOL_MONITOR_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public String pEnvironment;
            /// <summary>
            /// WINSPOOL_MONITOR_INFO_2 ;
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public String pDLLName;
        }

        #endregion

        #region PRINTER_INFO_1

        public struct PRINTER_INFO_1
        {
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Flags;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pDescription;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pName;
            [MarshalAs(UnmanagedType.LPStr)]
            public String pComment;
        }

        #endregion

        #region FILETIME

        public struct FILETIME
        {
            public uint dwLowDateTime;
            public uint dwHighDateTime;
        }

        #endregion

        #region SYSTEMTIME

        public struct SYSTEMTIME
        {
            [MarshalAs(UnmanagedType.U2)]
            public short Year;
            [MarshalAs(UnmanagedType.U2)]
            public short Month;
            [MarshalAs(UnmanagedType.U2)]
            public short DayOfWeek;
            [MarshalAs(UnmanagedType.U2)]
            public short Day;
            [MarshalAs(UnmanagedType.U2)]
            public short Hour;
            [MarshalAs(UnmanagedType.U2)]
            public short Minute;
            [MarshalAs(UnmanagedType.U2)]
            public short Second;
            [MarshalAs(UnmanagedType.U2)]
            public short Milliseconds;
        }

        #endregion

        #region Printing DLLs

        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterW",
                 SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                 ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool OpenPrinterW(
           [MarshalAs(UnmanagedType.LPWStr)]string szPrinter,
           out IntPtr hPrinter,
           PRINTER_DEFAULTS_W pd);

        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true,
            ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "EnumPrintersA", SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool EnumPrinters(uint Flags,
           string Name,
           uint Level,
           IntPtr pPrinterEnum,
           uint cbBuf,
           out uint pcbNeeded,
           out uint pcReturned);

        [DllImport("winspool.drv", EntryPoint = "GetPrinterA", SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool GetPrinter(IntPtr hPrinter,
            uint Level,
            IntPtr pPrinter,
            uint cbBuf,
            out uint pcbNeeded);

        [DllImport("winspool.drv", EntryPoint = "SetPrinterA", SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool SetPrinter(IntPtr hPrinter,
            uint Level,
            IntPtr pPrinter,
            uint Command);

        [DllImport("winspool.drv", EntryPoint = "AddPrinterA", SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr AddPrinter(
            string pName,
            uint Level,
            IntPtr pPrinter);

        [DllImport("winspool.drv", EntryPoint = "DeletePrinter", SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool DeletePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "DocumentPropertiesA", SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern int DocumentProperties(
           IntPtr hWnd,
           IntPtr hPrinter,
           string pDeviceName,
           IntPtr pDevModeOutput,
           IntPtr pDevModeInput,
           DocumentPropertiesMode fMode);

        [DllImport("winspool.drv", EntryPoint = "DocumentPropertiesW", SetLastError = true,
            CharSet = CharSet.Unicode, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern int DocumentPropertiesW(
           IntPtr hWnd,
           IntPtr hPrinter,
           string pDeviceName,
           IntPtr pDevModeOutput,
           IntPtr pDevModeInput,
           DocumentPropertiesMode fMode);

        [DllImport("winspool.drv", EntryPoint = "GetDefaultPrinterA", SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool GetDefaultPrinter(
           IntPtr Name,
           out UInt32 pcReturned);

        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool StartDocPrinter(IntPtr hPrinter,
           [In] Int32 level,
           [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true,
            ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true,
            ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true,
            ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true,
            ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool WritePrinter(IntPtr hPrinter,
           IntPtr pBytes,
           Int32 dwCount,
           out Int32 dwWritten);

        [DllImport("winspool.drv", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        private static extern uint GetPrinterData(
            IntPtr hPrinter, //Handle to printer
            string pValueName, // value name
            out uint pType, // default data type
            byte[] pData,   // returned printer setup info - unmanged buffer
            uint nSize,     // size of buffer
            out uint pcbNeeded  // bytes received or required
            );

        [DllImport("winspool.drv", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern uint SetPrinterData(
            IntPtr hPrinter, //Handle to printer
            string pValueName,   // value name
            uint Type,          // value type
            byte[] pData,       // value data buffer
            uint cbData         // size
            );

        [DllImport("winspool.drv", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern uint DeletePrinterData(
            IntPtr hPrinter, //Handle to printer
            string pValueName   // value name
            );

        [DllImport("winspool.drv", EntryPoint = "EnumPrinterDriversA", SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool EnumPrinterDrivers(
           string pName,
           string pEnvironment,
           UInt32 Level,
           IntPtr pDriverInfo,
           UInt32 cbBuf,
           out UInt32 pcbNeeded,
           out UInt32 pcReturned);

        [DllImport("winspool.drv", EntryPoint = "GetJobA", SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool GetJob(
           IntPtr hPrinter,
           UInt32 JobId,
           UInt32 Level,
           IntPtr pJob,
           UInt32 cbBuf,
           out UInt32 pcbNeeded);

        [DllImport("winspool.drv", EntryPoint = "SetJobA")]
        public static extern bool SetJob
          (
          IntPtr hPrinter,
          UInt32 JobId,
          UInt32 Level,
          IntPtr pJob,
          UInt32 Command
          );

        [DllImport("winspool.drv", EntryPoint = "EnumJobsA", SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool EnumJobs(
            IntPtr hPrinter,
            UInt32 FirstJobs,
            UInt32 NoJobs,
            UInt32 Level,
            IntPtr pJob,
            UInt32 cbBuf,
            out UInt32 pcbNeeded,
            out UInt32 pcReturned);

        [DllImport("winspool.drv", EntryPoint = "EnumMonitorsA", SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool EnumMonitors(
            string pName,
            UInt32 Level,
            IntPtr pMonitors,
            UInt32 cbBuf,
            out UInt32 pcbNeeded,
            out UInt32 pcReturned);

        [DllImport("winspool.drv", EntryPoint = "AddMonitorA", SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool AddMonitor(
            string pName,
            UInt32 Level,
            IntPtr pMonitors);

        [DllImport("winspool.drv", EntryPoint = "AddPortExW", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool AddPortEx(
            IntPtr szServerName,
            UInt32 Level,
            IntPtr pInfo,
            string szMonitor);

        [DllImport("winspool.drv", EntryPoint = "EnumPortsA", SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool EnumPorts(
            string pName,
            UInt32 Level,
            IntPtr pPorts,
            UInt32 cbBuf,
            out UInt32 pcbNeeded,
            out UInt32 pcReturned);

        [DllImport("winspool.drv", EntryPoint = "DeletePortA", SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Ansi, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool DeletePort(
            string pName,
            IntPtr hWnd,
            string pPortName);

        [DllImport("mscms.dll", EntryPoint = "InstallColorProfileW", SetLastError = true,
            CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool InstallColorProfile(
            string pMachineName,
            string pProfileName);

        [DllImport("mscms.dll", EntryPoint = "AssociateColorProfileWithDeviceW", SetLastError = true,
            CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool AssociateColorProfileWithDevice(
            string pMachineName,
            string pProfileName,
            string pDeviceName);

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessageTimeout(
            IntPtr hWnd,
            uint Msg,
            UIntPtr wParam,
            IntPtr lParam,
            SendMessageTimeoutFlags fuFlags,
            uint uTimeout,
            out UIntPtr lpdwResult);


        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr GlobalLock(IntPtr hMem);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool GlobalUnlock(IntPtr hMem);

        #endregion

        #region Laser printing helpers

        /// <summary>
        /// These flags are volatile because other threads read and write them without locking.
        /// </summary>
        private static volatile bool _asyncLaserOpSuccessful = false;

        private static volatile bool _asyncCardFeedLock = false;

        private static volatile bool _cancelLaserCardTransportOp = false;

        private static volatile bool _printLaserCardTransportInUse = false;

        private static volatile PrintDocument _printDoc = null;

        private static volatile string _laserOpPrinterName = string.Empty;

        public delegate bool LaserOperationCallback();

        private static LaserOperationCallback _laserOpCallback = null;

        private static string _laserOpIpAddress = string.Empty;

        public static bool PrintLaserCardTransportInUse
        {
            get { return _printLaserCardTransportInUse; }
            // This setter does no synchronisation beyond the volatile field, so check-then-set by
            // callers is not atomic.
            set { _printLaserCardTransportInUse = value; }
        }

        #endregion

        #region Put it in an exception handling wrapper

        /// <summary>
        /// General exception-handling custom wrapper for a DLL method.
        /// </summary>
        /// <typeparam name="T">Return type of DLL function.</typeparam>
        /// <param name="functionName">Name of unmanaged function to use in exception descriptions.</param>
        /// <param name="del">Extended delegate class which invokes the DLL method.</param>
        /// <returns></returns>
        private static T AutoRetryInsufficientBufferError<T>(string functionName, FunctionInvoker<T> del)
        {
            int currentTries = 0;
            // Only ERROR_INSUFFICIENT_BUFFER leads to another attempt, for up to
            // InsufficientBufferMaxRetries (10) tries. After 10 such failures an
            // ApplicationException naming the function is thrown.
            while (currentTries < InsufficientBufferMaxRetries)
            {
                try
                {
                    return del();
                }
                catch (Win32Exception ex)
                {
                    // Rethrowing with "throw ex" resets the stack trace to this frame.
                    if (ex.NativeErrorCode != ERROR_INSUFFICIENT_BUFFER)
                        throw ex;
                }
                currentTries++;
            }

            throw new ApplicationException(string.Format("{0} failed {1} time(s)",
                functionName, InsufficientBufferMaxRetries));
        }

        private delegate T FunctionInvoker<T>();

        #endregion

        #region Run code as a user

        /// <summary>
        /// Opens the specified printer and allows code to be run in an exception-handling block.
        /// </summary>
        /// <param name="printerName">Printer to be used in the delegated code.</param>
        /// <param name="del">Delegate method using the printer.</param>
        private static void UsePrinter(string printerName, PrinterUser del)
        {
            IntPtr hPrinter = new System.IntPtr(0x0);
            try
            {
                // hPrinter stays zero if OpenPrinter throws, so the finally block closes only a
                // handle that was really opened.
                hPrinter = OpenPrinter(printerName);
                // The handle is closed as soon as del returns, so del must not keep hPrinter for
                // later use.
                del(hPrinter);
            }
            finally
            {
                if (hPrinter != IntPtr.Zero)
                    ClosePrinter(hPrinter);
            }
        }

        private delegate void PrinterUser(IntPtr hPrinter);

        /// <summary>
        /// Opens an unmanaged buffer and allows code to be run in an exception-handling block.
        /// </summary>
        /// <param name="bytes">Size of the unmanaged buffer</param>
        /// <param name="del">Delegate method using the unmanaged buffer.</param>
        private static void UseUnmanagedBuffer(int bytes, UnmanagedBufferUser del)
        {
            IntPtr pBuffer = System.IntPtr.Zero;
            try
            {
                // The buffer is freed when del returns. Structures read from it must be fully
                // copied into managed values inside del.
                pBuffer = Marshal.AllocHGlobal(bytes);
                del(pBuffer);
            }
            finally
            {
                if (pBuffer != IntPtr.Zero)
                    Marshal.FreeHGlobal(pBuffer);
            }
        }

        private delegate void UnmanagedBufferUser(IntPtr pBuffer);

        #endregion

        #region You tell me please...

        /// <summary>
        /// Returns an array of the current printers installed on operating system in which this
        /// program is running.
        /// </summary>
        /// <returns>StringCollection of installed printers.</returns>
        public static string[] GetPrintersNames()
        {
            System.Drawing.Printing.PrinterSettings.StringCollection backingCollection = PrinterSettings.InstalledPrinters;
            // Copies the printer names out of the StringCollection. An empty installation yields a
            // zero-length array.
            string[] retArray = new string[backingCollection.Count];
            // Mono's StringCollection.CopyTo is not implemented: the names are read one by one.
            for (int i = 0; i < retArray.Length; i++)
                retArray[i] = backingCollection[i];
            return retArray;
        }

        /// <summary>
        /// Returns the name of the system's default printer.
        /// </summary>
        /// <returns>Name of the system's default printer; otherwise a 0-length string.</returns>
        public static string GetDefaultPrinterName()
        {
            if (IsUnix)
                return new PrinterSettings().PrinterName;
            uint bufferSize;
            string rtnValue = "";

            // The first call only queries the required buffer size in characters. With the ANSI
            // entry point one byte per character includes the terminator.
            GetDefaultPrinter(System.IntPtr.Zero, out bufferSize);
            UseUnmanagedBuffer((int)bufferSize, delegate(IntPtr pName)
            {
                // If the second call fails, for example because there is no default printer,
                // rtnValue stays an empty string.
                if (GetDefaultPrinter(pName, out bufferSize))
                    rtnValue = Marshal.PtrToStringAnsi(pName);
            });

            return rtnValue;
        }

        /// <summary>
        /// Opens a printer using the printer name.
        /// </summary>
        /// <param name="szPrinterName">String containing printer name</param>
        /// <returns>Pointer to the open printer; otherwise Win32Exception</returns>
        // http://msdn.microsoft.com/library/default.asp?url=/library/en-us/intl/nls_defines_6svt.asp
        private static IntPtr OpenPrinter(string szPrinterName)
        {
            IntPtr hPrinter = new System.IntPtr(0x0);
            PRINTER_DEFAULTS_W defaults = new PRINTER_DEFAULTS_W();
            defaults.DesiredAccess = PRINTER_ACCESS_USE;
            // The handle is opened with PRINTER_ACCESS_USE only, so operations needing administer
            // rights fail on handles from this method.
            if (!(OpenPrinterW(szPrinterName, out hPrinter, defaults)))
                throw new Win32Exception(Marshal.GetLastWin32Error());
            return hPrinter;
        }

        /// <summary>
        /// Checks whether a printer exists.
        /// </summary>
        /// <param name="printerName">Printer name for check</param>
        /// <returns>Flag indicating if the printer exists</returns>
        public static bool CheckPrinterExists(string printerName)
        {
            if (IsUnix)
                return Array.IndexOf(GetPrintersNames(), printerName) >= 0;
            IntPtr ptrPrintHandle = new System.IntPtr(0x0);
            PRINTER_DEFAULTS_W defaults = new PRINTER_DEFAULTS_W();
            defaults.DesiredAccess = PRINTER_ACCESS_USE;
            // Returns false rather than throwing, and any handle that was opened is closed right
            // away.
            bool rtnValue = OpenPrinterW(printerName, out ptrPrintHandle, defaults);

            if (ptrPrintHandle != IntPtr.Zero)
                ClosePrinter(ptrPrintHandle);

            return rtnValue;
        }

        /// <summary>
        /// Returns an array of the current printers installed on operating system in which this
        /// program is running.
        /// </summary>
        /// <returns>Array of PRINTER_INFO_2 structures providing data for each printer</returns>
        // http://msdn.microsoft.com/en-us/library/cc244756.aspx
        public static PRINTER_INFO_2[] GetPrinters()
        {
            return AutoRetryInsufficientBufferError("EnumPrinters",
                delegate()
                {
                    return GetPrintersInternal();
                });
        }

        /// <summary>
        /// Non-exception-handling method of GetPrinters()
        /// </summary>
        /// <returns>Array of PRINTER_INFO_2 structures providing data for each printer</returns>
        private static PRINTER_INFO_2[] GetPrintersInternal()
        {
            uint iBytesNeeded;
            uint rtnRecords;
            int apiError = 0;
            PRINTER_INFO_2[] printers = new PRINTER_INFO_2[0];

            // The first call passes a null buffer and zero size only to learn the byte count.
            // ERROR_INSUFFICIENT_BUFFER is the expected result here, and any other error is
            // thrown.
            if (!EnumPrinters(PRINTER_ENUM_LOCAL, null, 2, System.IntPtr.Zero, 0, out iBytesNeeded, out rtnRecords))
            {
                apiError = Marshal.GetLastWin32Error();
                if (apiError != ERROR_INSUFFICIENT_BUFFER)
                    throw new Win32Exception(apiError);
            }

            UseUnmanagedBuffer((int)iBytesNeeded, delegate(IntPtr pPrintersBuffer)
            {
                // If printers are added between the two calls, this call can fail with
                // ERROR_INSUFFICIENT_BUFFER. That Win32Exception reaches
                // AutoRetryInsufficientBufferError, which repeats the whole size-then-fetch
                // sequence.
                if (!EnumPrinters(PRINTER_ENUM_LOCAL, null, 2, pPrintersBuffer, iBytesNeeded, out iBytesNeeded, out rtnRecords))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                printers = new PRINTER_INFO_2[rtnRecords];

                // Each record is read at a fixed stride of Marshal.SizeOf(PRINTER_INFO_2_INTERNAL)
                // from the buffer start.
                Int64 calcPointer = ((IntPtr)pPrintersBuffer).ToInt64();
                for (int i = 0; i < rtnRecords; i++)
                {
                    PRINTER_INFO_2_INTERNAL rawPrinterInfo = (PRINTER_INFO_2_INTERNAL)Marshal.PtrToStructure(new IntPtr(calcPointer), typeof(PRINTER_INFO_2_INTERNAL));
                    calcPointer += Marshal.SizeOf(typeof(PRINTER_INFO_2_INTERNAL));
                    printers[i] = new PRINTER_INFO_2(rawPrinterInfo);
                }
            });

            return printers;
        }

        /// <summary>
        /// Returns configuration information about a specific printer.
        /// </summary>
        /// <param name="printerName">Printer name</param>
        /// <returns>Containing printer settings</returns>
        public static PRINTER_INFO_2 GetPrinter(string printerName)
        {
            // A CUPS queue has no Windows driver name; the queue name stands in for it.
            if (IsUnix)
                return new PRINTER_INFO_2 { pPrinterName = printerName, pDriverName = printerName };
            return AutoRetryInsufficientBufferError("GetPrinter",
                delegate()
                {
                    return GetPrinterInternal(printerName);
                });
        }

        /// <summary>
        /// Non-exception-handling method of GetPrinter()
        /// </summary>
        /// <param name="printerName">Printer name</param>
        /// <returns>Containing printer settings</returns>
        private static PRINTER_INFO_2 GetPrinterInternal(string printerName)
        {
            uint iBytesNeeded;
            uint iBytesUsed;
            PRINTER_INFO_2 printer;
            int apiError = 0;

            printer = new PRINTER_INFO_2();

            UsePrinter(printerName, delegate(IntPtr hPrinter)
            {
                if (!GetPrinter(hPrinter, 2, System.IntPtr.Zero, 0, out iBytesNeeded))
                {
                    apiError = Marshal.GetLastWin32Error();
                    if (apiError != ERROR_INSUFFICIENT_BUFFER)
                        throw new Win32Exception(apiError);
                }

                UseUnmanagedBuffer((int)iBytesNeeded, delegate(IntPtr pPrinter)
                {
                    if (!GetPrinter(hPrinter, 2, pPrinter, iBytesNeeded, out iBytesUsed))
                        throw new Win32Exception(Marshal.GetLastWin32Error());

                    PRINTER_INFO_2_INTERNAL rawPrinterInfo = (PRINTER_INFO_2_INTERNAL)Marshal.PtrToStructure(pPrinter, typeof(PRINTER_INFO_2_INTERNAL));
                    printer = new PRINTER_INFO_2(rawPrinterInfo);
                });
            });

            return printer;
        }

        /// <summary>
        /// Returns the first print job of the specified printer.
        /// </summary>
        /// <param name="printerName">Printer name</param>
        /// <param name="job">JOB_INFO_2 structure of the first print job, if any</param>
        /// <returns>True if the printer has a print job; otherwise false</returns>
        // http://msdn.microsoft.com/en-us/library/cc244690.aspx
        public static bool GetPrintingJob(string printerName, out JOB_INFO_2 job)
        {
            // A jobCount of 1 asks EnumJobs for at most one job starting at index 0, so this
            // returns the first queued job only.
            JOB_INFO_2[] jobs = GetJobs(printerName, 1);
            if (jobs.Length > 0)
            {
                job = jobs[0];
                return true;
            }
            job = new JOB_INFO_2();
            return false;
        }

        /// <summary>
        /// Return an array of JOB_INFO_2 structures for the specified printer.
        /// </summary>
        /// <param name="printerName">Printer name</param>
        /// <returns>Array of JOB_INFO_2 structures containing print job settings</returns>
        // http://msdn.microsoft.com/en-us/library/cc244690.aspx
        public static JOB_INFO_2[] GetJobs(string printerName)
        {
            // uint.MaxValue as the job count means no upper limit on returned jobs.
            return GetJobs(printerName, uint.MaxValue);
        }

        /// <summary>
        /// Return an array of JOB_INFO_2 structures for the specified printer.
        /// </summary>
        /// <param name="printerName">Printer name</param>
        /// <returns>Array of JOB_INFO_2 structures containing print job settings</returns>
        // http://msdn.microsoft.com/en-us/library/cc244690.aspx
        private static JOB_INFO_2[] GetJobs(string printerName, UInt32 jobCount)
        {
            return AutoRetryInsufficientBufferError("EnumJobs",
                delegate()
                {
                    return GetJobsInternal(printerName, jobCount);
                });
        }

        /// <summary>
        /// Non-exception-handling method of GetJobs()
        /// </summary>
        /// <param name="printerName">Printer name</param>
        /// <param name="jobCount">Maximum number of print jobs to retrieve information about</param>
        /// <returns>Array of JOB_INFO_2 structures containing print job settings</returns>
        private static JOB_INFO_2[] GetJobsInternal(string printerName, UInt32 jobCount)
        {
            uint iBytesNeeded;
            uint iBytesUsed;
            int apiError = 0;
            JOB_INFO_2[] jobs = new JOB_INFO_2[0];

            UsePrinter(printerName, delegate(IntPtr hPrinter)
            {
                // A printer with an empty queue may report zero bytes needed. The buffer is then
                // allocated with size 0, and the loop runs zero times.
                if (!EnumJobs(hPrinter, 0, jobCount, 2, System.IntPtr.Zero, 0, out iBytesNeeded, out iBytesUsed))
                {
                    apiError = Marshal.GetLastWin32Error();
                    if (apiError != ERROR_INSUFFICIENT_BUFFER)
                        throw new Win32Exception(apiError);
                }

                UseUnmanagedBuffer((int)iBytesNeeded, delegate(IntPtr pJobsBuffer)
                {
                    if (!EnumJobs(hPrinter, 0, jobCount, 2, pJobsBuffer, iBytesNeeded, out iBytesNeeded, out iBytesUsed))
                        throw new Win32Exception(Marshal.GetLastWin32Error());

                    // For EnumJobs the last out parameter is the number of records returned, not a
                    // byte count, despite the name iBytesUsed. It sizes the array and bounds the
                    // loop.
                    jobs = new JOB_INFO_2[iBytesUsed];

                    // The job records are walked with the same fixed stride and 64-bit pointer
                    // arithmetic as GetPrintersInternal.
                    Int64 pJob = ((IntPtr)pJobsBuffer).ToInt64();
                    for (int i = 0; i < iBytesUsed; i++)
                    {
                        JOB_INFO_2_INTERNAL rawJobInfo = (JOB_INFO_2_INTERNAL)Marshal.PtrToStructure(new IntPtr(pJob), typeof(JOB_INFO_2_INTERNAL));
                        pJob += Marshal.SizeOf(typeof(JOB_INFO_2_INTERNAL));
                        jobs[i] = new JOB_INFO_2(rawJobInfo);
                    }
                });
            });

            return jobs;
        }

        /// <summary>
        /// Return a DEVMODE structure from the users interaction with the printer driver interface.
        /// </summary>
        /// <param name="printerName">Printer name</param>
        /// <param name="parentWindow">Parent window handle - if the function succeeds it returns IDOK otherwise use GetLastWin32Error</param>
        /// <returns>DEVMODE structure containing the mode in which the device is to be configured.</returns>
        public static DEVMODE DisplayPrinterDriver(string printerName, IntPtr parentWindow)
        {
            int iNeededBytes;
            DEVMODE devmode;

            devmode = new DEVMODE();

            UsePrinter(printerName, delegate(IntPtr hPrinter)
            {
                // Mode 0 with null buffers returns the size in bytes of the driver's full DEVMODE,
                // including driver-private data. A negative value means failure.
                iNeededBytes = DocumentProperties(System.IntPtr.Zero, hPrinter, printerName, System.IntPtr.Zero, System.IntPtr.Zero, 0);
                if (iNeededBytes < 0)
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                UseUnmanagedBuffer(iNeededBytes, delegate(IntPtr pDevMode)
                {
                    // InPrompt shows the driver dialog, and OutBuffer writes the result into
                    // pDevMode. On cancel the default-constructed DEVMODE is returned.
                    int rtnValue = DocumentProperties(parentWindow, hPrinter, printerName, pDevMode, System.IntPtr.Zero, (DocumentPropertiesMode.InPrompt | DocumentPropertiesMode.OutBuffer));

                    if (rtnValue < 0)
                        throw new Win32Exception(Marshal.GetLastWin32Error());

                    if (rtnValue == IDOK)
                        devmode = (DEVMODE)Marshal.PtrToStructure(pDevMode, typeof(DEVMODE));
                });
            });

            return devmode;
        }

        /// <summary>
        /// Display the printer driver interface.
        /// </summary>
        /// <param name="printerName">Printer name</param>
        /// <param name="parentWindow">Parent window handle</param>
        /// <param name="DevMode">Pointer to DEVMODE structure returned from the users interaction with the printer driver interface.</param>
        /// <returns></returns>
        public static bool DisplayPrinterDriver(string printerName, IntPtr parentWindow, ref IntPtr DevMode)
        {
            return DisplayPrinterDriver(printerName, parentWindow, ref DevMode, false);
        }

        /// <summary>
        /// Display the printer driver interface.
        /// </summary>
        /// <param name="printerName">Printer name</param>
        /// <param name="parentWindow">Parent window handle</param>
        /// <param name="DevMode">Pointer to DEVMODE structure returned from the users interaction with the printer driver interface.</param>
        /// <param name="InputDevMode">Flag to determine whether or not the DEVMODE being passed contained in pDevMode is to be used.</param>
        /// <returns></returns>
        public static bool DisplayPrinterDriver(string printerName, IntPtr parentWindow, ref IntPtr DevMode, bool InputDevMode)
        {
            int iNeededBytes;
            DocumentPropertiesMode docProp;
            IntPtr pDevModeOut = IntPtr.Zero;
            IntPtr pDevModeIn = IntPtr.Zero;
            bool rtnValue = false;

            // With InputDevMode the caller's DEVMODE seeds the dialog through InBuffer. Otherwise
            // the dialog starts from the printer's defaults.
            if (InputDevMode)
            {
                docProp = DocumentPropertiesMode.InBuffer | DocumentPropertiesMode.InPrompt | DocumentPropertiesMode.OutBuffer;
                pDevModeIn = DevMode;
            }
            else
            {
                docProp = DocumentPropertiesMode.InPrompt | DocumentPropertiesMode.OutBuffer;
            }

            UsePrinter(printerName, delegate(IntPtr hPrinter)
            {
                iNeededBytes = DocumentPropertiesW(System.IntPtr.Zero, hPrinter, printerName, System.IntPtr.Zero, System.IntPtr.Zero, 0);
                if (iNeededBytes < 0)
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                // This buffer is not freed by UsePrinter. Ownership passes to the caller through
                // DevMode, or it is freed below when the input buffer is kept.
                pDevModeOut = Marshal.AllocHGlobal(iNeededBytes);

                int apiValue = DocumentPropertiesW(parentWindow, hPrinter, printerName, pDevModeOut, pDevModeIn, docProp);

                if (apiValue < 0)
                {
                    if (pDevModeOut != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(pDevModeOut);
                    }

                    // On failure the caller's input buffer is freed too. The caller must not free
                    // DevMode again after this method throws.
                    if (pDevModeIn != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(pDevModeIn);
                    }

                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                if (apiValue == IDOK)
                    rtnValue = true;
            });

            // On OK, or when there was no input, the caller gets the new output buffer and any
            // input buffer is freed. On cancel with an input buffer, the caller keeps the original
            // input and the output buffer is freed. Either way the caller owns and must free the
            // returned pointer with FreeHGlobal.
            if (rtnValue || (!InputDevMode))
            {
                if (pDevModeIn != IntPtr.Zero)
                    Marshal.FreeHGlobal(pDevModeIn);
                DevMode = pDevModeOut;
            }
            else
            {
                if (pDevModeOut != IntPtr.Zero)
                    Marshal.FreeHGlobal(pDevModeOut);
                DevMode = pDevModeIn;
            }

            return rtnValue;
        }

        /// <summary>
        /// Returns the status of the specified printer.
        /// NOTE: It has been observed that this method can return incorrect results.
        /// </summary>
        /// <param name="printerName">Printer name</param>
        /// <returns>Current printer status</returns>
        [Obsolete("Not working very well", false)]
        public static PrinterStatus GetPrinterStatus(string printerName)
        {
            uint iBytesNeeded;
            uint iBytesUsed;
            PRINTER_INFO_6 printer;
            int apiError = 0;

            printer = new PRINTER_INFO_6();

            UsePrinter(printerName, delegate(IntPtr hPrinter)
            {
                // Level 6 returns only the status word. The query-size-then-fetch pattern matches
                // GetPrinterInternal.
                if (!GetPrinter(hPrinter, 6, System.IntPtr.Zero, 0, out iBytesNeeded))
                {
                    apiError = Marshal.GetLastWin32Error();
                    if (apiError != ERROR_INSUFFICIENT_BUFFER)
                        throw new Win32Exception(apiError);
                }

                UseUnmanagedBuffer((int)iBytesNeeded, delegate(IntPtr pPrinter)
                {
                    if (!GetPrinter(hPrinter, 6, pPrinter, iBytesNeeded, out iBytesUsed))
                        throw new Win32Exception(Marshal.GetLastWin32Error());

                    PRINTER_INFO_6_INTERNAL rawPrinterInfo = (PRINTER_INFO_6_INTERNAL)Marshal.PtrToStructure(pPrinter, typeof(PRINTER_INFO_6_INTERNAL));
                    printer = new PRINTER_INFO_6(rawPrinterInfo);
                });
            });

            return printer.Status;
        }

        #endregion

        #region Send bytes through the print spool to the printer

        /// <summary>
        /// Sends bytes through the print spool to a printer.
        /// </summary>
        /// <param name="printerName">Printer name to which to send the byte stream</param>
        /// <param name="docName">Name of the document being sent to the printer</param>
        /// <param name="pBytes">Unmanaged pointer to the byte stream</param>
        /// <param name="dwCount">Number of bytes in the stream</param>
        /// <remarks>
        /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/intl/nls_defines_9sir.asp
        /// </remarks>
        private static void SendBytesToPrinter(string printerName, string docName, IntPtr pBytes, Int32 dwCount)
        {
            Int32 dwWritten = 0;
            DOCINFOA di = new DOCINFOA();
            bool bSuccess = false; // Assume failure unless you specifically succeed.

            di.pDocName = docName;
            // RAW sends the bytes to the device unchanged, with no driver rendering.
            di.pDataType = "RAW";
            di.pOutputFile = null;

            UsePrinter(printerName, delegate(IntPtr hPrinter)
            {
                // Pages and documents are closed only if they were opened, in reverse order.
                // EndPage and EndDoc run even when WritePrinter fails, so the spooler job is not
                // left open.
                if (StartDocPrinter(hPrinter, 1, di))
                {
                    if (StartPagePrinter(hPrinter))
                    {
                        bSuccess = WritePrinter(hPrinter, pBytes, dwCount, out dwWritten);
                        EndPagePrinter(hPrinter);
                    }
                    EndDocPrinter(hPrinter);
                }

                // Any failed step of StartDoc, StartPage or WritePrinter is reported from the last
                // Win32 error. dwWritten is not compared with dwCount, so a short write with a
                // true result is not reported.
                if (!bSuccess)
                    throw new Win32Exception(Marshal.GetLastWin32Error());
            });
        }

        /// <summary>
        /// Sends bytes through the print spool to a printer.
        /// </summary>
        /// <param name="printerName">Printer name to which to send the byte stream</param>
        /// <param name="docName">Name of the document being sent to the printer</param>
        /// <param name="bytes">Byte stream</param>
        public static void SendBytesToPrinter(string printerName, string docName, byte[] bytes)
        {
            IntPtr pBytes = System.IntPtr.Zero;
            // A null byte array throws NullReferenceException here, before any unmanaged memory is
            // allocated.
            Int32 dwCount = bytes.Length;

            try
            {
                // Allocate some unmanaged memory for those bytes.
                pBytes = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(dwCount);
                // Copy the managed byte array into the unmanaged array.
                System.Runtime.InteropServices.Marshal.Copy(bytes, 0, pBytes, dwCount);

                SendBytesToPrinter(printerName, docName, pBytes, dwCount);
            }
            finally
            {
                // Free the unmanaged memory that you allocated earlier.
                if (pBytes != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(pBytes);
            }
        }

        #endregion

        #region Send APDU

        // APDU Command/Response Transport
        public static byte[] PassthroughAPDU(string printerName, byte[] UtilityCommand, bool APDU)
        {
            string pSchema;
            // The schema string selects whether the passthrough request uses APDU transport. The
            // same variable is later overwritten by GetOutputData.
            if (APDU)
                pSchema = "\\Printer.Garderio.Passthrough:APDU"; // Turns on APDU Transport
            else
                pSchema = "\\Printer.Garderio.Passthrough"; // Turns off APDU Transport

            BidiSplWrap.IBidiSpl iBidiSpool = (BidiSplWrap.IBidiSpl)
                    Activator.CreateInstance(typeof(BidiSplWrap.BidiSpl), true);

            // Connect to the printer
            iBidiSpool.BindDevice(printerName, 2);

            BidiSplWrap.IBidiRequest data = (BidiSplWrap.IBidiRequest)
                Activator.CreateInstance(typeof(BidiSplWrap.BidiRequest), true);

            // Send schema
            data.SetSchema(pSchema);

            // Call SetInputData to send utility command
            IntPtr pData = Marshal.AllocCoTaskMem(UtilityCommand.Length);
            Marshal.Copy(UtilityCommand, 0, pData, UtilityCommand.Length);

            // Type 7 labels the input as a binary blob of UtilityCommand.Length bytes.
            data.SetInputData(7, pData, Convert.ToUInt32(UtilityCommand.Length));

            // Call SendRecv passing Request object
            iBidiSpool.SendRecv("Get", data);

            // Call GetOutputData to read the response (including UtilResultCode)
            uint Type = 0;
            IntPtr pDataArray = IntPtr.Zero;
            uint Count = 0;
            data.GetOutputData(0, out pSchema, out Type, out pDataArray, out Count);
            // A zero Count gives an empty array and skips the copy.
            byte[] res = new byte[Count];
            if (Count > 0)
                Marshal.Copy(pDataArray, res, 0, res.Length);

            // Call unbind on BidiSpool object to end the negotiation
            iBidiSpool.UnbindDevice();

            // These releases run only if every step above succeeded. Any exception from the COM
            // calls leaves pData and the COM objects unreleased.
            Marshal.FreeCoTaskMem(pData);
            Marshal.FreeCoTaskMem(pDataArray);
            Marshal.ReleaseComObject(data);
            Marshal.ReleaseComObject(iBidiSpool);

            return res;
        }

        #endregion
    }
}
