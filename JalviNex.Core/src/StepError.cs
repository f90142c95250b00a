using System;

namespace JalviNex.Core
{
    /// <summary>
    /// An error a runner met, with the location of the block where there is one.
    /// </summary>
    public sealed class StepError
    {
        public Location Location { get; }
        public String Message { get; }

        /// <summary>
        /// What the runner was doing, such as "Cannot perform block logic"; may be empty.
        /// </summary>
        public String Title { get; }

        public StepError(String message, String title) : this(Location.Invalid, message, title)
        {
        }

        public StepError(Location location, String message, String title)
        {
            Location = location;
            Message = message;
            Title = title;
        }
    }
}
