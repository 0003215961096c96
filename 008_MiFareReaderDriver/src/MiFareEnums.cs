/*
 * Card models and per-block access conditions for the reader and data objects.
 */
using ELBETO.iDirector;
namespace MiFareReaderDriver
{
    #region Model

    public enum MiFareCardType { MiFareLight, MiFare1K, MiFare4K, DesFire };

    public enum AccessCondition : int { KeyA = 0, KeyB, KeyAB, Never, Unknown };
    #endregion

}
