/*
 * Exposes built-in functions as a dynamic object. A call such as obj.Foo(1, "a") is bound by the
 * nested meta-object into a call to the private lookup method. That method finds the registered
 * MethodInfo by case-insensitive name and invokes it with each argument wrapped in a DynamicValue.
 */
using JalviNex.Core;
using JalviNex.Core.Scripting;
using JalviNex.Core.Utilities;
using FLib;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;

namespace JalviNex.ScriptingEngines.DLR
{
    /// <summary>
    /// Implements a dynamic object which provides methods capable of executing built in functions.
    /// </summary>
    internal sealed class BuiltInsCollection : IDynamicMetaObjectProvider
    {
        private readonly Dictionary<string, MethodInfo> Methods = new Dictionary<string,MethodInfo>();


        public DynamicMetaObject GetMetaObject(Expression parameter)
        {
            return new BuiltInCallerMetaObject(parameter, this);
        }


        /// <summary>
        /// Names are stored lower-cased, so registering two names that differ only in case throws
        /// from Dictionary.Add.
        /// </summary>
        public void AddMethod(string name, MethodInfo method) { this.Methods.Add(name.ToLower(), method); }


        private object CallBuiltIn(string name, DynamicValue[] args)
        {
            MethodInfo method = null;

            // The lookup lower-cases the name too, so Foo and FOO reach the same method.
            if (!this.Methods.TryGetValue(name.ToLower(), out method))
            {
                throw new ScriptException(Messages.DLR_BuiltInFunctionDoesNotExist.FormatWith(name));
            }

            return method.CallMethod(args);
        }



        private sealed class BuiltInCallerMetaObject : DynamicMetaObject
        {
            /// <summary>
            /// Found by name through reflection; renaming the private method leaves this null and
            /// breaks every binding.
            /// </summary>
            private static readonly MethodInfo CallMethod = typeof(BuiltInsCollection).GetMethod("CallBuiltIn", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod);
            private static readonly ConstructorInfo DynamicValueConstructor = typeof(DynamicValue).GetConstructor(new[] { typeof(object) });

            
            public BuiltInCallerMetaObject(Expression parameter, BuiltInsCollection builtIns): base(parameter, BindingRestrictions.Empty, builtIns)
            {
            }


            public override DynamicMetaObject BindInvokeMember(InvokeMemberBinder binder, DynamicMetaObject[] args)
            {
                // The bound call becomes CallBuiltIn(name, new DynamicValue[] { new
                // DynamicValue((object)arg), ... }), boxing each argument before wrapping it.
                Expression[] callArgs = new Expression[] { 
                        Expression.Constant(binder.Name), 
                        Expression.NewArrayInit(typeof(DynamicValue), args.Select(a => Expression.New(DynamicValueConstructor, Expression.Convert(a.Expression, typeof(object)))))
                    };

                // The type restriction lets the DLR reuse this rule for later calls on any object
                // of the same type.
                return new DynamicMetaObject(
                        Expression.Call(Expression.Convert(this.Expression, LimitType), CallMethod, callArgs),
                        BindingRestrictions.GetTypeRestriction(this.Expression, LimitType)
                    );
            }
        }
    }
}
