// Stand-in for the encoder SDK's ASN.1 message classes (QuaroFen.Asn1.Messaging.Artemis): the
// members the suite and the simulator call. The encoder is a device that is not attached here.
using System;

namespace QuaroFen.Asn1.Messaging.Artemis
{
    /// <summary>
    /// One encoder message: a command, a response or an error response (exactly one is set).
    /// </summary>
    [Serializable]
    public class Payload
    {
        public CoreCommand CoreCommand { get; set; }
        public Response Response { get; set; }
        public ErrorResponse ErrorResponse { get; set; }

        public bool isErrorResponseSelected()
        {
            return ErrorResponse != null;
        }
    }

    [Serializable]
    public class NoArgument
    {
    }

    [Serializable]
    public class CoreCommand
    {
        public NoArgument CoreCommandGetVersionInfo { get; set; }
        public CoreProperties CoreCommandSetProperties { get; set; }
    }

    [Serializable]
    public class CoreProperties
    {
        public int RegisterNewExternalUartBaudraute { get; set; }
    }

    [Serializable]
    public class Response
    {
        public SamResponse2 SamResponse2 { get; set; }
    }

    [Serializable]
    public class SamResponse2
    {
        public InterpreterResponse ResponseInterpreter { get; set; }
    }

    [Serializable]
    public class InterpreterResponse
    {
        public byte[] CommandResponse { get; set; }
    }

    [Serializable]
    public class ErrorResponse
    {
        public ErrorCode ErrorCode { get; set; }
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// A card found in the field: its serial number and its ATS/ATQB/ATR.
    /// </summary>
    [Serializable]
    public class CardInfo
    {
        public byte[] Csn { get; set; }
        public byte[] AtsOrAtqbOrAtr { get; set; }
    }

    public class FrameProtocol
    {
        public enum EnumType
        {
            ISO14443TypeA = 0,
            ISO14443TypeB = 1,
            ISO15693 = 2
        }
    }

    /// <summary>
    /// Error code of an error response; Any names the codes by their meaning.
    /// </summary>
    [Serializable]
    public class ErrorCode
    {
        public enum EnumType
        {
            UNSPECIFIED = 0,
            InvalidParameterData = 1,
            InvalidSecureMessagingRequest = 2,
            Key_Already_Revoked = 3,
            NoCardPresent = 4,
            Not_Enough_Memory = 5,
            Timeout = 6,
            CounterAlreadyInCreatedState = 7,
            IdentifierNotMatching = 8,
            FieldOff = 9
        }

        /// <summary>
        /// The RF field was off: no card answered.
        /// </summary>
        public const EnumType eErrorCode_Field_OFF = EnumType.FieldOff;

        public static class Any
        {
            public const EnumType CounterAlreadyInCreatedState = EnumType.CounterAlreadyInCreatedState;
            public const EnumType IdentifierNotMatching = EnumType.IdentifierNotMatching;
        }

        public EnumType Value { get; set; }

        public ErrorCode()
        {
        }

        public ErrorCode(EnumType value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// The nodes a message is routed between.
    /// </summary>
    public class NodeID
    {
        public enum EnumType
        {
            HIDREADER = 0,
            CORE = 1,
            POLAR_SAM = 2,
            EXTERNAL = 3,
            INTERNAL_DISPATCHER = 4
        }

        public static class Any
        {
            public const EnumType External = EnumType.EXTERNAL;
            public const EnumType InternalDispatcher = EnumType.INTERNAL_DISPATCHER;
        }
    }
}
