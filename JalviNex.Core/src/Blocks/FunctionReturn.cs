/*
 * Ends a user-defined function. It evaluates ReturnExpression into the top call-stack frame and
 * returns a Return LogicState aimed at that frame's ReturnLocation. FunctionCall reads that
 * frame's ReturnValue when it is entered again.
 */
using JalviNex.Core.Utilities;
using FLib;
using System;

namespace JalviNex.Core.Blocks
{
    [Category(Categories.Fundamental)]
    public sealed class FunctionReturn : BaseBlock
    {
        private string _ReturnExpression = string.Empty;

        public string ReturnExpression
        {
            get { return _ReturnExpression; }
            set
            {
                if (_ReturnExpression != value)
                {
                    _ReturnExpression = value;
                    RaisePropertyChanged();
                }
            }
        }

        public override bool CanEnterFrom(Point previousPosition) =>
            Location.Position.X == previousPosition.X && Location.Position.Y - 1 == previousPosition.Y;
        public override LogicState Run(Point previousPosition)
        {
            var frame = Project.Runner.CallStack.Peek();

            // A frame that cannot return stops with an error before anything is evaluated.
            if (!frame.CanReturn)
                return new LogicState(Messages.Blocks_NotInFunction);

            // Any exception, not only ScriptException, is reported, and the frame's ReturnValue is
            // then left untouched.
            try { frame.ReturnValue = Project.ScriptingEngine.Evaluate(ReturnExpression); }
            catch (Exception ex) { return new LogicState(Messages.ReturnExpresionEvaluationError.FormatWith(ex.Message)); }

            return new LogicState(frame.ReturnLocation, LogicAction.Return);
        }
    }
}
