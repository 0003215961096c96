/*
 * Names the two card volume types the format driver accepts at load.
 */
using ELBETO.iDirector;


namespace LorlaLio
{
    enum CardType
    {
        /// <summary>
        /// Only this type moves the format object off memory map 0.
        /// </summary>
        iClass,
        Prox
    }
}
