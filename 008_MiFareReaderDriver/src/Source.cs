/*
 * Device open state, and which sector key, if any, authenticated.
 */
namespace MiFareReaderDriver
{
    #region Note_
    enum DeviceStatus { Unknown, Open, Closed };

    enum AuthStatus
    {
        AuthByKeyA,
        AuthByKeyB,
        Neither
    }
    #endregion
}
