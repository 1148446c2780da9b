/*
 * Holds one instrument configuration, a list of configured modules plus instrument information,
 * and moves it to and from an XML file with XmlSerializer. Load returns an empty configuration
 * when no file exists. On a deserialization error it deletes the file and reports a user-facing
 * error, so the next load starts fresh. The two Save overloads write to the default location built
 * by ConfigHelper or to a given path. Between load and save, callers add, replace or remove
 * modules by DevID, and Clone gives a configuration with its own module list.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Threading;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyComErrorCodes;

namespace Agilent.MassSpectrometry.LCMSAcquisition.FensaVan
{
    [Serializable] 
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    
    public class InstrConfig : ICloneable, IDisposable
    {
        /// <summary>
        /// Backing field of instrType; it reaches the XML through the public property, since
        /// XmlSerializer writes only public fields and read/write properties.
        /// </summary>
        private string m_instrType;
        /// <summary>
        /// Public fields, so both are serialized; this module list is what GetConfiguredDeviceCount
        /// counts and AddConguredDevice edits.
        /// </summary>
        public Devices instrDevice = new Devices();
        public VoyInstrInfo instrumentInfo = new VoyInstrInfo();
        public InstrConfig()
        {

        }
                
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        
        public static InstrConfig Load(string sXMLPath)
        {
            //
            // Reads an XML document as a InstrConfig object
            //
            InstrConfig obj=null;
            XmlReader r=null;
            try
            {
                // A missing file is not an error: the caller gets a configuration with default
                // values, which Save can write out later.
                if(File.Exists(sXMLPath))
                {
                    
                    XmlReaderSettings setting=new XmlReaderSettings();
                    setting.ValidationType=System.Xml.ValidationType.Schema;
                    r = XmlReader.Create(sXMLPath, setting);

                    XmlSerializer serializer = new XmlSerializer(typeof(InstrConfig));
                    obj = (InstrConfig)serializer.Deserialize(r);
                }
                else
                {
                    // File don't exist, let's generate a default one.
                    obj = new InstrConfig();
                }
            }
            catch (InvalidOperationException)
            {
                // The error may report like the following: 'http://www.w3.org/2001/XMLSchema-instance:type' attribute in element 'Configuration
                // So we need to re-create instr configuration
                if (File.Exists(sXMLPath))
                {
                    // The reader still holds the file open, so it is closed first. Attributes are
                    // then reset to Normal so a read-only file can be deleted; the finally block
                    // closes the reader again.
                    if (r != null){ r.Close(); }
                    File.SetAttributes(sXMLPath, FileAttributes.Normal);
                    File.Delete(sXMLPath);
                }

                obj = new InstrConfig();
                //
                // Build error
                //
                string sErr = String.Format("{0} {1}",FensaVanRW.GetResString("IDS_ERR_LOAD_FILE"),sXMLPath);
                // The damaged file is already gone, so the next Load finds no file and starts from
                // defaults, while this exception tells the user the load failed.
                TallalorVoyException er = new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Information, sErr), 
                                                                ComErrorCodes.Error_Specific_User_No_Instr_Config);
                
                throw er;

            }
            catch
            {
                //
                // Build error
                //
                string sErr = String.Format("{0} {1}", FensaVanRW.GetResString("IDS_ERR_LOAD_FILE"), sXMLPath);
                // Any other failure raises the same user message but leaves the file in place.
                TallalorVoyException er = new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Information, sErr),
                                                                ComErrorCodes.Error_Specific_User_No_Instr_Config);

                throw er;
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }                
            }
                

            return obj;
        }
        /// <summary>
        /// Writes to the CustomerHome root plus instr\default\InstrConfig.xml, the same path
        /// GetDefaultInstrConfigXml returns, creating the folder first; it returns true or throws.
        /// </summary>
        public static bool Save(InstrConfig obj)
        {
            bool bSuccess = true;
            // Save the new config to the default instr location.
            string sRootDir = ConfigHelper.GetRootDeviceXMLDir();
            string sDir = Path.Combine(sRootDir, ConfigHelper.ConfigXMLDir);
            try
            {
                XmlSerializer writer = new XmlSerializer(typeof(InstrConfig));
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = Encoding.UTF8;
                // CloseOutput makes w.Close also close the file stream the writer opened.
                settings.CloseOutput = true;
                
                // Create the config dir first
                if (!Directory.Exists(sDir))
                {
                    Directory.CreateDirectory(sDir);
                }
                
                XmlWriter w=XmlWriter.Create(Path.Combine(sDir, ConfigHelper.AutoConfigXML), settings);
                                
                Monitor.Enter(w);
                try
                {
                    writer.Serialize(w, obj);
                }
                finally
                {
                    Monitor.Exit(w);
                }

                w.Close();
            }
            catch
            {
                throw;
            }
            return (bSuccess);
        }

        /// <summary>
        /// Writes to an explicit path; any failure is rethrown as a plain Exception that keeps only
        /// the message, so callers cannot catch by the original exception type.
        /// </summary>
        public static bool Save(InstrConfig obj, string sPath)
        {
            bool bSuccess = true;

            try
            {
                XmlSerializer writer = new XmlSerializer(typeof(InstrConfig));
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = Encoding.UTF8;
                settings.CloseOutput = true;

                string sPathRoot = Path.GetDirectoryName(sPath);

                // Create the config dir first
                if (!Directory.Exists(sPathRoot))
                {
                    Directory.CreateDirectory(sPathRoot);
                }
                // Create the file first if it doesn't exist
                if (!File.Exists(sPath))
                {
                    // Creates an empty file; XmlWriter.Create then opens the same path and
                    // overwrites it.
                    FileStream fs = File.Create(sPath);
                    fs.Close();
                }


                XmlWriter w = XmlWriter.Create(sPath, settings);
                writer.Serialize(w, obj);
                w.Close();
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }


            return (bSuccess);
        }

        public string instrType
        {
            get
            {
                return m_instrType;
            }
            set
            {
                m_instrType = value;
            }
        }
        /// <summary>
        /// Counts the modules in instrDevice, not the entries of instrumentInfo.DevConfigs.
        /// </summary>
        public int GetConfiguredDeviceCount()
        {
            // The count should reflect the instr objects in the module list
            int cnt = instrDevice.VoyModuleList.Count;

            return cnt;
        }

        /// <summary>
        /// Only a VoyModule is stored; any other object, or null, is ignored. A module whose DevID
        /// matches an existing one case-insensitively replaces it at the end of the list. Example:
        /// adding als_1 to [PUMP_1, ALS_1] removes ALS_1 and gives [PUMP_1, als_1].
        /// </summary>
        public void AddConguredDevice(string devID, object devObj)
        {
            // We don't allow multiple entry for the one with the same config ID.
            try
            {
                VoyModule mod = devObj as VoyModule;
                if (mod != null)
                {
                    foreach (VoyModule cfigMod in instrDevice.VoyModuleList)
                    {
                        if ((cfigMod != null) && (String.Compare(cfigMod.DevID, mod.DevID, true) == 0))
                        {
                            RemoveConguredDevice(cfigMod.DevID);
                            // The loop must stop right after the removal: continuing a foreach
                            // over a list that has just changed throws InvalidOperationException.
                            break;
                        }
                    }

                    instrDevice.VoyModuleList.Add(mod);
                }
            }
            catch
            {
                throw;
            }
        }
        
        /// <summary>
        /// Removes only the first entry whose DevID matches case-insensitively; null entries are
        /// skipped, and no match leaves the list unchanged.
        /// </summary>
        public void RemoveConguredDevice(string decID)
        {
            try
            {
                for (int ii = 0; ii < instrDevice.VoyModuleList.Count; ii++)
                {
                    VoyModule mod = instrDevice.VoyModuleList[ii];

                    if ((mod != null) && (String.Compare(mod.DevID, decID, true) == 0))
                    {
                        instrDevice.VoyModuleList.RemoveAt(ii);
                        break;
                    }
                }
            }
            catch
            {
                throw;

            }
        }
        

        #region ICloneable Members

        /// <summary>
        /// The clone gets a new list holding the same VoyModule objects. Adding or removing modules
        /// is independent, but editing a module shows in both. instrumentInfo and instrType are not
        /// copied and keep their defaults.
        /// </summary>
        public object Clone()
        {
            InstrConfig obj = new InstrConfig();
            
            VoyModule []ar=new VoyModule[instrDevice.VoyModuleList.Count];
            instrDevice.VoyModuleList.CopyTo(ar);
            List<VoyModule> list = new List<VoyModule>(ar);
            obj.instrDevice.VoyModuleList = list;
            
            return (obj);

        }

        #endregion
    }
    
    
    
}
