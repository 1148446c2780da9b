/*
 * Holds static dwell coefficients for ms1 and ms2, each with an upward and a downward offset and
 * gain. Load fills them from the hardware parameter XML file, and Calculate turns the mass changes
 * of both into a dwell value. Until Load succeeds, Calculate uses offset 3500 and gain 0 for every
 * direction.
 */
using System;
using System.Globalization;
using System.Xml;

namespace Agilent.MassSpectrometry.QQQ.UI
{
	class QQQMADLY
	{
		static QUAD_MADLY_COEFF ms1 = new QUAD_MADLY_COEFF();
		static QUAD_MADLY_COEFF ms2 = new QUAD_MADLY_COEFF();

		class MADLY_COEFF
		{
			/// <summary>
			/// Default offset; with gain 0 every jump costs 3500, which Calculate returns as 3.5.
			/// </summary>
			public double offset = 3500;
			public double gain;
		}
		class QUAD_MADLY_COEFF
		{
			public MADLY_COEFF up = new MADLY_COEFF();
			public MADLY_COEFF down = new MADLY_COEFF();
		}

		public static void Load()
		{
			try
			{
				string filepath = MSEnvironment.GetHWParamFilePath();
				// An empty path leaves the current coefficients untouched.
				if (filepath.Length <= 0)
				{
					return;
				}
				XmlDocument doc = new XmlDocument();
				doc.Load(filepath);

				// GetNodeInt returns -1 for a missing or non-integer node, so the load stops early
				// with the previous values kept.
				double up_offset = XmlHelper.GetNodeInt(doc, @"//QQQHWParams/MADLY/ms1/upwards/offset");
				if (up_offset < Double.Epsilon)
				{
					return;
				}

				ms1.up.offset 	= XmlHelper.GetNodeInt(doc, @"//QQQHWParams/MADLY/ms1/upwards/offset");
				ms1.up.gain 	= GetNodeDouble(doc, @"//QQQHWParams/MADLY/ms1/upwards/gain");
				ms1.down.offset = XmlHelper.GetNodeInt(doc, @"//QQQHWParams/MADLY/ms1/downwards/offset");
				ms1.down.gain 	= GetNodeDouble(doc, @"//QQQHWParams/MADLY/ms1/downwards/gain");

				ms2.up.offset 	= XmlHelper.GetNodeInt(doc, @"//QQQHWParams/MADLY/ms2/upwards/offset");
				ms2.up.gain 	= GetNodeDouble(doc, @"//QQQHWParams/MADLY/ms2/upwards/gain");
				ms2.down.offset = XmlHelper.GetNodeInt(doc, @"//QQQHWParams/MADLY/ms2/downwards/offset");
				ms2.down.gain 	= GetNodeDouble(doc, @"//QQQHWParams/MADLY/ms2/downwards/gain");
			}
			catch 
			{
				// Any exception, for example an unreadable file or bad XML, resets all eight
				// values, overwriting any already assigned in the try block.
				ms1.up.offset = 3500;
				ms1.up.gain = 0;
				ms1.down.offset = 3500;
				ms1.down.gain = 0;

				ms2.up.offset = 3500;
				ms2.up.gain = 0;
				ms2.down.offset = 3500;
				ms2.down.gain = 0;
			}
			return;
		}

		private static double GetNodeDouble(XmlDocument doc, string xpath)
		{
			XmlNode node = doc.SelectSingleNode(xpath);
			double value;
			// A missing node or text that is not an invariant-culture float gives 0, leaving only
			// the offset.
			if (node == null || !Double.TryParse(node.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				return 0;
			}
			return value;
		}

		/// <summary>
		/// Each quadrupole's dwell is offset plus gain times the size of its mass change; the
		/// larger of the two is returned divided by 1000.
		/// </summary>
		public static double Calculate(double ms1From, double ms1To, double ms2From, double ms2To)
		{
			double dwellBeforeDeltaMass,
				dwellAfterDeltaMass;

			//Calculate the delta mass 
			double ms1Delta = ms1To - ms1From;
			double ms2Delta = ms2To - ms2From;

			// For a downward move the delta is negative, so subtracting gain times delta adds
			// time: offset 3500, gain 2, delta -100 gives 3700.
			if (Math.Abs(ms1Delta) < Double.Epsilon)
			{
				dwellBeforeDeltaMass = 0.0;
			}
			else if (ms1Delta < 0.0)
			{
				//Negative delta, madly downwards...
				dwellBeforeDeltaMass = ms1.down.offset - (ms1.down.gain * ms1Delta);
			}
			else
			{
				//Positive delta, madly upwards...
				dwellBeforeDeltaMass = ms1.up.offset + (ms1.up.gain * ms1Delta);
			}

			// When both deltas are zero this check fails and the upward branch runs, so no change
			// at all still returns ms2.up.offset / 1000, e.g. 3.5 with defaults.
			if (Math.Abs(ms2Delta) < Double.Epsilon && Math.Abs(ms1Delta) > Double.Epsilon)
			{
				//MS2 No change, MS1 did change
				dwellAfterDeltaMass = 0;
			}
			else if (ms2Delta < 0.0)
			{
				//Negative delta, madly downwards...
				dwellAfterDeltaMass = ms2.down.offset - (ms2.down.gain * ms2Delta);
			}
			else
			{
				//Positive delta, madly upwards...
				dwellAfterDeltaMass = ms2.up.offset + (ms2.up.gain * ms2Delta);
			}

			//Return the greater... (dividing by 1000 to convert from
			//microseconds to milliseconds)...
			return Math.Max(dwellBeforeDeltaMass, dwellAfterDeltaMass) / 1000.0;
		}
	}
}
