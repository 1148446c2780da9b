/*
 * Ends every running process named AgtQQQAutotune and then exits, without waiting for any of them
 * to stop.
 */
using System;
using System.Diagnostics;

    namespace resetProcs
    {

    

        class AutotuneProcessKiller
        {
            [STAThread]
            static void Main(string[] args)
            {
              
                Process[] prr = null;
                // The empty array returned when none are running skips the loop.
                prr = Process.GetProcessesByName("AgtQQQAutotune");

                if (prr.GetLength(0)>0)//如果AgtQQQAutotune正在运行，则结束
                {
                   for(long i=0;i<prr.GetLength(0);i++)
                   {
                       prr[i].Kill();
                   }
                }
            }
        }
    }
