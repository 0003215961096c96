/*
 * Holds consumable status: type, part number and percent remaining for the ribbon, the film and
 * two laminates.
 */
using System;
using System.Runtime.InteropServices;

namespace ELBETO.Laser.Synchronizer
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct MaterialsInfo
    {
        public RibbonType uiRibbonType;
        public uint uiRibbonPartNumber;
        public ushort uiRibbonPercentRemain;
        public FilmType uiFilmType;
        public uint uiFilmPartNumber;
        public ushort uiFilmPercentRemain;
        public LamType uiLam1Type;
        public uint uiLam1PartNumber;
        public ushort uiLam1PercentRemain;
        public LamType uiLam2Type;
        public uint uiLam2PartNumber;
        public ushort uiLam2PercentRemain;
    }
}
