/*
 * Checks two chromatographic signals and their retention-time windows, integrates each with
 * MsMsBase or MsMsInt, and requires exactly one kept or inspect peak inside each window. For each
 * such peak it snaps the window limits onto data row indices. It then fills the class-level
 * ClaireParams with boundary times, intensities, baselines, height asymmetries and sigma-scaled
 * extents, putting the taller peak in the hi_ fields and the other in the lo_ fields. Input
 * problems and peak-finding problems are summed as separate bit codes: any nonzero code is
 * reported in Q3summary.messages, and only a zero code copies ClaireParams into Q3Z. Optional
 * debug text goes to file number 1 through DebugWrite.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  public partial class MsMsIntQqQuantitation
  {
    /// <summary>
    /// Each data array holds its rounded point count in element [0,0]. Rows 1 through that count
    /// hold time in seconds in column 0 and intensity in column 1. Each limits array holds a window
    /// start at index 1 and an end at index 2, in minutes, as the factor 60 below shows.
    /// Q3summary.messages is replaced on every call, and Q3Z is assigned only when every check
    /// passes.
    /// </summary>
    public void MsMsOneStop(ref double[,] Q3AData, ref double[,] Q3BData, ref double[] Q3ALimits, ref double[] Q3BLimits,
                              ref MsMsIntSummary Q3summary, ref string Q3AFileName, ref string Q3BFileName,
                              ref MsMsClairvoyance Q3Z)
    {
      // Last-row indices of A and B, taken from the rounded point counts; they stay 0 when a count
      // is below 64.
      int first_signal_alpha = 0;
      int second_signal_omega = 0;
      int manual_first_peakwalk_start = 0;
      int manual_second_peakwalk_end = 0;
      int maybe_first_label_start = 0;
      double maybe_first_label_start_t = 0;
      double maybe_first_label_start_mi;
      int maybe_first_label_end = 0;
      double maybe_first_label_end_t = 0;
      double maybe_first_label_end_mi;
      // Snapped data-row indices for A's boundaries; 0 remains if a walk finds no matching row.
      int first_label_start_mi = 0;
      int first_label_end_mi = 0;
      double first_area_float;
      double first_rt_apex;
      double first_rt_apex_seconds = 0;
      int first_apexloc = 0;
      double first_filter_width = 0;
      int first_peakcount;
      int maybe_second_label_start = 0;
      double maybe_second_label_start_t = 0;
      double maybe_second_label_start_mi;
      int maybe_second_label_end = 0;
      double maybe_second_label_end_t = 0;
      double maybe_second_label_end_mi;
      int second_label_start_mi = 0;
      int second_label_end_mi = 0;
      double second_area_float;
      double second_rt_apex;
      double second_rt_apex_seconds = 0;
      int second_apexloc = 0;
      double second_filter_width = 0;
      int second_peakcount;
      int i;
      // Corrected heights of the chosen A and B peaks; comparing them decides which peak goes into
      // the hi_ fields.
      double peak_5min_limit = 0;
      double two_fifty_limit = 0;
      // Peak and spike buffers filled by the integrator; the peak loops below read only the first
      // summary.peakcount entries.
      MsMsIntPeak[] list_p_a = new MsMsIntPeak[41];
      MsMsIntSpike[] spike_a = new MsMsIntSpike[11];
      MsMsIntSummary summary_a = default(MsMsIntSummary);
      MsMsIntPeak[] list_p_b = new MsMsIntPeak[41];
      MsMsIntSpike[] spike_b = new MsMsIntSpike[11];
      // Starts with a progress message and a no-error default; each failure path overwrites both
      // entries.
      Q3summary.messages = new string[2];
      // 11.10.11 high level inspection summary messages for the results window
      Q3summary.messages[0] = "entry into MsMsOneStop";
      Q3summary.messages[1] = "no errors";
      MsMsIntSummary summary_b = default(MsMsIntSummary);
      string debugline;
      string still_more_debug;
      string inputfile_x;

      // Accumulates the peak-finding error codes, 512 and up, which are kept apart from the
      // input-validation codes in messages.
      int wrongness = 0;

      // Input validation sums power-of-two flags so each failed check can be read back from the
      // total. 1 and 2 mean too few points in A or B, 4 and 8 mean a limits array without index 2,
      // 16 and 32 mean a start not before its end, and 64 and 128 mean a window outside the
      // signal's time span. For example, B with 50 points and A's start after its end give 2 + 16
      // = 18.
      System.Int32 messages = 0;
      // Fewer than 64 points flags the signal; otherwise the count is kept as the index of its
      // last data row.
      if ((int)(Math.Round(Q3AData[0, 0])) < 64)
      {
        messages = messages + 1;
      }
      else
      {
        first_signal_alpha = (int)(Math.Round(Q3AData[0, 0]));
      }
      if ((int)(Math.Round(Q3BData[0, 0])) < 64)
      {
        messages = messages + 2;
      }
      else
      {
        second_signal_omega = (int)(Math.Round(Q3BData[0, 0]));
      }
      if ((Information.UBound(Q3ALimits, 1) < 2))
      {
        messages = messages + 4;
      }
      if ((Information.UBound(Q3BLimits, 1) < 2))
      {
        messages = messages + 8;
      }
      // The length test short-circuits, so a short limits array adds only flag 4 or 8 and is never
      // indexed past its end.
      if (Information.UBound(Q3ALimits, 1) >= 2 && (Q3ALimits[1] >= Q3ALimits[2]))
      {
        messages = messages + 16;
      }
      if (Information.UBound(Q3BLimits, 1) >= 2 && (Q3BLimits[1] >= Q3BLimits[2]))
      {
        messages = messages + 32;
      }
      // Both limits, converted to seconds, must lie between the first and the last data time.
      // Example: limits 2.0 and 2.5 become 120 and 150 s, which pass for data spanning 60 to 900
      // s. The | operators evaluate every comparison without short-circuiting.
      if (Information.UBound(Q3ALimits, 1) >= 2 && (Q3ALimits[1] * 60 < Q3AData[1, 0] | Q3ALimits[1] * 60 > Q3AData[first_signal_alpha, 0] | Q3ALimits[2] * 60 > Q3AData[first_signal_alpha, 0] | Q3ALimits[2] * 60 < Q3AData[1, 0]))
      {
        messages = messages + 64;
      }
      if (Information.UBound(Q3BLimits, 1) >= 2 && (Q3BLimits[1] * 60 < Q3BData[1, 0] | Q3BLimits[1] * 60 > Q3BData[second_signal_omega, 0] | Q3BLimits[2] * 60 > Q3BData[second_signal_omega, 0] | Q3BLimits[2] * 60 < Q3BData[1, 0]))
      {
        messages = messages + 128;
      }
      // Any validation failure returns before integration, leaving Q3Z and ClaireParams untouched;
      // the message box appears only in debug mode.
      if ((messages > 0))
      {
        Q3summary.messages[0] = "msmsOneStop FAILS";
        Q3summary.messages[1] = "wrongness = " + Conversions.ToString(messages);
        if (gotdebug)
        {
          Interaction.MsgBox("MsMsOneStop fatal error! wrongness code: " + Conversions.ToString(messages), MsgBoxStyle.OkOnly, null);
        } 
        return;
      }

      // Each signal gets its own summary messages before integration, because the integrators
      // receive the summaries by reference.
      summary_a.messages = new string[2];
      // 11.10.11 high level inspection summary messages for the results window
      summary_a.messages[0] = "msmsOneStop input valid";
      summary_a.messages[1] = "first signal";

      summary_b.messages = new string[2];
      // 11.10.11 high level inspection summary messages for the results window
      summary_b.messages[0] = "msmsOneStop input valid";
      summary_b.messages[1] = "second signal";
      Q3summary.messages[0] = "calling first signal";
      // Signals with 192 or more points go to MsMsBase and shorter ones to MsMsInt. Both fill the
      // same peak list, summary and spike buffers and share the class-level error_return.
      if ((first_signal_alpha >= 192))
      {
        MsMsBase(ref Q3AData, ref list_p_a, ref summary_a, ref Q3AFileName, ref spike_a, ref error_return);
      }
      else
      {
        MsMsInt(ref Q3AData, ref list_p_a, ref summary_a, ref Q3AFileName, ref spike_a, ref error_return);
      }
      Q3summary.messages[0] = "calling second signal";
      if ((second_signal_omega >= 192))
      {
        MsMsBase(ref Q3BData, ref list_p_b, ref summary_b, ref Q3BFileName, ref spike_b, ref error_return);
      }
      else
      {
        MsMsInt(ref Q3BData, ref list_p_b, ref summary_b, ref Q3BFileName, ref spike_b, ref error_return);
      }
      // During debug setup, the file name gets a timestamp suffix unless show_everything is true,
      // so separate runs write separate files. If neither temp directory exists, gotdebug is
      // cleared and all later debug output is skipped.
      bool show_everything = false;
      if (gotdebug)
      {
        if (show_everything)
        {
          still_more_debug = "";
        }
        else
        {
          still_more_debug = Strings.Format(DateAndTime.Now, "_hh_mm_ss.fff_tt");
        }
        if (My.MyProject.Computer.FileSystem.DirectoryExists("c:\\temp"))
        {
          gotdebug = true;
          OutFileVerbose = "c:\\temp\\msms1stopdbug" + still_more_debug + ".txt";
        }
        else if (My.MyProject.Computer.FileSystem.DirectoryExists("d:\\temp"))
        {
          gotdebug = true;
          OutFileVerbose = "d:\\temp\\msms1stopdbug" + still_more_debug + ".txt";
        }
        else
        {
          gotdebug = false;
        }
      }
      // 12.07.02  debug output file for OneStop inits
      FileSystem.FileClose();
      // The FileClose above closes every file opened through the file-number API, so number 1 is
      // free before the debug file is opened. This timestamp only labels the header line.
      still_more_debug = Strings.Format(DateAndTime.Now, " hh_mm_ss.fff tt ");
      inputfile_x = "";
      debugline = "12.04.07 LCproto MsMsOneStop " + DateAndTime.DateString + ",  " + still_more_debug + "  Apts: " + Conversions.ToString(first_signal_alpha) + "  Apks: " + Conversions.ToString(summary_a.peakcount) + "  Bpts: " + Conversions.ToString(second_signal_omega) + "  Bpks: " + Conversions.ToString(summary_b.peakcount);
      // A null name and a non-empty name produce different notes. Strings.Len treats null as
      // length 0, so the second test never overrides the null note. An empty A name leaves the
      // timestamp text in place, and an empty B name leaves an empty string.
      if (Q3AFileName == null)
      {
        still_more_debug = " AInputFile is null";
      }
      if (Strings.Len(Q3AFileName) > 0)
      {
        still_more_debug = " InputFile: " + Q3AFileName;
      }
      if (Q3BFileName == null)
      {
        inputfile_x = " BInputFile is null";
      }
      if (Strings.Len(Q3BFileName) > 0)
      {
        inputfile_x = " InputFile: " + Q3BFileName;
      }
      // Output happens only when gotdebug survived the directory check and a path longer than five
      // characters is set; the same guard precedes every DebugWrite below.
      if (gotdebug & Strings.Len(OutFileVerbose) > 5)
      {
        FileSystem.FileOpen(1, OutFileVerbose, OpenMode.Output, OpenAccess.Default, OpenShare.Shared, -1);
        DebugWrite(1);
        DebugWrite(1, debugline);
        DebugWrite(1, still_more_debug);
        DebugWrite(1, inputfile_x);
        DebugWrite(1);
      }

      // Reads index 2 of both limits arrays, which the validation above guarantees exists.
      debugline = " A kept: " + Conversions.ToString(summary_a.kept) + "  A inspect: " + Conversions.ToString(summary_a.inspect) + "  sd: " + Strings.Format(summary_a.sd, "0.0") + "  bl: " + Strings.Format(summary_a.bl, "0.0") + "  A limits: " + Strings.Format(Q3ALimits[1], "0.0000") + "," + Strings.Format(Q3ALimits[2], "0.0000");
      still_more_debug = " B kept: " + Conversions.ToString(summary_b.kept) + "  B inspect: " + Conversions.ToString(summary_b.inspect) + "  sd: " + Strings.Format(summary_b.sd, "0.0") + "  bl: " + Strings.Format(summary_b.bl, "0.0") + "  B limits: " + Strings.Format(Q3BLimits[1], "0.0000") + "," + Strings.Format(Q3BLimits[2], "0.0000");
      if (gotdebug & Strings.Len(OutFileVerbose) > 5)
      {
        DebugWrite(1, debugline);
        DebugWrite(1, still_more_debug);
        DebugWrite(1);
      }

      // 11.10.11 upgrade OneStop output codes
      if (0 == summary_a.peakcount)
      {
        // No integrated peaks at all in A adds 512 and skips the window search for A.
        wrongness = wrongness + 512;
        if (gotdebug & Strings.Len(OutFileVerbose) > 5)
        {
          debugline = "A fatal error: no peaks integrated";
          DebugWrite(1, debugline);
          DebugWrite(1);
        } 
      }
      else
      {
        // the more usual condition: at least one peak is integrated, potentially in the retention time interval of interest.
        manual_first_peakwalk_start = 0;
        first_peakcount = 0;
        int k_first_peakcount = 0;
        // Scans every integrated peak of A. A peak qualifies when its retention time, converted to
        // minutes, lies strictly inside the window and it is judged kept or inspect. Each
        // qualifying peak overwrites the saved values, so only the last one survives, and the
        // count decides below whether that is acceptable.
        int n_first_peakcount = summary_a.peakcount - 1;
        i = k_first_peakcount;
        for (; i <= n_first_peakcount; i++)
        {
          if ((list_p_a[i].retentiontime / 60 > Q3ALimits[1]) & (list_p_a[i].retentiontime / 60 < Q3ALimits[2]) & (list_p_a[i].judgement == MsMsIntJudgement.kept | list_p_a[i].judgement == MsMsIntJudgement.inspect))
          {
            first_peakcount = first_peakcount + 1;
            // Index of the qualifying peak, used later to read its baseline_estimate.
            manual_first_peakwalk_start = i;
            first_area_float = list_p_a[i].posarea - list_p_a[i].negarea;
            peak_5min_limit = list_p_a[i].correctedht;
            first_rt_apex = list_p_a[i].retentiontime / 60;
            first_rt_apex_seconds = list_p_a[i].retentiontime;
            maybe_first_label_start = list_p_a[i].earliestloc;
            maybe_first_label_start_mi = list_p_a[i].earliestht;
            maybe_first_label_end = list_p_a[i].latestloc;
            maybe_first_label_end_mi = list_p_a[i].latestht;
            first_filter_width = list_p_a[i].interpolated_width_at_half_height;
            // Boundary row indices are turned into boundary times in minutes for comparison with
            // the limits.
            maybe_first_label_start_t = Q3AData[maybe_first_label_start, 0] / 60;
            maybe_first_label_end_t = Q3AData[maybe_first_label_end, 0] / 60;
            first_apexloc = list_p_a[i].maxloc;
          }
        }
        // Exactly one qualifying peak is required. None adds 1024, more than one adds 2048, and
        // only the single-peak case computes snapped limits.
        if (first_peakcount < 1)
        {
          wrongness = wrongness + 1024;
          if (gotdebug & Strings.Len(OutFileVerbose) > 5)
          {
            debugline = "A fatal error: no suitable peak found in required region";
            DebugWrite(1, debugline);
            DebugWrite(1);
          } 
        }
        else if ((first_peakcount > 1))
        {
          wrongness = wrongness + 2048;
          if (gotdebug & Strings.Len(OutFileVerbose) > 5)
          {
            debugline = "A fatal error: more than single peak found in required region";
            DebugWrite(1, debugline);
            DebugWrite(1);
          } 
        }
        else if ((first_peakcount == 1))
        {
          // 12.01.31 this is very interesting, because this is the normal integration condition fer shure and yet I didn't realize it
          // now, this where the peak labelling algorithm will work
          if ((Q3ALimits[1] < maybe_first_label_start_t + 0.005 & Q3ALimits[1] > maybe_first_label_start_t - 0.005))
          {
            first_label_start_mi = maybe_first_label_start;
          }
          else if ((Q3ALimits[1] > maybe_first_label_start_t))
          {
            int k_maybe_first_label_start = maybe_first_label_start;
            int n_maybe_first_label_start = first_apexloc - 1;
            i = k_maybe_first_label_start;
            // The forward walk stops one row before the apex; if no row qualifies, the start index
            // stays 0.
            for (; i <= n_maybe_first_label_start; i++)
            {
              if ((Q3ALimits[1] < Q3AData[i, 0] / 60 + 0.005))
              {
                first_label_start_mi = i;
                break;
              }
            } 
          }
          else if ((Q3ALimits[1] < maybe_first_label_start_t))
          {
            i = maybe_first_label_start;
            // Going backward, takes the first row whose time is below the start plus 0.005
            // minutes; it stops at row 1 and leaves 0 if none matches.
            for (; i >= 1; i += -1)
            {
              if ((Q3ALimits[1] > Q3AData[i, 0] / 60 - 0.005))
              {
                first_label_start_mi = i;
                break;
              }
            } 
          } 
          // The end limit is snapped the same way, and a limit within tolerance of the latest
          // point keeps that point. An earlier end walks forward from the apex to the latest
          // point, and a later end walks forward from the latest point to the last data row. Each
          // walk takes the first row whose time plus 0.005 exceeds the end limit, otherwise
          // leaving 0.
          if (Q3ALimits[2] < maybe_first_label_end_t + 0.005 & Q3ALimits[2] > maybe_first_label_end_t - 0.005)
          {
            first_label_end_mi = maybe_first_label_end;
          }
          else if (Q3ALimits[2] < maybe_first_label_end_t)
          {
            int k_maybe_first_label_end = first_apexloc;
            int n_maybe_first_label_end = maybe_first_label_end;
            i = k_maybe_first_label_end;
            for (; i <= n_maybe_first_label_end; i++)
            {
              if ((Q3ALimits[2] < Q3AData[i, 0] / 60 + 0.005))
              {
                first_label_end_mi = i;
                break;
              }
            } 
          }
          else if ((Q3ALimits[2] > maybe_first_label_end_t))
          {
            int k_maybe_first_label_end = maybe_first_label_end;
            int n_maybe_first_label_end = first_signal_alpha;
            i = k_maybe_first_label_end;
            for (; i <= n_maybe_first_label_end; i++)
            {
              if ((Q3ALimits[2] < Q3AData[i, 0] / 60 + 0.005))
              {
                first_label_end_mi = i;
                break;
              }
            } 
          } 
          if (gotdebug & Strings.Len(OutFileVerbose) > 5)
          {
            // Logs the snapped start and end rows; 0 means a walk found no row.
            debugline = "A manual integration limits: " + Conversions.ToString(first_label_start_mi) + " , " + Conversions.ToString(first_label_end_mi);
            DebugWrite(1, debugline);
            DebugWrite(1);
          } 
        } 
      }

      if (0 == summary_b.peakcount)
      {
        // Signal B follows the same steps as A with its own codes: 16384 for no peaks, 32768 for
        // none in the window and 65536 for more than one.
        wrongness = wrongness + 16384;
        if (gotdebug & Strings.Len(OutFileVerbose) > 5)
        {
          debugline = "B fatal error: no peaks integrated";
          DebugWrite(1, debugline);
          DebugWrite(1);
        } 
      }
      else
      {
        // the more usual condition: at least one peak is integrated, potentially in the retention time interval of interest.
        second_peakcount = 0;
        manual_second_peakwalk_end = 0;
        int k_second_peakcount = 0;
        // Uses the same qualifying rule as for A; manual_second_peakwalk_end keeps the index of
        // the last qualifying B peak.
        int n_second_peakcount = summary_b.peakcount - 1;
        i = k_second_peakcount;
        for (; i <= n_second_peakcount; i++)
        {
          if ((list_p_b[i].retentiontime / 60 > Q3BLimits[1]) & (list_p_b[i].retentiontime / 60 < Q3BLimits[2]) & (list_p_b[i].judgement == MsMsIntJudgement.kept | list_p_b[i].judgement == MsMsIntJudgement.inspect))
          {
            second_peakcount = second_peakcount + 1;
            manual_second_peakwalk_end = i;
            second_area_float = list_p_b[i].posarea - list_p_b[i].negarea;
            two_fifty_limit = list_p_b[i].correctedht;
            second_rt_apex_seconds = list_p_b[i].retentiontime;
            maybe_second_label_start = list_p_b[i].earliestloc;
            maybe_second_label_start_mi = list_p_b[i].earliestht;
            maybe_second_label_end = list_p_b[i].latestloc;
            maybe_second_label_end_mi = list_p_b[i].latestht;
            second_filter_width = list_p_b[i].interpolated_width_at_half_height;
            maybe_second_label_start_t = Q3BData[maybe_second_label_start, 0] / 60;
            maybe_second_label_end_t = Q3BData[maybe_second_label_end, 0] / 60;
            second_rt_apex = list_p_b[i].retentiontime / 60;
            second_apexloc = list_p_b[i].maxloc;
          }
        }
        if (second_peakcount < 1)
        {
          wrongness = wrongness + 32768;
          if (gotdebug & Strings.Len(OutFileVerbose) > 5)
          {
            debugline = "B fatal error: no suitable peak found in required region";
            DebugWrite(1, debugline);
            DebugWrite(1);
          } 
        }
        else if ((second_peakcount > 1))
        {
          wrongness = wrongness + 65536;
          if (gotdebug & Strings.Len(OutFileVerbose) > 5)
          {
            debugline = "B fatal error: more than single peak found in required region";
            DebugWrite(1, debugline);
            DebugWrite(1);
          } 
        }
        else if ((second_peakcount == 1))
        {
          // 12.01.31 this is very interesting, because this is the normal integration condition fer shure and yet I didn't realize it
          // now, this where the peak labelling algorithm will work
          if ((Q3BLimits[1] < maybe_second_label_start_t + 0.005 & Q3BLimits[1] > maybe_second_label_start_t - 0.005))
          {
            second_label_start_mi = maybe_second_label_start;
          }
          else if ((Q3BLimits[1] > maybe_second_label_start_t))
          {
            int k_maybe_second_label_start = maybe_second_label_start;
            int n_maybe_second_label_start = second_apexloc - 1;
            i = k_maybe_second_label_start;
            for (; i <= n_maybe_second_label_start; i++)
            {
              if ((Q3BLimits[1] < Q3BData[i, 0] / 60 + 0.005))
              {
                second_label_start_mi = i;
                break;
              }
            } 
          }
          else if ((Q3BLimits[1] < maybe_second_label_start_t))
          {
            i = maybe_second_label_start;
            for (; i >= 1; i += -1)
            {
              if ((Q3BLimits[1] > Q3BData[i, 0] / 60 - 0.005))
              {
                second_label_start_mi = i;
                break;
              }
            } 
          } 
          if ((Q3BLimits[2] < maybe_second_label_end_t + 0.005 & Q3BLimits[2] > maybe_second_label_end_t - 0.005))
          {
            second_label_end_mi = maybe_second_label_end;
          }
          else if ((Q3BLimits[2] < maybe_second_label_end_t))
          {
            int k_maybe_second_label_end = second_apexloc;
            int n_maybe_second_label_end = maybe_second_label_end;
            i = k_maybe_second_label_end;
            for (; i <= n_maybe_second_label_end; i++)
            {
              if ((Q3BLimits[2] < Q3BData[i, 0] / 60 + 0.005))
              {
                second_label_end_mi = i;
                break;
              }
            } 
          }
          else if ((Q3BLimits[2] > maybe_second_label_end_t))
          {
            int k_maybe_second_label_end = maybe_second_label_end;
            int n_maybe_second_label_end = second_signal_omega;
            i = k_maybe_second_label_end;
            for (; i <= n_maybe_second_label_end; i++)
            {
              if ((Q3BLimits[2] < Q3BData[i, 0] / 60 + 0.005))
              {
                second_label_end_mi = i;
                break;
              }
            } 
          } 
          if (gotdebug & Strings.Len(OutFileVerbose) > 5)
          {
            debugline = "B manual integration limits: " + Conversions.ToString(second_label_start_mi) + " , " + Conversions.ToString(second_label_end_mi);
            DebugWrite(1, debugline);
            DebugWrite(1);
          } 

          // Parameter output needs a positive half-height width from both peaks, and A's width
          // stays 0 when A had no qualifying peak. This block sits inside B's single-peak branch,
          // so A's failure codes take effect only through wrongness below.
          if (first_filter_width > 0 && second_filter_width > 0)
          {
            if (gotdebug & Strings.Len(OutFileVerbose) > 5)
            {
              debugline = " Btarget_whalf: " + Strings.Format(second_filter_width, "0.000") + "  Atarget_whalf: " + Strings.Format(first_filter_width, "0.000");
              DebugWrite(1, debugline);
              DebugWrite(1);
            } 
            // The peak with the larger corrected height fills the hi_ fields and the other fills
            // the lo_ fields; equal heights put A in hi_. Both branches compute the same
            // quantities with the signals swapped.
            if ((peak_5min_limit >= two_fifty_limit))
            {
                ClaireParams.hi_correctedht = peak_5min_limit;
                // Boundary intensities come from column 1 and boundary times from column 0, both
                // read at the snapped rows.
                ClaireParams.hi_mi_end = Q3AData[first_label_end_mi, 1];
                ClaireParams.hi_mi_start = Q3AData[first_label_start_mi, 1];
                ClaireParams.hi_endingtime = Q3AData[first_label_end_mi, 0];
                ClaireParams.hi_startingtime = Q3AData[first_label_start_mi, 0];
                ClaireParams.hi_interpolated_width_at_half_height = first_filter_width;
                // Uses the integrator's baseline estimate when it is positive, otherwise the mean
                // of the two boundary intensities; for example, 100 and 300 give 200.
                if (list_p_a[manual_first_peakwalk_start].baseline_estimate > 0)
                {
                  ClaireParams.hi_bl_at_apex = list_p_a[manual_first_peakwalk_start].baseline_estimate;
                }
                else
                {
                  ClaireParams.hi_bl_at_apex = (ClaireParams.hi_mi_start + ClaireParams.hi_mi_end) / 2;
                }
                if ((ClaireParams.hi_mi_end > ClaireParams.hi_mi_start))
                {
                  // Boundary asymmetry is expressed as a percentage of the corrected height. The
                  // side with the higher boundary gets the value and the other side gets -1, and
                  // equal boundaries give -1 on both. Example: start 100, end 300 and height 4000
                  // give rear 100 * 200 / 4000 = 5 and front -1.
                  ClaireParams.hi_rear_ht_pct = 100 * (ClaireParams.hi_mi_end - ClaireParams.hi_mi_start) / ClaireParams.hi_correctedht;
                  ClaireParams.hi_front_ht_pct = -1;
                }
                else if ((ClaireParams.hi_mi_end < ClaireParams.hi_mi_start))
                {
                  ClaireParams.hi_front_ht_pct = 100 * (ClaireParams.hi_mi_start - ClaireParams.hi_mi_end) / ClaireParams.hi_correctedht;
                  ClaireParams.hi_rear_ht_pct = -1;
                }
                else
                {
                  ClaireParams.hi_front_ht_pct = -1;
                  ClaireParams.hi_rear_ht_pct = -1;
                }
                ClaireParams.lo_correctedht = two_fifty_limit;
                ClaireParams.lo_mi_end = Q3BData[second_label_end_mi, 1];
                ClaireParams.lo_mi_start = Q3BData[second_label_start_mi, 1];
                ClaireParams.lo_endingtime = Q3BData[second_label_end_mi, 0];
                ClaireParams.lo_startingtime = Q3BData[second_label_start_mi, 0];
                ClaireParams.lo_interpolated_width_at_half_height = second_filter_width;
                if (list_p_b[manual_second_peakwalk_end].baseline_estimate > 0)
                {
                  ClaireParams.lo_bl_at_apex = list_p_b[manual_second_peakwalk_end].baseline_estimate;
                }
                else
                {
                  ClaireParams.lo_bl_at_apex = (ClaireParams.lo_mi_start + ClaireParams.lo_mi_end) / 2;
                }
                if ((ClaireParams.lo_mi_end > ClaireParams.lo_mi_start))
                {
                  ClaireParams.lo_rear_ht_pct = 100 * (ClaireParams.lo_mi_end - ClaireParams.lo_mi_start) / ClaireParams.lo_correctedht;
                  ClaireParams.lo_front_ht_pct = -1;
                }
                else if ((ClaireParams.lo_mi_end < ClaireParams.lo_mi_start))
                {
                  ClaireParams.lo_front_ht_pct = 100 * (ClaireParams.lo_mi_start - ClaireParams.lo_mi_end) / ClaireParams.lo_correctedht;
                  ClaireParams.lo_rear_ht_pct = -1;
                }
                else
                {
                  ClaireParams.lo_front_ht_pct = -1;
                  ClaireParams.lo_rear_ht_pct = -1;
                }
                if (first_filter_width > 0)
                {
                  // Each extent is the apex-to-boundary time divided by sigma, where sigma = width
                  // / 2.355, the Gaussian ratio of full width at half height to standard
                  // deviation. Example: apex 150 s, start 144 s and width 4 give 2.355 * 6 / 4 ≈
                  // 3.53.
                  ClaireParams.hi_front_sigma = 2.355 * (first_rt_apex_seconds - Q3AData[first_label_start_mi, 0]) / first_filter_width;
                  ClaireParams.hi_rear_sigma = 2.355 * (Q3AData[first_label_end_mi, 0] - first_rt_apex_seconds) / first_filter_width;
                }
                else
                {
                  wrongness = wrongness + 131072;
                }
                if (second_filter_width > 0)
                {
                  ClaireParams.lo_front_sigma = 2.355 * (second_rt_apex_seconds - Q3BData[second_label_start_mi, 0]) / second_filter_width;
                  ClaireParams.lo_rear_sigma = 2.355 * (Q3BData[second_label_end_mi, 0] - second_rt_apex_seconds) / second_filter_width;
                }
                else
                {
                  wrongness = wrongness + 262144;
                }
              }
            else
            {
                // Mirrors the branch above, with B in the hi_ fields and A in the lo_ fields.
                ClaireParams.hi_correctedht = two_fifty_limit;
                ClaireParams.hi_mi_end = Q3BData[second_label_end_mi, 1];
                ClaireParams.hi_mi_start = Q3BData[second_label_start_mi, 1];
                ClaireParams.hi_endingtime = Q3BData[second_label_end_mi, 0];
                ClaireParams.hi_startingtime = Q3BData[second_label_start_mi, 0];
                ClaireParams.hi_interpolated_width_at_half_height = second_filter_width;
                if (list_p_b[manual_second_peakwalk_end].baseline_estimate > 0)
                {
                  ClaireParams.hi_bl_at_apex = list_p_b[manual_second_peakwalk_end].baseline_estimate;
                }
                else
                {
                  ClaireParams.hi_bl_at_apex = (ClaireParams.hi_mi_start + ClaireParams.hi_mi_end) / 2;
                }
                if ((ClaireParams.hi_mi_end > ClaireParams.hi_mi_start))
                {
                  ClaireParams.hi_rear_ht_pct = 100 * (ClaireParams.hi_mi_end - ClaireParams.hi_mi_start) / ClaireParams.hi_correctedht;
                  ClaireParams.hi_front_ht_pct = -1;
                }
                else if ((ClaireParams.hi_mi_end < ClaireParams.hi_mi_start))
                {
                  ClaireParams.hi_front_ht_pct = 100 * (ClaireParams.hi_mi_start - ClaireParams.hi_mi_end) / ClaireParams.hi_correctedht;
                  ClaireParams.hi_rear_ht_pct = -1;
                }
                else
                {
                  ClaireParams.hi_front_ht_pct = -1;
                  ClaireParams.hi_rear_ht_pct = -1;
                }
                ClaireParams.lo_correctedht = peak_5min_limit;
                ClaireParams.lo_mi_end = Q3AData[first_label_end_mi, 1];
                ClaireParams.lo_mi_start = Q3AData[first_label_start_mi, 1];
                ClaireParams.lo_endingtime = Q3AData[first_label_end_mi, 0];
                ClaireParams.lo_startingtime = Q3AData[first_label_start_mi, 0];
                ClaireParams.lo_interpolated_width_at_half_height = first_filter_width;
                if (list_p_a[manual_first_peakwalk_start].baseline_estimate > 0)
                {
                  ClaireParams.lo_bl_at_apex = list_p_a[manual_first_peakwalk_start].baseline_estimate;
                }
                else
                {
                  ClaireParams.lo_bl_at_apex = (ClaireParams.lo_mi_start + ClaireParams.lo_mi_end) / 2;
                }
                if ((ClaireParams.lo_mi_end > ClaireParams.lo_mi_start))
                {
                  ClaireParams.lo_rear_ht_pct = 100 * (ClaireParams.lo_mi_end - ClaireParams.lo_mi_start) / ClaireParams.lo_correctedht;
                  ClaireParams.lo_front_ht_pct = -1;
                }
                else if ((ClaireParams.lo_mi_end < ClaireParams.lo_mi_start))
                {
                  ClaireParams.lo_front_ht_pct = 100 * (ClaireParams.lo_mi_start - ClaireParams.lo_mi_end) / ClaireParams.lo_correctedht;
                  ClaireParams.lo_rear_ht_pct = -1;
                }
                else
                {
                  ClaireParams.lo_front_ht_pct = -1;
                  ClaireParams.lo_rear_ht_pct = -1;
                }
                if (first_filter_width > 0)
                {
                  ClaireParams.lo_front_sigma = 2.355 * (first_rt_apex_seconds - Q3AData[first_label_start_mi, 0]) / first_filter_width;
                  ClaireParams.lo_rear_sigma = 2.355 * (Q3AData[first_label_end_mi, 0] - first_rt_apex_seconds) / first_filter_width;
                }
                else
                {
                  wrongness = wrongness + 131072;
                }
                if (second_filter_width > 0)
                {
                  ClaireParams.hi_front_sigma = 2.355 * (second_rt_apex_seconds - Q3BData[second_label_start_mi, 0]) / second_filter_width;
                  ClaireParams.hi_rear_sigma = 2.355 * (Q3BData[second_label_end_mi, 0] - second_rt_apex_seconds) / second_filter_width;
                }
                else
                {
                  wrongness = wrongness + 262144;
                }
              } 

            // ClaireParams has already been written at this point, but only a zero total, which
            // also covers A's codes, copies it to Q3Z.
            if ((wrongness == 0))
            {
            // filter_width becomes the smaller positive summary filter width minus 1; for example,
            // 7 and 9 give 6. If either width is not positive, ClaireParams keeps its previous
            // filter_width.
            if (summary_a.filterwidth > 0 && summary_b.filterwidth > 0 && summary_a.filterwidth <= summary_b.filterwidth)
              {
              ClaireParams.filter_width = summary_a.filterwidth - 1;
            }
              else if (summary_a.filterwidth > 0 && summary_b.filterwidth > 0 && summary_b.filterwidth < summary_a.filterwidth)
              {
              ClaireParams.filter_width = summary_b.filterwidth - 1;
            }
              // Q3Z is assigned only on this success path.
              Q3Z = ClaireParams;
              if (gotdebug & Strings.Len(OutFileVerbose) > 5)
              {
                debugline = "OneStop success; ClaireParams output in Q3Z ";
                DebugWrite(1, debugline);
                DebugWrite(1);
              } 
            }
            else
            {
              if (gotdebug & Strings.Len(OutFileVerbose) > 5)
              {
                debugline = "fatal wrongness error code: " + Conversions.ToString(wrongness);
                DebugWrite(1, debugline);
                DebugWrite(1);
              } 
            } 
          }
          else
          {
            if (gotdebug & Strings.Len(OutFileVerbose) > 5)
            {
              // This case adds no code to wrongness, and Q3Z is not assigned.
              debugline = "fatal error: at least one width missing or invalid";
              DebugWrite(1, debugline);
              DebugWrite(1);
            } 
          } 
        } 
      }

      // Peak-stage codes replace the summary messages. When no code was added, messages[0] keeps
      // the progress text set before the second integration and messages[1] stays "no errors".
      if ((wrongness > 0))
      {
        Q3summary.messages[0] = "msmsOneStop FAILS";
        Q3summary.messages[1] = "wrongness = " + Conversions.ToString(wrongness);
        if (gotdebug & Strings.Len(OutFileVerbose) > 5)
        {
          debugline = "OneStop wrongness error code: " + Conversions.ToString(wrongness);
          DebugWrite(1, debugline);
          DebugWrite(1);
        } 
      }
      // Closes the debug file and any other file-number handles; this runs on every path after
      // integration, including when no debug file was opened.
      FileSystem.FileClose();
      return;
    }

  }
}
