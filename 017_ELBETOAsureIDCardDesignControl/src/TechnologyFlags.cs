/*
 * One bit per card technology so values can combine, e.g. iCLASS | SmartCard is 5.
 */
using System;

namespace ELBETO.AsureID.CardDesign.Control
{
    [Flags]
    public enum TechnologyFlags : uint
    {
        None = 0,
        iCLASS = 1,
        MIFARE = 2,
        SmartCard = 4,
        Crescendo = 8,
        Prox = 16,
    }
}
