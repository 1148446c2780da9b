/*
 * Shared base for the triple-quad method builders: it owns the copied method folder, the two XML
 * documents and the run data. Construction copies the template method into a numbered .m folder
 * under the output directory and records whether the instrument model contains 6490. A subclass
 * then calls LoadTemplateMethod to fill templateDoc, LoadOptimatorMethod to fill optMethodDoc from
 * the copied folder, and ReplaceScanSegmentsNode to put the template's scan segments into the
 * method before editing and saving it. RenameQQQMethod can later move the folder and updates the
 * path and name properties.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Windows.Forms;

using System.IO;
using Agilent.MassSpectrometry.Optimator.Shared;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
	internal abstract class QQQMethod
	{
		protected string templateMethodPath;

		protected OptimatorRunData pOptRunData;
		protected CompoundInfo pCmpdInfo;

      protected XmlDocument templateDoc;
      protected XmlDocument optMethodDoc;
		
		protected string templateName;//AgtOptMS2SIM_Template.xml
		protected bool is6490Inst;

		protected string qqqMethodPath;
		protected string qqqMethodName;
		protected string outDirPath;

		/// <summary>
		/// pOptRunData and templateMethodPath must be assigned before copying, because
		/// CopyMethodToNewLocation reads both. An empty dirPath leaves the method path and name
		/// empty.
		/// </summary>
		protected QQQMethod(OptimatorRunData pRunData, string inputMethodPath, string dirPath)
		{
			templateMethodPath = inputMethodPath;
			pOptRunData = pRunData;

			this.outDirPath = dirPath;
			qqqMethodPath = CopyMethodToNewLocation(outDirPath);
			qqqMethodName = Path.GetFileName(qqqMethodPath);
			is6490Inst = Optimizer.pAdapter.MSModel.Contains("6490");
		}// Constructor

		#region properties

		public string TemplateMethodPath
		{
			get
			{
				return templateMethodPath;
			}
		}// TemplateMethodPath

		public string QQQMethodPath
		{
			get
			{
				return qqqMethodPath;
			}
		}// GetMethodPath

		public string QQQMethodName
		{
			get
			{
				return qqqMethodName;
			}
		}// GetMethodName

		#endregion


		#region Private Function(s)
      /// <summary>
      /// Chooses the folder by concrete type and the EnableFineFragOptimization flag. MS2SIM always
      /// goes to P1.m. Without the flag, PIScan goes to P2.m, MRM and dynamic MRM to P3.m, and
      /// narrow PIScan to P4.m; with the flag, each of these moves up one. Any other subclass
      /// throws.
      /// </summary>
      private string CopyMethodToNewLocation(string outDirPath)
		{
			try
			{
				if(String.IsNullOrEmpty(outDirPath))
				{
					return string.Empty;
				}

				string outputFolder = "";
				
				if(this.GetType() == typeof(QQQMS2SIMMethod))
					outputFolder = "P1.m";

				if(!this.pOptRunData.EnableFineFragOptimization)
				{
					if(this.GetType() == typeof(QQQPIScanMethod))
						outputFolder = "P2.m";

					if(this.GetType() == typeof(QQQMRMMethod))
						outputFolder = "P3.m";
					
					if(this.GetType() == typeof(QQQDynamicMRMMethod))
						outputFolder = "P3.m";

					if(this.GetType() == typeof(QQQPIScanNarrowMethod))
						outputFolder = "P4.m";
				}
				else
				{
					if(this.GetType() == typeof(QQQPIScanMethod))
						outputFolder = "P3.m";

					if(this.GetType() == typeof(QQQMRMMethod))
						outputFolder = "P4.m";

					if(this.GetType() == typeof(QQQDynamicMRMMethod))
						outputFolder = "P4.m";

					if(this.GetType() == typeof(QQQPIScanNarrowMethod))
						outputFolder = "P5.m";
				}

				if(outputFolder == "")
					 throw new OptimizerException("Invalid type of class for creating method");

				string methodDir = outDirPath + @"\" + outputFolder;
				Directory.CreateDirectory(methodDir);

				// Only the template's immediate subfolders and the files directly inside them are
				// copied. Example: template C:\T.m with subfolder C:\T.m\X gives methodDir\X.
				string[] arrSubDirs = Directory.GetDirectories(this.templateMethodPath);
				for(int i = 0; i < arrSubDirs.Length; i++)
				{
               string currentSubDirPath = arrSubDirs[i];
               string createSubDirPath = string.Empty;
					string destSubDirPath = string.Empty;
					// Strips the template path prefix plus the separator to get the relative
					// subfolder name. Otherwise the full path is used as it is.
					if(currentSubDirPath.Length > this.templateMethodPath.Length && 
						(string.Compare(currentSubDirPath.Substring(0, this.templateMethodPath.Length), this.templateMethodPath) == 0))
					{
						destSubDirPath = Path.Combine(methodDir, arrSubDirs[i].Remove(0, this.templateMethodPath.Length + 1));
					}
					else
					{
						destSubDirPath = arrSubDirs[i];
					}

					createSubDirPath = destSubDirPath;
					Directory.CreateDirectory(createSubDirPath);

               string[] arrFiles = Directory.GetFiles(currentSubDirPath);
					for(int j = 0; j < arrFiles.Length; j++)
					{
						string sourcePath = arrFiles[j];
                  // Removing the subfolder path and its separator leaves the bare file name.
                  // File.Copy does not overwrite, so a destination that already holds the file
                  // raises IOException.
                  string destPath = Path.Combine(createSubDirPath, arrFiles[j].Remove(0, currentSubDirPath.Length + 1));
						File.Copy(sourcePath, destPath);
					}
				}

				// The files at the method folder's root come from the run's optimator method
				// directory, not from the template.
				string[] optimatorFiles = Directory.GetFiles(this.pOptRunData.OptimatorMethod);
				for(int i = 0; i < optimatorFiles.Length; i++)
				{
					string fileName = Utilities.ExtractFileNameFromPath(optimatorFiles[i]);
					string src = optimatorFiles[i];
					string dest = methodDir + @"\"+ fileName;
					File.Copy(src, dest);
				}
				return methodDir;
			}// try
			catch(IOException ioe)
			{
				// IO failures are wrapped with a fixed suffix, while anything else, including the
				// invalid-type exception, passes through unchanged.
				throw new OptimizerException(ioe.Message + "Could not create new Optimator method : SaveMethod()");
			}// catch
			catch(Exception)
			{
				throw;
			}
		}// CopyMethodToNewLocation()

		/// <summary>
		/// The new name is placed beside the current folder, and a case-insensitive match with the
		/// current path does nothing. Any failure is swallowed, leaving the path and name as they
		/// were.
		/// </summary>
		public void RenameQQQMethod(string newMethodName)
		{
			try
			{
				newMethodName = Path.Combine(Path.GetDirectoryName(this.QQQMethodPath), newMethodName);
				if(String.Compare(this.QQQMethodPath, newMethodName, true) != 0)
				{
					Directory.Move(this.qqqMethodPath, newMethodName);
					this.qqqMethodPath = newMethodName;
					this.qqqMethodName = Path.GetFileName(this.qqqMethodPath);
				}
			}// try
			catch(Exception)
			{
			}
		}// RenameQQQMethod()

		/// <summary>
		/// targetDoc supplies the template scanSegments, and sourceDoc is the method being changed.
		/// The method keeps only its first timeSegment. The ionMode, ionPolarity, deltaEMV and
		/// optional scheduledSetting of its first scanSegment are saved, the template block
		/// replaces its scanSegments, and the saved values are written into the first imported
		/// scanSegment.
		/// </summary>
		protected void ReplaceScanSegmentsNode(XmlDocument targetDoc, XmlDocument sourceDoc)
		{
			try
			{
				XmlNode targetScanSegmentsNode = targetDoc.SelectSingleNode("*/timeSegments/timeSegment/scanSegments");
				
				XmlNode sourceTimeSegmentsNode = sourceDoc.SelectSingleNode("*/timeSegments");
				int numSegments = sourceTimeSegmentsNode.ChildNodes.Count;

				// Removes every child from the second one on, so with three time segments only the
				// first remains.
				if(numSegments > 1)
				{
					XmlNode firstSeg = sourceTimeSegmentsNode.ChildNodes.Item(1);
					do
					{
						XmlNode toNext = firstSeg.NextSibling;
						sourceTimeSegmentsNode.RemoveChild(firstSeg);
						firstSeg = toNext;
					}
					while(firstSeg != null);
				}

				XmlNode sourceTimeSegmentNode = sourceDoc.SelectSingleNode("*/timeSegments/timeSegment");
				XmlNode sourceScanSegmentsNode = sourceDoc.SelectSingleNode("*/timeSegments/timeSegment/scanSegments");

				// These three elements must exist in the method's first scanSegment; a missing one
				// causes a NullReferenceException that is rethrown unwrapped.
				XmlNode ionModeNode = sourceScanSegmentsNode.SelectSingleNode("scanSegment/ionMode");
				string inputIonMode = ionModeNode.InnerText;

				XmlNode ionPolarityNode = sourceScanSegmentsNode.SelectSingleNode("scanSegment/ionPolarity");
				string inputIonPolarity = ionPolarityNode.InnerText;

				XmlNode eMVNode = sourceScanSegmentsNode.SelectSingleNode("scanSegment/scanElements/scanElement/deltaEMV");
				string inputDeltaEMV = eMVNode.InnerText;

				XmlNode scheduledSettingNode = sourceScanSegmentsNode.SelectSingleNode("scanSegment/scheduledSetting");
				string inputScheduledSetting = string.Empty;
				if (scheduledSettingNode != null)
				{
					inputScheduledSetting = scheduledSettingNode.InnerText;
				}
				
				// Replace scan segments node in optimator method with the one from the template
				XmlNode newNode = sourceDoc.ImportNode(targetScanSegmentsNode, true);
				sourceTimeSegmentNode.ReplaceChild(newNode, sourceScanSegmentsNode);

				ionModeNode = sourceTimeSegmentNode.SelectSingleNode("scanSegments/scanSegment/ionMode");
				ionModeNode.InnerText = inputIonMode;

				ionPolarityNode = sourceTimeSegmentNode.SelectSingleNode("scanSegments/scanSegment/ionPolarity");
				ionPolarityNode.InnerText = inputIonPolarity;

				eMVNode = sourceTimeSegmentNode.SelectSingleNode("scanSegments/scanSegment/scanElements/scanElement/deltaEMV");
				eMVNode.InnerText = inputDeltaEMV;

				if (!string.IsNullOrEmpty(inputScheduledSetting))
				{
					scheduledSettingNode = sourceTimeSegmentNode.SelectSingleNode("scanSegments/scanSegment/scheduledSetting");
					if (scheduledSettingNode != null)
						scheduledSettingNode.InnerText = inputScheduledSetting;
				}

				// Written only when the filter is enabled, so a disabled setting leaves the
				// method's own values in place.
				if(Optimizer.pConfig.bTimeFilterEnable)
				{	
					XmlNode timeFilterAttrNode = sourceDoc.SelectSingleNode("*/isTimeFilterEnabled");
					timeFilterAttrNode.InnerText = Optimizer.pConfig.bTimeFilterEnable.ToString();
					timeFilterAttrNode = sourceDoc.SelectSingleNode("*/timeFilterPeakWidth");
					timeFilterAttrNode.InnerText = Optimizer.pConfig.timeFilterPeakWidth.ToString();
				}
			}// try
			catch(XmlException ex)
			{
				throw new OptimizerException(ex.Message + " : ReplaceTSNode Failed");
			}// 
			catch(Exception)
			{
				throw;
			}
		}// ReplaceScanSegmentsNode >> ReplaceTSNode()

		/// <summary>
		/// Requires the path to end in .m or .M and returns the full path of 192_1.xml inside it,
		/// which callers later pass to Save. The extension exception is caught by the handler below
		/// and rewrapped with the load-failure suffix, and a path shorter than two characters also
		/// fails there.
		/// </summary>
		protected string LoadOptimatorMethod()
		{
			try
			{
				// load the optimator method
				string path = this.QQQMethodPath;
				// make sure it's a valid .m directory
				string dirType = path.Substring(path.Length - 2);
				if((dirType != ".m") & (dirType != ".M"))
					throw new OptimizerException("Invalid optimator method.");

				// load file
				string fileName = path + @"\192_1.xml";
				optMethodDoc = new XmlDocument();
				optMethodDoc.Load(fileName);
				return fileName;
			}// try
			catch(Exception e)
			{
				throw new OptimizerException(e.Message + " Failed to load Optimator Method");
			}
		}// LoadOptimatorMethod()

		protected void LoadTemplateMethod(string methodName)
		{
			try
			{
				// templateName is set before loading so the error messages can name the file.
				templateName = Optimizer.pAdapter.OptimatorTemplatesHome + @"\" + methodName;
				templateDoc = new XmlDocument();
				templateDoc.Load(templateName);
         }// try
			catch(XmlException e)
			{
				throw new OptimizerException(e.Message, "Error Loading template method : " + templateName);
			}
			catch(Exception e)
			{
				throw new OptimizerException(e.Message, "LoadTemplateMethod failed with non-XML related error");
			}
		}// LoadTemplateMethod()
		#endregion 

	}// abstract QQQMethod
}// namespace Agilent.MassSpectrometry.Optimator.Optimizer
