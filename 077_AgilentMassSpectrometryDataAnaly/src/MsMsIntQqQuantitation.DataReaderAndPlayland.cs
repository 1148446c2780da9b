using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
                                             
using Agilent.MassSpectrometry.DataAnalysis;
namespace Agilent.MassSpectrometry.DataAnalysis

{
    public partial class MsMsIntQqQuantitation
    {
		/// <summary>
		/// Reads time/intensity pairs into Q3Data. Row 0 holds the point count in both columns;
		/// rows 1..k hold time then intensity. Q3Data is left untouched when the file is missing or
		/// no points are kept.
		/// </summary>
		void Data_Reader(ref double[,] Q3Data)
			
		{
			double[] t;
			double[] y;
			int count;
			string InBuff;
			string[] strVals;
			int i;
			int dataCount;

			int tmpCount;

			if (! Microsoft.VisualBasic.FileIO.FileSystem.FileExists("c:\\temp\\fakeqqq.txt"))
				
			{
				return;
			}

			count = 0;
			tmpCount = 0;

			string FName;

			//keep FName as a string so we can pass it to a streamreader
			FName = @"c:\temp\fakeqqq.txt";
			
			var fFileHandle = System.IO.File.OpenText(FName);
			
			
			t = new double[9999 + 2];
			y = new double[9999 + 2];
			dataCount = 0;



			for (InBuff = fFileHandle.ReadLine(); InBuff != null; InBuff = fFileHandle.ReadLine())
			{
				
				count = count + 1;
				// If no "maxCount:" header shows up within the first 10 lines, the file is
				// abandoned and nothing is returned.
				if (count > 10 && tmpCount == 0)
				{
					dataCount = 0;
					break;
				}
				else
				{
					//  OK, we've a data file of sorts.
					//    We're expecting it to be a two column file with time and counts


					if (InBuff.Length < 5)
					{ continue; }

					//If we don't see a "," then it's not the data line
					//assume that it's a header we can wait to also see "maxCount:" then use it
					if (!InBuff.Contains(",") && !InBuff.Contains("maxCount:"))
					{ continue; }

					if (InBuff.Contains("maxCount:"))
					{
						string s = InBuff.Substring(InBuff.IndexOf("maxCount:"));
						strVals = s.Split(' ');
						if (strVals.Length >= 2 && Information.IsNumeric(strVals[1]))
						{
							tmpCount = Conversions.ToInteger(strVals[1]);
							// A declared count below 64 aborts the read, since quantitation needs
							// more than 64 points anyway.
							if (tmpCount < 64)
							{
								dataCount = 0;
								break;
							}
							else
							{
								// Capping at 9990 keeps dataCount inside the 10001-slot arrays,
								// which are filled from index 1.
								if (tmpCount > 9990)
								{
									tmpCount = 9990;
								}
							}

							// Only a numeric maxCount line is skipped here; a non-numeric one
							// falls through to the comma parse.
							continue;
						}
					}

					//if it is the data, it's a num,num line.  Parse out & add it to double arrays
					var strSplits = InBuff.Split(',');

					if (strSplits.Length == 2)
					{
						strSplits[0] = strSplits[0].Replace("\"", "");
						strSplits[1] = strSplits[1].Replace("\"", "");

						if (Information.IsNumeric(strSplits[0]) && Information.IsNumeric(strSplits[1]))
						{
							dataCount = dataCount + 1;
							y[dataCount] = Conversion.Val(strSplits[1]);
							t[dataCount] = Conversion.Val(strSplits[0]);
							// Stops at the declared count, e.g. maxCount: 100 keeps the first 100
							// pairs. Until a header sets tmpCount, the first pair already
							// satisfies this and ends the read.
							if (dataCount >= tmpCount)
							{
								break;
							}
						}
					}
				}
			}

			fFileHandle.Close();

            Microsoft.VisualBasic.FileSystem.FileClose();

			//a little paranoid, but allow for the user to specify a maxCount they think exceeds the actual data
			if (dataCount > 0)
			{
				int k = dataCount;
				var dubArray = new double[k + 1, 2];

				Q3Data = dubArray;
				Q3Data[0, 0] = k;
				Q3Data[0, 1] = k;
				//packEm the answer
				{
					var stepTo1 = k;
					for (i = 1; i <= stepTo1; i++)
					{
						Q3Data[i, 0] = t[i];
						Q3Data[i, 1] = y[i];
					}
				}
			}

		}
		public void Playland(ref double[,] Q3Data, ref MsMsIntPeak[] Q3peaklist, ref MsMsIntSummary Q3summary, ref string Q3FileName, ref MsMsIntSpike[] Q3Spikelist, ref double tmSolventVentStart, ref double tmSolventVentEnd, ref bool bSim, ref bool bScan)
		{
			error_return = SordidError.None;

			// Exactly 64 points is rejected; at least 65 are needed.
			if (checked((int)System.Math.Round(Q3Data[0, 0])) > 64)
			{
				this.GCMsBase(
					ref Q3Data,
					ref Q3peaklist,
					ref Q3summary,
					ref Q3FileName,
					ref Q3Spikelist,
					ref tmSolventVentStart ,
					ref tmSolventVentEnd ,
					ref bSim ,
					ref bScan ,
					ref error_return);
				return;
			}

			else

			{
				// This reports the maxCount field, not the count held in Q3Data[0, 0].
				string errmsg = "Halting Quantitation because only " + maxCount.ToString() + "  data points found. Require at least 64 data points.";

				Q3summary.messages = new string[2];
				Q3summary.messages[0] = "playland terminating at startup";
				Q3summary.messages[1] = errmsg;
				error_return = SordidError.NotEnoughPoints;
				return;
			}
		}

    }
}
