/*
 * Wraps calls to a passed delegate with trace output, so a single call logs where a task starts,
 * fails and ends. Every overload follows the same steps and differs only in argument count and
 * whether a result is returned. An Entry record is written before the delegate runs. If it throws,
 * an ERROR record with the exception message is written and the same exception is rethrown. An
 * Exit record is written in every case. The static constructor sets the trace module once, before
 * any overload first runs.
 */
using System;
using System.Reflection;

using Agilent.MassSpectrometry.LCMSAcquisition.SyvaTiaTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelriTra.Actual
{
    static class TaskExecutor
    {
        /// <summary>
        /// Runs once, before the first call to any TraceExecute overload, so every record they
        /// write comes after the module has been set.
        /// </summary>
        static TaskExecutor()
        {
            TraceMe.TR_SET_MODULE("Actuals");
        }

        /// <summary>
        /// Builds the trace label from the declaring type's short name, a space, and
        /// MethodBase.ToString(), which gives return type, name and parameter types; e.g.
        /// Start(int) on a class Pump gives "Pump Void Start(Int32)".
        /// </summary>
        static string GetClassNameAndMethodName(MethodBase method)
        {
            return method.DeclaringType.Name + " " + method.ToString();
        }

        /// <summary>
        /// Overload for a delegate with no arguments and no result; the other overloads repeat its
        /// pattern.
        /// </summary>
        public static void TraceExecute(Action taskMethod)
        {
            // Written before the call at INTERNAL level, so it appears even when the delegate
            // throws at once.
            TraceMe.Entry(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                taskMethod();
            }
            catch (Exception e)
            {
                // Only the exception's message is logged, not its type or stack trace; the label
                // is rebuilt here rather than reused from the Entry call.
                TraceMe.TracePrint(TraceLevel.ERROR, GetClassNameAndMethodName(taskMethod.Method), "Exception: " + e.Message);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the failure exactly as if no wrapper were there.
                throw;
            }
            finally
            {
                // In finally, so Exit pairs with Entry on both success and failure; on failure it
                // follows the ERROR record.
                TraceMe.Exit(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        /// <summary>
        /// Passes the argument through unchanged; the generic parameter lets callers avoid a
        /// closure for a single value.
        /// </summary>
        public static void TraceExecute<T>(Action<T> taskMethod, T arg)
        {
            TraceMe.Entry(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                taskMethod(arg);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, GetClassNameAndMethodName(taskMethod.Method), "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        /// <summary>
        /// Arguments are forwarded in the order given.
        /// </summary>
        public static void TraceExecute<T1, T2>(Action<T1, T2> taskMethod, T1 arg1, T2 arg2)
        {
            TraceMe.Entry(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                taskMethod(arg1, arg2);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, GetClassNameAndMethodName(taskMethod.Method), "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        public static void TraceExecute<T1, T2, T3>(Action<T1, T2, T3> taskMethod, T1 arg1, T2 arg2, T3 arg3)
        {
            TraceMe.Entry(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                taskMethod(arg1, arg2, arg3);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, GetClassNameAndMethodName(taskMethod.Method), "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        /// <summary>
        /// The Action overloads end at four arguments; a task taking more needs another overload or
        /// a wrapping lambda.
        /// </summary>
        public static void TraceExecute<T1, T2, T3, T4>(Action<T1, T2, T3, T4> taskMethod, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            TraceMe.Entry(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                taskMethod(arg1, arg2, arg3, arg4);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, GetClassNameAndMethodName(taskMethod.Method), "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        /// <summary>
        /// Func overloads return the delegate's result unchanged.
        /// </summary>
        public static TResult TraceExecute<TResult>(Func<TResult> taskMethod)
        {
            TraceMe.Entry(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                // The result is computed before finally runs, so Exit is logged after the task
                // finishes but before the caller receives the value.
                return taskMethod();
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, GetClassNameAndMethodName(taskMethod.Method), "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        /// <summary>
        /// One-argument form of the returning overload; tracing is the same as for Action.
        /// </summary>
        public static TResult TraceExecute<T1, TResult>(Func<T1, TResult> taskMethod, T1 arg1)
        {
            TraceMe.Entry(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                return taskMethod(arg1);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, GetClassNameAndMethodName(taskMethod.Method), "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            }
        }


        /// <summary>
        /// Two-argument form; arguments are forwarded in order.
        /// </summary>
        public static TResult TraceExecute<T1, T2, TResult>(Func<T1, T2, TResult> taskMethod, T1 arg1, T2 arg2)
        {
            TraceMe.Entry(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                return taskMethod(arg1, arg2);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, GetClassNameAndMethodName(taskMethod.Method), "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        /// <summary>
        /// Three-argument form.
        /// </summary>
        public static TResult TraceExecute<T1, T2, T3, TResult>(Func<T1, T2, T3, TResult> taskMethod, T1 arg1, T2 arg2, T3 arg3)
        {
            TraceMe.Entry(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                return taskMethod(arg1, arg2, arg3);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, GetClassNameAndMethodName(taskMethod.Method), "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            }
        }

        /// <summary>
        /// Largest returning form, matching the four-argument Action limit.
        /// </summary>
        public static TResult TraceExecute<T1, T2, T3, T4, TResult>(Func<T1, T2, T3, T4, TResult> taskMethod, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            TraceMe.Entry(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            try
            {
                return taskMethod(arg1, arg2, arg3, arg4);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceLevel.ERROR, GetClassNameAndMethodName(taskMethod.Method), "Exception: " + e.Message);
                // As in the Action overloads, no value is returned on failure; the exception
                // reaches the caller after ERROR and, through finally, Exit are written.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.INTERNAL, GetClassNameAndMethodName(taskMethod.Method));
            }
        }
    }
}
