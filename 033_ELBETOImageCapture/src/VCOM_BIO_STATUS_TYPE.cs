namespace ELBETO.ImageCapture
{
    /// <summary>
    /// Represents a type of vcom status
    /// </summary>
    public enum VCOM_BIO_STATUS_TYPE
    {
        /// <summary>
        /// Passed to the capture callbacks. Values run from 0 to 3 in declaration order.
        /// </summary>
        STATUS_ERROR = 0,
        STATUS_PD_IMAGE,
        STATUS_COMPOSITE_IMAGE,
        STATUS_TEMPLATE
    }
}
