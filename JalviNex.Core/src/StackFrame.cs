using JalviNex.Core.Utilities;
using System;

namespace JalviNex.Core
{
    /// <summary>
    /// One entry of a runner's call stack: the entry location of the code it runs and, for a
    /// function call, the calling block to return to.
    /// </summary>
    public sealed class StackFrame
    {
        private DynamicValue _ReturnValue;

        public Location Location { get; }
        public Location ReturnLocation { get; }

        /// <summary>
        /// Only a function's frame that has not returned yet can return.
        /// </summary>
        public Boolean CanReturn
        {
            get { return ReturnLocation != Location.Invalid && !HasReturned; }
        }

        /// <summary>
        /// Setting the value marks the frame as returned.
        /// </summary>
        public DynamicValue ReturnValue
        {
            get { return _ReturnValue; }
            set
            {
                _ReturnValue = value;
                HasReturned = true;
            }
        }

        public Boolean HasReturned { get; private set; }

        /// <summary>
        /// Set once the caller has taken the return value.
        /// </summary>
        public Boolean IsSealed { get; private set; }

        public StackFrame(Location location) : this(location, Location.Invalid)
        {
        }

        public StackFrame(Location location, Location returnLocation)
        {
            Location = location;
            ReturnLocation = returnLocation;
        }

        public void Seal()
        {
            IsSealed = true;
        }
    }
}
