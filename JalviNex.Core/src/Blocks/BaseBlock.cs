/*
 * Common base for grid blocks: it holds the block's Location and owning Project, and reports
 * Location changes through INotifyPropertyChanged. Each subclass decides in CanEnterFrom whether
 * flow may arrive from a given position, and its Run returns a LogicState naming where flow goes
 * next.
 */
using JalviNex.Core.Utilities;
using Newtonsoft.Json;
using Ninject;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace JalviNex.Core.Blocks
{
    public abstract class BaseBlock : IBlock, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as Location.Invalid until the block is placed.
        /// </summary>
        private Location _Location = global::JalviNex.Core.Location.Invalid;

        /// <summary>
        /// Set by Ninject injection and skipped by JSON, so a deserialized block has no Project
        /// until it is injected.
        /// </summary>
        [Inject]
        [JsonIgnore]
        public Project Project { get; set; }
        public Location Location
        {
            get { return _Location; }
            set
            {
                if (!_Location.Equals(value))
                {
                    _Location = value;
                    RaisePropertyChanged();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName]string paramName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(paramName));
        }

        public abstract bool CanEnterFrom(Point previousPosition);
        public abstract LogicState Run(Point previousPosition);
    }
}
