/*
 * Internal helpers for inclusive range tests on int, uint and double values: IsOutOfRange reports
 * a value below min or above max, and Check throws ArgumentOutOfRangeException with the value and
 * both bounds formatted into its text.
 */
using System;

namespace Nokia.NtaBlockLibrary.Utility
{
    static class RangeChecker
    {
        public static bool IsOutOfRange(UInt32 value, UInt32 min, UInt32 max)
        {
            if (value > max || value < min) return true;
            return false;
        }

        public static bool IsOutOfRange(int value, int min, int max)
        {
            if (value > max || value < min) return true;
            return false;
        }

        /// <summary>
        /// A NaN value makes both comparisons false, so it counts as in range and passes Check.
        /// </summary>
        public static bool IsOutOfRange(double value, double min, double max)
        {
            if (value > max || value < min) return true;
            return false;
        }

        /// <summary>
        /// Bounds are inclusive: Check(10, 0, 10) returns and Check(11, 0, 10) throws; with min
        /// above max every value throws.
        /// </summary>
        public static void Check(int value, int min, int max)
        {
            if (IsOutOfRange(value, min, max))
            {
                throw new ArgumentOutOfRangeException(string.Format("Range check: value={0} outside allowable range ({1}, {2})", value, min, max));
            }
        }

        public static void Check(uint value, uint min, uint max)
        {
            if (IsOutOfRange(value, min, max))
            {
                throw new ArgumentOutOfRangeException(string.Format("Range check: value={0} outside allowable range ({1}, {2})", value, min, max));
            }
        }

        public static void Check(double value, double min, double max)
        {
            if (IsOutOfRange(value, min, max))
            {
                throw new ArgumentOutOfRangeException(string.Format("Range check: value={0} outside allowable range ({1}, {2})", value, min, max));
            }
        }
    }
}
