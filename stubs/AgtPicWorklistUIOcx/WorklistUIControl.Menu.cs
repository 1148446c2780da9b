// Stand-in for the worklist editor ActiveX control (continued): a new worklist from the template it was last given, the
// worklist's data manager, shut-down, and the editing entries it offers its host's menu (IDynamicMenu): Add Sample (a
// blank sample row) and Add Multiple Samples, which creates the add-multiple-samples dialog as COM would, from the class
// registered under its CLSID (InprocServer32: the Class in the CodeBase assembly), offering the values last confirmed,
// and adds a row for each sample chosen.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using AGTPICDYNMENUBUTTONSTATUSBARLib;
using Microsoft.Win32;

namespace AgtPicWorklistUIOcx
{
    public partial class WorklistUIControl : IDynamicMenu
    {
        /// <summary>The menu entries the control offers (display names).</summary>
        public const string AddSampleMenu = "Add Sample", AddMultipleSamplesMenu = "Add Multiple Samples...";

        /// <summary>The CLSIDs of the add-multiple-samples dialog and of its sample information object.</summary>
        const string AddMultipleSamplesClsid = "{28496895-0486-4ed2-B58A-8FDE04D22DB5}", MultipleSamplesInfoClsid = "{671B8B4C-62BD-49fa-B2A9-D1B230D73760}";

        string template, file;

        /// <summary>The add-multiple-samples values last confirmed, offered again the next time.</summary>
        object multipleSamplesInfo;

        /// <summary>A new worklist from the template last opened as one.</summary>
        public void New()
        {
            if (template == null)
                throw new COMException("No worklist template was opened.", unchecked((int)0x80004005));
            KeepOrDropChanges();
            LoadFile(template);
            file = null;
        }

        /// <summary>A data manager holding the worklist as it stands in the control (edits included), named by the worklist's own file (none when never saved).</summary>
        public object GetWorklistDataManager()
        {
            return worklist == null ? null : Load(new AGTPICWORKLISTLib.AgtPicWklDataManagerClass());
        }

        /// <summary>The data manager given, loaded with the worklist as it stands in the control.</summary>
        AGTPICWORKLISTLib.AgtPicWklDataManagerClass Load(AGTPICWORKLISTLib.AgtPicWklDataManagerClass manager)
        {
            grid.EndEdit();
            manager.Initialize();
            AGTPICWORKLISTLib.SWkl_WorklistExecutionInfo info;
            if (!dirty && file != null && File.Exists(file))
            {
                manager.LoadWorklist(file, out info);
                return manager;
            }
            string copy = Path.Combine(Path.GetTempPath(), "worklistui_" + Guid.NewGuid().ToString("N") + ".wkl");
            try
            {
                Write(copy);
                manager.LoadWorklist(copy, out info);
                manager.SetWorklistNameLoaded(file);
                return manager;
            }
            finally
            {
                File.Delete(copy);
            }
        }

        public void Shutdown() { Close(); }

        public Array UpdatePaneDynMenu(bool bUpdate)
        {
            int state = (int)(Samples != null && !running && addable ? EnumDynMenuStatus.dmenuUnchecked : EnumDynMenuStatus.dmenuDisabled);
            return new[] { new SPaneDynMenu { m_dispName = AddSampleMenu, m_status = state }, new SPaneDynMenu { m_dispName = AddMultipleSamplesMenu, m_status = state } };
        }

        public void SelectPaneDynMenu(ref SPaneDynMenu pPaneDynMenu)
        {
            if (Samples == null || running || !addable)
                return;
            // The host hands back either the entry's display name or its own command name for it (the worklist pane, 110: WKLP.*).
            if (pPaneDynMenu.m_dispName == AddSampleMenu || pPaneDynMenu.m_dispName == "WKLP.AddSample")
            {
                Samples.Rows.Add(Samples.NewRow());
                dirty = true;
            }
            else if (pPaneDynMenu.m_dispName == AddMultipleSamplesMenu || pPaneDynMenu.m_dispName == "WKLP.AddMultipleSamples")
                AddMultipleSamples();
        }

