/*
 * Defines the iDirector error hierarchy: DirException plus a flat set of subclasses. Each subclass
 * derives directly from DirException and adds no state, so handlers tell errors apart only by
 * type. Catching DirException takes them all. Every subclass offers the same constructors: one
 * with no arguments, one with a message, and one that wraps an inner exception and copies its
 * message. The low-level protocol error also accepts a numeric code.
 */
using System;

namespace ELBETO.iDirector
{
    /// <summary>
    /// Base of every iDirector error; the message names what failed (a port, device, volume or object).
    /// </summary>
    public class DirException : Exception
    {
        /// <summary>
        /// Leaves Exception's default message.
        /// </summary>
        public DirException() { }
        public DirException(string message) : base(message) { }
        /// <summary>
        /// Message repeats the inner exception's message, while InnerException keeps its type and
        /// stack. A null inner throws NullReferenceException before the base constructor runs.
        /// </summary>
        public DirException(Exception inner) : base(inner.Message, inner) { }
    }

    /// <summary>
    /// Each subclass only forwards to the matching DirException constructor, so its inner-exception
    /// form also copies the inner message.
    /// </summary>
    public class DirExceptionAccessDenied : DirException { public DirExceptionAccessDenied() { } public DirExceptionAccessDenied(string message) : base(message) { } public DirExceptionAccessDenied(Exception inner) : base(inner) { } }
    public class DirExceptionApplicationNotRegistered : DirException { public DirExceptionApplicationNotRegistered() { } public DirExceptionApplicationNotRegistered(string message) : base(message) { } public DirExceptionApplicationNotRegistered(Exception inner) : base(inner) { } }
    public class DirExceptionConfigTypeNotSupported : DirException { public DirExceptionConfigTypeNotSupported() { } public DirExceptionConfigTypeNotSupported(string message) : base(message) { } public DirExceptionConfigTypeNotSupported(Exception inner) : base(inner) { } }
    /// <summary>
    /// The data errors are siblings, not one family: catching one of them does not catch the
    /// others.
    /// </summary>
    public class DirExceptionDataNotAvailable : DirException { public DirExceptionDataNotAvailable() { } public DirExceptionDataNotAvailable(string message) : base(message) { } public DirExceptionDataNotAvailable(Exception inner) : base(inner) { } }
    public class DirExceptionDataNotWritable : DirException { public DirExceptionDataNotWritable() { } public DirExceptionDataNotWritable(string message) : base(message) { } public DirExceptionDataNotWritable(Exception inner) : base(inner) { } }
    public class DirExceptionDataTooLong : DirException { public DirExceptionDataTooLong() { } public DirExceptionDataTooLong(string message) : base(message) { } public DirExceptionDataTooLong(Exception inner) : base(inner) { } }
    public class DirExceptionDeviceNotRegistered : DirException { public DirExceptionDeviceNotRegistered() { } public DirExceptionDeviceNotRegistered(string message) : base(message) { } public DirExceptionDeviceNotRegistered(Exception inner) : base(inner) { } }
    public class DirExceptionDeviceSharingViolation : DirException { public DirExceptionDeviceSharingViolation() { } public DirExceptionDeviceSharingViolation(string message) : base(message) { } public DirExceptionDeviceSharingViolation(Exception inner) : base(inner) { } }
    public class DirExceptionDeviceTimeOut : DirException { public DirExceptionDeviceTimeOut() { } public DirExceptionDeviceTimeOut(string message) : base(message) { } public DirExceptionDeviceTimeOut(Exception inner) : base(inner) { } }
    /// <summary>
    /// The volume errors likewise share no common volume base, so a handler for all of them must
    /// list each type or catch DirException.
    /// </summary>
    public class DirExceptionFailedConnectVolume : DirException { public DirExceptionFailedConnectVolume() { } public DirExceptionFailedConnectVolume(string message) : base(message) { } public DirExceptionFailedConnectVolume(Exception inner) : base(inner) { } }
    public class DirExceptionFailedLoadingDirRegistry : DirException { public DirExceptionFailedLoadingDirRegistry() { } public DirExceptionFailedLoadingDirRegistry(string message) : base(message) { } public DirExceptionFailedLoadingDirRegistry(Exception inner) : base(inner) { } }
    public class DirExceptionFunctionNotSupported : DirException { public DirExceptionFunctionNotSupported() { } public DirExceptionFunctionNotSupported(string message) : base(message) { } public DirExceptionFunctionNotSupported(Exception inner) : base(inner) { } }
    public class DirExceptionInvalidConfigParam : DirException { public DirExceptionInvalidConfigParam() { } public DirExceptionInvalidConfigParam(string message) : base(message) { } public DirExceptionInvalidConfigParam(Exception inner) : base(inner) { } }
    public class DirExceptionInvalidConfigType : DirException { public DirExceptionInvalidConfigType() { } public DirExceptionInvalidConfigType(string message) : base(message) { } public DirExceptionInvalidConfigType(Exception inner) : base(inner) { } }
    public class DirExceptionInvalidDataValue : DirException { public DirExceptionInvalidDataValue() { } public DirExceptionInvalidDataValue(string message) : base(message) { } public DirExceptionInvalidDataValue(Exception inner) : base(inner) { } }
    public class DirExceptionInvalidMemoryMap : DirException { public DirExceptionInvalidMemoryMap() { } public DirExceptionInvalidMemoryMap(string message) : base(message) { } public DirExceptionInvalidMemoryMap(Exception inner) : base(inner) { } }
    public class DirExceptionInvalidObjectID : DirException { public DirExceptionInvalidObjectID() { } public DirExceptionInvalidObjectID(string message) : base(message) { } public DirExceptionInvalidObjectID(Exception inner) : base(inner) { } }
    public class DirExceptionInvalidPropertyValue : DirException { public DirExceptionInvalidPropertyValue() { } public DirExceptionInvalidPropertyValue(string message) : base(message) { } public DirExceptionInvalidPropertyValue(Exception inner) : base(inner) { } }
    public class DirExceptionLicenseCheckFailure : DirException { public DirExceptionLicenseCheckFailure() { } public DirExceptionLicenseCheckFailure(string message) : base(message) { } public DirExceptionLicenseCheckFailure(Exception inner) : base(inner) { } }
    public class DirExceptionMemoryMapNotSupported : DirException { public DirExceptionMemoryMapNotSupported() { } public DirExceptionMemoryMapNotSupported(string message) : base(message) { } public DirExceptionMemoryMapNotSupported(Exception inner) : base(inner) { } }
    public class DirExceptionObjectNotFound : DirException { public DirExceptionObjectNotFound() { } public DirExceptionObjectNotFound(string message) : base(message) { } public DirExceptionObjectNotFound(Exception inner) : base(inner) { } }
    /// <summary>
    /// Like the rest, these carry no port, object or property id of their own; any such detail can
    /// only be in the message text.
    /// </summary>
    public class DirExceptionPortNotFound : DirException { public DirExceptionPortNotFound() { } public DirExceptionPortNotFound(string message) : base(message) { } public DirExceptionPortNotFound(Exception inner) : base(inner) { } }
    public class DirExceptionPropertyNotFound : DirException { public DirExceptionPropertyNotFound() { } public DirExceptionPropertyNotFound(string message) : base(message) { } public DirExceptionPropertyNotFound(Exception inner) : base(inner) { } }
    public class DirExceptionPropertyNotWritable : DirException { public DirExceptionPropertyNotWritable() { } public DirExceptionPropertyNotWritable(string message) : base(message) { } public DirExceptionPropertyNotWritable(Exception inner) : base(inner) { } }
    public class DirExceptionUnknownFailure : DirException { public DirExceptionUnknownFailure() { } public DirExceptionUnknownFailure(string message) : base(message) { } public DirExceptionUnknownFailure(Exception inner) : base(inner) { } }
    public class DirExceptionVolumeNotRegistered : DirException { public DirExceptionVolumeNotRegistered() { } public DirExceptionVolumeNotRegistered(string message) : base(message) { } public DirExceptionVolumeNotRegistered(Exception inner) : base(inner) { } }
    public class DirExceptionVolumeTypeNotSupported : DirException { public DirExceptionVolumeTypeNotSupported() { } public DirExceptionVolumeTypeNotSupported(string message) : base(message) { } public DirExceptionVolumeTypeNotSupported(Exception inner) : base(inner) { } }
    public class DirExceptionVolumeTypeWrong : DirException { public DirExceptionVolumeTypeWrong() { } public DirExceptionVolumeTypeWrong(string message) : base(message) { } public DirExceptionVolumeTypeWrong(Exception inner) : base(inner) { } }
    public class DirExceptionWrongPassword : DirException { public DirExceptionWrongPassword() { } public DirExceptionWrongPassword(string message) : base(message) { } public DirExceptionWrongPassword(Exception inner) : base(inner) { } }
    /// <summary>
    /// An int code becomes "0x" plus eight uppercase hex digits, and InnerException stays null. For
    /// example, 255 gives "0x000000FF" and -1 gives "0xFFFFFFFF", because negative values print in
    /// two's complement.
    /// </summary>
    public class DirExceptionLowLevelProtocolError : DirException { public DirExceptionLowLevelProtocolError() { } public DirExceptionLowLevelProtocolError(string message) : base(message) { } public DirExceptionLowLevelProtocolError(Exception inner) : base(inner) { } public DirExceptionLowLevelProtocolError(int error) : base(string.Format("0x{0:X8}", error)) { } }

    /// <summary>
    /// A property took its new value only after the driver was configured again (its configuration changed).
    /// </summary>
    public class DirLateConfiguration : DirException { public DirLateConfiguration() { } public DirLateConfiguration(string message) : base(message) { } }
}
