/*
 * Attribute that limits a block class to certain runner and scripting engine types. Both lists
 * start empty. Each setter checks that the new array is non-null, non-empty and made only of types
 * implementing IRunner or IScriptingEngine respectively, before storing it.
 */
using JalviNex.Core.Scripting;
using FLib;
using System;

namespace JalviNex.Core.Blocks
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class BlockConditionsAttribute : Attribute
    {
        private Type[] _Runners = Type.EmptyTypes;
        private Type[] _Engines = Type.EmptyTypes;

        public Type[] Runners
        {
            get { return _Runners; }
            set
            {
                Validate.All(() => value, v => v.NotNullAndNotEmpty().ForAll<Type>().Implements(typeof(IRunner)));
                _Runners = value;
            }
        }

        public Type[] Engines
        {
            get { return _Engines; }
            set
            {
                Validate.All(() => value, v => v.NotNullAndNotEmpty().ForAll<Type>().Implements(typeof(IScriptingEngine)));
                _Engines = value;
            }
        }
    }
}