        /// <summary>Shows the add-multiple-samples dialog; on OK adds each sample (times its replicates) with its name, position, method and data file.</summary>
        void AddMultipleSamples()
        {
            dynamic info = multipleSamplesInfo;
            if (info == null)
            {
                // The values offered the first time: names and data files counted from 1 in 3 digits, one replicate, the method's injection volume.
                info = CreateRegistered(MultipleSamplesInfoClsid);
                info.SampleAppendCounter = info.DataFileAppendCounter = true;
                info.SampleNameNoofDigits = info.DataFileNoOfDigits = 3;
                info.SampleNameStartValue = info.SampleNameStep = info.DataFileStartValue = info.DataFileStep = info.NumberofReplicates = 1;
                info.InjectionVolume = -1.0;
            }
            dynamic dialog = CreateRegistered(AddMultipleSamplesClsid);
            // The method type of the editor's samples: they name none, which their data manager reads as acquisition only.
            dialog.Init(AddMultipleSamplesMenu.TrimEnd('.'), false, info, false, "Acquisition Only");
            int ok;
            dialog.ShowAddMultipleSamplesDialog(out ok);
            if (ok == 0)
                return;
            info = multipleSamplesInfo = dialog.AddMultipleSampleInfo;
            string prefix = dialog.GetPlateTrayPrefix() ?? string.Empty;
            int replicates = Math.Max(1, (int)info.NumberofReplicates);
            for (int i = 0; i < (int)info.NumberofSamples; i++)
            {
                string name = info.SampleNamePrefix + (info.SampleAppendCounter ? Counter(info.SampleNameStartValue + i * info.SampleNameStep, info.SampleNameNoofDigits) : string.Empty);
                for (int r = 0; r < replicates; r++)
                {
                    // Each row added (each replicate) writes a data file of its own.
                    string dataFile = info.DataFilePrefix + (info.DataFileAppendCounter ? Counter(info.DataFileStartValue + (i * replicates + r) * info.DataFileStep, info.DataFileNoOfDigits) : string.Empty) + ".d";
                    DataRow row = Samples.NewRow();
                    Set(row, "SampleName", name);
                    Set(row, "SamplePosition", prefix + dialog.GetSamplePositon(i));
                    Set(row, "Method", string.IsNullOrEmpty((string)info.AcqMethodPath) ? (string)info.AcqMethod : Path.Combine((string)info.AcqMethodPath, (string)info.AcqMethod));
                    Set(row, DataFileColumn, string.IsNullOrEmpty((string)info.DataFilePath) ? dataFile : Path.Combine((string)info.DataFilePath, dataFile));
                    Set(row, "InjectionVolume", ((double)info.InjectionVolume).ToString(CultureInfo.InvariantCulture));
                    Samples.Rows.Add(row);
                }
            }
            dirty = true;
        }

        static string Counter(int value, int digits) { return value.ToString(CultureInfo.InvariantCulture).PadLeft(Math.Max(digits, 0), '0'); }

        void Set(DataRow row, string column, string value)
        {
            if (Samples.Columns.Contains(column))
                row[column] = value ?? string.Empty;
        }

        /// <summary>Creates the class registered under the CLSID (HKEY_CLASSES_ROOT holds the machine's SOFTWARE\Classes).</summary>
        static object CreateRegistered(string clsid)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\CLSID\" + clsid + @"\InprocServer32"))
            {
                string className = key == null ? null : key.GetValue("Class") as string;
                string codeBase = key == null ? null : key.GetValue("CodeBase") as string;
                if (className == null || codeBase == null)
                    throw new COMException("Class not registered: " + clsid, unchecked((int)0x80040154));
                return Assembly.LoadFrom(codeBase).CreateInstance(className, false);
            }
        }
    }
}
