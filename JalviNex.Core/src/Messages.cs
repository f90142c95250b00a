/*
 * Exposes each Core message text as a read-only property that looks its key up in the embedded
 * resources on every read, so this class caches nothing beyond what ResourceManager keeps itself.
 * Some texts are format strings: callers such as ProjectLoader and BaseScriptingEngine fill them
 * with FormatWith, so a text's placeholders must match the arguments given where it is used.
 */
using System.Resources;

namespace JalviNex.Core
{
    /// <summary>
    /// The English texts of Core's messages, read from Messages.resx.
    /// </summary>
    internal static class Messages
    {
        /// <summary>
        /// The base name must match the root namespace plus the resx name as embedded in this
        /// assembly; if it does not, the first property read throws
        /// MissingManifestResourceException rather than returning text.
        /// </summary>
        internal static readonly ResourceManager ResourceManager = new ResourceManager("JalviNex.Core.Messages", typeof(Messages).Assembly);

        /// <summary>
        /// Each key string equals its property name, and GetString returns null for a key the
        /// resources lack, so renaming a property, its key or the resource entry alone yields a
        /// null message.
        /// </summary>
        internal static string BasicBlocks_DecrementIntegersOnly => ResourceManager.GetString("BasicBlocks_DecrementIntegersOnly");

        /// <summary>
        /// GetString without a culture argument uses CurrentUICulture, falling back to the neutral
        /// resources when no satellite text exists for that culture.
        /// </summary>
        internal static string BasicBlocks_IncrementIntegersOnly => ResourceManager.GetString("BasicBlocks_IncrementIntegersOnly");

        internal static string BasicBlocks_LogicalNegateInvalidExpression => ResourceManager.GetString("BasicBlocks_LogicalNegateInvalidExpression");

        internal static string BasicBlocks_MissingOperands => ResourceManager.GetString("BasicBlocks_MissingOperands");

        internal static string BasicBlocks_NegateNonNumeric => ResourceManager.GetString("BasicBlocks_NegateNonNumeric");

        internal static string BasicBlocks_OperandsNotSupported => ResourceManager.GetString("BasicBlocks_OperandsNotSupported");

        internal static string BasicBlocks_StoreVariableMissing => ResourceManager.GetString("BasicBlocks_StoreVariableMissing");

        internal static string Blocks_BuiltInCallError => ResourceManager.GetString("Blocks_BuiltInCallError");

        internal static string Blocks_CannotEvaluateExpression => ResourceManager.GetString("Blocks_CannotEvaluateExpression");

        internal static string Blocks_CannotEvaluateParameter => ResourceManager.GetString("Blocks_CannotEvaluateParameter");

        internal static string Blocks_CannotExecuteCode => ResourceManager.GetString("Blocks_CannotExecuteCode");

        internal static string Blocks_InvalidFunctionCallEntrance => ResourceManager.GetString("Blocks_InvalidFunctionCallEntrance");

        internal static string Blocks_InvalidNumberOfParameters => ResourceManager.GetString("Blocks_InvalidNumberOfParameters");

        internal static string Blocks_InvalidReturnFrame => ResourceManager.GetString("Blocks_InvalidReturnFrame");

        internal static string Blocks_InvalidUserDefinedFunction => ResourceManager.GetString("Blocks_InvalidUserDefinedFunction");

        internal static string Blocks_NotInFunction => ResourceManager.GetString("Blocks_NotInFunction");

        internal static string ExpresionEvaluationError => ResourceManager.GetString("ExpresionEvaluationError");

        internal static string FunctionDoesNotExist => ResourceManager.GetString("FunctionDoesNotExist");

        /// <summary>
        /// ProjectLoader formats this with one argument, the full type name that matched none of
        /// the loaded runners, engines or available blocks.
        /// </summary>
        internal static string Loader_UnknownType => ResourceManager.GetString("Loader_UnknownType");

        internal static string ReturnExpresionEvaluationError => ResourceManager.GetString("ReturnExpresionEvaluationError");

        internal static string Runner_CannotInitializeScriptingEngine => ResourceManager.GetString("Runner_CannotInitializeScriptingEngine");

        internal static string Runner_CannotPerformBlockLogic => ResourceManager.GetString("Runner_CannotPerformBlockLogic");

        internal static string Runner_CannotTransferExecution => ResourceManager.GetString("Runner_CannotTransferExecution");

        internal static string Runner_FieldIsEmpty => ResourceManager.GetString("Runner_FieldIsEmpty");

        internal static string Runner_InvalidReturnLocation => ResourceManager.GetString("Runner_InvalidReturnLocation");

        internal static string Runner_MissingEntryPoint => ResourceManager.GetString("Runner_MissingEntryPoint");

        internal static string Runner_OutOfBoard => ResourceManager.GetString("Runner_OutOfBoard");

        internal static string Runner_TooManyEntryPoints => ResourceManager.GetString("Runner_TooManyEntryPoints");


        /// <summary>
        /// LoadUserDefinedFunctions formats this with the duplicated name when a second
        /// FunctionDefinition block uses a name already taken, across all boards of the project.
        /// </summary>
        internal static string Scripting_FunctionAlreadyDefined => ResourceManager.GetString("Scripting_FunctionAlreadyDefined");


        internal static string Scripting_InvalidNumberOfArguments => ResourceManager.GetString("Scripting_InvalidNumberOfArguments");

        internal static string Utilities_CannotCastValue => ResourceManager.GetString("Utilities_CannotCastValue");

        /// <summary>
        /// ValidFunctionName shows this after its NotNullAndNotEmpty step, so it covers names that
        /// are present but fail the name pattern.
        /// </summary>
        internal static string Utilities_InvalidFunctionName => ResourceManager.GetString("Utilities_InvalidFunctionName");

        /// <summary>
        /// ValidOptionalFunctionName shows this only for a name that is neither blank nor a pattern
        /// match, since blank names pass there.
        /// </summary>
        internal static string Utilities_InvalidOptionalFunctionName => ResourceManager.GetString("Utilities_InvalidOptionalFunctionName");

        internal static string Utilities_InvalidOptionalVariableName => ResourceManager.GetString("Utilities_InvalidOptionalVariableName");

        /// <summary>
        /// ValidVariableName shows this for a non-empty name that fails Variable.ValidNameRegex.
        /// </summary>
        internal static string Utilities_InvalidVariableName => ResourceManager.GetString("Utilities_InvalidVariableName");
    }
}
