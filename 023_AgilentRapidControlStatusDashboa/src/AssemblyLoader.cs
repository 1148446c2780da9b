using System;
using System.Windows;
using System.Reflection;
using System.IO;

namespace Agilent.RapidControl.StatusDashboard
{
    /// <summary>
    /// Responsible for Loading the Specified Assembly
    /// </summary>
    internal class AssemblyLoader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyLoader"/> class.
        /// </summary>
        public AssemblyLoader()
        {
        }

        /// <summary>
        /// <para>
        /// Loads the .net assembly with the specified path.
        /// </para>
        /// <para>
        /// If the assembly is not found next to the executing assembly, loading is retried
        /// relative to the root path.
        /// </para>
        /// </summary>
        /// <param name="assemblyName">Assembly Name.</param>
        /// <returns>Assembly.</returns>
        public Assembly Load(string assemblyName)
        {
            try
            {

                // Resolves the name against the folder of this assembly rather than the process
                // working directory, so a plug-in deployed beside the dashboard is found wherever
                // the host was started.
                return Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), assemblyName));
            }
            catch (global::System.IO.FileNotFoundException)
            {
                // Only a missing file reaches this fallback; a file that exists but fails to load
                // still throws to the caller.
                string path = string.Empty;
                if (!path.EndsWith(@"\"))
                {
                    path = path + @"\";
                }
                path = path + assemblyName;
                return Assembly.LoadFrom(path);
            }
        }

        /// <summary>
        /// Instantiates the object based on the AssemblyName and Class Name specified
        /// </summary>
        /// <param name="assemblyFullName">Assembly Name.</param>
        /// <param name="className">name of the class object.</param>
        /// <param name="args">Arguments to be passed for constructor creation(if any).</param>
        /// <returns>Instantiated object if successfully created; otherwise Null</returns>
        internal object InstantiateObject(string assemblyFullName, string className, object[] args)
        {
            Assembly assembly = Load(assemblyFullName);
            if (assembly == null)
            {
                MessageBox.Show(string.Format("Failed to load {0}", assemblyFullName));
                return null;
            }
            else
            {
                return InstantiateObject(assembly, className, args);

            }
        }

        /// <summary>
        /// Instantiates the specified object.
        /// </summary>
        /// <param name="assembly">Assembly Object</param>
        /// <param name="className">name of the class object.</param>
        /// <param name="args">Arguments to be passed for constructor creation(if any).</param>
        /// <returns>Instantiated object if successfully created; otherwise Null</returns>
        private object InstantiateObject(Assembly assembly, string className, object[] args)
        {
            try
            {
                // CreateInstance returns null instead of throwing when no type named className
                // exists, so callers must handle a null result. The name match is case-sensitive.
                return assembly.CreateInstance(
                    className,
                    false,
                    BindingFlags.CreateInstance,
                    null,
                    args,
                    null,
                    null);
            }
            catch (Exception exception)
            {
                // The exception is logged and then rethrown with throw; so the caller still sees
                // the original stack trace.
                Agilent.Shared.CustomEnterpriseLogging.CustomLogger.AddExceptionLog(exception);
                throw;
            }
        }

    }
}
