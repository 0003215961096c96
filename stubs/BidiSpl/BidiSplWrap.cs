// Stand-in for the Windows bidirectional spooler COM interop (bidispl.dll: IBidiSpl,
// IBidiRequest). There is no bidi-capable printer here: binding a device fails as the spooler
// does for a printer without a bidi channel, so utility commands report a printer communication
// error.
using System;
using System.Runtime.InteropServices;

namespace BidiSplWrap
{
    public interface IBidiSpl
    {
        void BindDevice(string pszDeviceName, uint dwAccess);
        void UnbindDevice();
        void SendRecv(string pszAction, IBidiRequest pRequest);
    }

    public interface IBidiRequest
    {
        void SetSchema(string pszSchema);
        void SetInputData(uint dwType, IntPtr pData, uint uSize);
        void GetOutputData(uint dwIndex, out string ppszSchema, out uint pdwType, out IntPtr ppData, out uint uSize);
    }

    public class BidiSpl : IBidiSpl
    {
        /// <summary>E_HANDLE / ERROR_INVALID_PRINTER_NAME as an HRESULT.</summary>
        private const int HRESULT_INVALID_PRINTER_NAME = unchecked((int)0x80070709);

        public void BindDevice(string pszDeviceName, uint dwAccess)
        {
            throw new COMException("No bidirectional printer: " + pszDeviceName, HRESULT_INVALID_PRINTER_NAME);
        }

        public void UnbindDevice()
        {
        }

        public void SendRecv(string pszAction, IBidiRequest pRequest)
        {
            throw new COMException("No device bound.", HRESULT_INVALID_PRINTER_NAME);
        }
    }

    public class BidiRequest : IBidiRequest
    {
        private string _schema;

        public void SetSchema(string pszSchema)
        {
            _schema = pszSchema;
        }

        public void SetInputData(uint dwType, IntPtr pData, uint uSize)
        {
        }

        public void GetOutputData(uint dwIndex, out string ppszSchema, out uint pdwType, out IntPtr ppData, out uint uSize)
        {
            ppszSchema = _schema;
            pdwType = 0;
            ppData = IntPtr.Zero;
            uSize = 0;
        }
    }
}
