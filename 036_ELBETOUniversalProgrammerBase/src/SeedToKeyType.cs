/*
 * Numbered from 1, so the default value 0 matches no member.
 */
namespace ELBETO.UniversalProgrammer.Base
{
    internal enum SeedToKeyType
    {
        Kmc = 1,
        Kmp = 2,
        Kenc1 = 3,
        Kenc2 = 4
    }
}
