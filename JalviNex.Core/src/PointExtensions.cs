using System;

namespace JalviNex.Core
{
    /// <summary>
    /// Extensions to the <see cref="Point"/> structure.
    /// </summary>
    public static class PointExtensions
    {
        /// <summary>
        /// Calculates the absolute of a point.
        /// </summary>
        /// <param name="pt">The correcting point.</param>
        /// <returns>None-negative point.</returns>
        public static Point Abs(this Point pt)
        {
            // Math.Abs throws OverflowException for Int32.MinValue, so calling this on
            // Point.Invalid fails.
            return new Point(Math.Abs(pt.X), Math.Abs(pt.Y));
        }
    }
}
