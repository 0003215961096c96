/*
 * Indexes two application areas from zero, so AppArea_2 equals 1.
 */
namespace ELBETO.UniversalProgrammer.iClassUniversalPlugin
{
    public enum PicopassAppAreaIndex
    {
        AppArea_1 = 0,
        AppArea_2
    }
}
