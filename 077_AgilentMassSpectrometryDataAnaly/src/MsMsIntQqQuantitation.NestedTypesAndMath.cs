/*
 * Numerical helpers and record types for a peak finder that works on 1-based amplitude arrays held
 * in class fields (Amp, maxCount, filter_width, bl, peaklist, RTptr, ptrcpy, srtcpy). StatMe
 * produces descriptive statistics and LSF a straight-line fit; LoseEnds combines both to decide
 * where the first and last points stop being flat slopes. regresspoly fits a polynomial by
 * building normal equations that Matsol solves, first factoring with MATLUD and then substituting
 * with Matlub. Area_Sort heap-sorts values with a parallel pointer array, and AdjacentPeaks uses
 * it to order peaks by apex and link neighbours. AdjacentPeaks must run before CheckOccupied,
 * which reads RTptr. MF and DMF give baseline-corrected neighbour sums, and RemoveEnd uses DMF to
 * grow banned ranges at the series ends.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{

	using Microsoft.VisualBasic;
	using Microsoft.VisualBasic.CompilerServices;
	using System;
	public partial class MsMsIntQqQuantitation
	{
		public struct ParablSeg
		{
			public int startloc;
			public int endloc;
			public double startamp;
			public double endamp;
			public double maxamp;
			public double minamp;
			public int minloc;
			public int maxloc;
			public int adjacent_peaks;
			public int near_front_bl;
			public int front_bl_index;
			public int near_rear_bl;
			public int rear_bl_index;
		}

		private enum totalsParams
		{
			tp_area,
			tp_width,
			tp_widthathalf,
			tp_corr_ht,
			tp_F2Bsym
		}

		private enum blsegstruct
		{
			seglength,
			segstart,
			segend
		}

		private enum segstruct
		{
			Nseg_len,
			Nseg_start,
			Nseg_end,
			Nseg_sd,
			Nseg_slope,
			Nseg_ncpt,
			Nseg_rr,
			Nseg_fitsd
		}

		public struct FitEquation
		{
			public double const_coef;
			public double x_coef;
			public double xsquared_coef;
			public double rsquared;
			public int start_index;
			public int end_index;
		}

		public struct contigbl
		{
			public int length;
			public int start;
			public int start_rgn;
			public int end_rgn;
		}

		/// <summary>
		/// StatMe fills count, minimum, maximum and their locations, mean, stddev, pctsd, skew,
		/// curt and numberofvalues. The caller must seed maximum very low and minimum very high, as
		/// LoseEnds does with ±1E25, because the extremes are only replaced on strict comparisons.
		/// </summary>
		public struct Statistics
		{
			public int count;
			public double minimum;
			public double maximum;
			public double mean;
			public double stddev;
			public double skew;
			public double curt;
			public double slope;
			public double pctsd;
			public double intercept;
			public double rr;
			public double fitstd;
			public int segBegin;
			public int segEnd;
			public int numberofvalues;
			public int maxloc;
			public int minloc;
			public double pctflat;
			public double pctpeak;
		}

		public struct Mergedpkstruct
		{
			public int mpeaknumber;
			public int mvaloc;
			public double mvalht;
			public int mapexloc;
			public double mapexht;
			public int mtermloc;
			public double mtermht;
		}

		private enum SinkQqQStates
		{
			NoPeak,
			BeginPeak,
			Peakfront,
			Peakrear
		}

		public struct ValleyStruct
		{
			public int loc;
			public double rt;
			public double amp;
			public int peak1;
			public int peak2;
		}
		/// <summary>
		/// Computes statistics over source[srcbgn..srcend] into result[rndx], using count as the
		/// divisor, so count must match the number of points. Example: 2,4,4,6 gives min 2, max 6,
		/// numberofvalues 3, mean 4, sumsq 8, variance 8/3, stddev ≈1.633, pctsd ≈40.8 and skew 0.
		/// </summary>
		private void StatMe(ref double[] source, ref Statistics[] result, ref int srcbgn, ref int srcend, ref int rndx, ref int count)
		{
			double mean;
			bool isnew;
			int idx;
			int vidx;
			double power;
			double[] distinct;
			// A range of one point or an inverted range leaves result untouched.
			if (srcend <= srcbgn)
			{
				return;
			}
			// srcend is passed by ref, so clamping it to the array's upper bound also changes the
			// caller's variable.
			if (srcend > Information.UBound(source, 1))
			{
				srcend = Information.UBound(source, 1);
			}
			distinct = new double[26];
			double dev;
			double sum = 0;
			double sumquart;
			double sumcube;
			double sumsq;
			double variance;
			for (idx = srcbgn; idx <= srcend; idx++)
			{
				if (source[idx] > result[rndx].maximum)
				{
					result[rndx].maximum = source[idx];
					result[rndx].maxloc = idx;
				}
				if (source[idx] < result[rndx].minimum)
				{
					result[rndx].minimum = source[idx];
					result[rndx].minloc = idx;
				}
				sum = sum + source[idx];
			}
			// An all-equal range counts as one distinct value.
			if (result[rndx].maximum == result[rndx].minimum)
			{
				result[rndx].numberofvalues = 1;
			}
			else if (result[rndx].maximum != result[rndx].minimum)
			{
				// With exactly two points and different extremes there are two distinct values, so
				// no scan is needed.
				if (count == 2)
				{
					result[rndx].numberofvalues = 2;
				}
				else if (count > 2)
				{
					// Seeds the distinct list with the extremes; the scan then only looks at
					// values strictly between them.
					result[rndx].numberofvalues = 2;
					distinct[1] = result[rndx].minimum;
					distinct[2] = result[rndx].maximum;
					for (idx = srcbgn; idx <= srcend; idx++)
					{
						if (source[idx] > result[rndx].minimum & source[idx] < result[rndx].maximum)
						{
							isnew = true;
							for (vidx = 1; vidx <= result[rndx].numberofvalues; vidx++)
							{
								if (source[idx] == distinct[vidx])
								{
									isnew = false;
									break;
								}
							}
							if (isnew)
							{
								result[rndx].numberofvalues = 1 + result[rndx].numberofvalues;
								// Counting stops once a 26th distinct value appears, so 26 means
								// more than 25.
								if (result[rndx].numberofvalues > 25)
								{
									break;
								}
								distinct[result[rndx].numberofvalues] = source[idx];
							}
						}
					}
				}
			}
			result[rndx].count = count;
			result[rndx].mean = sum / count;
			mean = result[rndx].mean;
			sumsq = 0;
			sumcube = 0;
			sumquart = 0;
			for (idx = srcbgn; idx <= srcend; idx++)
			{
				dev = source[idx] - mean;
				power = dev * dev;
				sumsq = sumsq + power;
				power = power * dev;
				sumcube = sumcube + power;
				power = power * dev;
				sumquart = sumquart + power;
			}
			// Sample variance with a count-1 divisor; a count of 1 would divide by zero, which in
			// doubles yields infinity or NaN rather than throwing.
			variance = sumsq / (count - 1);
			result[rndx].stddev = System.Math.Sqrt(variance);
			// pctsd keeps its previous value when the mean is zero.
			if (result[rndx].mean != 0)
			{
				result[rndx].pctsd = result[rndx].stddev * 100 / result[rndx].mean;
			}
			// Skew and excess kurtosis (minus 3) divide by count rather than count-1 and are
			// skipped for zero variance.
			if (variance != 0)
			{
				result[rndx].skew = sumcube / (count * System.Math.Pow(result[rndx].stddev, 3.0));
				result[rndx].curt = sumquart / (count * System.Math.Pow(variance, 2.0)) - 3;
			}
		}
		/// <summary>
		/// Heap-sorts values[1..n] into ascending order and moves pointer entries alongside. If
		/// pointer starts as 1..n, pointer[k] ends up as the original position of the k-th smallest
		/// value. n of 0 or 1 returns at once.
		/// </summary>
		private void Area_Sort(ref int n, ref double[] values, ref int[] pointer)
		{
			int parent;
			int last;
			int child;
			int left;
			double temp;
			if (n < 3)
			{
				switch (n)
				{
					default:
						return;
					case 1:
						return;
					// Writes pointer as 2,1 outright instead of swapping, which matches a swap
					// only when pointer starts as 1,2, as AdjacentPeaks sets it.
					case 2:
						if (values[1] <= values[2])
						{
							return;
						}
						temp = values[2];
						values[2] = values[1];
						values[1] = temp;
						pointer[2] = 1;
						pointer[1] = 2;
						return;
				}
			}
			// While left is above 1, the loop is still building the heap from node n/2 downwards.
			// After that, each pass moves the current maximum at node 1 to position last and
			// shrinks the heap.
			left = n / 2 + 1;
			last = n;
			int tempptr;
			while (true)
			{
				if (left > 1)
				{
					left--;
					temp = values[left];
					tempptr = pointer[left];
				}
				else
				{
					temp = values[last];
					tempptr = pointer[last];
					values[last] = values[1];
					pointer[last] = pointer[1];
					last--;
					// Once one element remains, the held value belongs in slot 1 and the sort is
					// complete.
					if (last == 1)
					{
						values[1] = temp;
						pointer[1] = tempptr;
						return;
					}
				}
				parent = left;
				child = left + left;
				while (child <= last)
				{
					// Sifts down through the larger child; setting child past last ends the loop
					// once temp is at least as large as both children.
					if (child < last && values[child] < values[child + 1])
					{
						child++;
					}
					if (temp < values[child])
					{
						values[parent] = values[child];
						pointer[parent] = pointer[child];
						parent = child;
						child = child + child;
					}
					else
					{
						child = last + 1;
					}
				}
				values[parent] = temp;
				pointer[parent] = tempptr;
			}
		}
		/// <summary>
		/// Least-squares fit y = lsa + lsb*x over x[1..n] and y[1..n]. Example: x 1,2,3 and y 2,4,6
		/// give denom 6, intercept 0, slope 2 and lsrr 1. When denom is 0, because all x are equal
		/// or n is 0, none of the outputs is written.
		/// </summary>
		private void LSF(ref double[] x, ref double[] y, ref int n, ref double lsa, ref double lsb, ref double lsrr, ref double stdev)
		{
			// n is passed by ref, so the 65536 cap is visible to the caller.
			if (n > 65536)
			{
				n = 65536;
			}
			double intercept;
			double slope;
			double resid;
			double denom;
			int idx;
			double corr;
			double sumx = 0;
			double sumxx;
			double sumxy;
			double sumy = 0;
			sumxy = 0;
			sumxx = 0;
			double sumyy = 0;
			double product;
			for (idx = 1; idx <= n; idx++)
			{
				sumx = sumx + x[idx];
				sumy = sumy + y[idx];
				sumyy = sumyy + System.Math.Pow(y[idx], 2.0);
				sumxy = sumxy + x[idx] * y[idx];
				sumxx = sumxx + System.Math.Pow(x[idx], 2.0);
			}
			denom = n * sumxx - System.Math.Pow(sumx, 2.0);
			if (denom != 0)
			{
				intercept = (sumxx * sumy - sumx * sumxy) / denom;
				slope = (n * sumxy - sumx * sumy) / denom;
				product = denom * (n * sumyy - System.Math.Pow(sumy, 2.0));
				// lsrr is written only when the variance product is above 1E-09; otherwise it
				// keeps the caller's value.
				if (product > 1E-09)
				{
					corr = (n * sumxy - sumx * sumy) / System.Math.Sqrt(product);
					lsrr = corr * corr;
				}
				resid = 0;
				for (idx = 1; idx <= n; idx++)
				{
					resid = resid + System.Math.Pow(y[idx] - (intercept + slope * x[idx]), 2.0);
				}
				// The squared residuals are divided by denom (n*sumxx - sumx²), not by a point
				// count.
				stdev = System.Math.Sqrt(resid / denom);
				lsa = intercept;
				lsb = slope;
			}
		}
		/// <summary>
		/// Rebuilds RTptr so that RTptr[k] is the peak with the k-th earliest apex, and links each
		/// peak's previouspk and nextpk to its neighbours in that order. A peakcount of 0 still
		/// returns true with nothing linked.
		/// </summary>
		private bool AdjacentPeaks()
		{
			bool linked = false;
			RTptr = new int[peakcount + 1];
			if (peakcount == 1)
			{
				RTptr[1] = 1;
				linked = true;
			}
			else
			{
				int idx;
				double[] apexlocs = new double[peakcount + 1];
				for (idx = 1; idx <= peakcount; idx++)
				{
					apexlocs[idx] = peaklist[idx].maxloc;
					RTptr[idx] = idx;
				}
				// RTptr starts as the identity, so after sorting it maps apex order back to
				// peaklist indexes.
				Area_Sort(ref peakcount, ref apexlocs, ref RTptr);
				for (idx = 1; idx <= peakcount; idx++)
				{
					// Any pointer outside 1..peakcount aborts with false and leaves the links
					// partly written.
					if (RTptr[idx] < 1 | RTptr[idx] > peakcount)
					{
						return false;
					}
					// The first peak gets only nextpk and the last only previouspk; their other
					// link keeps whatever it held.
					if (idx == 1)
					{
						peaklist[RTptr[idx]].nextpk = RTptr[idx + 1];
					}
					else if (idx == peakcount)
					{
						peaklist[RTptr[idx]].previouspk = RTptr[idx - 1];
					}
					else
					{
						peaklist[RTptr[idx]].previouspk = RTptr[idx - 1];
						peaklist[RTptr[idx]].nextpk = RTptr[idx + 1];
					}
				}
				linked = true;
			}
			return linked;
		}
		/// <summary>
		/// Looks up the location ptrcpy[sortIndex] in peaks taken in RTptr order. It returns true
		/// with peakIndex set to the first peak whose earliestloc..latestloc (inclusive) contains
		/// it. Otherwise it returns false with peakIndex set to peakcount+1, the next free slot, or
		/// 1 when there are no peaks.
		/// </summary>
		private bool CheckOccupied(ref int sortIndex, ref int peakIndex)
		{
			bool occupied = default;
			if (peakcount == 0)
			{
				peakIndex = 1;
				occupied = false;
			}
			else if (peakcount > 0)
			{
				int loc = ptrcpy[sortIndex];
				int peak;
				int idx;
				for (idx = 1; idx <= peakcount; idx++)
				{
					peak = RTptr[idx];
					if (loc >= peaklist[peak].earliestloc & loc <= peaklist[peak].latestloc)
					{
						peakIndex = peak;
						return true;
					}
				}
				peakIndex = peakcount + 1;
				occupied = false;
			}
			return occupied;
		}
		/// <summary>
		/// Sums Amp over the filter_width/2 neighbours on each side of location pointer[index],
		/// leaving out the centre point. Past the ends, Amp[1] or Amp[maxCount] is used in place of
		/// the missing points. Then width*1.1*bl is subtracted. Example: filter_width 5 sums 2+2
		/// neighbours, and bl 10 subtracts 55.
		/// </summary>
		private double MF(ref int index)
		{
			int offset;
			int loc;
			double sum = default;
			int width = filter_width;
			loc = pointer[index];
			if (loc > width / 2 & loc < maxCount - width / 2)
			{
				sum = 0;
				for (offset = 1; offset <= width / 2; offset++)
				{
					sum = sum + Amp[loc + offset] + Amp[loc - offset];
				}
			}
			else if (loc - width / 2 < 1)
			{
				sum = 0;
				for (offset = 1; offset <= width / 2; offset++)
				{
					if (loc - offset < 1)
					{
						sum = sum + Amp[loc + offset] + Amp[1];
					}
					else
					{
						sum = sum + Amp[loc + offset] + Amp[loc - offset];
					}
				}
			}
			else if (loc + width / 2 >= maxCount)
			{
				sum = 0;
				for (offset = 1; offset <= width / 2; offset++)
				{
					if (loc + offset > maxCount)
					{
						sum = sum + Amp[maxCount] + Amp[loc - offset];
					}
					else
					{
						sum = sum + Amp[loc + offset] + Amp[loc - offset];
					}
				}
			}
			sum = sum - width * 1.1 * bl;
			return sum;
		}
		/// <summary>
		/// Same neighbour sum and baseline subtraction as MF, but loc is the array location itself
		/// rather than an index into pointer.
		/// </summary>
		private double DMF(ref int loc)
		{
			double sum = default;
			int offset;
			int width = filter_width;
			if (loc > width / 2 & loc < maxCount - width / 2)
			{
				sum = 0;
				for (offset = 1; offset <= width / 2; offset++)
				{
					sum = sum + Amp[loc + offset] + Amp[loc - offset];
				}
			}
			else if (loc - width / 2 < 1)
			{
				sum = 0;
				for (offset = 1; offset <= width / 2; offset++)
				{
					if (loc - offset < 1)
					{
						sum = sum + Amp[loc + offset] + Amp[1];
					}
					else
					{
						sum = sum + Amp[loc + offset] + Amp[loc - offset];
					}
				}
			}
			else if (loc + width / 2 >= maxCount)
			{
				sum = 0;
				for (offset = 1; offset <= width / 2; offset++)
				{
					if (loc + offset > maxCount)
					{
						sum = sum + Amp[maxCount] + Amp[loc - offset];
					}
					else
					{
						sum = sum + Amp[loc + offset] + Amp[loc - offset];
					}
				}
			}
			sum = sum - width * 1.1 * bl;
			return sum;
		}
		/// <summary>
		/// Fits a polynomial of degree DegreeN to points 1..NumPoints and writes coefs[k] as the
		/// coefficient of x^k. rsquared is 1 minus the residual variance over the total variance,
		/// both with NumPoints-1 divisors. With too few points, ErrorCode becomes 401 and nothing
		/// else is written; ErrorCode is not cleared on success.
		/// </summary>
		private void regresspoly(ref double[] x, ref double[] y, ref int NumPoints, ref double[] coefs, ref int DegreeN, ref double rsquared, ref int ErrorCode)
		{
			double residual;
			int pt;
			int row;
			int col;
			double[,] matrix;
			int order = DegreeN + 1;
			if (NumPoints < order)
			{
				ErrorCode = 401;
				return;
			}
			double sumsqres;
			double[] xpowsums = new double[2 * DegreeN + 1];
			double[] xysums = new double[DegreeN + 1];
			matrix = new double[order + 1, order + 1];
			double sumyy;
			double[] rhs = new double[order + 1];
			double resvar;
			double totvar;
			double xpow;
			double xval;
			double xypow;
			double yval;
			for (row = 0; row <= 2 * DegreeN; row++)
			{
				xpowsums[row] = 0;
			}
			for (row = 0; row <= DegreeN; row++)
			{
				xysums[row] = 0;
			}
			sumyy = 0;
			for (pt = 1; pt <= NumPoints; pt++)
			{
				xval = x[pt];
				yval = y[pt];
				xpow = 1;
				xpowsums[0] = xpowsums[0] + xpow;
				// Accumulates sums of x^0..x^(2D) and x^0*y..x^D*y in one pass, building each
				// power by repeated multiplication.
				for (row = 1; row <= 2 * DegreeN; row++)
				{
					xpow = xpow * xval;
					xpowsums[row] = xpowsums[row] + xpow;
				}
				xypow = yval;
				xysums[0] = xysums[0] + yval;
				for (row = 1; row <= DegreeN; row++)
				{
					xypow = xypow * xval;
					xysums[row] = xysums[row] + xypow;
				}
				sumyy = sumyy + yval * yval;
			}
			for (row = 1; row <= order; row++)
			{
				for (col = 1; col <= order; col++)
				{
					// The normal equations are laid out highest power first: for DegreeN 2, cell
					// [1,1] holds Σx^4 and [3,3] holds Σx^0, and rhs[1] holds Σx²y. After the
					// solve, rhs[1] is therefore the x^D coefficient, which the next loop stores
					// in coefs[D].
					matrix[row, col] = xpowsums[2 * DegreeN - row - col + 2];
				}
			}
			for (row = 1; row <= order; row++)
			{
				rhs[row] = xysums[DegreeN - row + 1];
			}
			Matsol(ref matrix, ref rhs, ref order);
			for (row = 1; row <= order; row++)
			{
				coefs[order - row] = rhs[row];
			}
			// If every y is equal, totvar is 0 and rsquared becomes NaN or infinite.
			totvar = (sumyy - xysums[0] * xysums[0] / NumPoints) / (NumPoints - 1);
			sumsqres = 0;
			for (pt = 1; pt <= NumPoints; pt++)
			{
				xval = x[pt];
				yval = y[pt];
				// Evaluates the polynomial by Horner's rule, starting from the highest
				// coefficient.
				residual = coefs[DegreeN];
				for (row = DegreeN - 1; row >= 0; row--)
				{
					residual = residual * xval + coefs[row];
				}
				residual = residual - yval;
				sumsqres = sumsqres + residual * residual;
			}
			resvar = sumsqres / (NumPoints - 1);
			rsquared = 1 - resvar / totvar;
		}
		/// <summary>
		/// Solves with the LU factors that MATLUD left in matrix. It applies the recorded row swaps
		/// while substituting forward, then substitutes backward, and leaves the solution in rhs.
		/// </summary>
		private void Matlub(ref double[,] matrix, ref int n, ref int[] index, ref double[] rhs)
		{
			double sum;
			int row;
			int first = 0;
			int col;
			int perm;
			for (row = 1; row <= n; row++)
			{
				perm = index[row];
				sum = rhs[perm];
				rhs[perm] = rhs[row];
				if (first != 0)
				{
					for (col = first; col <= row - 1; col++)
					{
						sum = sum - matrix[row, col] * rhs[col];
					}
				}
				else if (sum != 0)
				{
					// first marks the earliest nonzero entry, so the forward pass skips leading
					// zeros.
					first = row;
				}
				rhs[row] = sum;
			}
			for (row = n; row >= 1; row--)
			{
				sum = rhs[row];
				if (row < n)
				{
					for (col = row + 1; col <= n; col++)
					{
						sum = sum - matrix[row, col] * rhs[col];
					}
				}
				rhs[row] = sum / matrix[row, row];
			}
		}
		/// <summary>
		/// Crout LU decomposition in place on a 1-based n×n matrix, with partial pivoting scaled by
		/// each row's largest magnitude. index[col] records the pivot row chosen for each column,
		/// and parity flips on every row swap.
		/// </summary>
		private void MATLUD(ref double[,] matrix, ref int n, ref int[] index, ref double parity)
		{
			double big;
			double sum;
			double dum;
			int row;
			int imax = default;
			int col;
			int inner;
			double tiny = 1E-20;
			double[] scale = new double[n + 1];
			parity = 1;
			for (row = 1; row <= n; row++)
			{
				big = 0;
				for (col = 1; col <= n; col++)
				{
					if (System.Math.Abs(matrix[row, col]) > big)
					{
						big = System.Math.Abs(matrix[row, col]);
					}
				}
				// A row of all zeros shows a message box and returns before any factoring.
				if (big == 0)
				{
					Interaction.MsgBox("Singular Matrix.", MsgBoxStyle.OkOnly, null);
					return;
				}
				scale[row] = 1 / big;
			}
			for (col = 1; col <= n; col++)
			{
				if (col > 1)
				{
					for (row = 1; row <= col - 1; row++)
					{
						sum = matrix[row, col];
						if (row > 1)
						{
							for (inner = 1; inner <= row - 1; inner++)
							{
								sum = sum - matrix[row, inner] * matrix[inner, col];
							}
							matrix[row, col] = sum;
						}
					}
				}
				big = 0;
				for (row = col; row <= n; row++)
				{
					sum = matrix[row, col];
					if (col > 1)
					{
						for (inner = 1; inner <= col - 1; inner++)
						{
							sum = sum - matrix[row, inner] * matrix[inner, col];
						}
						matrix[row, col] = sum;
					}
					// The pivot is the row with the largest scaled magnitude; the >= comparison
					// lets a later row win a tie.
					dum = scale[row] * System.Math.Abs(sum);
					if (dum >= big)
					{
						imax = row;
						big = dum;
					}
				}
				if (col != imax)
				{
					for (inner = 1; inner <= n; inner++)
					{
						dum = matrix[imax, inner];
						matrix[imax, inner] = matrix[col, inner];
						matrix[col, inner] = dum;
					}
					parity = -parity;
					scale[imax] = scale[col];
				}
				index[col] = imax;
				if (col != n)
				{
					// A zero pivot is replaced by 1E-20 so the following divisions stay finite.
					if (matrix[col, col] == 0)
					{
						matrix[col, col] = tiny;
					}
					dum = 1 / matrix[col, col];
					for (row = col + 1; row <= n; row++)
					{
						matrix[row, col] = matrix[row, col] * dum;
					}
				}
			}
			if (matrix[n, n] == 0)
			{
				matrix[n, n] = tiny;
			}
		}
		/// <summary>
		/// Solves matrix·x = rhs: matrix is overwritten with its LU factors and rhs with the
		/// solution.
		/// </summary>
		private void Matsol(ref double[,] matrix, ref double[] rhs, ref int n)
		{
			double parity = default;
			int[] index = new int[n + 1];
			MATLUD(ref matrix, ref n, ref index, ref parity);
			Matlub(ref matrix, ref n, ref index, ref rhs);
		}
		/// <summary>
		/// Fits a straight line to the first 2*filter_width points. If it fits well (rsq &gt; 0.9)
		/// and the slope passes both stddev tests, it walks forward to the first two-step rise.
		/// earliest_occupied becomes that location, but never less than filter_width. The last
		/// 2*filter_width points get the same treatment to set latest_occupied.
		/// </summary>
		private void LoseEnds(ref int latest_occupied, ref int earliest_occupied, ref int evalpts)
		{
			double fitsd = default;
			double[] xvals;
			double[] yvals;
			int loc;
			int idx;
			double intercept = default;
			double slope = default;
			double rsq = default;
			Statistics[] stats = new Statistics[2];
			xvals = new double[2 * filter_width + 1];
			yvals = new double[2 * filter_width + 1];
			string message;
			for (loc = 1; loc <= 2 * filter_width; loc++)
			{
				xvals[loc] = loc;
				yvals[loc] = Amp[loc];
			}
			// Seeds the extremes so StatMe's strict comparisons capture the real minimum and
			// maximum.
			stats[1].count = 2 * filter_width;
			stats[1].segBegin = 1;
			stats[1].segEnd = stats[1].count;
			stats[1].maximum = -1E+25;
			stats[1].minimum = 1E+25;
			int statIndex = 1;
			StatMe(ref yvals, ref stats, ref stats[1].segBegin, ref stats[1].segEnd, ref statIndex, ref stats[1].count);
			LSF(ref xvals, ref yvals, ref stats[1].count, ref intercept, ref slope, ref rsq, ref fitsd);
			loc = 1;
			if (rsq > 0.9 && slope < stats[1].stddev && System.Math.Abs(slope) > stats[1].stddev / stats[1].count)
			{
				for (loc = 1; loc <= maxCount - 3; loc++)
				{
					if (Amp[loc + 1] > Amp[loc] && Amp[loc + 2] > Amp[loc + 1])
					{
						break;
					}
				}
			}
			// Example: with filter_width 5, a rise found at location 3 still gives
			// earliest_occupied 5; if the loop never breaks, loc ends at maxCount-2.
			if (loc > filter_width)
			{
				earliest_occupied = loc;
			}
			else
			{
				earliest_occupied = filter_width;
			}
			// A fresh array clears the previous statistics; xvals and yvals are reused, and this
			// time x holds actual series locations.
			stats = new Statistics[2];
			idx = 0;
			for (loc = maxCount - 2 * filter_width + 1; loc <= maxCount; loc++)
			{
				idx = idx + 1;
				xvals[idx] = loc;
				yvals[idx] = Amp[loc];
			}
			stats[1].count = 2 * filter_width;
			stats[1].segBegin = 1;
			stats[1].segEnd = stats[1].count;
			stats[1].maximum = -1E+25;
			stats[1].minimum = 1E+25;
			statIndex = 1;
			StatMe(ref yvals, ref stats, ref stats[1].segBegin, ref stats[1].segEnd, ref statIndex, ref stats[1].count);
			LSF(ref xvals, ref yvals, ref stats[1].count, ref intercept, ref slope, ref rsq, ref fitsd);
			loc = maxCount;
			if (rsq > 0.9 && slope > stats[1].stddev / stats[1].count)
			{
				// Walks backwards to the first point where the amplitude rises twice going toward
				// the front.
				for (loc = maxCount; loc >= 3; loc--)
				{
					if (Amp[loc - 1] > Amp[loc] && Amp[loc - 2] > Amp[loc - 1])
					{
						break;
					}
				}
			}
			// Example: with maxCount 100 and filter_width 5, a break at 97 is within 5 of the end,
			// so latest_occupied becomes 95.
			if (maxCount - loc > filter_width)
			{
				latest_occupied = loc;
			}
			else
			{
				latest_occupied = maxCount - filter_width;
			}
			int removed = 0;
			// Scans only the last evalpts+1 slots of ptrcpy. A zero entry is treated as already
			// removed, and each cleared location is also flagged in Zeroed_Out.
			for (idx = maxCount - evalpts; idx <= maxCount; idx++)
			{
				if (ptrcpy[idx] > 0 && (ptrcpy[idx] <= earliest_occupied || ptrcpy[idx] >= latest_occupied))
				{
					Zeroed_Out[ptrcpy[idx]] = true;
					srtcpy[idx] = 0;
					ptrcpy[idx] = 0;
					removed = removed + 1;
				}
			}
			if (gotdebug)
			{
				string[] parts = new string[8];
				parts[0] = "LoseEnds   removed: ";
				parts[1] = Conversions.ToString(removed);
				parts[2] = "  points;  LO_range:  1: ";
				parts[3] = Conversions.ToString(earliest_occupied);
				parts[4] = "  HIrange:  ";
				parts[5] = Conversions.ToString(latest_occupied);
				parts[6] = " : ";
				parts[7] = Conversions.ToString(maxCount);
				message = string.Concat(parts);
				DebugWrite(1, message);
			}
		}
		/// <summary>
		/// Grows a banned range from time_ptr toward the nearer end of the series and clears
		/// matching entries in the last evalpts+1 slots of ptrcpy and srtcpy, without setting
		/// Zeroed_Out. It then appends the range to bannedlist. When time_ptr lies between
		/// minapexloc and maxapexloc, the range stays 0..0 and removes nothing, but it is still
		/// recorded.
		/// </summary>
		private void RemoveEnd(ref int time_ptr, ref MsMSIntBanned[] bannedlist, ref int bannedcount, ref int latest_occupied, ref int earliest_occupied, ref int evalpts)
		{
			// The full-list check keeps bannedcount at or below the upper bound after it is
			// incremented.
			if (bannedcount >= Information.UBound(bannedlist, 1))
			{
				return;
			}
			int rearlimit;
			// rearlimit is the larger of latest_occupied+1 and maxapexloc, and frontlimit is the
			// smaller of earliest_occupied-1 and minapexloc. This keeps both walks out of the apex
			// span.
			if (latest_occupied + 1 > maxapexloc)
			{
				rearlimit = latest_occupied + 1;
			}
			else
			{
				rearlimit = maxapexloc;
			}
			int banend = default;
			int loc;
			int frontlimit;
			if (earliest_occupied - 1 < minapexloc)
			{
				frontlimit = earliest_occupied - 1;
			}
			else
			{
				frontlimit = minapexloc;
			}
			int banstart = default;
			string message;
			int removed;
			if (time_ptr > maxapexloc)
			{
				banend = time_ptr;
				banstart = banend;
				for (loc = maxCount - 1; loc >= rearlimit; loc--)
				{
					// Non-short-circuit & binds tighter than |, so a point passes if it rises
					// through loc toward the end or if its DMF sum exceeds sd. banstart takes the
					// lowest location reached before the first failure.
					if (!(Amp[loc + 1] > Amp[loc] & Amp[loc] > Amp[loc - 1] | DMF(ref loc) > sd))
					{
						break;
					}
					banstart = loc;
				}
			}
			else if (time_ptr < minapexloc)
			{
				banstart = time_ptr;
				banend = banstart;
				for (loc = 2; loc <= frontlimit; loc++)
				{
					// Mirror of the rear test: a point passes if it falls through loc going
					// forward or if its DMF sum exceeds sd. banend takes the highest location
					// reached.
					if (!(Amp[loc] > Amp[loc + 1] & Amp[loc - 1] > Amp[loc] | DMF(ref loc) > sd))
					{
						break;
					}
					banend = loc;
				}
			}
			removed = 0;
			for (loc = maxCount - evalpts; loc <= maxCount; loc++)
			{
				if (ptrcpy[loc] >= banstart & ptrcpy[loc] <= banend & ptrcpy[loc] > 0)
				{
					srtcpy[loc] = 0;
					ptrcpy[loc] = 0;
					removed = removed + 1;
				}
			}
			bannedcount = bannedcount + 1;
			bannedlist[bannedcount].banstart = banstart;
			bannedlist[bannedcount].banend = banend;
			if (gotdebug)
			{
				string[] parts = new string[6];
				parts[0] = "RemoveEnd   removed: ";
				parts[1] = Conversions.ToString(removed);
				parts[2] = "  points    range: ";
				parts[3] = Conversions.ToString(banstart);
				parts[4] = " : ";
				parts[5] = Conversions.ToString(banend);
				message = string.Concat(parts);
				DebugWrite(1, message);
			}
		}

		/// <summary>
		/// Returns the index of the first largest element. Scanning starts at index 1 unless the
		/// lower bound is above 0, so element 0 of an ordinary C# array is ignored, and a
		/// one-element array throws.
		/// </summary>
		public static int Maxloc(double[] A)
		{
			int idx;
			int loc = 1;
			if (Information.LBound(A, 1) > 0)
			{
				loc = Information.LBound(A, 1);
			}
			double best = A[loc];
			int start = loc;
			int upper = Information.UBound(A, 1);
			for (idx = start; idx <= upper; idx++)
			{
				if (A[idx] > best)
				{
					best = A[idx];
					loc = idx;
				}
			}
			return loc;
		}

		public static double Maxval(double[] A)
		{
			int idx;
			int start = 1;
			if (Information.LBound(A, 1) > 0)
			{
				start = Information.LBound(A, 1);
			}
			double best = A[start];
			int upper = Information.UBound(A, 1);
			for (idx = start; idx <= upper; idx++)
			{
				if (A[idx] > best)
				{
					best = A[idx];
				}
			}
			return best;
		}

		public static int Minloc(double[] A)
		{
			int idx;
			int loc = 1;
			if (Information.LBound(A, 1) > 0)
			{
				loc = Information.LBound(A, 1);
			}
			double best = A[loc];
			int start = loc;
			int upper = Information.UBound(A, 1);
			for (idx = start; idx <= upper; idx++)
			{
				if (A[idx] < best)
				{
					best = A[idx];
					loc = idx;
				}
			}
			return loc;
		}

		public static double Minval(double[] A)
		{
			int idx;
			int start = 1;
			if (Information.LBound(A, 1) > 0)
			{
				start = Information.LBound(A, 1);
			}
			double best = A[start];
			int upper = Information.UBound(A, 1);
			for (idx = start; idx <= upper; idx++)
			{
				if (A[idx] < best)
				{
					best = A[idx];
				}
			}
			return best;
		}

		/// <summary>
		/// Unlike Maxloc, this starts at the lower bound itself, so element 0 is included; ties
		/// keep the first index.
		/// </summary>
		public static int Maxiloc(int[] A)
		{
			int idx;
			int loc = Information.LBound(A, 1);
			int best = A[Information.LBound(A, 1)];
			int start = Information.LBound(A, 1);
			int upper = Information.UBound(A, 1);
			for (idx = start; idx <= upper; idx++)
			{
				if (A[idx] > best)
				{
					best = A[idx];
					loc = idx;
				}
			}
			return loc;
		}

		/// <summary>
		/// Also starts at the lower bound, so element 0 is included.
		/// </summary>
		public static int Maxival(int[] A)
		{
			int idx;
			int best = A[Information.LBound(A, 1)];
			int start = Information.LBound(A, 1);
			int upper = Information.UBound(A, 1);
			for (idx = start; idx <= upper; idx++)
			{
				if (A[idx] > best)
				{
					best = A[idx];
				}
			}
			return best;
		}

		/// <summary>
		/// Like Minloc, starts at index 1 for ordinary arrays and keeps the first index on ties.
		/// </summary>
		public static int Miniloc(int[] A)
		{
			int idx;
			int loc = 1;
			if (Information.LBound(A, 1) > 0)
			{
				loc = Information.LBound(A, 1);
			}
			int best = A[loc];
			int start = loc;
			int upper = Information.UBound(A, 1);
			for (idx = start; idx <= upper; idx++)
			{
				if (A[idx] < best)
				{
					best = A[idx];
					loc = idx;
				}
			}
			return loc;
		}

		public static int Minival(int[] A)
		{
			int idx;
			int start = 1;
			if (Information.LBound(A, 1) > 0)
			{
				start = Information.LBound(A, 1);
			}
			int best = A[start];
			int upper = Information.UBound(A, 1);
			for (idx = start; idx <= upper; idx++)
			{
				if (A[idx] < best)
				{
					best = A[idx];
				}
			}
			return best;
		}
	}
}
