/*
 * Ribbon types are stored as a ushort, matching the two-byte uiRibbonType field in MaterialsInfo.
 * The values are explicit, so compare the numeric codes, not positions in the list.
 */
namespace ELBETO.Laser.Synchronizer
{
    public enum RibbonType : ushort
    {
        eNO_RIBBON = 0,
        eMONO_KSTD = 1,
        eMONO_KPREMIUM = 2,
        eMONO_COLOR = 3,
        eMONO_METAL = 4,
        eKO = 5,
        eYMCKK = 6,
        eYMCKO = 7,
        eYMCKOK = 8,
        eBO = 9,
        eYMC = 10,
        eYMCKH = 11,
        eYMCBO = 12,
        eYMCKO_HALF = 13,
        eYMCI = 14,
        eYMCKI = 15,
        eYMCKIKI = 16,
        /// <summary>
        /// No member has the value 17, so the codes jump from eYMCKIKI at 16 to eYMCK at 18.
        /// Casting 17 gives an unnamed value.
        /// </summary>
        eYMCK = 18,
        eYMCFKO = 19,
        eYMCFKOK = 20,
        eYMCFK = 21,
        eYMCFKK = 22,
        eYMCK_HALF = 23,
        eYMCKK_HALF = 24,
        eYMCIKH = 25,
        eDURABLE_YMCKI = 26,
        eYMCKOK_HALF = 27,
        eYMCKOKO_HALF = 28,
        eKI = 29,
    }
}
