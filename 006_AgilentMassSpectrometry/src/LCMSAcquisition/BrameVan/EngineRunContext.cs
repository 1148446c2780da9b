using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
  /// <summary>
  /// Run context used by the engine core; it keeps the sample info as a single xml string.
  /// </summary>
  class EngineRunContext: RunContext
  {
      /// <summary>
      /// The sample info XML is stored through the base RunContext property.
      /// </summary>
      public EngineRunContext(string sampleInfoXml)
      {
          SetSampleInfoXml(sampleInfoXml);
      }

      public void SetSampleInfoXml(string sampleInfoXml)
      {
          base.SampleInfoXml = sampleInfoXml;
      }
  }
}
