/*
 * Declares platform-invoke bindings between the managed reader simulator and two native libraries,
 * a boot loader library and a core library. Each library has a 32-bit build and an x64 build that
 * export the same entry points. Most bindings pass delegates of the simulator's peripheral
 * managers to native code as function pointers. A few others send panel input states, start the
 * core through its main entry, reboot it or kill it. The static wrappers at the end forward only
 * to the 32-bit bindings.
 */
using System;
using System.Runtime.InteropServices;
using QuaroFen.Smartcard.Simulators.Readers;
using QuaroFen.Smartcard.Simulators.Readers.Artemis;

/// <summary>
/// All members are static and the class declares no fields. Each binding's library is loaded on the
/// first call to that binding, not when the class is first used. A missing DLL or export therefore
/// shows up at that call as DllNotFoundException or EntryPointNotFoundException.
/// </summary>
sealed class ArtemisNativeMethods
{
    /// <summary>
    /// A delegate marshaled as a function pointer gives native code an address that is valid only
    /// while the delegate object is alive. The marshaler does not keep the delegate reachable after
    /// the call returns. A caller must therefore hold its own reference to every registered
    /// delegate for as long as native code may invoke it. Otherwise the delegate can be collected,
    /// and native code is left holding a dangling callback. The same rule applies to every
    /// registration in this class.
    /// </summary>
    [DllImport("ArtemisCoreBootLoaderLibrary.dll", EntryPoint = "lowLevelWatchdogTimer_registerCallbacks")]
    public static extern void LowLevelWatchdogTimerRegisterCallbacks([MarshalAs(UnmanagedType.FunctionPtr)]WatchDogManager.EnableCallback p0, [MarshalAs(UnmanagedType.FunctionPtr)]WatchDogManager.DisableCallback p1, [MarshalAs(UnmanagedType.FunctionPtr)]WatchDogManager.ClearCallback p2);

    /// <summary>
    /// The primary front-end callbacks are registered with the boot loader library. The secondary
    /// front-end callbacks are registered with the core library further down, so the two front ends
    /// are bound to different DLLs.
    /// </summary>
    [DllImport("ArtemisCoreBootLoaderLibrary.dll", EntryPoint = "lowLevelPrimaryHf_registerCallbacks")]
    public static extern void LowLevelPrimaryHfRegisterCallbacks([MarshalAs(UnmanagedType.FunctionPtr)]PrimaryFrontEndManager.ProtocolDelegate p0, [MarshalAs(UnmanagedType.FunctionPtr)]PrimaryFrontEndManager.SpeedDelegate p1, [MarshalAs(UnmanagedType.FunctionPtr)]PrimaryFrontEndManager.TransceiveDelegate p2);

    [DllImport("ArtemisCoreBootLoaderLibrary.dll", EntryPoint = "lowLevelLed_registerCallbacks")]
    public static extern void LowLevelLedRegisterCallbacks([MarshalAs(UnmanagedType.FunctionPtr)]LedManager.SetLedStateDelegate p0, [MarshalAs(UnmanagedType.FunctionPtr)]LedManager.GetLedStateDelegate p1);

    [DllImport("ArtemisCoreBootLoaderLibrary.dll", EntryPoint = "extUart_registerWin32Callbacks")]
    public static extern void ExtUartRegisterWin32Callbacks([MarshalAs(UnmanagedType.FunctionPtr)]CoreSoftwareExternalUart.ExtUartReadCallback p0, [MarshalAs(UnmanagedType.FunctionPtr)]CoreSoftwareExternalUart.ExtUartWriteCallback p1);
    /// <summary>
    /// The [In] attribute marshals the array in one direction only, so native writes are not
    /// guaranteed to reach the managed array. The array is pinned or copied only for the duration
    /// of this call, so the pointer native code receives is valid only until the call returns. The
    /// second argument is a UInt16, so a caller converting from int must keep the value within 0 to
    /// 65535.
    /// </summary>
    [DllImport("ArtemisCoreBootLoaderLibrary.dll", EntryPoint = "extUart_setBuffer")]
    public static extern void ExtUartSetBuffer([In]byte[] p0, UInt16 p1);

