/*
 * Runs the analysis steps that follow an acquisition for one data file folder, and answers
 * worklist queries about custom columns, through IIxbeLorInfo and the public
 * DoAutomationOperations. Each run entry point reloads the operation configuration, sets or clears
 * the compliance credentials, finds the data file's single acquisition method folder and processes
 * the operations whose info.xml turns worklist automation on. Programs run as hidden child
 * processes. A worker thread copies their standard output to a temp log, which is scanned for an
 * ERROR START block and then appended to Log\DAAutomation.txt in the data file. Instance fields
 * hold the running process, its log path, the operation lists and the column cache, so all calls
 * on one instance share them.
 */
using System;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml.Schema;
using MethodData = Agilent.MassSpectrometry.LCMSAcquisition.AgtMethodDADefinitions;
using Microsoft.Win32;
using DAAutomation.Properties;
using SysDiag = System.Diagnostics;
using System.Diagnostics;
using System.Threading;
using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using AgtVoyTrace = Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MSAcquisition.SampleInfoRW;
using IAgtSampleInfoXMLStringMgr = Agilent.MSAcquisition.SampleInfoRW.ITallalorSampleInfoXMLStringMgr;
using AgtSampleInfo = Agilent.MSAcquisition.SampleInfoRW.TallalorSampleInfo;
using Agilent.MSAcquisition.Compliance;
using IAgtCompliance = Agilent.MSAcquisition.Compliance.ITallalorCompliance;
using IAgtSecurity = Agilent.MSAcquisition.Compliance.ITallalorSecurity;
using System.Collections.Generic;

namespace Agilent.MSAcquisition.DAAutomation
{   
  /// <summary>
  /// COM-visible class with a fixed class GUID. The IIxbeLorInfo members are implemented
  /// explicitly, so callers reach them only through the interface; DoAutomationOperations is the
  /// one run entry point on the class itself.
  /// </summary>
  [
    ComVisible(true),
    Guid("3A9279F9-306E-4372-864B-DEB6B8D72706")
  ]
  public class IxbeLorInfo : IIxbeLorInfo
  {
	  /// <summary>
	  /// Settings for one analysis operation, read by ReadConfigurationFile from one XML file under
	  /// Configuration\DA_Operations\&lt;operation&gt;\&lt;culture&gt;. Because this is a struct,
	  /// each copy taken from the lists is an independent value, so changing a foreach copy never
	  /// changes the stored entry.
	  /// </summary>
	  internal struct DAOperationInfo
	  {
		  /// <summary>
		  /// Operation name. The run code compares it, ignoring case, against Qual, Quant and
		  /// TDAConversion; ListActiveDAOperations never selects an entry whose name matches none
		  /// of these.
		  /// </summary>
		  internal string Name;
		  /// <summary>
		  /// Full path of the assembly that holds the method reader class. A relative name in the
		  /// file is joined to the Bin folder under the acquisition home, and the assembly is then
		  /// loaded by path through Activator.CreateInstanceFrom.
		  /// </summary>
		  internal string AssemblyName;
		  /// <summary>
		  /// Type created from AssemblyName. The instance is cast to IAgtMethodDARW and used to
		  /// read fields such as MethodOption, GenerateReport and TemplateFile from a method
		  /// folder.
		  /// </summary>
		  internal string ClassName;
		  /// <summary>
		  /// Program that TDAConversion runs. A rooted path is used as it is, and a relative one is
		  /// joined to the Quant home folder. Null when the file has no AssemblyPath element.
		  /// </summary>
		  internal string AssemblyPath;
		  /// <summary>
		  /// Only its presence is tested: a TDAConversion entry with a relative AssemblyPath and no
		  /// value here is rejected with a configuration error.
		  /// </summary>
		  internal string ProgramRegistryKeyValue;
		  /// <summary>
		  /// Extra command-line text placed after the quoted data file path, with one space between
		  /// them; null or empty adds nothing.
		  /// </summary>
		  internal string Parameters;
		  /// <summary>
		  /// Seconds to wait for the program. 0, which is also the value when the element is
		  /// absent, makes ExecuteDAProgram wait one hour. The value is parsed with
		  /// Convert.ToInt16, so it lies in -32768..32767.
		  /// </summary>
		  internal int Timeout;
		  /// <summary>
		  /// Sort key for the active list, smallest first. It is 999 when the element is absent,
		  /// and it is also parsed as Int16.
		  /// </summary>
		  internal int Priority;
		  /// <summary>
		  /// Value of the last attribute on the MethodExecution element, whatever that attribute is
		  /// called. TDAConversion runs only when this equals Always, ignoring case.
		  /// </summary>
		  internal string WhentoExecute;
	  }
      /// <summary>
      /// Full path of the data file's Log\DAAutomation.txt. CreateDAAutomationLogFile sets it
      /// before each append, and it stays empty until the first log write.
      /// </summary>
      string m_DAAutomationLogFile = string.Empty;
      /// <summary>
      /// Cache of installed worklist columns, shaped [column, row, 0 = element name / 1 = value].
      /// Every column gets the width of the longest one, so rows past a column's own length are
      /// null. GetInstalledColumns fills it, and the column lookups read it.
      /// </summary>
      string[,,] m_ArrCustomColumns;
      /// <summary>
      /// Customer home folder from the registry. It is the base for the Quant scripts, the default
      /// worklist column folder and the Temp folder that holds process output logs.
      /// </summary>
      string m_CustomerHome;
      /// <summary>
      /// Acquisition home from the registry. Its only use is to locate Configuration\DA_Operations.
      /// </summary>
      string m_InstallHome;
      /// <summary>
      /// Holds the same registry value as m_InstallHome. It is used for the schema files and as the
      /// base folder for relative assembly names.
      /// </summary>
      string m_PicardHome;
      /// <summary>
      /// Child process that is currently running. ThreadProc reads its Id and HasExited, so this
      /// field must be assigned and the process started before the log thread starts.
      /// </summary>
      SysDiag.Process daProc;
      /// <summary>
      /// Redirected standard output of daProc, which ThreadProc reads to the end.
      /// </summary>
      StreamReader outReader;
      /// <summary>
      /// Temp log path written by ThreadProc for the most recent process. Callers read it only
      /// after joining that thread, and the Quant steps pass it straight to AddDAAutomationLog.
      /// </summary>
      string logFilePath;

	  /// <summary>
	  /// True only when both compliance and security objects were supplied. In that case the Quant
	  /// console gets user and password arguments.
	  /// </summary>
	  bool m_ComplianceOn = false;
      /// <summary>
      /// Compliance user name, with any domain part before the first backslash removed.
      /// </summary>
      string m_UserName = string.Empty;
      /// <summary>
      /// Password value from the security object. It is put into the Quant console arguments, and
      /// trace output shows it masked with asterisks.
      /// </summary>
      string m_Codex = string.Empty;

