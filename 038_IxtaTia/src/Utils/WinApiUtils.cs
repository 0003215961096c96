/*
 * Treats any non-negative status as success and matches one fixed negative code as an installer
 * cancel.
 */
namespace IxtaTia.Utils
{
    internal class WinApiUtils
    {
        public static bool Succeeded(int status)
        {
            return status >= 0;
        }

        public static bool IsMSICancel(int status)
        {
            return unchecked((int)0x80070642) == status;
        }
    }
}