    [DllImport("ArtemisCoreBootLoaderLibrary.dll", EntryPoint = "i2c_registerCallbacks")]
    public static extern void I2cRegisterCallbacks([MarshalAs(UnmanagedType.FunctionPtr)]I2CManager.I2cReadCallback p0, [MarshalAs(UnmanagedType.FunctionPtr)]I2CManager.I2cWriteCallback p1);

    /// <summary>
    /// The exception and debug-print callbacks also go to the boot loader library, not the core
    /// library.
    /// </summary>
    [DllImport("ArtemisCoreBootLoaderLibrary.dll", EntryPoint = "exception_RegisterCallbacks")]
    public static extern void ExceptionRegisterCallbacks([MarshalAs(UnmanagedType.FunctionPtr)]LowLevelExceptionManager._LowLevelExceptionDelegate p0);

    [DllImport("ArtemisCoreBootLoaderLibrary.dll", EntryPoint = "debug_RegisterCallbacks")]
    public static extern void DebugRegisterCallbacks([MarshalAs(UnmanagedType.FunctionPtr)]LowLevelDebugManager._LowLevelDebugPrintDelegate p0);

    /// <summary>
    /// The native entry point named main receives the assertion delegate together with a flag. A C#
    /// bool parameter is marshaled by default as a four-byte Win32 BOOL, so the flag crosses the
    /// boundary at that width.
    /// </summary>
    [DllImport("ArtemisCore.dll", EntryPoint = "main")]
    public static extern void MainRegisterAssertionCallback([MarshalAs(UnmanagedType.FunctionPtr)]AssertionManager.InternalAssertionDelegate p0, bool test_ULFM);

    /* Kill the artemis core code */
    [DllImport("ArtemisCore.dll", EntryPoint = "main_kill")]
    public static extern void MainKill();

    /* Reboot the artemis core code */
    [DllImport("ArtemisCore.dll", EntryPoint = "main_hardwareReboot")]
    public static extern void MainHardwareReboot();

    /// <summary>
    /// This parameter has no MarshalAs attribute. A delegate parameter is marshaled as a function
    /// pointer by default, so the effect matches the other registrations, and the same lifetime
    /// rule holds.
    /// </summary>
    [DllImport("ArtemisCore.dll", EntryPoint = "main_registerPeripheralResetCallback")]
    public static extern void MainRegisterPeripheralResetCallback(ArtemisWin32SimulatedReader.PeripheralResetDelegate p0);

    [DllImport("ArtemisCore.dll", EntryPoint = "lowLevelBeeper_registerCallback")]
    public static extern void LowLevelBeeperRegisterCallback([MarshalAs(UnmanagedType.FunctionPtr)]BeeperManager.BeeperStateCallback p0);

    /// <summary>
    /// The three delegates are passed in protocol, speed, transceive order, the same order the
    /// primary front-end registration uses.
    /// </summary>
    [DllImport("ArtemisCore.dll", EntryPoint = "lowLevelSecondaryHf_registerCallbacks")]
    public static extern void LowLevelSecondaryHfRegisterCallbacks([MarshalAs(UnmanagedType.FunctionPtr)]SecondaryFrontEndManager.SetProtocolDelegate p0, [MarshalAs(UnmanagedType.FunctionPtr)]SecondaryFrontEndManager.SetSpeedDelegate p1, [MarshalAs(UnmanagedType.FunctionPtr)]SecondaryFrontEndManager.TransceiveDelegate p2);

    [DllImport("ArtemisCore.dll", EntryPoint = "intUart_registerCallbacks")]
    public static extern void IntUartRegisterCallbacks([MarshalAs(UnmanagedType.FunctionPtr)]InternalUARTManager.AccumulateFrameDelegate p0, [MarshalAs(UnmanagedType.FunctionPtr)]InternalUARTManager.ReadBufferDelegate p1);

