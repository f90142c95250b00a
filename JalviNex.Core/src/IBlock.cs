using System;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;

namespace JalviNex.Core
{
    /// <summary>
    /// Denominates a single block on a board.
    /// </summary>
    public interface IBlock : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the location where this block exists.
        /// </summary>
        [JsonIgnore]
        Location Location { get; set; }

        /// <summary>
        /// Determines whether this instance can enter from the provided position.
        /// </summary>
        /// <param name="previousPosition">Previous position.</param>
        /// <returns>True if position is valid, false otherwise.</returns>
        Boolean CanEnterFrom(Point previousPosition);

        /// <summary>
        /// Runs the block.
        /// </summary>
        /// <param name="previousPosition">Position of the previous block.</param>
        /// <returns>Path for the runner to follow next.</returns>
        LogicState Run(Point previousPosition);
    }
}
