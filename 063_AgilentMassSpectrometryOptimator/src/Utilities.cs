/*
 * Static helpers for the optimizer: names for method and data files per optimization phase, evenly
 * spaced parameter steps, file-name extraction from a path, and a debug log. The log writer lives
 * in a static field that holds one writer at a time, so OpenDebugFile must run before
 * WriteDebugString, and CloseDebugFile ends the log.
 */
using System;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    class Utilities
    {
        /// <summary>
        /// Set by OpenDebugFile; null until then, which WriteDebugString treats as an error.
        /// </summary>
        static System.IO.StreamWriter debugsw = null;

        /// <summary>
        /// Only the MS2SIM phase has a method name; every other phase yields an empty string.
        /// </summary>
        public static string GenerateMethodName(OPTIMATOR_PHASE phase, string prefix)
        {

            switch (phase)
            {
                case OPTIMATOR_PHASE.MS2SIM_PHASE:
                    return "MS2SIM.m";
            }
            return "";
        }

        public static string GenerateDataFileName(OPTIMATOR_PHASE phase, string prefix,string prefix2)
        {
            string suffix;
            int tempIndex;
            // The method path is reduced to its file name and cut before the first ".m"; prefix
            // Cmpd with C:\M\Opt.m in the MRM phase gives Cmpd_Opt_MRM.d. A name without ".m"
            // makes IndexOf return -1 and Substring throw.
            suffix = Utilities.ExtractFileNameFromPath(prefix2);
            tempIndex = suffix.IndexOf(".m");
            // Length - (Length - tempIndex) equals tempIndex, so this keeps only the characters
            // before ".m".
            suffix = suffix.Substring(0, suffix.Length - (suffix.Length - tempIndex));
            prefix2 = suffix;


            switch (phase)
            {
                case OPTIMATOR_PHASE.MRM_PHASE:
                    return prefix + "_" + prefix2 + "_MRM.d";                    
                
                case OPTIMATOR_PHASE.MS2SIM_PHASE:
                    return  prefix + "_" + prefix2 + "_MS2SIM.d";
                
                case OPTIMATOR_PHASE.MS2SIM_FINE_PHASE:
                    return prefix + "_" + prefix2 + "_MS2SIM_Fine.d";


                case OPTIMATOR_PHASE.PISCAN_PHASE:
                    return prefix + "_" + prefix2 + "_PIScan.d";
                case OPTIMATOR_PHASE.PISCAN_NARROW_PHASE:
                    return prefix + "_" + prefix2 + "_PIScanNarrow.d";
            }
            // Phases not listed yield an empty string.
            return "";
        }

        /// <summary>
        /// Builds values from 'from' toward 'to' in whole-number steps. From 10 to 35 with step 10,
        /// the size is floor(25/10 + 1) = 3 and the remainder 5 adds a slot. The loop fills 10, 20,
        /// 30, and the last slot becomes 30 + 5 = 35. Equal bounds throw ArgumentException. A 'to'
        /// below 'from' gives a size of zero or less, and a negative size makes the allocation
        /// throw.
        /// </summary>
        public static void GenerateSteps(float from, float to, float step, out float [] arrOut)
        {
            try
            {           
            

                if (to != from)
                {
                    // The step is rounded to a whole number and forced to at least 1, so 2.4
                    // becomes 2 and 0.3 becomes 1.
                    float _step = (float) System.Math.Round(step,0);
                    if (_step <= 0)
                    {
                        _step = 1;
                    }


                    int _arraySize = (int)Math.Floor(((to - from) / _step) + 1);
                    // The remainder is measured against the rounded step; a remainder that rounds
                    // to a positive whole number adds one slot for the partial last step.
                    float _remainder = (float)(to - from) % _step;
                   
                    if (Math.Round(_remainder, 0) > 0)
                    {
                        _arraySize++;
                    }

                    arrOut = new float[_arraySize];
                    int _arrayRun;
                    if (Math.Round(_remainder, 0) > 0)
                    {
                        _arrayRun = _arraySize - 1;
                    }
                    else
                    {
                        _arrayRun = _arraySize;
                    }



                    for (int i = 0; i < _arrayRun; i++)
                    {
                        if (i == 0)
                        {
                            arrOut[i] = from;
                        }
                        else
                        {
                            arrOut[i] = (arrOut[i - 1] + _step);
                        }

                        // Negative values are clamped to zero, and the next value builds on the
                        // clamped one, so from -3 with step 2 gives 0, 2, 4.
                        if (arrOut[i] < 0)
                        {
                            arrOut[i] = 0;
                        }
                    }

                    // The tail adds the rounded remainder, so it can pass 'to': 0 to 10.6 with
                    // step 4 gives 0, 4, 8 and then 8 + 3 = 11.
                    if (_arraySize >= 2 && Math.Round(_remainder, 0) > 0)
                    {
                        arrOut[_arraySize-1]=arrOut[_arraySize-2] + (float) Math.Round(_remainder,0);
                    }

                }
                else
                {
                    throw new ArgumentException();
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        public static string ExtractFileNameFromPath(string path)
        {
            try
            {
                // An empty path is rejected here; a null path fails at the search below with a
                // NullReferenceException.
                if (path == "")
                {
                    throw new ArgumentException("Invalid path to extract file name");
                }

                string fname;
                // The name follows the last separator (a backslash, or the slash that listings
                // under Mono put before a name); with none the whole path is returned.
                int n = path.LastIndexOfAny(new[] { '\\', '/' });
                fname = path.Substring(n + 1);

                return fname;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static void OpenDebugFile(OPTIMATOR_PHASE phase,string preFix,string dir)
        {
            try
            {
                // The log goes to Log_<phase>.csv in dir, opened in append mode, so each opening
                // adds a timestamp line after any earlier content.
                string path = dir + "\\"+ "Log_" + phase.ToString() + ".csv";
                debugsw = new System.IO.StreamWriter(path, true);
                debugsw.WriteLine(System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }
        public static void WriteDebugString(string str)
        {
            try
            {
                if (Utilities.debugsw == null)
                {
                    // A missing writer raises an exception that the catch below rewraps, like any
                    // write error, as a plain Exception with a suffixed message.
                    throw new System.IO.FileLoadException();
                }
                Utilities.debugsw.WriteLine(str);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message+"File may not be Open");
            }
        }

        public static void CloseDebugFile()
        {
            // Does nothing when no log was opened.
            if (Utilities.debugsw != null)
            {
                Utilities.debugsw.Close();
            }

        }

        public static  bool DO_PROFILE = true;



    }
}