    [DllImport("ArtemisCore.dll", EntryPoint = "lowLevelPrimarySam_registerCallbacks")]
    public static extern void LowLevelPrimarySamRegisterCallbacks([MarshalAs(UnmanagedType.FunctionPtr)]StartupCallback p0, [MarshalAs(UnmanagedType.FunctionPtr)]ShutdownCallback p1, [MarshalAs(UnmanagedType.FunctionPtr)]ReleaseCallback p2);

    [DllImport("ArtemisCore.dll", EntryPoint = "lowLevelWiegand_registerCallback")]
    public static extern void LowLevelWiegandRegisterCallback([MarshalAs(UnmanagedType.FunctionPtr)]WiegandDataManager.WiegandDataCallback p0);

    [DllImport("ArtemisCore.dll", EntryPoint = "lowLevelClockAndData_registerCallback")]
    public static extern void LowLevelClockAndDataRegisterCallback([MarshalAs(UnmanagedType.FunctionPtr)]ClockAndDataManager.ClockAndDataCallback p0);

    [DllImport("ArtemisCore.dll", EntryPoint = "lowLevelTamperDrive_registerCallback")]
    public static extern void LowLevelTamperDriveRegisterCallback([MarshalAs(UnmanagedType.FunctionPtr)]TamperManager.TamperDriveStateHandler p0);

    [DllImport("ArtemisCore.dll", EntryPoint = "lowLevelTamperSensor_registerCallback")]
    public static extern void LowLevelTamperSensorRegisterCallback([MarshalAs(UnmanagedType.FunctionPtr)]TamperManager.TamperSensorGetStateDelegate p0);

    [DllImport("ArtemisCore.dll", EntryPoint = "lowLevelOpenCollector_registerCallback")]
    public static extern void LowLevelOpenCollectorRegisterCallback([MarshalAs(UnmanagedType.FunctionPtr)]OpenCollectorManager.OpenCollectorStateDelegate p0);

    /// <summary>
    /// This is the only 32-bit binding that returns a value. The byte comes back to the caller
    /// unchanged, and no wrapper in this class reads it.
    /// </summary>
    [DllImport("ArtemisCore.dll", EntryPoint = "interrupts_registerCallback")]
    public static extern Byte InterruptsRegisterCallback([MarshalAs(UnmanagedType.FunctionPtr)]PollCallback p0);

    /* LowLevelPanelInput.SetRedLedState */
    [DllImport("ArtemisCore.dll", EntryPoint = "lowLevelPanelInput_setRedLedState")]
    public static extern void LowLevelPanelInputSetRedLedState([MarshalAs(UnmanagedType.U1)]LedState p0);

    /* LowLevelPanelInput.SetGreenLedState */
    [DllImport("ArtemisCore.dll", EntryPoint = "lowLevelPanelInput_setGreenLedState")]
    public static extern void LowLevelPanelInputSetGreenLedState([MarshalAs(UnmanagedType.U1)]LedState p0);

    /* LowLevelPanelInput.SetBeeperState */
    [DllImport("ArtemisCore.dll", EntryPoint = "lowLevelPanelInput_setBeeperState")]
    public static extern void LowLevelPanelInputSetBeeperState([MarshalAs(UnmanagedType.U1)]BeeperState p0);

    /* LowLevelPanelInput.SetHoldControlLineState */
    [DllImport("ArtemisCore.dll", EntryPoint = "lowLevelPanelInput_setHoldControlLineState")]
    public static extern void LowLevelPanelInputSetHoldControlLineState([MarshalAs(UnmanagedType.U1)]HoldControlLineState p0);

