using JalviNex.Core.Utilities;
using System;

namespace JalviNex.Core
{
    /// <summary>
    /// What a block's Run gives the runner: where to go next and how, or an error message.
    /// </summary>
    public sealed class LogicState
    {
        public ExecutionState State { get; }
        public String Message { get; }
        public Location Location { get; }
        public LogicAction Action { get; }

        /// <summary>
        /// The evaluated arguments of a Call.
        /// </summary>
        public DynamicValue[] CallParameters { get; }

        /// <summary>
        /// The function of a Call.
        /// </summary>
        public Function Function { get; }

        /// <summary>
        /// An error state.
        /// </summary>
        public LogicState(String message)
        {
            State = ExecutionState.Error;
            Message = message;
            Location = Location.Invalid;
            CallParameters = Consts.EmptyValues;
        }

        public LogicState(Location location, LogicAction action) : this(location, action, Consts.EmptyValues, null)
        {
        }

        public LogicState(Location location, LogicAction action, DynamicValue[] callParameters, Function function)
        {
            State = ExecutionState.Good;
            Location = location;
            Action = action;
            CallParameters = callParameters;
            Function = function;
        }
    }
}
