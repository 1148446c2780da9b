// Stand-in for the data-analysis core libraries (outside code): the RNA nucleotide residues (monophosphates less water).
namespace Biochemistry
{
    public class Ribonucleotides : SuperAtomSet
    {
        public Ribonucleotides()
        {
            Add("A", "C10H12N5O6P"); Add("C", "C9H12N3O7P"); Add("G", "C10H12N5O7P"); Add("U", "C9H11N2O8P");
        }
    }
}
