/*
 * Calls a named function, and for user-defined functions it is visited twice. On the first visit
 * Run checks that the function exists, that a user-defined one starts at a FunctionDefinition, and
 * that the parameter count matches. It then evaluates every parameter and either calls a built-in
 * directly or returns a Call LogicState aimed at the function's location. When entered again while
 * the top call-stack frame has returned but is unsealed, it stores the return value, seals and
 * pops that frame, and moves on along +Y.
 */
using JalviNex.Core.Utilities;
using FLib;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace JalviNex.Core.Blocks
{
    [Category(Categories.Fundamental)]
    public sealed class FunctionCall : BaseBlock
    {
        private string _Name = string.Empty;
        private string _ReturnVariable = string.Empty;
        private string[] _Parameters = Consts.EmptyParameters;

        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    RaisePropertyChanged();
                }
            }
        }
        public string ReturnVariable
        {
            get { return _ReturnVariable; }
            set
            {
                if (_ReturnVariable != value)
                {
                    _ReturnVariable = value;
                    RaisePropertyChanged();
                }
            }
        }
        public string[] Parameters
        {
            get { return _Parameters; }
            set
            {
                if (_Parameters != value)
                {
                    // Null becomes the shared empty array, so Run can always read
                    // Parameters.Length.
                    _Parameters = value ?? Consts.EmptyParameters;
                    RaisePropertyChanged();
                }
            }
        }

        public override bool CanEnterFrom(Point previousPosition)
        {
            // A returned but unsealed frame lets flow land here from any direction, not only from
            // the cell above.
            var frame = Project.Runner.CallStack.Peek();

            return (frame.HasReturned && !frame.IsSealed) ||
                (Location.Position.X == previousPosition.X && Location.Position.Y - 1 == previousPosition.Y);
        }
        public override LogicState Run(Point previousPosition)
        {
            var function = Project.ScriptingEngine.GetFunction(Name);

            if (function == null)
                return new LogicState(Messages.FunctionDoesNotExist.FormatWith(Name));

            var frame = Project.Runner.CallStack.Peek();

            if (frame.HasReturned && !frame.IsSealed)
                return ReturnFromCall(function, frame);
            else
            {
                if (!function.IsBuiltIn)
                {
                    // A user-defined function's Location must hold a FunctionDefinition block;
                    // anything else stops the call with an error.
                    var block = function.Location.GetBlock();

                    if (!(block is FunctionDefinition))
                        return new LogicState(Messages.Blocks_InvalidUserDefinedFunction);
                }

                // Counts are checked before evaluation, so two parameters for a three-parameter
                // function fail without evaluating anything.
                if (Parameters.Length != function.Parameters.Count)
                    return new LogicState(Messages.Blocks_InvalidNumberOfParameters);

                DynamicValue[] evaluated;
                var paramResult = EvaluateParameters(out evaluated);

                if (paramResult != null)
                    return paramResult;

                if (function.IsBuiltIn) // Built in function
                    return CallBuiltInFunction(function, evaluated);
                else
                    return new LogicState(function.Location, LogicAction.Call, evaluated, function);
            }
        }

        /// <summary>
        /// The returned frame must belong to this function. Sealing it stops a second re-entry from
        /// reading the result again, and taking it off the call stack leaves the caller's frame on top.
        /// </summary>
        private LogicState ReturnFromCall(Function function, StackFrame frame)
        {
            if (frame.Location != function.Location)
                return new LogicState(Messages.Blocks_InvalidReturnFrame);

            if (!string.IsNullOrWhiteSpace(ReturnVariable))
            {
                // Whitespace-only names count as no variable here, so the return value is dropped.
                try { Project.ScriptingEngine.GetOrCreateVariable(ReturnVariable).Value = frame.ReturnValue; }
                catch (Exception ex) { return new LogicState(ex.Message); }
            }
            
            frame.Seal();
            Project.Runner.CallStack.Pop();
            return new LogicState(Location + new Point(0, 1), LogicAction.MoveNext);
        }

        /// <summary>
        /// Evaluates parameters in order and stops at the first one that throws any exception,
        /// reporting its zero-based index, so a failing second parameter reports 1; null means all
        /// succeeded.
        /// </summary>
        private LogicState EvaluateParameters(out DynamicValue[] output)
        {
            output = new DynamicValue[Parameters.Length];

            for (int i = 0; i < output.Length; i++)
            {
                try { output[i] = Project.ScriptingEngine.Evaluate(Parameters[i]); }
                catch (Exception ex) { return new LogicState(Messages.Blocks_CannotEvaluateParameter.FormatWith(i, ex.Message)); }
            }

            return null;
        }

        private LogicState CallBuiltInFunction(Function function, DynamicValue[] evaluated)
        {
            DynamicValue result = null;

            // Any exception from the built-in call becomes a message, and the return variable is
            // not assigned.
            try { result = Project.ScriptingEngine.CallFunction(function, evaluated); }
            catch (Exception ex) { return new LogicState(Messages.Blocks_BuiltInCallError.FormatWith(ex.Message)); }

            if (!string.IsNullOrEmpty(ReturnVariable))
            {
                try { Project.ScriptingEngine.GetOrCreateVariable(ReturnVariable).Value = result; }
                catch (Exception ex) { return new LogicState(ex.Message); }
            }

            return new LogicState(Location + new Point(0, 1), LogicAction.MoveNext);
        }
    }
}