    /// <summary>
    /// The x64 bindings repeat the entry points above against libraries whose names end in _x64. A
    /// process can load only libraries of its own bitness; loading the other kind throws
    /// BadImageFormatException. A 64-bit process therefore needs this set, and a 32-bit process
    /// needs the unsuffixed set.
    /// </summary>
    [DllImport("ArtemisCoreBootLoaderLibrary_x64.dll", EntryPoint = "lowLevelWatchdogTimer_registerCallbacks")]
    public static extern void LowLevelWatchdogTimerRegisterCallbacksX64([MarshalAs(UnmanagedType.FunctionPtr)]WatchDogManager.EnableCallback p0, [MarshalAs(UnmanagedType.FunctionPtr)]WatchDogManager.DisableCallback p1, [MarshalAs(UnmanagedType.FunctionPtr)]WatchDogManager.ClearCallback p2);

    [DllImport("ArtemisCoreBootLoaderLibrary_x64.dll", EntryPoint = "lowLevelPrimaryHf_registerCallbacks")]
    public static extern void LowLevelPrimaryHfRegisterCallbacksX64([MarshalAs(UnmanagedType.FunctionPtr)]PrimaryFrontEndManager.ProtocolDelegate p0, [MarshalAs(UnmanagedType.FunctionPtr)]PrimaryFrontEndManager.SpeedDelegate p1, [MarshalAs(UnmanagedType.FunctionPtr)]PrimaryFrontEndManager.TransceiveDelegate p2);

    [DllImport("ArtemisCoreBootLoaderLibrary_x64.dll", EntryPoint = "lowLevelLed_registerCallbacks")]
    public static extern void LowLevelLedRegisterCallbacksX64([MarshalAs(UnmanagedType.FunctionPtr)]LedManager.SetLedStateDelegate p0, [MarshalAs(UnmanagedType.FunctionPtr)]LedManager.GetLedStateDelegate p1);

    [DllImport("ArtemisCoreBootLoaderLibrary_x64.dll", EntryPoint = "extUart_registerWin32Callbacks")]
    public static extern void ExtUartRegisterWin32CallbacksX64([MarshalAs(UnmanagedType.FunctionPtr)]CoreSoftwareExternalUart.ExtUartReadCallback p0, [MarshalAs(UnmanagedType.FunctionPtr)]CoreSoftwareExternalUart.ExtUartWriteCallback p1);

    /// <summary>
    /// The same one-way, call-scoped marshaling applies here as for the 32-bit buffer binding,
    /// including the 16-bit limit on the second argument.
    /// </summary>
    [DllImport("ArtemisCoreBootLoaderLibrary_x64.dll", EntryPoint = "extUart_setBuffer")]
    public static extern void ExtUartSetBufferX64([In]byte[] p0, UInt16 p1);

    [DllImport("ArtemisCoreBootLoaderLibrary_x64.dll", EntryPoint = "i2c_registerCallbacks")]
    public static extern void I2cRegisterCallbacksX64([MarshalAs(UnmanagedType.FunctionPtr)]I2CManager.I2cReadCallback p0, [MarshalAs(UnmanagedType.FunctionPtr)]I2CManager.I2cWriteCallback p1);

    [DllImport("ArtemisCoreBootLoaderLibrary_x64.dll", EntryPoint = "exception_RegisterCallbacks")]
    public static extern void ExceptionRegisterCallbacksX64([MarshalAs(UnmanagedType.FunctionPtr)]LowLevelExceptionManager._LowLevelExceptionDelegate p0);

    [DllImport("ArtemisCoreBootLoaderLibrary_x64.dll", EntryPoint = "debug_RegisterCallbacks")]
    public static extern void DebugRegisterCallbacksX64([MarshalAs(UnmanagedType.FunctionPtr)]LowLevelDebugManager._LowLevelDebugPrintDelegate p0);

    /// <summary>
    /// The flag is again marshaled as a four-byte BOOL, matching the 32-bit main binding.
    /// </summary>
    [DllImport("ArtemisCore_x64.dll", EntryPoint = "main")]
    public static extern void MainRegisterAssertionCallbackX64([MarshalAs(UnmanagedType.FunctionPtr)]AssertionManager.InternalAssertionDelegate p0, bool test_ULFM);

