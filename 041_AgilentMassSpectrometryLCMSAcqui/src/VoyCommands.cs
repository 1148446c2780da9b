namespace Agilent.MassSpectrometry.LCMSAcquisition.FenroMex
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Delegate for NotifyPaneDataChanged event on the ITallalorVoyConsolePaneEvents interface.
    /// </summary>
    public delegate void PaneToConsoleEventHandler(string PaneID, string EventID, object ParamList);

    /// <summary>
    /// Delegate for CommandExecutionCompleted event on the ITallalorVoyConsolePaneEvents interface.
    /// </summary>
    public delegate void PaneCommandEventHandler(string command, bool status, object result, string errMsg);

    /// <summary>
    /// Delegate for RequestExecution event on the IVoyCommand interface.
    /// </summary>
    public delegate bool CommandRequestHandler(IVoyCommandInfo commnadInfo, out string reason);

    /// <summary>
    /// Voyager command execution state enumeration.
    /// </summary>
    public enum ExecutionState
    {
        /// <summary>
        /// Indicates that the command execution has started.
        /// </summary>
        Started,
        /// <summary>
        /// Indicates that the command execution has completed.
        /// </summary>
        Completed,
        // The names the sample pane (074) gives the same two states, and the states only it reports.
        EXECUTION_STARTING = Started,
        COMMAND_STATE_EXEC = Started,
        EXECUTION_COMPLETED = Completed,
        COMMAND_STATE_READY = Completed,
        InProgress,
        NotExecuting,
        Error
    }

    /// <summary>
    /// Delegate for ExecutionStateChanged event on the IVoyCommand interface.
    /// </summary>
    public delegate void ExecutionStateHandler(IVoyCommandInfo commnadInfo, IVoyCommandState commnadState);

    /// <summary>
    /// Voyager command interface.
    /// </summary>
    [ComVisible(true), Guid("6A57060F-6A16-4045-ACED-F0BBE40E330E")]
    public interface IVoyCommand
    {
        /// <summary>
        /// Determines if the command can be executed.
        /// </summary>
        /// <param name="commandInfo">Specifies the command information.</param>
        /// <param name="reason">Specifies the reason why the command cannot be executed.</param>
        /// <returns>True if the command can be executed.</returns>
        bool CanExecute(IVoyCommandInfo commandInfo, out string reason);

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="commandInfo">Specifies the command information.</param>
        /// <param name="executeAsynchronously">True to execute the command asynchronously.</param>
        /// <param name="reason">Specifies the reason why the command cannot be executed.</param>
        void Execute(IVoyCommandInfo commandInfo, bool executeAsynchronously, out string reason);

        /// <summary>
        /// Notifies Voyager of the state of the execution of the command.
        /// </summary>
        /// <param name="commandInfo">Specifies the command information.</param>
        /// <param name="commandState">Specifies the command execution state.</param>
        void NotifyExecutionState(IVoyCommandInfo commandInfo, IVoyCommandState commandState);

        /// <summary>
        /// Occurs when the command execution has been requested by the pane.
        /// </summary>
        event CommandRequestHandler RequestExecution;

        /// <summary>
        /// Occurs when the pane needs to determine if the command can be executed or not.
        /// </summary>
        event CommandRequestHandler QueryCanExecute;

        /// <summary>
        /// Occurs when if the state of execution of the command has changed (ie. has completed.).
        /// </summary>
        event ExecutionStateHandler ExecutionStateChanged;
    }

    /// <summary>
    /// Voyager instrument mode enumeration
    /// </summary>
    [Guid("6E7847B5-2987-432c-9B1C-41F799EC2D5B"), ComVisible(true)]
    public enum InstrumentMode
    {
        /// <summary>
        /// Value 2 is not defined; Virtual is 3, so code casting integers to this enum must not
        /// assume contiguous values.
        /// </summary>
        Online = 0,
        Offline = 1,
        Virtual = 3
    }

    /// <summary>
    /// Voyager command information parameters interface.
    /// </summary>
    [ComVisible(true)]
    [Guid("CA14AA48-89DA-4bd8-B754-AC971DAAA272")]
    public interface IVoyCommandInfo
    {
        /// <summary>
        /// Gets or sets the command Id.
        /// </summary>
        string CommandID
        {
            // Used together with the other members of this interface as the argument to
            // CanExecute, Execute and the command events.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the command owner name.
        /// </summary>
        string CommandOwner
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the parameters required to execute the command.
        /// </summary>
        object[] Parameters
        {
            // Declared as object[] so COM clients see a variant array; elements may be of any
            // type.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the requester.
        /// </summary>
        string Requester
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Voyager command state information interface.
    /// </summary>
    [ComVisible(true)]
    [Guid("80FAB973-AB0D-4008-B70B-A1E8B72EAD04")]
    public interface IVoyCommandState
    {
        /// <summary>
        /// Gets or sets the error information.
        /// </summary>
        string ErrorInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the state of the command execution state.
        /// </summary>
        ExecutionState ExecutionState
        {
            // Only Started and Completed exist, so progress between them is reported through
            // PercentCompleted.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the percent completed value.
        /// </summary>
        double PercentCompleted
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        object Result
        {
            get;
            set;
        }
    }
}
