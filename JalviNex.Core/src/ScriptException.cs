using System;

namespace JalviNex.Core
{
    /// <summary>
    /// A script could not be parsed or run.
    /// </summary>
    public class ScriptException : Exception
    {
        public ScriptException(String message) : base(message)
        {
        }

        public ScriptException(String message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A value given to a script or a built-in function has the wrong form.
    /// </summary>
    public class SyntaxException : ScriptException
    {
        public SyntaxException(String message) : base(message)
        {
        }
    }

    /// <summary>
    /// A FunctionDefinition block at Location defines no valid function.
    /// </summary>
    public class UserDefinedFunctionException : ScriptException
    {
        public Location Location { get; }

        public UserDefinedFunctionException(Location location, String message) : base(message)
        {
            Location = location;
        }
    }
}
