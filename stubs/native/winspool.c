/* Native stand-in for winspool.drv (the Windows print spooler): no printer is installed here,
   so enumerations return nothing and opening, adding or querying a printer fails. */
#include <stdint.h>
#include <stddef.h>
typedef uint32_t u32;
#define ZERO(p) do { if (p) *(p) = 0; } while (0)
int OpenPrinterW(const void *name, void **printer, const void *defaults) { ZERO(printer); return 0; }
int OpenPrinterA(const void *name, void **printer, const void *defaults) { ZERO(printer); return 0; }
int ClosePrinter(void *printer) { return 1; }
int EnumPrintersA(u32 flags, const char *name, u32 level, void *buf, u32 size, u32 *needed, u32 *returned) { ZERO(needed); ZERO(returned); return 1; }
int EnumPortsA(const char *name, u32 level, void *buf, u32 size, u32 *needed, u32 *returned) { ZERO(needed); ZERO(returned); return 1; }
int EnumMonitorsA(const char *name, u32 level, void *buf, u32 size, u32 *needed, u32 *returned) { ZERO(needed); ZERO(returned); return 1; }
int EnumPrinterDriversA(const char *name, const char *env, u32 level, void *buf, u32 size, u32 *needed, u32 *returned) { ZERO(needed); ZERO(returned); return 1; }
int EnumJobsA(void *printer, u32 first, u32 count, u32 level, void *buf, u32 size, u32 *needed, u32 *returned) { ZERO(needed); ZERO(returned); return 0; }
int GetPrinterA(void *printer, u32 level, void *buf, u32 size, u32 *needed) { ZERO(needed); return 0; }
int SetPrinterA(void *printer, u32 level, void *buf, u32 command) { return 0; }
void *AddPrinterA(const char *name, u32 level, void *printer) { return NULL; }
int DeletePrinter(void *printer) { return 0; }
int AddMonitorA(const char *name, u32 level, void *monitor) { return 0; }
int AddPortExW(const void *name, u32 level, void *buf, const void *monitor) { return 0; }
int DeletePortA(const char *name, void *window, const char *port) { return 0; }
int DocumentPropertiesA(void *window, void *printer, const char *device, void *out, void *in, int mode) { return -1; }
int DocumentPropertiesW(void *window, void *printer, const void *device, void *out, void *in, int mode) { return -1; }
int GetDefaultPrinterA(char *name, u32 *size) { ZERO(size); return 0; }
int StartDocPrinterA(void *printer, int level, void *info) { return 0; }
int EndDocPrinter(void *printer) { return 0; }
int StartPagePrinter(void *printer) { return 0; }
int EndPagePrinter(void *printer) { return 0; }
int WritePrinter(void *printer, const void *bytes, int count, int *written) { ZERO(written); return 0; }
int GetJobA(void *printer, u32 job, u32 level, void *buf, u32 size, u32 *needed) { ZERO(needed); return 0; }
int SetJobA(void *printer, u32 job, u32 level, void *buf, u32 command) { return 0; }
/* ERROR_INVALID_HANDLE: there is no printer whose data could be read or written. */
u32 GetPrinterData(void *printer, const void *value, u32 *type, void *data, u32 size, u32 *needed) { ZERO(type); ZERO(needed); return 6; }
u32 GetPrinterDataA(void *printer, const void *value, u32 *type, void *data, u32 size, u32 *needed) { return GetPrinterData(printer, value, type, data, size, needed); }
u32 GetPrinterDataW(void *printer, const void *value, u32 *type, void *data, u32 size, u32 *needed) { return GetPrinterData(printer, value, type, data, size, needed); }
u32 SetPrinterData(void *printer, const void *value, u32 type, const void *data, u32 size) { return 6; }
u32 SetPrinterDataA(void *printer, const void *value, u32 type, const void *data, u32 size) { return 6; }
u32 SetPrinterDataW(void *printer, const void *value, u32 type, const void *data, u32 size) { return 6; }
u32 DeletePrinterData(void *printer, const void *value) { return 6; }
u32 DeletePrinterDataA(void *printer, const void *value) { return 6; }
u32 DeletePrinterDataW(void *printer, const void *value) { return 6; }
