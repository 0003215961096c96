/* Stand-in for IDirFMTParser.dll, the native parser of the DER card-format files the LorlaLio
 * ("ELBETO Access Control") application driver detects formats with. The format files and their
 * parser are not shipped: no format is loaded, so none is detected on any card data. */
#include <stdint.h>
#include <stddef.h>

int32_t DirLoadDirFiles(const char *folder, int32_t bCorp1K) { return 0; }
int32_t DirGetNumFormats(void) { return 0; }
int32_t DirDetectFmt(const uint8_t *data, int32_t size, int32_t sentinel, int32_t curFmt) { return -1; }
const char *DirGetFmtName(int32_t fmt) { return NULL; }
const char *DirGetFmtHCode(int32_t fmt) { return NULL; }
int32_t DirGetNumFields(int32_t fmt) { return 0; }
const char *DirGetFieldName(int32_t fmt, int32_t field) { return NULL; }
int32_t DirCheckPattern(int32_t fmt, const uint8_t *data, int32_t len) { return 0; }
uint32_t DirGetFieldValue(int32_t fmt, int32_t field, const uint8_t *data, int32_t len) { return 0; }
int32_t DirGetCardNumIndex(int32_t fmt) { return -1; }
int32_t DirMakeFormat(int32_t fmt, const int64_t *values, int32_t count, uint8_t *data, int32_t len) { return 0; }
