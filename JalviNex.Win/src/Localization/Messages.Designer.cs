namespace JalviNex.Win.Localization {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalviNex.Win.Localization.Messages", typeof(Messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen
        ///   Threads für alle Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change board settings ähnelt.
        /// </summary>
        public static string BoardMenuView_ChangeBoardSettings {
            get {
                return ResourceManager.GetString("BoardMenuView_ChangeBoardSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete current board ähnelt.
        /// </summary>
        public static string BoardMenuView_DeleteCurrentBoard {
            get {
                return ResourceManager.GetString("BoardMenuView_DeleteCurrentBoard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Redo ähnelt.
        /// </summary>
        public static string BoardMenuView_Redo {
            get {
                return ResourceManager.GetString("BoardMenuView_Redo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Undo ähnelt.
        /// </summary>
        public static string BoardMenuView_Undo {
            get {
                return ResourceManager.GetString("BoardMenuView_Undo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Board name&gt; ähnelt.
        /// </summary>
        public static string BoardVM_BoardNameLabel {
            get {
                return ResourceManager.GetString("BoardVM_BoardNameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please enter the name of the new board ähnelt.
        /// </summary>
        public static string BoardVM_BoardNameMessage {
            get {
                return ResourceManager.GetString("BoardVM_BoardNameMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New board ähnelt.
        /// </summary>
        public static string BoardVM_BoardNameWatermark {
            get {
                return ResourceManager.GetString("BoardVM_BoardNameWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Height: ähnelt.
        /// </summary>
        public static string Dialogs_BoardHeightLabel {
            get {
                return ResourceManager.GetString("Dialogs_BoardHeightLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name: ähnelt.
        /// </summary>
        public static string Dialogs_BoardNameLabel {
            get {
                return ResourceManager.GetString("Dialogs_BoardNameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Board name&gt; ähnelt.
        /// </summary>
        public static string Dialogs_BoardNameWatermark {
            get {
                return ResourceManager.GetString("Dialogs_BoardNameWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please modify the basic settings of the board ähnelt.
        /// </summary>
        public static string Dialogs_BoardSettingsMessage {
            get {
                return ResourceManager.GetString("Dialogs_BoardSettingsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Width: ähnelt.
        /// </summary>
        public static string Dialogs_BoardWidthLabel {
            get {
                return ResourceManager.GetString("Dialogs_BoardWidthLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cancel ähnelt.
        /// </summary>
        public static string Dialogs_CancelButton {
            get {
                return ResourceManager.GetString("Dialogs_CancelButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please configure this block how to perform the binary operation. You can specify different operators. ähnelt.
        /// </summary>
        public static string Dialogs_Config_Basics_BinaryMessage {
            get {
                return ResourceManager.GetString("Dialogs_Config_Basics_BinaryMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Left expression: ähnelt.
        /// </summary>
        public static string Dialogs_Config_Basics_LeftExpressionLabel {
            get {
                return ResourceManager.GetString("Dialogs_Config_Basics_LeftExpressionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Left expression&gt; ähnelt.
        /// </summary>
        public static string Dialogs_Config_Basics_LeftExpressionWatermark {
            get {
                return ResourceManager.GetString("Dialogs_Config_Basics_LeftExpressionWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Right expression: ähnelt.
        /// </summary>
        public static string Dialogs_Config_Basics_RightExpressionLabel {
            get {
                return ResourceManager.GetString("Dialogs_Config_Basics_RightExpressionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Right expression&gt; ähnelt.
        /// </summary>
        public static string Dialogs_Config_Basics_RightExpressionWatermark {
            get {
                return ResourceManager.GetString("Dialogs_Config_Basics_RightExpressionWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Store as: ähnelt.
        /// </summary>
        public static string Dialogs_Config_Basics_StoreVariableLabel {
            get {
                return ResourceManager.GetString("Dialogs_Config_Basics_StoreVariableLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Variable name&gt; ähnelt.
        /// </summary>
        public static string Dialogs_Config_Basics_StoreVariableWatermark {
            get {
                return ResourceManager.GetString("Dialogs_Config_Basics_StoreVariableWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Expression: ähnelt.
        /// </summary>
        public static string Dialogs_Config_Basics_UnaryExpressionLabel {
            get {
                return ResourceManager.GetString("Dialogs_Config_Basics_UnaryExpressionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Expression&gt; ähnelt.
        /// </summary>
        public static string Dialogs_Config_Basics_UnaryExpressionWatermark {
            get {
                return ResourceManager.GetString("Dialogs_Config_Basics_UnaryExpressionWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please configure this block how to perform the unary operation. You can specify different operators. ähnelt.
        /// </summary>
        public static string Dialogs_Config_Basics_UnaryMessage {
            get {
                return ResourceManager.GetString("Dialogs_Config_Basics_UnaryMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please configure this block how to execute the code. ähnelt.
        /// </summary>
        public static string Dialogs_Config_CodeMessage {
            get {
                return ResourceManager.GetString("Dialogs_Config_CodeMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Code to execute&gt; ähnelt.
        /// </summary>
        public static string Dialogs_Config_CodeWatermark {
            get {
                return ResourceManager.GetString("Dialogs_Config_CodeWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Condition: ähnelt.
        /// </summary>
        public static string Dialogs_Config_ConditionLabel {
            get {
                return ResourceManager.GetString("Dialogs_Config_ConditionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please configure this block how to decide boolean statements. You can simply set a variable name, or a statement like x &gt;= 2. ähnelt.
        /// </summary>
        public static string Dialogs_Config_ConditionMessage {
            get {
                return ResourceManager.GetString("Dialogs_Config_ConditionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Condition&gt; ähnelt.
        /// </summary>
        public static string Dialogs_Config_ConditionWatermark {
            get {
                return ResourceManager.GetString("Dialogs_Config_ConditionWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please configure this block how to perform the function call. ähnelt.
        /// </summary>
        public static string Dialogs_Config_FunctionCallMessage {
            get {
                return ResourceManager.GetString("Dialogs_Config_FunctionCallMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Parameters: ähnelt.
        /// </summary>
        public static string Dialogs_Config_FunctionCallParametersLabel {
            get {
                return ResourceManager.GetString("Dialogs_Config_FunctionCallParametersLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Param1&gt;;&lt;Param2&gt;... ähnelt.
        /// </summary>
        public static string Dialogs_Config_FunctionCallParameterWatermark {
            get {
                return ResourceManager.GetString("Dialogs_Config_FunctionCallParameterWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Store return as: ähnelt.
        /// </summary>
        public static string Dialogs_Config_FunctionCallReturnLabel {
            get {
                return ResourceManager.GetString("Dialogs_Config_FunctionCallReturnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Return value name&gt; ähnelt.
        /// </summary>
        public static string Dialogs_Config_FunctionCallReturnWatermark {
            get {
                return ResourceManager.GetString("Dialogs_Config_FunctionCallReturnWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please configure this block how to perform the function definition. ähnelt.
        /// </summary>
        public static string Dialogs_Config_FunctionDefMessage {
            get {
                return ResourceManager.GetString("Dialogs_Config_FunctionDefMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Parameters: ähnelt.
        /// </summary>
        public static string Dialogs_Config_FunctionDefParametersLabel {
            get {
                return ResourceManager.GetString("Dialogs_Config_FunctionDefParametersLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Param1&gt;;&lt;Param2&gt;... ähnelt.
        /// </summary>
        public static string Dialogs_Config_FunctionDefParameterWatermark {
            get {
                return ResourceManager.GetString("Dialogs_Config_FunctionDefParameterWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name: ähnelt.
        /// </summary>
        public static string Dialogs_Config_FunctionNameLabel {
            get {
                return ResourceManager.GetString("Dialogs_Config_FunctionNameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please enter the name of the function to bee calle. ähnelt.
        /// </summary>
        public static string Dialogs_Config_FunctionNameMessage {
            get {
                return ResourceManager.GetString("Dialogs_Config_FunctionNameMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Function name&gt; ähnelt.
        /// </summary>
        public static string Dialogs_Config_FunctionNameWatermark {
            get {
                return ResourceManager.GetString("Dialogs_Config_FunctionNameWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Return value: ähnelt.
        /// </summary>
        public static string Dialogs_Config_FunctionReturnLabel {
            get {
                return ResourceManager.GetString("Dialogs_Config_FunctionReturnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die (optional) Return values consists of expressions. You can leave that field blank if you do not wish to return any value. ähnelt.
        /// </summary>
        public static string Dialogs_Config_FunctionReturnMessage {
            get {
                return ResourceManager.GetString("Dialogs_Config_FunctionReturnMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Return value&gt; ähnelt.
        /// </summary>
        public static string Dialogs_Config_FunctionReturnWatermark {
            get {
                return ResourceManager.GetString("Dialogs_Config_FunctionReturnWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please enter a valid identifier. ähnelt.
        /// </summary>
        public static string Dialogs_IdentifierExpected {
            get {
                return ResourceManager.GetString("Dialogs_IdentifierExpected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die This field is mandatory. ähnelt.
        /// </summary>
        public static string Dialogs_MandatoryField {
            get {
                return ResourceManager.GetString("Dialogs_MandatoryField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die No ähnelt.
        /// </summary>
        public static string Dialogs_NoButton {
            get {
                return ResourceManager.GetString("Dialogs_NoButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OK ähnelt.
        /// </summary>
        public static string Dialogs_OKButton {
            get {
                return ResourceManager.GetString("Dialogs_OKButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name: ähnelt.
        /// </summary>
        public static string Dialogs_ProjectNameLabel {
            get {
                return ResourceManager.GetString("Dialogs_ProjectNameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Project name&gt; ähnelt.
        /// </summary>
        public static string Dialogs_ProjectNameWatermark {
            get {
                return ResourceManager.GetString("Dialogs_ProjectNameWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Runner: ähnelt.
        /// </summary>
        public static string Dialogs_ProjectRunner {
            get {
                return ResourceManager.GetString("Dialogs_ProjectRunner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Scripting engine: ähnelt.
        /// </summary>
        public static string Dialogs_ProjectScriptingEngine {
            get {
                return ResourceManager.GetString("Dialogs_ProjectScriptingEngine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please modify the basic settings of the project. ähnelt.
        /// </summary>
        public static string Dialogs_ProjectSettings {
            get {
                return ResourceManager.GetString("Dialogs_ProjectSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die must be greater than that ähnelt.
        /// </summary>
        public static string Dialogs_ValueMustBeGreaterThat {
            get {
                return ResourceManager.GetString("Dialogs_ValueMustBeGreaterThat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Yes ähnelt.
        /// </summary>
        public static string Dialogs_YesButton {
            get {
                return ResourceManager.GetString("Dialogs_YesButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Flow chart interpreter program files|*.fli ähnelt.
        /// </summary>
        public static string Other_ProjectFileFilter {
            get {
                return ResourceManager.GetString("Other_ProjectFileFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Add new board ähnelt.
        /// </summary>
        public static string ProjectMenuView_AddNewBoard {
            get {
                return ResourceManager.GetString("ProjectMenuView_AddNewBoard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change name ähnelt.
        /// </summary>
        public static string ProjectMenuView_ChangeName {
            get {
                return ResourceManager.GetString("ProjectMenuView_ChangeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pause ähnelt.
        /// </summary>
        public static string ProjectMenuView_Pause {
            get {
                return ResourceManager.GetString("ProjectMenuView_Pause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Run ähnelt.
        /// </summary>
        public static string ProjectMenuView_Run {
            get {
                return ResourceManager.GetString("ProjectMenuView_Run", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Start ähnelt.
        /// </summary>
        public static string ProjectMenuView_Start {
            get {
                return ResourceManager.GetString("ProjectMenuView_Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Step ähnelt.
        /// </summary>
        public static string ProjectMenuView_Step {
            get {
                return ResourceManager.GetString("ProjectMenuView_Step", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stop ähnelt.
        /// </summary>
        public static string ProjectMenuView_Stop {
            get {
                return ResourceManager.GetString("ProjectMenuView_Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wait for completion ähnelt.
        /// </summary>
        public static string ProjectMenuView_WaitForCompletion {
            get {
                return ResourceManager.GetString("ProjectMenuView_WaitForCompletion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;Project name&gt; ähnelt.
        /// </summary>
        public static string ProjectVM_ProjectNameLabel {
            get {
                return ResourceManager.GetString("ProjectVM_ProjectNameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please enter the name of the new project. ähnelt.
        /// </summary>
        public static string ProjectVM_ProjectNameMessage {
            get {
                return ResourceManager.GetString("ProjectVM_ProjectNameMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die New Project ähnelt.
        /// </summary>
        public static string ProjectVM_ProjectNameWatermark {
            get {
                return ResourceManager.GetString("ProjectVM_ProjectNameWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Add new project ähnelt.
        /// </summary>
        public static string ShellMenuView_AddNewProject {
            get {
                return ResourceManager.GetString("ShellMenuView_AddNewProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Open existing project ähnelt.
        /// </summary>
        public static string ShellMenuView_OpenExistingProject {
            get {
                return ResourceManager.GetString("ShellMenuView_OpenExistingProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Save project ähnelt.
        /// </summary>
        public static string ShellMenuView_SaveProject {
            get {
                return ResourceManager.GetString("ShellMenuView_SaveProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The project could not be loaded. ähnelt.
        /// </summary>
        public static string ShellVM_CannotLoadProject {
            get {
                return ResourceManager.GetString("ShellVM_CannotLoadProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The project could not be saved in the specified location. ähnelt.
        /// </summary>
        public static string ShellVM_CannotSaveProject {
            get {
                return ResourceManager.GetString("ShellVM_CannotSaveProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The specified project file is not a valid JalviNex project. ähnelt.
        /// </summary>
        public static string ShellVM_ProjectFileIsInvalid {
            get {
                return ResourceManager.GetString("ShellVM_ProjectFileIsInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The project file you wish to load is not a valid serialized project. ähnelt.
        /// </summary>
        public static string ShellVM_ProjectIsInvalid {
            get {
                return ResourceManager.GetString("ShellVM_ProjectIsInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The project was not saved. Save the project first. ähnelt.
        /// </summary>
        public static string ShellVM_ProjectNotSaved {
            get {
                return ResourceManager.GetString("ShellVM_ProjectNotSaved", resourceCulture);
            }
        }
    }
}
