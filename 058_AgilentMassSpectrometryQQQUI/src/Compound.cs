/*
 * Builds string keys by appending to the name the precursor and product ion values times 20 and
 * the retention time times 60, each truncated toward zero to an int.
 */
namespace Agilent.MassSpectrometry.QQQ.UI
{
	class Compound
	{
		public Compound()
		{
			
		}

		public static string HashString(string compName, double preIon, double proIon, double retentionTime)
		{
			// Digits are joined with no separator, e.g. "A", 100.07, 50.0, 2.5 gives "A" + "2001"
			// + "1000" + "150" = "A20011000150".
			return compName + ((int)(preIon * 20)) + ((int)(proIon * 20)) + ((int)(retentionTime * 60));
		}

		public static string HashString(string compName, double preIon, double proIon)
		{
			return compName + ((int)(preIon * 20)) + ((int)(proIon * 20));
		}

		public static string HashString( double preIon, double proIon)
		{
			int id = (int)(preIon * 20);
			return "" + id + ((int)(proIon * 20));
		}
	}
}
