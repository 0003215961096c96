/* Native stand-in for the kernel32.dll global-memory calls: a handle is the memory itself. */
void *GlobalLock(void *memory) { return memory; }
int GlobalUnlock(void *memory) { return 1; }
