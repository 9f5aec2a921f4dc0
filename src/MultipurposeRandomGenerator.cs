using System;

namespace RandomGenerators
{
    /// <summary>
    /// Generator nahodnych cisel
    /// </summary>
    public static class MultipurposeRandomGenerator
    {
        private static readonly Random _random = new Random();

        /// <summary>
        /// A whole number from min up to, not including, maxExclusive.
        /// </summary>
        public static int Next(int min, int maxExclusive)
        {
            return _random.Next(min, maxExclusive);
        }

        public static float GetRandomFloat(float min, float max)
        {
            return min + (float)_random.NextDouble() * (max - min);
        }
    }
}
