using System;

namespace JalviNex.Core
{
    /// <summary>
    /// Represents a two-dimensional integer based position.
    /// </summary>
    public struct Point : IEquatable<Point>
    {
        /// <summary>
        /// Int32.MinValue marks an invalid coordinate; a Point built from real coordinates equal to
        /// it compares equal to Invalid.
        /// </summary>
        private const int InvalidValue = int.MinValue;

        /// <summary>
        /// Represents an invalid Point structure.
        /// </summary>
        public static readonly Point Invalid = new Point(true);

        /// <summary>
        /// Gets the X.
        /// </summary>
        public readonly int X;

        /// <summary>
        /// Gets the Y.
        /// </summary>
        public readonly int Y;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="JalviNex.Core.Point"/> struct.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        public Point(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// The flag is ignored; the parameter exists only to give this constructor a signature
        /// different from the public one.
        /// </summary>
        private Point(bool invalid)
        {
            X = Y = InvalidValue;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current instance.
        /// </returns>
        public override int GetHashCode()
        {
            // The 17 and 23 multipliers spread X and Y, so (1,2) gives (17*23+1)*23+2 = 9018 and
            // (2,1) gives 9040.
            var hash = 17;
            // Int32 arithmetic here is unchecked by default, so large values wrap instead of
            // throwing.
            hash = hash * 23 + this.X.GetHashCode();
            hash = hash * 23 + this.Y.GetHashCode();
            return hash;
        }

        #region IEquatable<Point> Members

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(Point other)
        {
            return this.X == other.X && this.Y == other.Y;
        }

        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return obj is Point && this.Equals((Point)obj);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return "({0}x{1})".FormatWith(this.X, this.Y);
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="a">A.</param>
        /// <param name="b">The b.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(Point a, Point b)
        {
            return (a.X == b.X) && (a.Y == b.Y);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="a">A.</param>
        /// <param name="b">The b.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(Point a, Point b)
        {
            return (a.X != b.X) || (a.Y != b.Y);
        }

        /// <summary>
        /// Implements the operator +.
        /// </summary>
        /// <param name="a">A.</param>
        /// <param name="b">The b.</param>
        /// <returns>The result of the operator.</returns>
        public static Point operator +(Point a, Point b)
        {
            // Sums and differences are unchecked and can wrap; adding to Invalid does not keep it
            // invalid.
            return new Point(a.X + b.X, a.Y + b.Y);
        }

        /// <summary>
        /// Implements the operator -.
        /// </summary>
        /// <param name="a">A.</param>
        /// <param name="b">The b.</param>
        /// <returns>The result of the operator.</returns>
        public static Point operator -(Point a, Point b)
        {
            return new Point(a.X - b.X, a.Y - b.Y);
        }
    }
}
