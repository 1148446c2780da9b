namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// The chemical data dictionary its users share: loaded from the customer home on first use.
  /// </summary>
  public static class ChemDataDictionaryStore
  {
    private static readonly object sync = new object();
    private static IChemDataDictionary dictionary;

    public static IChemDataDictionary Dictionary
    {
      get
      {
        lock (sync)
        {
          if (dictionary == null)
            dictionary = new ChemDataDictionary();
          return dictionary;
        }
      }
    }
  }
}
