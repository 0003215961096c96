/* Native stand-in for winspool.drv (the Windows print spooler): a printer that CUPS lists opens
   (its handle holds the name), EnumPrintersA lists the CUPS queues and a printer's property sheet
   returns as if closed without changes; the other enumerations return nothing and adding or
   querying a printer fails. */
#include <stdint.h>
#include <stddef.h>
#include <stdlib.h>
#include <string.h>
#include <dlfcn.h>
#include <errno.h>
typedef uint32_t u32;
#define ZERO(p) do { if (p) *(p) = 0; } while (0)
#define DEVMODEW_SIZE 220
/* Whether CUPS lists the queue, asked through libcups when it is there. */
static int cups_has(const char *name)
{
    void *cups = dlopen("libcups.so.2", RTLD_LAZY);
    if (!cups) return 0;
    int (*get_dests)(void **) = (int (*)(void **))dlsym(cups, "cupsGetDests");
    void *(*get_dest)(const char *, const char *, int, void *) = (void *(*)(const char *, const char *, int, void *))dlsym(cups, "cupsGetDest");
    void (*free_dests)(int, void *) = (void (*)(int, void *))dlsym(cups, "cupsFreeDests");
    int found = 0;
    if (get_dests && get_dest && free_dests) {
        void *dests = NULL;
        int count = get_dests(&dests);
        found = get_dest(name, NULL, count, dests) != NULL;
        free_dests(count, dests);
    }
    /* libcups stays loaded: threads it started may still run in it. */
    return found;
}
/* A UTF-16 name as UTF-8. */
static char *narrow(const uint16_t *w)
{
    size_t n = 0;
    while (w[n]) n++;
    char *s = malloc(n * 3 + 1), *p = s;
    for (size_t i = 0; i < n; i++) {
        uint16_t c = w[i];
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = (char)(0xC0 | (c >> 6)); *p++ = (char)(0x80 | (c & 0x3F)); }
        else { *p++ = (char)(0xE0 | (c >> 12)); *p++ = (char)(0x80 | ((c >> 6) & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
    }
    *p = 0;
    return s;
}
static int open_printer(char *name, void **printer)
{
    ZERO(printer);
    if (!cups_has(name)) { free(name); return 0; }
    if (printer) *printer = name; else free(name);
    return 1;
}
int OpenPrinterW(const void *name, void **printer, const void *defaults) { ZERO(printer); return name && open_printer(narrow(name), printer); }
int OpenPrinterA(const void *name, void **printer, const void *defaults) { ZERO(printer); return name && open_printer(strdup(name), printer); }
int ClosePrinter(void *printer) { free(printer); return 1; }
/* cups_dest_t, and PRINTER_INFO_2A: the level PrinterHelper.GetPrinters reads, a queue's name
   standing as its printer and driver name (as PrinterHelper.GetPrinter gives on Unix). */
typedef struct { char *name, *instance; int is_default, num_options; void *options; } cups_dest;
typedef struct { char *server, *printer, *share, *port, *driver, *comment, *location; void *devmode; char *sepfile, *processor, *datatype, *parameters; void *security; u32 attributes, priority, default_priority, start, until, status, jobs, ppm; } printer_info_2;
int EnumPrintersA(u32 flags, const char *name, u32 level, void *buf, u32 size, u32 *needed, u32 *returned)
{
    ZERO(needed); ZERO(returned);
    void *cups = level == 2 ? dlopen("libcups.so.2", RTLD_LAZY) : NULL;
    int (*get_dests)(cups_dest **) = cups ? (int (*)(cups_dest **))dlsym(cups, "cupsGetDests") : NULL;
    void (*free_dests)(int, cups_dest *) = cups ? (void (*)(int, cups_dest *))dlsym(cups, "cupsFreeDests") : NULL;
    if (!get_dests || !free_dests) return 1;
    cups_dest *dests = NULL;
    int count = get_dests(&dests);
    u32 total = 0, n = 0;
    for (int i = 0; i < count; i++)
        if (!dests[i].instance) { total += sizeof(printer_info_2) + strlen(dests[i].name) + 1; n++; }
    if (needed) *needed = total;
    int fits = total <= size && (buf || !total);
    if (fits && total) {
        printer_info_2 *info = buf;
        char *text = (char *)(info + n);
        memset(buf, 0, total);
        for (int i = 0; i < count; i++)
            if (!dests[i].instance) {
                info->printer = info->driver = strcpy(text, dests[i].name);
                text += strlen(text) + 1;
                info++;
            }
    }
    if (fits && returned) *returned = n;
    free_dests(count, dests);
    /* Mono reads a call's last error from errno: ERROR_INSUFFICIENT_BUFFER asks for the size. */
    if (!fits) errno = 122;
    return fits;
}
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
/* Mode 0 asks the DEVMODEW size; DM_OUT_BUFFER (2) gets the input (DM_IN_BUFFER, 8) or a blank one
   back; DM_IN_PROMPT (4) answers IDCANCEL (2), as a sheet closed without changes, else IDOK (1). */
int DocumentPropertiesW(void *window, void *printer, const void *device, void *out, void *in, int mode)
{
    if (!printer) return -1;
    if (mode == 0) return DEVMODEW_SIZE;
    if ((mode & 2) && out) {
        memset(out, 0, DEVMODEW_SIZE);
        if ((mode & 8) && in) {
            size_t size = (size_t)((uint16_t *)in)[34] + ((uint16_t *)in)[35];
            memcpy(out, in, size > 0 && size < DEVMODEW_SIZE ? size : DEVMODEW_SIZE);
        } else {
            ((uint16_t *)out)[32] = 0x0401;
            ((uint16_t *)out)[34] = DEVMODEW_SIZE;
        }
    }
    return (mode & 4) ? 2 : 1;
}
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
