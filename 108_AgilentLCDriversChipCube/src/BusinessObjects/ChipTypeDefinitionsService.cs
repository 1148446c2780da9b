/*
 * Keeps an in-memory set of chip type definitions backed by the machine-wide driver storage entry
 * "ChipTypeUserDefinitions". The set is loaded lazily on the first read of ChipTypes, and its
 * ObjectChanged notifications are re-raised as ChipTypesChanged. Save writes the serialized set
 * back using the version number returned by a store-mode Request, then unlocks the entry. The
 * import methods read definitions from files or an XML string and merge them into a collection the
 * caller passes in, replacing entries that share a chip id.
 */
using Agilent.DriverBase.DriverBaseBO;
using System;
using System.Collections.Generic;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
   public class ChipTypeDefinitionsService : IChipTypeDefinitionsService
   {
      private readonly IDriverStorageService m_driverStorage;
      /// <summary>
      /// Null until ChipTypesBO is first read; Reload and Load depend on this to tell whether
      /// loading has happened.
      /// </summary>
      private       ChipTypeDefinitionsBO        m_chipTypesBO;

      public ChipTypeDefinitionsService(IDriverStorageService driverStorage)
      {
         this.m_driverStorage = driverStorage;
      }


      #region IChipTypeDefinitionService implementation

      public event EventHandler ChipTypesChanged;

      /// <summary>
      /// Loads Chip types from database.
      /// </summary>
      public void Reload()
      {
         // Before the first access nothing is loaded, so nothing is reloaded; the lazy getter
         // loads the data when it is first needed.
         if (null != this.m_chipTypesBO)
         {
            this.Load();
         }

      }

      private ChipTypeDefinitionsBO ChipTypesBO
      {
         get
         {
            if (null == this.m_chipTypesBO)
            {
               this.m_chipTypesBO = new ChipTypeDefinitionsBO();
               // The handler is attached only once, when the object is created; Load then runs
               // with the collection wrapped in an ObjectChangedLock.
               this.m_chipTypesBO.ChipTypes.ObjectChanged += ChipTypes_ObjectChanged;

               this.Load();
            }

            return this.m_chipTypesBO;
         }
      }

      private void ChipTypes_ObjectChanged(object sender, EventArgs e)
      {
         if (null != ChipTypesChanged)
         {
            this.ChipTypesChanged(this, EventArgs.Empty);
         }
      }

      public ChipTypeDefinitions ChipTypes
      {
         get { return this.ChipTypesBO.ChipTypes; }
      }

      /// <summary>
      /// Uses the field directly, so m_chipTypesBO must already be set; the only callers are the
      /// lazy getter and Reload after its null check. If Request throws, the exception propagates,
      /// because only deserialization sits inside the try.
      /// </summary>
      private void Load()
      {
         using (new ObjectChangedLock(this.m_chipTypesBO.ChipTypes))
         {
            int versionNumber;
            string chipTypesXmlString;
            this.m_driverStorage.Request("ChipTypeUserDefinitions", DriverDataMode.RequestReadOnly, DriverDataScope.RequestMachineWide, out versionNumber, out chipTypesXmlString);

            try
            {
               if (!string.IsNullOrEmpty(chipTypesXmlString))
               {
                  this.m_chipTypesBO.DeserializeCurrentChipTypes(chipTypesXmlString);
               }
               else
               {
                  this.m_chipTypesBO.SetDefaults();
               }
            }
            catch
            {
               // Malformed or unreadable XML falls back to the defaults, just as empty or missing
               // data does.
               this.m_chipTypesBO.SetDefaults();
            }
         }
      }

      public bool Save()
      {
         try
         {
            string xmlStr = this.ChipTypesBO.SerializeCurrentChipTypes();

            // Starts at -1 so the finally block has a value to pass to Unlock if Request throws.
            int versionNumber = -1;
            try
            {
               string s;
               this.m_driverStorage.Request("ChipTypeUserDefinitions", DriverDataMode.Store, DriverDataScope.RequestMachineWide, out versionNumber, out s);
               this.m_driverStorage.Store("ChipTypeUserDefinitions", xmlStr, versionNumber, DriverDataMode.Store, DriverDataScope.RequestMachineWide);
            }
            finally
            {
               // The unlock runs whether Store succeeds or throws.
               this.m_driverStorage.Unlock("ChipTypeUserDefinitions", versionNumber, DriverDataMode.Store, DriverDataScope.RequestMachineWide);
            }

            return true;
         }
         catch
         {
            // Any exception from serialization, Request, Store or Unlock becomes a false result.
            return false;
         }
      }

      public void ExportXml(IEnumerable<IChipTypeDefinition> chips, string xmlChipFile)
      {
         ChipTypeDefinitions exportChipList = new ChipTypeDefinitions();
         // The foreach casts each element to ChipTypeDefinitionType, so an IChipTypeDefinition of
         // another concrete type throws InvalidCastException.
         foreach (ChipTypeDefinitionType chip in chips)
         {
            exportChipList.ChipTypeArray.Add(chip);
         }
         ChipTypesBO.Export(exportChipList, xmlChipFile);
      }

      public ChipTypeDefinitions ImportXmlFiles(ChipTypeDefinitions chipTypesCurrent, string newChipTypesFileNames)
      {
         // chipTypesCurrent is changed in place; only the newly read definitions are returned.
         ChipTypeDefinitions newChipTypes = this.Deserialize(newChipTypesFileNames);
         this.Import(chipTypesCurrent, newChipTypes.ChipTypeArray);
         return newChipTypes;
      }

      public ChipTypeDefinitions ImportXml(ChipTypeDefinitions chipTypesCurrent, string newChipTypeXml)
      {
         ChipTypeDefinitions newChipTypes = this.DeserializeXml(newChipTypeXml);
         this.Import(chipTypesCurrent, newChipTypes.ChipTypeArray);
         return newChipTypes;
      }

      /// <summary>
      /// Searches for existing chipTypes by chipId and replaces old entries with new ones. Also adds the newChipTypes.
      /// </summary>
      public void Import(ChipTypeDefinitions chipTypesCurrent, IEnumerable<ChipTypeDefinitionType> newChipTypes)
      {
         if (null == chipTypesCurrent)
         {
            throw new ArgumentException("chipTypesCurrent is not allowed to be null");
         }

         // The map is built before any new entries are added, so new entries are matched only
         // against the existing ones. A later duplicate ChipId overwrites an earlier one, and a
         // null ChipId throws.
         Dictionary<string, ChipTypeDefinitionType> keyValue
            = new Dictionary<string, ChipTypeDefinitionType>();
         foreach (ChipTypeDefinitionType type in chipTypesCurrent.ChipTypeArray)
         {
            keyValue[type.ChipId] = type;
         }

         List<ChipTypeDefinitionType> removeTypes = new List<ChipTypeDefinitionType>();
         foreach (ChipTypeDefinitionType type in newChipTypes)
         {
            // This loop matches chip ids exactly as ContainsKey would.
            foreach (string id in keyValue.Keys)
            {
               if (id == type.ChipId)
               {
                  removeTypes.Add(keyValue[type.ChipId]);
                  break;
               }
            }

            // Every new type is appended, whether or not it matched an existing entry. Example:
            // the current list holds A with id "X", and the new list holds B with "X" and C with
            // "Y". A is marked for removal, B and C are appended, and the result is B, C.
            chipTypesCurrent.ChipTypeArray.Add(type);
         }

         // Removal is deferred until all additions are done. Each marked entry is an existing
         // instance, so the newly added entries with the same id stay.
         foreach (ChipTypeDefinitionType type in removeTypes)
         {
            chipTypesCurrent.ChipTypeArray.Remove(type);
         }
      }

      public ChipTypeDefinitions Deserialize(string newChipTypesFileNames)
      {
         ChipTypeDefinitions newChipTypes = new ChipTypeDefinitions();

         // Reading ChipTypesBO here loads the stored set first if it has not been loaded yet.
         foreach (ChipTypeDefinitionType type in ChipTypesBO.Import(newChipTypesFileNames).ChipTypeArray)
         {
               newChipTypes.ChipTypeArray.Add(type);
         }
         return newChipTypes;
      }

      private ChipTypeDefinitions DeserializeXml(string xml)
      {
         ChipTypeDefinitions newChipTypes = new ChipTypeDefinitions();

         foreach (ChipTypeDefinitionType type in ChipTypesBO.ImportXml(xml).ChipTypeArray)
         {
            newChipTypes.ChipTypeArray.Add(type);
         }

         return newChipTypes;
      }


      #endregion
   }
}
