/* Stand-in for ArtemisCore.dll / ArtemisCoreBootLoaderLibrary.dll (and their _x64 builds): the Artemis
   reader firmware, a Windows-only device build run in-process by the reader simulator (063). The firmware
   is not available here: every peripheral registration is accepted, and "main" reports through the
   host's assertion callback that the firmware cannot start, then raises the host's core-break callback
   once so the host stops waiting for the core's default loop. The core never answers on its UART.
   Mapped by Mono dllmap in bin/ELBETO.AsureID.Core.dll.config. */
#include <stdint.h>
#include <string.h>

typedef void (*assertion_cb)(const uint8_t *file, uint16_t fileLen, const uint8_t *func, uint16_t funcLen, int32_t line);
typedef void (*void_cb)(void);

static void_cb coreBreak = 0;

int main(assertion_cb assertion, int32_t slaveMode)
{
    static const char file[] = "ArtemisCore";
    static const char func[] = "firmware not available on this platform: the core cannot start";
    if (assertion)
        assertion((const uint8_t *)file, (uint16_t)strlen(file), (const uint8_t *)func, (uint16_t)strlen(func), 0);
    if (coreBreak)
        coreBreak();
    return 0;
}

void main_kill(void) { }
void main_hardwareReboot(void) { }

uint8_t interrupts_registerCallback(void_cb poll)
{
    coreBreak = poll;
    return 0;
}

/* Registrations and inputs the core would use; with no core they are only accepted. */
void main_registerPeripheralResetCallback(void *p0) { }
void lowLevelWatchdogTimer_registerCallbacks(void *p0, void *p1, void *p2) { }
void lowLevelPrimaryHf_registerCallbacks(void *p0, void *p1, void *p2) { }
void lowLevelSecondaryHf_registerCallbacks(void *p0, void *p1, void *p2) { }
void lowLevelLed_registerCallbacks(void *p0, void *p1) { }
void extUart_registerWin32Callbacks(void *p0, void *p1) { }
void extUart_setBuffer(const uint8_t *data, uint16_t length) { }
void i2c_registerCallbacks(void *p0, void *p1) { }
void exception_RegisterCallbacks(void *p0) { }
void debug_RegisterCallbacks(void *p0) { }
void lowLevelBeeper_registerCallback(void *p0) { }
void intUart_registerCallbacks(void *p0, void *p1) { }
void lowLevelPrimarySam_registerCallbacks(void *p0, void *p1, void *p2) { }
void lowLevelWiegand_registerCallback(void *p0) { }
void lowLevelClockAndData_registerCallback(void *p0) { }
void lowLevelTamperDrive_registerCallback(void *p0) { }
void lowLevelTamperSensor_registerCallback(void *p0) { }
void lowLevelOpenCollector_registerCallback(void *p0) { }
void lowLevelPanelInput_setRedLedState(uint8_t state) { }
void lowLevelPanelInput_setGreenLedState(uint8_t state) { }
void lowLevelPanelInput_setBeeperState(uint8_t state) { }
void lowLevelPanelInput_setHoldControlLineState(uint8_t state) { }
