/*
 * Marks where a user-defined function starts and declares its parameter names; FunctionCall checks
 * that a function's location holds this block before jumping there.
 */
using JalviNex.Core.Utilities;
using FLib;

namespace JalviNex.Core.Blocks
{
    [Category(Categories.Fundamental)]
    public sealed class FunctionDefinition : BaseBlock
    {
        private string _Name = string.Empty;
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
        public string[] Parameters
        {
            get { return _Parameters; }
            set
            {
                // Null becomes the empty array, and every name must pass variable-name validation
                // before the reference comparison decides whether to raise a change.
                value = value ?? Consts.EmptyParameters;

                Validate.All(() => value, v =>
                    v.ForAll<string>().ValidVariableName());

                if (_Parameters != value)
                {
                    _Parameters = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Accepts entry from any side, since calls jump straight to this location.
        /// </summary>
        public override bool CanEnterFrom(Point previousPosition) => true;
        public override LogicState Run(Point previousPosition)
        {
            var frame = Project.Runner.CallStack.Peek();
            
            // Only a top frame for this exact location may run it, so flow arriving without such a
            // call is rejected.
            if (frame.Location != Location)
                return new LogicState(Messages.Blocks_InvalidFunctionCallEntrance);

            return new LogicState(Location + new Point(0, 1), LogicAction.MoveNext);
        }
    }
}
