namespace Agilent.ProteinTools.PeptideServer
{
    /// <summary>
    /// The peptide server's match manager contract, as PeptideMatch implements it. No caller reaches
    /// PeptideMatch through it, so it names no member.
    /// </summary>
    public interface IMatchMgr
    {
    }
}
