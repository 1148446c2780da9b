namespace Agilent.MassSpectrometry.LCMSAcquisition.FenroMex
{
    using System;
    using System.Runtime.InteropServices;
    using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;

    /// <summary>
    /// Describes a method file together with the scripts run before and after each sample.
    /// </summary>
    [ComVisible(true), Guid("DA394166-6F70-4823-9EE3-2F85FB0A0927")]
    public interface IDravoVia
    {
        /// <summary>
        /// Gets or sets script info on prerun operation
        /// </summary>
        ITallalorVoyScriptInfo PreRunScriptInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets script info on postrun operation
        /// </summary>
        ITallalorVoyScriptInfo PostRunScriptInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets method description
        /// </summary>
        string MethodDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets method path
        /// </summary>
        string MethodPath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets estimate run time per sample (e.g in min)
        /// </summary>
        double EstimateSampleRuntime
        {
            // No unit is enforced by the interface; the comment above gives minutes only as an
            // example.
            get;
            set;
        }
    }

    /// <summary>
    /// Names one script procedure by engine, project, module and procedure; InParameter carries its
    /// inputs as a single string.
    /// </summary>
    [ComVisible(true), Guid("AF80527D-66B4-4483-BA77-55523A885E0F")]
    public interface ITallalorVoyScriptInfo
    {
        /// <summary>
        /// Gets or sets the script engine name
        /// </summary>
        string EngineName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the script project name
        /// </summary>
        string ProjectName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the script module name
        /// </summary>
        string ModuleName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the script procedure name
        /// </summary>
        string ProcedureName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the script procedure input parameters
        /// </summary>
        string InParameter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the script info string for displaying
        /// </summary>
        string DisplayString
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Returned by ITallalorVoyContextInfo.GetActionInfo for one action id.
    /// </summary>
    [ComVisible(true), Guid("ABEDB714-A41D-4ff9-AC86-49917EFCA241")]
    public interface IContextActionInfo
    {
        /// <summary>
        /// Gets or sets the actived action id
        /// </summary>
        string ActionID
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates if the operation requiring async unlock.
        /// </summary>
        bool IsASynchronous
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the action owner id (generally pane id)
        /// </summary>
        string OwnerID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the action context (conext id)
        /// </summary>
        string ContextID
        {
            get;
            set;
        }
    }

    /// <summary>
    /// This GUID differs from the IMenuInfo GUID only in its last digit, so the two must not be
    /// confused when registering or querying.
    /// </summary>
    [ComVisible(true), Guid("A065F3C7-DB28-49de-B78F-984E7C2D9FE8")]
    public interface ITallalorVoyContextInfo
    {
        /// <summary>
        /// Gets the context Name.
        /// </summary>
        string Name
        {
            // Name, DisplayName, AllowedAction and SupportedPanes are read-only to callers; only
            // the compliance and security objects can be replaced.
            get;
        }

        /// <summary>
        /// Gets the string/name for displaying purpose.
        /// </summary>
        string DisplayName
        {
            get;
        }

        /// <summary>
        /// Gets the list of allowed actions under the context.
        /// </summary>
        string[] AllowedAction
        {
            get;
        }

        /// <summary>
        /// Gets the complete list of Panes supporting the context.
        /// </summary>
        string[] SupportedPanes
        {
            get;
        }

        /// <summary>
        /// Gets or sets the Compliance object.
        /// </summary>
        object ComplianceObject
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Security object.
        /// </summary>
        object SecurityObject
        {
            get;
            set;
        }

        /// <summary>
        /// Determines if an action can be performed in the current context.
        /// </summary>
        /// <param name="actionName">Specifies the action string.</param>
        /// <param name="strReason">Specifies the reason why the action cannot be executed.</param>
        /// <returns>True if the action can be performed.</returns>
        bool CanExecuteAction(string actionName,out string strReason);

        /// <summary>
        /// Retrieves the context action information for a given action Id.
        /// </summary>
        /// <param name="actionID">Specifies the action string.</param>
        /// <returns>IContextActionInfo object matching the action.</returns>
        IContextActionInfo GetActionInfo(string actionID);

        /// <summary>
        /// Determines if an action is allowed in the engine's context. 
        /// </summary>
        /// <param name="actionId">Specifies the action string.</param>
        /// <returns>True if the actionId is allowed in the context.</returns>
        bool IsAllowedAction(string actionId);

        /// <summary>
        /// Determines if a pane is allowed to execute commands in the engine's context. 
        /// </summary>
        /// <param name="paneId">Specifies the pane Id string.</param>
        /// <returns>True if the pane is allowed in the context.</returns>
        bool IsAllowedPane(string paneId);
    }

    /// <summary>
    /// Implemented by an engine whose context the console switches; ReadyToSwitch is called with
    /// the next context before SetContext.
    /// </summary>
    [ComVisible(true), Guid("D475E0A5-3D85-4cec-89C3-950BA4B842EB")]
    public interface ITallalorVoyContext
    {
        /// <summary>
        /// Sets the engine's current context.
        /// </summary>
        /// <param name="ContextInfo"> Specifies the engine's context to be set.</param>
        void SetContext(ITallalorVoyContextInfo ContextInfo);

        /// <summary>
        /// Determines if the engine is ready to switch contexts.
        /// </summary>
        /// <param name="pNextContextInfo">The ITallalorVoyContextInfo to switch to.</param>
        /// <param name="Ready">Out parameter indicating that the engine is ready.</param>
        /// <param name="Reason">Out parameter indicating that the reason of not ready.</param>
        /// <returns>A boolean value indicating if the engine works asynchronously</returns>
        bool ReadyToSwitch(ITallalorVoyContextInfo pNextContextInfo, out bool Ready, out string Reason);
    }

    /// <summary>
    /// Kept apart from ITallalorVoyConsolePane so the events can be exposed as a separate COM event
    /// interface.
    /// </summary>
    [ComVisible(true), Guid("6DC24152-98F3-4da4-B304-2B36A140EB9F")]
    public interface ITallalorVoyConsolePaneEvents
    {
        /// <summary>
        /// CommandExecutionCompleted event to allow console send command execution info back to pane.
        /// </summary>
        event PaneCommandEventHandler CommandExecutionCompleted;

        /// <summary>
        /// PaneNotifyDataChanged event
        /// </summary>
        event PaneToConsoleEventHandler NotifyPaneDataChanged;
    }

    /// <summary>
    /// Contract each plug-in pane implements for the console.
    /// </summary>
    [ComVisible(true), Guid("C60442CE-B518-4f69-9567-1F2307FC632D")]
    public interface ITallalorVoyConsolePane
    {
        /// <summary>
        /// Execute a command synchronously
        /// </summary>
        /// <param name="command">Specifies the command string.</param>
        /// <param name="parameters">Specifies the command parameters.</param>
        /// <param name="result">Specifies the command result.</param>
        /// <param name="errMsg">Specifies the error message if the command failed.</param>
        /// <returns>True if the command executed succesfully</returns>
        bool ExecuteCommand(string command, object[] parameters, out object result, out string errMsg);

        /// <summary>
        /// Execute a command asynchronously
        /// </summary>
        /// <param name="command">Specifies the command string.</param>
        /// <param name="parameters">Specifies the command parameters.</param>
        /// <param name="errMsg">Specifies the error message if the command failed.</param>
        /// <returns>True if the command executed succesfully</returns>
        bool ExecuteCommandAsynchronously(string command, object[] parameters, out string errMsg);

        /// <summary>
        /// Get pane defined dynamic menu name
        /// </summary>
        /// <param name="mainMenu">Specifies the main menu name.</param>
        void GetDynamicMenuName(out string mainMenu);

        /// <summary>
        /// Get current pane menu info
        /// </summary>
        /// <param name="menuItems">Array of IMenuInfo items that constitute the menu bar for the pane.</param>
        void GetCurrentMenu(out IMenuInfo[] menuItems);

        /// <summary>
        /// Perform pane specific closing operation.
        /// </summary>
        /// <returns>True(default) if the closing task is completed</returns>
        bool PerformClosingOperations();

        /// <summary>
        /// Close Pane
        /// </summary>
        void ClosePane();

        /// <summary>
        /// Initialize the Console pane.
        /// </summary>
        /// <param name="initOptions"> Initialization options to create the console pane with.</param>
        void Init(ITallalorVoyInitOptions initOptions);

        /// <summary>
        /// Set pane readonly mode
        /// </summary>
        /// <param name="readonlyMode">Specifies to set the readonly mode</param>
        void SetReadonlyMode(bool readonlyMode);

        /// <summary>
        /// Gets or sets pane id
        /// </summary>
        string PaneID
        {
            // Compared with the entries of ITallalorVoyContextInfo.SupportedPanes and passed to
            // IsAllowedPane.
            get;
            set;
        }

        /// <summary>
        /// PerformLoadingOperations
        /// </summary>
        /// <param name="loadOptions">Initialization options to reload the console pane with</param>
        void PerformLoadingOperations(ILoadOptions loadOptions);
    }
}
