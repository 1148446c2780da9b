// The part's string resources (Resource.resx beside this file), read by name.
namespace Agilent.MassSpectrometry.LCMSAcquisition.SamplePositionValidator.Properties
{
    using System.Globalization;
    using System.Resources;

    internal class Resource
    {
        static ResourceManager resourceMan;
        static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Agilent.MassSpectrometry.LCMSAcquisition.SamplePositionValidator.Properties.Resource", typeof(Resource).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Error_MethodOrProperty_Call_Before_Initialization
        {
            get { return ResourceManager.GetString("Error_MethodOrProperty_Call_Before_Initialization", resourceCulture); }
        }

        internal static string Error_Sampler_Not_Configured
        {
            get { return ResourceManager.GetString("Error_Sampler_Not_Configured", resourceCulture); }
        }

        internal static string Error_UnsupportedProcessIF
        {
            get { return ResourceManager.GetString("Error_UnsupportedProcessIF", resourceCulture); }
        }

        internal static string Msg_SamplePositionInvalid
        {
            get { return ResourceManager.GetString("Msg_SamplePositionInvalid", resourceCulture); }
        }

        internal static string Msg_SamplePositionNullOrEmpty
        {
            get { return ResourceManager.GetString("Msg_SamplePositionNullOrEmpty", resourceCulture); }
        }

        internal static string Msg_Sampler_InjectionVolumeInvalid
        {
            get { return ResourceManager.GetString("Msg_Sampler_InjectionVolumeInvalid", resourceCulture); }
        }

        internal static string Msg_VialVolumeNullOrEmpty
        {
            get { return ResourceManager.GetString("Msg_VialVolumeNullOrEmpty", resourceCulture); }
        }

        internal static string Msg_VialVolumeShouldBeNumeric
        {
            get { return ResourceManager.GetString("Msg_VialVolumeShouldBeNumeric", resourceCulture); }
        }
    }
}
