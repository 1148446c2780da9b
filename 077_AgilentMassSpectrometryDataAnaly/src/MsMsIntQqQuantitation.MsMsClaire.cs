/*
 * Re-integrates chromatogram peaks, optionally reshaping each one against stored peak-shape
 * limits, and also provides two helpers, a baseline-segment recorder and a test on sorted
 * amplitudes. MsMsClaire first runs an initial integration: MsMsBase when the trace has at least
 * 192 points, MsMsInt when it has fewer. If the shape limits in Q3X are usable, each peak's ends
 * are moved to match the expected front and rear widths, and its area is recomputed above a
 * straight line between those ends. Otherwise the method only drops discarded peaks and flags the
 * rest. The shape work reads instance state (ClaireParams, Amp, avg_delta, maxCount), and debug
 * output goes through file number 1 when tracing is enabled.
 */
#pragma warning disable 162, 219, 414, 1717, 591, 0219, 1591

using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public partial class MsMsIntQqQuantitation
    {
        /// <summary>
        /// Q3Data row 0, column 0 holds the point count, and column 0 of later rows holds each
        /// point's time. Q3peaklist and Q3summary are read after the initial integration and then
        /// replaced or rewritten in place. error_return is set to None here and can then be set
        /// again by the initial integration.
        /// </summary>
        public void MsMsClaire(ref double[,] Q3Data,
                               ref MsMsIntPeak[] Q3peaklist,
                               ref MsMsIntSummary Q3summary,
                               ref string Q3FileName,
                               ref MsMsIntSpike[] Q3Spikelist,
                               ref MsMsClairvoyance Q3X,
                               ref SordidError error_return)
        {

            // Decides between the two outcomes after the initial integration. When true, the peak
            // list is only compacted and flagged. When false, each peak is re-integrated by shape.
            bool b_usebase = false;  // make TRUE to jump to Baseline integration

            // Two status messages are reported. The message array is rebuilt on every call, so
            // messages from an earlier run are lost.
            Q3summary.messages = new string[(1 + 1)];
            error_return = SordidError.None;

            /* firstly if we have a tiny file, dont bother doing any integration */
            int count = (int)System.Math.Round(Q3Data[0, 0]);
            // Fewer than 64 points stops the method before any integration runs. The peak list is
            // left untouched, and NotEnoughPoints is reported.
            if (count < 64)
            {
                Q3summary.messages[0] =
                "only " + Conversions.ToString(count) + "  points found! require at least 64";
                Q3summary.messages[1] = "Fatal error return from MsMsClaire";
                error_return = SordidError.NotEnoughPoints;
                return;
            }
            /* single-shape baseline integration always if Claire customization is wrong
                 *  filter_width  = 0 (or 1) shape determination NOT desired
                 *  filterwidth  >= 2 and crazy ClaireParams hi/lo_front/rear/correctedht
             *                       or zeroes
                 */
            if (Q3X.filter_width < 2)
            {
                // A filter width of 0 or 1 turns shape integration off. On this branch the two
                // messages are not filled in here.
                b_usebase = true;
            }
            else if (Q3X.filter_width >= 2
                && Q3X.hi_correctedht > Q3X.lo_correctedht
                && Q3X.lo_correctedht > 0
                && Q3X.hi_front_sigma > 0 && Q3X.hi_rear_sigma > 0
                && Q3X.lo_front_sigma > 0 && Q3X.lo_rear_sigma > 0)
            {
                /* set static params for MsMsClairvoyance
             * if the custom pieces of info exist and are reasonable
                 * then every subsequent call of msmsclaire can direct the study to use shape data
                 */
                Q3summary.messages[0] = "msmsClaire sufficient data points and ClaireParams";
                if (count >= 192)
                {
                    Q3summary.messages[1] =
                    "pts: " + Conversions.ToString(count) + "  attempt initial integration with MsMsBase";
                }
                else
                {
                    Q3summary.messages[1] =
                    "pts: " + Conversions.ToString(count) + "  perform initial integration with MsMsInt";
                }
                // The shape limits are stored in the ClaireParams instance field. The
                // re-integration loop below reads them from there, not from Q3X.
                ClaireParams = Q3X;
            }
            else
            {
                // Reached when filter_width is 2 or more but the heights are out of order or any
                // sigma or low height is zero or negative. For example, hi_correctedht 100 with
                // lo_correctedht 200 lands here.
                Q3summary.messages[0] = "customization details missing or garbled";
                Q3summary.messages[1] = "Claire customization disabled";
                b_usebase = true;
            }
            // b_Claire_change_fw is raised only on the shape path, and it is set before the
            // initial integration call rather than after it.
            if (!b_usebase) { b_Claire_change_fw = true; }
            // The initial integration runs on both paths. Its peak list, summary counts and the
            // Amp and avg_delta fields are what the rest of the method works from.
            if (count >= 192)
            {
                MsMsBase(ref Q3Data, ref Q3peaklist, ref Q3summary, ref Q3FileName, ref Q3Spikelist, ref error_return);
            }
            else
            {
                MsMsInt(ref Q3Data, ref Q3peaklist, ref Q3summary, ref Q3FileName, ref Q3Spikelist, ref error_return);
            }



            // Working values for the per-peak shape loop. FrtLoc, RearLoc, FrtHt, RearHt and
            // mintest are declared outside that loop, so they are not reset between peaks.
            double area, htdiff, hlsize, deltat, LineHt;
            double tempht = 0;
            double frontarea, backarea;
            int i, j;
            double targetresolution, mindif, temp1;
            int FrtLoc = 0, RearLoc = 0, mintest = 0;
            double FrtHt = 0, RearHt = 0;
            int ftemp, cum_tic, testlocal;
            double Apexht;
            double fitintercept = 0, fitslope = 0, fiterror = 0, abc = 0;
            double thisintercept, thisslope;
            double[] testloc, testht;
            int lsfpoints;
            int kept = 0, inspect = 0;
            bool AdjustFrtHt, AdjustRearHt, SrchFrtHt, SrchRearHt;
            double toobigHt, toosmallHt, toobigWidth, toosmallWidth;
            // Debug logging is on when the ParameterFreeIntegrator trace switch is set to Error or
            // a higher level. Trace.Refresh reloads the configured switch level first.
            var DebugSw = new System.Diagnostics.TraceSwitch("ParameterFreeIntegrator", "set debugging logfile on/off");
            System.Diagnostics.Trace.Refresh();
            if (DebugSw.TraceError == true)
            {
                gotdebug = true;
            }
            else
            {
                gotdebug = false;
            }
            string dstring;
            if (gotdebug)
            {
                // The log name gets a time-of-day stamp so that each call writes a separate file.
                // Logging is switched off when neither fixed temp directory exists.
                dstring = Strings.Format(DateAndTime.Now, "_hh_mm_ss.fff_tt");
                if (My.MyProject.Computer.FileSystem.DirectoryExists("c:\\temp") == true)
                {
                    gotdebug = true;
                    OutFileVerbose = "c:\\temp\\msmsclairedebug" + dstring + ".txt";
                }
                else if (My.MyProject.Computer.FileSystem.DirectoryExists("d:\\temp") == true)
                {
                    gotdebug = true;
                    OutFileVerbose = "d:\\temp\\msmsclairedebug" + dstring + ".txt";
                }
                else
                {
                    gotdebug = false;
                }
            }
            // Closes every file the VB runtime has open before file number 1 may be reopened
            // below.
            FileSystem.FileClose();
            dstring = Strings.Format(DateAndTime.Now, " hh_mm_ss.fff tt ");
            string suffix = "12.19.07 LCproto MsMsClaire " + DateAndTime.DateString + ",  " + dstring
            + "    points: " + Conversions.ToString(count) + "   peaks: "
            + Conversions.ToString(Q3summary.peakcount);
            // dstring starts as the time string. It is replaced by "InputFile is null" or by the
            // file name, so an empty non-null name keeps the time text.
            if (Q3FileName == null)
            {
                dstring = " InputFile is null";
            }
            if (Strings.Len(Q3FileName) > 0)
            {
                dstring = " InputFile: " + Q3FileName;
            }
            dstring = dstring + "\r\n  kept: " + Conversions.ToString(Q3summary.kept)
            + "  inspect: " + Conversions.ToString(Q3summary.inspect)
            + "  sd: " + Strings.Format(Q3summary.sd, "0.0")
            + "  bl: " + Strings.Format(Q3summary.bl, "0.0");
            // The log is opened only when debugging is on and a path was chosen. The length test
            // rules out an empty path.
            if (gotdebug & (Strings.Len(OutFileVerbose) > 5))
            {
                FileSystem.FileOpen(1, OutFileVerbose, OpenMode.Output, OpenAccess.Default, OpenShare.Shared, -1);
                DebugWrite(1);
                DebugWrite(1, suffix);
                DebugWrite(1, dstring);
                DebugWrite(1);
            }
            if (b_usebase == true)
            {
                {
                    MsMsIntPeak[] ShorteredPeaks;
                    // When no peak is kept or under inspection, the list is emptied. Otherwise
                    // discarded peaks are removed only if the summary reports any.
                    if ((Q3summary.kept + Q3summary.inspect) > 0)
                    {
                        if (Q3summary.discarded != 0)
                        {
                            // Sized for every peak. The count j of non-discarded peaks sets the
                            // length of the final list.
                            ShorteredPeaks = new MsMsIntPeak[(Q3summary.peakcount - 1 + 1)];
                            j = 0;
                            for (i = 0; i <= Q3summary.peakcount - 1; i = checked(i + 1))
                            {
                                if (!(Q3peaklist[i].judgement == MsMsIntJudgement.discarded))
                                {
                                    ShorteredPeaks[j] = Q3peaklist[i];
                                    j = checked(j + 1);
                                }
                            }
                            // peakcount is taken from kept plus inspect, while the new array
                            // length comes from j, the number of non-discarded peaks actually
                            // copied.
                            Q3summary.peakcount = (Q3summary.kept + Q3summary.inspect);
                            Q3peaklist = new MsMsIntPeak[(j - 1 + 1)];
                            for (i = 0; i <= j - 1; i = checked(i + 1))
                                Q3peaklist[i] = ShorteredPeaks[i];
                            Q3summary.discarded = 0;
                            if (gotdebug)
                            {
                                suffix = "###### remove discarded peaks, compressing Q3peaklist #####";
                                DebugWrite(1, suffix);
                            }
                        }
                    }
                    else
                    {
                        {
                            // The list becomes one empty element while every count is zero, so
                            // callers must go by peakcount rather than the array length. The early
                            // return happens only when debugging, so it can close the log.
                            Q3summary.peakcount = 0;
                            Q3summary.inspect = 0;
                            Q3summary.kept = 0;
                            Q3summary.discarded = 0;
                            Q3peaklist = new MsMsIntPeak[(0 + 1)];
                            if (gotdebug)
                            {
                                suffix = "###### no suitable peaks, erase Q3peaklist and EXIT #####";
                                DebugWrite(1, suffix);
                                FileSystem.FileClose();
                                return;
                            }
                        }
                    }
                    // Adds 128 to the quality bits of each remaining peak, marking it as
                    // integrated without shape correction.
                    for (i = 0; i <= Q3summary.peakcount - 1; i = checked(i + 1))
                        Q3peaklist[i].qualitybits = (Q3peaklist[i].qualitybits + 128); // Q_SHORTCUT
                    if (gotdebug)
                    {
                        suffix = "###### marking qualitybits = not biased and EXITING #####";
                        DebugWrite(1, suffix);
                        FileSystem.FileClose();
                        return;
                    }
                }
            }
            else
            {

                // now we have decent clairvoyance and can probably do shape integration too
                MsMsIntPeak[] NewPeakList;

                MsMsIntPeak[] Eliminated;



                int pkcount = 0;

                int j_eliminated = 0;
                // Both arrays can hold every peak plus one slot. They are trimmed to their real
                // counts after the loop.
                NewPeakList = new MsMsIntPeak[(Q3summary.peakcount + 1)];
                Eliminated = new MsMsIntPeak[(Q3summary.peakcount + 1)];

                toobigHt = ClaireParams.hi_correctedht;
                toosmallHt = ClaireParams.lo_correctedht;

                if (ClaireParams.lo_interpolated_width_at_half_height <= ClaireParams.hi_interpolated_width_at_half_height)
                {
                    toosmallWidth = ClaireParams.lo_interpolated_width_at_half_height;
                    toobigWidth = ClaireParams.hi_interpolated_width_at_half_height;
                }
                else
                {
                    toobigWidth = ClaireParams.lo_interpolated_width_at_half_height;
                    toosmallWidth = ClaireParams.hi_interpolated_width_at_half_height;
                }
                // Each peak ends in one of three places: re-integrated in NewPeakList, moved
                // unchanged to Eliminated as an outsider, or dropped. A peak is dropped when its
                // width is zero or negative or it is already discarded.
                for (i = 0; i <= Q3summary.peakcount - 1; i = checked(i + 1))
                {

                    area = 0;
                    backarea = 0;
                    frontarea = 0;
                    if ((Q3peaklist[i].interpolated_width_at_half_height > 0) &
                        (Q3peaklist[i].judgement != MsMsIntJudgement.discarded))
                    {

                        // A peak passes when its height lies between half the low limit and twice
                        // the high limit and its width lies between 0.75 of the small width and
                        // 1.25 of the big width. For example, with heights 100 and 1000, corrected
                        // heights from 50 to 2000 pass.
                        if (!((Q3peaklist[i].correctedht <= 2 * toobigHt)
                            && (Q3peaklist[i].correctedht >= toosmallHt / 2)
                            && (Q3peaklist[i].interpolated_width_at_half_height <= 1.25 * toobigWidth)
                            && (Q3peaklist[i].interpolated_width_at_half_height >= 0.75 * toosmallWidth)))
                        {
                            // peak clearly does NOT look like others
                            // skip integrating it but add it to eliminated peaks.
                            Eliminated[j_eliminated] = Q3peaklist[i];
                            // Adds 256 to the quality bits. The peak is forced to inspect and
                            // skips re-integration, so its area and ends stay as the initial
                            // integration left them.
                            Eliminated[j_eliminated].qualitybits = (Eliminated[j_eliminated].qualitybits + 256); // Q_OUTSIDER
                            Eliminated[j_eliminated].judgement = MsMsIntJudgement.inspect;
                            j_eliminated = checked(j_eliminated + 1);
                            continue;
                        }
                        // Only peaks that pass the outsider test are counted, and these counts
                        // become the summary's kept and inspect values when any peak is
                        // re-integrated.
                        switch (Q3peaklist[i].judgement)
                        {
                            case MsMsIntJudgement.kept:
                                {
                                    kept = checked(kept + 1);
                                    break;
                                }

                            case MsMsIntJudgement.inspect:
                                {
                                    inspect = checked(inspect + 1);
                                    break;
                                }

                            default:
                                {
                                    break;
                                }
                        }

                        double ApexTime;
                        int Apexindex;
                        Apexht = Q3peaklist[i].correctedht;
                        Apexindex = Q3peaklist[i].maxloc;
                        double fw_left, fw_right;
                        // The wider of the two front sigmas is taken as the target front extent,
                        // and the wider rear sigma is taken the same way below.
                        if ((ClaireParams.hi_front_sigma >= ClaireParams.lo_front_sigma))
                        {
                            fw_left = ClaireParams.hi_front_sigma;
                        }
                        else
                        {
                            fw_left = ClaireParams.lo_front_sigma;
                        }

                        if (ClaireParams.hi_rear_sigma >= ClaireParams.lo_rear_sigma)
                        {
                            fw_right = ClaireParams.hi_rear_sigma;
                        }
                        else
                        {
                            fw_right = ClaireParams.lo_rear_sigma;
                        }

                        double fwhm_time;
                        fwhm_time = Q3peaklist[i].interpolated_width_at_half_height;
                        ApexTime = Q3peaklist[i].retentiontime;
                        double Ftempo, Rtempo;
                        // Converts the apex-to-start time into sigma units using FWHM = 2.355
                        // sigma. For example, an apex at 120 s, a start at 114 s and an FWHM of 4
                        // s give 2.355 × 6 / 4 ≈ 3.53 sigma.
                        Ftempo = ApexTime - Q3peaklist[i].startingtime;
                        Ftempo = 2.355 * Ftempo / fwhm_time;  // .... T/sec .... T/FWHM .... T/preSigma

                        Rtempo = Q3peaklist[i].endingtime - ApexTime;
                        Rtempo = 2.355 * Rtempo / fwhm_time;
                        // Half of one average sample spacing, in sigma units. With avg_delta 0.5 s
                        // and an FWHM of 4 s this gives 2.355 × 0.5 / 8 ≈ 0.147, the tolerance for
                        // leaving an end where it is.
                        targetresolution = 2.355 * avg_delta / (2 * fwhm_time);

                        if (gotdebug)
                        {
                            suffix = "  Q3 peak: " + Conversions.ToString(i) + "  rt: " + Strings.Format(Q3peaklist[i].retentiontime / 60, "0.000") + "  height: " + Strings.Format(Apexht, "0.0") + "  maxloc: " + Strings.Format(Apexindex, "0") + "\r\n" + "  front_target: " + Strings.Format(fw_left, "0.000") + "  front_integ: " + Strings.Format(Ftempo, "0.000") + "  rear_target: " + Strings.Format(fw_right, "0.000") + "  rear_integ: " + Strings.Format(Rtempo, "0.000");
                            DebugWrite(1, suffix);
                        }

                        // Reset before each scan so that the first point examined always becomes
                        // the current best.
                        mindif = 50000000000;
                        // If the target lies within half a sample of the current front, the
                        // original start is kept. If the target is further out, the start is kept
                        // as well, since the data do not reach that far.
                        if ((fw_left > Ftempo - targetresolution) & (fw_left < Ftempo + targetresolution))
                        {
                            FrtLoc = Q3peaklist[i].earliestloc;
                            FrtHt = Q3peaklist[i].earliestht;
                        }
                        else if (fw_left < Ftempo) // start somewhere inside the interpolated initial integration to find ideal fw_left point
                        {
                            // The scan walks from the original start toward the apex and keeps the
                            // point whose sigma distance is nearest fw_left. The first time the
                            // distance stops shrinking, the previous best is taken. If the scan
                            // reaches the apex without any rise, the last point before the apex
                            // is taken.
                            for (ftemp = Q3peaklist[i].earliestloc; ftemp <= Apexindex - 1; ftemp = checked(ftemp + 1))
                            {
                                // htdiff is this point's distance before the apex in sigma units,
                                // so it shrinks as ftemp moves toward the apex. Amp supplies the
                                // height at the chosen point.
                                htdiff = 2.355 * (ApexTime - Q3Data[ftemp, 0]) / fwhm_time;
                                if (System.Math.Abs(fw_left - htdiff) < mindif)
                                {
                                    mindif = System.Math.Abs(fw_left - htdiff);
                                    mintest = ftemp;  // quite possibly some other data point.... hence 2-stage test below
                                    FrtLoc = mintest;
                                    FrtHt = Amp[FrtLoc];
                                }
                                else if (mindif <= System.Math.Abs(fw_left - htdiff))
                                {
                                    FrtLoc = mintest;
                                    FrtHt = Amp[FrtLoc];
                                    break;
                                }
                            }
                        }
                        else if (fw_left > Ftempo)  // ideal FWHM is outside the interpolated initial integration. use original start
                        {
                            FrtLoc = Q3peaklist[i].earliestloc;
                            FrtHt = Q3peaklist[i].earliestht;
                        }


                        // Same search for the rear end. checkends is cleared only when the target
                        // lies beyond the original end, which skips the sanity reset below.
                        mindif = 5E+20;
                        bool checkends = true;
                        // For example, with Rtempo 2.0, targetresolution 0.147 and fw_right 2.1,
                        // the end lies within tolerance and stays where it is.
                        if ((fw_right > Rtempo - targetresolution) & (fw_right < Rtempo + targetresolution))
                        {
                            RearLoc = Q3peaklist[i].latestloc;
                            RearHt = Q3peaklist[i].latestht;
                        }

                        else if (fw_right > Rtempo)  // ideal fw_right is outside the interpolated initial integration. use original end
                        {
                            RearLoc = Q3peaklist[i].latestloc;
                            RearHt = Q3peaklist[i].latestht;
                            checkends = false;
                        }

                        else if (fw_right < Rtempo) // end inside inside the interpolated initial integration to find ideal fw_right point
                        {
                            // Walks backward from the original end toward the apex. It keeps the
                            // point nearest fw_right and stops as soon as the distance no longer
                            // shrinks.
                            for (ftemp = Q3peaklist[i].latestloc; ftemp >= Apexindex + 1; ftemp = checked(ftemp + -1))
                            {
                                htdiff = 2.355 * (Q3Data[ftemp, 0] - ApexTime) / fwhm_time;
                                if (System.Math.Abs(fw_right - htdiff) < mindif)
                                {
                                    mindif = System.Math.Abs(fw_right - htdiff);
                                    mintest = ftemp;  // quite possibly some other data point.... hence 2-stage test below
                                    RearLoc = mintest;
                                    RearHt = Amp[RearLoc];
                                }
                                else if (mindif <= System.Math.Abs(fw_right - htdiff))
                                {
                                    RearLoc = mintest;
                                    RearHt = Amp[RearLoc];
                                    break;
                                }
                            }
                        }


                        // A front index of 0 is reset to the original start. A rear index before
                        // the front is reset to the original end. Negative end heights pass this
                        // test unchanged unless one of those index cases applies.
                        if (checkends && !((RearLoc > FrtLoc) & (FrtLoc > 0) & (FrtHt >= 0.0) & (RearHt >= 0.0)))
                        {
                            if (FrtLoc == 0) // crazy
                            {
                                FrtLoc = Q3peaklist[i].earliestloc;
                                FrtHt = Q3peaklist[i].earliestht;
                            }
                            if (RearLoc < FrtLoc)
                            {
                                RearLoc = Q3peaklist[i].latestloc;
                                RearHt = Q3peaklist[i].latestht;
                            }
                        }

                        testloc = new double[(2 + 1)];
                        testht = new double[(2 + 1)];

                        testloc[1] = FrtLoc;
                        testloc[2] = RearLoc;
                        testht[1] = FrtHt;
                        testht[2] = RearHt;
                        lsfpoints = 2;
                        this.LSF(ref testloc, ref testht, ref lsfpoints, ref fitintercept, ref fitslope, ref fiterror, ref abc);

                        // Equal heights give a flat line directly. This also avoids dividing 0 by
                        // 0 when both ends sit on the same point.
                        if (RearHt == FrtHt)
                        {
                            thisintercept = RearHt;
                            thisslope = 0;
                        }
                        else
                        {
                            thisintercept = FrtHt;
                            thisslope = (RearHt - FrtHt) / (RearLoc - FrtLoc);
                        }
                        if (gotdebug)
                        {
                            suffix = "INITIAL fit: " + Conversions.ToString(i) + "  rt: " + Strings.Format(Q3peaklist[i].retentiontime / 60, "0.000") + "  Frtloc: " + Conversions.ToString(FrtLoc) + "  Rearloc: " + Conversions.ToString(RearLoc) + "  frtht: " + Strings.Format(FrtHt, "0.0") + "  rearht: " + Strings.Format(RearHt, "0.0") + "  fit_int: " + Strings.Format(fitintercept, "0.0") + "  fit_slope: " + Strings.Format(fitslope, "0.00");
                            DebugWrite(1, suffix);
                        }
                        int num_pts;
                        // raw is 1-based: raw[1] is the point at FrtLoc and raw[num_pts] is the
                        // point at RearLoc. Each entry is the signal minus the straight line.
                        num_pts = checked(RearLoc - FrtLoc + 1);
                        double[] raw;
                        raw = new double[(num_pts + 1)];
                        cum_tic = 0;
                        AdjustFrtHt = false;
                        AdjustRearHt = false;
                        // A negative residual means the line passes above the data. A negative
                        // residual before the apex flags the front end for moving, and one after
                        // the apex flags the rear end.
                        for (ftemp = FrtLoc; ftemp <= RearLoc; ftemp = checked(ftemp + 1))
                        {
                            cum_tic = checked(cum_tic + 1);
                            LineHt = thisintercept + checked(ftemp - FrtLoc) * thisslope;
                            raw[cum_tic] = Amp[ftemp] - LineHt;
                            if ((raw[cum_tic] < 0) & (ftemp < Apexindex))
                                AdjustFrtHt = true;
                            if ((raw[cum_tic] < 0) & (ftemp > Apexindex))
                                AdjustRearHt = true;
                        }
                        temp1 = 5E+20;
                        cum_tic = 0;
                        testlocal = 0;
                        SrchFrtHt = false;
                        SrchRearHt = false;
                        if (AdjustFrtHt == true)
                        {
                            // Finds the deepest residual from the front end up to the apex. Moving
                            // the end there brings the line down under the dip, which is why the
                            // front end only moves toward the apex.
                            for (ftemp = FrtLoc; ftemp <= Apexindex; ftemp = checked(ftemp + 1))
                            {
                                cum_tic = checked(cum_tic + 1);
                                if (raw[cum_tic] < temp1)
                                {
                                    testlocal = ftemp;
                                    temp1 = raw[cum_tic];
                                }
                            }
                            // testlocal equal to FrtLoc means the deepest point is already the
                            // end, so nothing changes.
                            if (testlocal > FrtLoc)  // look toward Apex for a better choice
                            {
                                FrtLoc = testlocal;
                                FrtHt = Amp[FrtLoc];
                                SrchFrtHt = true;
                            }
                        }
                        temp1 = 5E+20;
                        // Starts cum_tic so that the first increment lands on the raw slot for the
                        // apex. testloc[1] still holds the FrtLoc used to build raw. For example,
                        // with FrtLoc 100 and the apex at 110, cum_tic starts at 10 and reads
                        // raw[11], the apex.
                        cum_tic = checked(Apexindex - (int)System.Math.Round(testloc[1]));
                        testlocal = 0;
                        if (AdjustRearHt == true)
                        {
                            for (ftemp = Apexindex; ftemp <= RearLoc; ftemp = checked(ftemp + 1))
                            {
                                cum_tic = checked(cum_tic + 1);
                                if (raw[cum_tic] < temp1)
                                {
                                    testlocal = ftemp;
                                    temp1 = raw[cum_tic];
                                }
                            }
                            // Moves the rear end back to the deepest residual between the apex and
                            // the end, if that point lies before the current end.
                            if (testlocal < RearLoc)
                            {
                                RearLoc = testlocal;
                                RearHt = Amp[RearLoc];
                                SrchRearHt = true;
                            }
                        }
                        // The line is refit only if an end actually moved. Otherwise the first
                        // line and fit are kept for the area below.
                        if ((SrchFrtHt == true) | (SrchRearHt == true))
                        {
                            testloc[1] = FrtLoc;
                            testloc[2] = RearLoc;
                            testht[1] = FrtHt;
                            testht[2] = RearHt;
                            lsfpoints = 2;
                            this.LSF(ref testloc, ref testht, ref lsfpoints, ref fitintercept, ref fitslope, ref fiterror, ref abc);

                            if (RearHt == FrtHt)
                            {
                                thisintercept = RearHt;
                                thisslope = 0;
                            }
                            else
                            {
                                thisintercept = FrtHt;
                                thisslope = (RearHt - FrtHt) / (RearLoc - FrtLoc);
                            }
                            if (gotdebug)
                            {
                                suffix = "REVISED fit: " + Conversions.ToString(i) + "  rt: " + Strings.Format(Q3peaklist[i].retentiontime / 60, "0.000") + "  Front_loc: " + Conversions.ToString(FrtLoc) + "  Rear_loc: " + Conversions.ToString(RearLoc) + "  front_ht: " + Strings.Format(FrtHt, "0.0") + "  rear_ht: " + Strings.Format(RearHt, "0.0") + "  fit_intercept: " + Strings.Format(fitintercept, "0.0") + "  fit_slope: " + Strings.Format(fitslope, "0.00");
                                DebugWrite(1, suffix);
                            }
                        }


                        // Sums (signal − line) × time step over the final ends, so parts below the
                        // line subtract from the area.
                        for (ftemp = FrtLoc; ftemp <= RearLoc; ftemp = checked(ftemp + 1))
                        {
                            // The time step is the central difference of the neighbouring times.
                            // At index 1 or below, or at maxCount or above, avg_delta is used
                            // instead so no neighbour outside the data is read.
                            if ((ftemp > 1) & (ftemp < maxCount))
                                deltat = (Q3Data[checked(ftemp + 1), 0] - Q3Data[checked(ftemp - 1), 0]) / 2;
                            else
                                deltat = avg_delta;
                            LineHt = thisintercept + checked(ftemp - FrtLoc) * thisslope;
                            hlsize = (Amp[ftemp] - LineHt) * deltat;
                            area = area + hlsize;
                            if (ftemp < Apexindex)
                                frontarea = frontarea + hlsize;
                            if (ftemp > Apexindex)
                                backarea = backarea + hlsize;
                            // The apex point is split half into the front area and half into the
                            // back area. Its height above the line becomes the new corrected
                            // height.
                            if (ftemp == Apexindex)
                            {
                                tempht = Amp[ftemp] - LineHt;
                                frontarea = frontarea + hlsize / 2;
                                backarea = backarea + hlsize / 2;
                            }
                        }
                        // The re-integrated peak keeps every other field from the initial result.
                        // negarea is zeroed because all of the area is put in posarea.
                        NewPeakList[pkcount] = Q3peaklist[i];
                        NewPeakList[pkcount].negarea = 0;
                        NewPeakList[pkcount].posarea = area;
                        NewPeakList[pkcount].earliestloc = FrtLoc;
                        NewPeakList[pkcount].earliestht = FrtHt;
                        NewPeakList[pkcount].startingtime = Q3Data[FrtLoc, 0];
                        NewPeakList[pkcount].latestloc = RearLoc;
                        NewPeakList[pkcount].latestht = RearHt;
                        NewPeakList[pkcount].endingtime = Q3Data[RearLoc, 0];
                        NewPeakList[pkcount].correctedht = tempht;  // special case - cut off at the Apex location
                        NewPeakList[pkcount].totalpts = checked(RearLoc - FrtLoc + 1);
                        NewPeakList[pkcount].fitintercept = fitintercept;  // this is shape integration. report original sloppy line fit
                        NewPeakList[pkcount].fitslope = fitslope;
                        NewPeakList[pkcount].frontarea = frontarea;
                        NewPeakList[pkcount].backarea = backarea;
                        // The -1 values clear any baseline-segment indices from the initial
                        // integration.
                        NewPeakList[pkcount].base1end = -1;  // shape integration - no overlaps
                        NewPeakList[pkcount].base1start = -1;
                        NewPeakList[pkcount].base2start = -1;
                        NewPeakList[pkcount].base2end = -1;
                        pkcount = checked(pkcount + 1);
                    }

                }  // msms claire i peaklist
                // Re-integrated peaks replace the list, and outsiders are then dropped. Only when
                // no peak was re-integrated are the outsiders returned, all marked inspect.
                if (pkcount > 0)
                {
                    Q3summary.peakcount = pkcount;
                    Q3summary.discarded = 0;
                    Q3summary.inspect = inspect;
                    Q3summary.kept = kept;

                    // CopyArray trims NewPeakList to pkcount entries. The entries are then copied
                    // into a fresh Q3peaklist.
                    NewPeakList = (MsMsIntPeak[])Utils.CopyArray(NewPeakList, new MsMsIntPeak[(pkcount - 1 + 1)]);
                    Q3peaklist = new MsMsIntPeak[(pkcount - 1 + 1)];
                    DebugWrite(1);
                    for (i = 0; i <= pkcount - 1; i = checked(i + 1))
                    {
                        Q3peaklist[i] = NewPeakList[i];
                        if (gotdebug)
                        {
                            double signalnow;
                            // Debug-only estimate of the reported line fit at the apex, plus the
                            // peak's signal_offset.
                            signalnow = Q3peaklist[i].maxloc * Q3peaklist[i].fitslope + Q3peaklist[i].fitintercept + Q3peaklist[i].signal_offset;
                            suffix = "  Claire: " + Conversions.ToString(i) + "  rt: " + Strings.Format(Q3peaklist[i].retentiontime / 60, "0.000") + "  area: " + Strings.Format(Q3peaklist[i].posarea, "0.0") + "  ht: " + Strings.Format(Q3peaklist[i].correctedht, "0.0") + "  width: " + Strings.Format(Q3peaklist[i].interpolated_width_at_half_height / 60, "0.0000") + "  start: " + Strings.Format(Q3peaklist[i].startingtime / 60, "0.000") + "  end: " + Strings.Format(Q3peaklist[i].endingtime / 60, "0.000") + "\r\n" + "  intercept: " + Strings.Format(Q3peaklist[i].fitintercept, "0.00") + "  slope: " + Strings.Format(Q3peaklist[i].fitslope, "0.00") + "  offset: " + Strings.Format(Q3peaklist[i].signal_offset, "0") + "  bl@apex: " + Strings.Format(signalnow, "0.00") + "\r\n";
                            DebugWrite(1, suffix);
                        }
                    }
                }
                else if (j_eliminated > 0 && pkcount == 0)
                {
                    Q3summary.peakcount = j_eliminated;
                    Q3summary.discarded = 0;
                    Q3summary.inspect = j_eliminated;
                    Q3summary.kept = 0;

                    Eliminated = (MsMsIntPeak[])Utils.CopyArray(Eliminated, new MsMsIntPeak[(j_eliminated - 1 + 1)]);
                    Q3peaklist = new MsMsIntPeak[(j_eliminated - 1 + 1)];
                    for (i = 0; i <= j_eliminated - 1; i = checked(i + 1))
                    {
                        Q3peaklist[i] = Eliminated[i];
                        if (gotdebug)
                        {
                            suffix = "  Outsider: " + Conversions.ToString(i) + "  rt: " + Strings.Format(Q3peaklist[i].retentiontime / 60, "0.000") + "  area: " + Strings.Format(Q3peaklist[i].posarea, "0.0") + "  ht: " + Strings.Format(Q3peaklist[i].correctedht, "0.0") + "  width: " + Strings.Format(Q3peaklist[i].interpolated_width_at_half_height / 60, "0.0000") + "  start: " + Strings.Format(Q3peaklist[i].startingtime / 60, "0.000") + "  end: " + Strings.Format(Q3peaklist[i].endingtime / 60, "0.000") + "\r\n" + "  intercept: " + Strings.Format(Q3peaklist[i].fitintercept, "0.000") + "  slope: " + Strings.Format(Q3peaklist[i].fitslope, "0.000") + "\r\n";
                            DebugWrite(1, suffix);
                        }
                    }

                }

                else
                {
                    Q3summary.peakcount = 0;
                    Q3summary.discarded = 0;
                    Q3summary.inspect = 0;
                    Q3summary.kept = 0;
                    Q3peaklist = new MsMsIntPeak[(0 + 1)];
                    if (gotdebug)
                    {
                        suffix = " no Claire peaks";
                        DebugWrite(1, suffix);
                    }
                }
                // Closes the debug log, if one was opened, before returning.
                FileSystem.FileClose();
            }
        }
        /// <summary>
        /// Adds the region reg[j] to the baseline record. It widens the slope range, marks and
        /// numbers each of the region's points, adds their count to itotal, and stores the region
        /// in bl_region.
        /// </summary>
        void SaveEntireBLSegment(ref MsMsIntQqQuantitation.Statistics[] reg,
                                 ref int j,
                                 ref MsMsIntQqQuantitation.Statistics[] bl_region,
                                 ref int bl_reg_index,
                                 ref int itotal,
                                 ref double bl_slope_max,
                                 ref double bl_slope_min,
                                 ref bool[] GC_Baseline,
                                 ref int[] bl_region_id,
                                 ref bool b_done_seg)
        {
            int ipt;
            int npts = 0;
            string suffix;
            // bl_slope_max and bl_slope_min only widen, so across calls they bracket every saved
            // segment's slope.
            if (reg[j].slope > bl_slope_max)
            {
                bl_slope_max = reg[j].slope;
            }
            if (reg[j].slope < bl_slope_min)
            {
                bl_slope_min = reg[j].slope;
            }
            b_done_seg = true;
            // Region ids start one above the incoming bl_reg_index. Each point from segBegin to
            // segEnd inclusive is tagged with that id.
            bl_reg_index = checked(bl_reg_index + 1);
            int segEnd = reg[j].segEnd;
            for (ipt = reg[j].segBegin; ipt <= segEnd; ipt = checked(ipt + 1))
            {
                GC_Baseline[ipt] = true;
                npts = checked(npts + 1);
                bl_region_id[ipt] = bl_reg_index;
            }
            itotal = checked(itotal + npts);
            // Grows the array when the new index reaches its upper bound, leaving five spare
            // slots. For example, index 4 with upper bound 4 gives 10 elements, indices 0 to 9.
            if (bl_reg_index >= Information.UBound(bl_region, 1))
            {
                Array.Resize(ref bl_region, checked(bl_reg_index + 5 + 1));
            }
            bl_region[bl_reg_index] = reg[j];
            if (gotdebug)
            {
                suffix = "Entered " + Conversions.ToString(npts) + "  region[" + Conversions.ToString(j) + "] points to GC_Baseline array   max_slope: " + Strings.Format(bl_slope_max, "0.000000") + "   min_slope: " + Strings.Format(bl_slope_min, "0.000000");
                DebugWrite(1, suffix);
                DebugWrite(1);
            }
        }
        /// <summary>
        /// Returns -1 when the amplitudes show the tested pattern and 0 otherwise. The test needs
        /// at least two zero points, minamp not above zero, and at least 64 points.
        /// </summary>
        int thresholding_sniffer(ref double[] Amp, ref int maxcount, ref int zerocount, ref double minamp)
        {
            int thresholding_sniffer = 0;
            int j_tune = 0;
            double f98, f99;
            int MaxIndex, LastIndex;
            double[] _Q3sorted;
            int _Arr_Index;
            if (zerocount >= 2)
            {
                if (minamp > 0 == false)
                {
                    if (maxcount >= 64)
                    {
                        // The sort buffer is at least maxcount + 1 long. Entries past the copied
                        // values stay zero and sort in with the data.
                        _Arr_Index = Information.UBound(Amp, 1);
                        if (_Arr_Index > maxcount)
                        {
                            _Q3sorted = new double[checked(_Arr_Index + 1)];
                        }  // arr_index is the maximum index
                        else
                        {
                            _Q3sorted = new double[checked(maxcount + 1)];
                        }
                        // Copies the first maxcount amplitudes and sorts them in ascending order,
                        // so zeros and negatives come before every positive value.
                        System.Array.Copy(Amp, _Q3sorted, maxcount);
                        System.Array.Sort(_Q3sorted);
                        f98 = 0;
                        f99 = 0;
                        MaxIndex = 1;
                        LastIndex = maxcount;
                        // f98 becomes the smallest positive amplitude, and f99 the next strictly
                        // larger value. If no larger value exists, f99 stays 0 and the gap f99 −
                        // f98 is negative.
                        for (_Arr_Index = MaxIndex; _Arr_Index <= LastIndex; _Arr_Index = checked(_Arr_Index + 1))
                        {
                            if ((f98 == 0) & (_Q3sorted[_Arr_Index] > 0))
                            {
                                f98 = _Q3sorted[_Arr_Index];
                                j_tune = _Arr_Index;
                            }
                            if ((f98 > 0) & (_Arr_Index > j_tune))
                            {
                                if (_Q3sorted[_Arr_Index] > f98)
                                {
                                    f99 = _Q3sorted[_Arr_Index];
                                    break;
                                }
                            }
                        }
                        // For example, with maxcount 200, zerocount 10 (5%), f98 30 and f99 31,
                        // the gap of 1 is below 30 and zeros reach at least 1%, so the result is
                        // -1.
                        if (f98 > 25)
                        {
                            // A gap narrower than the smallest positive value needs zeros to make
                            // up at least 1% of the points.
                            if (f99 - f98 < f98)
                            {
                                if (!((zerocount * 100.0 / maxcount) < 1))
                                {
                                    thresholding_sniffer = -1;
                                }
                            }
                            else if ((zerocount > (maxcount / 3.0)) & (f98 > 50))
                            {
                                thresholding_sniffer = -1;
                            }
                        }
                    }
                }
            }
            return thresholding_sniffer;
        }
    }
}
