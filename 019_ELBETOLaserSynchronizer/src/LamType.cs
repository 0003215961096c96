/*
 * Laminate types are stored as a ushort, matching the two-byte laminate type fields in
 * MaterialsInfo. 255 means no material.
 */
namespace ELBETO.Laser.Synchronizer
{
    public enum LamType : ushort
    {
        eFILM = 0,
        eOVERLAY_FILM = 1,
        eFILM_OVERLAY = 2,
        ePOLY_POINT6 = 3,
        ePOLY = 4,
        eALTERNATING_PATCH = 5,
        eNO_MATERIAL = 255,
    }
}
