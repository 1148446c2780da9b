/*
 * Parses a comma-separated list of key:value tokens into the fields of the instance field
 * ClaireParams, then hands that object back through a ref parameter. Each comma token is split on
 * colons. Numeric parts are skipped, and each non-numeric part must be either a known key followed
 * by a numeric part or the literal END. Every key checks its value against a lower bound before
 * storing it, and any violation throws a plain Exception whose message starts with the key. Fields
 * are written in the order their keys appear, so a failure partway through leaves earlier fields
 * in ClaireParams already changed while the ref parameter has not yet been assigned.
 */
using System;
using Microsoft.VisualBasic;
namespace Agilent.MassSpectrometry.DataAnalysis
{
	public partial class MsMsIntQqQuantitation
	{
		
		/// <summary>
		/// Callers must be ready for System.Exception on malformed input, and the message text,
		/// such as "fw: negative or 0", is the only sign of which key failed. Keys may appear in
		/// any order, and a repeated key overwrites the earlier value, so the last occurrence wins.
		/// Fields whose keys are absent keep whatever value ClaireParams held before the call.
		/// </summary>
		public void NewInitClaireData(ref string CommaDelimitedString, ref MsMsClairvoyance ClaireParameters)
		{
			string S = CommaDelimitedString;
			string ErrorMessage;
			int NParams;
			string[] Y;
			int MyI;
			string MyEl;
			string[] MyToks;
			
			char[] TmpchrAry0 = new char[1];
			TmpchrAry0[0] = ',';
			// Split keeps empty entries, so "a,,b" yields three tokens and a trailing comma yields
			// an empty last token. An empty token is not numeric and matches no key, so it reaches
			// the default case and throws.
			MyToks = S.Split(TmpchrAry0);
			NParams = MyToks.Length;
			// The minimum of 24 equals the 23 value keys plus END handled below, but only the
			// token count is checked. A string with 24 tokens can still omit keys, which then keep
			// their earlier values, while a shorter string throws before any field is touched.
			if (NParams < 24) {
				ErrorMessage = "too few values returned";
				throw new Exception(ErrorMessage);
			}
			
			//Parse all this out.
			int J = NParams - 1;
			// The inclusive bound J = NParams - 1 visits every comma token exactly once.
			for (MyI = 0; MyI <= J; MyI++) {
				MyEl = MyToks[MyI];
				char[] TmpchrAry1 = new char[1];
				TmpchrAry1[0] = ':';
				// A token like "hfs:2.5" gives Y = {"hfs", "2.5"}, and the inner loop visits both
				// parts: it treats "hfs" as the key and skips "2.5" because that part is numeric.
				Y = MyEl.Split(TmpchrAry1);
				int K = Y.Length - 1;
				for (int L = 0; L <= K; L++) {
					// Numeric parts are ignored here because they were already consumed as the
					// value of the key before them. A bare numeric token such as "7" is therefore
					// skipped without error.
					if (!Microsoft.VisualBasic.Information.IsNumeric(Y[L])) {
						string switchExpr = Y[L];
						switch (switchExpr) {
							
							case "fw":
								// Y.Length > 1 requires a part after the key, and IsNumeric on
								// that part rejects "fw:abc" or "fw:" with the unknown-parameter
								// message rather than the range message.
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									// Math.Round uses banker's rounding by default, and fw is
									// checked after rounding. So 0.4 and 0.5 both round to 0 and
									// throw, while 1.5 rounds to 2 and 7.6 rounds to 8.
									if (Math.Round(Conversion.Val(Y[L + 1])) > 0) {
										// The checked cast throws OverflowException instead of
										// wrapping when the rounded value exceeds int.MaxValue,
										// for example 3e9.
										ClaireParams.filter_width = checked((int) Math.Round(Conversion.Val(Y[L + 1])));
									} else {
										ErrorMessage = "fw: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "fw: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "hfs":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									// Sigma values must be strictly positive: "hfs:0" and "hfs:-1"
									// both throw, and "hfs:0.01" is stored unchanged as the double
									// from Conversion.Val. The lfs, hrs and lrs cases follow the
									// same pattern.
									if (Conversion.Val(Y[L + 1]) > 0) {
										ClaireParams.hi_front_sigma = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "hfs: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "hfs: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "lfs":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) > 0) {
										ClaireParams.lo_front_sigma = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "lfs: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "lfs: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "hrs":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) > 0) {
										ClaireParams.hi_rear_sigma = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "hrs: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "hrs: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "lrs":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) > 0) {
										ClaireParams.lo_rear_sigma = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "lrs: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "lrs: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "hfhp":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									// The four height-percentage keys use a looser bound than the
									// others, accepting zero and negatives down to -1. So
									// "hfhp:-1" is stored while "hfhp:-1.01" throws.
									if (Conversion.Val(Y[L + 1]) >= -1) {
										ClaireParams.hi_front_ht_pct = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "hfhp: too negative";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "hfhp: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "lfhp":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) >= -1) {
										ClaireParams.lo_front_ht_pct = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "lfhp: too negative";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "lfhp: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "hrhp":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) >= -1) {
										ClaireParams.hi_rear_ht_pct = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "hrhp: too negative";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "hrhp: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "lrhp":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) >= -1) {
										ClaireParams.lo_rear_ht_pct = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "lrhp: too negative";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "lrhp: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "hmis":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) > 0) {
										// From here through lbaa every key uses the same strictly
										// positive check as the sigma keys. Each value is checked
										// on its own, and start and end values are not compared
										// with each other.
										ClaireParams.hi_mi_start = Conversion.Val(Y[L + 1]);
									} else {
										
										ErrorMessage = "hmis: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "hmis: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "hmie":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) > 0) {
										ClaireParams.hi_mi_end = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "hmie: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "hmie: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "lmis":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) > 0) {
										ClaireParams.lo_mi_start = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "lmis: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "lmis: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "lmie":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) > 0) {
										ClaireParams.lo_mi_end = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "lmie: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "lmie: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "hch":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) > 0) {
										ClaireParams.hi_correctedht = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "hch: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "hch: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "hwh":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) > 0) {
										ClaireParams.hi_interpolated_width_at_half_height = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "hwh: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "hwh: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "hs":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) > 0) {
										// A time of exactly 0 is rejected like any other
										// non-positive value, so "hs:0" throws.
										ClaireParams.hi_startingtime = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "hs: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "hs: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "he":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									if (Conversion.Val(Y[L + 1]) > 0) {
										ClaireParams.hi_endingtime = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "he: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "he: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "lch":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) > 0) {
										ClaireParams.lo_correctedht = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "lch: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "lch: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "lwh":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) > 0) {
										ClaireParams.lo_interpolated_width_at_half_height = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "lwh: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "lwh: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "ls":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) > 0) {
										ClaireParams.lo_startingtime = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "ls: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "ls: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "le":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) > 0) {
										ClaireParams.lo_endingtime = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "le: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "le: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "hbaa":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									
									if (Conversion.Val(Y[L + 1]) > 0) {
										ClaireParams.hi_bl_at_apex = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "hbaa: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "hbaa: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							case "lbaa":
								if (Y.Length>1 && Microsoft.VisualBasic.Information.IsNumeric(Y[L + 1])) {
									if (Conversion.Val(Y[L + 1]) > 0) {
										ClaireParams.lo_bl_at_apex = Conversion.Val(Y[L + 1]);
									} else {
										ErrorMessage = "lbaa: negative or 0";
										throw new Exception(ErrorMessage);
									}
								} else {
									ErrorMessage = "lbaa: unknown parameter token";
									throw new Exception(ErrorMessage);
								}
								break;
								
							// END is accepted and ignored. Its break only leaves the switch, so
							// tokens after END are still parsed and checked.
							case "END":
								break;
							// Any non-numeric part that is not one of the listed keys lands here,
							// which also makes key matching case-sensitive: "FW:3" throws.
							default:
								ErrorMessage = "else case: unknown parameter token";
								throw new Exception(ErrorMessage);
								
						}
					}
					
				}
				
			}
			// The ref parameter is assigned only after every token has parsed without throwing. It
			// receives ClaireParams, the field the cases above wrote into, rather than anything
			// built from the parameter's incoming value.
			ClaireParameters = ClaireParams;
		}
	}
	
}
