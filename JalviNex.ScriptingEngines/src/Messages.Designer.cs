namespace JalviNex.ScriptingEngines
{
    /// <summary>
    /// A strongly-typed resource class for looking up localized strings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Messages
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Messages()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalviNex.ScriptingEngines.Localization.Messages", typeof(Messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string CLike_AppendArrayInvalidUsage
        {
            get
            {
                return ResourceManager.GetString("CLike_AppendArrayInvalidUsage", resourceCulture);
            }
        }

        internal static string CLike_CannotAssignReadOnlyVariable
        {
            get
            {
                return ResourceManager.GetString("CLike_CannotAssignReadOnlyVariable", resourceCulture);
            }
        }

        internal static string CLike_CannotCallUserDefinedFunction
        {
            get
            {
                return ResourceManager.GetString("CLike_CannotCallUserDefinedFunction", resourceCulture);
            }
        }

        internal static string CLike_CannotParseExpression
        {
            get
            {
                return ResourceManager.GetString("CLike_CannotParseExpression", resourceCulture);
            }
        }

        internal static string CLike_FunctionDoesNotExist
        {
            get
            {
                return ResourceManager.GetString("CLike_FunctionDoesNotExist", resourceCulture);
            }
        }

        internal static string CLike_IndexIsOutOfRange
        {
            get
            {
                return ResourceManager.GetString("CLike_IndexIsOutOfRange", resourceCulture);
            }
        }

        internal static string CLike_NotValidIndex
        {
            get
            {
                return ResourceManager.GetString("CLike_NotValidIndex", resourceCulture);
            }
        }

        internal static string CLike_StringsCanOnlyBeConcatenated
        {
            get
            {
                return ResourceManager.GetString("CLike_StringsCanOnlyBeConcatenated", resourceCulture);
            }
        }

        internal static string CLike_VariableDoesNotExist
        {
            get
            {
                return ResourceManager.GetString("CLike_VariableDoesNotExist", resourceCulture);
            }
        }

        internal static string CLike_VariableIsNotArray
        {
            get
            {
                return ResourceManager.GetString("CLike_VariableIsNotArray", resourceCulture);
            }
        }

        internal static string DLR_BuiltInFunctionDoesNotExist
        {
            get
            {
                return ResourceManager.GetString("DLR_BuiltInFunctionDoesNotExist", resourceCulture);
            }
        }

        internal static string DLR_CallingFunctionsIsNotSupported
        {
            get
            {
                return ResourceManager.GetString("DLR_CallingFunctionsIsNotSupported", resourceCulture);
            }
        }
    }
}
