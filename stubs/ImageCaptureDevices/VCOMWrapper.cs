// Stand-in for VCOMWrapper, the Lumidigm V100 fingerprint sensor SDK (a device). No sensor is
// attached here: the USB device count is zero, and every call on a sensor reports an error.
using System;

namespace VCOMWrapper
{
    public static class VCOMWrapper
    {
        public enum V100_GENERAL_ERROR_CODES
        {
            V100_GENERAL_SUCCESS = 0,
            V100_GENERAL_ERROR = 1,
            V100_NO_DEVICE = 2
        }

        public enum V100_ACQ_STATUS_TYPE
        {
            ACQ_STATUS_IDLE = 0,
            ACQ_STATUS_ARMED,
            ACQ_STATUS_TRIGGER_RECEIVED,
            ACQ_STATUS_CAPTURE_IN_PROGRESS,
            ACQ_STATUS_CAPTURE_SUCCEEDED,
            ACQ_STATUS_ENROLLMENT_IN_PROGRESS,
            ACQ_STATUS_ENROLLMENT_SUCCEEDED,
            ACQ_STATUS_ENROLLMENT_FAILED,
            ACQ_STATUS_DELETE_SUCCEEDED,
            ACQ_STATUS_IDENTIFICATION_IN_PROGRESS,
            ACQ_STATUS_MATCH_COMPLETE,
            ACQ_STATUS_COMMAND_STALLED,
            ACQ_STATUS_LATENT_FINGERPRINT_DETECTED,
            ACQ_STATUS_TIMEOUT
        }

        public enum V100_OP_ERROR
        {
            OP_SUCCESS = 0,
            OP_ERROR_GENERAL_ERROR = 1
        }

        public enum V100_OP_MODE
        {
            OP_ACQUISITION = 0,
            OP_COMPLETE,
            OP_ERROR
        }

        public enum V100_TRIGGER_MODE
        {
            TRIGGER_MODE_SOFT = 0
        }

        public enum V100_IMAGE_TYPE
        {
            IMAGE_TYPE_NATIVE = 0
        }

        public enum V100_OPTION_TYPE
        {
            OPT_TYPE_MINUTIA_STANDARD = 0
        }

        public struct V100_DEVICE_TRANSPORT_INFO
        {
            public uint DeviceNumber;
        }

        public struct V100_INTERFACE_CONFIGURATION_TYPE
        {
            public ushort Product_Id;
            public ushort ID_Rev;
            public uint Firmware_Rev;
            public byte PreProc_Available;
            public int Native_Image_Size_X;
            public int Native_Image_Size_Y;
            public int Composite_Image_Size_X;
            public int Composite_Image_Size_Y;
        }

        public struct V100_INTERFACE_COMMAND_TYPE
        {
            public uint TimeOut;
        }

        public struct V100_OP_STATUS
        {
            public V100_OP_MODE nMode;
            public V100_ACQ_STATUS_TYPE eAcqStatus;
            public uint nParameter;
        }

        public struct MX00_DB_METRICS
        {
            public uint nGroupID;
            public uint nMaxUsers;
            public uint nFingersPerUser;
            public uint nInstancesPerFinger;
            public int nFlags;
            public int nCurEnrolledUserFingers;
            public int nCurEnrolledUsers;
        }

        public struct MX00_ID_USER_RECORD
        {
            public uint nGroupID;
            public string szUserID;
            public uint nFinger;
        }

        public struct MX00_TEMPLATE_INSTANCE
        {
            public byte[] p378Template;
        }

        public struct MX00_ID_RESULT
        {
        }

        public static V100_GENERAL_ERROR_CODES V100_Get_Num_USB_Devices(ref uint count)
        {
            count = 0;
            return V100_GENERAL_ERROR_CODES.V100_GENERAL_SUCCESS;
        }

        public static V100_GENERAL_ERROR_CODES V100_Open(ref V100_DEVICE_TRANSPORT_INFO dev) { return V100_GENERAL_ERROR_CODES.V100_NO_DEVICE; }
        public static V100_GENERAL_ERROR_CODES V100_Close(ref V100_DEVICE_TRANSPORT_INFO dev) { return V100_GENERAL_ERROR_CODES.V100_GENERAL_SUCCESS; }
        public static V100_GENERAL_ERROR_CODES V100_Get_Config(ref V100_DEVICE_TRANSPORT_INFO dev, ref V100_INTERFACE_CONFIGURATION_TYPE config) { return V100_GENERAL_ERROR_CODES.V100_NO_DEVICE; }

