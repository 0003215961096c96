using System;

namespace ELBETO.UniversalProgrammer.iClassUniversalPlugin
{
    /// <summary>
    /// Random numbers for the object identifiers of the data written to a card.
    /// </summary>
    internal static class RandomNumberGenerator
    {
        private static readonly Random _random = new Random();

        /// <summary>
        /// A number from 0 up to (not including) maxValue.
        /// </summary>
        public static int Next(int maxValue)
        {
            lock (_random)
            {
                return _random.Next(maxValue);
            }
        }
    }
}