    /// <summary>
    /// No wrapper in this class calls the x64 kill or reboot bindings; CoreDispose and CoreBreak
    /// call the 32-bit ones.
    /// </summary>
    [DllImport("ArtemisCore_x64.dll", EntryPoint = "main_kill")]
    public static extern void MainKillX64();

    [DllImport("ArtemisCore_x64.dll", EntryPoint = "main_hardwareReboot")]
    public static extern void MainHardwareRebootX64();

    [DllImport("ArtemisCore_x64.dll", EntryPoint = "main_registerPeripheralResetCallback")]
    public static extern void MainRegisterPeripheralResetCallbackX64(ArtemisWin32SimulatedReader.PeripheralResetDelegate p0);

    [DllImport("ArtemisCore_x64.dll", EntryPoint = "lowLevelBeeper_registerCallback")]
    public static extern void LowLevelBeeperRegisterCallbackX64([MarshalAs(UnmanagedType.FunctionPtr)]BeeperManager.BeeperStateCallback p0);

    [DllImport("ArtemisCore_x64.dll", EntryPoint = "lowLevelSecondaryHf_registerCallbacks")]
    public static extern void LowLevelSecondaryHfRegisterCallbacksX64([MarshalAs(UnmanagedType.FunctionPtr)]SecondaryFrontEndManager.SetProtocolDelegate p0, [MarshalAs(UnmanagedType.FunctionPtr)]SecondaryFrontEndManager.SetSpeedDelegate p1, [MarshalAs(UnmanagedType.FunctionPtr)]SecondaryFrontEndManager.TransceiveDelegate p2);

    [DllImport("ArtemisCore_x64.dll", EntryPoint = "intUart_registerCallbacks")]
    public static extern void IntUartRegisterCallbacksX64([MarshalAs(UnmanagedType.FunctionPtr)]InternalUARTManager.AccumulateFrameDelegate p0, [MarshalAs(UnmanagedType.FunctionPtr)]InternalUARTManager.ReadBufferDelegate p1);

    [DllImport("ArtemisCore_x64.dll", EntryPoint = "lowLevelPrimarySam_registerCallbacks")]
    public static extern void LowLevelPrimarySamRegisterCallbacksX64([MarshalAs(UnmanagedType.FunctionPtr)]StartupCallback p0, [MarshalAs(UnmanagedType.FunctionPtr)]ShutdownCallback p1, [MarshalAs(UnmanagedType.FunctionPtr)]ReleaseCallback p2);

    [DllImport("ArtemisCore_x64.dll", EntryPoint = "lowLevelWiegand_registerCallback")]
    public static extern void LowLevelWiegandRegisterCallbackX64([MarshalAs(UnmanagedType.FunctionPtr)]WiegandDataManager.WiegandDataCallback p0);

    [DllImport("ArtemisCore_x64.dll", EntryPoint = "lowLevelClockAndData_registerCallback")]
    public static extern void LowLevelClockAndDataRegisterCallbackX64([MarshalAs(UnmanagedType.FunctionPtr)]ClockAndDataManager.ClockAndDataCallback p0);

    [DllImport("ArtemisCore_x64.dll", EntryPoint = "lowLevelTamperDrive_registerCallback")]
    public static extern void LowLevelTamperDriveRegisterCallbackX64([MarshalAs(UnmanagedType.FunctionPtr)]TamperManager.TamperDriveStateHandler p0);

    [DllImport("ArtemisCore_x64.dll", EntryPoint = "lowLevelTamperSensor_registerCallback")]
    public static extern void LowLevelTamperSensorRegisterCallbackX64([MarshalAs(UnmanagedType.FunctionPtr)]TamperManager.TamperSensorGetStateDelegate p0);

    [DllImport("ArtemisCore_x64.dll", EntryPoint = "lowLevelOpenCollector_registerCallback")]
    public static extern void LowLevelOpenCollectorRegisterCallbackX64([MarshalAs(UnmanagedType.FunctionPtr)]OpenCollectorManager.OpenCollectorStateDelegate p0);

