namespace JalviNex.Core.Utilities
{
    /// <summary>
    /// Constants
    /// </summary>
    static class Consts
    {
        /// <summary>
        /// Parameter containing which scripting engine to use
        /// </summary>
        public const string ScriptingEngineParameterName = "Scripting";

        /// <summary>
        /// Parameter containing which runner should be used.
        /// </summary>
        public const string RunnerTypeParameterName = "Runner";

        /// <summary>
        /// Constant, empty array of strings for blank contructors.
        /// </summary>
        public static readonly string[] EmptyParameters = new string[0];

        /// <summary>
        /// Constant, empty array of dynamic values.
        /// </summary>
        public static readonly DynamicValue[] EmptyValues = new DynamicValue[0];

    }
}
