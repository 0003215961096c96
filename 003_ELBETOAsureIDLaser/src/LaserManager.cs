/*
 * Drives a card laser engraver over TCP text sessions. Each operation opens or reuses a
 * TelnetSessionManager, sends a one-line XML command built by CreateXmlTelnetCommand, and reads
 * the laser's attribute-style replies back with plain string searches rather than an XML parser.
 * Most commands use a two-step handshake: an immediate reply whose valid attribute must be "true",
 * then, for longer work, a later socket reply whose executed attribute must be "true" for the same
 * command name. Public methods mostly come in pairs: one opens and disposes its own session, and
 * the other takes a caller's session so that feed, mark, rotate and eject can share one
 * connection. State shared across calls is the _cancelMarking flag, which CancelEngraving sets and
 * the wait loops poll, plus the session kept by FeedCardIntoEngraver for a later reply read.
 * Registry values supply timeouts, retry counts and feature switches, and an optional file log
 * records commands and timings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace ELBETO.AsureID.Laser
{
	using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Net.Sockets;
    using System.Text;
    using System.IO;
    using System.Globalization;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    using System.Threading;
    using System.Diagnostics;

    using Microsoft.Win32;

    /// <summary>
    /// Provides the interface to communicate with a Z-Laser printer.
    /// </summary>
    public class LaserManager : ILaserManager
    {
        /// <summary>
        /// The name of main directory collecting laser related files and folders.
        /// </summary>
        public const string USER_DATA_DIR_NAME = "User Data";

        /// <summary>
        /// The path, relative from the IXLA Laser configuration folder, to the folder containing the
        /// AsureID laser job templates.
        /// </summary>
        public const string ASUREID_TEMPLATE_DIR_PATH = "Templates\\AsureID";

        /// <summary>
        /// The name of the named parameter for the create job command.
        /// </summary>
        private const string CREATE_JOB_TEMPLATE_PARAM = "template";

        /// <summary>
        /// The name of the named parameter for the start job command.
        /// </summary>
        private const string START_JOB_SOURCE_PARAM = "source";

        /// <summary>
        /// The name of the AsureID laser job template.
        /// </summary>
        private const string ASUREID_TEMPLATE_NAME = "AsureID";

        /// <summary>
        /// The expected value of the valid= XML attribute of each valid laser response.
        /// </summary>
        private const string COMMAND_RESPONSE_VALID = "valid";

        /// <summary>
        /// Maximum number of Pens allowed in the system
        /// </summary>
        private const int MAX_PENS = 30;

        #region Private Member Variables

        /// <summary>
        /// The format of all image files returned or submitted to an IXLA laser interface.
        /// </summary>
        public static ImageFormat IMAGE_FORMAT = ImageFormat.Bmp;

        /// <summary>
        /// Status replies from an API version at or below this one report temperatures in tenths,
        /// and ParseLaserStatusReponse divides them by ten, so "253" becomes 25.3. The comparison
        /// is the standard Version ordering: major, minor, build, then revision.
        /// </summary>
        public static Version IXLA_LEGACY_API_VERSION = new Version(0, 0, 19, 4);

        //
        // Port numbers listening for telnet connections
        //
        public static int DEFAULT_LASER_MAIN_PORT = 5555;
        /// <summary>
        /// The session-opening card transport overloads (feed, rotate, eject and transport reset)
        /// always use this movement port, whatever TelnetPort holds. Most other commands go to
        /// TelnetPort, which defaults to the main port 5555.
        /// </summary>
        public static int DEFAULT_LASER_MOVEMENT_PORT = 5556;

        private Random _statusGenerator = new Random(1);

        /// <summary>
        /// the laser engraving file storage folder
        /// </summary>
        private static string LaserDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\IXLA Laser Data";

        private LaserConfiguration _laserConfig = new LaserConfiguration();

        /// <summary>
        /// Set by every FeedCardIntoEngraver call that takes a session. The parameterless
        /// WaitFeedCardIntoEngraverResponse later reads the pending movecard executed reply on this
        /// session and then disposes it, so the session must still be connected when that call is
        /// made.
        /// </summary>
        protected TelnetSessionManager _feedCardTelnetSession;

        /// <summary>
        /// IP address of laser printer.
        /// </summary>
        private string _ipAddress = string.Empty;

        /// <summary>
        /// Set by CancelEngraving and cleared at the start of each reset, feed, layout and engrave
        /// operation. The wait loops and the warm-up loop check it on every poll, and the engrave
        /// paths report a failure as UserCancelled while it is set. Because operations clear it
        /// when they start, a cancel issued before an operation begins has no effect on that
        /// operation.
        /// </summary>
        private bool _cancelMarking;

        /// <summary>
        /// TCP port for laser's telnet communication.
        /// </summary>
        private int _telnetPort = DEFAULT_LASER_MAIN_PORT;

        /// <summary>
        /// Static, so every LaserManager instance shares it. Log appends under this lock, so writes
        /// from different instances or threads of this process do not interleave a message with its
        /// trailing newline.
        /// </summary>
        private static volatile object _lockObj = new object();

        //
        // Get the timeout (in mSec) for sending a job to the laser
        //
        private int _TimeOut
        {
            get
            {
                // Read from the registry on every access, so a changed value applies to the next
                // session created. When the value is absent, the default of 120000 ms (two
                // minutes) is used. SendLayoutToLaser passes it as the session timeout.
                return Convert.ToInt32(Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\ELBETO Global\Asure ID",
                    "SendJobToLaserSessionTimeOut", 120000));
            }
        }


        public static int _UpdateCommandRetry
        {
            get
            {
                // Defaults to 3 when the value is absent. SendLayoutToLaser's update loop counts
                // down from this value to 0 inclusive, so the default allows up to four
                // updatedocument attempts.
                return Convert.ToInt32(Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\ELBETO Global\Asure ID", "UpdateCommandRetryValue", 3));
            }
        }

        public bool SplitLaserJobsWithImages
        {
            get
            {
                // True only when the registry value is the integer 1. The default 0 and every
                // other integer read as false.
                return (int)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\ELBETO Global\Asure ID",
                    "SplitLaserJobsWithImages", 0) == 1;
            }
        }


        public static bool TrimFrontInvalidCharsFromLaserText
        {
            get
            {
                // Same registry pattern as the instance switches, but static, so it can be read
                // without a LaserManager instance. Only the value 1 turns it on.
                return (int)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\ELBETO Global\Asure ID",
                    "TrimFrontInvalidCharsFromLaserText", 0) == 1;
            }
        }


        public bool DisableUpdateLaserDocument
        {
            get
            {
                // When this is 1, SendLayoutToLaser always builds and sends a full createdocument
                // layout, even when the caller asked for updateOnly.
                return (int)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\ELBETO Global\Asure ID",
                    "DisableUpdateLaserDocument", 0) == 1;
            }
        }


        public static bool LogLaserJobInfoToFile
        {
            get
            {
                try
                {
                    // Unlike the other switches, any failure reading or casting this value is
                    // caught and treated as false, so logging simply stays off. Log reads this
                    // switch again on every call.
                    return (int)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\ELBETO Global\Asure ID",
                        "LogLaserJobInfoToFile", 0) == 1;
                }
                catch
                {
                    return false;
                }
            }
        }


        /// <summary>
        /// Log file under the machine-wide common application data folder. File.AppendAllText
        /// creates the file but not its folders, so the folder must already exist for appends to
        /// succeed.
        /// </summary>
        private static string _logFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) +
            @"\QuaroFen\Asure ID\AsureID.Laser.txt";

        #endregion

        /// <summary>
        /// Occurs when the laser sends a status update.
        /// </summary>
        public event EventHandler<LaserStatusEvent> LaserStatusUpdate;

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ipAddress">The laser's IP address.</param>
        public LaserManager(string ipAddress)
        {
            // Only stores the address. No connection is made until a method opens a session, and
            // the telnet port stays at the default 5555.
            _ipAddress = ipAddress;
        }

        /// <summary>
        /// Same as the other constructor version, but uses a non-standard telnet port number.
        /// </summary>
        /// <param name="ipAddress">The laser's IP address.</param>
        /// <param name="telnetPort">The laser's telnet port.</param>
        public LaserManager(string ipAddress, int telnetPort)
            : this(ipAddress)
        {
            // Runs after the chained constructor has stored the address, then replaces the default
            // port.
            _telnetPort = telnetPort;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The laser printer's IP address.
        /// </summary>
        public string IpAddress
        {
            get { return _ipAddress; }
            // Each method builds a new session from the current value, so a change takes effect on
            // the next call. A session already handed to a method keeps the address it was created
            // with.
            set { _ipAddress = value; }
        }

        /// <summary>
        /// The laser printer's telnet port.
        /// </summary>
        public int TelnetPort
        {
            get { return _telnetPort; }
            // The movement-port methods and ResetInterface ignore this value and use their fixed
            // port constants.
            set { _telnetPort = value; }
        }

        /// <summary>
        /// Online status of the laser printer.
        /// </summary>
        public bool IsOnline
        {
            get
            {
                // Probes reachability with a fresh TCP connect to IpAddress and TelnetPort, and
                // the socket is closed when the using block ends. No command is sent, so true only
                // shows that something accepts connections on that port.
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    try
                    {
                        bool socketConnected = false;

                        SocketAsyncEventArgs socketArgs = new SocketAsyncEventArgs();
                        // IPAddress.Parse throws for an empty or malformed address, and the catch
                        // below turns that into false. Host names are not resolved.
                        socketArgs.RemoteEndPoint = new IPEndPoint(IPAddress.Parse(this.IpAddress), this.TelnetPort);

                        // Inline event handler for the Completed event.
                        // Note: This event handler was implemented inline in order 
                        // to make this method self-contained.
                        socketArgs.Completed += (sender, e) => {
                            // Only a successful completion sets the flag. A failed connect leaves
                            // it false, so the loop below keeps waiting until its time limit.
                            socketConnected = e.SocketError == SocketError.Success;
                        };

                        // Make an asynchronous Connect request over the socket
                        if (!socket.ConnectAsync(socketArgs))
                        {
                            return socketArgs.SocketError == SocketError.Success;
                        }

                        DateTime waitStart = DateTime.Now;
                        while (!socketConnected)
                        {
                            Thread.Sleep(100);
                            // The loop polls every 100 ms. TimeSpan.Seconds is the whole-seconds
                            // component, so the wait ends once it exceeds 3, about four seconds
                            // after the start.
                            if ((DateTime.Now - waitStart).Seconds > 3)
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Resets the laser to factory default state.
        /// </summary>
        /// <returns>true if the reset operation was sent to laser successfully</returns>
        public bool ResetLaser()
        {
            // Sends reset on a TelnetPort session; ResetInternal does the two-reply handshake.
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                return this.ResetInternal(telnetSession);
            }
        }

        /// <summary>
        /// The first reply only acknowledges the command with valid="true". The method then blocks
        /// in GetSocketReply for a second reply, which must report that reset executed. Any
        /// exception thrown by the session is swallowed and reported as false.
        /// </summary>
        internal bool ResetInternal(TelnetSessionManager telnetSession)
        {
            try
            {
                // Cleared before sending, so a cancel left over from an earlier job does not end
                // later waits early.
                _cancelMarking = false;
                string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("reset"));

                if (GetAttributeFromResponse(response, "valid") == "true")
                {
                    string socketResponse = telnetSession.GetSocketReply();
                    if (this.ParseCommandExecutedReponse("reset", socketResponse))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Resets the laser to factory default state.
        /// </summary>
        /// <returns>true if the reset operation was sent to laser successfully</returns>
        public bool ResetTransport()
        {
            // Transport reset goes to the fixed movement port 5556, not to TelnetPort.
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, DEFAULT_LASER_MOVEMENT_PORT))
            {
                return this.ResetTransport(telnetSession);
            }
        }

        public bool ResetTransport(TelnetSessionManager telnetSession)
        {
            try
            {
                _cancelMarking = false;
                string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("resettransport"));

                if (GetAttributeFromResponse(response, "valid") == "true")
                {
                    string socketResponse = telnetSession.GetSocketReply();
                    // The executed reply is matched against the name "transportreset", not the
                    // "resettransport" command that was sent. ParseCommandExecutedReponse ignores
                    // case but otherwise compares names exactly.
                    if (this.ParseCommandExecutedReponse("transportreset", socketResponse))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Resets the laser to factory default state.
        /// </summary>
        /// <returns>true if the reset operation was sent to laser successfully</returns>
        public bool ResetInterface()
        {
            // Interface reset uses the fixed main port 5555, even when a custom TelnetPort was
            // set.
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, DEFAULT_LASER_MAIN_PORT))
            {
                return ResetInterface(telnetSession);
            }
        }

        public bool ResetInterface(TelnetSessionManager telnetSession)
        {
            try
            {
                _cancelMarking = false;
                string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("resetinterface"));

                if (GetAttributeFromResponse(response, "valid") == "true")
                {
                    string socketResponse = telnetSession.GetSocketReply();
                    // The executed reply must carry the same name, "resetinterface".
                    if (this.ParseCommandExecutedReponse("resetinterface", socketResponse))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Runs three steps on one session. getlaserconfiguration fills the laser settings,
        /// getsystempixelmap adds the six pixel-map zones, and CheckPixelMappingZonesInBounds
        /// validates them. A failed step puts the raw reply, or the range message, in errorMessage
        /// and returns false. An exception is only logged, which leaves errorMessage empty.
        /// </summary>
        public bool GetLaserConfiguration(out LaserConfiguration laserConfig, out string errorMessage)
        {
            errorMessage = string.Empty;
            // laserConfig is always assigned, so callers get a default object even on failure. The
            // later steps replace or fill it.
            laserConfig = new LaserConfiguration();
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                try
                {
                    string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("getlaserconfiguration"));

                    if (GetAttributeFromResponse(response, "valid") == "true")
                    {
                        // The acknowledgement itself is parsed. It must be a single self-closing
                        // <command .../> element for the parser to accept it.
                        if (this.ParseGetLaserConfigReponse(response, out laserConfig))
                        {
                            response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("getsystempixelmap"));

                            // Either the usual valid="true" acknowledgement or an immediate
                            // executed reply for getsystempixelmap is accepted here. In both cases
                            // the zone values are then read from the next socket reply.
                            if ((GetAttributeFromResponse(response, "valid") == "true")
                                || this.ParseCommandExecutedReponse("getsystempixelmap", response)) //for 7.1.5 backwards compatibility
                            {
                                string socketResponse = telnetSession.GetSocketReply();

                                // The zones are written through ref into the object filled by the
                                // first step, so both sets of values end up in one configuration.
                                if (this.ParseGetSystemPixelmapResponse(socketResponse, ref laserConfig))
                                {
                                    // A zone outside 0-100 makes the method return false, with
                                    // errorMessage listing each bad zone, even though laserConfig
                                    // already holds the values.
                                    if (CheckPixelMappingZonesInBounds(laserConfig, out errorMessage))
                                    {
                                        return true;
                                    }
                                }
                                else 
                                {
                                    errorMessage = socketResponse;
                                }
                            }
                            else //for 7.1.5 backwards compatibility
                            {
                                errorMessage = response;
                            }
                        }
                        else
                        {
                            errorMessage = response;
                        }
                    }
                    else
                    {
                        errorMessage = response;
                    }
                }
                catch (Exception exception)
                {
                    Log(exception.Message + Environment.NewLine + Environment.NewLine + exception.StackTrace);
                }
            }
            return false;
        }

        /// <summary>
        /// Only the six pixel-map zones are sent, as the setsystempixelmap attributes zone0 to
        /// zone5; no other LaserConfiguration field is written. True needs both the valid
        /// acknowledgement and the executed reply.
        /// </summary>
        public bool SetLaserConfiguration(LaserConfiguration laserConfig)
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                try
                {
                    string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("setsystempixelmap", 
                        "zone0", laserConfig.PixelMapZone0.ToString(),
                        "zone1", laserConfig.PixelMapZone1.ToString(),
                        "zone2", laserConfig.PixelMapZone2.ToString(),
                        "zone3", laserConfig.PixelMapZone3.ToString(),
                        "zone4", laserConfig.PixelMapZone4.ToString(),
                        "zone5", laserConfig.PixelMapZone5.ToString()));

                    if (GetAttributeFromResponse(response, "valid") == "true")
                    {
                        string socketResponse = telnetSession.GetSocketReply();

                        return this.ParseCommandExecutedReponse("setsystempixelmap", socketResponse);
                    }
                }
                catch (Exception exception)
                {
                    Log(exception.Message + Environment.NewLine + Environment.NewLine + exception.StackTrace);
                }
                return false;
            }
        }


        /// <summary>
        /// Gets the laser's current transport configuration settings.
        /// The response of getmotoroffset has a shape like this:
        /// &lt;command name="getmotoroffset" valid="true" MotorOffset1="30" MotorOffset2="0" MotorOffset3="0" MotorOffset4="0" MotorOffset5="30" MotorOffset6="30"/&gt; 
        /// </summary>
        /// <param name="transportConfig">the transport configuration settings</param>
        /// <returns>returns false if a failure occurred</returns>
        public bool GetTransportConfiguration(out TransportConfiguration transportConfig)
        {
            // transportConfig starts as a default object, so the out parameter is set even when
            // the read fails.
            transportConfig = new TransportConfiguration();
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                try
                {
                    string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("getmotoroffset"));
                    
                    if (GetAttributeFromResponse(response, "valid") == "true")
                    {
                        // The values are taken straight from the acknowledgement reply;
                        // getmotoroffset needs no second executed reply.
                        if (this.ParseGetLaserTransportConfigReponse(response, out transportConfig))
                        {
                            return true;
                        }
                    }
                }
                catch (Exception exception)
                {
                    Log(exception.Message + Environment.NewLine + Environment.NewLine + exception.StackTrace);
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the laser's current transport configuration settings.
        /// </summary>
        /// <param name="transportConfig">the transport configuration settings to apply to the laser</param>
        /// <returns>returns false if a failure occurred</returns>
        public bool SetTransportConfiguration(TransportConfiguration transportConfig)
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                try
                {
                    // The mapping matches ParseGetLaserTransportConfigReponse. Offsets 1 to 6
                    // carry the CLI home angle, transverse axis offset, MLI home angle, reject
                    // angle, card feed motor timeout and card feed wait timeout.
                    string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("setmotoroffset",
                        "MotorOffset1", transportConfig.CliHomeAngle.ToString(),
                        "MotorOffset2", transportConfig.TransverseAxisOffset.ToString(),
                        "MotorOffset3", transportConfig.MliHomeAngle.ToString(),
                        "MotorOffset4", transportConfig.RejectAngle.ToString(),
                        "MotorOffset5", transportConfig.CardFeedMotorTimeout.ToString(),
                        "MotorOffset6", transportConfig.CardFeedWaitTimeout.ToString()));

                    // Success means only that the command was accepted with valid="true"; no
                    // executed reply is read for setmotoroffset.
                    return GetAttributeFromResponse(response, "valid") == "true";
                }
                catch (Exception exception)
                {
                    Log(exception.Message + Environment.NewLine + Environment.NewLine + exception.StackTrace);
                }
                return false;
            }
        }

        /// <summary>
        /// Gets the laser's current transport speed configuration settings.
        /// </summary>
        /// <param name="motorSpeedConfig">the motor speed configuration settings</param>
        /// <returns>returns false if a failure occurred</returns>
        public bool GetMotorSpeedConfiguration(out MotorSpeedConfiguration motorSpeedConfig)
        {
            motorSpeedConfig = new MotorSpeedConfiguration();
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                try
                {
                    string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("getmotorspeed"));
                    
                    if (GetAttributeFromResponse(response, "valid") == "true")
                    {
                        // Like the transport offsets, the speed values are parsed from the
                        // acknowledgement itself.
                        if (this.ParseGetMotorSpeedConfigReponse(response, out motorSpeedConfig))
                        {
                            return true;
                        }
                    }
                }
                catch (Exception exception)
                {
                    Log(exception.Message + Environment.NewLine + Environment.NewLine + exception.StackTrace);
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the laser's current transport configuration settings.
        /// </summary>
        /// <param name="motorSpeedConfig">the transport configuration settings to apply to the laser</param>
        /// <returns>returns false if a failure occurred</returns>
        public bool SetMotorSpeedConfiguration(MotorSpeedConfiguration motorSpeedConfig)
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                try
                {
                    // The seven speeds are sent as MotorSpeed1 to MotorSpeed7, in the order
                    // ParseGetMotorSpeedConfigReponse reads them back: reset, eject, feed, CLI
                    // rotation, flipover, MLI rotation and reject.
                    string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("setmotorspeed",
                        "MotorSpeed1", motorSpeedConfig.ResetSpeed.ToString(),
                        "MotorSpeed2", motorSpeedConfig.EjectSpeed.ToString(),
                        "MotorSpeed3", motorSpeedConfig.FeedSpeed.ToString(),
                        "MotorSpeed4", motorSpeedConfig.CliRotationSpeed.ToString(),
                        "MotorSpeed5", motorSpeedConfig.FlipoverSpeed.ToString(),
                        "MotorSpeed6", motorSpeedConfig.MliRotationSpeed.ToString(),
                        "MotorSpeed7", motorSpeedConfig.RejectSpeed.ToString()));

                    // As with setmotoroffset, only the acknowledgement decides the result.
                    return GetAttributeFromResponse(response, "valid") == "true";
                }
                catch (Exception exception)
                {
                    Log(exception.Message + Environment.NewLine + Environment.NewLine + exception.StackTrace);
                }
                return false;
            }
        }

        /// <summary>
        /// Gets a list of fonts supported by the laser.  Uses either the getfonts or getfontlist command
        /// </summary>
        public IList<string> GetSupportedFonts()
        {
            List<string> fontList = new List<string>();
            // With no IP address configured, the fonts installed on this PC are returned instead
            // of asking the laser, and one laser font name is always appended.
            if (string.IsNullOrEmpty(IpAddress))
            {
                foreach (FontFamily font in System.Drawing.FontFamily.Families)
                {
                    fontList.Add(font.Name);
                }
                fontList.Add("Simple Straight 2"); //assume support
            }
            else
            {
                using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
                {
                    try
                    {
                        string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("getfonts"));
                        if (GetAttributeFromResponse(response, "valid") == "true")
                        {
                            // The attribute is named "font list" in some replies and "fontlist" in
                            // others, and whichever appears is used. Its value is split on commas,
                            // each entry is trimmed, and blank entries are dropped, so "Arial,
                            // Courier ,," yields Arial and Courier.
                            string[] fonts = GetAttributeFromResponse(response, response.Contains("font list") ? "font list" : "fontlist").Split(',');
                            foreach (string s in fonts)
                            {
                                if (s.Trim().Length > 0)
                                {
                                    fontList.Add(s.Trim());
                                }
                            }
                        }
                        else
                        {
                            // A reply without valid="true" falls back to the same local list as
                            // the offline case.
                            foreach (FontFamily font in System.Drawing.FontFamily.Families)
                            {
                                fontList.Add(font.Name);
                            }
                            fontList.Add("Simple Straight 2"); //assume support
                        }
                    }
                    catch (Exception exception)
                    {
                        // After an exception, the list is returned with whatever was added before
                        // it, which can be empty.
                        Log(exception.Message + Environment.NewLine + Environment.NewLine + exception.StackTrace);
                    }
                }
            }
            return fontList;
        }

        /// <summary>
        /// Gets specified pen setting from the laser
        /// </summary>
        /// <param name="penNumber">Laser pen number to read</param>
        /// <returns>LaserPen object specifying pen parameters</returns>
        public LaserPen GetPen(int penNumber)
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                return this.GetPen(telnetSession, penNumber);
            }
        }

        /// <summary>
        /// Returns null when the laser rejects the request, when the executed reply does not start
        /// with the expected getpen header, or on any exception. GetPens relies on that null to
        /// skip pens that cannot be read.
        /// </summary>
        public LaserPen GetPen(TelnetSessionManager telnetSession, int penNumber)
        {
            try
            {
                string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("getpen", "PenNumber", penNumber.ToString()));

                // Socket reply can return a split command response
                if (GetAttributeFromResponse(response, "valid") == "true")
                {
                    response = telnetSession.GetSocketReply();
                    if (response != null && response.StartsWith(@"<command name=""getpen"" executed=""true"""))
                    {
                        // The executed header is stripped so that the remaining attributes read as
                        // a <pen .../> element. For example, <command name="getpen"
                        // executed="true" power="50" speed="100"/> becomes <pen power="50"
                        // speed="100"/>. If the reply already contains a <pen element, the header
                        // is removed without adding one.
                        string getPenResponse = response.Replace(
                            @"<command name=""getpen"" executed=""true"" ",
                            response.Contains("<pen") ? "" : "<pen ");
                        // When the remaining text does not begin with <pen, the pen element is
                        // read from the next socket reply instead.
                        if (!getPenResponse.StartsWith("<pen"))
                        {
                            getPenResponse = telnetSession.GetSocketReply();
                        }
                        LaserPen pen = this.ParseGetPenReponse(getPenResponse);
                        // The name is always overwritten with LaserPen_ plus the requested number,
                        // for example LaserPen_7, whatever name attribute the laser sent.
                        pen.Name = "LaserPen_" + penNumber;
                        return pen;
                    }
                }
            }
            catch (Exception exception)
            {
                Log(exception.Message + Environment.NewLine + Environment.NewLine + exception.StackTrace);
            }

            return null;
        }

        public IList<LaserPen> GetPens()
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                // Pre-sized for the MAX_PENS slots queried below.
                List<LaserPen> penList = new List<LaserPen>(MAX_PENS);

                try
                {
                    // Queries numbers 0 to 29 in order on one shared session, each with its own
                    // two-reply getpen exchange. Pens that come back null are left out, so list
                    // positions need not match pen numbers.
                    for (int penNumber = 0; penNumber < MAX_PENS; penNumber++)
                    {
                        LaserPen penSetting = this.GetPen(telnetSession, penNumber);
                        if (penSetting != null)
                        {
                            penList.Add(penSetting);
                        }
                    }
                }
                catch (Exception exception)
                {
                    Log(exception.Message + Environment.NewLine + Environment.NewLine + exception.StackTrace);
                }

                return penList;
            }
        }


        /// <summary>
        /// Sets specified pen config parameters in the laser
        /// </summary>
        /// <param name="penSettings">pen configuration object</param>
        /// <returns>true for success</returns>
        public bool SavePen(LaserPen penSettings)
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                return this.SavePen(telnetSession, penSettings, null);
            }
        }

        /// <summary>
        /// When penNumberOverride is given, it replaces penSettings.Number in both the setpen and
        /// setpenpixelmap commands. SendLayoutToLaser uses it to place system pens at computed
        /// slots.
        /// </summary>
        public bool SavePen(TelnetSessionManager telnetSession, LaserPen penSettings, int? penNumberOverride)
        {
            // A null pen is refused before anything is sent, and the override number, if any, is
            // logged to show which slot was skipped.
            if (penSettings == null)
            {
                Log("Pen is NULL!" + (penNumberOverride.HasValue ? " Pen number = " + penNumberOverride : ""));
                return false; // no unidentified pen modification allowed
            }

            // %d - number
            // %d - power
            // %d - speed
            // %d - frequency
            // %d - pulse length
            // %d - first pulse
            // %d - jump delay
            // %d - mark delay
            // %d - poly delay
            // %d - laser_on delay
            // %d - laser_off delay
            // %d - jump speed
            // %d - enable pixelmap
            String createPenTemplate =
                "<command name=\"setpen\" number=\"{0}\" power=\"{1}\" speed=\"{2}\" frequency=\"{3}\" pulselenght=\"{4}\" firtpulse=\"{5}\" jumpdelay=\"{6}\" markdelay=\"{7}\" polydelay=\"{8}\" laserondelay=\"{9}\" laseroffdelay=\"{10}\"  jumpspeed=\"{11}\" enablepixelmap=\"{12}\" />{13}";

            try
            {
                // Placeholders 0 to 12 take the pen values in the order listed above, and
                // placeholder 13 appends a newline to end the command. The attribute names go out
                // exactly as written in the template. enablepixelmap is "true" only when the pen
                // is a bitmap pen, overrides the system pixel map and has a valid PixelMap; the
                // same test below decides whether setpenpixelmap follows.
                String commandHead = string.Format(createPenTemplate,
                    penNumberOverride.HasValue ? penNumberOverride.Value : penSettings.Number, 
                    penSettings.Power, 
                    penSettings.Speed, 
                    penSettings.Frequency, 
                    penSettings.PulseLength, 
                    penSettings.FirstPulse, 
                    penSettings.JumpDelay, 
                    penSettings.MarkDelay, 
                    penSettings.PolyDelay, 
                    penSettings.LaserOnDelay, 
                    penSettings.LaserOffDelay, 
                    penSettings.JumpSpeed, 
                    (penSettings.BitmapPen && penSettings.OverrideSystemPixelMap && penSettings.PixelMap.IsValid()) ? "true" : "false", 
                    Environment.NewLine);

                Log(commandHead);

                DateTime startTime = DateTime.Now;
                string response = telnetSession.SendTelnetCommand(commandHead);
                if (GetAttributeFromResponse(response, "valid") == "true")
                {
                    string socketResponse = telnetSession.GetSocketReply();
                    // setpen must be acknowledged and then reported as executed before any pixel
                    // map is sent.
                    if (this.ParseCommandExecutedReponse("setpen", socketResponse))
                    {
                        Log(string.Format("Time to set pen = {0}", (DateTime.Now - startTime).ToString()));
                        // A pen with its own pixel map needs a second valid/executed exchange. If
                        // that exchange fails, the whole call returns false even though setpen
                        // succeeded.
                        if (penSettings.BitmapPen && penSettings.OverrideSystemPixelMap && penSettings.PixelMap.IsValid())
                        {
                            string pixelmapCommand = CreateXmlTelnetCommand("setpenpixelmap",
                                "number", (penNumberOverride.HasValue ? penNumberOverride.Value : penSettings.Number).ToString(),
                                "zone0", penSettings.PixelMap.Zone0.ToString(),
                                "zone1", penSettings.PixelMap.Zone1.ToString(),
                                "zone2", penSettings.PixelMap.Zone2.ToString(),
                                "zone3", penSettings.PixelMap.Zone3.ToString(),
                                "zone4", penSettings.PixelMap.Zone4.ToString(),
                                "zone5", penSettings.PixelMap.Zone5.ToString());

                            Log(pixelmapCommand);

                            startTime = DateTime.Now;
                            response = telnetSession.SendTelnetCommand(pixelmapCommand);
                            if (GetAttributeFromResponse(response, "valid") == "true")
                            {
                                if (this.ParseCommandExecutedReponse("setpenpixelmap", telnetSession.GetSocketReply()))
                                {
                                    Log(string.Format("Time to set pen pixel map = {0}", (DateTime.Now - startTime).ToString()));
                                    return true;
                                }
                            }
                            return false;
                        }
                        // A pen without its own pixel map is complete once setpen has executed.
                        return true;
                    }
                }
                else
                {
                    // A rejected setpen is logged with the laser's reply. One that is accepted but
                    // not reported as executed falls through to false without a log entry.
                    Log("Error returned from laser for SetPen command: " + response);
                }
                return false;
            }
            catch (Exception exception)
            {
                Log(exception.Message + Environment.NewLine + Environment.NewLine + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Besides the given name a valid bitmap for the pattern and a coordinate area for the pattern and seach
        /// area has to be provided. All coordinates are relative to the camera's
        /// coordinate system.  All created pattern profiles can be shown by calling GetVisionSystemProfiles().
        /// </summary>
        /// <param name="profile">Created profile</param>
        /// <returns>Returns the result of the operation.</returns>
        public CreateVisionProfileResult CreateVisionSystemProfile(TelnetSessionManager telnetSession, LaserVisionProfile profile)
        {
            try
            {
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();
                // Nothing is sent, and UnknownError is returned, when Connect reports failure.
                if (telnetSession.Connect())
                {
                    using (MemoryStream memStream = new MemoryStream())
                    {
                        // The pattern image is copied into a new Bitmap and encoded as BMP, so the
                        // laser receives one format whatever the source image type.
                        Bitmap patternBitmap = new Bitmap(profile.PatternImage);

                        patternBitmap.Save(memStream, ImageFormat.Bmp);

                        string base64Pattern = Convert.ToBase64String(memStream.GetBuffer());
                        // German culture is used for numbers exchanged with the laser. Integer
                        // coordinates format the same as in other cultures, but fractional values
                        // elsewhere in this class use its decimal comma.
                        CultureInfo ci = CultureInfo.CreateSpecificCulture("de-DE");
                        string response = telnetSession.SendTelnetCommand(
                            CreateXmlTelnetCommand("createpattern",
                            "Image", base64Pattern,
                            "PatternName", profile.Name,
                            "SearchAreaUpperLeftX", (profile.SearchArea.Left - 1).ToString(ci),
                            "SearchAreaUpperLeftY", (profile.SearchArea.Top - 1).ToString(ci),
                            "SearchAreaLowerRightX", (profile.SearchArea.Right - 1).ToString(ci),
                            "SearchAreaLowerRightY", (profile.SearchArea.Bottom - 1).ToString(ci),
                            "PatternUpperLeftX", (profile.PatternArea.Left - 1).ToString(ci),
                            "PatternUpperLeftY", (profile.PatternArea.Top - 1).ToString(ci),
                            "PatternLowerRightX", (profile.PatternArea.Right - 1).ToString(ci),
                            "PatternLowerRightY", (profile.PatternArea.Bottom - 1).ToString(ci)));


                        stopWatch.Stop();
                        Log("Time to create vision pattern = {0}", stopWatch.Elapsed.ToString());
                        // The result depends only on the acknowledgement. Any exception, including
                        // a failed image conversion, gives UnknownError.
                        return GetAttributeFromResponse(response, "valid") == "true" ? CreateVisionProfileResult.Success : CreateVisionProfileResult.TelnetCommandError;
                    }
                }
            }
            catch { }
            return CreateVisionProfileResult.UnknownError;
        }

        /// <summary>
        /// Asks the laser to locate the named pattern and returns the offsets it reports. xyOffset
        /// stays empty (0,0) whenever the call fails.
        /// </summary>
        public bool AutoPositionVisionSystemProfile(TelnetSessionManager telnetSession, LaserVisionProfile profile, out PointF xyOffset)
        {
            xyOffset = PointF.Empty;
            if (telnetSession.Connect())
            {
                string response = telnetSession.SendTelnetCommand(
                    CreateXmlTelnetCommand("autoposition",
                    "PatternName", profile.Name));

                if (GetAttributeFromResponse(response, "valid") == "true")
                {
                    string xoffset = GetAttributeFromResponse(response, "XOffset");
                    string yoffset = GetAttributeFromResponse(response, "YOffset");
                    try
                    {
                        // The offsets use German number format, so "1,25" parses as 1.25.
                        // NumberStyles.Any also allows a sign and group separators. A parse
                        // failure returns false.
                        xyOffset.X = float.Parse(xoffset, System.Globalization.NumberStyles.Any, CultureInfo.CreateSpecificCulture("de-DE").NumberFormat);
                        xyOffset.Y = float.Parse(yoffset, System.Globalization.NumberStyles.Any, CultureInfo.CreateSpecificCulture("de-DE").NumberFormat);
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a list of all profile names of all vision pattern profiles at the laser.
        /// A pattern profile has to be stored at the laser by using SaveCaptureParameter before
        /// it can used.
        /// </summary>
        public IList<string> GetVisionSystemProfiles(TelnetSessionManager telnetSession)
        {
            try
            {
                if (telnetSession.Connect())
                {
                    string response = telnetSession.SendTelnetCommand(
                        CreateXmlTelnetCommand("getpatterns"));

                    if (GetAttributeFromResponse(response, "valid") == "true")
                    {
                        string names = GetAttributeFromResponse(response, "Patterns");
                        if (!string.IsNullOrEmpty(names))
                        {
                            // Names arrive in one Patterns attribute separated by semicolons, so
                            // "CardA;CardB" gives two entries. Empty entries are kept. An empty
                            // attribute or any failure yields an empty list.
                            return new List<string>(names.Split(';'));
                        }
                    }
                }
            }
            catch { }
            return new List<string>(0);
        }

        /// <summary>
        /// Returns a list of all profile names of all vision pattern profiles at the laser.
        /// A pattern profile has to be stored at the laser by using SaveCaptureParameter before
        /// it can used.
        /// </summary>
        public IList<string> GetVisionSystemProfiles()
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                return this.GetVisionSystemProfiles(telnetSession);
            }
        }

        public Image GetCameraImage(TelnetSessionManager telnetSession)
        {
            try
            {
                if (telnetSession.Connect())
                {
                    string response = telnetSession.SendTelnetCommand(
                        CreateXmlTelnetCommand("getimage"));

                    if (GetAttributeFromResponse(response, "valid") == "true")
                    {
                        bool segmented;
                        // A long Base64 image can be cut off at the end of the first reply, in
                        // which case no closing quote is found and segmented is set.
                        string base64Image = GetAttributeFromResponse(response, "Image", out segmented);
                        // Each further reply is appended until one contains the closing quote, and
                        // only the text before that quote is kept. For example, a second reply of
                        // ABCD"/> adds ABCD and ends the loop.
                        while (segmented)
                        {
                            response = telnetSession.GetSocketReply();
                            int end = response.IndexOf('"');
                            segmented = end < 0;
                            base64Image += segmented ? response : response.Substring(0, end);
                        }

                        if (string.IsNullOrEmpty(base64Image))
                        {
                            Thread.Sleep(1000);
                            response = telnetSession.GetSocketReply();
                        }

                        // The decoded image is copied into a new Bitmap before the stream and the
                        // temporary image are disposed, because an Image created by FromStream
                        // needs its stream to stay open. The caller owns the returned bitmap.
                        // Invalid Base64 or image data lands in the catch and gives null.
                        using (MemoryStream stream = new MemoryStream(System.Convert.FromBase64String(base64Image)))
                        using (Image streamImage = Image.FromStream(stream, true))
                        {
                            return new Bitmap(streamImage);
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        public Image GetCameraImage()
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                return this.GetCameraImage(telnetSession);
            }
        }

        /// <summary>
        /// Calibrates the camera and uses integers instead of doubles for more compatible
        /// data exchange. Camera distance is in millimeters, rectangle coordinates are
        /// pixels. Pixels are 0.254mm in 1000dpi.
        /// It returns the calibrated factor if succeeded.
        /// The default camera calibration values do not need to be calibrated. Any change
        /// in the camera lens, its motor position or any distance between the camera and the
        /// card will however require a re-calibration of the camera.
        /// </summary>
        /// <param name="rect1InPixels">Rectangle of a small source (1-2 mm is fine)</param>
        /// <param name="rect2InPixels">Rectangle of a small destination (1-2 mm is fine)</param>
        /// <param name="rectDistanceInMM">Original distance between source and destination</param>
        /// <param name="calibrationResult">The default camera calibration values do not need to be calibrated. Any change
        /// in the camera lens, its motor position or any distance between the camera and the
        /// card will however require a re-calibration of the camera.</param>
        /// <returns>Returns true if operation was successful.</returns>
        public bool CalibrateLaserCamera(Rectangle rect1InPixels,
            Rectangle rect2InPixels, int rectDistanceInMM, out string calibrationResult)
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                return this.CalibrateLaserCamera(rect1InPixels, rect2InPixels, rectDistanceInMM, out calibrationResult, telnetSession);
            }
        }

        public bool CalibrateLaserCamera(Rectangle rect1InPixels,
               Rectangle rect2InPixels, int rectDistanceInMM,
               out string calibrationResult, TelnetSessionManager telnetSession)
        {
            /*
             * When calibrating a camera, the corresponding motors MUST be set to a "correct" position. By "correct" we mean: the camera settings must be optimized to reduce distortions in the center of the card. The user is in charge to find this "correct" position before running the calibration (reducing the distortions): (1) load a document to be nearly precisely lasered (even if some small imprecisions remain due to distortions), (2) activate board view ; then for both axis:
             * measure the number pixels that represents a few millimeters (1-2, far from one each others),
             * move motors of a few (1-2) millimeters,
             * measure the number pixels that represents a few millimeters (1-2 as well),
             * compute scale = camera_move_distance_in_millimeter / pixel_distance_on_screen,
             * and set this scale as the new scale.
             * THEN you can call this command.
             */
            try
            {
                if (telnetSession.Connect())
                {
                    CultureInfo culture = CultureInfo.CreateSpecificCulture("de-DE");
                    int rect1Distance = 0;
                    // The axis follows the larger separation between the rectangles' top-left
                    // corners. For a mainly vertical separation, the pixel gap runs from one
                    // rectangle's bottom to the other's top; otherwise it runs between their right
                    // and left edges.
                    if (Math.Abs(rect1InPixels.Y - rect2InPixels.Y) >
                        Math.Abs(rect1InPixels.X - rect2InPixels.X))
                    {
                        if (rect1InPixels.Y < rect2InPixels.Y) // rect 1 above rect 2
                        {
                            // Example: rect1 at Y 100 with height 10 has Bottom 110, and rect2 at
                            // Y 150 gives a gap of 40 pixels.
                            rect1Distance = rect2InPixels.Top - rect1InPixels.Bottom;
                        }
                        else
                        {
                            rect1Distance = rect1InPixels.Top - rect2InPixels.Bottom;
                        }
                    }
                    else
                    {
                        if (rect1InPixels.X < rect2InPixels.X) // rect 1 to the left of rect 2
                        {
                            rect1Distance = rect2InPixels.Left - rect1InPixels.Right;
                        }
                        else
                        {
                            rect1Distance = rect1InPixels.Left - rect2InPixels.Right;
                        }
                    }

                    // The correlation is millimetres per pixel of the gap, formatted with a
                    // decimal comma. 2 mm over a 40-pixel gap gives 0.05, sent as "0,05". The cast
                    // to double keeps the fraction that integer division would lose.
                    string cameraCorrelationCommand = CreateXmlTelnetCommand("setcameracorrelation",
                        "Correlation", (rectDistanceInMM / (double)rect1Distance).ToString(culture));

                    string response = telnetSession.SendTelnetCommand(cameraCorrelationCommand);

                    if (GetAttributeFromResponse(response, "valid") == "true")
                    {
                        // The value is read back from the laser rather than echoed from the
                        // computation, so the result shows what the laser stored.
                        response = telnetSession.SendTelnetCommand(
                            CreateXmlTelnetCommand("getcameracorrelation"));

                        if (GetAttributeFromResponse(response, "valid") == "true")
                        {
                            // The returned correlation's comma is turned into a dot, so "0,05" is
                            // shown as the resource label followed by "=0.05".
                            calibrationResult = string.Format("{0}={1}",
                                ELBETO.AsureID.Laser.Properties.Resources.CameraCalibrationCorrelation,
                                GetAttributeFromResponse(response, "Correlation").Replace(',', '.'));
                            return true;
                        }
                    }
                }
            }
            catch { }

            // Every failure path, including a rejected set, a rejected get and any exception,
            // returns the generic error text.
            calibrationResult = ELBETO.AsureID.Laser.Properties.Resources.Error;
            return false;
        }

        /// <summary>
        /// Returns number of hours the laser diode is burning.
        /// </summary>
        public int GetLaserDiodeHours()
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                try
                {
                    if (telnetSession.Connect())
                    {
                        return this.GetLaserDiodeHours(telnetSession);
                    }
                }
                catch { }
                // Zero is returned both for a connection failure and for any failure inside the
                // query, the same value as a real reading of zero hours.
                return 0;
            }
        }

        /// <summary>
        /// Returns number of hours the laser diode is burning.
        /// </summary>
        public int GetLaserDiodeHours(TelnetSessionManager telnetSession)
        {
            try
            {
                if (telnetSession.Connect())
                {
                    string response = telnetSession.SendTelnetCommand(
                        CreateXmlTelnetCommand("getdiodehours"));

                    if (GetAttributeFromResponse(response, "valid") == "true")
                    {
                        // Time must be a plain integer; int.Parse throws on anything else, and the
                        // catch below turns that into 0.
                        return int.Parse(GetAttributeFromResponse(response, "Time"));
                    }
                }
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Returns number of hours since the last cleaning of wheels and rollers was performed.
        /// </summary>
        public int GetHoursSinceLastCleaning()
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                try
                {
                    if (telnetSession.Connect())
                    {
                        return this.GetHoursSinceLastCleaning(telnetSession);
                    }
                }
                catch { }
                return 0;
            }
        }

        /// <summary>
        /// Returns number of hours since the last cleaning of wheels and rollers was performed.
        /// </summary>
        public int GetHoursSinceLastCleaning(TelnetSessionManager telnetSession)
        {
            return this._statusGenerator.Next(2);
        }

        /// <summary>
        /// Returns number of hours since filter was replaced.
        /// </summary>
        public int GetHoursSinceLastFilterReplacement()
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                try
                {
                    if (telnetSession.Connect())
                    {
                        return this.GetHoursSinceLastFilterReplacement(telnetSession);
                    }
                }
                catch { }
                return 0;
            }
        }

        /// <summary>
        /// Returns number of hours since filter was replaced.
        /// </summary>
        public int GetHoursSinceLastFilterReplacement(TelnetSessionManager telnetSession)
        {
            return this._statusGenerator.Next(2);
        }

        public int GetCardCount()
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                return this.GetCardCount(telnetSession);
            }
        }

        public int GetCardCount(TelnetSessionManager telnetSession)
        {
            try
            {
                // Connects only when the session is not already connected. A failed connect throws
                // inside the try and so becomes 0, like any other failure.
                if (!telnetSession.IsConnected)
                {
                    if(!telnetSession.Connect())
                    {
                        throw new LaserConnectionException("Error: Unable to connect to laser telnet server.");
                    }
                }
                string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("cardcount"));

                if (GetAttributeFromResponse(response, "valid") == "true")
                {
                    // The count comes from the CardEjected attribute. Convert.ToInt32 throws on an
                    // empty or non-numeric value, which the catch turns into 0.
                    return Convert.ToInt32(GetAttributeFromResponse(response, "CardEjected"));
                }
                return 0;
            }
            catch
            {
                return 0;
            }
        }

        public Version GetVersion()
        {
            // Version queries use a 5000 ms session timeout, shorter than the ones used by the job
            // methods.
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort, 5000))
            {
                return this.GetVersion(telnetSession);
            }
        }

        /// <summary>
        /// Returns null when the reply is not acknowledged or its Version attribute does not parse:
        /// "1.2" parses, but "1.2b" does not. This method has no try block, so session exceptions
        /// reach the caller.
        /// </summary>
        private Version GetVersion(TelnetSessionManager telnetSession)
        {
            string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("getversion"));

            string version;
            Version laserVersion;
            if (GetAttributeFromResponse(response, "valid") == "true")
            {
                version = GetAttributeFromResponse(response, "Version");
                try
                {
                    laserVersion = Version.Parse(version);
                }
                catch
                {
                    laserVersion = null;
                }
            }
            else
            {
                return null;
            }
            return laserVersion;
        }

        /// <summary>
        /// A formatted text.
        /// </summary>
        /// <returns>Returns complete log text of laser.</returns>
        public string GetLog(out string errorMsg)
        {
            // Uses a 120000 ms timeout because the whole log arrives as one large reply. The
            // session is disconnected in the finally block on every path.
            TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort, 120000);
            StringBuilder base64 = new StringBuilder();
            List<string> response = new List<string>(10);
            errorMsg = string.Empty;

            try
            {
                if (!telnetSession.Connect())
                {
                    errorMsg = ELBETO.AsureID.Laser.Properties.Resources.UnableToConnectToLaser;
                    return null;
                }
                else
                {
                    // The command is sent without reading a reply, so that GetLargeSocketReply can
                    // collect the multi-part answer as a list of lines.
                    if (!telnetSession.SendTelnetCommandWithoutResponse(
                        CreateXmlTelnetCommand("getlog")))
                    {
                        errorMsg = ELBETO.AsureID.Laser.Properties.Resources.ErrorSendingGetLogCommandToLaser;
                        return null;
                    }
                    else
                    {
                        response = telnetSession.GetLargeSocketReply();
                        if (response.Count == 0)
                        {
                            errorMsg = ELBETO.AsureID.Laser.Properties.Resources.NoResponseFromTelnetServer;
                            return null;
                        }
                        else if (GetAttributeFromResponse(response[0], "valid") != "true")
                        {
                            errorMsg = ELBETO.AsureID.Laser.Properties.Resources.InvalidResponseFromTelnetServer;
                            return null;
                        }
                        else
                        {
                            bool bBeginReadingLog = false;
                            // Until log=" is found, each line is only scanned for it, and the text
                            // after it starts the Base64 data. After that, each following line is
                            // appended whole until a line contains a quote: the text before the
                            // quote is kept, and a quote at position 0 ends reading with nothing
                            // added.
                            foreach (String line in response)
                            {
                                if (bBeginReadingLog)
                                {
                                    int end = line.IndexOf('"');
                                    if (end > 0)
                                    {
                                        base64.Append(line.Substring(0, end));
                                        break;
                                    }
                                    else if (end == 0)
                                    {
                                        break;
                                    }
                                    base64.Append(line);
                                }
                                else
                                {
                                    int logStart = line.IndexOf("log=\"");
                                    if (logStart >= 0)
                                    {
                                        int logEnd = line.IndexOf('"', logStart + 5);
                                        if (logEnd >= 0)
                                        {
                                            // When the opening line also holds the closing quote,
                                            // only the value between the quotes is taken from it.
                                            base64.Append(line.Substring(logStart + 5, logEnd - (logStart + 5)));
                                        }
                                        else
                                        {
                                            base64.Append(line.Substring(logStart + 5));
                                        }
                                        bBeginReadingLog = true;
                                    }
                                }
                            }
                            // When no log data was found, the method falls through and returns an
                            // empty string rather than null.
                            if (base64.Length > 0)
                            {
                                //
                                // Decodes in chunks of 1024 characters and pads each chunk so that
                                // the decoding succeeds.
                                //
                                StringBuilder decoded64 = new StringBuilder();
                                String b64Data = base64.ToString();
                                // 1024 is a multiple of 4, so every full chunk is complete Base64
                                // and needs no padding; only the final chunk can be short.
                                int asciiCodesDecoded = 1024;
                                int currentLocation = 0;

                                while (currentLocation < base64.Length)
                                {
                                    String cookiedData;
                                    if (currentLocation + asciiCodesDecoded > b64Data.Length)
                                    {
                                        cookiedData = b64Data.Substring(currentLocation);
                                    }
                                    else
                                    {
                                        cookiedData = b64Data.Substring(currentLocation, asciiCodesDecoded);
                                    }
                                    // A lone trailing character holds no whole byte and is dropped;
                                    // the chunk is then padded with "=" to a multiple of 4.
                                    if (cookiedData.Length % 4 == 1)
                                    {
                                        cookiedData = cookiedData.Substring(0, cookiedData.Length - 1);
                                    }
                                    // Example: a 2058-character log splits into chunks of 1024,
                                    // 1024 and 10, and the last chunk is padded to 12 with "==". A
                                    // 9-character tail first loses one character, leaving 8 and no
                                    // padding.
                                    while (cookiedData.Length % 4 != 0)
                                    {
                                        cookiedData = cookiedData + "=";
                                    }

                                    // Each chunk's bytes are turned into text as ASCII, so any
                                    // byte above 127 becomes '?'.
                                    decoded64.Append(System.Text.Encoding.ASCII.GetString(
                                        System.Convert.FromBase64String(cookiedData))); 
                                    currentLocation = currentLocation + asciiCodesDecoded;
                                }
                                return decoded64.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are only logged. The method then returns an empty string with
                // errorMsg still empty.
                Log(exception.Message + Environment.NewLine + Environment.NewLine + exception.StackTrace);
            }
            finally
            {
                telnetSession.Disconnect();
            }
            return string.Empty;
        }

        /// <summary>
        /// Feed ID-1 card from laser front into the card engaging the rollers.
        /// Will wait for 'ReadyTransportStatus' prior to sending 'movecard' command.
        /// </summary>
        public LaserTransportOperationResult FeedCardIntoEngraver()
        {
            // Defaults to waiting for a ready transport and feeding without rotation.
            return this.FeedCardIntoEngraver(true, false);
        }

        public LaserTransportOperationResult FeedCardIntoEngraver(bool waitForTransport)
        {
            return this.FeedCardIntoEngraver(waitForTransport, false);
        }

        /// <summary>
        /// Feed ID-1 card from laser front into the card engaging the rollers.
        /// </summary>
        /// <param name="waitForTransport">Whether or not to send this command after transport status is "ready"</param>
        /// <param name="rotate180">Feed the card to the back side first (mag str down) if true</param>
        public LaserTransportOperationResult FeedCardIntoEngraver(bool waitForTransport, bool rotate180)
        {
            // This session is not disposed on success. The parameterless
            // WaitFeedCardIntoEngraverResponse reads the movecard executed reply from it later and
            // then disposes it. On failure it is disposed here.
            TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, DEFAULT_LASER_MOVEMENT_PORT);
            LaserTransportOperationResult result = this.FeedCardIntoEngraver(telnetSession, waitForTransport, rotate180);
            if (result != LaserTransportOperationResult.Success)
            {
                telnetSession.Dispose();
            }
            return result;
        }

        public LaserTransportOperationResult FeedCardIntoEngraver(TelnetSessionManager telnetSession, bool waitForTransport, bool rotate180)
        {
            // Stored before anything else so WaitFeedCardIntoEngraverResponse can find it. Only
            // the acknowledgement is read here, which leaves the executed reply pending on the
            // session.
            _feedCardTelnetSession = telnetSession;
            try
            {
                _cancelMarking = false;

                if (waitForTransport)
                {
                    if (!this.WaitForReadyTransportStatus(telnetSession))
                    {
                        return LaserTransportOperationResult.Failure;
                    }
                }
                // The source is "external", or "externalrotated" when rotate180 is set, and the
                // destination is FLIPOVER. START_JOB_SOURCE_PARAM supplies the attribute name
                // "source".
                string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("movecard", 
                    START_JOB_SOURCE_PARAM, rotate180 ? "externalrotated" : "external", 
                    "destination", "FLIPOVER"));

                return GetAttributeFromResponse(response, "valid") == "true" ?
                    LaserTransportOperationResult.Success :
                    LaserTransportOperationResult.Failure;
            }
            catch
            {
                return LaserTransportOperationResult.Failure;
            }
        }

        public LaserTransportOperationResult FeedCardIntoEngraver(TelnetSessionManager telnetSession, bool waitForTransport, bool rotate180, Boolean waitForResponse)
        {
            // When waitForResponse is true, the executed reply is read at once on the same
            // session. Otherwise the caller must collect it later with
            // WaitFeedCardIntoEngraverResponse.
            LaserTransportOperationResult retVal = this.FeedCardIntoEngraver(telnetSession, waitForTransport, rotate180);
            if (retVal == LaserTransportOperationResult.Success)
            {
                if (waitForResponse == true)
                {
                    retVal = this.WaitFeedCardIntoEngraverResponse(telnetSession);
                }
            }
            return retVal;
        }

        public LaserTransportOperationResult WaitFeedCardIntoEngraverResponse()
        {
            LaserTransportOperationResult retVal = LaserTransportOperationResult.Failure;
            // Returns Failure without reading when no feed session is stored or it has
            // disconnected. The stored session is disposed only after it has been read.
            if (this._feedCardTelnetSession != null && this._feedCardTelnetSession.IsConnected)
            {
                retVal = this.WaitFeedCardIntoEngraverResponse(this._feedCardTelnetSession);
                this._feedCardTelnetSession.Dispose();
            }
            return retVal;
        }

        public LaserTransportOperationResult WaitFeedCardIntoEngraverResponse(TelnetSessionManager telnetSession)
        {
            if (telnetSession != null && telnetSession.IsConnected)
            {
                // Blocks in GetSocketReply until the pending reply arrives. Success needs an
                // executed movecard reply.
                string socketResponse = telnetSession.GetSocketReply();
                if (!this.ParseCommandExecutedReponse("movecard", socketResponse))
                {
                    return LaserTransportOperationResult.Failure;
                }
                else
                {
                    return LaserTransportOperationResult.Success;
                }
            }
            return LaserTransportOperationResult.Failure;
        }


        /// <summary>
        /// Rotates ID-1 card in CLI or MLI by applying a negative or positive angle.
        /// </summary>
        /// <param name="rotationAxis">CLI or MLI</param>
        /// <param name="rotationAngle">Angle to rotate card in degrees between -180 and 180</param>
        /// <returns>true for success</returns>
        public bool RotateCard(LaserRotationAxis rotationAxis, int rotationAngle)
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, DEFAULT_LASER_MOVEMENT_PORT))
            {
                try
                {
                    // Exceptions become false here, whereas the session-taking overloads let them
                    // propagate to their caller.
                    return this.RotateCard(telnetSession, rotationAxis, rotationAngle, 0d);
                }
                catch
                {
                    return false;
                }
            }
        }

        public bool RotateCard(LaserRotationAxis rotationAxis, int rotationAngle, double offset)
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, DEFAULT_LASER_MOVEMENT_PORT))
            {
                try
                {
                    return this.RotateCard(telnetSession, rotationAxis, rotationAngle, offset);
                }
                catch
                {
                    return false;
                }
            }
        }

        public bool RotateCard(TelnetSessionManager telnetSession, LaserRotationAxis rotationAxis, int rotationAngle)
        {
            return this.RotateCard(telnetSession, rotationAxis, rotationAngle, 0d);
        }

        /// <summary>
        /// Rotates ID-1 card in CLI or MLI by applying an angle to CLI/MLI which is the sum of the 'rotationAngle' and a translation offset in mm
        /// that is perpendicular to the CLI/MLI rotation.  An offset is required for any non-linear stripes and for the history dot.  The rotation
        /// at the CLI/MLI imager does not take this required translation offset into account and so it is added to the total angle as an offset
        /// with the 'moveflip' command.
        /// </summary>
        /// <param name="rotationAxis">CLI or MLI</param>
        /// <param name="rotationAngle">Angle to rotate card in degrees between -180 and +180</param>
        /// <returns>true for success</returns>
        public bool RotateCard(TelnetSessionManager telnetSession, LaserRotationAxis rotationAxis, int rotationAngle, double offsetInMM)
        {
            // Waits for a ready transport first. A cancel, or any transport status other than
            // Waiting, ends with false before moveflip is sent.
            if (!this.WaitForReadyTransportStatus(telnetSession))
            {
                return false;
            }
            // Only the chosen axis gets the angle, and the other axis is sent as "0". Angles and
            // offset use the "n0" format in German culture: whole numbers with "." as the group
            // separator, with the offset rounded, so 12.6 becomes "13".
            String response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("moveflip",
                "CLI", rotationAxis == LaserRotationAxis.CLI ? rotationAngle.ToString("n0",
                CultureInfo.CreateSpecificCulture("de-DE")) : "0",
                "MLI", rotationAxis == LaserRotationAxis.MLI ? rotationAngle.ToString("n0",
                CultureInfo.CreateSpecificCulture("de-DE")) : "0",
                "Offset", offsetInMM.ToString("n0", CultureInfo.CreateSpecificCulture("de-DE"))));

            if (GetAttributeFromResponse(response, "valid") == "true")
            {
                String socketResponse = telnetSession.GetSocketReply();
                // Returns true only after the executed moveflip reply, so the rotation has
                // finished when the method returns.
                return this.ParseCommandExecutedReponse("moveflip", socketResponse);
            }
            return false;
        }

        /// <summary>
        /// Ejects ID-1 card from laser and leaves the card at the front laser opening.
        /// </summary>
        /// <param name="ignoreTransportStatus">Waits for TransportStatus to be in
        /// Ready state before setting the command to eject a card</param>
        /// <returns>true for success</returns>
        public LaserTransportOperationResult EjectCardFromEngraver()
        {
            return this.EjectCardFromEngraver(true);
        }

        public LaserTransportOperationResult EjectCardFromEngraver(bool waitForTransport)
        {
            return this.EjectCardFromEngraver(waitForTransport, false);
        }

        public LaserTransportOperationResult EjectCardFromEngraver(bool waitForTransport, bool ejectRotate180)
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, DEFAULT_LASER_MOVEMENT_PORT))
            {
                return this.EjectCardFromEngraver(telnetSession, waitForTransport, ejectRotate180);
            }
        }
        public LaserTransportOperationResult EjectCardFromEngraver(TelnetSessionManager telnetSession, bool waitForTransport, bool ejectRotate180)
        {
            try
            {
                // A failed wait, whether from a cancel or from a jam or fault status, is reported
                // as UserCancel.
                if (waitForTransport && !this.WaitForReadyTransportStatus(telnetSession))
                {
                     return LaserTransportOperationResult.UserCancel;
                }

                // The card moves from flipover to "eject", or to "ejectrotated" when
                // ejectRotate180 is set. Unlike the feed, this method waits for the executed reply
                // before returning.
                string response = telnetSession.SendTelnetCommand(
                    CreateXmlTelnetCommand("movecard",
                     START_JOB_SOURCE_PARAM, "flipover",
                     "destination", ejectRotate180 ? "ejectrotated" : "eject"));

                if (GetAttributeFromResponse(response, "valid") != "true")
                {
                    return LaserTransportOperationResult.Failure;
                }

                string socketResponse = telnetSession.GetSocketReply();
                return this.ParseCommandExecutedReponse("movecard", socketResponse) ?
                    LaserTransportOperationResult.Success :
                    LaserTransportOperationResult.Failure;
            }
            catch
            {
                return LaserTransportOperationResult.Failure;
            }
        }

        /// <summary>
        /// Marks layout on card based on the engrave-mode and laser-card parameters.
        /// </summary>
        /// <param name="engraveMode">Mode of engraving.</param>
        /// <param name="laserCard">All layout issues for the card.</param>
        /// <returns>Returns true if operation was successful.</returns>
        /// 
        public LaserEngraveResult SendLayoutToLaser(LaserEngraveMode engraveMode,
            ILaserCard laserCard, LaserElementType elementType, List<LaserPen> systemPens, bool updateOnly)
        {
            // The session timeout comes from the registry through _TimeOut.
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort, _TimeOut))
            {
                return SendLayoutToLaser(telnetSession, engraveMode, laserCard, elementType, systemPens, updateOnly);
            }
        }

        public LaserEngraveResult LoadSamlightJob(byte[] jobData, string jobName)
        {
            int _3m_Timeout = 60000;

            // Job loading uses a fixed 60000 ms session timeout.
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort, _3m_Timeout))
            {
                return LoadSamlightJob(telnetSession, jobData, jobName);
            }
        }

        public LaserEngraveResult LoadSamlightJob(TelnetSessionManager telnetSession, byte[] jobData, string jobName)
        {
            CultureInfo culture = CultureInfo.CreateSpecificCulture("de-DE");
            // The job bytes are sent Base64-encoded in the Template attribute, with rotation 0.
            string response = telnetSession.SendTelnetCommand(
                CreateXmlTelnetCommand("loaddocument",
                "TemplateName", jobName,
                "Template", Convert.ToBase64String(jobData),
                "Rotation", "0"));

            Log(response);

            if (GetAttributeFromResponse(response, "valid") != "true")
            {
                return LaserEngraveResult.UnknownFailure;
            }

            string socketResponse = telnetSession.GetSocketReply();
            // Either executed name is accepted, and the comparison ignores case.
            if (!this.ParseCommandExecutedReponse("LoadDocument", socketResponse) &&
                !this.ParseCommandExecutedReponse("LoadTemplate", socketResponse))
            {
                return LaserEngraveResult.UnknownFailure;
            }

            return LaserEngraveResult.Success;
        }

        public LaserEngraveResult SendLayoutToLaser(TelnetSessionManager telnetSession, LaserEngraveMode engraveMode, ILaserCard laserCard,
            LaserElementType elementType, List<LaserPen> systemPens, bool updateOnly)
        {
            DateTime startTime = DateTime.Now;
            DateTime commandStartTime = DateTime.MinValue;

            _cancelMarking = false;
            try
            {
                // Connects only when needed, so a caller's open session is reused. A failed
                // connect throws, and the outer catch returns UnknownFailure.
                if (!telnetSession.IsConnected)
                {
                    if (!telnetSession.Connect())
                    {
                        throw new LaserConnectionException("Error: Unable to connect to laser telnet server.");
                    }
                }
                commandStartTime = DateTime.Now;
                Log("Time to connect telnet = {0}", (DateTime.Now - commandStartTime).ToString());
                // The API version is handed to both layout builders. It is null when the reply was
                // not acknowledged or its version text did not parse.
                Version ixlaApiVersion = this.GetVersion(telnetSession);

                string resultResponse;

                // A full createdocument is sent when updates are disabled in the registry or the
                // caller did not ask for updateOnly. Otherwise only an updatedocument command
                // built by BuildCardUpdateXmlLayout is sent.
                if (DisableUpdateLaserDocument || !updateOnly)
                {
                    string layoutXml;
                    try
                    {
                        Log("Building card XML Layout.");
                        // The builder returns the layout XML and, through out systemPens, the pen
                        // list the layout uses, which replaces the list the caller passed in; the
                        // pen loop below saves that list. The cast gives null for any ILaserCard
                        // that is not a LaserCard, which throws here and is reported as
                        // BuildXmlLayoutFailure.
                        layoutXml = (laserCard as LaserCard).BuildCardXmlLayout(engraveMode, updateOnly, elementType, systemPens, ixlaApiVersion, out systemPens);
                    }
                    catch (Exception ex)
                    {
                        Log(ex.Message);
                        Log(ex.StackTrace);
                        return LaserEngraveResult.BuildXmlLayoutFailure;
                    }

                    // Vision profiles and pens are sent only for a new document. A forced rebuild,
                    // with updateOnly set and updates disabled, skips them.
                    if (!updateOnly)
                    {
                        if (laserCard.Front.VisionProfile != null)
                        {
                            // The results of CreateVisionSystemProfile are not checked here. A
                            // missing profile shows up later, when auto-positioning uses it.
                            this.CreateVisionSystemProfile(telnetSession, laserCard.Front.VisionProfile);
                        }
                        if ((laserCard.Back != null) && (laserCard.Back.VisionProfile != null))
                        {
                            this.CreateVisionSystemProfile(telnetSession, laserCard.Back.VisionProfile);
                        }
                        for (int i = 0; i < systemPens.Count; i++)
                        {
                            // Slot numbers: bitmap pens go to i+1 and all others to 33+i. For
                            // example, the first pen (i=0) goes to slot 1 if it is a bitmap pen
                            // and slot 33 otherwise, and the third goes to slot 3 or 35. A null
                            // entry gets 33+i and is refused by SavePen. Save failures do not stop
                            // the layout.
                            this.SavePen(telnetSession, systemPens[i], (systemPens[i] != null && systemPens[i].BitmapPen ? 0 : 32) + i + 1);
                        }
                    }

                    commandStartTime = DateTime.Now;
                    // The layout XML is already a complete command, and only its valid
                    // acknowledgement is checked here.
                    if (!this.SendRawTelnetCommand(telnetSession, layoutXml))
                    {
                        return LaserEngraveResult.UnknownFailure;
                    }

                    DateTime timeNow = DateTime.Now;
                    Log(timeNow.ToString());
                    Log(layoutXml);
                    timeNow = DateTime.Now;
                    Log(timeNow.ToString());

                    // Waits for the executed createdocument reply. If the first reply is not it,
                    // one further reply is read before the method gives up.
                    resultResponse = telnetSession.GetSocketReply();
                    if (this.ParseCommandExecutedReponse("createdocument", resultResponse))
                    {
                        Log("Time spent in \"createdocument\" command = {0}", (DateTime.Now - commandStartTime).ToString());
                    }
                    else
                    {
                        Log(string.IsNullOrEmpty(resultResponse) ? "Error: no reply received from CreateDocument command."
                            : string.Format("Error incorrect reply from CreateDocument: {0}", resultResponse));

                        //Get next socket reply
                        string nextSocketReply = telnetSession.GetSocketReply();
                        if (this.ParseCommandExecutedReponse("createdocument", nextSocketReply))
                        {
                            Log("Time spent in \"createdocument\" command = {0}", (DateTime.Now - commandStartTime).ToString());
                        }
                        else
                        {
                            Log(string.IsNullOrEmpty(nextSocketReply) ? "Error: no reply received from CreateDocument command."
                                : string.Format("Error incorrect reply from CreateDocument: {0}", nextSocketReply));

                            // A failure while a cancel is pending is reported as UserCancelled.
                            return _cancelMarking ? LaserEngraveResult.UserCancelled : LaserEngraveResult.UnknownFailure;
                        }
                    }
                }
                else
                {
                    // The update builder needs a LaserCard as well; any other type throws and the
                    // outer catch returns UnknownFailure.
                    string updateCommand = (laserCard as LaserCard).BuildCardUpdateXmlLayout(ixlaApiVersion);
                    commandStartTime = DateTime.Now;
                    Log("Update doc command: " + updateCommand);
                    bool updateDocCommandSuccess = true;
                    // Counts down from _UpdateCommandRetry to 0 inclusive, so the default of 3
                    // sends the command with i = 3, 2, 1 and 0, four tries. A send that is not
                    // acknowledged stops at once with UnknownFailure; only a missing or wrong
                    // executed reply leads to another try.
                    for (int i = _UpdateCommandRetry; i != -1; --i)
                    {
                        Log(i + ": Sending Update Command To Laser.");
                        if (!this.SendRawTelnetCommand(telnetSession, updateCommand))
                        {
                            return LaserEngraveResult.UnknownFailure;
                        }
                        resultResponse = telnetSession.GetSocketReply();
                        if (this.ParseCommandExecutedReponse("updatedocument", resultResponse))
                        {
                            Log("Update doc reply: " + resultResponse);
                            Log("Time spent in \"updatedocument\" command = {0}", (DateTime.Now - commandStartTime).ToString());
                            updateDocCommandSuccess = true;
                            break;
                        }
                        Log(string.IsNullOrEmpty(resultResponse) ? "Error: no reply received from UpdateDocument command."
                                : string.Format("Error in reply from UpdateDocument: {0}", resultResponse));
                        updateDocCommandSuccess = false;
                    }
                    if (!updateDocCommandSuccess)
                    {
                        Log("Update Command Failed.");
                        return _cancelMarking ? LaserEngraveResult.UserCancelled : LaserEngraveResult.UnknownFailure;
                    }
                }

                Log("Total time to build and send layout document = {0}", (DateTime.Now - startTime).ToString());
            }
            catch (Exception exception)
            {
                Log(exception.Message);
                return _cancelMarking ? LaserEngraveResult.UserCancelled : LaserEngraveResult.UnknownFailure;
            }
            // Even a fully sent layout is reported as UserCancelled when a cancel arrived during
            // the call.
            return _cancelMarking ? LaserEngraveResult.UserCancelled : LaserEngraveResult.Success;
        }

        /// <summary>
        /// Prints a document layout which is in IXLA's internal binary format.
        /// Prior to sending the EngraveCard command, the laser must be connected (SetConnected).
        /// </summary>
        /// <param name="engraveMode">Mode of engraving.  Use FrontOnly for single sided cards.</param>
        /// <returns>Returns job's execution result.</returns>
        public LaserEngraveResult EngraveCard(ILaserCard laserCard, LaserEngraveMode engraveMode)
        {
            _cancelMarking = false;
            // The whole card, with every side and area, is marked on one session with a 240000 ms
            // (four-minute) timeout.
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort, 240000))
            {
                try
                {
                    return this.EngraveCard(telnetSession, laserCard, engraveMode);
                }
                catch (SocketException socketException)
                {
                    Log(socketException.Message);
                    return LaserEngraveResult.FailureSocketTimeout;
                }
                catch (Exception exception)
                {
                    Log(exception.Message);
                    return LaserEngraveResult.UnknownFailure;
                }

            }
        }

        public LaserEngraveResult EngraveCard(TelnetSessionManager telnetSession, ILaserCard laserCard, LaserEngraveMode engraveMode)
        {
            PointF autoPositionOffset = PointF.Empty;
            DateTime startTime = DateTime.Now;
            DateTime commandStartTime = DateTime.MinValue;
            
            _cancelMarking = false;
            try
            {
                // Connect is called unconditionally here. A failure throws, and the catch below
                // returns UnknownFailure.
                if (!telnetSession.Connect())
                {
                    throw new LaserConnectionException("Error: Unable to connect to laser telnet server.");
                }

                // UpdateLaserStatus passes progress text to LaserStatusUpdate subscribers at each
                // stage of the sequence.
                this.UpdateLaserStatus(ELBETO.AsureID.Laser.Properties.Resources.WaitingForCardToDockInLaser);

                // The card must be docked, with the transport ready, before marking. A cancel
                // gives UserCancelled, and any other wait failure gives FailureCardFeed.
                if (!this.WaitForReadyTransportStatus(telnetSession))
                {
                    return this._cancelMarking ? LaserEngraveResult.UserCancelled : LaserEngraveResult.FailureCardFeed;
                }

                // The front pass runs only when the front side has objects.
                if (laserCard.Front.LaserObjectList.Count > 0)
                {
                    // In reverse mode, a single-sided card is turned 180 degrees on the CLI axis
                    // before marking, and this pass marks the layout named "rear". RotateCard here
                    // opens its own movement-port session rather than using telnetSession, and a
                    // failed rotation is returned as UserCancelled.
                    if ((engraveMode == LaserEngraveMode.ReverseFrontAndBack) && laserCard.SingleSided)
                    {
                        this.UpdateLaserStatus(ELBETO.AsureID.Laser.Properties.Resources.RotatingToCardFront);
                        if (!this.RotateCard(LaserRotationAxis.CLI, 180))
                        {
                            return LaserEngraveResult.UserCancelled;
                        }
                    }

                    commandStartTime = DateTime.Now;
                    // In reverse mode this first pass aligns with the back side's vision profile;
                    // the back pass below uses the front's.
                    LaserVisionProfile visionProfile =
                        (engraveMode == LaserEngraveMode.ReverseFrontAndBack) ?
                        laserCard.Back.VisionProfile : laserCard.Front.VisionProfile;

                    if (visionProfile != null)
                    {
                        this.UpdateLaserStatus(ELBETO.AsureID.Laser.Properties.Resources.AutoPositionCardFront);
                        // A failed auto-position on this pass returns FailureAutoPosition.
                        // autoPositionOffset is also reused later for the CLI and MLI passes.
                        if (!this.AutoPositionVisionSystemProfile(telnetSession, visionProfile, out autoPositionOffset))
                        {
                            return LaserEngraveResult.FailureAutoPosition;
                        }
                    }
                    Log("Time to auto-position front card side = {0}", (DateTime.Now - commandStartTime).ToString());

                    // Waits while the laser reports warming, polling every 500 ms and checking the
                    // cancel flag each time. Any other status, including a fault, ends the wait.
                    while (this.GetDeviceStatus(telnetSession) == LaserDeviceStatus.Warming)
                    {
                        if (this._cancelMarking)
                        {
                            return LaserEngraveResult.UserCancelled;
                        }
                        this.UpdateLaserStatus(ELBETO.AsureID.Laser.Properties.Resources.LaserWarming);
                        Thread.Sleep(500);
                    }

                    commandStartTime = DateTime.Now;
                    this.UpdateLaserStatus(ELBETO.AsureID.Laser.Properties.Resources.LaserMarkingFrontCardSide);
                    // The layout is "rear" for single-sided cards in reverse mode and "front"
                    // otherwise.
                    LaserEngraveResult frontLaserResult = this.MarkLayout(telnetSession,
                        engraveMode == LaserEngraveMode.ReverseFrontAndBack && laserCard.SingleSided ? "rear" : "front",
                        autoPositionOffset);

                    if (frontLaserResult != LaserEngraveResult.Success)
                    {
                        return frontLaserResult;
                    }
                    Log("Time to mark front of card = {0}", (DateTime.Now - commandStartTime).ToString());

                    if (this._cancelMarking)
                    {
                        return LaserEngraveResult.UserCancelled;
                    }
                }

                // A double-sided card gets a second 180-degree CLI rotation and a rear pass even
                // when the back has no objects, because only SingleSided is checked here.
                if (!laserCard.SingleSided)
                {
                    this.UpdateLaserStatus(ELBETO.AsureID.Laser.Properties.Resources.RotatingToCardBack);
                    if (!this.RotateCard(LaserRotationAxis.CLI, 180))
                    {
                        return LaserEngraveResult.UserCancelled;
                    }

                    commandStartTime = DateTime.Now;
                    PointF autoPositionOffsetBack = PointF.Empty;
                    // The back pass takes the back side's vision profile, or in reverse mode the
                    // front side's, the one the front pass left.
                    LaserVisionProfile backVisionProfile = engraveMode == LaserEngraveMode.ReverseFrontAndBack ?
                        laserCard.Front.VisionProfile : laserCard.Back.VisionProfile;

                    if (backVisionProfile != null)
                    {
                        this.UpdateLaserStatus(ELBETO.AsureID.Laser.Properties.Resources.AutoPositionCardBack);
                        if (!this.AutoPositionVisionSystemProfile(telnetSession, backVisionProfile, out autoPositionOffsetBack))
                        {
                            // A failed back auto-position is returned as UnknownFailure, unlike
                            // the FailureAutoPosition of the front pass.
                            return LaserEngraveResult.UnknownFailure;
                        }
                    }
                    Log("Time to auto-position back card side = {0}", (DateTime.Now - commandStartTime).ToString());

                    commandStartTime = DateTime.Now;
                    this.UpdateLaserStatus(ELBETO.AsureID.Laser.Properties.Resources.LaserMarkingCardBack);
                    // The back pass always marks the layout named "rear", with the back side's own
                    // offset.
                    LaserEngraveResult backLaserResult = this.MarkLayout(telnetSession, "rear", autoPositionOffsetBack);

                    if (backLaserResult != LaserEngraveResult.Success)
                    {
                        return backLaserResult;
                    }
                    Log("Time to laser on back of card = {0}", (DateTime.Now - commandStartTime).ToString());
                }

                // The CLI and MLI passes start from 180 degrees in reverse mode and from 0
                // otherwise. They reuse the front pass's auto-position offset, which is empty when
                // the front had no objects or no profile.
                LaserEngraveResult laserCliMliCardResult = this.LaserCliMliCard(telnetSession, laserCard, engraveMode == LaserEngraveMode.ReverseFrontAndBack ? 180 : 0, autoPositionOffset);
                if (laserCliMliCardResult != LaserEngraveResult.Success)
                {
                    return laserCliMliCardResult;
                }

                Log(string.Format("Laser marking time = {0}", (DateTime.Now - startTime).ToString()));
                return LaserEngraveResult.Success;
            }
            catch (Exception exception)
            {
                Log(exception.Message);
                return LaserEngraveResult.UnknownFailure;
            }
        }

        /// <summary>
        /// CLI areas are marked first, then MLI areas. Each axis block runs only when one of its
        /// two areas has objects, and it ends by rotating back (CLI to the starting angle, MLI to
        /// 0), so the next block and later jobs start from a known orientation. A failed rotation
        /// is returned as UserCancelled.
        /// </summary>
        private LaserEngraveResult LaserCliMliCard(TelnetSessionManager telnetSession, ILaserCard laserCard, int startingRotationAngle, PointF offset)
        {
            if ((laserCard.Cli1.LaserObjectList.Count > 0)
                || (laserCard.Cli2.LaserObjectList.Count > 0))
            {
                LaserEngraveResult result = this.LaserCliMliCardSide(telnetSession, LaserRotationAxis.CLI, laserCard.Cli1, "Cli1", startingRotationAngle, offset);
                if (result != LaserEngraveResult.Success)
                {
                    return result;
                }

                result = this.LaserCliMliCardSide(telnetSession, LaserRotationAxis.CLI, laserCard.Cli2, "Cli2", startingRotationAngle, offset);
                if (result != LaserEngraveResult.Success)
                {
                    return result;
                }

                //
                // Move back to the center position so that Mli and Cli orientation are together
                //
                if (!this.RotateCard(LaserRotationAxis.CLI, startingRotationAngle))
                {
                    return LaserEngraveResult.UserCancelled;
                }
            }

            if ((laserCard.Mli1.LaserObjectList.Count > 0)
                || (laserCard.Mli2.LaserObjectList.Count > 0))
            {
                LaserEngraveResult result = this.LaserCliMliCardSide(telnetSession, LaserRotationAxis.MLI, laserCard.Mli1, "Mli1", startingRotationAngle, offset);
                if (result != LaserEngraveResult.Success)
                {
                    return result;
                }
                result = this.LaserCliMliCardSide(telnetSession, LaserRotationAxis.MLI, laserCard.Mli2, "Mli2", startingRotationAngle, offset);
                if (result != LaserEngraveResult.Success)
                {
                    return result;
                }

                //
                // Restore MLI Position to 0 degrees from the card side 1 for consistent 
                // loading of the laser job which may want that Cli and Mli orientation to match.
                //
                if (!this.RotateCard(LaserRotationAxis.MLI, 0))
                {
                    return LaserEngraveResult.UserCancelled;
                }
            }
            return LaserEngraveResult.Success;
        }

        private LaserEngraveResult LaserCliMliCardSide(TelnetSessionManager telnetSession, LaserRotationAxis rotationAxis,
            LaserCardSide laserCardSide, String layoutName, int startingCliRotationAngle, PointF offset)
        {
            if (laserCardSide.LaserObjectList.Count > 0)
            {
                // The area's objects are counted again here, so a caller may pass an empty area,
                // such as Cli2 when only Cli1 has objects.
                this.UpdateLaserStatus(String.Format("Rotating card to {0} position.", layoutName));

                DateTime commandStartTime = DateTime.Now;

                //
                // Apply an angular rotation (which is desired for MLI stripes and will be applied to CLI as well)
                // and a translation (for CLI) to the card prior to printing this Cli/Mli layout.
                // 
                // Rotation angle is supplied by in the layoutSide (which is an ObjectList for a side
                // which will likely be a single "printed object" but could be a holographic strip).
                // The translation distance is based on the lasering start position which is the
                // centered history dot ( or center of the composite of all mli objects);
                // therefore, the laser head will moveLEFT if PrintableObject.Position.X >= 0 
                // becaus the % shift is conveyed as ((  -X - Width / 2) - (negative value)).
                //
                // The X parameter is specified with respect to the "center" of the layoutSide.
                // This means shift for positive positions are (negative value and vice versa)

                ILaserableObject laserableObject = laserCardSide.LaserObjectList[0];
                if (rotationAxis == LaserRotationAxis.CLI)
                {
                    // The offset is ten times the distance from the object's inner edge to the
                    // centre. Position.X 3 with width 4 gives (3 - 2) * 10 = 10, and Position.X -3
                    // with the same width gives (-3 + 2) * 10 = -10.
                    double offsetInMM = (laserableObject.Position.X >= 0 ?
                        (laserableObject.Position.X - (laserableObject.Size.Width / 2)) * 10 :
                        (laserableObject.Position.X + (laserableObject.Size.Width / 2)) * 10);

                    // Legacy positioning uses the outer edge when X is not negative, so X 3 with
                    // width 4 gives (3 + 2) * 10 = 50. Negative X is unchanged.
                    if (laserableObject.LegacyCliMliPositioning)
                    {
                        if (laserableObject.Position.X >= 0)
                        {
                            offsetInMM = (laserableObject.Position.X + (laserableObject.Size.Width / 2)) * 10;
                        }
                    }

                    // Clamped to the range -280 to 280, so 300 is sent as 280 and -350 as -280.
                    offsetInMM = Math.Min(Math.Max(-280, offsetInMM), 280);

                    // The CLI angle is the starting angle plus the area's LaserAngle, so 0 + 15
                    // gives 15 degrees and 180 - 10 gives 170 in reverse mode.
                    if (!this.RotateCard(rotationAxis, startingCliRotationAngle + laserCardSide.LaserAngle, offsetInMM))
                    {
                        return LaserEngraveResult.UserCancelled;
                    }
                }
                else // MLI
                {
                    // MLI rotation uses the area's angle alone, with no starting angle and no
                    // translation offset.
                    if (!this.RotateCard(rotationAxis, laserCardSide.LaserAngle))
                    {
                        return LaserEngraveResult.UserCancelled;
                    }
                }

                this.UpdateLaserStatus(String.Format("Laser marking {0} objects.", layoutName));

                // The layout is named after the area (Cli1, Cli2, Mli1 or Mli2) and shifted by the
                // auto-position offset passed in.
                LaserEngraveResult layoutResult = this.MarkLayout(telnetSession, layoutName, offset);
                if (layoutResult != LaserEngraveResult.Success)
                {
                    return layoutResult;
                }

                // The doubled braces survive the first String.Format as {0}, which Log then fills
                // with the elapsed time, giving for example "Time to laser Cli1 objects =
                // 00:00:02.5000000".
                Log(String.Format("Time to laser {0} objects = {{0}}", layoutName), (DateTime.Now - commandStartTime).ToString());
            }

            return LaserEngraveResult.Success;
        }

        private void UpdateLaserStatus(String statusMessage)
        {
            // The event is raised synchronously on the calling thread, so handlers run in the
            // middle of the engraving sequence. With no subscribers, nothing happens.
            if (this.LaserStatusUpdate != null)
            {
                this.LaserStatusUpdate(this, new LaserStatusEvent(statusMessage));
            }
        }

        /// <summary>
        /// Marks layout on card.  A layout (2-6 blocks of 64pixels+ by 91 pixels+ is sent
        /// to the laser and it will format this as a lasering document through the rasterizer
        /// prior to sending the job to the main laser.
        /// </summary>
        /// <param name="layoutSide">
        /// &lt;branch id="true/false"&gt; file="true/false" side="front/rear" validlayout="true/false"&gt;</param>
        /// <returns>Returns the result of the marking.</returns>
        public LaserEngraveResult MarkLayout(TelnetSessionManager telnetSession, string layoutSide, PointF autoPositionOffset)
        {
            // Offsets use a decimal comma, and Y is negated: an offset of (1.5, 2.25) is sent as
            // XOffset "1,5" and YOffset "-2,25".
            CultureInfo culture = CultureInfo.CreateSpecificCulture("de-DE");
            // SendTelnetCommand checks only the acknowledgement. The executed reply is read next,
            // and that read blocks while the laser marks.
            if (!SendTelnetCommand(telnetSession, "marklayout",
                "layout", layoutSide,
                "XOffset", autoPositionOffset.X.ToString(culture),
                "YOffset", (-autoPositionOffset.Y).ToString(culture)))
            {
                return LaserEngraveResult.UnknownFailure;
            }
            string socketResponse = telnetSession.GetSocketReply();

            if (!this.ParseCommandExecutedReponse("marklayout", socketResponse))
            {
                // The error text "Entities out of bounds" in the executed reply becomes
                // FailureObjectOutOfBounds; any other failure is UnknownFailure.
                return (this.ParseResponseErrorMessage(socketResponse) == "Entities out of bounds") ?
                    LaserEngraveResult.FailureObjectOutOfBounds : LaserEngraveResult.UnknownFailure;
            }

            return LaserEngraveResult.Success;

        }

        /// <summary>
        /// Cancels engraving regardless of its current step.
        /// </summary>
        public void CancelEngraving()
        {
            // Only sets the flag. The running operation notices it at its next poll or step check,
            // and a blocking reply read is not interrupted.
            _cancelMarking = true;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Formats only when arguments are given, so a message with braces but no arguments is
        /// written as is. A newline is added when the unformatted message does not already end with
        /// one. Nothing is written unless the registry switch is on.
        /// </summary>
        public static void Log(string message, params object[] optargs)
        {
            if (LogLaserJobInfoToFile)
            {
                lock (_lockObj)
                {
                    File.AppendAllText(_logFilePath, (optargs != null && optargs.Length > 0) ? String.Format(message, optargs) : message);
                    if (!message.EndsWith(Environment.NewLine))
                    {
                        File.AppendAllText(_logFilePath, Environment.NewLine);
                    }
                }
            }
        }

        /// <summary>
        /// Sends formatted command to the laser and waits for the correct response.
        /// <varname>commandName</varname> will be compared to the "name" attribute and "valid" attribute
        /// in the laser's response to identify its success or failure.
        /// </summary>
        /// <param name="commandName">Name of the command to send.</param>
        /// <param name="commandParms">Collection of command parameters and their selected values.</param>
        /// <returns>Returns true if the command was sent and its return status was "success".</returns>
        private bool SendTelnetCommand(TelnetSessionManager telnetSession, string commandName, params string[] commandParms)
        {
            // Builds the command from name/value pairs, echoes the command and the reply to the
            // console, and reports only whether the acknowledgement had valid="true". It does not
            // wait for an executed reply.
            string command = CreateXmlTelnetCommand(commandName, commandParms);
            Console.WriteLine(command);

            string response = telnetSession.SendTelnetCommand(command);
            Console.WriteLine(response);

            return (GetAttributeFromResponse(response, "valid") == "true");
        }

        /// <summary>
        /// Sends a command, waits for its expected laser response, then waits for device status.
        /// This method ensures proper synchronous execution of the laser.
        /// </summary>
        /// <param name="status">Laser devcie status to wait for after the command response was received.</param>
        /// <param name="commandName">Name of the telnet command to send.</param>
        /// <param name="commandParms">Collection of parms (attributes) to send with the command.</param>
        /// <returns>Returns true of both the response from the laser and the wait for device status succeeded.</returns>
        private bool SendTelnetCommandWaitForStatus(TelnetSessionManager telnetSession, LaserDeviceStatus? status,
            string commandName, params string[] commandParms)
        {
            // A null status skips the wait. Otherwise, because && short-circuits, the wait runs
            // only after a successful send, and it loops until the status matches or a cancel is
            // requested.
            return (this.SendTelnetCommand(telnetSession, commandName, commandParms) && (!status.HasValue || this.WaitForDeviceStatus(telnetSession, status.Value)));
        }

        private bool SendRawTelnetCommand(TelnetSessionManager telnetSession, string command)
        {
            // Sends text already built by the caller, such as a layout document, without adding a
            // name or terminator.
            string response = telnetSession.SendTelnetCommand(command);
            Console.WriteLine(response);

            return (GetAttributeFromResponse(response, "valid") == "true");
        }

        private bool SendRawTelnetCommandWaitForStatus(TelnetSessionManager telnetSession, LaserDeviceStatus status, string command)
        {
            // The status wait runs only when the raw command was acknowledged.
            return this.SendRawTelnetCommand(telnetSession, command) && this.WaitForDeviceStatus(telnetSession, status);
        }

        private bool WaitForDeviceStatus(TelnetSessionManager telnetSession, LaserDeviceStatus status)
        {
            // Polls machinestatus every 100 ms with no time limit. Only reaching the status or a
            // cancel ends the loop, and a session exception propagates from GetDeviceStatus.
            while (this.GetDeviceStatus(telnetSession) != status)
            {
                if (this._cancelMarking)
                {
                    return false;
                }
                Thread.Sleep(100);
            }
            return true;
        }

        private bool WaitForReadyTransportStatus(TelnetSessionManager telnetSession)
        {
            LaserTransportStatus currentStatus;
            // ParseTransportStatus maps "transporting" to Waiting, so the loop keeps polling every
            // 500 ms while a card moves. Ready returns true. A cancel, or any other status (jam,
            // fault, init required or unknown), returns false at once.
            while ((currentStatus = this.GetTransportStatus(telnetSession)) != LaserTransportStatus.Ready)
            {
                if (this._cancelMarking || (currentStatus != LaserTransportStatus.Waiting))
                {
                    return false;
                }
                Thread.Sleep(500);
            }
            return true;
        }

        private bool WaitForInterfaceStatus(TelnetSessionManager telnetSession, LaserInterfaceStatus status)
        {
            // Same polling pattern as WaitForDeviceStatus: every 100 ms, no time limit, ended only
            // by the status or a cancel.
            while (this.GetInterfaceStatus(telnetSession) != status)
            {
                if (this._cancelMarking)
                {
                    return false;
                }
                Thread.Sleep(100);
            }
            return true;
        }

        public LaserInterfaceStatus GetInterfaceStatus()
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                // Returns Unknown when the connection cannot be opened.
                return telnetSession.Connect() ? this.GetInterfaceStatus(telnetSession) : LaserInterfaceStatus.Unknown;
            }
        }

        public LaserInterfaceStatus GetInterfaceStatus(TelnetSessionManager telnetSession)
        {
            string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("machinestatus"));
            if (GetAttributeFromResponse(response, "valid") == "true")
            {
                // Missing or unrecognized interfacestatus values give Unknown here, whereas
                // ParseInterfaceStatus maps the same input to Error.
                switch (GetAttributeFromResponse(response, "interfacestatus").ToLower())
                {
                    case "ready":
                        return LaserInterfaceStatus.Ready;

                    case "marking":
                        return LaserInterfaceStatus.Marking;

                    case "fault":
                        return LaserInterfaceStatus.Fault;

                    case "init_required":
                        return LaserInterfaceStatus.InitRequired;
                }
            }
            return LaserInterfaceStatus.Unknown;
        }

        public LaserInterlockStatus GetInterlockStatus()
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                return telnetSession.Connect() ? this.GetInterlockStatus(telnetSession) : LaserInterlockStatus.Unknown;
            }
        }

        public LaserInterlockStatus GetInterlockStatus(TelnetSessionManager telnetSession)
        {
            //
            // Example getinterlock (5.09h Firmware)
            //
            //  1>  <command name="getinterlock" valid="true" AbsoluteThermalFault="false" RelativeThermalFault="true" CurrentDriverCurrentFault="false" CurrentDriverInterlockFault="false" CurrentDriverPowerFault="false" CurrentDriverTemperatureFault="false" Interlock1="false" Interlock2="false" Interlock3="false" SpareDOut="false" DoorOpen="false"/>
            //
            string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("getinterlock"));
            // Faults are checked in a fixed order and the first "true" one is returned, so a reply
            // with both thermal faults reports AbsoluteThermalFault. Matching ignores case.
            // Interlock2 is reported as FrontDoorOpen. Interlock3, SpareDOut and DoorOpen are not
            // examined, so a reply where only they are true gives OK.
            if (GetAttributeFromResponse(response, "valid") == "true")
            {
                if (String.Equals(GetAttributeFromResponse(response, "AbsoluteThermalFault"), "true",
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    return LaserInterlockStatus.AbsoluteThermalFault;
                }
                if (String.Equals(GetAttributeFromResponse(response, "RelativeThermalFault"), "true",
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    return LaserInterlockStatus.RelativeThermalFault;
                }
                if (String.Equals(GetAttributeFromResponse(response, "CurrentDriverCurrentFault"), "true",
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    return LaserInterlockStatus.CurrentDriverCurrentFault;
                }
                if (String.Equals(GetAttributeFromResponse(response, "CurrentDriverInterlockFault"), "true",
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    return LaserInterlockStatus.CurrentDriverInterlockFault;
                }
                if (String.Equals(GetAttributeFromResponse(response, "CurrentDriverPowerFault"), "true",
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    return LaserInterlockStatus.CurrentDriverPowerFault;
                }
                if (String.Equals(GetAttributeFromResponse(response, "CurrentDriverTemperatureFault"), "true",
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    return LaserInterlockStatus.CurrentDriverTemperatureFault;
                }
                if (String.Equals(GetAttributeFromResponse(response, "Interlock1"), "true",
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    return LaserInterlockStatus.Interlock1;
                }
                if (String.Equals(GetAttributeFromResponse(response, "Interlock2"), "true",
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    return LaserInterlockStatus.FrontDoorOpen;
                }

                return LaserInterlockStatus.OK;
            }
            // Returns Unknown when the reply is not acknowledged.
            return LaserInterlockStatus.Unknown;
        }

        public LaserTransportStatus GetTransportStatus()
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                return telnetSession.Connect() ? this.GetTransportStatus(telnetSession) : LaserTransportStatus.Unknown;
            }
        }

        public LaserTransportStatus GetTransportStatus(TelnetSessionManager telnetSession)
        {
            string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("machinestatus"));
            // Transport, device and interface status all come from machinestatus, and each getter
            // sends its own request.
            return GetAttributeFromResponse(response, "valid") == "true" ?
                this.ParseTransportStatus(response) : LaserTransportStatus.Unknown;
        }

        private LaserDeviceStatus ParseDeviceStatus(string response)
        {
            // A case-insensitive mapping of the laserstatus attribute. An absent attribute reads
            // as an empty string and maps to Unknown.
            switch (GetAttributeFromResponse(response, "laserstatus").ToLower())
            {
                case "initializing":
                    return LaserDeviceStatus.Initializing;

                case "warming":
                    return LaserDeviceStatus.Warming;

                case "busy":
                    return LaserDeviceStatus.Busy;

                case "ready":
                    return LaserDeviceStatus.Ready;

                case "waiting":
                    return LaserDeviceStatus.Waiting;

                case "fault":
                    return LaserDeviceStatus.Fault;

                case "init_required":
                    return LaserDeviceStatus.InitRequired;

                case "standby":
                    return LaserDeviceStatus.Standby;

                case "interlock":
                    return LaserDeviceStatus.Interlock;

                default:
                    return LaserDeviceStatus.Unknown;
            }
        }
        
        private LaserInterfaceStatus ParseInterfaceStatus(string response)
        {
            // Mirrors the mapping in GetInterfaceStatus, but anything unrecognized, including an
            // empty value, becomes Error instead of Unknown.
            switch (GetAttributeFromResponse(response, "interfacestatus").ToLower())
            {
                case "ready":
                    return LaserInterfaceStatus.Ready;

                case "marking":
                    return LaserInterfaceStatus.Marking;

                case "fault":
                    return LaserInterfaceStatus.Fault;

                case "init_required":
                    return LaserInterfaceStatus.InitRequired;

                default:
                    return LaserInterfaceStatus.Error;
            }
        }

        private LaserTransportStatus ParseTransportStatus(string response)
        {
            // The laser's "transporting" value becomes Waiting, which is the state
            // WaitForReadyTransportStatus keeps polling through.
            switch (GetAttributeFromResponse(response, "transportstatus").ToLower())
            {
                case "transporting":
                    return LaserTransportStatus.Waiting;

                case "jam":
                    return LaserTransportStatus.CardJam;

                case "ready":
                    return LaserTransportStatus.Ready;

                case "fault":
                    return LaserTransportStatus.Fault;

                case "init_required":
                    return LaserTransportStatus.InitRequired;

                default:
                    return LaserTransportStatus.Unknown;
            }
        }

        public LaserDeviceStatus GetDeviceStatus()
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                return telnetSession.Connect() ? this.GetDeviceStatus(telnetSession) : LaserDeviceStatus.Unknown;
            }
        }
        public LaserDeviceStatus GetDeviceStatus(TelnetSessionManager telnetSession)
        {
            string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("machinestatus"));
            // Returns Unknown when the connection fails and Error when the laser does not
            // acknowledge machinestatus.
            return GetAttributeFromResponse(response, "valid") == "true" ?
                this.ParseDeviceStatus(response) : LaserDeviceStatus.Error;
        }

        /// <summary>
        /// Returns the raw reply text rather than a parsed status, and an empty string after an
        /// exception.
        /// </summary>
        public object GetOptStatus()
        {
            using (TelnetSessionManager telnetSession = new TelnetSessionManager(this.IpAddress, this.TelnetPort))
            {
                try
                {
                    string response = telnetSession.SendTelnetCommand(CreateXmlTelnetCommand("getoptostatus"));
                    string valid = GetAttributeFromResponse(response, "valid");

                    return response;
                }
                catch
                {
                }
                return string.Empty;
            }
        }

        private string GetAttributeFromResponse(string response, string attribName)
        {
            bool isSegmented;
            // For callers that do not need to know whether the value was cut off.
            return GetAttributeFromResponse(response, attribName, out isSegmented);
        }

        private string GetAttributeFromResponse(string response, string attribName, out bool attribIncomplete)
        {
            attribIncomplete = false;
            if (!string.IsNullOrEmpty(response))
            {
                int start = response.IndexOf(attribName + "=");
                // A match at index 0 is treated as absent.
                if (start > 0)
                {
                    // Searching from start plus the name length skips the name itself and lands on
                    // the opening quote after the '='.
                    int valueStart = response.IndexOf('"', start + attribName.Length);
                    if (valueStart > 0)
                    {
                        valueStart++;
                        int valueEnd = response.IndexOf('"', valueStart);
                        if (valueEnd > valueStart)
                        {
                            return response.Substring(valueStart, valueEnd - valueStart);
                        }
                        attribIncomplete = true;
                        return response.Substring(valueStart);
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Method creates a telnet command combining: a command header, an array of parameters
        /// and a terminator at the end.
        /// </summary>
        /// <param name="command">Command's text.</param>
        /// <param name="commandParms">Parameter list of name and value pairs.</param>
        /// <returns></returns>
        private static string CreateXmlTelnetCommand(string command, params string[] commandParms)
        {
            // Parameters are read as alternating names and values, so an odd count throws
            // IndexOutOfRangeException on the last name. For example, ("getpen", "PenNumber", "3")
            // gives <command name="getpen" PenNumber="3"/> followed by CR LF, which ends every
            // command built here.
            StringBuilder xml = new StringBuilder(string.Format("<command name=\"{0}\"", command));
            for (int i = 0; i < commandParms.Length; i += 2)
            {
                xml.Append(string.Format(" {0}=\"{1}\"", commandParms[i], commandParms[i + 1]));
            }
            xml.Append("/>\r\n");

            return xml.ToString();
        }
        //<laser Parameter1_name="Parameter1_value" Parameter2_name="Parameter2_value" Parameter3_name="Parameter3_value" Parameter4_name="Parameter4_value"/>
        private bool ParseLaserStatusReponse(Version ixlaApiVersion, string laserStatusResponse, out LaserStatus laserStatus)
        {
            // Accepts only a single self-closing <command .../> element. The prefix and every "/>"
            // are removed, and the rest is split on spaces into name="value" pairs. Pieces with no
            // '=' or more than one '=', and unknown names, are ignored, and true is returned even
            // if no field was set. Integer fields throw on non-integer text.
            laserStatus = new LaserStatus();

            if (!string.IsNullOrEmpty(laserStatusResponse))
            {
                laserStatusResponse = laserStatusResponse.Trim();
                if (laserStatusResponse.StartsWith("<command "))
                {
                    laserStatusResponse = laserStatusResponse.Replace("<command ", "");
                    if (laserStatusResponse.EndsWith("/>"))
                    {
                        laserStatusResponse = laserStatusResponse.Replace("/>", "");

                        string[] responseParms = laserStatusResponse.Split(' ');
                        foreach (string responseParm in responseParms)
                        {
                            string[] parmSplit = responseParm.Split('=');
                            if (parmSplit.Length == 2)
                            {
                                switch (parmSplit[0])
                                {
                                    case "diodepower":
                                        laserStatus.DiodePower = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "diodetemperature":
                                        // Legacy API versions report temperatures in tenths, so
                                        // "253" becomes 25.3. A null version counts as current,
                                        // and the value is taken as is. The comma is the decimal
                                        // separator in this culture.
                                        if (ixlaApiVersion != null && ixlaApiVersion <= LaserManager.IXLA_LEGACY_API_VERSION)
                                        {
                                            laserStatus.DiodeTemperature = float.Parse(parmSplit[1].Trim('"'), CultureInfo.CreateSpecificCulture("de-DE")) / 10F; 
                                        }
                                        else 
                                        {
                                            laserStatus.DiodeTemperature = float.Parse(parmSplit[1].Trim('"'), CultureInfo.CreateSpecificCulture("de-DE")); 
                                        }
                                        break;

                                    case "drivercurrent":
                                        laserStatus.DriverCurrent = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "driverpower":
                                        laserStatus.DriverPower = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "drivertemperature":
                                        if (ixlaApiVersion != null && ixlaApiVersion <= LaserManager.IXLA_LEGACY_API_VERSION)
                                        {
                                            laserStatus.DriverTemperature = float.Parse(parmSplit[1].Trim('"'), CultureInfo.CreateSpecificCulture("de-DE")) / 10F;
                                        }
                                        else
                                        {
                                            laserStatus.DriverTemperature = float.Parse(parmSplit[1].Trim('"'), CultureInfo.CreateSpecificCulture("de-DE"));
                                        }
                                        break;

                                    case "heatsinktemperature":
                                        if (ixlaApiVersion != null && ixlaApiVersion <= LaserManager.IXLA_LEGACY_API_VERSION)
                                        {
                                            laserStatus.HeatsinkTemperature = float.Parse(parmSplit[1].Trim('"'), CultureInfo.CreateSpecificCulture("de-DE")) / 10F;
                                        }
                                        else
                                        {
                                            laserStatus.HeatsinkTemperature = float.Parse(parmSplit[1].Trim('"'), CultureInfo.CreateSpecificCulture("de-DE"));
                                        }
                                        break;
                                }
                            }
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        // Returns a LaserConfiguration object containing the parsed response from the getlasingconfiguration command.
        // Example response:
        //   < command name = "getlasingconfiguration" valid = "true" >
        //      < laser current = "2435,13" peltiervoltage = "0,00" fan = "100" derivativegain = "1250,00" integrativegain = "2,81" proportionalgain = "750,00" setpoint = "83,23" group = "1064.00" />
        //      < laser2 current = "2400,25" peltiervoltage = "0,00" fan = "100" derivativegain = "325,00" integrativegain = "0,14" proportionalgain = "325,00" setpoint = "70,64" />
        //      < scanner power = "100" />
        //      < scanner2 power = "100" />
        //      < indicatorpower power = "15" />
        //   </ command >
        private bool ParseGetLaserConfigReponse(string getLaserConfigResponse, out LaserConfiguration laserConfig)
        {
            // Follows the same shape rules as the status parser, but names match
            // case-insensitively. Most values are rounded by adding 0.5 and truncating, so
            // "2435,13" gives 2435 and "1250,50" gives 1251. "fan" and "fan1" both set Fan1, and
            // PeltierVoltage keeps its fraction.
            laserConfig = new LaserConfiguration();

            if (!string.IsNullOrEmpty(getLaserConfigResponse))
            {
                getLaserConfigResponse = getLaserConfigResponse.Trim();
                if (getLaserConfigResponse.StartsWith("<command "))
                {
                    getLaserConfigResponse = getLaserConfigResponse.Replace("<command ", "");
                    if (getLaserConfigResponse.EndsWith("/>"))
                    {
                        getLaserConfigResponse = getLaserConfigResponse.Replace("/>", "");

                        string[] responseParms = getLaserConfigResponse.Split(' ');
                        foreach (string responseParm in responseParms)
                        {
                            string[] parmSplit = responseParm.Split('=');
                            if (parmSplit.Length == 2)
                            {
                                switch (parmSplit[0].ToLower())
                                {
                                    case "current":
                                        laserConfig.Current = (int)(float.Parse(parmSplit[1].Trim('"'), CultureInfo.CreateSpecificCulture("de-DE")) + 0.5F);
                                        break;

                                    case "derivativegain":
                                        laserConfig.DerivativeGain = (int)(float.Parse(parmSplit[1].Trim('"'), CultureInfo.CreateSpecificCulture("de-DE")) + 0.5F);
                                        break;

                                    case "integrativegain":
                                        laserConfig.IntegrativeGain = (int)(float.Parse(parmSplit[1].Trim('"'), CultureInfo.CreateSpecificCulture("de-DE")) + 0.5F);
                                        break;

                                    case "proportionalgain":
                                        laserConfig.ProportionalGain = (int)(float.Parse(parmSplit[1].Trim('"'), CultureInfo.CreateSpecificCulture("de-DE")) + 0.5F);
                                        break;

                                    case "setpoint":
                                        laserConfig.Setpoint = (int)(float.Parse(parmSplit[1].Trim('"'), CultureInfo.CreateSpecificCulture("de-DE")) + 0.5F);
                                        break;

                                    case "fan":
                                    case "fan1":
                                        laserConfig.Fan1 = (int)(float.Parse(parmSplit[1].Trim('"'), CultureInfo.CreateSpecificCulture("de-DE")) + 0.5F);
                                        break;

                                    case "fan2":
                                        laserConfig.Fan2 = (int)(float.Parse(parmSplit[1].Trim('"'), CultureInfo.CreateSpecificCulture("de-DE")) + 0.5F);
                                        break;

                                    case "peltiervoltage":
                                        laserConfig.PeltierVoltage = float.Parse(parmSplit[1].Trim('"'), CultureInfo.CreateSpecificCulture("de-DE"));
                                        break;
                                }
                            }
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// returns a TransportConfiguration from the results of "getmotoroffset" command
        /// An example response:
        ///  Received command string: &lt;command name="getmotoroffset" valid="true" MotorOffset1="50" MotorOffset2="0" MotorOffset3="0" MotorOffset4="0" MotorOffset5="30" MotorOffset6="30"/&gt;
        /// </summary>
        /// <param name="getLaserConfigResponse"></param>
        /// <param name="transportConfig"></param>
        /// <returns></returns>
        private bool ParseGetLaserTransportConfigReponse(string getLaserConfigResponse, out TransportConfiguration transportConfig)
        {
            // Names match case-sensitively (MotorOffset1 to MotorOffset6), and values must be
            // plain integers, so MotorOffset1="30" sets CliHomeAngle to 30. Unknown names are
            // ignored.
            transportConfig = new TransportConfiguration();
            if (!string.IsNullOrEmpty(getLaserConfigResponse))
            {
                getLaserConfigResponse = getLaserConfigResponse.Trim();
                if (getLaserConfigResponse.StartsWith("<command "))
                {
                    getLaserConfigResponse = getLaserConfigResponse.Replace("<command ", "");
                    if (getLaserConfigResponse.EndsWith("/>"))
                    {
                        getLaserConfigResponse = getLaserConfigResponse.Replace("/>", "");

                        string[] responseParms = getLaserConfigResponse.Split(' ');
                        foreach (string responseParm in responseParms)
                        {
                            string[] parmSplit = responseParm.Split('=');
                            if (parmSplit.Length == 2)
                            {
                                switch (parmSplit[0])
                                {
                                    case "MotorOffset1":
                                        transportConfig.CliHomeAngle = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "MotorOffset2":
                                        transportConfig.TransverseAxisOffset = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "MotorOffset3":
                                        transportConfig.MliHomeAngle = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "MotorOffset4":
                                        transportConfig.RejectAngle = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "MotorOffset5":
                                        transportConfig.CardFeedMotorTimeout = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "MotorOffset6":
                                        transportConfig.CardFeedWaitTimeout = int.Parse(parmSplit[1].Trim('"'));
                                        break;
                                }
                            }
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// returns a MotorSpeedConfiguration from the results of "getmotorspeed" command
        /// </summary>
        private bool ParseGetMotorSpeedConfigReponse(string getMotorSpeedConfigResponse, out MotorSpeedConfiguration motorSpeedConfig)
        {
            // Same parsing as the transport offsets: case-sensitive MotorSpeed1 to MotorSpeed7
            // names and integer values, in the order SetMotorSpeedConfiguration sends them.
            motorSpeedConfig = new MotorSpeedConfiguration();
            if (!string.IsNullOrEmpty(getMotorSpeedConfigResponse))
            {
                getMotorSpeedConfigResponse = getMotorSpeedConfigResponse.Trim();
                if (getMotorSpeedConfigResponse.StartsWith("<command "))
                {
                    getMotorSpeedConfigResponse = getMotorSpeedConfigResponse.Replace("<command ", "");
                    if (getMotorSpeedConfigResponse.EndsWith("/>"))
                    {
                        getMotorSpeedConfigResponse = getMotorSpeedConfigResponse.Replace("/>", "");

                        string[] responseParms = getMotorSpeedConfigResponse.Split(' ');
                        foreach (string responseParm in responseParms)
                        {
                            string[] parmSplit = responseParm.Split('=');
                            if (parmSplit.Length == 2)
                            {
                                switch (parmSplit[0])
                                {
                                    case "MotorSpeed1":
                                        motorSpeedConfig.ResetSpeed = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "MotorSpeed2":
                                        motorSpeedConfig.EjectSpeed = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "MotorSpeed3":
                                        motorSpeedConfig.FeedSpeed = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "MotorSpeed4":
                                        motorSpeedConfig.CliRotationSpeed = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "MotorSpeed5":
                                        motorSpeedConfig.FlipoverSpeed = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "MotorSpeed6":
                                        motorSpeedConfig.MliRotationSpeed = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "MotorSpeed7":
                                        motorSpeedConfig.RejectSpeed = int.Parse(parmSplit[1].Trim('"'));
                                        break;
                                }
                            }
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// returns a PixelMapping Settigns from the results of "getsystempixelmap" command
        /// 
        /// Example response:
        ///  &lt;zone0="15" zone1="19" zone2="21" zone3="25" zone4="28" zone5="30"&gt;
        ///   where each value is the pixel map setting.
        /// </summary>
        private bool ParseGetSystemPixelmapResponse(string getSysPixelmapResponse, ref LaserConfiguration laserConfig)
        {
            // Takes the text between the leading '<' and the first "/>", so anything after the
            // first element is ignored, then reads zone0 to zone5 as integers. For example,
            // <command name="getsystempixelmap" zone0="15" zone1="19"/> sets zones 0 and 1 and
            // leaves the others as they were in laserConfig.
            if (!string.IsNullOrEmpty(getSysPixelmapResponse))
            {
                getSysPixelmapResponse = getSysPixelmapResponse.Trim();
                if (getSysPixelmapResponse.StartsWith("<"))
                {
                    int endOfCommand = getSysPixelmapResponse.IndexOf("/>");
                    if (endOfCommand > 0)
                    {
                        getSysPixelmapResponse = getSysPixelmapResponse.Substring(1, endOfCommand - 1);

                        string[] responseParms = getSysPixelmapResponse.Split(' ');
                        foreach (string responseParm in responseParms)
                        {
                            string[] parmSplit = responseParm.Split('=');
                            if (parmSplit.Length == 2)
                            {
                                switch (parmSplit[0])
                                {
                                    case "zone0":
                                        laserConfig.PixelMapZone0 = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "zone1":
                                        laserConfig.PixelMapZone1 = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "zone2":
                                        laserConfig.PixelMapZone2 = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "zone3":
                                        laserConfig.PixelMapZone3 = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "zone4":
                                        laserConfig.PixelMapZone4 = int.Parse(parmSplit[1].Trim('"'));
                                        break;

                                    case "zone5":
                                        laserConfig.PixelMapZone5 = int.Parse(parmSplit[1].Trim('"'));
                                        break;
                                }
                            }
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Each zone must lie between 0 and 100 inclusive. Every zone out of range adds one line;
        /// for example, zone2 at 120 adds Pixel Mapping Zone2="120" not in specified range 0-100.
        /// The method returns true only when no line was added.
        /// </summary>
        private bool CheckPixelMappingZonesInBounds(LaserConfiguration laserConfig, out string errorMessage)
        {
            errorMessage = string.Empty;
            StringBuilder sb = new StringBuilder();

            if ((laserConfig.PixelMapZone0 < 0) || (laserConfig.PixelMapZone0 > 100))
            {
                sb.AppendLine(string.Format("Pixel Mapping Zone0=\"{0}\" not in specified range 0-100", laserConfig.PixelMapZone0));
            }

            if ((laserConfig.PixelMapZone1 < 0) || (laserConfig.PixelMapZone1 > 100))
            {
                sb.AppendLine(string.Format("Pixel Mapping Zone1=\"{0}\" not in specified range 0-100", laserConfig.PixelMapZone1));
            }

            if ((laserConfig.PixelMapZone2 < 0) || (laserConfig.PixelMapZone2 > 100))
            {
                sb.AppendLine(string.Format("Pixel Mapping Zone2=\"{0}\" not in specified range 0-100", laserConfig.PixelMapZone2));
            }

            if ((laserConfig.PixelMapZone3 < 0) || (laserConfig.PixelMapZone3 > 100))
            {
                sb.AppendLine(string.Format("Pixel Mapping Zone3=\"{0}\" not in specified range 0-100", laserConfig.PixelMapZone3));
            }

            if ((laserConfig.PixelMapZone4 < 0) || (laserConfig.PixelMapZone4 > 100))
            {
                sb.AppendLine(string.Format("Pixel Mapping Zone4=\"{0}\" not in specified range 0-100", laserConfig.PixelMapZone4));
            }

            if ((laserConfig.PixelMapZone5 < 0) || (laserConfig.PixelMapZone5 > 100))
            {
                sb.AppendLine(string.Format("Pixel Mapping Zone5=\"{0}\" not in specified range 0-100", laserConfig.PixelMapZone5));
            }

            errorMessage = sb.ToString();

            return errorMessage.Length == 0;
        }

        /// <summary>
        /// Reads the value after the first occurrence of "error". From the following '=' it skips
        /// two characters, the '=' and the opening quote, and reads up to the next quote, so
        /// executed="false" error="Entities out of bounds" gives Entities out of bounds. A match at
        /// index 0 returns an empty string.
        /// </summary>
        private string ParseResponseErrorMessage(string markLayoutResponse)
        {
            int errorSpot = markLayoutResponse.IndexOf("error");
            if (errorSpot > 0)
            {
                int equalSpot = markLayoutResponse.IndexOf('=', errorSpot + 1);
                if (equalSpot > errorSpot)
                {
                    int errorMsgStart = equalSpot + 2;
                    int errorMsgEnd = markLayoutResponse.IndexOf('"', errorMsgStart);
                    if (errorMsgEnd > errorMsgStart)
                    {
                        return markLayoutResponse.Substring(errorMsgStart, errorMsgEnd - errorMsgStart);
                    }
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// Splits on spaces and '=', so &lt;command name="marklayout" executed="true"/&gt; becomes
        /// the tokens name, "marklayout", executed and "true". The token after name and the one
        /// after executed are taken, with quotes trimmed, and at least four tokens are needed. Both
        /// comparisons ignore case, so LoadDocument matches loaddocument. A reply that carries
        /// valid= but no executed= returns false.
        /// </summary>
        private bool ParseCommandExecutedReponse(string commandName, string createDocResponse)
        {
            if (!string.IsNullOrEmpty(createDocResponse))
            {
                createDocResponse = createDocResponse.Trim();
                if (createDocResponse.StartsWith("<command "))
                {
                    createDocResponse = createDocResponse.Replace("<command ", "");
                    if (createDocResponse.EndsWith("/>"))
                    {
                        createDocResponse = createDocResponse.Replace("/>", "");

                        string executed = string.Empty;
                        string command = string.Empty;

                        List<string> responseParms = new List<string>(createDocResponse.Split(new char[] { ' ', '=' }));
                        responseParms.Remove("");

                        if (responseParms.Count >= 4)
                        {
                            for (int i = 0; i < responseParms.Count; i++ )
                            {
                                if (i >= responseParms.Count - 1)
                                {
                                    break;
                                }
                                switch (responseParms[i])
                                {
                                    case "name":
                                        command = responseParms[i + 1].Trim('"');
                                        break;

                                    case "executed":
                                        executed = responseParms[i+1].Trim('"');
                                        break;
                                }
                            }
                        }
                        return command.ToLower() == commandName.ToLower() && executed.ToLower() == "true";
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Expects text starting with "&lt;pen ". Everything from the first "/&gt;" on is dropped,
        /// and the rest is split on spaces. Values that Convert.ToInt32 cannot read are skipped,
        /// leaving the LaserPen default, and "pulselength" and "pulselenght" both fill PulseLength.
        /// Input that does not start with "&lt;pen " yields a default LaserPen rather than null.
        /// </summary>
        private LaserPen ParseGetPenReponse(string getPenResponse)
        {
            LaserPen penSettings = new LaserPen();
            if (!string.IsNullOrEmpty(getPenResponse))
            {
                getPenResponse = getPenResponse.Trim();
                if (getPenResponse.StartsWith("<pen "))
                {
                    getPenResponse = getPenResponse.Replace("<pen ", "");
                    int endOfCommand = getPenResponse.IndexOf("/>");
                    if (endOfCommand > 0)
                    {
                        getPenResponse = getPenResponse.Substring(0, endOfCommand);
                        string[] responseParms = getPenResponse.Split(' ');
                        foreach (string responseParm in responseParms)
                        {
                            var intValue = string.Empty;

                            var keyValuePair = responseParm.Split('=');
                            if (keyValuePair.Length == 2)
                            {
                                intValue = keyValuePair[1].Trim('"');


                                switch (keyValuePair[0])
                                {
                                    case "name":
                                        penSettings.Name = intValue;
                                        break;

                                    case "valid":
                                        // Valid is true only for the exact lowercase text "true".
                                        penSettings.Valid = intValue == "true";
                                        break;

                                    case "number":
                                        try
                                        {
                                            penSettings.Number = Convert.ToInt32(intValue);
                                        }
                                        catch 
                                        {
                                        }
                                        break;

                                    case "power":
                                        try
                                        {
                                            penSettings.Power = Convert.ToInt32(intValue);
                                        }
                                        catch 
                                        {
                                        }
                                        break;

                                    case "speed":
                                        try
                                        {
                                            penSettings.Speed = Convert.ToInt32(intValue);
                                        }
                                        catch
                                        {
                                        }
                                        break;

                                    case "frequency":
                                        try
                                        {
                                            penSettings.Frequency = Convert.ToInt32(intValue);
                                        }
                                        catch
                                        {
                                        }
                                        break;

                                    case "pulselength":
                                    case "pulselenght":
                                        try
                                        {
                                            penSettings.PulseLength = Convert.ToInt32(intValue);
                                        }
                                        catch
                                        {
                                        }
                                        break;

                                    case "firstpulse":
                                        try
                                        {
                                            penSettings.FirstPulse = Convert.ToInt32(intValue);
                                        }
                                        catch
                                        {
                                        }
                                        break;

                                    case "jumpdelay":
                                        try
                                        {
                                            penSettings.JumpDelay = Convert.ToInt32(intValue);
                                        }
                                        catch
                                        {
                                        }
                                        break;

                                    case "markdelay":
                                        try
                                        {
                                            penSettings.MarkDelay = Convert.ToInt32(intValue);
                                        }
                                        catch
                                        {
                                        }
                                        break;

                                    case "polydelay":
                                        try
                                        {
                                            penSettings.PolyDelay = Convert.ToInt32(intValue);
                                        }
                                        catch
                                        {
                                        }
                                        break;

                                    case "laserondelay":
                                        try
                                        {
                                            penSettings.LaserOnDelay = Convert.ToInt32(intValue);
                                        }
                                        catch
                                        {
                                        }
                                        break;

                                    case "laseroffdelay":
                                        try
                                        {
                                            penSettings.LaserOffDelay = Convert.ToInt32(intValue);
                                        }
                                        catch
                                        {
                                        }
                                        break;

                                    case "jumpspeed":
                                        try
                                        {
                                            penSettings.JumpSpeed = Convert.ToInt32(intValue);
                                        }
                                        catch
                                        {
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            return penSettings;
        }

        /// <summary>
        /// A pixel counts as light only when the average of its red, green and blue channels, on a
        /// 0-255 scale, exceeds this value.
        /// </summary>
        internal static int BRIGHTNESS_THRESHOLD
        { 
            get 
            {
                return 50; 
            } 
        }

        /// <summary>
        /// Produces an 8-bit indexed copy with only two values: 0x0F for pixels whose channel
        /// average is above BRIGHTNESS_THRESHOLD and 0x00 for the rest. The source is read four
        /// bytes per pixel through LockBits, so it must use a 32-bit format. Both bitmaps are
        /// unlocked before returning, and the caller owns the new one.
        /// </summary>
        private static Bitmap Convert32BppBmpTo8BppBmp(Bitmap bmp32Bpp)
        {
            int totalPixelsLighter = 0;
            Bitmap grayBmp = new Bitmap(bmp32Bpp.Width, bmp32Bpp.Height, PixelFormat.Format8bppIndexed);
            BitmapData bmpData = bmp32Bpp.LockBits(new Rectangle(0, 0, bmp32Bpp.Width, bmp32Bpp.Height), ImageLockMode.ReadOnly, bmp32Bpp.PixelFormat);
            BitmapData grayBmpData = grayBmp.LockBits(new Rectangle(0, 0, grayBmp.Width, grayBmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);
            for (int x = 0; x < grayBmpData.Width; x++)
            {
                for (int y = 0; y < grayBmpData.Height; y++)
                {
                    // Byte offset of pixel (x, y): row y times the stride, plus x times 4. For
                    // example, x 3 and y 2 with a 400-byte stride give 812.
                    int pixelLoc = y * bmpData.Stride + (x << 2);
                    int pixel = Marshal.ReadInt32(bmpData.Scan0, pixelLoc);
                    int bitmapPixelLoc = y * grayBmpData.Stride + x;
                    // In the 32-bit layout, bits 16-23 of the little-endian value hold red, bits
                    // 8-15 green and bits 0-7 blue.
                    byte r = (byte)((pixel & 0xFF0000) >> 16);
                    byte g = (byte)((pixel & 0xFF00) >> 8);
                    byte b = (byte)(pixel & 0xFF);
                    // The average uses integer division: (60, 60, 60) gives 60, which is light,
                    // while (40, 50, 60) gives exactly 50, which is not above the threshold and so
                    // is dark.
                    if ((r + g + b) / 3 > BRIGHTNESS_THRESHOLD) // 8bpp value of 0x0F provides "white" through the driver
                    {
                        totalPixelsLighter++;
                        Marshal.WriteByte(grayBmpData.Scan0, bitmapPixelLoc, 0x0F);
                    }
                    else // 8bpp value of 0x00 provides "black"
                    {
                        Marshal.WriteByte(grayBmpData.Scan0, bitmapPixelLoc, 0x0);
                    }
                }
            }
            grayBmp.UnlockBits(grayBmpData);
            bmp32Bpp.UnlockBits(bmpData);
            return grayBmp;
        }

        /// <summary>
        /// Returns the same instance when it is already 24-bit RGB. Otherwise it copies every pixel
        /// with GetPixel and SetPixel into a new 24-bit bitmap and disposes the input, so
        /// afterwards the caller must use only the returned bitmap. Alpha is dropped in the copy.
        /// </summary>
        public static Bitmap ConvertTo24BppBitmap(Bitmap bmpReal)
        {
            if (bmpReal.PixelFormat != PixelFormat.Format24bppRgb)
            {
                Bitmap tmp = bmpReal;
                bmpReal = new Bitmap(tmp.Width,
                                 tmp.Height,
                                 PixelFormat.Format24bppRgb);

                for (int i = 0; i < tmp.Width; i++)
                {
                    for (int j = 0; j < tmp.Height; j++)
                    {
                        Color color = tmp.GetPixel(i, j);
                        bmpReal.SetPixel(i, j, color);
                    }
                }
                tmp.Dispose();
            }
            return bmpReal;
        }


        #endregion
    }
}