	  /// <summary>
	  /// All configured operations. DoConfiguration rebuilds this list at the start of every run
	  /// entry point.
	  /// </summary>
	  List<DAOperationInfo> m_DAOperations;
	  /// <summary>
	  /// Operations chosen for the current DoAutomationOperations run, in priority order.
	  /// </summary>
	  List<DAOperationInfo> m_ActiveDAOperations;
      /// <summary>
      /// Failures per operation name for DoAutomationOperations. Each name holds one message, and
      /// all messages are thrown together after every operation has had its turn.
      /// </summary>
      Dictionary<string, string> automationOp_Erros;

		
      /// <summary>
      /// Reads the three home folders from HKEY_LOCAL_MACHINE once. Everything else is loaded again
      /// on each call.
      /// </summary>
      public IxbeLorInfo()
      {
          //Tracing initialisation:
          AgtVoyTrace.TraceMe.TR_SET_MODULE("DAAutomation");
          string methodName = "IxbeLorInfo::IxbeLorInfo";
          int traceLevel = 1;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

          try
          {
              // GetValueFromRegistry returns null when the key is missing, but throws when the key
              // exists without the value. A missing value therefore makes construction fail
              // through the rethrow below.
              m_CustomerHome = GetValueFromRegistry("SOFTWARE\\Agilent\\MassHunter", "CustomerHome");
              // m_InstallHome and m_PicardHome are both read from the Home value of the Acq key.
              m_InstallHome = GetValueFromRegistry("Software\\Agilent\\MassHunter\\WorkStation\\Acq", "Home");
              m_PicardHome = GetValueFromRegistry("Software\\Agilent\\MassHunter\\WorkStation\\Acq", "Home");
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Returns the installed worklist columns of a caller-chosen folder as [column, row,
      /// name/value]. The result is null when the folder is missing, holds no .xml file, or no file
      /// passes schema validation.
      /// </summary>
      void IIxbeLorInfo.GetInstalledCustomColumns(string CustomColumnPath, ref string[,,] ArrCustomColumns)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::IIxbeLorInfo.GetInstalledCustomColumns"; 
          int traceLevel = 1;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

          try
          {
              if (Directory.Exists(CustomColumnPath) == false)
              {
                  ArrCustomColumns = null;
                  return;
              }

              string[,,] ArrCustomColumn = null;

              // GetInstalledColumns also replaces the shared column cache when it finds columns.
              // Later GetCustomColumnInfo and column checks then use this folder's columns rather
              // than the default folder's.
              ArrCustomColumn = GetInstalledColumns(CustomColumnPath);
              ArrCustomColumns = ArrCustomColumn;
          }
          catch (ApplicationException e)
          {
              AgtVoyTrace.TraceMe.TraceInfo(traceLevel, methodName, "ApplicationException = " + e.ToString());
              throw e;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Collects the text of the ColumnInput elements in every active operation's info.xml under
      /// MethodPath\DAMethod. Only names of installed custom columns are kept, each once, in
      /// first-seen order. Example: Qual lists A and B, Quant lists B and C, and A and B are
      /// installed; the result is {A, B}.
      /// </summary>
      void IIxbeLorInfo.GetColumnInputsForDA(string MethodPath, ref string[] ArrColumnInputs)
      {
          string errorLocation = null;
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::IIxbeLorInfo.GetColumnInputsForDA";
          int traceLevel = 1;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

          try
          {
              // Throws when MethodPath has no DAMethod folder, and returns null when no operation
              // folder is active.
              string[] ArrDAActive = GetActiveDAOperations(MethodPath);
              if (ArrDAActive == null)
              {
                  ArrColumnInputs = null;
                  return;
              }

              List<string> ArrColumnInput = new List<string>();

              foreach (string Op in ArrDAActive)
              {
                 string FolderPath = Path.Combine(MethodPath, "DAMethod");
                 string DAOperationPath = Path.Combine(FolderPath, Op);
                 // Set inside the loop, so the wrapped error at the end names the operation folder
                 // whose info.xml was being read when loading failed.
                 errorLocation = ": \"" + DAOperationPath + "\"";

			     string FilePath = Path.Combine(DAOperationPath, "info.xml");

			     XmlDocument xmldoc = new XmlDocument();
                 // A null resolver stops XmlDocument from fetching external entities or DTDs that
                 // the file references. Every XML loader in this class does the same.
                 xmldoc.XmlResolver = null;

			     XmlNodeList xnlColumnInputNodes;

			     xmldoc.Load(FilePath);

			     // GetElementsByTagName searches the whole document, so ColumnInput elements at
			     // any depth count.
			     xnlColumnInputNodes = xmldoc.GetElementsByTagName("ColumnInput");

                 foreach (XmlNode node in xnlColumnInputNodes)
			     {
                    string name = node.InnerText;
                    // The first check loads the column cache from the customer home folder if the
                    // cache is still empty.
                    bool bIsCustomColInstalled = IsCustomColumnInstalled(name);

                    if (bIsCustomColInstalled && ArrColumnInput.IndexOf(name) == -1)
                    {
                       ArrColumnInput.Add(name);
                    }
			     }
                }


              if (ArrColumnInput.Count > 0)
              {
                  ArrColumnInputs = ArrColumnInput.ToArray();
              }
              else
              {
                  // Returns null rather than an empty array when nothing matched.
                  ArrColumnInputs = null;
              }
          }
          catch (ApplicationException e)
          {
              AgtVoyTrace.TraceMe.TraceInfo(traceLevel, methodName, "ApplicationException = " + e.ToString());
              throw e;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              // Any failure other than ApplicationException is replaced by a generic message plus
              // the folder location. The original exception is only traced.
              throw new Exception(Resources.IDS_ERR_COLUMNINPUTSFORDA + errorLocation);
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Returns the name/value rows of one installed column as [row, 2], or null when the name is
      /// not installed. The row count equals the cache width, so shorter columns come back with
      /// trailing null rows.
      /// </summary>
      void IIxbeLorInfo.GetCustomColumnInfo(string ColumnName, ref string[,] ArrColumnInfo)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::IIxbeLorInfo.GetCustomColumnInfo";
          int traceLevel = 1;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

          try
          {
              // May load the cache from the default folder first. A result of -1 leaves ArrColInfo
              // null.
              int ColumnIndex = GetCustomColumnIndex(ColumnName);
              string[,] ArrColInfo = null;

              if (ColumnIndex != -1)
              {
                  int nMaxCount = m_ArrCustomColumns.GetLength(1);
                  ArrColInfo = new string[nMaxCount, 2];


                  for (int i = 0; i < nMaxCount; i++)
                  {
                      ArrColInfo[i, 0] = m_ArrCustomColumns[ColumnIndex, i, 0];
                      ArrColInfo[i, 1] = m_ArrCustomColumns[ColumnIndex, i, 1];
                  }
              }
              ArrColumnInfo = ArrColInfo;
          }
          catch (ApplicationException e)
          {
              AgtVoyTrace.TraceMe.TraceInfo(traceLevel, methodName, "ApplicationException = " + e.ToString());
              throw e;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw new Exception(Resources.IDS_ERR_COLUMNINFO + " \"" + ColumnName + "\"");
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }

      }

      /// <summary>
      /// Runs the method-based operations of a data file without compliance credentials.
      /// </summary>
      void IIxbeLorInfo.DoDAOperations(string DataFilePath)
      {
        //Tracing initialisation:
        string methodName = "IxbeLorInfo::IIxbeLorInfo.DoDAOperations";
        int traceLevel = 1;
        AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

        try
        {
          DoConfiguration();
          // Passing two nulls makes SetComplianceDetails clear any user and password left from an
          // earlier call on this instance.
          SetComplianceDetails(null, null);
          ProcessDAOperations(DataFilePath);
        }
        catch (Exception e)
        {
          AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());  
          throw;
        }
        finally
        {
          AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
        }
      }

      #region DoAutomationOperations
      /// <summary>
      /// Runs the configured operations for one sample, described by a sample-info XML string, in
      /// priority order, using the given compliance objects. A null for either object turns
      /// compliance off.
      /// </summary>
      public void DoAutomationOperations(string sampleInfo, IAgtCompliance complianceObj, IAgtSecurity securityObj)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo.DoAutomationOperations";
          int traceLevel = 1;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          try
          {
              // DoConfiguration only traces its own errors. A missing configuration folder
              // therefore leaves the operation list empty, and no operation is run.
              DoConfiguration();
              SetComplianceDetails(complianceObj, securityObj);
              ProcessAutomationOperations(sampleInfo);
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Reports whether a value named subKey exists under the HKEY_LOCAL_MACHINE key; a missing
      /// key gives false. The name comparison is exact and case-sensitive, unlike
      /// CheckIfRegistryValueExist.
      /// </summary>
      private bool CheckIfSubkeyExist(string registryKey, string subKey)
      {
          bool isKeyExist = false;

          RegistryKey localMachine = null;
          RegistryKey registryCURRENT_USER = null;

          localMachine = Registry.LocalMachine;
          try
          {
              registryCURRENT_USER = localMachine.OpenSubKey(registryKey);

              if (registryCURRENT_USER != null)
              {
                  string[] nameList = registryCURRENT_USER.GetValueNames();
                  foreach (string name in nameList)
                  {
                      if (name == subKey)
                      {
                          isKeyExist = true;
                          break;
                      }
                  }
              }
          }
          catch
          {
              throw;
          }
          finally
          {
              localMachine.Close();
              if (registryCURRENT_USER != null)
              {
                  registryCURRENT_USER.Close();
              }
          }

          return isKeyExist;
      }

      /// <summary>
      /// Runs each active operation in turn and continues after a failure. Each failure is stored
      /// under the operation's name, and all of them are thrown together at the end, so one failing
      /// step does not stop the steps after it.
      /// </summary>
      private void ProcessAutomationOperations(string sampleInfo)
      {
          string errorMessages = string.Empty;

          //Tracing initialisation:
          string methodName = "IxbeLorInfo.ProcessAutomationOperations";
          int traceLevel = 2;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

          try
          {
              if (string.IsNullOrEmpty(sampleInfo))
              {
                  // An empty sample info is rejected before anything is read.
                  throw new ArgumentException("Sample info is empty");
              }

              string methodExecution = string.Empty;
              string dataFilePath = string.Empty;

              // Supplies the data file path and the method type; the method type decides whether
              // Qual and Quant may run.
              GetInfoFromSampleInfo(sampleInfo, out methodExecution, out dataFilePath);
              // Fills m_ActiveDAOperations from the configured list. The sort must come after it
              // so that the loop runs in priority order.
              ListActiveDAOperations(dataFilePath, methodExecution);
              SortAutomationOperations();

              // The dictionary is reused across calls, so errors from an earlier run are cleared
              // first.
              if (automationOp_Erros != null)
              {
                  automationOp_Erros.Clear();
              }
              else
              {
                  automationOp_Erros = new Dictionary<string, string>();
              }

              foreach (DAOperationInfo automationOperation in m_ActiveDAOperations)
              {
                  try
                  {
                      if (string.Equals(automationOperation.Name, "Qual", StringComparison.OrdinalIgnoreCase))
                      {
                          // Qual and Quant failures reach the catch at the bottom of the loop as
                          // exceptions, and their messages become the stored error.
                          ProcessQualOperation(dataFilePath);
                      }
                      else if (string.Equals(automationOperation.Name, "Quant", StringComparison.OrdinalIgnoreCase))
                      {
                          ProcessQuantOperation(dataFilePath);
                      }
                      else if (string.Equals(automationOperation.Name, "TDAConversion", StringComparison.OrdinalIgnoreCase))
                      {
                          // TDAConversion needs WhentoExecute equal to Always in any case. Any
                          // other value, including a missing one, is recorded as an invalid
                          // setting.
                          if (automationOperation.WhentoExecute != null && string.Equals(automationOperation.WhentoExecute, "Always", StringComparison.OrdinalIgnoreCase))
                          {
                              string conversionFlag = null;

                              // The conversion switch is a value under the Acq registry key. When
                              // the value is absent, the operation is skipped without an error.
                              if (CheckIfSubkeyExist("Software\\Agilent\\MassHunter\\WorkStation\\Acq", "TDAConversion") == true)
                              {
                                  conversionFlag = GetValueFromRegistry("Software\\Agilent\\MassHunter\\WorkStation\\Acq", "TDAConversion");
                              }
                              else
                              {
                                  continue;
                              }

                              // A switch of 0 skips the operation silently. ListActiveDAOperations
                              // admitted TDAConversion only when the value was exactly 1, so only
                              // 1 gets past both checks.
                              if (string.Equals(conversionFlag, "0"))
                              {
                                  continue;
                              }

                              // The configuration checks start here. Each one records a message
                              // under the operation name and moves on to the next operation.
                              if (string.IsNullOrEmpty(automationOperation.AssemblyPath))
                              {
                                  string tmperrorMessages = Resources.IDS_ERR_CONFIG_FILE + "File does not contain Assembly Path";

                                  AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, tmperrorMessages);
                                  automationOp_Erros.Add(automationOperation.Name, tmperrorMessages);
                                  continue;
                              }
                              else if(!Path.IsPathRooted(automationOperation.AssemblyPath) && automationOperation.AssemblyPath != null && string.IsNullOrEmpty(automationOperation.ProgramRegistryKeyValue))
                              {
                                  string tmperrorMessages = Resources.IDS_ERR_CONFIG_FILE + "File does not contain Program Registry Key Value";

                                  AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, tmperrorMessages);
                                  automationOp_Erros.Add(automationOperation.Name, Resources.IDS_ERR_CONFIG_FILE + "File does not contain Program Registry Key Value");
                                  continue;
                              }

                              string programAbsolutePath = automationOperation.AssemblyPath;

                              // The quoted data file path is always the first argument. Example:
                              // data file D:\Data\S1.d with Parameters -x gives "D:\Data\S1.d" -x.
                              string consoleArgs = "\"" + dataFilePath + "\"";

                              if (!string.IsNullOrEmpty(automationOperation.Parameters))
                              {
                                  consoleArgs += " " + automationOperation.Parameters;
                              }

                              bool bIsAbsPath = Path.IsPathRooted(automationOperation.AssemblyPath);

                              // Relative program paths are resolved under the Quant home. Without
                              // a Quant home the conversion cannot run, and a missing-Quant
                              // message is stored instead.
                              if (!bIsAbsPath)
                              {
                                  //Use the throttle port detection method.                              
                                  string QuantHome = GetQuantHome();
                                  if (!string.IsNullOrEmpty(QuantHome))
                                  {
                                      programAbsolutePath = Path.Combine(QuantHome, automationOperation.AssemblyPath);
                                  }
                                  else
                                  {
                                      AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, "MS indexed data conversion cannot be done. Please check whether Quant software version B.05.01 or above is installed properly on the system.");
                                      automationOp_Erros.Add(automationOperation.Name, Resources.IDS_STR_QUANTHOME_MISSING);
                                      continue;
                                  }
                              }

                              // The stored message shows the configured path, not the resolved
                              // one.
                              if (!File.Exists(programAbsolutePath))
                              {
                                  automationOp_Erros.Add(automationOperation.Name, Resources.IDS_ERR_NOPROGRAMPATHEXIST + " \"" + automationOperation.AssemblyPath + "\"");
                                  continue;
                              }

                              try
                              {
                                  string procLog = null;
                                  int exitCode = 0;
                                  string errMessage = null;

                                  AgtVoyTrace.TraceMe.TraceInfo(traceLevel, methodName, string.Format("TDA Console command to be executed is : {0} {1}", programAbsolutePath, consoleArgs));
                                  // The timeout is the configured value in seconds, where 0 means
                                  // one hour. A timeout raises TimeoutException, which the catch
                                  // below stores.
                                  exitCode = ExecuteDAProgram(programAbsolutePath, automationOperation.Timeout, consoleArgs, ref procLog);

                                  // The detailed exit-code mapping applies only when the
                                  // configured name is TDAConversion with exactly this case. Other
                                  // spellings, which passed the case-insensitive branch above, get
                                  // only the plain nonzero check.
                                  if (string.Equals(automationOperation.Name, "TDAConversion"))
                                  {
                                      // -1 is tested first, so it always gets the invalid-argument
                                      // message, even though it also satisfies the tests below.
                                      if (exitCode == -1)
                                      {
                                          string tmperrorMsg = "Automation Operation has invalid arguement and returned exit code" + exitCode;

                                          AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, tmperrorMsg);
                                          automationOp_Erros.Add(automationOperation.Name, tmperrorMsg);
                                          continue;
                                      }

                                      // Tested before the general negative check, so this code
                                      // gets the conversion-failed message rather than the generic
                                      // exit-code message.
                                      if (exitCode == (int)MSIndexedDataConversion.ExitCode.FAILURE)
                                      {
                                          AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, "Automation Operation failed to perform conversion and returned exit code" + exitCode);
                                          automationOp_Erros.Add(automationOperation.Name, Resources.IDS_STR_AUTOMATION_CONVERSION_FAILED);
                                          continue;
                                      }
                                      // Any other negative code, and then any positive nonzero
                                      // code, gets the generic message with the code appended.
                                      if (exitCode < 0)
                                      {
                                          AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, "Automation Operation returned exit code :" + exitCode);
                                          automationOp_Erros.Add(automationOperation.Name, Resources.IDS_STR_AUTOMATION_RETURNED_EXITCODE + exitCode);
                                          continue;
                                      }
                                      if (exitCode != 0)
                                      {
                                          AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, "Automation Operation returned exit code" + exitCode);
                                          automationOp_Erros.Add(automationOperation.Name, Resources.IDS_STR_AUTOMATION_RETURNED_EXITCODE + exitCode);
                                          continue;
                                      }
                                  }
                                  else
                                  {
                                      if (exitCode != 0)
                                      {
                                          AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, "Automation Operation returned exit code" + exitCode);
                                          automationOp_Erros.Add(automationOperation.Name, Resources.IDS_STR_AUTOMATION_RETURNED_EXITCODE + exitCode);
                                          continue;
                                      }
                                  }

                                  // Reached only with exit code 0. An ERROR START block in the
                                  // output still counts as a failure. The temp output is parsed
                                  // here but is not appended to the data file log.
                                  LogError(procLog, exitCode, ref errMessage);
                                  if (errMessage != null)
                                  {
                                      AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, errMessage);
                                      automationOp_Erros.Add(automationOperation.Name, errMessage);
                                  }
                              }
                              catch (Exception ex)
                              {
                                  // A program that fails to start, or that times out, is stored
                                  // with the exception message.
                                  AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                                  automationOp_Erros.Add(automationOperation.Name, ex.Message);
                                  continue;
                              }
                          }
                          else
                          {
                              AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, "WhenToExecute attribute does not contain valid value. Cannot have value other than Always/MethodBased.");
                              automationOp_Erros.Add(automationOperation.Name, Resources.IDS_STR_INVALID_WHENTOEXECUTE_VALUE);
                              continue;
                          }
                      }
                  }
                  catch (Exception e)
                  {
                      // Errors from Qual and Quant, and any other exception in this operation's
                      // branch, are stored the same way, and the loop goes on to the next
                      // operation.
                      AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
                      automationOp_Erros.Add(automationOperation.Name, e.Message);
                  }
              }
              // Builds one line per failed operation in the dictionary's enumeration order. For
              // example, {Quant: "x", TDAConversion: "y"} gives "Quant: x\nTDAConversion: y\n".
              if (automationOp_Erros != null && automationOp_Erros.Count > 0)
              {
                  foreach (KeyValuePair<string, string> automationOperation_Error in automationOp_Erros)
                  {
                      errorMessages = errorMessages+automationOperation_Error.Key + ": " + automationOperation_Error.Value + "\n";
                  }
                  throw new Exception(errorMessages);
              }
          }
          catch
          {
              throw;
          }
      }

      /// <summary>
      /// Parses the sample-info XML and reads the Data File and Method Type fields. The second out
      /// argument of GetSampleInfoField is the one taken as each field's value.
      /// </summary>
      private static void GetInfoFromSampleInfo(string sampleInfo, out string methodExecution, out string dataFilePath) 
      {
          try
          {
              methodExecution = string.Empty;
              dataFilePath = string.Empty;

              string infoCategory, newInfoType, newInfoVal, newInfoNote, categoryReadOnly;
              IAgtSampleInfoXMLStringMgr sampleInfoMgr = new AgtSampleInfo();

              // Must run first, because the field reads work on the cached document.
              sampleInfoMgr.CacheSampleInfoFromXMLString(sampleInfo);

              sampleInfoMgr.GetSampleInfoField("Data File", out infoCategory, out newInfoType, out newInfoNote, out newInfoVal, out categoryReadOnly); 
              dataFilePath = newInfoType;

              sampleInfoMgr.GetSampleInfoField("Method Type", out infoCategory, out newInfoType, out newInfoNote, out newInfoVal, out categoryReadOnly);
              methodExecution = newInfoType;
          }
          catch (Exception)
          {
              throw;
          }
      }

      /// <summary>
      /// Orders the active operations by ascending Priority. List.Sort is not stable, so operations
      /// with equal priority, such as two left at the default 999, may run in either order.
      /// </summary>
      private void SortAutomationOperations()
      {
          m_ActiveDAOperations.Sort(delegate(DAOperationInfo x, DAOperationInfo y)
          {
              return x.Priority.CompareTo(y.Priority);
          });
      }

      /// <summary>
      /// Records whether compliance is on and, if it is, the user name and password that the Quant
      /// console needs.
      /// </summary>
      private void SetComplianceDetails(IAgtCompliance pCompliance, IAgtSecurity pSecurity)
      {
          // Reset first, so a call with null objects never reuses values from an earlier call on
          // this instance.
          m_ComplianceOn = false;
          m_UserName = string.Empty;
          m_Codex = string.Empty;

          //Tracing initialisation:
          string methodName = "IxbeLorInfo::SetComplianceDetails";
          int traceLevel = 2;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

          try
          {
              // Both objects are required; one without the other leaves compliance off.
              if (pCompliance != null && pSecurity != null)
              {
                  m_ComplianceOn = true;

                  m_UserName = pCompliance.GetUserName();

                  if (m_UserName.Contains("\\"))
                  {
                      m_UserName = m_UserName.Substring(m_UserName.IndexOf("\\") + 1);
                  }

                  // The encrypted value is fetched and then passed back to the same security
                  // object to be decrypted.
                  m_Codex = pSecurity.GetEncryptedPassword();
                  m_Codex = pSecurity.GetDecryptedPassword(m_Codex);
              }
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              // Any failure here is replaced by the general analysis-failed message. The details
              // are only traced, and compliance may be left on.
              throw new Exception(Resources.IDS_ERR_DODAOPERATIONS);
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

	  /// <summary>
	  /// Chooses which configured operations run for this sample. Qual and Quant need an info.xml
	  /// under the method's DaMethod folder with worklist automation on, and a method type other
	  /// than exactly "Acquisition Only". TDAConversion needs the Acq registry switch to be exactly
	  /// "1".
	  /// </summary>
	  private void ListActiveDAOperations(string DataFilePath, string methodExecution)
	  {
		  //Tracing initialisation:
		  string methodName = "IxbeLorInfo.ListActiveDAOperations";
		  int traceLevel = 3;
		  AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

		  try
		  {
			  // The list is reused between calls, so it is cleared rather than replaced.
			  if (m_ActiveDAOperations != null)
			  {
				  m_ActiveDAOperations.Clear();
			  }
			  else
			  {
				  m_ActiveDAOperations = new List<DAOperationInfo>();
			  }
                // Throws when the data file does not hold exactly one .m method folder. That ends
                // the whole call before any operation runs.
                string MethodPath = GetDAMethodPath(DataFilePath);

			  if (string.IsNullOrEmpty(MethodPath))
			  {
				  throw new ArgumentException("methodPath is Null");
			  }

			  // Iterates in configuration load order; the caller sorts the result afterwards.
			  foreach (DAOperationInfo automationOperation in m_DAOperations)
			  {     
				  if (string.Equals(automationOperation.Name, "Qual", StringComparison.OrdinalIgnoreCase))
				  {
					  // IsAciveDAOperation returns false when info.xml is missing. It throws when
					  // the file is invalid and lacks a single WorklistAutomation element.
					  bool isActive = IsAciveDAOperation(Path.Combine(MethodPath, "DaMethod\\Qual"));

                      // The method-type comparison is exact and case-sensitive.
                      if (isActive && !string.Equals(methodExecution, "Acquisition Only"))
                      {
                          m_ActiveDAOperations.Add(automationOperation);
                      }
				  }
				  else if (string.Equals(automationOperation.Name, "Quant", StringComparison.OrdinalIgnoreCase))
				  {
					  bool isActive = IsAciveDAOperation(Path.Combine(MethodPath, "DaMethod\\Quant"));
                      if (isActive && !string.Equals(methodExecution, "Acquisition Only"))
                      {
                          m_ActiveDAOperations.Add(automationOperation);
                      }
				  }
				  else if (string.Equals(automationOperation.Name, "TDAConversion", StringComparison.OrdinalIgnoreCase))
				  {
					  string conversionFlag = null;

					  // With no switch value, no conversion is added.
					  if (CheckIfSubkeyExist("Software\\Agilent\\MassHunter\\WorkStation\\Acq", "TDAConversion") == true)
					  {
						  conversionFlag = GetValueFromRegistry("Software\\Agilent\\MassHunter\\WorkStation\\Acq", "TDAConversion");
						  if (string.Equals(conversionFlag, "1"))
						  {
							  m_ActiveDAOperations.Add(automationOperation);
						  }
					  }
				  }
			  }
		  }
		  catch (Exception e)
		  {
			  AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
			  throw;
		  }
		  finally
		  {
			  AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
		  }
	  }

	  /// <summary>
	  /// Runs QualAutomation.exe from the Qual installation on a data file after resolving a linked
	  /// Qual method. When the program's output reports an error, ApplicationException is thrown
	  /// carrying that text.
	  /// </summary>
	  private void ProcessQualOperation(string DataFilePath)
	  {
		  //Tracing initialisation:
		  string methodName = "IxbeLorInfo.ProcessQualOperation";
		  int traceLevel = 2;
		  AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

		  try
		  {
              if (string.IsNullOrEmpty(DataFilePath))
              {
                  throw new ArgumentException("DataFilePath is null or empty");
              }

              // Data files are folders, so their existence is checked with Directory.Exists.
              if (!Directory.Exists(DataFilePath))
              {
                  AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, string.Format("Data file {0} does not exist.", DataFilePath));
                  throw new ArgumentException(Resources.IDS_ERR_NODATAFILE);
              }
              // The listed Qual ProgramExecution entries run before QualAutomation.exe. Their
              // errors are collected in ExecuteDAPrograms and thrown from there.
              ExecuteDAPrograms(DataFilePath);

              // Get the DA Method Path for the data file.
              string methodPath = GetDAMethodPath(DataFilePath);

              // Resolve the Qual Method if there is option chosen as "Link".
              ResolveMethodOption("Qual", methodPath);

              string qualAutomationEXEPath = string.Empty;

              string qualAutomationEXEAbsPath = string.Empty;

              string qualAutomationHome = string.Empty;

              // Get the Automation Home key from registry.
              string AutomationExeKey = GetAutomationHome("Software\\Agilent\\MassHunter\\WorkStation\\Qual");

              // GetAutomationHome returns the name of the registry value that holds the Qual home
              // (AutomationHome or Home), or null. That name is then read from the same key.
              if(!string.IsNullOrEmpty(AutomationExeKey))
              {
                AutomationExeKey.Trim();

                qualAutomationHome  = GetValueFromRegistry("Software\\Agilent\\MassHunter\\WorkStation\\Qual", AutomationExeKey);
              }
              // Each step is skipped when the previous one produced nothing. The exe path then
              // stays empty, and File.Exists reports it as missing.
              if (!string.IsNullOrEmpty(qualAutomationHome))
              {
                  qualAutomationEXEPath = Path.Combine(qualAutomationHome, "Bin");
              }
              if(!string.IsNullOrEmpty(qualAutomationEXEPath))
              {
                  qualAutomationEXEAbsPath = Path.Combine(qualAutomationEXEPath, "QualAutomation.exe");
              }

              // A missing installation and a missing exe both end here with the same not-found
              // message.
              if (!File.Exists(qualAutomationEXEAbsPath))
              {
                  string strErrorMessage = Resources.IDS_ERR_NOPROGRAMPATHEXIST + " \"QualAutomation.exe\"";

                  AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, strErrorMessage);
                  throw new ApplicationException(strErrorMessage);
              }

              // 0 makes ExecuteDAProgram wait up to one hour.
              int timeout = 0;
              string consoleArgs = "\"" + DataFilePath + "\"";

              string procLog = null;
              int exitCode = 0;
              string errMessage = null;

              AgtVoyTrace.TraceMe.TraceInfo(traceLevel, methodName, string.Format("Qual Console command to be executed is : {0} {1}", qualAutomationEXEAbsPath, consoleArgs));
              exitCode = ExecuteDAProgram(qualAutomationEXEAbsPath, timeout, consoleArgs, ref procLog);
              // LogError must run before AddDAAutomationLog, because the latter deletes the temp
              // log once it has copied it.
              LogError(procLog, exitCode, ref errMessage);

            #region Log
              string header = string.Format(Resources.IDS_STR_HEADER_LINE, "Qual",
                  DateTime.Now.ToString(), TimeZone.CurrentTimeZone.StandardName);

              // The output is logged even on failure, so the data file log keeps the failing run's
              // text before the exception is thrown.
              AddDAAutomationLogHeader(DataFilePath, header);
              AddDAAutomationLog(DataFilePath, procLog);
              if (!string.IsNullOrEmpty(errMessage))
              {
                  AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, errMessage);
                  throw new ApplicationException(errMessage);
              }

            #endregion
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Runs the Quant step for a data file: Qual ProgramExecution programs first, then linked
      /// method resolution, then Quant analysis, then a report when the Quant method asks for one.
      /// Errors from analysis or report are gathered into one ApplicationException of at most 1000
      /// characters.
      /// </summary>
      private void ProcessQuantOperation(string DataFilePath)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::ProcessQUANTOperations";
          int traceLevel = 2;
          bool bIsError = false;
          string errorMessage = string.Empty;
          int exitCode = 0;
          string errMessages = "Data Analysis failed for following operations: ";

          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
         try
         {
             if (string.IsNullOrEmpty(DataFilePath))
             {
                AgtVoyTrace.TraceMe.TraceError(traceLevel,methodName, "DataFilePath is null or empty");
                 throw new ArgumentException("DataFilePath is null or empty");
             }
             if (Directory.Exists(DataFilePath) == false)
             {
                 throw new ArgumentException(Resources.IDS_ERR_NODATAFILE);
             }

            // ExecuteDAPrograms always reads the Qual info.xml, so Qual ProgramExecution programs
            // run here too. Any failure among them stops Quant before analysis starts.
            ExecuteDAPrograms(DataFilePath);

            // Get the DA Method Path for the data file.
            string methodPath = GetDAMethodPath(DataFilePath);

            // Resolve the Quant Method if there is option chosen as "Link".
            ResolveMethodOption("Quant", methodPath);

            // Prepare for the 'analyze' and 'repgen' automation.
            bIsError = !PrepareAndStartQuantAnalysis(m_ComplianceOn, DataFilePath, methodPath, out exitCode, out errorMessage);

            // When a compliance run returns USER_LOG_ON, the analysis is retried once with
            // compliance off, and the retry's result replaces the first.
            if((int)RptGenErrors.USER_LOG_ON == exitCode)
            {
                bIsError = !PrepareAndStartQuantAnalysis(false, DataFilePath, methodPath, out exitCode, out errorMessage);
            }

            // A failed analysis skips the report step entirely.
            if (bIsError)
            {
               errMessages += Environment.NewLine + "Quant: " + errorMessage;
            }
            else
            {
                try
                {
                    MethodData.IAgtMethodDARW pMethodDARW = null;
                    DAOperationInfo daOperationInfo;

                    // Builds the method reader named in the Quant configuration by loading its
                    // assembly by path. If no Quant configuration was loaded, the reader stays
                    // null and the check below throws; the outer handler turns that into the
                    // generic analysis error.
                    if (GetDAOperationDetails("Quant", out daOperationInfo))
                    {
                        pMethodDARW = Activator.CreateInstanceFrom(daOperationInfo.AssemblyName, daOperationInfo.ClassName).Unwrap() as MethodData.IAgtMethodDARW;
                    }
                    #region Test Code
                    if (pMethodDARW == null)
                    {
                        throw new NullReferenceException("pMethodDARW is null");
                    }
                    #endregion Test Code

                    bool bIssueRptGen = false;
                    string reportTemplateFile = string.Empty;
                    bool bPrintToDefPinter = false;
                    bool bPublish = false;
                    string publishOption = string.Empty;

                    // Load the Quant Method
                    pMethodDARW.LoadMethodInfo(methodPath);

                    // Get the Report Generation flag
                    string rptGenFlag = string.Empty;
                    pMethodDARW.GetMethodInfoField("GenerateReport", ref rptGenFlag);
                    // Each flag is on only when its field is exactly "1".
                    if (rptGenFlag.Equals("1"))
                    {
                        bIssueRptGen = true;
                    }
                    // Check report is to be generated
                    if (bIssueRptGen)
                    {
                        // Get Report Template
                        pMethodDARW.GetMethodInfoField("TemplateFile", ref reportTemplateFile);

                        // Get printoption
                        string printFlag = string.Empty;
                        pMethodDARW.GetMethodInfoField("Print", ref printFlag);
                        if (printFlag.Equals("1"))
                        {
                            bPrintToDefPinter = true;
                        }
                        // Get publish flag
                        string publishFlag = string.Empty;
                        pMethodDARW.GetMethodInfoField("Publish", ref publishFlag);
                        if (publishFlag.Equals("1"))
                        {
                            bPublish = true;
                        }
                        // Get publish options
                        pMethodDARW.GetMethodInfoField("PublishOption", ref publishOption);
                    }
                    // Set method to null
                    pMethodDARW = null;

                    // Template, print and publish settings are read only when a report is
                    // requested, and the reader is released before the console runs.
                    if (bIssueRptGen)
                    {
                        int exitCode1 = 0;
                        bIsError = !PrepareAndStartQuantReportGeneration(m_ComplianceOn, DataFilePath, reportTemplateFile, bPrintToDefPinter, bPublish, publishOption, out exitCode1, out errorMessage);

                        // The same single retry without compliance as for the analysis.
                        if ((int)RptGenErrors.USER_LOG_ON == exitCode1)
                        {
                            bIsError = !PrepareAndStartQuantReportGeneration(false, DataFilePath, reportTemplateFile, bPrintToDefPinter, bPublish, publishOption, out exitCode1, out errorMessage);
                        }

                        if (bIsError)
                        {
                            errMessages += Environment.NewLine + "Quant: " + errorMessage;
                        }
                    }
                }
                catch (Exception e)
                {
                    AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
                    throw;
                }
            }
            if (bIsError)
            {
                // Truncation keeps the message at 1000 characters in total: the first 997
                // characters plus "...".
                if (errMessages.Length > 1000)
                {
                    errMessages = errMessages.Substring(0, 997) + "...";
                }

                throw new ApplicationException(errMessages);
            }
        }
        catch (ArgumentException e)
        {
            AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
            throw;
        }
        catch (ApplicationException e)
        {
            AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
            throw;
        }
        catch (Exception e)
        {
            AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
            // ArgumentException and ApplicationException pass through unchanged. Anything else is
            // wrapped with the data file path, keeping the original as the inner exception.
            throw new Exception(Resources.IDS_ERR_DODAOPERATIONS + " \"" + DataFilePath + "\"", e);
        }
        finally
        {
            AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
        }
    }
    #endregion DoAutomationOperations

      /// <summary>
      /// Follows the same sequence as DoDAOperations, but with compliance objects, so Quant console
      /// runs carry the user and password.
      /// </summary>
      void IIxbeLorInfo.DoDAOperationsEx(string DataFilePath, IAgtCompliance pCompliance, IAgtSecurity pSecurity)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::IIxbeLorInfo.DoDAOperationsEx";
          int traceLevel = 1;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

          try
          {
		      DoConfiguration();
              SetComplianceDetails(pCompliance, pSecurity);
              ProcessDAOperations(DataFilePath);
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }


      /// <summary>
      /// Runs every ProgramExecution entry in the method's Qual info.xml in document order, with
      /// the data file path as the only argument. Each program's output is appended to the data
      /// file's log. A missing program throws ApplicationException. Errors from the programs are
      /// gathered into errMessages and thrown as an ApplicationException after all have run.
      /// </summary>
      private void ExecuteDAPrograms(string DataFilePath)
      {
          // Resolved before the try, so an invalid data file throws the method-path error straight
          // to the caller.
          string methodPath = GetDAMethodPath(DataFilePath);

          // Fixed to Qual, whichever caller runs this method.
          string DA_OPERATION = "Qual";

          string methodSubFolderPath = Path.Combine(methodPath, "DAMethod");

          string errMessages = "Data Analysis failed for following operations: ";
          bool bFoundError = false;

          try
          {
              // No Qual info.xml means there is nothing to run, and no error is raised.
              if (!File.Exists(Path.Combine(Path.Combine(methodSubFolderPath, DA_OPERATION), "info.xml")))
              {
                  return;
              }

              int programCount = GetProgramExecutionCount(methodSubFolderPath, DA_OPERATION);

              if (programCount > 0)
              {
                  string[] ArrAllDAOps = GetActiveDAOperations(methodPath);
                  // Execute Programs
                  for (int i = 0; i < programCount; i++)
                  {
                      // Rows are [child element name, text] for each child of the ProgramExecution
                      // element at position i.
                      string[,] ArrColumnInfo = GetProgramExecutionInfo(methodSubFolderPath, DA_OPERATION, i);

                      // Name of the program EXE to be executed
                      string programPath = null;

                      // Command to the EXE to execute the program
                      string consoleArgs = "\"" + DataFilePath + "\"";

                      // Program timeout in minutes
                      int timeout = 0;

                      // Loop through each child node of the program node
                      for (int j = 0; j <= ArrColumnInfo.GetUpperBound(0); j++)
                      {
                          // Child elements other than ProgramPath and Timeout are ignored. With no
                          // ProgramPath child, programPath stays null, and Path.Combine below
                          // throws ArgumentNullException when a Quant home is found.
                          switch (ArrColumnInfo[j, 0])
                          {
                              case "ProgramRegistryKeyValue":
                                  break;
                              case "ProgramPath":
                                  {
                                      programPath = ArrColumnInfo[j, 1];
                                  }

                                  break;
                              case "Timeout":
                                  {
                                      // A value that does not parse leaves timeout at 0, which
                                      // means one hour.
                                      int.TryParse(ArrColumnInfo[j, 1], out timeout);
                                  }

                                  break;
                          }
                      }

                      string programAbsolutePath = programPath;
                      bool bIsAbsPath = Path.IsPathRooted(programPath);

                      // Relative paths are joined to the Quant home. When there is no Quant home,
                      // the relative path is tried as it is, against the working directory.
                      if (!bIsAbsPath)
                      {
                          //Use the throttle port detection method.                              
                          string QuantHome = GetQuantHome();
                          if (!string.IsNullOrEmpty(QuantHome))
                          {
                              programAbsolutePath = Path.Combine(QuantHome, programPath);
                          }
                      }

                      // A missing program stops all remaining programs at once. A program that
                      // runs and fails does not.
                      if (!File.Exists(programAbsolutePath))
                      {
                          throw new ApplicationException(Resources.IDS_ERR_NOPROGRAMPATHEXIST + " \"" + programPath + "\"");
                      }
                      
                      string procLog = null;
                      int exitCode = 0;
                      string errMessage = null;

                      exitCode = ExecuteDAProgram(programAbsolutePath, timeout, consoleArgs, ref procLog);
                      LogError(procLog, exitCode, ref errMessage);
                      // A failed program does not stop the next one. Its message is added here,
                      // and the combined error is thrown after the loop.
                      if (errMessage != null)
                      {
                          errMessages += Environment.NewLine + DA_OPERATION + ": " + errMessage;
                          bFoundError = true;
                      }

                      #region Log
                      // The header and output are added for every program, whether it failed or
                      // not.
                      string header = string.Format(Resources.IDS_STR_HEADER_LINE, DA_OPERATION,
                          DateTime.Now.ToString(), TimeZone.CurrentTimeZone.StandardName);

                      AddDAAutomationLogHeader(DataFilePath, header);
                      AddDAAutomationLog(DataFilePath, procLog);

                      #endregion
                  }
              }
              if (bFoundError)
              {
                  throw new ApplicationException(errMessages);
              }
          }
          catch (Exception)
          {
              throw;
          }
      }

      /// <summary>
      /// Executes the Qual or Quant operations
      /// </summary>
      /// <param name="DataFilePath"></param>
      private void ProcessDAOperations(string DataFilePath)
      {

          //Tracing initialisation:
          string methodName = "IxbeLorInfo::ProcessDAOperations";
          int traceLevel = 2;


          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

          try
          {
              string errMessages = "Data Analysis failed for following operations: ";
              bool bFoundError = false;

              // A plain ApplicationException, which the catch below passes through unchanged.
              if (Directory.Exists(DataFilePath) == false)
              {
                  throw new ApplicationException(Resources.IDS_ERR_NODATAFILE);
              }

              // Get the DA Method Path for the data file
              string methodPath = GetDAMethodPath(DataFilePath);

              // Get the list of active DA Operations
              string[] ArrActiveDAOperations = GetActiveDAOperations(methodPath);

              // No active operation means no work and no error.
              if (ArrActiveDAOperations != null)
              {
                  // Execute for each active opeation
                  foreach (string strActiveDAOperation in ArrActiveDAOperations)
                  {
                      // ResolveMethodOption runs before the programs are counted, so a linked
                      // method's file is in place before any program or console reads it.
                      string methodSubFolderPath = Path.Combine(methodPath, "DAMethod");

                      // Resolve method option
                      ResolveMethodOption(strActiveDAOperation, methodPath);

                      // Get the number of programs to be executed
                      int programCount = GetProgramExecutionCount(methodSubFolderPath, strActiveDAOperation);

                      // Active operations always have an info.xml, so the count lookup does not
                      // throw for a missing file. When the file lists programs, they replace the
                      // built-in step for that operation.
                      if (programCount > 0)
                      {
                          // Execute Programs
                          for (int i = 0; i < programCount; i++)
                          {
                              string[,] ArrColumnInfo = GetProgramExecutionInfo(methodSubFolderPath, strActiveDAOperation, i);

                              // Name of the program EXE to be executed
                              string programPath = null;

                              // Command to the EXE to execute the program
                              string consoleArgs = "\"" + DataFilePath + "\"";

                              // Program timeout in minutes
                              int timeout = 0;

                              // Loop through each child node of the program node
                              for (int j = 0; j <= ArrColumnInfo.GetUpperBound(0); j++)
                              {
                                  switch (ArrColumnInfo[j, 0])
                                  {
                                      case "ProgramRegistryKeyValue":
                                          break;
                                      case "ProgramPath":
                                          {
                                              programPath = ArrColumnInfo[j, 1];
                                          }

                                          break;
                                      case "Timeout":
                                          {
                                              // Unlike ExecuteDAPrograms, a non-numeric Timeout
                                              // throws here and ends the run with the generic
                                              // message.
                                              timeout = System.Convert.ToInt32(ArrColumnInfo[j, 1]);
                                          }

                                          break;
                                  }
                              }

                              string programAbsolutePath = programPath;
                              bool bIsAbsPath = Path.IsPathRooted(programPath);
                              if (bIsAbsPath == false)
                              {
                                  //Use the throttle port detection method.                              
                                  string QuantHome = GetQuantHome();
                                  // An empty Quant home gives Path.Combine("", path), which
                                  // returns the relative path unchanged.
                                  if (QuantHome != null)
                                  {
                                      programAbsolutePath = Path.Combine(QuantHome, programPath);
                                  }
                              }

                              // A missing program aborts the whole run, including any later
                              // operations.
                              if (!File.Exists(programAbsolutePath))
                              {
                                  string errorMessage = Resources.IDS_ERR_NOPROGRAMPATHEXIST + " \"" + programPath + "\"";
                                  AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, errorMessage);

                                  throw new ApplicationException(errorMessage);
                              }

                              //Attempt to start the DA program at programAbsolutePath
                              try
                              {
                                  string procLog = null;
                                  int exitCode = 0;
                                  string errMessage = null;

                                  // Failures from a program that ran are collected, and later
                                  // programs and operations still run.
                                  exitCode = ExecuteDAProgram(programAbsolutePath, timeout, consoleArgs, ref procLog);
                                  LogError(procLog, exitCode, ref errMessage);
                                  if (errMessage != null)
                                  {
                                      errMessages += Environment.NewLine + strActiveDAOperation + ": " + errMessage;
                                      bFoundError = true;
                                  }

                                  #region Log

                                  string header = string.Format(Resources.IDS_STR_HEADER_LINE, strActiveDAOperation,
                                      DateTime.Now.ToString(), TimeZone.CurrentTimeZone.StandardName);

                                  AddDAAutomationLogHeader(DataFilePath, header);
                                  AddDAAutomationLog(DataFilePath, procLog);
                                  #endregion
                              }
                              catch (Exception ex)
                              {
                                  AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                                  throw;
                              }
                          }
                      }
                      else
                      {
                          // If no program executions are found, then execute built-ins in the following sequence

                          if (strActiveDAOperation.Equals("Qual"))
                          {
                              //Access registry
                              string qualAutomationEXEPath = string.Empty;
                              string qualAutomationHome = string.Empty;
                              string qualAutomationEXE = string.Empty;

                              // Get the Automation Home key from registry.
                              string AutomationExeKey = GetAutomationHome("Software\\Agilent\\MassHunter\\WorkStation\\Qual");
                              AutomationExeKey.Trim();

                              if (!string.IsNullOrEmpty(AutomationExeKey))
                              {
                                  qualAutomationHome = GetValueFromRegistry("Software\\Agilent\\MassHunter\\WorkStation\\Qual", AutomationExeKey);
                              }

                              if (!string.IsNullOrEmpty(qualAutomationHome))
                              {
                                  qualAutomationEXEPath = Path.Combine(qualAutomationHome, "Bin");
                              }

                             if (!string.IsNullOrEmpty(qualAutomationEXEPath))
                             {
                                  qualAutomationEXE = Path.Combine(qualAutomationEXEPath, "QualAutomation.exe");
                             }

                             // The same QualAutomation.exe lookup as in ProcessQualOperation.
                             if (!File.Exists(qualAutomationEXE))
                              {
                                  string strErrorMessage = Resources.IDS_ERR_NOPROGRAMPATHEXIST + " \"QualAutomation.exe\"";

                                  AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, strErrorMessage);
                                  throw new ApplicationException(strErrorMessage);
                              }

                              int timeout = 0;
                              string consoleArgs = "\"" + DataFilePath + "\"";

                              try
                              {
                                  string procLog = null;
                                  int exitCode = 0;
                                  string errMessage = null;

                                  // No timeout is set, so the one-hour default applies.
                                  exitCode = ExecuteDAProgram(qualAutomationEXE, timeout, consoleArgs, ref procLog);
                                  LogError(procLog, exitCode, ref errMessage);
                                  if (errMessage != null)
                                  {
                                      errMessages += Environment.NewLine + strActiveDAOperation + ": " + errMessage;
                                      bFoundError = true;
                                  }

                                  #region Log

                                  string header = string.Format(Resources.IDS_STR_HEADER_LINE, strActiveDAOperation,
                                      DateTime.Now.ToString(), TimeZone.CurrentTimeZone.StandardName);

                                  AddDAAutomationLogHeader(DataFilePath, header);
                                  AddDAAutomationLog(DataFilePath, procLog);

                                  #endregion
                              }
                              catch (Exception)
                              {
                                  throw;
                              }
                          }
                          else
                          {

                              // An operation other than Qual or Quant with no program entries does
                              // nothing.
                              if (strActiveDAOperation.Equals("Quant"))
                              {
                                  int exitCode = 0;
                                  string errorMessage = string.Empty;

                                  // Prepare for the 'analyze' automation.
                                  bool bQuantError = !PrepareAndStartQuantAnalysis(m_ComplianceOn, DataFilePath, methodPath, out exitCode, out errorMessage);

                                  // Retries once with compliance off when the console reports
                                  // USER_LOG_ON.
                                  if ((int)RptGenErrors.USER_LOG_ON == exitCode)
                                  {
                                      bQuantError = !PrepareAndStartQuantAnalysis(false, DataFilePath, methodPath, out exitCode, out errorMessage);
                                  }

                                  // The Quant result is kept apart from bFoundError, so a failure
                                  // recorded by an earlier operation is kept. The order of
                                  // operations follows GetDirectories.
                                  if (bQuantError)
                                  {
                                      bFoundError = true;
                                      errMessages += Environment.NewLine + strActiveDAOperation + ": " + errorMessage;
                                  }
                                  else
                                  {
                                      try
                                      {
                                          MethodData.IAgtMethodDARW pMethodDARW = null;
                                          DAOperationInfo daOperationInfo;

                                          // Creates the reader the same way as
                                          // ProcessQuantOperation. A missing Quant configuration
                                          // makes the null check below throw.
                                          if (GetDAOperationDetails("Quant", out daOperationInfo))
                                          {
                                              pMethodDARW = Activator.CreateInstanceFrom(daOperationInfo.AssemblyName, daOperationInfo.ClassName).Unwrap() as MethodData.IAgtMethodDARW;
                                          }
                                          #region Test Code
                                          if (pMethodDARW == null)
                                          {
                                              throw new NullReferenceException("pMethodDARW is null");
                                          }
                                          #endregion Test Code

                                          bool bIssueRptGen = false;
                                          string reportTemplateFile = string.Empty;
                                          bool bPrintToDefPinter = false;
                                          bool bPublish = false;
                                          string publishOption = string.Empty;

                                          // Load the Quant Method
                                          pMethodDARW.LoadMethodInfo(methodPath);

                                          // Get the Report Generation flag
                                          string rptGenFlag = string.Empty;
                                          pMethodDARW.GetMethodInfoField("GenerateReport", ref rptGenFlag);
                                          if (rptGenFlag.Equals("1"))
                                          {
                                              bIssueRptGen = true;
                                          }
                                          // Check report is to be generated
                                          if (bIssueRptGen)
                                          {
                                              // Get Report Template
                                              pMethodDARW.GetMethodInfoField("TemplateFile", ref reportTemplateFile);

                                              // Get printoption
                                              string printFlag = string.Empty;
                                              pMethodDARW.GetMethodInfoField("Print", ref printFlag);
                                              if (printFlag.Equals("1"))
                                              {
                                                  bPrintToDefPinter = true;
                                              }
                                              // Get publish flag
                                              string publishFlag = string.Empty;
                                              pMethodDARW.GetMethodInfoField("Publish", ref publishFlag);
                                              if (publishFlag.Equals("1"))
                                              {
                                                  bPublish = true;
                                              }
                                              // Get publish options
                                              pMethodDARW.GetMethodInfoField("PublishOption", ref publishOption);
                                          }
                                          // Set method to null
                                          pMethodDARW = null;

                                          if (bIssueRptGen)
                                          {
                                              int exitCode1 = 0;
                                              bool bRptError = !PrepareAndStartQuantReportGeneration(m_ComplianceOn, DataFilePath, reportTemplateFile, bPrintToDefPinter, bPublish, publishOption, out exitCode1, out errorMessage);

                                              if ((int)RptGenErrors.USER_LOG_ON == exitCode1)
                                              {
                                                  bRptError = !PrepareAndStartQuantReportGeneration(false, DataFilePath, reportTemplateFile, bPrintToDefPinter, bPublish, publishOption, out exitCode1, out errorMessage);
                                              }

                                              if (bRptError)
                                              {
                                                  bFoundError = true;
                                                  errMessages += Environment.NewLine + strActiveDAOperation + ": " + errorMessage;
                                              }
                                          }
                                      }
                                      catch
                                      {
                                          throw;
                                      }
                                  }
                              }
                          }
                      }
                  }
              }

              if (bFoundError)
              {
                  // The same 1000-character limit as in ProcessQuantOperation.
                  if (errMessages.Length > 1000)
                  {
                      errMessages = errMessages.Substring(0, 997) + "...";
                  }
                  throw new ApplicationException(errMessages);
              }
          }
		    catch(ApplicationException e)
		    {
                AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
			    throw;
		    }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              // Errors other than ApplicationException keep their details only in the trace; the
              // caller gets the generic message and the path.
              throw new Exception(Resources.IDS_ERR_DODAOPERATIONS + " \"" + DataFilePath + "\"");
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }


      /// <summary>
      /// Generates the Quant report of a single sample through the Quant console
      /// </summary>
      private bool PrepareAndStartQuantReportGeneration(bool bIsComplianceOn, string DataFilePath, string templateFile,
          bool bPrintToDefPinter, bool bPublish, string publishOption, out int procExitCode, out string errorMessage)
      { 
	      //Tracing initialisation:
	      string methodName = "IxbeLorInfo::PrepareAndStartQuantReportGeneration";
	      int traceLevel = 3;
	      AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          // Returns false when the console run fails. A missing console or script throws instead.
          bool bStatus = true;

          try
          {
              procExitCode = 0;
              errorMessage = string.Empty;

	          string quantConsoleEXEPath = string.Empty;
              string quantScriptPath = string.Empty;
              string errorMsg = string.Empty;
              string parameterString = string.Empty;

              // Stops before anything is deleted if the console or the report script is missing.
              bStatus = GetQuantEXEPath(out quantConsoleEXEPath, out errorMsg);
              if (bStatus == false)
              {
                  throw new ApplicationException(errorMsg);
              }

              bStatus = GetReportScriptPath(out quantScriptPath, out errorMsg);
              if (bStatus == false)
              {
                  throw new ApplicationException(errorMsg);
              }

              string dataPathName = string.Empty;
              string dataFileName = string.Empty;

              string daBatchPath = string.Empty;
              string daBatchName = string.Empty;

              string DAReportPath = string.Empty;
              string outputExcelFile = string.Empty;

              string printer = string.Empty;
              string reportResultFile = string.Empty;

              // Get the path of the data file path name & the data file name
              dataPathName = Path.GetDirectoryName(DataFilePath);
              // For D:\Data\S1.d this gives D:\Data and S1.d. The stem S1 names the batch file
              // S1.batch.bin and the report paths below.
              dataFileName = Path.GetFileName(DataFilePath);

              // Get the name of the quant batch.bin file
              daBatchName = Path.GetFileNameWithoutExtension(dataFileName) + ".batch.bin";

              // Get the path of the quant reports folder inside the data file
              daBatchPath = Path.Combine(DataFilePath, @"Results\Quant");
              // Final destination inside the data file, which is
              // <data>\Results\Quant\QuantReports\S1 for that example.
              daBatchPath = Path.Combine(daBatchPath, "QuantReports");
              daBatchPath = Path.Combine(daBatchPath, Path.GetFileNameWithoutExtension(dataFileName));

              // Report status file inside the data file
              string tmpResPath = Path.Combine(DataFilePath, @"Results\Quant\AutomationStatus");
              // Copy of the status file kept inside the data file:
              // <data>\Results\Quant\AutomationStatus\S1.report.xml.
              string reportResultFileOld = Path.Combine(tmpResPath, Path.GetFileNameWithoutExtension(dataFileName) + ".report.xml");

              // Report status file written by the Quant console
              reportResultFile = Path.Combine(dataPathName, "AutomationStatus");
              // The console writes its status file next to the data file, for example
              // D:\Data\AutomationStatus\S1.report.xml.
              reportResultFile = Path.Combine(reportResultFile, Path.GetFileNameWithoutExtension(dataFileName) + ".report.xml");

              // Removed before the run, so any status file found afterwards belongs to this run.
              // GenerateQuantReport treats a missing status file as a failure.
              if (File.Exists(reportResultFile))
              {
                  FileSystemInfo toBeDeleted = new FileInfo(reportResultFile);
                  DeleteDirectory(toBeDeleted);
              }

              // -- Getting the report path
              string reportFilePath = Path.Combine(dataPathName, "QuantReports");
              reportFilePath = Path.Combine(reportFilePath, Path.GetFileNameWithoutExtension(dataFileName));

              // Old reports for this sample beside the data file are removed, so the copy below
              // carries only this run's output.
              if (Directory.Exists(reportFilePath))
              {
                  DirectoryInfo attribToChange = new DirectoryInfo(reportFilePath);
                  DeleteDirectory(attribToChange);
              }

              //Get the file names for output file
              DAReportPath = templateFile;
              outputExcelFile = Path.GetFileNameWithoutExtension(dataFileName) + ".xls";

              // Printer options logic
              if (bPrintToDefPinter)
              {
                  printer = "Default";
              }

              // Compose the parameterString using the method and the dynamic values
              parameterString = String.Format("-script={0}", quantScriptPath);
              // Each -DefineConstant passes one name=value pair to the script. The pair is quoted
              // as a whole, so spaces in paths survive.
              parameterString += " ";
              parameterString += String.Format("-DefineConstant=\"DataFileName={0}\"", dataFileName);
              parameterString += " ";
              parameterString += String.Format("-DefineConstant=\"DABatchPathName={0}\"", dataPathName);
              parameterString += " ";
              parameterString += String.Format("-DefineConstant=\"DABatchFileName={0}\"", daBatchName);
              parameterString += " ";
              parameterString += String.Format("-DefineConstant=\"DAReportPathFileName={0}\"", DAReportPath);
              parameterString += " ";
              parameterString += String.Format("-DefineConstant=\"OutputExcelFile={0}\"", outputExcelFile);
              if (bPrintToDefPinter)
              {
                  parameterString += " ";
                  parameterString += String.Format("-DefineConstant=\"Printer={0}\"", printer);
              }
              if (bPublish)
              {
                  parameterString += " ";
                  parameterString += String.Format("-DefineConstant=\"Publish={0}\"", publishOption);
              }
              // The credentials are passed both as script constants and as the console's -user and
              // -password switches. The retry after USER_LOG_ON calls this method with compliance
              // off, which leaves them out.
              if (bIsComplianceOn)
              {
                  parameterString += " ";
                  parameterString += String.Format("-DefineConstant=\"User={0}\"", m_UserName);
                  parameterString += " ";
                  parameterString += String.Format("-DefineConstant=\"Password={0}\"", m_Codex);
                  parameterString += " ";
                  parameterString += String.Format("-DefineConstant=\"Reason={0}\"", Resources.IDS_STR_WKL_AUTOMATION_REASON);
                  parameterString += " ";
                  parameterString += String.Format("-user={0}", m_UserName);
                  parameterString += " ";
                  parameterString += String.Format("-password={0}", m_Codex);
              }

              // Execute the command at QuantConsole
              int timeout = 0;
              // Every occurrence of the password value is replaced with asterisks in the traced
              // copy only; the console receives the real string.
              string logParameterString = string.IsNullOrEmpty(m_Codex) ? parameterString : parameterString.Replace(m_Codex, "********");
              AgtVoyTrace.TraceMe.TraceInfo(traceLevel, methodName, string.Format("Quant Report Console command to be executed is : {0} {1}", quantConsoleEXEPath, logParameterString));
              bStatus = GenerateQuantReport(quantConsoleEXEPath, timeout, parameterString, reportResultFile, out procExitCode, out errorMsg);
              if (bStatus == false)
              {
                  // When neither the status file nor the exit code gave a message, the caller is
                  // pointed at the data file's Log\DAAutomation.txt.
                  if (string.IsNullOrEmpty(errorMsg))
                  {
                      string strCompleteAutomationLogPath = Path.Combine(DataFilePath, "Log");
                      strCompleteAutomationLogPath = Path.Combine(strCompleteAutomationLogPath, "DAAutomation.txt");

                      errorMsg = string.Format(Resources.IDS_STR_DAUTOMATION_LOG_MSG, strCompleteAutomationLogPath);
                  }

                  errorMessage = errorMsg;
                  bStatus = false;
              }

              string header = string.Format(Resources.IDS_STR_HEADER_LINE, Resources.IDS_STR_QUANT_RPT_GENERATION,
                  DateTime.Now.ToString(), TimeZone.CurrentTimeZone.StandardName);

              AddDAAutomationLogHeader(DataFilePath, header);
              // logFilePath is the temp log that ThreadProc wrote for the console run that just
              // finished. Appending it also deletes it.
              AddDAAutomationLog(DataFilePath, logFilePath);

              if (!Directory.Exists(tmpResPath))
              {
                  Directory.CreateDirectory(tmpResPath);
              }

              if (!Directory.Exists(daBatchPath))
              {
                  Directory.CreateDirectory(daBatchPath);
              }

              // This copy does not overwrite. It relies on the analysis step, which runs first in
              // both callers and removes <data>\Results\Quant, having cleared any earlier copy.
              if (File.Exists(reportResultFile))
              {
                  File.Copy(reportResultFile, reportResultFileOld);
              }

              //copy report result
              if (Directory.Exists(reportFilePath))
              {
                  // Files with the same name already in the destination are overwritten.
                  CopyDirectory(reportFilePath, daBatchPath, true);
              }

              return bStatus;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Runs the single-sample analysis script through the Quant console, then copies the results
      /// into the data file. Returns false when the console reports failure. Throws when the
      /// console or script is missing, or when a file operation fails.
      /// </summary>
      private bool PrepareAndStartQuantAnalysis(bool bIsComplianceOn, string DataFilePath, string methodPath, out int procExitCode, out string errorMessage)
      {
	      //Tracing initialisation:
	      string methodName = "IxbeLorInfo::PrepareAndStartQuantAnalysis";
	      int traceLevel = 3;
	      AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          try
          {
              errorMessage = string.Empty;
              procExitCode = 0;

              // First step - prepare for automation - Quant Console Paths
	          bool bStatus = true;
	          string quantConsoleEXEPath = string.Empty;
              string quantScriptPath = string.Empty;
              string dataPathName = string.Empty;
              string dataFileName = string.Empty;
              string MethodPathName = string.Empty;
              string MethodFileName = string.Empty;
              string errorMsg = string.Empty;
              string parameterString = string.Empty;

              // Both lookups happen before any file is deleted.
              bStatus = GetQuantEXEPath(out quantConsoleEXEPath, out errorMsg);
              if (bStatus == false)
              {
                  throw new ApplicationException(errorMsg);
              }

              bStatus = GetAnalyseSingleSampleScriptPath(out quantScriptPath, out errorMsg);
              if (bStatus == false)
              {
                  throw new ApplicationException(errorMsg);
              }

              // Get the path of the data file path name & the data file name
              dataPathName = Path.GetDirectoryName(DataFilePath);
              // For D:\Data\S1.d, dataPathName is D:\Data and dataFileName is S1.d.
              dataFileName = Path.GetFileName(DataFilePath);

              // Set the Method Related variables
              MethodPathName = Path.Combine(methodPath, "DaMethod\\Quant");
              MethodFileName = "quantitative.quantmethod.xml";

              // Compose the parameterString using the method and the dynamic values
              parameterString = String.Format("-script={0}", quantScriptPath);
              parameterString += " ";
              parameterString += String.Format("-DefineConstant=\"DataPathName={0}\"", dataPathName);
              parameterString += " ";
              parameterString += String.Format("-DefineConstant=\"DataFileName={0}\"", dataFileName);
              parameterString += " ";
              parameterString += String.Format("-DefineConstant=\"DAMethodPathName={0}\"", MethodPathName);
              parameterString += " ";
              parameterString += String.Format("-DefineConstant=\"DAMethodFileName={0}\"", MethodFileName);
              // Credentials are sent only on the first attempt; the USER_LOG_ON retry passes
              // false.
              if (bIsComplianceOn)
              {
                  parameterString += " ";
                  parameterString += String.Format("-DefineConstant=\"User={0}\"", m_UserName);
                  parameterString += " ";
                  parameterString += String.Format("-DefineConstant=\"Password={0}\"", m_Codex);
                  parameterString += " ";
                  parameterString += String.Format("-DefineConstant=\"Reason={0}\"", Resources.IDS_STR_WKL_AUTOMATION_REASON);
                  parameterString += " ";
                  parameterString += String.Format("-user={0}", m_UserName);
                  parameterString += " ";
                  parameterString += String.Format("-password={0}", m_Codex);
              }

              int timeout = 0;

              // Get compResultFileXML - The file name that has been used by Quant to indicate DA status
              string compResultFileXML = Path.Combine(dataPathName, "AutomationStatus");
              // The console writes this status file beside the data file, for example
              // D:\Data\AutomationStatus\S1.analyze.xml.
              compResultFileXML = Path.Combine(compResultFileXML, Path.GetFileNameWithoutExtension(dataFileName) + ".analyze.xml");

              // Clear the QuantResults, AutomationStatus and Results/Quant directories in data file
              if (File.Exists(compResultFileXML))
              {
                  FileSystemInfo toBeDeleted = new FileInfo(compResultFileXML);
                  DeleteDirectory(toBeDeleted);
              }
              
              string tmpAuditFilePath1 = String.Empty;
              string tmpBatchFilePath1 = String.Empty;
              string tmpDataPath = String.Empty;

              // Batch and audit files that the console writes under D:\Data\QuantResults. Stale
              // copies are removed so that only this run's files are copied in.
              tmpDataPath = Path.Combine(dataPathName, "QuantResults");
              tmpBatchFilePath1 = Path.Combine(tmpDataPath, Path.GetFileNameWithoutExtension(dataFileName) + ".batch.bin");
              tmpAuditFilePath1 = Path.Combine(tmpDataPath, Path.GetFileNameWithoutExtension(dataFileName) + ".audit.xml");

              if (File.Exists(tmpBatchFilePath1))
              {
                  FileSystemInfo toBeDeleted = new FileInfo(tmpBatchFilePath1);

                  DeleteDirectory(toBeDeleted);
              }
              if (File.Exists(tmpAuditFilePath1))
              {
                  FileSystemInfo toBeDeleted = new FileInfo(tmpAuditFilePath1);

                  DeleteDirectory(toBeDeleted);
              }

              string tmpResDir = string.Empty;

              tmpResDir = Path.Combine(DataFilePath, @"Results\Quant");

              // Clears all earlier Quant results inside the data file, including any report folder
              // and report status, before the new analysis.
              if (Directory.Exists(tmpResDir))
              {
                  DirectoryInfo toBeDeleted = new DirectoryInfo(tmpResDir);

                  DeleteDirectory(toBeDeleted);
              }


              
              // Execute the command at QuantConsole
              string logParameterString = string.IsNullOrEmpty(m_Codex) ? parameterString : parameterString.Replace(m_Codex, "********");
              AgtVoyTrace.TraceMe.TraceInfo(traceLevel, methodName, string.Format("Quant Analysis Console command to be executed is : {0} {1}", quantConsoleEXEPath, logParameterString));
              bStatus = DoQuantAnalysis(quantConsoleEXEPath, timeout, parameterString, compResultFileXML, out procExitCode, out errorMsg);
              // An empty message is replaced with a pointer to the data file's log.
              if (bStatus == false)
              {
                  if (string.IsNullOrEmpty(errorMsg))
                  {
                      string strCompleteAutomationLogPath = Path.Combine(DataFilePath, "Log");
                      strCompleteAutomationLogPath = Path.Combine(strCompleteAutomationLogPath, "DAAutomation.txt"); 

                      errorMsg = string.Format(Resources.IDS_STR_DAUTOMATION_LOG_MSG, strCompleteAutomationLogPath);
                  }

                  errorMessage = errorMsg;
                  bStatus = false;
              }

              string header = string.Format(Resources.IDS_STR_HEADER_LINE, "Quant",
                  DateTime.Now.ToString(), TimeZone.CurrentTimeZone.StandardName);

              AddDAAutomationLogHeader(DataFilePath, header);
              // Appends the console output captured in logFilePath, then deletes that temp file.
              AddDAAutomationLog(DataFilePath, logFilePath);

              string dataResultsPath = Path.Combine(DataFilePath, @"Results\Quant\QuantResults");
              string dataAutomationPath = Path.Combine(DataFilePath, @"Results\Quant\AutomationStatus");

              // Both folders are created even after a failed run, so the copies below have
              // somewhere to go.
              if (!Directory.Exists(dataResultsPath))
              {
                  Directory.CreateDirectory(dataResultsPath);
              }

              if (!Directory.Exists(dataAutomationPath))
              {
                  Directory.CreateDirectory(dataAutomationPath);
              }

              // Passsing _bin file path and _audit files paths to Acq
              if (File.Exists(tmpBatchFilePath1))
              {
                  string tmpBatchFile = Path.Combine(dataResultsPath, Path.GetFileName(tmpBatchFilePath1));
                  // The copies overwrite, so a repeated analysis replaces the earlier files.
                  File.Copy(tmpBatchFilePath1, tmpBatchFile, true);
              }

              if (File.Exists(tmpAuditFilePath1))
              {
                  string tmpAuditFile = Path.Combine(dataResultsPath, Path.GetFileName(tmpAuditFilePath1));
                  File.Copy(tmpAuditFilePath1, tmpAuditFile, true);
              }

              //Copy the status xml at to Results/AutomationStatus folder for analyze status
              if (File.Exists(compResultFileXML))
              {
                  string tmpAnalyzeStatus = Path.Combine(dataAutomationPath, Path.GetFileName(compResultFileXML));
                  File.Copy(compResultFileXML, tmpAnalyzeStatus, true);
              }

              return bStatus;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Method to generate report for the sample processed in quant batch
      /// </summary>
      /// <param name="quantConsoleEXEPath"></param>
      /// <param name="timeout"></param>
      /// <param name="parameterString"></param>
      /// <param name="reportResultFile"></param>
      /// <param name="procExitCode"></param>
      /// <param name="errMessage"></param>
      /// <returns>true if printing or publishing passed successfully; 
      /// false printing or publishing failed</returns>
      private bool GenerateQuantReport(string quantConsoleEXEPath, int timeout,string parameterString, string reportResultFile, out int procExitCode, out string errMessage)
      {
	      //Tracing initialisation:
	      string methodName = "IxbeLorInfo::GenerateQuantReport";
	      int traceLevel = 3;
	      AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          // Starts the console with its output captured, waits up to the timeout, then decides
          // success from the report status file. A Status other than Success (any case) fails with
          // the ErrorMessage text. A file without a Status element counts as success. A missing
          // file fails with a message chosen by exit code.
          bool bDallocSucceeded = true;
          procExitCode = 0;
          errMessage = string.Empty;

          try
          {
              // timeout is given in seconds: 0 becomes 3,600,000 ms (one hour), and 90 becomes
              // 90,000 ms.
              if (timeout == 0)
              {
                  timeout = 1000 * 3600; // for 1 hour
              }
              else
              {
                  timeout = timeout * 1000;
              }

              // Redirecting output requires UseShellExecute to be false. No window is shown.
              ProcessStartInfo ProcessInfo = new ProcessStartInfo();
              ProcessInfo.FileName = quantConsoleEXEPath;
              ProcessInfo.Arguments = parameterString;
              ProcessInfo.RedirectStandardOutput = true;
              ProcessInfo.UseShellExecute = false;
              ProcessInfo.WindowStyle = ProcessWindowStyle.Hidden;
              ProcessInfo.CreateNoWindow = true;

              // Start the process            
              daProc = new Process();
              daProc.StartInfo = ProcessInfo;
              daProc.Start();

              // Access the standard output streams of QuantConsole
              outReader = daProc.StandardOutput;
              // ThreadProc reads daProc and outReader from the fields, so both must be set before
              // the thread starts.
              Thread logThread = new Thread(new ThreadStart(ThreadProc));
              logThread.Start();

              // Waits at most timeout ms. HasExited then tells a normal exit apart from a timeout.
              daProc.WaitForExit(timeout);
              bool bIsExited = true;
              bIsExited = daProc.HasExited;

              // On timeout, the log thread is stopped and the process is killed before
              // TimeoutException propagates.
              if (!bIsExited)
              {
                  logThread.Abort();

                  daProc.Kill();
                  throw new TimeoutException();
              }

              // Joining before the exit code is read ensures that the log thread has finished
              // writing and has set logFilePath.
              logThread.Join();
              procExitCode = daProc.ExitCode;
              
              if (File.Exists(reportResultFile))
              {
                  // Parse the XML File to get the exit code
                  XmlDocument doc = new XmlDocument();
                  doc.XmlResolver = null;
                  doc.Load(reportResultFile);
                  
                  XmlNode statusXpath = doc.SelectSingleNode("//SequenceAutomationStatus/Status");
                  if (statusXpath != null)
                  {
                      // Only a Status text other than Success fails. The ErrorMessage element,
                      // when present, supplies the message.
                      if (!statusXpath.InnerText.Equals("Success", StringComparison.OrdinalIgnoreCase))
                      {
                          bDallocSucceeded = false;

                          XmlNode errorMessageXpath = doc.SelectSingleNode("//SequenceAutomationStatus/ErrorMessage");
                          if (errorMessageXpath != null)
                          {
                              errMessage = errorMessageXpath.InnerText;
                          }
                      }
                  }
              }
              else
              {
                  bDallocSucceeded = false;
                  // Only the three compliance-related codes get a message. Any other code leaves
                  // the message empty, so the caller substitutes the log-file pointer.
                  switch (daProc.ExitCode)
                  {
                      // DA_USER_LOGIN_FAILED
                      case (int)RptGenErrors.DA_USER_LOGIN_FAILED:
                          errMessage = string.Format(Resources.IDS_ERR_QUANT_COMPLIANCE_LOGIN, m_UserName);
                          break;
                      // DA_USER_LOG_ON
                      case (int)RptGenErrors.USER_LOG_ON:
                          errMessage = Resources.IDS_ERR_QUANT_COMPLIANCE_NOT_REQ;
                          break;
                      // DA_USER_LOG_OFF
                      case (int)RptGenErrors.USER_LOG_OFF:
                          errMessage = Resources.IDS_ERR_QUANT_COMPLIANCE_REQ;
                          break;
                      default:
                          errMessage = string.Empty;
                          break;
                  }
              }
          }
          catch (TimeoutException e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw e;
          }
          catch (Exception e)
          {
              // Errors other than a timeout return false with an empty message instead of
              // throwing.
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              bDallocSucceeded = false;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
          return bDallocSucceeded;
      }

	  /// <summary>
	  /// Runs the Quant console analysis and reads its automation status file.
	  /// </summary>
	  /// <param name="quantConsoleEXEPath"></param>
	  /// <param name="timeout"></param>
	  /// <param name="parameterString"></param>
	  /// <param name="automationStatusResultFile"></param>
	  /// <param name="procExitCode"></param>
	  /// <param name="errMessage"></param>
	  /// <returns></returns>
	  private bool DoQuantAnalysis(string quantConsoleEXEPath, int timeout, string parameterString, string automationStatusResultFile, out int procExitCode, out string errMessage)
      {
	      //Tracing initialisation:
	      string methodName = "IxbeLorInfo::DoQuantAnalysis";
	      int traceLevel = 4;
	      AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          // Uses the same process handling and status rules as GenerateQuantReport, but reads the
          // analyze status file instead of the report one.
          bool bDallocSucceeded = true;
          errMessage = string.Empty;
          procExitCode = 0;

          try
          {
              // Converts seconds to milliseconds, with 0 meaning one hour.
              if (timeout == 0)
              {
                  timeout = 1000 * 3600; // for 1 hour
              }
              else
              {
                  timeout = timeout * 1000;
              }

              ProcessStartInfo ProcessInfo = new ProcessStartInfo();
              ProcessInfo.FileName = quantConsoleEXEPath;
              ProcessInfo.Arguments = parameterString;
              ProcessInfo.RedirectStandardOutput = true;
              ProcessInfo.UseShellExecute = false;
              ProcessInfo.WindowStyle = ProcessWindowStyle.Hidden;
              ProcessInfo.CreateNoWindow = true;

              // Start the process            
              daProc = new Process();
              daProc.StartInfo = ProcessInfo;
              daProc.Start();

              // Access the standard output streams of QuantConsole
              outReader = daProc.StandardOutput;
              Thread logThread = new Thread(new ThreadStart(ThreadProc));
              logThread.Start();

              daProc.WaitForExit(timeout);
              bool bIsExited = true;
              bIsExited = daProc.HasExited;

              if (!bIsExited)
              {
                  logThread.Abort();

                  daProc.Kill();
                  throw new TimeoutException();
              }

              logThread.Join();
              procExitCode = daProc.ExitCode;

              if (File.Exists(automationStatusResultFile))
              {
                  // Parse the XML File to get the exit code
                  XmlDocument doc = new XmlDocument();
                  doc.XmlResolver = null;
                  doc.Load(automationStatusResultFile);

                  // The // XPath finds the element at any depth. Only the first Status under a
                  // SequenceAutomationStatus element is read.
                  XmlNode statusXpath = doc.SelectSingleNode("//SequenceAutomationStatus/Status");
                  if (statusXpath != null)
                  {
                      if (!statusXpath.InnerText.Equals("Success", StringComparison.OrdinalIgnoreCase))
                      {
                          bDallocSucceeded = false;
                          XmlNode errorMessageXpath = doc.SelectSingleNode("//SequenceAutomationStatus/ErrorMessage");
                          if (errorMessageXpath != null)
                          {
                              errMessage = errorMessageXpath.InnerText;
                          }
                      }
                  }
              }
              else
              {
                  bDallocSucceeded = false;
                  
                  // USER_LOG_ON makes the callers retry with compliance off. The other two codes
                  // give the matching compliance message.
                  switch(daProc.ExitCode)
                  {
                      // DA_USER_LOGIN_FAILED
                      case (int)RptGenErrors.DA_USER_LOGIN_FAILED:
                          errMessage = string.Format(Resources.IDS_ERR_QUANT_COMPLIANCE_LOGIN, m_UserName);
                          break;
                      // DA_USER_LOG_ON
                      case (int)RptGenErrors.USER_LOG_ON:
                          errMessage = Resources.IDS_ERR_QUANT_COMPLIANCE_NOT_REQ;
                          break;
                      // DA_USER_LOG_OFF
                      case (int)RptGenErrors.USER_LOG_OFF:
                          errMessage = Resources.IDS_ERR_QUANT_COMPLIANCE_REQ;
                          break;
                      default:
                          errMessage = string.Empty;
                          break;
                  }
              }
          }
          catch (TimeoutException e)
          {
              // Timeouts reach the caller as exceptions rather than as a false result.
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw e;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              
              // Ignoring exceptions for wrapping the message in a new exception and 
              // rethrow as it would become harder to debug the actual issues.
              bDallocSucceeded = false;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }

          return bDallocSucceeded;
      }
      
      /// <summary>
      /// Builds the analysis script path under the customer home and reports whether the file
      /// exists. On false, scriptFileName still holds the checked path and errorMsg holds the
      /// not-installed message.
      /// </summary>
      private bool GetAnalyseSingleSampleScriptPath(out string scriptFileName, out string errorMsg)
      {
	      //Tracing initialisation:
	      string methodName = "IxbeLorInfo::GetAnalyseSingleSampleScriptPath";
	      int traceLevel = 5;
	      AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          bool bStatus = true;
          scriptFileName = string.Empty;
          errorMsg = string.Empty;

          try
          { 
              // Path.Combine throws when m_CustomerHome is null, and the catch then reports the
              // script as not installed.
              scriptFileName = Path.Combine(m_CustomerHome, @"Scripts\Quant\Automation\AnalyzeSingleSample.automation.quant.script");
              
              if(File.Exists(scriptFileName))
              {
                  bStatus = true;
              }
              else
              {
                  bStatus = false;
                  errorMsg = Resources.IDS_ERR_QUANT_ANALYZE_SCRIPT_NOT_INSTALLED;
              }
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              bStatus = false;
              errorMsg = Resources.IDS_ERR_QUANT_ANALYZE_SCRIPT_NOT_INSTALLED;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }

          return bStatus;
      }

      /// <summary>
      /// The same check as GetAnalyseSingleSampleScriptPath, for the report script.
      /// </summary>
      private bool GetReportScriptPath(out string scriptFileName, out string errorMsg)
      {
	      //Tracing initialisation:
	      string methodName = "IxbeLorInfo::GetReportScriptPath";
	      int traceLevel = 5;
	      AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          bool bStatus = true;
          scriptFileName = string.Empty;
          errorMsg = string.Empty;

          try
          {
              scriptFileName = Path.Combine(m_CustomerHome, @"Scripts\Quant\Automation\ReportSingleSample.automation.quant.script");
              
              if(File.Exists(scriptFileName))
              {
                  bStatus = true;
              }
              else
              {
                  bStatus = false;
                  errorMsg = Resources.IDS_ERR_QUANT_RPTGEN_SCRIPT_NOT_INSTALLED;
              }
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              bStatus = false;
              errorMsg = Resources.IDS_ERR_QUANT_RPTGEN_SCRIPT_NOT_INSTALLED;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }

          return bStatus;
      }
      
	  /// <summary>
	  /// For Qual or Quant, when the operation's method file is absent from the method folder and
	  /// the method is set to Link, copies the linked method file into place so later steps find a
	  /// local file. A method file that is already present is left as it is.
	  /// </summary>
	  private void ResolveMethodOption(string activeDAOperation, string methodPath)
	  {
		  //Tracing initialisation:
		  string methodName = "IxbeLorInfo::ResolveMethodOption";
		  int traceLevel = 7;
		  AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
		  try
		  {
               MethodData.IAgtMethodDARW pMethodDARW = null;
               string fileName = string.Empty;

               // Only Qual and Quant get a reader and a file name. For other operations fileName
               // stays empty, so the path below is the operation folder itself; File.Exists is
               // false, and with no reader nothing happens.
               if (activeDAOperation.Equals("Qual", StringComparison.OrdinalIgnoreCase))
               {
                   DAOperationInfo daOperationInfo;
                   if (GetDAOperationDetails(activeDAOperation, out daOperationInfo))
                   {
                       // The reader comes from the operation's configured assembly and class.
                       // Without configuration it stays null, and the link cannot be followed.
                       pMethodDARW = Activator.CreateInstanceFrom(daOperationInfo.AssemblyName, daOperationInfo.ClassName).Unwrap() as MethodData.IAgtMethodDARW;
                   }
                   // qualitative.xml
                   fileName = "qualitative.xml";
               }
               else if (activeDAOperation.Equals("Quant", StringComparison.OrdinalIgnoreCase))
               {
                    DAOperationInfo daOperationInfo;

                    if (GetDAOperationDetails(activeDAOperation, out daOperationInfo))
                    {
                        pMethodDARW = Activator.CreateInstanceFrom(daOperationInfo.AssemblyName, daOperationInfo.ClassName).Unwrap() as MethodData.IAgtMethodDARW;
                    }
                   // quantitative.quantmethod.xml
                   fileName = "quantitative.quantmethod.xml";
               }

               string methodFilePath=Path.Combine(methodPath, "DAMethod");
               methodFilePath=Path.Combine(methodFilePath, activeDAOperation);
               // For example <method>\DAMethod\Qual\qualitative.xml.
               methodFilePath=Path.Combine(methodFilePath, fileName);

               if (!File.Exists(methodFilePath))
               {
                   if (pMethodDARW != null)
                   {
                       string methodOption = string.Empty;
                       // The reader loads the method folder itself; MethodOption and
                       // ChangeToMethod are fields of that method.
                       pMethodDARW.LoadMethodInfo(methodPath);
                       pMethodDARW.GetMethodInfoField("MethodOption", ref methodOption);
                       // The comparison is case-sensitive. Any other option leaves the method
                       // unresolved, without an error.
                       if (methodOption.Equals("Link"))
                       {
                           string linkMethodPath = string.Empty;
                           pMethodDARW.GetMethodInfoField("ChangeToMethod", ref linkMethodPath);
                           string methodAbsolutePath = string.Empty;
                           // For Qual, ChangeToMethod names a method folder and the file is found
                           // inside it. For Quant, the value is used directly as the method file
                           // path.
                           if (activeDAOperation.Equals("Qual", StringComparison.OrdinalIgnoreCase))
                           {
                               methodAbsolutePath = Path.Combine(linkMethodPath, "DaMethod\\Qual\\qualitative.xml");
                           }
                           else
                           {
                               methodAbsolutePath = linkMethodPath;
                           }
                           // A link to a missing method stops the operation with
                           // InvalidOperationException.
                           if (!File.Exists(methodAbsolutePath))
                           {
						       AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, string.Format("Specified link method '{0}' does not exist. {0}", methodAbsolutePath));
                               string errorMessage = string.Format(Resources.IDS_ERR_LINK_METH_NOT_FOUND, methodAbsolutePath);
                               throw new InvalidOperationException(errorMessage);
                           }
                           else
                           {
                               if (File.Exists(methodFilePath))
                               {
                                   FileSystemInfo attribToChange = new FileInfo(methodFilePath);
                                   attribToChange.Attributes = FileAttributes.Normal;
                               }
                               // Skips copying a file onto itself; the comparison is ordinal and
                               // case-sensitive.
                               if (!methodAbsolutePath.Equals(methodFilePath))
                               {
                                   File.Copy(methodAbsolutePath, methodFilePath, true);
                               }
                           }
                       }
                   }
               }
		  }
		  catch(Exception e)
		  {
			  AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
			  throw;
		  }
		  finally
		  {
			  AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
		  }
	  }

      /// <summary>
      /// Finds &lt;Quant home&gt;\bin\QuantConsole.exe. Returns false with a message when the home
      /// is unset, its folder is missing, or the exe is missing. Exceptions become the
      /// not-installed message instead of being thrown.
      /// </summary>
      private bool GetQuantEXEPath(out string quantEXEPath, out string errorMessage)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::GetQuantEXEPath";
          int traceLevel = 7;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          bool bStatus = false;
          quantEXEPath = string.Empty;
          errorMessage = string.Empty;

          Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex m_VoySystemHelper = null;

          try
          {
              // Create an instance of the throttle class object
              m_VoySystemHelper = new AgtVoySystemHelper.PelriBex();

              // Get the Quant home installed location from registry
              string quantInstallDir = m_VoySystemHelper.GetQuantHome();

              // The early return still runs the finally block.
              if (String.IsNullOrEmpty(quantInstallDir))
              {
                  bStatus = false;
                  errorMessage = Resources.IDS_ERR_QUANT_NOT_INSTALLED;
                  return bStatus;
              }
              else if (Directory.Exists(quantInstallDir))
              {
                  // Set full path to Quant.exe  - check the quant.exe is in that location
                  quantEXEPath = Path.Combine(quantInstallDir, @"bin");
                  quantEXEPath = Path.Combine(quantEXEPath, "QuantConsole.exe");
                  if (File.Exists(quantEXEPath))
                  {
                      bStatus = true;
                  }
                  else
                  {
                      bStatus = false;
					  errorMessage = string.Format(Resources.QUANT_EXE_NOT_FOUND, quantEXEPath);
                      AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, string.Format("Quantitative Analysis Software executable '{0}' not found.", quantEXEPath));
                  }
              }
              else
              {
                  bStatus = false;
                  errorMessage = string.Format(Resources.QUANT_INSTALLDIR_NOT_FOUND, quantInstallDir);
                  AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, string.Format("Quantitative Analysis Software install directory '{0}' not found.", quantInstallDir));
              }
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              bStatus = false;
              errorMessage = Resources.IDS_ERR_QUANT_NOT_INSTALLED;
          }
          finally
          {
              m_VoySystemHelper = null;
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }

          return bStatus;
      }

	    /// <summary>
	    /// Appends a header, framed by two rule lines, to the data file's log. All errors are
	    /// traced and swallowed, so logging never fails an analysis run.
	    /// </summary>
	    private void AddDAAutomationLogHeader(string dataFilePath, string headerText)
	    {
		    //Tracing initialisation:
		    string methodName = "IxbeLorInfo::AddDAAutomationLogHeader";
		    int traceLevel = 8;
		    AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
            
            try
		    {
                CreateDAAutomationLogFile(dataFilePath);

                if (File.Exists(m_DAAutomationLogFile))
                {
                    FileStream logFS = null;
                    StreamWriter m_LogWriter = null;
                    try
                    {
                        // FileMode.Append creates the file if needed and writes at its end.
                        logFS = new FileStream(m_DAAutomationLogFile, FileMode.Append, FileAccess.Write);
                        m_LogWriter = new StreamWriter(logFS);

                        m_LogWriter.WriteLine("===============================================================================");
                        m_LogWriter.WriteLine(headerText);
                        m_LogWriter.WriteLine("===============================================================================");
                    }
                    catch (Exception innerException)
                    {
                        AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, innerException.ToString());
                    }
                    finally
                    {
                        if (m_LogWriter != null)
                        { 
                            m_LogWriter.Close();
                        }
                        if (logFS != null)
                        {
                            logFS.Close();
                        }
                    }
                }
		    }
		    catch(Exception e)
		    {
			    AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
		    }
		    finally
		    {
			    AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
		    }
	    }

        /// <summary>
        /// Appends the whole temp log to the data file's log, followed by a line break, then
        /// deletes the temp log. Errors are traced and swallowed. Callers must read the temp log
        /// with LogError before calling this.
        /// </summary>
        private void AddDAAutomationLog(string dataFilePath, string tempLogFilePath)
        {
		    //Tracing initialisation:
		    string methodName = "IxbeLorInfo::AddDAAutomationLog";
		    int traceLevel = 8;
		    AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
            
            try
		    {
                CreateDAAutomationLogFile(dataFilePath);

                if (File.Exists(m_DAAutomationLogFile))
                {
                    FileStream logFS = null;
                    StreamWriter daLogWriter = null;
                    FileStream tempLogFS = null;
                    StreamReader daTempLogReader = null;
                    try
                    {
                        logFS = new FileStream(m_DAAutomationLogFile, FileMode.Append, FileAccess.Write);
                        daLogWriter = new StreamWriter(logFS);

                        // A null path throws here and again at the delete in the finally block.
                        // The outer catch traces it, and nothing is written.
                        tempLogFS = new FileStream(tempLogFilePath, FileMode.Open, FileAccess.Read);
                        daTempLogReader = new StreamReader(tempLogFS);

                        string logContent = daTempLogReader.ReadToEnd();
                        daLogWriter.Write(logContent);
                        daLogWriter.WriteLine();
                    }
                    catch (Exception innerException)
                    {
                        AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, innerException.ToString());
                    }
                    finally
                    {
                        if (daLogWriter != null)
                        { 
                            daLogWriter.Close();
                        }
                        if (logFS != null)
                        {
                            logFS.Close();
                        }
                        // The temp log is deleted even when reading or writing failed, so in that
                        // case its output is gone.
                        if (tempLogFS != null)
                        { 
                            tempLogFS.Close();
                        }
                        if (daTempLogReader != null)
                        {
                            daTempLogReader.Close();
                        }

                        // Clean up the temp file
                        File.Delete(tempLogFilePath);
                    }
                }
		    }
		    catch(Exception e)
		    {
			    AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
		    }
		    finally
		    {
			    AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
		    }
	    }

        /// <summary>
        /// Makes sure &lt;data&gt;\Log\DAAutomation.txt exists, creating the folder and an empty
        /// file if needed, and points m_DAAutomationLogFile at it. Exceptions propagate to the log
        /// writers, which swallow them.
        /// </summary>
        private void CreateDAAutomationLogFile(string dataFilePath)
        {
		    //Tracing initialisation:
		    string methodName = "IxbeLorInfo::CreateDAAutomationLogFile";
		    int traceLevel = 9;
		    AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
            
            try
		    {
                string fileName = Path.Combine(dataFilePath, "Log");
                if (!Directory.Exists(fileName))
                {
                    Directory.CreateDirectory(fileName);
                }      
                fileName = Path.Combine(fileName, "DAAutomation.txt");

                if (!File.Exists(fileName))
                {
                    FileStream fs = File.Create(fileName);
                    fs.Close();
                }

                if (File.Exists(fileName))
                {
                    m_DAAutomationLogFile = fileName;
                }
            }
		    catch (Exception e)
		    {
                AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
                throw;
		    }
		    finally
		    {
			    AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
		    }
	    }

	  #region Auto complete of DA operations

      /// <summary>
      /// True when GetCustomColumnIndex finds a column whose Name row equals columnName exactly.
      /// </summary>
      private bool IsCustomColumnInstalled(string columnName)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::IsCustomColumnInstalled";
          int traceLevel = 3;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          try
          {
              bool bIsInstalled = false;
              int nIndex = GetCustomColumnIndex(columnName);

              if (nIndex != -1)
              {
                  bIsInstalled = true;
              }
              return bIsInstalled;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Returns the index of the first cached column whose Name row equals columnName (ordinal,
      /// case-sensitive), or -1. When the cache is empty, it is first loaded from &lt;customer
      /// home&gt;\Configuration\wklst_column.
      /// </summary>
      private int GetCustomColumnIndex(string columnName)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::GetCustomColumnIndex";
          int traceLevel = 3;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          try
          {
              if (m_ArrCustomColumns == null)
              {
                  string customColumnPath = Path.Combine(m_CustomerHome, @"Configuration\wklst_column");
                  string[,,] ArrCustomColumn = null;

                  ArrCustomColumn = GetInstalledColumns(customColumnPath);
                  // A null result means there were no valid column files; the cache stays empty
                  // and the lookup answers -1. On success GetInstalledColumns has already stored
                  // the cache, so the local array is not needed.
                  if (ArrCustomColumn == null)
                  {
                      return -1;
                  }
              }

              int nMaxRows = m_ArrCustomColumns.GetLength(0);
              int nMaxCols = m_ArrCustomColumns.GetLength(1);

              int nIndex = -1;
              bool bMatchExists = false;

              // Scans every row of every column. The two breaks stop at the first match, so a
              // duplicated name resolves to the earlier column.
              for (int i = 0; i < nMaxRows; i++)
              {
                  for (int j = 0; j < nMaxCols; j++)
                  {
                      // Null rows are padding for columns shorter than the widest one.
                      if (m_ArrCustomColumns[i, j, 0] != null && m_ArrCustomColumns[i, j, 1] != null)
                      {
                          if (m_ArrCustomColumns[i, j, 0].Equals("Name") && m_ArrCustomColumns[i, j, 1].Equals(columnName))
                          {
                              nIndex = i;
                              bMatchExists = true;
                              break;
                          }
                      }
                  }

                  if (bMatchExists)
                  {
                      break;
                  }
              }

              return nIndex;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Reads every top-level .xml file in the folder, skips files that fail schema validation,
      /// and flattens the column entries of the valid files into the [column, row, 2] cache, which
      /// it also returns. A missing folder makes GetFiles throw DirectoryNotFoundException.
      /// </summary>
      private string[,,] GetInstalledColumns(string customColumnPath)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::GetInstalledColumns";
          int traceLevel = 3;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          try
          {
              List<string[,]> ArrCustColumns = new List<string[,]>();

              // Get the File Names of xml_files in CustomColumn directory.
              DirectoryInfo dirInfo = new DirectoryInfo(customColumnPath);
             
              FileInfo[] xmlFilesList = dirInfo.GetFiles("*.xml");

              // Returns null without touching the cache, so columns loaded earlier stay cached.
              if (xmlFilesList.Length == 0)
              {
                  return null;
              }
		      // The schema lives under the acquisition home. A missing schema makes IsValidXML
		      // throw, which stops the whole load.
		      string schemaFilePath = Path.Combine(m_PicardHome, @"schemas\default\wklst_column.xsd");

              foreach (FileInfo tmpFileInfo in xmlFilesList)
              {
                  // Call the IsValidXML Routine
                  string sColumnFilePath = tmpFileInfo.FullName;

                  bool bIsValid = false;
                  bIsValid = IsValidXML(sColumnFilePath, schemaFilePath);

                  if (bIsValid)
                  {
                      // Read the Configuration for this column from File
                      List<string[,]> ArrCustColumn = GetColumnConfigFromFile(sColumnFilePath);

                      int arrCol = ArrCustColumn.Count;

                      for (int k = 0; k < arrCol; k++)
                      {
                          ArrCustColumns.Add(ArrCustColumn[k]);
                      }
                  }
              }

                  // When no file was valid, the method also returns null and leaves any earlier
                  // cache in place.
                  if (ArrCustColumns.Count > 0)
                  {
                      // Make one single array out of this list 

                      int nTotalColumn = ArrCustColumns.Count;
                      int nMaxSubColumn = 0;

                      // Calculate the size of member variable m_ArrCustomColumns
                      for (int i = 0; i < nTotalColumn; i++)
                      {
                          // The width is the largest row count. For example, columns with 5 and 3
                          // rows give a [2, 5, 2] array whose second column has null rows 3 and 4.
                          int nSubColumn = (ArrCustColumns[i]).GetLength(0);

                          if (nSubColumn > nMaxSubColumn)
                          {
                              nMaxSubColumn = nSubColumn;
                          }
                      }

                      // Setup the Member variable
                      m_ArrCustomColumns = new string[nTotalColumn, nMaxSubColumn, 2];

                      // Actual Assignment

                      for (int k = 0; k < nTotalColumn; k++)
                      {
                          for (int l = 0; l <= (ArrCustColumns[k]).GetUpperBound(0); l++)
                          {
                              string[,] tempArrCustomColumn = ArrCustColumns[k];

                              m_ArrCustomColumns[k, l, 0] = tempArrCustomColumn[l, 0];
                              m_ArrCustomColumns[k, l, 1] = tempArrCustomColumn[l, 1];
                          }
                      }

                      // The new array replaces any earlier cache for every later lookup.
                      return m_ArrCustomColumns;

                  }
                  else
                  {
                      return null;
                  }
              }
              catch (Exception e)
              {
                  AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
                  throw;
              }
              finally
              {
                  AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
              }

          }

      /// <summary>
      /// Throws on every validation event, warnings included, so Validate stops at the first
      /// problem. IsValidXML catches this and answers false.
      /// </summary>
      private void Schemas_ValidationEventHandler(object sender, ValidationEventArgs e)
      {
          throw new Exception("Invalid XML file.");
      }

      /// <summary>
      /// Sets errMessage from the first ERROR START ... ERROR END block in the process log. With no
      /// block and a nonzero exit code, it sets a generic text with the code; otherwise it sets
      /// null. A missing log file throws.
      /// </summary>
      private void LogError(string procLog, int exitCode, ref string errMessage)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::LogError";
          int traceLevel = 7;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          try
          {
              errMessage = null;

              // A null path also counts as missing, because File.Exists(null) is false.
              if (!File.Exists(procLog))
              {
                  throw new FileNotFoundException();
              }

              FileStream logStream = new FileStream(procLog, FileMode.Open, FileAccess.Read);
              StreamReader logReader = new StreamReader(logStream);
              bool bErrorFound = false;

              while (logReader.Peek() != -1)
              {
                  string log = logReader.ReadLine();
                  bool isError = false;

                  // The marker must start the line, and case is ignored.
                  isError = log.StartsWith("ERROR START", StringComparison.CurrentCultureIgnoreCase);

                  if (isError)
                  {
                      // Substring(11) drops the 11-character marker, so "ERROR START: bad input"
                      // yields ": bad input".
                      errMessage = errMessage + log.Substring(11);
                      bErrorFound = true;

                      while (logReader.Peek() != -1)
                      {
                          string log1 = logReader.ReadLine();

                          // Lines up to, but not including, the ERROR END line are joined with
                          // newlines. Without an end marker, everything to the end of the file is
                          // taken.
                          if (log1.StartsWith("ERROR END", StringComparison.CurrentCultureIgnoreCase))
                          {
                              break;
                          }
                          else
                          {
                              errMessage = errMessage + Environment.NewLine + log1;
                          }
                      }

                      errMessage = errMessage.TrimEnd();

                      // Only the first block is reported.
                      break;
                  }
              }

              logReader.Close();
              logStream.Close();

              // A found block wins over the exit code. With no block and exit code 3, the message
              // is "DA operation failed. error code = 3"; exit code 0 without a block gives null,
              // meaning success.
              if (!bErrorFound)
              {
                  if (exitCode != 0)
                  {
                      errMessage = errMessage + "DA operation failed. error code = " + exitCode;
                  }
              }
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Returns a list of names of the active operations
      /// </summary>
      /// <param name="MethodPath">Path to the acquisition method folder</param>
      /// <returns>Array of active operations. Null otherwise</returns>
      private string[] GetActiveDAOperations(string MethodPath)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::GetActiveDAOperations";
          int traceLevel = 3;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          try
		  {
			  string FolderPath = Path.Combine(MethodPath, "DAMethod");

			  // A missing DAMethod folder throws an Exception with no message, which callers wrap
			  // or trace.
			  if(!Directory.Exists(FolderPath))
				  throw new Exception();
			  else
			  {
				  List<string> arFolderNames = new List<string>();

				  DirectoryInfo dirInfo = new DirectoryInfo(FolderPath);
				  // The order of the result follows GetDirectories, which the file system decides.
				  DirectoryInfo[] arSubDirInfo = dirInfo.GetDirectories();
				  bool bIsActiveOperation = false;

				  foreach(DirectoryInfo drInfo in arSubDirInfo)
				  {
                      try
                      {
                          // An info.xml that fails validation and lacks a single
                          // WorklistAutomation element throws, which ends the whole listing.
                          bIsActiveOperation = IsAciveDAOperation(drInfo.FullName);
                      }
                      catch (Exception)
                      {
                          throw;
                      }
					  if(bIsActiveOperation)
                          arFolderNames.Add(drInfo.Name);
				  }


				  string[] arActiveDAOperations = null;
				  // An empty list becomes null, which callers treat as no work.
				  if(arFolderNames.Count > 0)
						arActiveDAOperations = arFolderNames.ToArray();

                  return arActiveDAOperations;
			  }
		}
		catch(Exception e)
		{
			AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
			throw;
		}
		finally
		{
			AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
		}
	  }

     
      /// <summary>
      /// Treats any path that contains a backslash as absolute: "Bin\tool.exe" gives true and
      /// "tool.exe" gives false. A null path throws NullReferenceException.
      /// </summary>
      private bool IsAbsolutePath(string path)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::IsAbsolutePath";
          int traceLevel = 7;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          try
          {
              int slIndex = -1;
              slIndex = path.IndexOf("\\");

              if (slIndex == -1)
              {
                  return false;
              }
              return true;
          }
		  catch(Exception e)
		  {
			  AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
			  throw;
		  }
		  finally
		  {
			  AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
		  }
      }

      /// <summary>
      /// Starts one program hidden, with ThreadProc capturing its standard output to a temp log,
      /// waits for it, and returns its exit code with procLog set to the temp log's path. A timeout
      /// kills the program and throws TimeoutException. Other failures delete the temp log and
      /// rethrow.
      /// </summary>
      private int ExecuteDAProgram(string daProgramAbsolutePath, int timeout, string programParams, ref string procLog)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::ExecuteDAProgram";
          int traceLevel = 3;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

          try
          {
              // timeout is given in seconds, and 0 means 3,600,000 ms. The multiplication is
              // unchecked, so values above 2,147,483 seconds overflow int and wrap around.
              if (timeout == 0)
              {
                  timeout = 1000 * 3600; // for 1 hour
              }
              else
              {
                  timeout = timeout * 1000;
              }
              ProcessStartInfo ProcessInfo = new ProcessStartInfo();
              ProcessInfo.FileName = daProgramAbsolutePath;
              ProcessInfo.Arguments = programParams;
              // Redirecting output requires UseShellExecute to be false.
              ProcessInfo.RedirectStandardOutput = true;
              ProcessInfo.UseShellExecute = false;
              ProcessInfo.WindowStyle = ProcessWindowStyle.Hidden;
              ProcessInfo.CreateNoWindow = true;

              // Start the process            
              daProc = new Process();
              daProc.StartInfo = ProcessInfo;
              daProc.Start();

              // Access the standard output streams of the program
              outReader = daProc.StandardOutput;
              // The thread reads daProc and outReader from the fields, so they must be set first.
              // This also means an instance runs only one process at a time.
              Thread logThread = new Thread(new ThreadStart(ThreadProc));
              logThread.Start();

              daProc.WaitForExit(timeout);
              bool bIsExited = true;
              bIsExited = daProc.HasExited;
              // HasExited is false after the wait only when the time ran out.
              if (!bIsExited)
              {
                  logThread.Abort();

                  daProc.Kill();
                  throw new TimeoutException();
              }

              // Join ensures that logFilePath is set and the log is flushed before the path is
              // returned.
              logThread.Join();
              procLog = logFilePath;
              int exitCode = daProc.ExitCode;

              return exitCode;
          }
          catch (TimeoutException e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw e;
          }
          catch (Exception e)
          {
              if (File.Exists(logFilePath))
              {
                  File.Delete(logFilePath);
              }

              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
              // Releases the process handle. The exit code has already been read by this point.
              daProc.Close();
          }
      }

      /// <summary>
      /// Runs on a separate thread. It creates &lt;customer home&gt;\Temp\DAAutomation_&lt;process
      /// id&gt;.log, records that path in logFilePath first, then copies the program's standard
      /// output into the file until the program exits.
      /// </summary>
      private void ThreadProc()
      {
          //Tracing initialisation:
          FileStream logFS = null;
          StreamWriter m_LogWriter = null;
          string methodName = "ThreadProc";
          int traceLevel = 4;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          try
          {
              // The process id keeps the temp file names of different programs apart; for example,
              // id 4321 gives DAAutomation_4321.log.
              string processIdStr = daProc.Id.ToString();
              string tempDir = Path.Combine(m_CustomerHome, "Temp");

              if (!Directory.Exists(tempDir))
              {
                  Directory.CreateDirectory(tempDir);
              }

              string tempLogFile = "DAAutomation_" + processIdStr + ".log";
              logFilePath = Path.Combine(tempDir, tempLogFile);

              // A leftover file from an earlier process with the same id is replaced.
              if (File.Exists(logFilePath))
              {
                  File.Delete(logFilePath);
              }

              logFS = new FileStream(logFilePath, FileMode.Create);
              m_LogWriter = new StreamWriter(logFS);


              string strLogContent = null;

              // ReadToEnd blocks until the output stream closes, so the loop usually runs once.
              // The read after the loop takes any text that is still buffered.
              while (!daProc.HasExited)
              {
                  strLogContent = outReader.ReadToEnd();
                  if (!string.IsNullOrEmpty(strLogContent))
                  {
                      m_LogWriter.WriteLine(strLogContent);
                  }
                  Thread.Sleep(1000);
              }

              strLogContent = outReader.ReadToEnd();
              if (!string.IsNullOrEmpty(strLogContent))
              {
                  m_LogWriter.WriteLine(strLogContent);
              }

              m_LogWriter.Flush();
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              // Rethrown on this worker thread, where no caller catches it.
              throw;
          }
          finally
          {
              if (m_LogWriter != null)
              {
                  m_LogWriter.Close();
              }
              if (logFS != null)
              {
                  logFS.Close();
              }

              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Returns the path of the acquisition method folder of a data file
      /// </summary>
      /// <param name="dataFilePath">Path to the data file</param>
      /// <returns>Path to the acquisition method folder. Else throws exception</returns>
      private string GetDAMethodPath(string dataFilePath)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::GetDAMethodPath";
          int traceLevel = 4;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          try
          {
              // A Reprocessing folder, when present, takes the place of AcqData.
              string reprocFolder = Path.Combine(dataFilePath, "Reprocessing");
              string acqResLocation;
              
              if (Directory.Exists(reprocFolder))
              {
                  acqResLocation = reprocFolder;
              }
              else
              {
                  acqResLocation = Path.Combine(dataFilePath, "AcqData");
              }
              // For D:\Data\S1.d the result is D:\Data\S1.d\AcqData\MethodDA\<name>.m when
              // MethodDA exists, and D:\Data\S1.d\AcqData\<name>.m otherwise.
              string methodPath = Path.Combine(acqResLocation, "MethodDA");

              string methodAbsPath = null;

              if (Directory.Exists(methodPath))
              {
                  DirectoryInfo dirInfo = new DirectoryInfo(methodPath);

                  DirectoryInfo[] methodsFolder = dirInfo.GetDirectories("*.m");

                  // Exactly one .m folder is required. Zero or several throw
                  // InvalidOperationException, and the message reports the count.
                  if (methodsFolder.Length == 1)
                  {
                      methodAbsPath = Path.Combine(methodPath, methodsFolder[0].Name);
                  }
                  else
                  {
                      string tmpErrorMsg = string.Format("Acquisition method either not found or there are multiple methods in data file {0}." +
                             "Total methods found: {1}", dataFilePath, methodsFolder.Length);
                      AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, tmpErrorMsg);
                      throw new InvalidOperationException(tmpErrorMsg);
                  }
              }
              else
              {
                  // A missing AcqData folder makes GetDirectories throw
                  // DirectoryNotFoundException.
                  DirectoryInfo dirInfo = new DirectoryInfo(acqResLocation);

                  DirectoryInfo[] methodsFolder = dirInfo.GetDirectories("*.m");

                  if (methodsFolder.Length == 1)
                  {
                      methodAbsPath = Path.Combine(acqResLocation, methodsFolder[0].Name);
                  }
                  else
                  {
                      string tmpErrorMsg = string.Format("Acquisition method either not found or there are multiple methods in data file {0}." +
                             "Total methods found: {1}", dataFilePath, methodsFolder.Length);
                      AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, tmpErrorMsg);
                      throw new InvalidOperationException(tmpErrorMsg);
                  }
              }
              return methodAbsPath;
          }
		  catch(Exception e)
		  {
			  AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
			  throw;
		  }
		  finally
		  {
			  AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
		  }
	  }

	    /// <summary>
	    /// Returns the total number of programs to be executed
	    /// </summary>
	    /// <param name="MethodPath">Path to method sub-folder</param>
        /// <param name="DAOperation">Qual or Quant</param>
	    /// <returns>Number of programs. Else throws exception</returns>
	    private int GetProgramExecutionCount(string MethodPath, string DAOperation)
	    {
		    //Tracing initialisation:
		    string methodName = "IxbeLorInfo::GetProgramExecutionCount";
		    int traceLevel = 3;
		    AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
            
            try
		    {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                // The path is built by joining strings, for example <method>\DAMethod +
                // \Qual\info.xml.
                string daOperationFilePath = MethodPath + "\\" + DAOperation + "\\info.xml";

                if (!File.Exists(daOperationFilePath))
                {
                    throw new FileNotFoundException();
                }

                doc.Load(daOperationFilePath);

                // Counts ProgramExecution elements anywhere in the file. GetProgramExecutionInfo
                // uses the same search, so positions 0..count-1 line up with it.
                XmlNodeList programNode = doc.GetElementsByTagName("ProgramExecution");

                int count = programNode.Count;

                return count;
		    }
		    catch(Exception e)
		    {
			    AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
			    throw;
		    }
		    finally
		    {
			    AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
		    }
	    }

        /// <summary>
        /// Gets the details of the program execution at the given position
        /// </summary>
        /// <param name="MethodPath">Path to method sub-folder</param>
        /// <param name="DAOperation">Qual or Quant</param>
        /// <param name="ProgramPosition">Position of the program</param>
        /// <returns>Details of the program at position. Else throws exception</returns>
        private string[,] GetProgramExecutionInfo(string MethodPath, string DAOperation, int ProgramPosition)
        {
		    //Tracing initialisation:
		    string methodName = "IxbeLorInfo::GetProgramExecutionInfo";
		    int traceLevel = 4;
		    AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
            
            try
            {
                string daOperationFilePath = MethodPath + "\\" + DAOperation + "\\info.xml";

                if (!File.Exists(daOperationFilePath))
                {
                    throw new FileNotFoundException();
                }

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;

                // A load failure is reported as ApplicationException naming the operation folder,
                // with the parser error kept as the inner exception.
                try
                {
                    doc.Load(daOperationFilePath);
                }
                catch (Exception e)
                {
                    string errorMsg = MethodPath + "\\" + DAOperation;
                    throw new ApplicationException(Resources.IDS_ERR_ERRORLOADINFO + ": \"" + errorMsg + "\"", e);
                }

                XmlNodeList programNode = doc.GetElementsByTagName("ProgramExecution");

                string[,] arProgramInfo = null;

                int count = programNode.Count;

                if (count > 0)
                {
                    // A position out of range, or no entries at all, throws an Exception with no
                    // message.
                    if (ProgramPosition < count)
                    {
                        // The result has one row per child node of the entry, with nested elements
                        // flattened as GetColumnConfigInfo describes.
                        arProgramInfo = GetColumnConfigInfo(programNode[ProgramPosition]);
                    }
                    else
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    throw new Exception();
                }

                return arProgramInfo;
            }
            catch (Exception e)
            {
                AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
                throw;
            }
            finally
            {
                AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
            }
        }

      /// <summary>
      /// Checks if the info.xml is valid with respect to the schema
      /// </summary>
      /// <param name="infoFilePath">File path to the info.xml</param>
      /// <param name="schemaFilePath">File path to the schema for info.xml</param>
      /// <returns>true if info.xml is valid wrt the schema. Else throws exception</returns>
      private bool IsValidXML(string infoFilePath, string schemaFilePath)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::IsValidXML";
          int traceLevel = 5;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

          try
          {
              // Missing files throw FileNotFoundException rather than returning false. Only a
              // failed validation returns false.
              if (!File.Exists(infoFilePath))
              {
                  throw new FileNotFoundException();
              }

              if (!File.Exists(schemaFilePath))
              {
                  throw new FileNotFoundException();
              }

              bool valid = false;

              XmlDocument doc = new XmlDocument();
              doc.XmlResolver = null;

              // Load itself does not validate; the handler matters for Validate below.
              doc.Schemas.ValidationEventHandler += new ValidationEventHandler(Schemas_ValidationEventHandler);

              doc.Load(infoFilePath);

              // A null namespace takes the target namespace declared in the schema file.
              doc.Schemas.Add(null, schemaFilePath);

              // Validate with the throwing handler turns the first validation event into an
              // exception. That exception is swallowed here and means the file is invalid.
              try
              {
                  doc.Validate(new ValidationEventHandler(Schemas_ValidationEventHandler));
                  valid = true;
              }
              catch (Exception)
              {
              }

              return valid;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// This method gets the details from the XML file assuming it has been validated against the schema.
      /// </summary>
      /// <param name="xmlFilePath">File path to the column xml file</param>
      /// <returns>returns a list of 2-D arrays of type string where [n,0] is the node name and [n,1] is the InnerText. Else throws exception</returns>
      private List<string[,]> GetColumnConfigFromFile(string xmlFilePath)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::GetColumnConfigFromFile";
          int traceLevel = 4;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          try
          {
              if (!File.Exists(xmlFilePath))
              {
                  throw new FileNotFoundException();
              }

              XmlDocument doc = new XmlDocument();
              doc.XmlResolver = null;
              doc.Load(xmlFilePath);

              // Get child WklstColumns node list.
              XmlNodeList columns = doc.GetElementsByTagName("WklstColumns");

              // Each child of every WklstColumns element in the file becomes one [row, 2] array,
              // in document order.
              List<string[,]> arTotalColumns = new List<string[,]>();

              foreach (XmlNode node in columns)
              {
                  //This gets the child node Column
                  XmlNodeList arChildNodes = node.ChildNodes;

                  foreach (XmlNode childNode in arChildNodes)
                  {
                      // A child with no child nodes gives null, which is still added to the list.
                      string[,] arColConfig = GetColumnConfigInfo(childNode);
                      arTotalColumns.Add(arColConfig);
                  }
              }

              return arTotalColumns;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      // prototype of a wklst_column/Column node xml file
      /*
          <WklstColumn>
            <Name>Dummy</Name>
            <Type>FUNCTIONCOLUMN</Type>
            <ColumnInput>Final Report/Status</ColumnInput>
            <LabelLocID>DATAFILE</LabelLocID>
            <FontWeight>Normal</FontWeight>
          </WklstColumn>
      */

      private string[,] GetColumnConfigInfo(XmlNode node)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::GetColumnConfigInfo";
          int traceLevel = 4;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          try
          {
              // GetCount uses the same recursion rule as the loop below, so the array has exactly
              // one row per entry written.
              int count = GetCount(node);

              // A node without children gives null.
              if (count <= 0) return null;

              int rowCount = 0;

              string[,] arColumnConfiguration = new string[count, 2];

              XmlNodeList childs = node.ChildNodes;

              foreach (XmlNode child in childs)
              {
                  // A child whose first child is an element is a group. It gets a row with its
                  // first attribute's value (or null), followed by the rows of its own children.
                  // Any other child gives (name, inner text). Example: <P a="x"><Path>t</Path></P>
                  // yields (P, x), (Path, t).
                  if (child.HasChildNodes && child.FirstChild.NodeType == XmlNodeType.Element)
                  {
                      XmlAttributeCollection attrColl = child.Attributes;

                      string attrVal = null;

                      if (attrColl.Count > 0)
                      {
                          XmlAttribute attr = attrColl[0];
                          attrVal = attr.Value;
                      }

                      arColumnConfiguration[rowCount, 0] = child.LocalName;
                      arColumnConfiguration[rowCount, 1] = attrVal;

                      rowCount++;

                      // At most we will have parent + child node
                      string[,] arSubNodeInfo = null;
                      // Rows from deeper levels are flattened the same way, depth first.
                      arSubNodeInfo = GetColumnConfigInfo(child);

                      if (arSubNodeInfo != null)
                      {
                          for (int i = 0; i < arSubNodeInfo.GetLength(0); i++)
                          {
                              arColumnConfiguration[rowCount, 0] = arSubNodeInfo[i, 0];
                              arColumnConfiguration[rowCount, 1] = arSubNodeInfo[i, 1];

                              rowCount++;
                          }
                      }
                  }
                  else
                  {
                      arColumnConfiguration[rowCount, 0] = child.LocalName;
                      arColumnConfiguration[rowCount, 1] = child.InnerText;

                      rowCount++;
                  }
              }

              return arColumnConfiguration;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Counts every child node, plus all the rows of each child whose first child is an element.
      /// For the column prototype above, five text elements give 5.
      /// </summary>
      private int GetCount(XmlNode node)
      {

          //Tracing initialisation:
          string methodName = "IxbeLorInfo::GetCount";
          int traceLevel = 9;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);


          try
          {
              int count = 0;
              XmlNodeList childs = node.ChildNodes;
              // This gets the child node Column
              foreach (XmlNode child in childs)
              {
                  ++count;

                  // At most we will have parent + child node
                  if (child.HasChildNodes && child.FirstChild.NodeType == XmlNodeType.Element)
                  {
                      count += GetCount(child);
                  }
              }

              return count;
          }
          catch (Exception ex)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, ex.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Returns if a DA operation is active or not
      /// </summary>
	  /// <param name="daOperationPath">Path to the DA operation (Qual or Quant folder)</param>
	  /// <returns>true if active. false if not active</returns>
      private bool IsAciveDAOperation(string daOperationPath)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::IsAciveDAOperation";
          int traceLevel = 9;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          try
          {
              string filePath = Path.Combine(daOperationPath, "info.xml");

              bool bIsActiveOperation = false;
              // A folder without info.xml is inactive, which is not an error.
              if (!File.Exists(filePath))
              {
                  return false;
              }

              bIsActiveOperation = GetWorklistAutomationInfo(filePath);

              return bIsActiveOperation;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Decides from an operation folder's info.xml whether the operation is active. A file valid
      /// against da_automation_info.xsd, or an invalid file with exactly one WorklistAutomation
      /// element, gives that element's value. Anything else throws ApplicationException.
      /// </summary>
      private bool GetWorklistAutomationInfo(string infoXmlPath)
      {
		    bool bIsValidXML = false;
		    bool bReturn = false;

		    //Tracing initialisation:
		    string methodName = "IxbeLorInfo::GetWorklistAutomationInfo";
		    int traceLevel = 6;
		    AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
            
		    try
            {
                // The schema is taken from the acquisition home.
                string schemaFilePath = Path.Combine(m_PicardHome, @"schemas\default\da_automation_info.xsd");

                // Check if the XML file is valid against the schema
                bIsValidXML = IsValidXML(infoXmlPath, schemaFilePath);

                if (bIsValidXML)
                {
                    // Get the value of <WorklistAutomation> in infoXML file
                    bReturn = GetWorklistAutomationValue(infoXmlPath);
                }
                else
                {
                    // Check if the file have <WorklistAutomation> tag. If it exists, then return value
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(infoXmlPath);

                    XmlNodeList worklistAutomation = doc.GetElementsByTagName("WorklistAutomation");

                    // Zero tags and several tags are both rejected.
                    if (worklistAutomation.Count == 1)
                    {
                        bReturn = GetWorklistAutomationValue(infoXmlPath);
                    }
                    else
                    {
                        // The message names the folder: C:\M.m\DAMethod\Qual\info.xml gives
                        // C:\M.m\DAMethod\Qual.
                        string errorMsg = infoXmlPath.Substring(0, infoXmlPath.LastIndexOf("\\"));
                        throw new ApplicationException(Resources.IDS_ERR_INVALIDINFOXML + ": \"" + errorMsg + "\"");
                    }
                }

                return bReturn;
		    }
		    catch(Exception e)
		    {
			    AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
			    throw;
		    }
		    finally
		    {
			    AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
		    }
	  }


      /// <summary>
      /// Get single key value from registry given a key
      /// </summary>
      /// <param name="registryKey"></param>
      /// <param name="name"></param>
      /// <returns></returns>
      private string GetValueFromRegistry(string registryKey, string name)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::GetValueFromRegistry";
          int traceLevel = 7;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          RegistryKey registryMethod = null;

          try
          {
              string registryValue = null;
              registryMethod = Registry.LocalMachine;

              // A missing key returns null. An existing key without the value makes GetValue
              // return null and ToString throw NullReferenceException, which is traced and
              // rethrown.
              RegistryKey RVal = registryMethod.OpenSubKey(registryKey);
              if (RVal != null)
              {
                  // Non-string values come back through ToString; for example, a DWORD of 1
                  // becomes "1".
                  registryValue = RVal.GetValue(name).ToString();
                  RVal.Close();
              }
              return registryValue;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              if (registryMethod != null)
              {
                  registryMethod.Close();
              }

              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Asks the system helper for the Quant install folder. An empty result is traced and
      /// returned unchanged, so callers test for null or empty.
      /// </summary>
      private string GetQuantHome()
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::GetQuantHome";
          int traceLevel = 9;
          Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex m_VoySystemHelper = null;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);


          try
          {
              m_VoySystemHelper = new AgtVoySystemHelper.PelriBex();

              string quantInstallDir = m_VoySystemHelper.GetQuantHome();

              if (string.IsNullOrEmpty(quantInstallDir))
              {
                  AgtVoyTrace.TraceMe.TraceError(traceLevel, methodName, "Quantitative Analysis Software is not installed.");
              }

              return quantInstallDir;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }
		  

      /// <summary>
      /// Streams info.xml and returns whether automation is on. The answer is false when no
      /// non-empty WorklistAutomation element exists; otherwise the last such element read decides.
      /// </summary>
      private bool GetWorklistAutomationValue(string infoXmlPath)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::GetWorklistAutomationValue";
          int traceLevel = 5;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

          // The reader is created before the try, so a failure to create it skips the finally and
          // the exit trace.
          XmlTextReader xr = new XmlTextReader(infoXmlPath);
          xr.XmlResolver = null;

          bool bIsActiveOperation = false;

          try
          {
              while (xr.Read())
              {
                  if (xr.NodeType == XmlNodeType.Element) // The node is an element.
                  {
                      if (xr.IsStartElement())
                      {
                          // Self-closing elements are skipped, so <WorklistAutomation/> counts as
                          // absent.
                          if (xr.LocalName == "WorklistAutomation" && !xr.IsEmptyElement)
                          {
                              string value = xr.ReadString();
                              if (value != null)
                              {
                                  // Only exactly "0" means off. "1", "yes" and empty text between
                                  // the tags all mean on.
                                  if (value.Equals("0"))
                                  {
                                      bIsActiveOperation = false;
                                  }
                                  else
                                  {
                                      bIsActiveOperation = true;
                                  }
                              }
                          }
                      }
                  }
              }
              return bIsActiveOperation;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              xr.Close();
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Returns the name of the Qual registry value that holds the Qual home, not the home itself.
      /// That is AutomationHome when the value exists and is non-empty; otherwise Home, when it is
      /// non-empty and Setup parses to 1; otherwise null.
      /// </summary>
      private string GetAutomationHome(string baseQualPath)
	  {
		  string storeVal = null;
          string autoVal = null;
		  string registryVal = null;

          //Tracing initialisation:
          string methodName = "IxbeLorInfo::GetAutomationHome";
          int traceLevel = 5;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

          try
          {
              // Value names are matched ignoring case. If AutomationHome exists but is empty, Home
              // is not tried.
              if (CheckIfRegistryValueExist("Software\\Agilent\\MassHunter\\WorkStation\\Qual", "AutomationHome"))
              {
                  registryVal = GetValueFromRegistry("Software\\Agilent\\MassHunter\\WorkStation\\Qual", "AutomationHome");

                  if (!string.IsNullOrEmpty(registryVal))
                  {
                      storeVal = "AutomationHome";
                  }
              }
              else if (CheckIfRegistryValueExist("Software\\Agilent\\MassHunter\\WorkStation\\Qual", "Home"))
              {
                  registryVal = GetValueFromRegistry("Software\\Agilent\\MassHunter\\WorkStation\\Qual", "Home");

                  if (!string.IsNullOrEmpty(registryVal))
                  {
                      if (CheckIfRegistryValueExist("Software\\Agilent\\MassHunter\\WorkStation\\Qual", "Setup"))
                      {
                          autoVal = GetValueFromRegistry("Software\\Agilent\\MassHunter\\WorkStation\\Qual", "Setup");

                          // A Setup value that is not a number throws FormatException, which is
                          // rethrown to the caller.
                          if (!string.IsNullOrEmpty(autoVal) && Int32.Parse(autoVal) == 1)
                          {
                              storeVal = "Home";
                          }
                      }
                  }
              }
          }
          catch (Exception ex)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, ex.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
          return storeVal;

      }

      /// <summary>
      /// Reports whether a value with the given name exists under the HKEY_LOCAL_MACHINE key.
      /// </summary>
      private bool CheckIfRegistryValueExist(string registryKey, string name)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::CheckIfRegistryValueExist";
          int traceLevel = 5;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

          RegistryKey registryMethod = null;
          bool isExist = false;

          try
          {
              registryMethod = Registry.LocalMachine;

              RegistryKey registryChild = registryMethod.OpenSubKey(registryKey);

              if (registryChild != null)
              {
                  string[] keyNames = registryChild.GetValueNames();

                  // Matches value names ignoring case; a missing key gives false.
                  isExist = Array.Exists(keyNames, k => string.Equals(name, k, StringComparison.OrdinalIgnoreCase));
              }

              return isExist;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              if (registryMethod != null)
              {
                  registryMethod.Close();
              }

              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Deletes a file or a whole folder tree, depth first. Any failure is traced and rethrown,
      /// which leaves the deletion partly done.
      /// </summary>
      private void DeleteDirectory(FileSystemInfo fileSystemObject)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::DeleteDirectory";
          int traceLevel = 9;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          try
          {
              // Clearing the attributes first allows read-only files and folders to be deleted.
              fileSystemObject.Attributes = FileAttributes.Normal;

              DirectoryInfo dir = fileSystemObject as DirectoryInfo;
              // Children are deleted first, because deleting a DirectoryInfo without recursion
              // requires an empty folder.
              if (dir != null)
              {
                  FileSystemInfo[] dirInfos = dir.GetFileSystemInfos();
                  foreach (FileSystemInfo info in dirInfos)
                  {
                      DeleteDirectory(info);
                  }
              }

              fileSystemObject.Delete();
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Copies a folder tree and returns false on errors instead of throwing. A missing source
      /// copies nothing and returns true.
      /// </summary>
      private bool CopyDirectory(string sourceDirectoryPath, string targetDirectoryPath, bool bOverwrite)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::CopyDirectory";
          int traceLevel = 9;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

          bool bRet = true;

          try
          {              
              // The trailing backslash lets the code below append names by plain string joining.
              sourceDirectoryPath = sourceDirectoryPath.EndsWith(@"\") ? sourceDirectoryPath : sourceDirectoryPath + @"\";
              targetDirectoryPath = targetDirectoryPath.EndsWith(@"\") ? targetDirectoryPath : targetDirectoryPath + @"\";

              if (Directory.Exists(sourceDirectoryPath))
              {
                  if (!Directory.Exists(targetDirectoryPath))
                  {
                      Directory.CreateDirectory(targetDirectoryPath);
                  }

                  foreach (string fileName in Directory.GetFiles(sourceDirectoryPath))
                  {
                      FileInfo fi = new FileInfo(fileName);
                      fi.CopyTo(targetDirectoryPath + fi.Name, bOverwrite);
                  }

                  foreach (string subDir in Directory.GetDirectories(sourceDirectoryPath))
                  {
                      DirectoryInfo di = new DirectoryInfo(subDir);
                      // A failing subfolder makes the result false, but its sibling folders are
                      // still copied. An error on a file in the current folder goes straight to
                      // the catch instead.
                      if (!CopyDirectory(subDir, targetDirectoryPath + di.Name, bOverwrite))
                      {
                          bRet = false;
                      }                          
                  }
              }
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              bRet = false;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }

          return bRet;
      }

      /// <summary>
      /// Rebuilds m_DAOperations from &lt;acquisition home&gt;\Configuration\DA_Operations, one
      /// subfolder per operation. Errors, including a missing folder, are only traced, so callers
      /// go on with whatever was loaded, possibly nothing.
      /// </summary>
      private void DoConfiguration()
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo.DoConfiguration";
          int traceLevel = 3;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);

          try
          {
              if (m_DAOperations != null)
              {
                  m_DAOperations.Clear();
              }
              else
              {
                  m_DAOperations = new List<DAOperationInfo>();
              }

              string configFilePath = Path.Combine(m_InstallHome, @"Configuration\DA_Operations");
              if (Directory.Exists(configFilePath))
              {
                  string[] configDirectories = Directory.GetDirectories(configFilePath);
                  foreach (string configDirectory in configDirectories)
                  {
                      // GetDirectories returns full paths, so Path.Combine here returns
                      // configDirectory unchanged.
                      string configFile = Path.Combine(configFilePath, configDirectory);
                      ReadConfigurationFile(configFile);
                  }
              }
              else
              {
                  throw new DirectoryNotFoundException("The specified directory" + configFilePath + " does not exist");
              }
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      /// <summary>
      /// Adds one DAOperationInfo for each readable definition file in the operation folder's
      /// culture subfolder. There is no fallback to another culture, so a missing subfolder adds
      /// nothing for that operation.
      /// </summary>
      private void ReadConfigurationFile(string configFilePath)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo.ReadConfigurationFile";
          int traceLevel = 3;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          try
          {
              // Get language specific folder..
              string langDirPath = configFilePath;
              string currentLanguage = "en-US";
              // The folder name is the current culture's name, such as en-US or de-DE; the literal
              // above is always replaced.
              currentLanguage = System.Globalization.CultureInfo.CurrentCulture.ToString();
              langDirPath = Path.Combine(langDirPath, currentLanguage);

              if (!Directory.Exists(langDirPath))
              {
                  return;
              }

              // Get the configuration files of the language folder.
              string[] configsInDirectory = Directory.GetFiles(langDirPath);

              // Every file in the folder is read as a DAOperation definition, whatever its
              // extension.
              foreach (string directory in configsInDirectory)
              {
                  try
                  {
                      XmlDocument xDoc = new XmlDocument();
                      xDoc.XmlResolver = null;
                      xDoc.Load(directory);
                      XmlNode nameNode = xDoc.SelectSingleNode("//DAOperation/Name");
                      XmlNode methodRWNode = xDoc.SelectSingleNode("//DAOperation/MethodRW");
                      XmlNode assemblyNameNode = xDoc.SelectSingleNode("//DAOperation/MethodRW/AssemblyName");
                      XmlNode classNameNode = xDoc.SelectSingleNode("//DAOperation/MethodRW/ClassName");
                      XmlNode methodExecutionNode = xDoc.SelectSingleNode("//DAOperation/MethodExecution");
                      XmlNode assemblyPathNode = xDoc.SelectSingleNode("//DAOperation/MethodExecution/AssemblyPath");
                      XmlNode timeoutNode = xDoc.SelectSingleNode("//DAOperation/MethodExecution/Timeout");
                      XmlNode priorityNode = xDoc.SelectSingleNode("//DAOperation/MethodExecution/Priority");
                      XmlNode programRegistryKeyValueNode = xDoc.SelectSingleNode("//DAOperation/MethodExecution/ProgramRegistryKeyValue");
                      XmlNode paramsNode = xDoc.SelectSingleNode("//DAOperation/MethodExecution/Parameters");

                      DAOperationInfo DAOperations = new DAOperationInfo();
                      // Name, MethodRW/AssemblyName and MethodRW/ClassName are required. If one is
                      // missing, a NullReferenceException is thrown, and the empty catch below
                      // skips that file without a trace.
                      DAOperations.Name = nameNode.InnerText;
                      DAOperations.AssemblyName = GetAbsoluteAssemblyPath(assemblyNameNode.InnerText);
                      DAOperations.ClassName = classNameNode.InnerText;

                      if (assemblyPathNode != null)
                      {
                          DAOperations.AssemblyPath = assemblyPathNode.InnerText;
                      }
                      else
                      {
                          DAOperations.AssemblyPath = null;
                      }

                      if (paramsNode != null)
                      {
                          DAOperations.Parameters = paramsNode.InnerText;
                      }
                      else
                      {
                          DAOperations.Parameters = null;
                      }

                      if (programRegistryKeyValueNode != null)
                      {
                          DAOperations.ProgramRegistryKeyValue = programRegistryKeyValueNode.InnerText;
                      }
                      else
                      {
                          DAOperations.ProgramRegistryKeyValue = null;
                      }

                      // Each attribute overwrites the previous one, so WhentoExecute ends up
                      // holding the last attribute's value.
                      if (methodExecutionNode != null)
                      {
                          XmlAttributeCollection attributeCollection = methodExecutionNode.Attributes;
                          foreach (XmlAttribute attr in attributeCollection)
                          {
                              DAOperations.WhentoExecute = attr.Value;
                          }
                      }
                      if (priorityNode == null)
                      {
                          DAOperations.Priority = 999;
                      }
                      else
                      {
                          // Non-numeric text, or a value outside the Int16 range, throws and skips
                          // the whole file.
                          DAOperations.Priority = Convert.ToInt16(priorityNode.InnerText);
                      }


                      if (timeoutNode == null)
                      {
                          DAOperations.Timeout = 0;
                      }
                      else
                      {
                          DAOperations.Timeout = Convert.ToInt16(timeoutNode.InnerText);
                      }

                      // Files that name the same operation are all added; lookups take the first
                      // one.
                      m_DAOperations.Add(DAOperations);

                  }
                  catch (Exception)
                  { }
              }             
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }
      }

      private string GetAbsoluteAssemblyPath(string assemblyName)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::GetAbsoluteAssemblyPath";
          int traceLevel = 9;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          
          try
          {
              string fileName = assemblyName;
              // Relative names go under the Bin folder of the acquisition home, so "Reader.dll"
              // becomes <home>\Bin\Reader.dll.
              if (!Path.IsPathRooted(assemblyName))
              {
                  fileName = Path.Combine(Path.Combine(m_PicardHome, "Bin"), assemblyName);
              }

              return fileName;
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              throw;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }

      }

      /// <summary>
      /// Finds the first configured operation whose name matches, ignoring case. When there is no
      /// match, or an error occurs while searching, it returns false and leaves daOpInfo as an
      /// empty struct.
      /// </summary>
      private bool GetDAOperationDetails(string daOperation, out DAOperationInfo daOpInfo)
      {
          //Tracing initialisation:
          string methodName = "IxbeLorInfo::GetDAOperationDetails";
          int traceLevel = 9;
          AgtVoyTrace.TraceMe.Entry(traceLevel, methodName);
          daOpInfo = new DAOperationInfo();

          bool bOperationFound = false;
          try
          {
              foreach (DAOperationInfo daOperation1 in m_DAOperations)
              {
                  if (daOperation1.Name.Equals(daOperation, StringComparison.OrdinalIgnoreCase))
                  {
                      daOpInfo = daOperation1;
                      bOperationFound = true;
                      break;
                  }
              }
          }
          catch (Exception e)
          {
              AgtVoyTrace.TraceMe.TraceException(traceLevel, methodName, e.ToString());
              bOperationFound = false;
          }
          finally
          {
              AgtVoyTrace.TraceMe.Exit(traceLevel, methodName);
          }

          return bOperationFound;
      }
      #endregion


  }
}
