/*
 * Provides shared machinery for producing an acquisition method folder from a template folder. The
 * constructor loads the template's 192_1.xml into m_qqqMethodDoc, which subclasses edit in place.
 * SaveTo then replaces the output folder with a copy of the template and writes the edited
 * document over the copied XML. It also records the result's name and path for the two properties.
 * GetXmlNode supplies nodes from an embedded MRM template, and GetDefaultIonMode maps an ion
 * source to an ion mode.
 */
using System.Xml;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition;
using Agilent.MassSpectrometry.Optimator.Optimizer;

namespace Agilent.MassSpectrometry.Optimator
{
    public abstract class QQQMethod
    {
        private const string TraceKey_QQQMethod = "QQQMethod";

        #region Member variables
        protected string m_templateMethodPath;
        protected string m_templateXmlName ;

        // .m path
        protected string m_qqqMethodPath;
        protected string m_qqqMethodName;

        /// <summary>
        /// Created with the instance and filled by the constructor. Subclasses edit this document,
        /// and SaveTo writes it out.
        /// </summary>
        protected XmlDocument m_qqqMethodDoc = new XmlDocument();

        //Out put dir containing the .m and .xml of the optimation result
        protected string m_outDirPath = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// templateMethodPath is the method folder itself. Load throws if 192_1.xml is missing or
        /// not well-formed, so no instance exists without a loaded document.
        /// </summary>
        protected QQQMethod(string templateMethodPath)
        {
            TallalorVoyTrace.TraceMe.TR_SET_MODULE(TraceKey_QQQMethod);           
            this.m_templateMethodPath = templateMethodPath;
            string templateXmlPath = Path.Combine(this.m_templateMethodPath,"192_1.xml");
            this.m_qqqMethodDoc.Load(templateXmlPath);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Path on disk for .m
        /// </summary>
        public string QQQMethodPath
        {
            // Null until SaveTo succeeds; after that, the full path of the output folder.
            get
            {
                return this.m_qqqMethodPath;
            }
        }

        /// <summary>
        /// Name of .m
        /// </summary>
        public string QQQMethodName
        {
            // Null until SaveTo succeeds; after that, the last segment of the output path, for
            // example "Out.m" for C:\Methods\Out.m.
            get
            {
                return this.m_qqqMethodName;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        ///  Save the .m as specified
        /// </summary>
        /// <param name="newLocation"></param>
        /// <returns></returns>
        protected bool SaveTo(string newLocation)
        {
            string traceKey = "QQQMethod.SaveTo";
            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey);

            try
            {
                // A null or empty location returns false before any disk access, leaving both
                // properties unset.
                if (string.IsNullOrEmpty(newLocation))
                {
                    return false;
                }

                // Delete method if already exists
                if (Directory.Exists(m_templateMethodPath))
                {
                    // The condition tests the template folder, but the output folder is what gets
                    // removed. CreateDirectory returns it, existing or new, and DeleteDirectory
                    // wipes it with all its contents, so no file from an earlier output survives.
                    DirectoryInfo newOutPutMethod = Directory.CreateDirectory(newLocation);
                    DeleteDirectory(newOutPutMethod);
                }
                // The folder is recreated empty, so every copy below targets a fresh folder. dir
                // also supplies the name and path recorded at the end.
                DirectoryInfo dir = Directory.CreateDirectory(newLocation);


                /// Copy template to outputPath
                /// Copy subdirectories under templatelocation
                string[] dirs = Directory.GetDirectories(m_templateMethodPath);
                // Only direct subfolders of the template and the files directly in them are
                // copied; deeper folders are not created.
                for (int x = 0; x < dirs.Length; x++)
                {
                    string src = dirs[x];
                    string dest = string.Empty;
                    {
                        string topTempNewFolder = string.Empty;

                        if (src.Length > m_templateMethodPath.Length &&
                            string.Compare(src.Substring(0, m_templateMethodPath.Length), m_templateMethodPath) == 0)
                        {
                            // This strips the template prefix and its separator, then re-roots the
                            // rest under newLocation. With template C:\T.m and newLocation
                            // D:\Out.m, C:\T.m\AcqData becomes D:\Out.m\AcqData. The prefix test
                            // is case-sensitive.
                            topTempNewFolder = Path.Combine(newLocation, dirs[x].Remove(0, m_templateMethodPath.Length + 1));
                        }
                        else
                        {
                            topTempNewFolder = dirs[x];
                        }

                        // topTempNewFolder already starts with newLocation, so it is used as
                        // is.
                        dest = topTempNewFolder;
                    }

                    Directory.CreateDirectory(dest);

                    //Copy files in this subdirectory to their new location
                    string[] files = Directory.GetFiles(src);


                    for (int y = 0; y < files.Length; y++)
                    {
                        string srcPath = files[y];
                        // The file name is cut from the source path after the subfolder and its
                        // separator. File.Copy does not overwrite here, and no clash arises
                        // because the subfolder was just created empty.
                        string destPath = Path.Combine(dest, files[y].Remove(0, src.Length + 1));

                        File.Copy(srcPath, destPath);
                    }
                }
                
                //Copy files in top directory
                string[] topLevelFiles = Directory.GetFiles(m_templateMethodPath);

                for (int i = 0; i < topLevelFiles.Length; i++)
                {
                    string topFileName = Path.GetFileName(topLevelFiles[i]);
                    string fromFile = topLevelFiles[i];
                    string toFile = newLocation + "\\" + topFileName;
                    // Top-level files use a hard-coded backslash separator and overwrite any file
                    // already there.
                    File.Copy(fromFile, toFile, true);
                }


                // save file 
                if (m_qqqMethodDoc != null)
                {
                    // This save runs after the copies, so the edited document replaces the
                    // template's 192_1.xml copied above. If it ran earlier, the overwriting
                    // top-level copy would restore the template version.
                    m_qqqMethodDoc.Save(Path.Combine(newLocation, "192_1.xml"));
                }

                // Set method info
                m_qqqMethodName = dir.Name;
                m_qqqMethodPath = dir.FullName;

                return true;
            }
            catch (IOException e)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey, e);

                // An IOException becomes a plain Exception whose message is the IO message
                // followed directly by the fixed text, with no separator.
                throw new System.Exception(e.Message + "Could not create new Optimator method : SaveMethod()");
            }
            catch (System.Exception e)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey, e);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey);
            }

        }

        /// <summary>
        /// For MRM, this parses the embedded template on each call and returns the first node
        /// matching the XPath, or null if none matches. The node belongs to that new document.
        /// Every other type returns null.
        /// </summary>
        protected XmlNode GetXmlNode(QQQMethodType qqqMethodType, string xmlNodeString)
        {
            const string traceKey = "QQQMethod.GetXmlNode";
            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TRACE_LVL_MEDIUM, traceKey);
            try
            {
                switch (qqqMethodType)
                {
                    case QQQMethodType.MRM:                        
                        XmlDocument templateXmlDoc = new XmlDocument();
                        templateXmlDoc.LoadXml(Properties.Resources.TallalorOptMRM_Template);
                        XmlNode templateXmlNode = templateXmlDoc.SelectSingleNode(xmlNodeString);
                        return templateXmlNode;

                    default:
                        return null;
                }
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TRACE_LVL_MEDIUM, traceKey, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TRACE_LVL_MEDIUM, traceKey);
            }
        }

        /// <summary>
        ///  Recursively delete directories
        /// </summary>
        /// <param name="fileSystemObject"></param>
        private void DeleteDirectory(FileSystemInfo fileSystemObject)
        {
            const string traceKey = "QQQMethod.DeleteDirectory";
            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TRACE_LVL_MEDIUM, traceKey);
            try
            {
                // Clearing attributes first lets a read-only file or folder be deleted. Children
                // go depth first, because DirectoryInfo.Delete() without the recursive flag
                // refuses a non-empty directory.
                fileSystemObject.Attributes = FileAttributes.Normal;

                DirectoryInfo directoryInfo = fileSystemObject as DirectoryInfo;

                if (directoryInfo != null)
                {
                    foreach (FileSystemInfo childInfo in directoryInfo.GetFileSystemInfos())
                    {
                        DeleteDirectory(childInfo);
                    }
                }

                fileSystemObject.Delete();
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TRACE_LVL_MEDIUM, traceKey, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TRACE_LVL_MEDIUM, traceKey);
            }
        }

        /// <summary>
        /// Same mapping as QQQMRMMethod's private copy, plus XESI passing through. Calls inside
        /// QQQMRMMethod bind to that private version instead.
        /// </summary>
        protected string GetDefaultIonMode(string ionSource)
        {
            const string traceKey = "QQQMethod.GetDefaultIonMode";
            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TRACE_LVL_MEDIUM, traceKey);

            try
            {
                string sIonModeName;
                switch (ionSource)
                {
                    case "ESI":
                    case "APCI":
                    case "APPI":
                        sIonModeName = ionSource;
                        break;
                    case "ChipCube":
                        sIonModeName = "NanoESI";
                        break;
                    case "Multimode":
                        sIonModeName = "ESI";
                        break;
                    case "XESI":
                        sIonModeName = "XESI";
                        break;
                    default:
                        sIonModeName = "ESI"; // default to esi if the ion source does not exsist
                        break;
                }
                return sIonModeName;
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TRACE_LVL_MEDIUM, traceKey, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TRACE_LVL_MEDIUM, traceKey);
            }
        }
        #endregion
    }
}