    /// <summary>
    /// As in the 32-bit binding, the byte result is returned unchanged.
    /// </summary>
    [DllImport("ArtemisCore_x64.dll", EntryPoint = "interrupts_registerCallback")]
    public static extern Byte InterruptsRegisterCallbackX64([MarshalAs(UnmanagedType.FunctionPtr)]PollCallback p0);

    /// <summary>
    /// MarshalAs U1 sends the enum as a single unsigned byte. The 32-bit panel input bindings and
    /// the other x64 panel input bindings use the same one-byte marshaling for their state enums.
    /// </summary>
    [DllImport("ArtemisCore_x64.dll", EntryPoint = "lowLevelPanelInput_setRedLedState")]
    public static extern void LowLevelPanelInputSetRedLedStateX64([MarshalAs(UnmanagedType.U1)]LedState p0);

    [DllImport("ArtemisCore_x64.dll", EntryPoint = "lowLevelPanelInput_setGreenLedState")]
    public static extern void LowLevelPanelInputSetGreenLedStateX64([MarshalAs(UnmanagedType.U1)]LedState p0);

    [DllImport("ArtemisCore_x64.dll", EntryPoint = "lowLevelPanelInput_setBeeperState")]
    public static extern void LowLevelPanelInputSetBeeperStateX64([MarshalAs(UnmanagedType.U1)]BeeperState p0);

    [DllImport("ArtemisCore_x64.dll", EntryPoint = "lowLevelPanelInput_setHoldControlLineState")]
    public static extern void LowLevelPanelInputSetHoldControlLineStateX64([MarshalAs(UnmanagedType.U1)]HoldControlLineState p0);

    /// <summary>
    /// Names the peripheral managers call the registrations above by.
    /// </summary>
    public static void RegisterCallbacks(TamperManager.TamperDriveStateHandler p0)
    {
        // Each wrapper forwards straight to a 32-bit binding. It therefore works only in a process
        // that can load the 32-bit core or boot loader library, whatever the x64 bindings offer.
        LowLevelTamperDriveRegisterCallback(p0);
    }

    public static void RegisterCallbacks(TamperManager.TamperSensorGetStateDelegate p0)
    {
        // Registers the tamper sensor query delegate through the 32-bit core library. The caller
        // must keep the delegate reachable.
        LowLevelTamperSensorRegisterCallback(p0);
    }

    public static void RegisterCallbacks(SecondaryFrontEndManager.SetProtocolDelegate p0, SecondaryFrontEndManager.SetSpeedDelegate p1, SecondaryFrontEndManager.TransceiveDelegate p2)
    {
        // Arguments keep the protocol, speed, transceive order of the native registration.
        LowLevelSecondaryHfRegisterCallbacks(p0, p1, p2);
    }

    public static void aj(I2CManager.I2cReadCallback p0, I2CManager.I2cWriteCallback p1)
    {
        // Forwards the read and write callbacks, in that order, to the I2C registration in the
        // 32-bit boot loader library.
        I2cRegisterCallbacks(p0, p1);
    }

    public static void WiegandCallbackSubscriberListener(WiegandDataManager.WiegandDataCallback p0)
    {
        // Registers the Wiegand data delegate through the 32-bit core library. As with the other
        // registrations, the delegate must stay referenced elsewhere after this returns.
        LowLevelWiegandRegisterCallback(p0);
    }

    /* Break into the core: a hardware reboot */
    public static void CoreBreak()
    {
        // Calls the 32-bit main_hardwareReboot export, which returns void. No status comes back to
        // show whether the core actually rebooted.
        MainHardwareReboot();
    }

    /* End the core's default loop */
    public static void CoreDispose()
    {
        // Calls the 32-bit main_kill export. Like the reboot, it returns nothing that confirms the
        // core has stopped.
        MainKill();
    }

    /// <summary>
    /// Has nothing to initialize, since every binding and wrapper is static and can be called
    /// without an instance.
    /// </summary>
    public ArtemisNativeMethods()
    {
    }
}
