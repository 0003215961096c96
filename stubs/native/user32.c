/* Native stand-in for user32.dll: the few window-message calls the code makes, with plain answers.
   Window messages between instances don't travel here; a registered message gets a fresh number. */
#include <stdint.h>
#include <stddef.h>
static uint32_t next_message = 0xC000;
uint32_t RegisterWindowMessage(const void *name) { return next_message++; }
uint32_t RegisterWindowMessageA(const void *name) { return RegisterWindowMessage(name); }
uint32_t RegisterWindowMessageW(const void *name) { return RegisterWindowMessage(name); }
int PostMessage(void *window, uint32_t message, intptr_t wparam, intptr_t lparam) { return 1; }
int PostMessageA(void *window, uint32_t message, intptr_t wparam, intptr_t lparam) { return 1; }
int PostMessageW(void *window, uint32_t message, intptr_t wparam, intptr_t lparam) { return 1; }
intptr_t SendMessage(void *window, int message, intptr_t wparam, intptr_t lparam) { return 0; }
intptr_t SendMessageA(void *window, int message, intptr_t wparam, intptr_t lparam) { return 0; }
intptr_t SendMessageW(void *window, int message, intptr_t wparam, intptr_t lparam) { return 0; }
intptr_t SendMessageTimeout(void *window, uint32_t message, intptr_t wparam, intptr_t lparam, uint32_t flags, uint32_t timeout, intptr_t *result) { if (result) *result = 0; return 1; }
intptr_t SendMessageTimeoutA(void *window, uint32_t message, intptr_t wparam, intptr_t lparam, uint32_t flags, uint32_t timeout, intptr_t *result) { return SendMessageTimeout(window, message, wparam, lparam, flags, timeout, result); }
intptr_t SendMessageTimeoutW(void *window, uint32_t message, intptr_t wparam, intptr_t lparam, uint32_t flags, uint32_t timeout, intptr_t *result) { return SendMessageTimeout(window, message, wparam, lparam, flags, timeout, result); }
int SystemParametersInfo(uint32_t action, uint32_t param, void *value, uint32_t winini) { return 0; }
int SystemParametersInfoA(uint32_t action, uint32_t param, void *value, uint32_t winini) { return 0; }
int SystemParametersInfoW(uint32_t action, uint32_t param, void *value, uint32_t winini) { return 0; }