        public static V100_GENERAL_ERROR_CODES V100_ID_Get_System_Metrics(ref V100_DEVICE_TRANSPORT_INFO dev, out IntPtr metrics, ref uint groupCount)
        {
            metrics = IntPtr.Zero;
            groupCount = 0;
            return V100_GENERAL_ERROR_CODES.V100_NO_DEVICE;
        }

        public static V100_GENERAL_ERROR_CODES V100_ID_Release_System_Metrics(ref V100_DEVICE_TRANSPORT_INFO dev, IntPtr metrics) { return V100_GENERAL_ERROR_CODES.V100_GENERAL_SUCCESS; }
        public static V100_GENERAL_ERROR_CODES V100_ID_Set_Working_DB(ref V100_DEVICE_TRANSPORT_INFO dev, uint groupId) { return V100_GENERAL_ERROR_CODES.V100_NO_DEVICE; }
        public static V100_GENERAL_ERROR_CODES V100_ID_Get_DB_Metrics(ref V100_DEVICE_TRANSPORT_INFO dev, ref MX00_DB_METRICS metrics, bool current) { return V100_GENERAL_ERROR_CODES.V100_NO_DEVICE; }
        public static V100_GENERAL_ERROR_CODES V100_ID_Get_User_Record(ref V100_DEVICE_TRANSPORT_INFO dev, short index, ref MX00_ID_USER_RECORD record, MX00_TEMPLATE_INSTANCE[] instances) { return V100_GENERAL_ERROR_CODES.V100_NO_DEVICE; }
        public static V100_GENERAL_ERROR_CODES V100_Get_OP_Status(ref V100_DEVICE_TRANSPORT_INFO dev, ref V100_OP_STATUS status) { return V100_GENERAL_ERROR_CODES.V100_NO_DEVICE; }
        public static V100_GENERAL_ERROR_CODES V100_Get_Image(ref V100_DEVICE_TRANSPORT_INFO dev, V100_IMAGE_TYPE type, byte[] buffer, ref uint size) { return V100_GENERAL_ERROR_CODES.V100_NO_DEVICE; }
        public static V100_GENERAL_ERROR_CODES V100_Arm_Trigger(ref V100_DEVICE_TRANSPORT_INFO dev, V100_TRIGGER_MODE mode) { return V100_GENERAL_ERROR_CODES.V100_NO_DEVICE; }
        public static V100_GENERAL_ERROR_CODES V100_Get_Cmd(ref V100_DEVICE_TRANSPORT_INFO dev, ref V100_INTERFACE_COMMAND_TYPE command) { return V100_GENERAL_ERROR_CODES.V100_NO_DEVICE; }
        public static V100_GENERAL_ERROR_CODES V100_Set_Cmd(ref V100_DEVICE_TRANSPORT_INFO dev, ref V100_INTERFACE_COMMAND_TYPE command) { return V100_GENERAL_ERROR_CODES.V100_NO_DEVICE; }
        public static V100_GENERAL_ERROR_CODES V100_Get_Acq_Status(ref V100_DEVICE_TRANSPORT_INFO dev, ref V100_ACQ_STATUS_TYPE status) { return V100_GENERAL_ERROR_CODES.V100_NO_DEVICE; }
        public static V100_GENERAL_ERROR_CODES V100_Get_Composite_Image(ref V100_DEVICE_TRANSPORT_INFO dev, byte[] buffer, ref int width, ref uint size) { return V100_GENERAL_ERROR_CODES.V100_NO_DEVICE; }
        public static V100_GENERAL_ERROR_CODES V100_Set_Option(ref V100_DEVICE_TRANSPORT_INFO dev, V100_OPTION_TYPE option, byte[] data, uint size) { return V100_GENERAL_ERROR_CODES.V100_NO_DEVICE; }
        public static V100_GENERAL_ERROR_CODES V100_Get_Template(ref V100_DEVICE_TRANSPORT_INFO dev, byte[] template, ref uint size) { return V100_GENERAL_ERROR_CODES.V100_NO_DEVICE; }
        public static V100_GENERAL_ERROR_CODES V100_Match(ref V100_DEVICE_TRANSPORT_INFO dev, byte[] template1, uint size1, byte[] template2, uint size2, ref uint score) { return V100_GENERAL_ERROR_CODES.V100_NO_DEVICE; }
    }
}
