/*
 * Declares four parameterless cdecl function-pointer delegate types, outside any namespace, for
 * startup, shutdown, poll and release callbacks.
 */
using System.Runtime.InteropServices;

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate void StartupCallback();

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate void ShutdownCallback();

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate void PollCallback();

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate void ReleaseCallback();
