/*
 * Backs the port selection page and keeps its state in bundle variables. The constructor reads
 * seven variables once, and the port and printer address setters write their values back to the
 * variable store. The chosen port decides whether the Next command needs an address. It also
 * decides whether a handler is hooked to the model's OnFinishBundle event, which opens a modal
 * wait-for-USB-device window when the bundle finishes. Setters force WPF to re-query CanExecute,
 * so Next tracks the input at once.
 */
using IxtaTia.Commands;
using IxtaTia.Models;
using IxtaTia.Navigation;
using IxtaTia.Properties;

using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace IxtaTia.ViewModels
{
    public class PortsViewModel : NavigationModelBase
    {
        /// <summary>
        /// The two disable flags and the USB prompt flag are tested with
        /// BootstrapperVariableEvaluator.IsTrue; the other variables are used as text.
        /// </summary>
        private const string VAR_DISABLE_USB = "UI_PORT_DISABLE_USB";  
        private const string VAR_DISABLE_ETHERNET = "UI_PORT_DISABLE_ETHERNET";      
        private const string VAR_FIND_IP = "UI_PORT_FIND_IP";      
        private const string VAR_PRINTER_ADDRESS = "UI_PORT_PRINTER_ADDRESS";      
        private const string VAR_PORT_TYPE = "UI_PORT_PORT_TYPE";
        private const string VAR_SHOW_USB_PROMPT = "UI_PORT_SHOW_USB_PROMPT";
        private const string VAR_USB_PROMPT_DRIVER = "UI_PORT_USB_PROMPT_DRIVER";

        /// <summary>
        /// The only strings accepted in the port type variable; matching is exact and case
        /// sensitive, so e.g. "usb" is rejected.
        /// </summary>
        private const string PORT_USB_VALUE = "USB";
        private const string PORT_ETHERNET_VALUE = "ETH";

        private IBootstrapperVariable _varDisableUsb;
        private IBootstrapperVariable _varDisableEthernet;
        private IBootstrapperVariable _varGetIpAddress;
        private IBootstrapperVariable _varPrinterAddress;
        private IBootstrapperVariable _varPrinterPortType;
        private IBootstrapperVariable _varShowUsbPrompt;
        private IBootstrapperVariable _varUsbPromptDriver;

        private Port _port;
        private ICommand _runFileCommand;
        private ICommand _portsNextButtonCommand;
        private Windows.WaitForUbsDevice _waitForUSBDeviceWindow;
        private WaitForUbsDeviceViewModel _waitForUSBDeviceWindowViewModel;

        /// <summary>
        /// Two-way lookup between the Port enum and the variable text; both conversion helpers
        /// throw for anything outside these two entries.
        /// </summary>
        private readonly Dictionary<Port, string> PortToStringMap =
            new Dictionary<Port, string> { { Port.USB, PORT_USB_VALUE }, { Port.Ethernet, PORT_ETHERNET_VALUE }, };

        public bool IsUsbEnabled
        {
            get { return !BootstrapperVariableEvaluator.IsTrue(_varDisableUsb); }
        }

        public bool IsEthernetEnabled
        {
            get { return !BootstrapperVariableEvaluator.IsTrue(_varDisableEthernet); }
        }

        public enum Port
        {
            Ethernet,
            USB
        }

        public PortsViewModel(NavigationEngine navigationEngine, BootstrapperModel bootstrapperModel) : base(navigationEngine, bootstrapperModel)
        {
            _varDisableUsb = _bootstrapperModel.VariablesStore.Get(VAR_DISABLE_USB);
            _varDisableEthernet = _bootstrapperModel.VariablesStore.Get(VAR_DISABLE_ETHERNET);
            _varGetIpAddress = _bootstrapperModel.VariablesStore.Get(VAR_FIND_IP);
            _varPrinterAddress = _bootstrapperModel.VariablesStore.Get(VAR_PRINTER_ADDRESS);
            _varPrinterPortType = _bootstrapperModel.VariablesStore.Get(VAR_PORT_TYPE);
            _varShowUsbPrompt = _bootstrapperModel.VariablesStore.Get(VAR_SHOW_USB_PROMPT);
            _varUsbPromptDriver = _bootstrapperModel.VariablesStore.Get(VAR_USB_PROMPT_DRIVER);
                            
            // _port starts as Ethernet, the enum's first member. A stored "ETH" therefore skips
            // the setter's body, with no write-back and no prompt hook, while "USB" runs it; any
            // other value, including null, throws here.
            SelectedPort = StringToPortSelection(_varPrinterPortType.Value);
            TitleText = Resources.DlgPortTitle;
        }

        public Port SelectedPort
        {
            get
            {
                return _port;
            }
            set
            {
                // Equal values are skipped, so the variable is not rewritten and SetUsbPrompt is
                // not called again for the same port.
                if (_port != value)
                {
                    _port = value;
                     _varPrinterPortType.Value = PortSelectionToString(_port);
                   _bootstrapperModel.VariablesStore.Set(_varPrinterPortType);

                    SetUsbPrompt();

                    OnPropertyChanged("SelectedPort");

                    IxtaTiaApp.Dispatcher.Invoke(CommandManager.InvalidateRequerySuggested);
                }
            }
        }


        public string PrinterAddess
        {
            get
            {
                return _varPrinterAddress.Value;
            }
            set
            {
                if (_varPrinterAddress.Value != value)
                {
                    _varPrinterAddress.Value = value;
                    _bootstrapperModel.VariablesStore.Set(_varPrinterAddress);

                    OnPropertyChanged("SelectedPort");
                    IxtaTiaApp.Dispatcher.Invoke(CommandManager.InvalidateRequerySuggested);
                }
            }
        }

        /// <summary>
        /// The help link shows only when the find-IP variable is non-empty; that value is also the
        /// argument given to RunFileCommand.
        /// </summary>
        public bool IsHelpVisible
        {
            get
            {
                return !string.IsNullOrEmpty(_varGetIpAddress.Value);
            }
        }

        public virtual ICommand RunFileCommand
        {
            get
            {
                if (_runFileCommand == null)
                {
                    // The variable is read once here; later changes to it are not seen by the
                    // cached command.
                    _runFileCommand = new RunFileCommand(_varGetIpAddress.Value);
                }
                return _runFileCommand;
            }
        }

        public override ICommand NextButtonCommand
        {
            get
            {
                if (_portsNextButtonCommand == null)
                {
                    _portsNextButtonCommand = new RelayCommand((p) =>
                    {
                        _navigationEngine.GetNextView();
                    }, (p) =>
                    {
                        // Next needs a following page and, for Ethernet, a non-empty printer
                        // address.
                        return _navigationEngine.IsNextView() && IsValidPrinterAddress();
                    });
                }
                return _portsNextButtonCommand;
            }
        }

        private bool IsValidPrinterAddress()
        {
            var validIP = false;
            
            // USB needs no address. For Ethernet only emptiness is tested, e.g. " " passes while
            // "" or null fails.
            if (SelectedPort == Port.USB)
            {
                validIP = true;
            }
            else
            {
                if (!String.IsNullOrEmpty(this.PrinterAddess))
                {
                    validIP = true;
                }
            }

            return validIP;
        }

        private Port StringToPortSelection(string value)
        {
            if (!PortToStringMap.ContainsValue(value))
            {
                throw new ArgumentOutOfRangeException(string.Format("Unknown port selection string '{0}'!\nIs bootstrapper variable '{1}' defined?", value, VAR_PORT_TYPE));
            }

            // The guard above ensures a matching pair exists, so the default Key that
            // FirstOrDefault gives on a miss is never returned.
            return PortToStringMap.FirstOrDefault(x => x.Value == value).Key;
        }

        private string PortSelectionToString(Port port)
        {
            if (!PortToStringMap.ContainsKey(port))
            {
                throw new ArgumentOutOfRangeException(string.Format("Unknown port selection '{0}'!", port.ToString()));
            }

            return PortToStringMap[port];
        }

        private void SetUsbPrompt()
        {
            // When the prompt flag is off, nothing is hooked or unhooked. Selecting USB adds
            // ShowUsbPrompt and any other port removes it. Because the setter calls this only on a
            // real change, staying on USB does not add the handler again.
            if (BootstrapperVariableEvaluator.IsTrue(_varShowUsbPrompt))
            {
                if (_port == Port.USB)
                {
                    _bootstrapperModel.OnFinishBundle += ShowUsbPrompt;
                }
                else
                {
                    _bootstrapperModel.OnFinishBundle -= ShowUsbPrompt;
                }
            }
        }

        private void ShowUsbPrompt(object sender, FinishMessageEventArgs e)
        {           
            // Without a driver name the dialog is not shown and only an error is written to the
            // engine log.
            if (!String.IsNullOrEmpty(_varUsbPromptDriver.Value))
            {
                // WPF windows must be created on the UI thread, so the dialog is built through the
                // app dispatcher, and Invoke waits until it closes.
                IxtaTiaApp.Dispatcher.Invoke(() =>
                {
                    ShowUsbPromptAction();
                });
            }
            else
            {
               _bootstrapperModel.Engine.Log( LogLevel.Error, 
                    "Cannot show USB prompt. The driver name is missing!");
            }
        }

        private void ShowUsbPromptAction()
        {
            try
            {
                _waitForUSBDeviceWindowViewModel = new WaitForUbsDeviceViewModel(_bootstrapperModel.BundleName, _varUsbPromptDriver.Value);
                _waitForUSBDeviceWindow = new Windows.WaitForUbsDevice(_waitForUSBDeviceWindowViewModel);
                // Owned by the main window and centred on it; ShowDialog blocks until the user
                // closes the prompt.
                _waitForUSBDeviceWindow.Owner = _bootstrapperModel.MainWindow;
                _waitForUSBDeviceWindow.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;           
                _waitForUSBDeviceWindow.ShowDialog();
                
            }
            catch (Exception e)
            {
                // Any failure while building or showing the window is logged and not rethrown, so
                // finish handling carries on.
                _bootstrapperModel.Engine.Log(LogLevel.Error, string.Format("Cannot show USB prompt. Exception - {0}", e.Message));
            }
        }
    }
}
