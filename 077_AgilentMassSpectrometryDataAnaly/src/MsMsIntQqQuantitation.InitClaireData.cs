/*
 * Reads a comma-separated list of "key:value" settings and stores each recognised value in the
 * matching field of ClaireParams. Each piece is split on colons, numeric parts are skipped, and
 * each non-numeric part is matched as a key whose value must be the next part. Each key checks its
 * value against its own lower bound and throws on failure. Pieces are handled left to right, so a
 * repeated key keeps its last value, and a throw leaves any fields set by earlier pieces already
 * changed.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace Agilent.MassSpectrometry.DataAnalysis
{
	public partial class MsMsIntQqQuantitation
	{

		#region "Claire Params"

/// <summary>
/// Only reads the string passed by reference and never assigns it. A typical input looks like
/// "fw:5,hfs:0.2,...,END", where each piece names one field and gives its number.
/// </summary>
public void InitClaireData(ref string CommaDelimitedString)
		{
			
			
			
			// Splitting on commas first means a value can never itself contain a comma. Keys and
			// values are therefore separated only by the colon split inside the loop.
			string[] splits = CommaDelimitedString.Split(',');
		var nbreSplits = splits.Length;
			string illegalParamsMsg;
			// Counts pieces, not distinct known keys, so any 24 pieces pass here. For example, 24
			// pieces that repeat one key leave every other field at its prior value. Fewer than 24
			// pieces throw before any field changes.
			if(nbreSplits < 24 ) {
				illegalParamsMsg = "too few values returned";
				
				throw new Exception(illegalParamsMsg);
			}
			string[] pair;
			int i;

			// Each piece is handled on its own. A bare number such as "7" yields a one-element
			// pair, is numeric, and is skipped without error.
			foreach(string Split in splits) {
				pair = Split.Split(':');
				// Walks every part of the piece, not just the first. "fw:3:hfs:2" therefore sets
				// both filter_width and hi_front_sigma, because the keys sit at i = 0 and i = 2.
				for(i = 0; i <= (pair.Length-1); i++) {
					// Numeric parts are values that the key before them has already read, so they
					// are passed over here. For "fw:5", i = 0 handles "fw" and reads "5", and i =
					// 1 skips "5".
					if( ! Microsoft.VisualBasic.Information.IsNumeric(pair[i]) ) {
				string strVal = pair[i];

					// The match is exact and case-sensitive. " fw" with a leading space or "FW"
					// falls to the default case and throws.
					switch(strVal) {

					// filter_width is an integer, so Val's double result goes through
					// Conversions.ToInteger, which rounds. For example, "fw:0.4" becomes 0 and is
					// rejected as "negative or 0", while "fw:5" stores 5.
					case "fw":
						
						// The value has to be the part right after the key. "fw:abc" fails the
						// IsNumeric test and throws the "unknown parameter token" message even
						// though the key itself is known.
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Conversions.ToInteger(Microsoft.VisualBasic.Conversion.Val(pair[i+1]))>0) {
								ClaireParams.filter_width = Conversions.ToInteger(Conversion.Val(pair[i+1]));}
							else {
							 	illegalParamsMsg = "fw: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else{
							illegalParamsMsg = "fw: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
					// Every sigma value must be strictly positive, so "hfs:0" throws. The check
					// and the store both call Val on the same text and get the same double.
					case "hfs":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0) {
								ClaireParams.hi_front_sigma = Conversion.Val(pair[i+1]);}
							else {
								illegalParamsMsg = "hfs: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else {illegalParamsMsg = "hfs: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
						
					case "lfs":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0) {
								ClaireParams.lo_front_sigma = Conversion.Val(pair[i+1]);}
							else {
								illegalParamsMsg = "lfs: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else{
							illegalParamsMsg = "lfs: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
						
					case "hrs":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0) {
								ClaireParams.hi_rear_sigma = Conversion.Val(pair[i+1]);}
							else {
								illegalParamsMsg = "hrs: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else{
							illegalParamsMsg = "hrs: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
						
					case "lrs":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0) {
								ClaireParams.lo_rear_sigma = Conversion.Val(pair[i+1]);}
							else {
								illegalParamsMsg = "lrs: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else{
							illegalParamsMsg = "lrs: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
						
					// The four height-percent keys accept values down to and including -1, unlike
					// the other keys, which require more than 0. "hfhp:-1" is stored, while
					// "hfhp:-1.5" throws "too negative".
					case "hfhp":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>=-1) {
								ClaireParams.hi_front_ht_pct = Conversion.Val(pair[i+1]);}
							else {
								illegalParamsMsg = "hfhp: too negative";
								throw new Exception(illegalParamsMsg);}
						}
						else {
							illegalParamsMsg = "hfhp: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
						
					case "lfhp":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							// The store has no braces, so only this single assignment belongs to
							// the if. The else pairs with that if and throws.
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>=-1)
								ClaireParams.lo_front_ht_pct = Conversion.Val(pair[i+1]);
							else {
								illegalParamsMsg = "lfhp: too negative";
								throw new Exception(illegalParamsMsg);}
						}
						else{
							illegalParamsMsg = "lfhp: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
						
						case "hrhp":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>=-1)
								ClaireParams.hi_rear_ht_pct = Conversion.Val(pair[i+1]);
							else {
								illegalParamsMsg = "hrhp: too negative";
								throw new Exception(illegalParamsMsg);}
						}
						else{
							illegalParamsMsg = "hrhp: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
						
					case "lrhp":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>=-1)
								ClaireParams.lo_rear_ht_pct = Conversion.Val(pair[i+1]);
							else {
								illegalParamsMsg = "lrhp: too negative";
								throw new Exception(illegalParamsMsg);}
						}
						else{
							illegalParamsMsg = "lrhp: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
					// The start and end values are each checked only for being positive. Nothing
					// here compares a start with its end, so "hmis:9,hmie:3" is stored as given.
					case "hmis":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0)
								ClaireParams.hi_mi_start = Conversion.Val(pair[i+1]);
							else {
								illegalParamsMsg = "hmis: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else{
							illegalParamsMsg = "hmis: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
						
					case "hmie":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0)
								ClaireParams.hi_mi_end = Conversion.Val(pair[i+1]);
							else {
								illegalParamsMsg = "hmie: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else
						{
							illegalParamsMsg = "hmie: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
						
					case "lmis":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0)
								ClaireParams.lo_mi_start = Conversion.Val(pair[i+1]);
							else {
								illegalParamsMsg = "lmis: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else {
							illegalParamsMsg = "lmis: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
						
					case "lmie":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0)
								ClaireParams.lo_mi_end = Conversion.Val(pair[i+1]);
							else {
								illegalParamsMsg = "lmie: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else {
							illegalParamsMsg =  "lmie: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
					// The corrected-height, half-height-width and time keys for both the hi_ and
					// lo_ sets follow the same pattern: the value must be numeric and strictly
					// greater than 0.
					case "hch":
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0)
								ClaireParams.hi_correctedht = Conversion.Val(pair[i+1]);
							else {
								illegalParamsMsg = "hch: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else {
							illegalParamsMsg = "hch: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
					case "hwh":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0)
								ClaireParams.hi_interpolated_width_at_half_height = Conversion.Val(pair[i+1]);
							else { illegalParamsMsg = "hwh: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else {
							illegalParamsMsg = "hwh: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
					case "hs":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							// A time of exactly 0 is rejected, so "hs:0" throws "hs: negative or
							// 0".
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0)
								ClaireParams.hi_startingtime = Conversion.Val(pair[i+1]);
							else {
								illegalParamsMsg = "hs: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else {
							illegalParamsMsg = "hs: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
					case "he":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0)
								ClaireParams.hi_endingtime = Conversion.Val(pair[i+1]);
							else {
								illegalParamsMsg = "he: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else {
							illegalParamsMsg = "he: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
						
					case "lch":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0)
								ClaireParams.lo_correctedht = Conversion.Val(pair[i+1]);
							else {
								illegalParamsMsg = "lch: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else {
							illegalParamsMsg = "lch: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
						
					case "lwh":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0)
								ClaireParams.lo_interpolated_width_at_half_height = Conversion.Val(pair[i+1]);
							else { 
							illegalParamsMsg = "lwh: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else {
							illegalParamsMsg = "lwh: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
					case "ls":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0)
								ClaireParams.lo_startingtime = Conversion.Val(pair[i+1]);
							else {illegalParamsMsg = "ls: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else {
							illegalParamsMsg = "ls: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
						
					case "le":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0)
								ClaireParams.lo_endingtime = Conversion.Val(pair[i+1]);
							else {
								illegalParamsMsg = "le: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else {
							illegalParamsMsg = "le: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
						break;
					
					// The baseline-at-apex values must also be strictly positive. A baseline of 0
					// is therefore refused rather than stored.
					case "hbaa":
						
							
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0)
								ClaireParams.hi_bl_at_apex = Conversion.Val(pair[i+1]);
							else {
								illegalParamsMsg = "hbaa: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else {
							illegalParamsMsg = "hbaa: unknown parameter token";
							throw new Exception(illegalParamsMsg);}
					
						break;
					
					case "lbaa":
						
						if( pair.Length > 1 && Microsoft.VisualBasic.Information.IsNumeric(pair[i+1])) {
							if(Microsoft.VisualBasic.Conversion.Val(pair[i+1])>0)
								ClaireParams.lo_bl_at_apex = Conversion.Val(pair[i+1]);
							else {
								illegalParamsMsg = "lbaa: negative or 0";
								throw new Exception(illegalParamsMsg);}
						}
						else {
							illegalParamsMsg = "lbaa: unknown parameter token";
							throw new Exception(illegalParamsMsg);}


						break;
					// "END" is accepted with no effect. It lets a terminating piece pass the
					// switch, and it still counts toward the 24-piece minimum.
					case "END":
						
						break;
					// Any other non-numeric part throws, including a misspelled key or a stray
					// word. One bad piece stops the whole parse, and fields set by earlier pieces
					// keep their new values.
					default:
						{
							illegalParamsMsg = "else case: unknown parameter token";
							throw new Exception(illegalParamsMsg);
						}
						
					}
						}
					
				
				}
				
			}
		}
			
		#endregion
	}
}
