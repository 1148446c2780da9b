/*
 * Builds a batch of method directories from a template. For each ParamInfo it copies the template
 * directory to a new directory named from the template name plus that entry's postfix, then hands
 * the copy to MethodUpdater to write that entry's values. Entries named RF go to the funnel update
 * and all others to the source update, and the isFunnel flag given to the constructor is passed to
 * every MethodUpdater. Nothing is generated unless both directories exist and the template path
 * ends in .M or .m.
 */
using System;
using System.IO;

namespace WinFormGrid
{
    public class MethodGenerator
    {
        string sTempMethodName = string.Empty;
        string sNewMethodPath = string.Empty;
        bool isFunnel;

        public MethodGenerator(bool bisiFunnel)
        {
            isFunnel = bisiFunnel;
        }

        /// <summary>
        /// The order of paramList drives both naming and updating: entry i's postfix names the i-th
        /// copy, and entry i's values are written into that copy. Example: template C:\x\Base.m
        /// with postfix _A gives Base_A.m under newMethodDirectory. An existing directory with the
        /// same name is deleted and replaced.
        /// </summary>
        public void CreateMethodsFromTemplateMethod(string tempMethodName, string newMethodDirectory, System.Collections.Generic.List<ParamInfo> paramList)
        {
            try
            {
                sTempMethodName = tempMethodName;
                sNewMethodPath = newMethodDirectory;
                System.Collections.Generic.List<String> methodEnding = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> newMethodName = new System.Collections.Generic.List<string>();
                for (int paramIndex = 0; paramIndex < paramList.Count; paramIndex++)
                {
                    methodEnding.Add(paramList[paramIndex].sPofix);
                }
                methodEndingList = methodEnding;
                if ((Directory.Exists(sTempMethodName) == true) && (Directory.Exists(sNewMethodPath) == true))
                {
                    if ((sTempMethodName.EndsWith(".M") == true) || (sTempMethodName.EndsWith(".m") == true))
                    {
                        for (int i = 0; i < methodEnding.Count; i++)
                        {
                            string sTempName = System.IO.Path.GetFileNameWithoutExtension(sTempMethodName);
                            string sNewMethodName = sTempName + methodEnding[i] + ".m";
                            CreateNewMethod(sTempMethodName, newMethodDirectory, sNewMethodName);
                            UpdateNewMethodResource(newMethodDirectory, sNewMethodName, paramList[i]);
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        void CreateNewMethod(string templateMethon, string newMethodDir, string NewMethod)
        {
            try
            {
                if ((Directory.Exists(templateMethon) == true) && (Directory.Exists(newMethodDir) == true))
                {
                    string newMethodPath = Path.Combine(newMethodDir, NewMethod);
                    //Copy template method to new methods
                    CopyDirectorys(templateMethon, newMethodPath);
                }
            }
            catch
            {
                throw;
            }
        }

        // To copy all files and folders in a directory to another place.
        void CopyDirectorys(string SourceDirectory, string TargetDirectory)
        {
            DirectoryInfo SourceDir = new DirectoryInfo(SourceDirectory);
            DirectoryInfo TargetDir = new DirectoryInfo(TargetDirectory);

            //Check if the source folder exists
            if (!SourceDir.Exists)
                return;

            //If the destination folder exists, delete it, then create a new one
            if (TargetDir.Exists)
            {
                // Deleting first keeps files from an earlier copy out of the new one.
                TargetDir.Delete(true);
            }
            TargetDir.Create();

            //Copy the files..
            FileInfo[] Files = SourceDir.GetFiles();
            for (int i = 0; i < Files.Length; i++)
            {
                // Paths are joined with a backslash, which matches Windows paths only.
                File.Copy(Files[i].FullName, TargetDir.FullName + @"\" + Files[i].Name, true);
            }

            //Copy folders ...
            DirectoryInfo[] Dirs = SourceDir.GetDirectories();
            for (int j = 0; j < Dirs.Length; j++)
            {
                // Each subdirectory is copied recursively, with the same delete-then-create step
                // for its target.
                CopyDirectorys(Dirs[j].FullName, TargetDir.FullName + @"\" + Dirs[j].Name);
            }
        }

        void UpdateNewMethodResource(string methodDir, string methodName, ParamInfo param)
        {
            string sFullName = Path.Combine(methodDir, methodName);
            // Throws when the copy is missing, for example when CopyDirectorys returned early
            // because the template was gone.
            if (Directory.Exists(sFullName) == true)
            {
                MethodUpdater methodUpdater = new MethodUpdater(isFunnel);
                if (param.sName.Equals("RF"))
                {
                    methodUpdater.UpdateFunnelParameter(sFullName, param);
                }
                else
                {
                    methodUpdater.UpdateSourceParameter(sFullName, param);
                }
            }
            else
            {
                throw new Exception(string.Format("File {0} doesn't exist", sFullName));
            }
        }

        private System.Collections.Generic.List<string> methodEndingList = new System.Collections.Generic.List<string>();
    }
}
