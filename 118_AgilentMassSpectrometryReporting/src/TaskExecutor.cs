using System;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.Reporting
{
    /// <summary>
    /// Executes the specified method using trace-publish-trace pattern.
    /// </summary>
    internal static class TaskExecutor
    {
        #region Public Members

        /// <summary>
        /// Executes the specified method using trace-publish-trace pattern.
        /// </summary>
        /// <param name="taskMethod">Specified method to execute.</param>
        public static void TraceExecute(Action taskMethod)
        {
            // Entry, exception and exit traces all use the same name so a trace viewer can pair
            // them.
            TraceMe.Entry(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                taskMethod();
            }                
            catch (Exception ex)
            {
                // The exception is logged at level 1 and rethrown with throw, which keeps its
                // original stack trace.
                TraceMe.TracePrint(1, Utility.GetClassNameAndMethodName(taskMethod.Method), "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                // Exit is traced in finally, so it appears even when the task throws.
                TraceMe.Exit(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        /// <summary>
        /// Executes the specified method using trace-publish-trace pattern.
        /// </summary>
        /// <typeparam name="T">Type of the argument for the method to be executes.</typeparam>
        /// <param name="taskMethod">Specified method to execute.</param>
        /// <param name="arg">The argument to pass to the method.</param>
        public static void TraceExecute<T>(Action<T> taskMethod, T arg)
        {
            // This overload follows the same entry, error and exit sequence as the one without
            // arguments.
            TraceMe.Entry(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                taskMethod(arg);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, Utility.GetClassNameAndMethodName(taskMethod.Method), "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        /// <summary>
        /// Executes the specified method using trace-publish-trace pattern.
        /// </summary>
        /// <typeparam name="T1">Type of the first argument for the method to be executes.</typeparam>
        /// <typeparam name="T2">Type of the second argument for the method to be executes.</typeparam>
        /// <param name="taskMethod">Specified method to execute.</param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        public static void TraceExecute<T1, T2>(Action<T1, T2> taskMethod, T1 arg1, T2 arg2)
        {
            TraceMe.Entry(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                taskMethod(arg1, arg2);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, Utility.GetClassNameAndMethodName(taskMethod.Method), "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        /// <summary>
        /// Executes the specified method using trace-publish-trace pattern.
        /// </summary>
        /// <typeparam name="T1">Type of the first argument for the method to be executes.</typeparam>
        /// <typeparam name="T2">Type of the second argument for the method to be executes.</typeparam>
        /// <typeparam name="T3">Type of the third argument for the method to be executes.</typeparam>
        /// <param name="taskMethod">Specified method to execute.</param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        /// <param name="arg3">The third argument to pass to the method.</param>
        public static void TraceExecute<T1, T2, T3>(Action<T1, T2, T3> taskMethod, T1 arg1, T2 arg2, T3 arg3)
        {
            TraceMe.Entry(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                taskMethod(arg1, arg2, arg3);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, Utility.GetClassNameAndMethodName(taskMethod.Method), "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        /// <summary>
        /// Executes the specified method using trace-publish-trace pattern.
        /// </summary>
        /// <typeparam name="T1">Type of the first argument for the method to be executes.</typeparam>
        /// <typeparam name="T2">Type of the second argument for the method to be executes.</typeparam>
        /// <typeparam name="T3">Type of the third argument for the method to be executes.</typeparam>
        /// <typeparam name="T4">Type of the fourth argument for the method to be executes.</typeparam>
        /// <param name="taskMethod">Specified method to execute.</param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        /// <param name="arg3">The third argument to pass to the method.</param>
        /// <param name="arg4">The fourth argument to pass to the method.</param>
        public static void TraceExecute<T1, T2, T3, T4>(Action<T1, T2, T3, T4> taskMethod, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            TraceMe.Entry(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                taskMethod(arg1, arg2, arg3, arg4);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, Utility.GetClassNameAndMethodName(taskMethod.Method), "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        /// <summary>
        /// Executes the specified method using trace-publish-trace pattern.
        /// </summary>
        /// <typeparam name="TResult">Type of the return value of the method to be executed.</typeparam>
        /// <param name="taskMethod">Specified method to execute.</param>
        /// <returns>Result of the method.</returns>
        public static TResult TraceExecute<TResult>(Func<TResult> taskMethod)
        {
            TraceMe.Entry(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                // The return value passes through untouched; the finally block still traces exit
                // after the result is computed.
                return taskMethod();
            }                
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, Utility.GetClassNameAndMethodName(taskMethod.Method), "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        /// <summary>
        /// Executes the specified method using trace-publish-trace pattern.
        /// </summary>
        /// <typeparam name="T1">Type of the argument for the method to be executes.</typeparam>
        /// <typeparam name="TResult">Type of the return value of the method to be executed.</typeparam>
        /// <param name="taskMethod">Specified method to execute.</param>
        /// <param name="arg1">The argument to pass to the method.</param>
        /// <returns>Result of the method.</returns>
        public static TResult TraceExecute<T1, TResult>(Func<T1, TResult> taskMethod, T1 arg1)
        {
            TraceMe.Entry(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                // Used by the settings and path helpers, so every call there appears in the trace
                // under the wrapped method name.
                return taskMethod(arg1);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, Utility.GetClassNameAndMethodName(taskMethod.Method), "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        /// <summary>
        /// Executes the specified method using trace-publish-trace pattern.
        /// </summary>
        /// <typeparam name="T1">Type of the first argument for the method to be executes.</typeparam>
        /// <typeparam name="T2">Type of the second argument for the method to be executes.</typeparam>
        /// <typeparam name="TResult">Type of the return value of the method to be executed.</typeparam>
        /// <param name="taskMethod">Specified method to execute.</param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        /// <returns>Result of the method.</returns>
        public static TResult TraceExecute<T1, T2, TResult>(Func<T1, T2, TResult> taskMethod, T1 arg1, T2 arg2)
        {
            TraceMe.Entry(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                return taskMethod(arg1, arg2);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, Utility.GetClassNameAndMethodName(taskMethod.Method), "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        /// <summary>
        /// Executes the specified method using trace-publish-trace pattern.
        /// </summary>
        /// <typeparam name="T1">Type of the first argument for the method to be executes.</typeparam>
        /// <typeparam name="T2">Type of the second argument for the method to be executes.</typeparam>
        /// <typeparam name="T3">Type of the third argument for the method to be executes.</typeparam>
        /// <typeparam name="TResult">Type of the return value of the method to be executed.</typeparam>
        /// <param name="taskMethod">Specified method to execute.</param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        /// <param name="arg3">The third argument to pass to the method.</param>
        /// <returns>Result of the method.</returns>
        public static TResult TraceExecute<T1, T2, T3, TResult>(Func<T1, T2, T3, TResult> taskMethod, T1 arg1, T2 arg2, T3 arg3)
        {
            TraceMe.Entry(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                return taskMethod(arg1, arg2, arg3);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, Utility.GetClassNameAndMethodName(taskMethod.Method), "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        /// <summary>
        /// Executes the specified method using trace-publish-trace pattern.
        /// </summary>
        /// <typeparam name="T1">Type of the first argument for the method to be executes.</typeparam>
        /// <typeparam name="T2">Type of the second argument for the method to be executes.</typeparam>
        /// <typeparam name="T3">Type of the third argument for the method to be executes.</typeparam>
        /// <typeparam name="T4">Type of the third argument for the method to be executes.</typeparam>
        /// <typeparam name="TResult">Type of the return value of the method to be executed.</typeparam>
        /// <param name="taskMethod">Specified method to execute.</param>
        /// <param name="arg1">The first argument to pass to the method.</param>
        /// <param name="arg2">The second argument to pass to the method.</param>
        /// <param name="arg3">The third argument to pass to the method.</param>
        /// <param name="arg4">The fourth argument to pass to the method.</param>
        /// <returns>Result of the method.</returns>
        public static TResult TraceExecute<T1, T2, T3, T4, TResult>(Func<T1, T2, T3, T4, TResult> taskMethod, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            TraceMe.Entry(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                return taskMethod(arg1, arg2, arg3, arg4);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, Utility.GetClassNameAndMethodName(taskMethod.Method), "Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, Utility.GetClassNameAndMethodName(taskMethod.Method));
            }
        }
        #endregion Public Members

        #region Constants

        /// <summary>
        /// Specifies _TraceCategory name to perform the tracing.
        /// </summary>
        internal const string TraceKey = "Reporting";

        #endregion Constants

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the TaskExecutor class.
        /// </summary>
        static TaskExecutor()
        {
            //Setup trace module name
            TraceMe.TR_SET_MODULE(TraceKey);
        }
        #endregion Constructor
    }
}
