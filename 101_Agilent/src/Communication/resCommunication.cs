using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Agilent.Communication
{
	/// <summary>
	/// A class that backs resource strings of the communication layer.
	/// </summary>
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[DebuggerNonUserCode]
	internal class resCommunication
	{
		#region Private Data

		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		#endregion Private Data

		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="T:resCommunication"/> class.
		/// </summary>
		internal resCommunication()
		{
		}

		#endregion Construction

		#region Properties

		/// <summary>
		/// Gets the cached ResourceManager instance used by this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					ResourceManager temp = new ResourceManager("Agilent.Communication.resCommunication", typeof(resCommunication).Assembly);
					resourceMan = temp;
				}

				return resourceMan;
			}
		}

		/// <summary>
		/// Gets or sets the culture used for all resource lookups of this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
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

		internal static string DynamicWCFServiceManager_AsseblyLoadFailed
		{
			get
			{
				return ResourceManager.GetString("DynamicWCFServiceManager_AsseblyLoadFailed", resourceCulture);
			}
		}

		internal static string DynamicWCFServiceManager_IWCFProviderClassNotFound
		{
			get
			{
				return ResourceManager.GetString("DynamicWCFServiceManager_IWCFProviderClassNotFound", resourceCulture);
			}
		}

		internal static string DynamicWCFServiceManager_IWCFProviderCreationFailed
		{
			get
			{
				return ResourceManager.GetString("DynamicWCFServiceManager_IWCFProviderCreationFailed", resourceCulture);
			}
		}

		internal static string DynamicWCFServiceManager_IWCFProviderInvalid
		{
			get
			{
				return ResourceManager.GetString("DynamicWCFServiceManager_IWCFProviderInvalid", resourceCulture);
			}
		}

		internal static string DynamicWCFServiceManager_IWCFProviderNoMatchingConstructor
		{
			get
			{
				return ResourceManager.GetString("DynamicWCFServiceManager_IWCFProviderNoMatchingConstructor", resourceCulture);
			}
		}

		internal static string DynamicWCFServiceManager_IWCFServiceProviderNull
		{
			get
			{
				return ResourceManager.GetString("DynamicWCFServiceManager_IWCFServiceProviderNull", resourceCulture);
			}
		}

		internal static string DynamicWCFServiceManager_NullServiceProviderName
		{
			get
			{
				return ResourceManager.GetString("DynamicWCFServiceManager_NullServiceProviderName", resourceCulture);
			}
		}

		internal static string DynamicWCFServiceManager_ProviderAlreadyRegistered
		{
			get
			{
				return ResourceManager.GetString("DynamicWCFServiceManager_ProviderAlreadyRegistered", resourceCulture);
			}
		}

		internal static string DynamicWCFServiceManager_ServiceProviderAlreadyRegistered
		{
			get
			{
				return ResourceManager.GetString("DynamicWCFServiceManager_ServiceProviderAlreadyRegistered", resourceCulture);
			}
		}

		internal static string WCFServiceBase_ServiceNameNullOrEmpty
		{
			get
			{
				return ResourceManager.GetString("WCFServiceBase_ServiceNameNullOrEmpty", resourceCulture);
			}
		}

		internal static string WCFServiceBase_ServiceProviderNameEmpty
		{
			get
			{
				return ResourceManager.GetString("WCFServiceBase_ServiceProviderNameEmpty", resourceCulture);
			}
		}

		internal static string WCFServiceBase_ServiceProviderNameNullOrEmpty
		{
			get
			{
				return ResourceManager.GetString("WCFServiceBase_ServiceProviderNameNullOrEmpty", resourceCulture);
			}
		}

		#endregion Properties
	}
}
