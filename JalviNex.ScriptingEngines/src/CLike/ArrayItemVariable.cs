using JalviNex.Core;
using JalviNex.Core.Utilities;

namespace JalviNex.ScriptingEngines.CLike
{
    /// <summary>
    /// A variable associated with an element in a specific array.
    /// </summary>
    internal sealed class ArrayItemVariable : Variable
    {
        private readonly ArrayAccessAst Access;


        public override DynamicValue Value
        {
            get { return Access.Evaluate(); }
            set { Access.SetElement(value ?? new DynamicValue(null)); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArrayItemVariable"/> class.
        /// </summary>
        /// <param name="name">The name of the new variable.</param>
        /// <param name="arrayAccess">The object responsible for getting and setting the value of the element accessed.</param>
        public ArrayItemVariable(string name, ArrayAccessAst arrayAccess) : base(name, false)
        {
            this.Access = arrayAccess;
        }
    }
}
