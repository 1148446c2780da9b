// Stand-in for the data-analysis core libraries (outside code): the amino-acid residues (one-letter symbols).
namespace Biochemistry
{
    public class AminoAcids : SuperAtomSet
    {
        public AminoAcids()
        {
            Add("G", "C2H3NO"); Add("A", "C3H5NO"); Add("S", "C3H5NO2"); Add("P", "C5H7NO"); Add("V", "C5H9NO");
            Add("T", "C4H7NO2"); Add("C", "C3H5NOS"); Add("L", "C6H11NO"); Add("I", "C6H11NO"); Add("N", "C4H6N2O2");
            Add("D", "C4H5NO3"); Add("Q", "C5H8N2O2"); Add("K", "C6H12N2O"); Add("E", "C5H7NO3"); Add("M", "C5H9NOS");
            Add("H", "C6H7N3O"); Add("F", "C9H9NO"); Add("R", "C6H12N4O"); Add("Y", "C9H9NO2"); Add("W", "C11H10N2O");
        }
    }
}
