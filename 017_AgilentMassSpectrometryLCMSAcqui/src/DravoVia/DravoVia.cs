/*
 * Holds the settings for one acquisition method: a description, a path, optional pre-run and
 * post-run script info, and an estimated sample runtime. The class is serializable and visible to
 * COM. Most property accessors run inside a traced try/catch/finally. Each such accessor records
 * entry and exit, logs any exception's message and rethrows it. Clone builds a new instance
 * through the constructor and copies every field across, so the two objects share the same script
 * info objects.
 */
#region Using

using System;           
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;

#endregion Using

#region TallalorVoy

namespace Agilent.MassSpectrometry.LCMSAcquisition.DravoVia
{
	/// <summary>
	/// Summary description for MethodInfo.
	/// </summary>
	
	[Serializable()]
	[Guid("0D46C69B-B55C-45fd-9D9B-D5554B4EA9F2")]
	[ComVisible(true)]
	public class DravoVia:
		IDravoVia,
		ICloneable
	{
        
		#region Data Member
		
		/// <summary>
		/// Starts as string.Empty rather than null, so a fresh instance never returns null here
		/// unless a caller assigns null.
		/// </summary>
		string m_methodDescription;
		string m_methodPath;
		/// <summary>
		/// Null after construction, meaning no script is set; the setters accept null as well.
		/// </summary>
		ITallalorVoyScriptInfo m_preRunScriptInfo;
		ITallalorVoyScriptInfo m_postRunScriptInfo;
        /// <summary>
        /// Defaults to 0.0, and no range or unit check is applied on assignment.
        /// </summary>
        double m_estSampleRuntime;
		#endregion Data Memeber

		#region Constructor

		/// <summary>
		/// The trace module is set before the Entry call, so the constructor's entry, exit and any
		/// exception message are all traced after that module name is in place.
		/// </summary>
		public DravoVia()		
		{
			try
			{

				TraceMe.TR_SET_MODULE("MethodInfo");
				
				TraceMe.Entry(Level.L1,"DravoVia::DravoVia");

				// Explicit defaults that the getters return until a setter runs.
				m_methodDescription = string.Empty;
				m_methodPath        = string.Empty;
				m_preRunScriptInfo  = null;
				m_postRunScriptInfo = null;
				m_estSampleRuntime  = 0.0;
			}
			catch(Exception ex)
			{
				// The bare throw rethrows the original exception with its stack trace after it is
				// logged; the finally block still records the exit.
				TraceMe.TracePrint(Level.L1,"","Exception:-" + ex.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(Level.L1,"DravoVia::DravoVia");
			}
		}
		 
		#endregion Constructor

		#region Public Implementation

		/// <summary>
		/// Method description
		/// </summary>
		public string MethodDescription
		{
			get
			{
				try
				{
					TraceMe.Entry(Level.L1,"DravoVia::get_MethodDescription");
					// The finally block runs after the return value is evaluated, so the exit
					// trace is written on every return.
					return m_methodDescription;
				}
				catch(Exception ex)
				{
					TraceMe.TracePrint(Level.L1,"","Exception:-" + ex.Message);
					throw;
				}
				finally
				{
					TraceMe.Exit(Level.L1,"DravoVia::get_MethodDescription");
				}
			}
			
			set
			{
				try
				{
					TraceMe.Entry(Level.L1,"DravoVia::set_MethodDescription");
					// Stores the value exactly as given, with no trimming or validation, so null
					// or empty strings pass through.
					m_methodDescription = value;
				}
				catch(Exception ex)
				{
					TraceMe.TracePrint(Level.L1,"","Exception:-" + ex.Message);
					throw;
				}
				finally
				{
					TraceMe.Exit(Level.L1,"DravoVia::set_MethodDescription");
				}
				
			}
	
		}

		/// <summary>
		/// Method Path
		/// </summary>
		public string MethodPath
		{
			
			get
			{
				try
				{
					TraceMe.Entry(Level.L1,"DravoVia::get_MethodPath");
					return m_methodPath;
				}
				catch(Exception ex)
				{
					TraceMe.TracePrint(Level.L1,"","Exception:-" + ex.Message);
					throw;
				}
				finally
				{
					TraceMe.Exit(Level.L1,"DravoVia::get_MethodPath");
				}
			}		
			
			set
			{
				try
				{
					TraceMe.Entry(Level.L1,"DravoVia::set_MethodPath");
					// The path is kept as an opaque string and is not checked for existence or
					// format here.
					m_methodPath = value;
				}
				catch(Exception ex)
				{
					TraceMe.TracePrint(Level.L1,"","Exception:-" + ex.Message);
					throw;
				}
				finally
				{
					TraceMe.Exit(Level.L1,"DravoVia::set_MethodPath");
				}
			}
		}

		/// <summary>
		/// Post Run Script Info
		/// </summary>
		public ITallalorVoyScriptInfo PostRunScriptInfo
		{			
			get
			{
				try
				{
					TraceMe.Entry(Level.L1,"DravoVia::get_PostRunScriptInfo");
					return m_postRunScriptInfo;
				}
				catch(Exception ex)
				{
					TraceMe.TracePrint(Level.L1,"","Exception:-" + ex.Message);
					throw;
				}
				finally
				{
					TraceMe.Exit(Level.L1,"DravoVia::get_PostRunScriptInfo");
				}
			}		
			
			set
			{
				try
				{
					TraceMe.Entry(Level.L1,"DravoVia::set_PostRunScriptInfo");
					// Stores the reference, not a copy, so changes made to the script info object
					// later are visible through this property.
					m_postRunScriptInfo = value;
				}
				catch(Exception ex)
				{
					TraceMe.TracePrint(Level.L1,"","Exception:-" + ex.Message);
					throw;
				}
				finally
				{
					TraceMe.Exit(Level.L1,"DravoVia::set_PostRunScriptInfo");
				}
			}			
		}

		/// <summary>
		/// Pre Run Script Info
		/// </summary>
		public ITallalorVoyScriptInfo PreRunScriptInfo
		{			
			get
			{
				try
				{
					TraceMe.Entry(Level.L1,"DravoVia::get_PreRunScriptInfo");
					return m_preRunScriptInfo;
				}
				catch(Exception ex)
				{
					TraceMe.TracePrint(Level.L1,"","Exception:-" + ex.Message);
					throw;
				}
				finally
				{
					TraceMe.Exit(Level.L1,"DravoVia::get_PreRunScriptInfo");
				}
			}		
			
			set
			{
				try
				{
					TraceMe.Entry(Level.L1,"DravoVia::set_PreRunScriptInfo");
					// Same reference semantics as PostRunScriptInfo; null clears the pre-run
					// script.
					m_preRunScriptInfo = value;
				}
				catch(Exception ex)
				{
					TraceMe.TracePrint(Level.L1,"","Exception:-" + ex.Message);
					throw;
				}
				finally
				{
					TraceMe.Exit(Level.L1,"DravoVia::set_PreRunScriptInfo");
				}
			}
		}

        /// <summary>
        /// Estimate Sample run time
        /// </summary>
        public double EstimateSampleRuntime
        {
            get
            {
                // Unlike the other properties, this one has no tracing and no try/catch wrapper.
                return m_estSampleRuntime;
            }
            set
            {
                m_estSampleRuntime = value;
            }
        }
		#endregion Public Implementation

        #region ICloneable Members

        /// <summary>
        /// Returns a shallow copy: strings and the double are copied by value, and both script info
        /// references point to the same objects as the source.
        /// </summary>
        public object Clone()
        {
            TraceMe.Entry(Level.L1,"DravoVia::Clone");
            // Typed as the interface because only IDravoVia members are set here; it is returned
            // as object to satisfy ICloneable.
            IDravoVia methodInfo = null;
            try
            {
                // Going through the constructor means its own entry and exit traces appear nested
                // inside this method's trace.
                methodInfo = new DravoVia();                
                methodInfo.MethodDescription = m_methodDescription;
                methodInfo.MethodPath        = m_methodPath;
                // Assigning through the interface setters records one traced entry and exit pair
                // per property on the new instance.
                methodInfo.PostRunScriptInfo = m_postRunScriptInfo;
                methodInfo.PreRunScriptInfo = m_preRunScriptInfo;
                methodInfo.EstimateSampleRuntime = m_estSampleRuntime;
            }
            catch(Exception ex)
            {
                TraceMe.TracePrint(Level.L1,"DravoVia::Clone","Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(Level.L1,"DravoVia::Clone");
            }
            // Reached only when no exception occurred, because the catch block always rethrows.
            return methodInfo;
        }

        #endregion
    }
}

#endregion TallalorVoy
