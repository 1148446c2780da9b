using Agilent.DriverBase.DriverLibrary;
using Agilent.LCDrivers.LCBaseBO;
using System.Xml.Schema;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
   /// <summary>
   /// Schema resolution engine for ChipCube method data
   /// </summary>
   public sealed class ChipCubeMethodResolutionEngine : SchemaResolutionEngineBase
   {
      /// <summary>Helper to get properly initialized xml schema set</summary>
      static XmlSchemaSet CurrentSchema
      {
         get 
         {
            // The schema set is rebuilt each time this property is read. The constructor reads it
            // once per engine instance.
            return XmlUtil.GetSchemaSet(ResourceHierarchy.GetXmlSchemaResources(), CurrentXmlSchemaResources.CHIPCUBEMETHOD_XSD); ;
         }
      }
      public ChipCubeMethodResolutionEngine()
          : base(CurrentSchema)
      {

      }

      /// <summary>Per design, returns null because we don't need migration for this schema</summary>
      protected override SchemaResolutionStepBase GetStep(string version)
      {
         // Returning null means no migration step exists for any version, so method data is only
         // checked against the current schema.
         return null;
      }
   }
}
