using System;
using System.Linq;
using JalviNex.Core.Utilities;
using System.Reflection;
using System.Dynamic;

namespace JalviNex.Core
{
    /// <summary>
    /// Represents a scripting engine.
    /// </summary>
    public interface IScriptingEngine
    {
        /// <summary>
        /// Creates or resets this instance to the default state.
        /// </summary>
        void Prepare();

        /// <summary>
        /// Last step to conclude the preparation of the scripting engine.
        /// No modifications may occur after this method call, or at least
        /// <see cref="Prepare"/> must be called in order to 're-open'.
        /// </summary>
        void Finish();

        /// <summary>
        /// Pushes a new scope.
        /// </summary>
        void PushNewScope();

        /// <summary>
        /// Pops the scope.
        /// </summary>
        void PopScope();

        /// <summary>
        /// Adds the built in function.
        /// </summary>
        /// <param name="method">The method.</param>
        /// <param name="customName">Name of the custom.</param>
        void AddBuiltInFunction(MethodInfo method, String customName = null);

        /// <summary>
        /// Adds a constant with the provided name and value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        void AddConstant(String name, Object value);

        /// <summary>
        /// Gets a <see cref="Function"/> by the name specified. May be
        /// an identifier path (ex: System.Math.Min).
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>Function
        /// instance that can be used with <see cref="CallFunction" />.</returns>
        Function GetFunction(String name);

        /// <summary>
        /// Calls the function.
        /// </summary>
        /// <param name="function">The function.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>Dynamically typed value.</returns>
        DynamicValue CallFunction(Function function, params DynamicValue[] parameters);

        /// <summary>
        /// Gets a visible variable by the given name. May be
        /// an identifier path (ex: System.Math.PI).
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>Variable if one exists, null otherwise.</returns>
        Variable GetVariable(String name);

        /// <summary>
        /// Gets a visible variable by the given name OR creates one in the current
        /// scope visibility.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>New or found variable.</returns>
        Variable GetOrCreateVariable(String name);

        /// <summary>
        /// Evaluates the expression.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <returns>Dynamically typed value.</returns>
        DynamicValue Evaluate(String expression);
    }
}
