/*
 * Film types are stored as a ushort, the two-byte width of uiFilmType in MaterialsInfo. The values
 * run from 0 to 7, plus one value set apart at 254.
 */
namespace ELBETO.Laser.Synchronizer
{
    public enum FilmType : ushort
    {
        eNO_FILM = 0,

        /// <summary>
        /// eCLEAR_INTEMPERIAL_FILM
        /// </summary>
        eCLEAR_INTM = 1,

        eHOLO_INTM = 2,
        eDURABLE_INTM = 3,

        /// <summary>
        /// eDUAL_MARK_INTEMPERIAL_FILM
        /// </summary>
        eDOUBLE_MARK_INTM = 4,
        /// <summary>
        /// eDUAL_MARK_147_FILM
        /// </summary>
        eDOUBLE_MARK_147 = 5,
        eHOLO_DURABLE_INTM = 6,
        eHOLO_97_INTM = 7,
        /// <summary>
        /// This value stands apart from the 0 to 7 run above.
        /// </summary>
        eUNIVERSAL = 254,
    }
}
