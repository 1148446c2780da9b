/*
 * Keeps a chemistry dictionary as ADO.NET DataSets. It covers elements, isotopes, amino acids,
 * modifications, links, reagents, adducts, nucleotides and related lists. A preset set and a
 * custom set of user-defined entries are read from XML under the customer home folder, and a
 * merged set lays the custom rows over the preset rows by primary key. LoadDataDictionary must run
 * first (the default constructor calls it); the lookup, add, modify, delete and validate methods
 * then work on the merged set. SaveCustomDataDictionary copies the user-defined link, reagent and
 * modification rows into a fresh custom set and writes it out. A formula path turns strings such
 * as C3H5NO into element counts, checks each symbol against ElementTable and sums isotope-based
 * masses, which the modification and link getters use for delta masses.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
  #region                         USINGS
  using System;
  using System.IO;
  using System.Diagnostics;
  using System.Collections;
  using System.Data;
  using System.Collections.Generic;
  using System.Reflection;

  #endregion

  /// <summary>
  /// Chemical Data Dictionary Class which contains the methods
  /// to create, load and save the preset and custom data dictionaries
  /// </summary>
  public class ChemDataDictionary : IChemDataDictionary
  {
    #region inner class declarations
    /// <summary>
    /// Set only by CreatePresetDataDictionary, which fills it with sample rows and writes it to a
    /// _test file; no lookup reads it.
    /// </summary>
    private DataSet createdPresetDataSet;
    /// <summary>
    /// The preset dictionary exactly as LoadDataDictionary read it from disk. It is the base that
    /// mergedDataSet is copied from, and SavePresetDataDictionary writes it back out.
    /// </summary>
    private DataSet presetDataSet;
    /// <summary>
    /// User-defined entries only. LoadDataDictionary reads it from the custom XML, or creates it
    /// empty when that file is missing. SaveCustomDataDictionary rebuilds it from the user-defined
    /// rows of the merged set before writing it.
    /// </summary>
    private DataSet customDataSet;
    /// <summary>
    /// Copy of the preset set with the custom rows merged over it by primary key. Lookups, Add,
    /// Modify and Delete methods, validators and the mass calculations all work on this set. It is
    /// null until a load or a copy has filled it.
    /// </summary>
    private DataSet mergedDataSet;
    /// <summary>
    /// Cached references to tables of mergedDataSet, re-pointed after each load, copy-construction
    /// and custom save. Several getters also reassign their own field from mergedDataSet before
    /// use, so on those paths the field matches the current set.
    /// </summary>
    private DataTable mergedIsotopeTable;
    private DataTable mergedElementTable;
    private DataTable mergedAminoAcidTable;
    private DataTable mergedModAATable;
    private DataTable mergedModificationTable;
    private DataTable mergedLinkTable;
    private DataTable mergedReagentTable;
    private DataTable mergedAdductTable;
    private DataTable mergedFmocTable;
    private DataTable mergedTbocTable;
    private DataTable mergedDNAMutationTable;
    private DataTable mergedSampleArtifactsTable;
    private DataTable mergedProteinModificationTable;
    private DataTable mergedPredictedModificationMaxLimitTable;
    private DataTable mergedNucleotideTable;
    private DataTable mergedRNANucleotideTable;

    /// <summary>
    /// The last constraints built by BuildForeignKeyConstraints. Every call overwrites all four, so
    /// they belong to whichever DataSet was passed most recently.
    /// </summary>
    private ForeignKeyConstraint fkcElemtoIsotope;
    private ForeignKeyConstraint fkcAAtoModAA;
    private ForeignKeyConstraint fkcModtoModAA;
    private ForeignKeyConstraint fkcAAtoLink1;

    /// <summary>
    /// The last relations built by BuildTableRelationships, overwritten on each call. GetModsOfAA
    /// finds its relation by the name rAAtoModAA in the merged set rather than through these
    /// fields.
    /// </summary>
    private DataRelation drElemtoIsotope;
    private DataRelation drAAtoModAA;
    private DataRelation drModtoModAA;
    private DataRelation drAAtoLink1;
    #endregion

    #region internal DataProperty
    /// <summary>
    /// This property stores the combined DataDictionary
    /// </summary>
    public DataSet DDMergedDataSet
    {
      // Hands back the live merged DataSet, not a copy, so a caller who edits it edits the
      // dictionary itself. Before LoadDataDictionary or a copy has run, the result is null.
      get
      {
        Trace.WriteLineIf(ts.TraceInfo, "in DDMergedDataSet");

        return mergedDataSet;
      }
    }

    /// <summary>
    /// This property stores the combined DataDictionary
    /// </summary>
    public DataSet DDMergedCustomDataSet
    {
      // Hands back the live custom DataSet. LoadDataDictionary and SaveCustomDataDictionary each
      // put a new object in this field, so a reference taken earlier can point to a set the
      // dictionary no longer uses.
      get
      {
        Trace.WriteLineIf(ts.TraceInfo, "in customDataSet");

        return customDataSet;
      }
    }

    #endregion

    /// <summary>
    /// Folder and file stems relative to CustomerHomePath. Load and save insert a version folder
    /// and a separator after the folder and add .xsd or .xml, for example
    /// ChemicalDataDictionary\custom\B.06.00\datadictionarycustom_peptide.xml. The folder parts use
    /// a literal backslash, while the separator before the stem is Path.DirectorySeparatorChar.
    /// </summary>
    string presetDDPath = @"ChemicalDataDictionary\preset\";
    string customDDPath = @"ChemicalDataDictionary\custom\";
    string presetDDFile = "datadictionarypreset_peptide";
    string customDDFile = "datadictionarycustom_peptide";

    // Dictionary contains only one layer of Itype Modification objects, than is, Modification object
    Dictionary<string, Modification> _modificationCache = null;

    #region constructor
    /// <summary>
    /// Constructor for the Chemical DataDictionary Class
    /// </summary>
    public ChemDataDictionary()
    {
      // The constructor loads the dictionary so a new instance is ready for lookups. Any failure
      // is traced and rethrown, so no half-built instance reaches the caller.
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        // On a fresh instance mergedDataSet is still null, so this branch runs and
        // LoadDataDictionary reads the preset and custom files.
        if (null == DDMergedDataSet)
        {
          Trace.WriteLineIf(ts.TraceInfo, "DDMergedDataSet is null");
          LoadDataDictionary();
        }
      }
      catch
      {
        Trace.WriteLineIf(ts.TraceError, "ChemDataDictionary constructor failed");
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
      return;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    public ChemDataDictionary(ChemDataDictionary source)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        // DataSet.Copy duplicates schema and rows, so later edits to this instance and to the
        // source do not reach each other. The source must already hold its merged, custom and
        // preset sets, since each one is dereferenced here.
        mergedDataSet = source.GetDataDictionary().Copy() as DataSet;

        customDataSet = source.customDataSet.Copy() as DataSet;

        presetDataSet = source.presetDataSet.Copy() as DataSet;

        // The table fields are re-pointed at the copied tables; a table name that the copied set
        // lacks leaves its field null.
        mergedIsotopeTable = mergedDataSet.Tables["IsotopeTable"];
        mergedElementTable = mergedDataSet.Tables["ElementTable"];
        mergedAminoAcidTable = mergedDataSet.Tables["AminoAcidTable"];
        mergedModAATable = mergedDataSet.Tables["ModAATable"];
        mergedModificationTable = mergedDataSet.Tables["ModificationTable"];
        mergedLinkTable = mergedDataSet.Tables["LinkTable"];
        mergedReagentTable = mergedDataSet.Tables["ReagentTable"];
        mergedAdductTable = mergedDataSet.Tables["AdductTable"];
        mergedFmocTable = mergedDataSet.Tables["FmocProtectingGroupTable"];
        mergedTbocTable = mergedDataSet.Tables["tBocProtectingGroupTable"];
        mergedDNAMutationTable = mergedDataSet.Tables["DNAMutationTable"];
        mergedSampleArtifactsTable = mergedDataSet.Tables["SampleArtifactsTable"];
        mergedProteinModificationTable = mergedDataSet.Tables["IntactProteinModificationTable"];
        mergedPredictedModificationMaxLimitTable = mergedDataSet.Tables["mergedPredictedModificationMaxLimitTable"];
        mergedNucleotideTable = mergedDataSet.Tables["NucleotideTable"];
        mergedRNANucleotideTable = mergedDataSet.Tables["RNANucleotideTable"];
      }
      catch
      {
        Trace.WriteLineIf(ts.TraceError, "ChemDataDictionary copy constructor failed");
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }

      return;
    }
    #endregion


    #region internal DataMethod



    public static string CustomerHomePath
    {
      get
      {
        // Each read asks CoreUtilities for the home folder again and appends one separator, so
        // relative paths such as presetDDPath can be concatenated straight onto the result.
        string homePath = CoreUtilities.GetCustomerHomePath();
        homePath += Path.DirectorySeparatorChar;
        return homePath;
      }
    }

    #endregion

    #region IChemDataDictionary Members
    /// <summary>
    /// CreatePresetDataDictionary
    /// </summary>
    public void CreatePresetDataDictionary()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        // Builds a small sample dictionary of eight related tables, with one or two rows in each,
        // and writes it to disk. The file name carries a _test suffix, so it never overwrites the
        // preset file that LoadDataDictionary reads.
        createdPresetDataSet = new DataSet("DataDictionary");
        DataTable isotopeTable = createdPresetDataSet.Tables.Add("IsotopeTable");
        DataTable elementTable = createdPresetDataSet.Tables.Add("ElementTable");
        DataTable aminoAcidTable = createdPresetDataSet.Tables.Add("AminoAcidTable");
        DataTable modAATable = createdPresetDataSet.Tables.Add("ModAATable");
        DataTable modificationTable = createdPresetDataSet.Tables.Add("ModificationTable");
        DataTable linkTable = createdPresetDataSet.Tables.Add("LinkTable");
        DataTable reagentTable = createdPresetDataSet.Tables.Add("ReagentTable");
        DataTable adductTable = createdPresetDataSet.Tables.Add("AdductTable");

        // create schema for all the tables
        // instantiate a DataColumn
        DataColumn dc1 = new DataColumn("IsotopeName", typeof(System.String));
        dc1.AllowDBNull = false;
        isotopeTable.Columns.Add(dc1);

        DataColumn dc2 = new DataColumn("MoleFraction", typeof(double));
        dc2.AllowDBNull = false;
        isotopeTable.Columns.Add(dc2);

        // IsotopeTable's primary key is the pair of name and mole fraction. The same isotope name
        // may occur in two rows when their fractions differ, and both key columns reject null.
        isotopeTable.PrimaryKey = new DataColumn[] { dc1, dc2 };

        // ElementSymbol ties each isotope to ElementTable through the constraint and relation
        // added at the end. The column is named type here, but the rows below set Type; the
        // assignment still works because DataColumnCollection falls back to a case-insensitive
        // name match.
        isotopeTable.Columns.Add("ElementSymbol", typeof(System.String));
        isotopeTable.Columns.Add("AtomicMass", typeof(double));
        isotopeTable.Columns.Add("type", typeof(System.Int32));

        // build the Element table
        DataColumn dcElement1 = new DataColumn("ElementSymbol", typeof(System.String));
        // ElementSymbol is the key that GetElement, ValidateElement and the formula checks pass to
        // Find, and it is the parent column for IsotopeTable.
        dcElement1.AllowDBNull = false;
        elementTable.Columns.Add(dcElement1);
        elementTable.PrimaryKey = new DataColumn[] { dcElement1 };

        elementTable.Columns.Add("ElementName", typeof(System.String));
        elementTable.Columns.Add("type", typeof(System.Int32));

        // build the AminoAcid table
        DataColumn dcAmidAcid1 = new DataColumn("SymbolSingleLetter", typeof(System.String));
        // SymbolSingleLetter is unique and is the primary key. It is the parent column for both
        // ModAATable and LinkTable, and sequence validation looks each residue up by it.
        dcAmidAcid1.Unique = true;
        dcAmidAcid1.AllowDBNull = false;
        aminoAcidTable.Columns.Add(dcAmidAcid1);
        aminoAcidTable.PrimaryKey = new DataColumn[] { dcAmidAcid1 };

        aminoAcidTable.Columns.Add("SymbolThreeLetter", typeof(System.String));
        aminoAcidTable.Columns.Add("AAName", typeof(System.String));
        aminoAcidTable.Columns.Add("ResFormula", typeof(System.String));
        aminoAcidTable.Columns.Add("Type", typeof(System.Int32));

        // buile the modAA table
        DataColumn dcModAA1 = new DataColumn("ModName", typeof(System.String));
        // ModAATable holds one row per modification and residue pair. Its two-column key is what
        // the Find calls with a two-value array elsewhere rely on, and it lets one modification
        // apply to several residues.
        dcModAA1.AllowDBNull = false;
        modAATable.Columns.Add(dcModAA1);

        DataColumn dcModAA2 = new DataColumn("AASymbolSingleLetter", typeof(System.String));
        dcModAA2.AllowDBNull = false;
        modAATable.Columns.Add(dcModAA2);

        modAATable.PrimaryKey = new DataColumn[] { dcModAA1, dcModAA2 };

        // build the Modification table
        DataColumn dcMod1 = new DataColumn("ModName", typeof(System.String));
        // ModName is the parent column of ModAATable. Loss and gain formulas are stored as element
        // strings, and ComputeDeltaMass turns them into masses when a modification is read.
        dcMod1.Unique = true;
        dcMod1.AllowDBNull = false;
        modificationTable.Columns.Add(dcMod1);
        modificationTable.PrimaryKey = new DataColumn[] { dcMod1 };

        modificationTable.Columns.Add("LossFormula", typeof(System.String));
        modificationTable.Columns.Add("GainFormula", typeof(System.String));
        modificationTable.Columns.Add("Type", typeof(System.Int32));

        // build the Links
        DataColumn dcLink1 = new DataColumn("LinkName", typeof(System.String));
        // AASymbolSingleLetter1 becomes the child column of rAAtoLink1, so each link row must name
        // an amino acid that exists.
        dcLink1.Unique = true;
        dcLink1.AllowDBNull = false;
        linkTable.Columns.Add(dcLink1);
        linkTable.PrimaryKey = new DataColumn[] { dcLink1 };

        linkTable.Columns.Add("LossFormula", typeof(System.String));
        linkTable.Columns.Add("GainFormula", typeof(System.String));
        linkTable.Columns.Add("AASymbolSingleLetter1", typeof(System.String));
        linkTable.Columns.Add("Type", typeof(System.Int32));

        // build the Reagents
        DataColumn dcReagent1 = new DataColumn("ReagentName", typeof(System.String));
        // Each reagent carries a cleavage pattern and the formulas gained or lost at the new N and
        // C ends, keyed by a unique reagent name.
        dcReagent1.Unique = true;
        dcReagent1.AllowDBNull = false;
        reagentTable.Columns.Add(dcReagent1);
        reagentTable.PrimaryKey = new DataColumn[] { dcReagent1 };

        reagentTable.Columns.Add("CleaveRule", typeof(System.String));
        reagentTable.Columns.Add("NGainFormula", typeof(System.String));
        reagentTable.Columns.Add("CGainFormula", typeof(System.String));
        reagentTable.Columns.Add("NLossFormula", typeof(System.String));
        reagentTable.Columns.Add("CLossFormula", typeof(System.String));
        reagentTable.Columns.Add("Type", typeof(System.Int32));

        // build the Adducts
        DataColumn dcAdduct1 = new DataColumn("AdductName", typeof(System.String));
        // Adducts are keyed by name and carry a formula, with polarity and charge stored as
        // integers.
        dcAdduct1.Unique = true;
        dcAdduct1.AllowDBNull = false;
        adductTable.Columns.Add(dcAdduct1);
        adductTable.PrimaryKey = new DataColumn[] { dcAdduct1 };

        adductTable.Columns.Add("Formula", typeof(System.String));
        adductTable.Columns.Add("Polarity", typeof(System.Int32));
        adductTable.Columns.Add("Charge", typeof(System.Int32));
        adductTable.Columns.Add("Type", typeof(System.Int32));

        // Values are written as strings and converted to each column's type when assigned, so
        // "12.00000000" is stored as the double 12.0 and "0" as the integer 0.
        DataRow newIsotopeRow = isotopeTable.NewRow();
        newIsotopeRow["IsotopeName"] = "C12";
        newIsotopeRow["ElementSymbol"] = "C";
        newIsotopeRow["AtomicMass"] = "12.00000000";
        // MoleFraction is a percentage. CalculateElementMass divides it by 100, so 98.890 and
        // 1.110 weigh the two carbon isotopes at 0.9889 and 0.0111.
        newIsotopeRow["MoleFraction"] = "98.890";
        newIsotopeRow["Type"] = "0";
        isotopeTable.Rows.Add(newIsotopeRow);

        newIsotopeRow = isotopeTable.NewRow();
        newIsotopeRow["IsotopeName"] = "C13";
        newIsotopeRow["ElementSymbol"] = "C";
        newIsotopeRow["AtomicMass"] = "13.003355";
        newIsotopeRow["MoleFraction"] = "1.110";
        newIsotopeRow["Type"] = "0";
        isotopeTable.Rows.Add(newIsotopeRow);

        // create new row for elementTable
        DataRow newElementRow = elementTable.NewRow();
        newElementRow["ElementName"] = "Carbon";
        newElementRow["ElementSymbol"] = "C";
        newElementRow["Type"] = "0";
        elementTable.Rows.Add(newElementRow);

        // create new row for aminoAcidTable
        DataRow newAminoAcidRow = aminoAcidTable.NewRow();
        newAminoAcidRow["AAName"] = "Alanine";
        newAminoAcidRow["SymbolSingleLetter"] = "A";
        newAminoAcidRow["SymbolThreeLetter"] = "Ala";
        newAminoAcidRow["ResFormula"] = "C3H5NO";
        newAminoAcidRow["Type"] = "0";
        aminoAcidTable.Rows.Add(newAminoAcidRow);

        newAminoAcidRow = aminoAcidTable.NewRow();
        newAminoAcidRow["AAName"] = "Arginine";
        newAminoAcidRow["SymbolSingleLetter"] = "R";
        newAminoAcidRow["SymbolThreeLetter"] = "Arg";
        newAminoAcidRow["ResFormula"] = "C6H12N4O";
        newAminoAcidRow["Type"] = "0";
        aminoAcidTable.Rows.Add(newAminoAcidRow);

        // These rows agree with the keys added at the end: the ModAA row names Methylation and R,
        // the link names A, and both isotopes name C.
        DataRow newModAARow = modAATable.NewRow();
        newModAARow["ModName"] = "Methylation";
        newModAARow["AASymbolSingleLetter"] = "R";
        modAATable.Rows.Add(newModAARow);

        DataRow newModRow = modificationTable.NewRow();
        newModRow["ModName"] = "Methylation";
        newModRow["LossFormula"] = "H";
        newModRow["GainFormula"] = "CH3";
        newModRow["Type"] = "0";
        modificationTable.Rows.Add(newModRow);

        DataRow newLinkRow1 = linkTable.NewRow();
        newLinkRow1["LinkName"] = "Cysteine disulphide bond";
        newLinkRow1["LossFormula"] = "H2";
        newLinkRow1["GainFormula"] = "";
        newLinkRow1["AASymbolSingleLetter1"] = "A";
        newLinkRow1["Type"] = "0";
        linkTable.Rows.Add(newLinkRow1);

        DataRow newReagentRow1 = reagentTable.NewRow();
        newReagentRow1["ReagentName"] = "Trypsin";
        // The cleavage rule is a character-class pattern: K or R followed by any character other
        // than P.
        newReagentRow1["CleaveRule"] = @"[KR][^P]";
        newReagentRow1["NGainFormula"] = "OH";
        newReagentRow1["CGainFormula"] = "H";
        newReagentRow1["NLossFormula"] = "";
        newReagentRow1["CLossFormula"] = "";
        newReagentRow1["Type"] = "0";
        reagentTable.Rows.Add(newReagentRow1);

        DataRow newAdductRow1 = adductTable.NewRow();
        newAdductRow1["AdductName"] = "H+";
        newAdductRow1["Formula"] = "H";
        newAdductRow1["Polarity"] = "0";
        newAdductRow1["Charge"] = "0";
        newAdductRow1["Type"] = "0";
        adductTable.Rows.Add(newAdductRow1);

        // Constraints go on after the rows exist, and adding a foreign key checks the rows already
        // present, so a sample row naming a missing parent would make this call throw. Relations
        // are added after the constraints.
        BuildForeignKeyConstraints(createdPresetDataSet);
        BuildTableRelationships(createdPresetDataSet);

        string strCustomerHome = ChemDataDictionary.CustomerHomePath;

        // create ChemicalDataDictionary\preset\version\data_dictionary_preset_**.xsd
        AssemblyInformationalVersionAttribute assemblyInfoAttribute =
            Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false)[0] as AssemblyInformationalVersionAttribute;
        // Indexing [0] needs the assembly to carry an AssemblyInformationalVersionAttribute. The
        // sample goes into a folder named by that version, not into B.06.00 or B.05.00.
        string strDataSetPreset = strCustomerHome + presetDDPath + assemblyInfoAttribute.InformationalVersion + Path.DirectorySeparatorChar + presetDDFile +"_test";
        #region write presetpeptides.xsd and presetpeptides.xml from preset DataDictionary
        string strSchemaPreset = strDataSetPreset + ".xsd";
        // The schema is written once as a separate .xsd and once inline in the .xml. The inline
        // copy is what ReadXml with XmlReadMode.Auto picks up when such a file is loaded.
        createdPresetDataSet.WriteXmlSchema(strSchemaPreset);
        string strXmlPreset = strDataSetPreset + ".xml";
        createdPresetDataSet.WriteXml(strXmlPreset, XmlWriteMode.WriteSchema);
        #endregion write presetinterim.xsd and presetinterim.xml from preset DataDictionary


      }
      catch
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }

    }

    /// <summary>
    /// Build the relationship.
    /// </summary>
    /// <param name="ddDataset"></param>
    public void BuildTableRelationships(DataSet ddDataset)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        // Adds four named parent-child relations to the given set. GetModsOfAA looks up rAAtoModAA
        // by name, so that name must stay. Adding a relation whose name the set already holds
        // throws, so this runs once per DataSet.
        drElemtoIsotope = new DataRelation("rElemtoIsotope",
              ddDataset.Tables["ElementTable"].Columns["ElementSymbol"],
              ddDataset.Tables["IsotopeTable"].Columns["ElementSymbol"]);
        ddDataset.Relations.Add(drElemtoIsotope);

        drModtoModAA = new DataRelation("rModtoModAA",
            ddDataset.Tables["ModificationTable"].Columns["ModName"],
            ddDataset.Tables["ModAATable"].Columns["ModName"]);
        ddDataset.Relations.Add(drModtoModAA);

        drAAtoModAA = new DataRelation("rAAtoModAA",
            ddDataset.Tables["AminoAcidTable"].Columns["SymbolSingleLetter"],
            ddDataset.Tables["ModAATable"].Columns["AASymbolSingleLetter"]);
        ddDataset.Relations.Add(drAAtoModAA);

        // rAAtoModAA and rAAtoLink1 both hang off SymbolSingleLetter, so one amino acid row
        // reaches its ModAA rows and its link rows through separate relations.
        drAAtoLink1 = new DataRelation("rAAtoLink1",
            ddDataset.Tables["AminoAcidTable"].Columns["SymbolSingleLetter"],
            ddDataset.Tables["LinkTable"].Columns["AASymbolSingleLetter1"]);
        ddDataset.Relations.Add(drAAtoLink1);
      }
      catch (Exception)
      {
        throw;
      }

      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// Build the constraints
    /// </summary>
    /// <param name="ddDataset"></param>
    public void BuildForeignKeyConstraints(DataSet ddDataset)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        // Each constraint is added to its child table. With UpdateRule Cascade, changing a parent
        // key, such as renaming C in ElementTable, rewrites the matching child values. With
        // DeleteRule SetNull, deleting a parent writes DBNull into the child column.
        fkcElemtoIsotope = new ForeignKeyConstraint("cElemtoIsotope",
              ddDataset.Tables["ElementTable"].Columns["ElementSymbol"],
              ddDataset.Tables["IsotopeTable"].Columns["ElementSymbol"]);
        fkcElemtoIsotope.UpdateRule = Rule.Cascade;
        fkcElemtoIsotope.DeleteRule = Rule.SetNull;
        ddDataset.Tables["IsotopeTable"].Constraints.Add(fkcElemtoIsotope);

        fkcAAtoModAA = new ForeignKeyConstraint("cAAtoModAA",
                ddDataset.Tables["AminoAcidTable"].Columns["SymbolSingleLetter"],
                ddDataset.Tables["ModAATable"].Columns["AASymbolSingleLetter"]);
        fkcAAtoModAA.UpdateRule = Rule.Cascade;
        fkcAAtoModAA.DeleteRule = Rule.SetNull;
        ddDataset.Tables["ModAATable"].Constraints.Add(fkcAAtoModAA);

        fkcModtoModAA = new ForeignKeyConstraint("cModtoModAA",
                ddDataset.Tables["ModificationTable"].Columns["ModName"],
                ddDataset.Tables["ModAATable"].Columns["ModName"]);
        fkcModtoModAA.UpdateRule = Rule.Cascade;
        fkcModtoModAA.DeleteRule = Rule.SetNull;
        ddDataset.Tables["ModAATable"].Constraints.Add(fkcModtoModAA);

        fkcAAtoLink1 = new ForeignKeyConstraint("cAAtoLink1",
                ddDataset.Tables["AminoAcidTable"].Columns["SymbolSingleLetter"],
                ddDataset.Tables["LinkTable"].Columns["AASymbolSingleLetter1"]);
        fkcAAtoLink1.UpdateRule = Rule.Cascade;
        fkcAAtoLink1.DeleteRule = Rule.SetNull;
        ddDataset.Tables["LinkTable"].Constraints.Add(fkcAAtoLink1);
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// CreateCustomDataDictionary
    /// </summary>
    public void CreateCustomDataDictionary()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        // Replaces customDataSet with a new set of fifteen empty tables and writes it straight to
        // the custom .xsd and .xml, overwriting any custom file at that path. No foreign keys or
        // relations are added to this set.
        customDataSet = new DataSet("DataDictionary");
        DataTable isotopeTable = customDataSet.Tables.Add("IsotopeTable");
        DataTable elementTable = customDataSet.Tables.Add("ElementTable");
        DataTable aminoAcidTable = customDataSet.Tables.Add("AminoAcidTable");
        DataTable modAATable = customDataSet.Tables.Add("ModAATable");
        DataTable modificationTable = customDataSet.Tables.Add("ModificationTable");
        DataTable linkTable = customDataSet.Tables.Add("LinkTable");
        DataTable reagentTable = customDataSet.Tables.Add("ReagentTable");
        DataTable adductTable = customDataSet.Tables.Add("AdductTable");
        DataTable fmocTable = customDataSet.Tables.Add("FmocProtectingGroupTable");
        DataTable tbocTable = customDataSet.Tables.Add("tBocProtectingGroupTable");
        DataTable dnaMutationTable = customDataSet.Tables.Add("DNAMutationTable");
        DataTable sampleArtifactsTable = customDataSet.Tables.Add("SampleArtifactsTable");
        DataTable proteinModificationTable = customDataSet.Tables.Add("IntactProteinModificationTable");
        DataTable nucleotideTable = customDataSet.Tables.Add("NucleotideTable");
        DataTable RNANucleotideTable = customDataSet.Tables.Add("RNANucleotideTable");

        // create schema for all the tables
        // instantiate a DataColumn
        DataColumn dc1 = new DataColumn("IsotopeName", typeof(System.String));
        dc1.AllowDBNull = false;
        isotopeTable.Columns.Add(dc1);

        DataColumn dc2 = new DataColumn("MoleFraction", typeof(double));
        dc2.AllowDBNull = false;
        isotopeTable.Columns.Add(dc2);

        isotopeTable.PrimaryKey = new DataColumn[] { dc1, dc2 };

        isotopeTable.Columns.Add("ElementSymbol", typeof(System.String));
        isotopeTable.Columns.Add("AtomicMass", typeof(double));
        isotopeTable.Columns.Add("type", typeof(System.Int32));

        // build the Element table
        DataColumn dcElement1 = new DataColumn("ElementSymbol", typeof(System.String));
        dcElement1.AllowDBNull = false;
        elementTable.Columns.Add(dcElement1);
        elementTable.PrimaryKey = new DataColumn[] { dcElement1 };

        elementTable.Columns.Add("ElementName", typeof(System.String));
        elementTable.Columns.Add("type", typeof(System.Int32));

        // build the AminoAcid table
        DataColumn dcAmidAcid1 = new DataColumn("SymbolSingleLetter", typeof(System.String));
        dcAmidAcid1.Unique = true;
        dcAmidAcid1.AllowDBNull = false;
        aminoAcidTable.Columns.Add(dcAmidAcid1);
        aminoAcidTable.PrimaryKey = new DataColumn[] { dcAmidAcid1 };

        aminoAcidTable.Columns.Add("SymbolThreeLetter", typeof(System.String));
        aminoAcidTable.Columns.Add("AAName", typeof(System.String));
        aminoAcidTable.Columns.Add("ResFormula", typeof(System.String));
        aminoAcidTable.Columns.Add("Type", typeof(System.Int32));

        // buile the modAA table
        DataColumn dcModAA1 = new DataColumn("ModName", typeof(System.String));
        dcModAA1.AllowDBNull = false;
        modAATable.Columns.Add(dcModAA1);

        DataColumn dcModAA2 = new DataColumn("AASymbolSingleLetter", typeof(System.String));
        dcModAA2.AllowDBNull = false;
        modAATable.Columns.Add(dcModAA2);

        modAATable.PrimaryKey = new DataColumn[] { dcModAA1, dcModAA2 };

        // build the Modification table
        DataColumn dcMod1 = new DataColumn("ModName", typeof(System.String));
        dcMod1.Unique = true;
        dcMod1.AllowDBNull = false;
        modificationTable.Columns.Add(dcMod1);
        modificationTable.PrimaryKey = new DataColumn[] { dcMod1 };

        modificationTable.Columns.Add("LossFormula", typeof(System.String));
        modificationTable.Columns.Add("GainFormula", typeof(System.String));
        modificationTable.Columns.Add("Type", typeof(System.Int32));

        // build the Links
        DataColumn dcLink1 = new DataColumn("LinkName", typeof(System.String));
        dcLink1.Unique = true;
        dcLink1.AllowDBNull = false;
        linkTable.Columns.Add(dcLink1);
        linkTable.PrimaryKey = new DataColumn[] { dcLink1 };

        linkTable.Columns.Add("LossFormula", typeof(System.String));
        linkTable.Columns.Add("GainFormula", typeof(System.String));
        linkTable.Columns.Add("AASymbolSingleLetter1", typeof(System.String));
        linkTable.Columns.Add("Type", typeof(System.Int32));

        // build the Reagents
        DataColumn dcReagent1 = new DataColumn("ReagentName", typeof(System.String));
        dcReagent1.Unique = true;
        dcReagent1.AllowDBNull = false;
        reagentTable.Columns.Add(dcReagent1);
        reagentTable.PrimaryKey = new DataColumn[] { dcReagent1 };

        reagentTable.Columns.Add("CleaveRule", typeof(System.String));
        reagentTable.Columns.Add("NGainFormula", typeof(System.String));
        reagentTable.Columns.Add("CGainFormula", typeof(System.String));
        reagentTable.Columns.Add("NLossFormula", typeof(System.String));
        reagentTable.Columns.Add("CLossFormula", typeof(System.String));
        reagentTable.Columns.Add("Type", typeof(System.Int32));

        // build the Adducts
        DataColumn dcAdduct1 = new DataColumn("AdductName", typeof(System.String));
        dcAdduct1.Unique = true;
        dcAdduct1.AllowDBNull = false;
        adductTable.Columns.Add(dcAdduct1);
        adductTable.PrimaryKey = new DataColumn[] { dcAdduct1 };

        adductTable.Columns.Add("Formula", typeof(System.String));
        adductTable.Columns.Add("Polarity", typeof(System.Int32));
        adductTable.Columns.Add("Charge", typeof(System.Int32));
        adductTable.Columns.Add("Type", typeof(System.Int32));

        // build the Fmocs
        DataColumn dcFmoc1 = new DataColumn("ModName", typeof(System.String));
        // The Fmoc, tBoc and sample-artifact tables each hold only a unique ModName and a Type.
        dcFmoc1.Unique = true;
        dcFmoc1.AllowDBNull = false;
        fmocTable.Columns.Add(dcFmoc1);
        fmocTable.PrimaryKey = new DataColumn[] { dcFmoc1 };

        fmocTable.Columns.Add("Type", typeof(System.Int32));

        // build the Tbocs
        DataColumn dcTboc1 = new DataColumn("ModName", typeof(System.String));
        dcTboc1.Unique = true;
        dcTboc1.AllowDBNull = false;
        tbocTable.Columns.Add(dcTboc1);
        tbocTable.PrimaryKey = new DataColumn[] { dcTboc1 };

        tbocTable.Columns.Add("Type", typeof(System.Int32));

        // build the DNA Mutations
        DataColumn dcDNAMutation1 = new DataColumn("FromAA", typeof(System.String));
        // FromAA is the primary key, so the table holds at most one mutation per source residue.
        dcDNAMutation1.Unique = true;
        dcDNAMutation1.AllowDBNull = false;
        dnaMutationTable.Columns.Add(dcDNAMutation1);
        dnaMutationTable.PrimaryKey = new DataColumn[] { dcDNAMutation1 };

        dnaMutationTable.Columns.Add("ToAA", typeof(System.String));
        dnaMutationTable.Columns.Add("Type", typeof(System.Int32));

        // build the SampleArtifacts
        DataColumn dcSampleArtifacts1 = new DataColumn("ModName", typeof(System.String));
        dcSampleArtifacts1.Unique = true;
        dcSampleArtifacts1.AllowDBNull = false;
        sampleArtifactsTable.Columns.Add(dcSampleArtifacts1);
        sampleArtifactsTable.PrimaryKey = new DataColumn[] { dcSampleArtifacts1 };

        sampleArtifactsTable.Columns.Add("Type", typeof(System.Int32));

        // build the intact protein Modification
        DataColumn dcProteinModification1 = new DataColumn("ModName", typeof(System.String));
        // Intact protein modifications pair a unique name with an integer MaxLimit and have no
        // Type column.
        dcProteinModification1.Unique = true;
        dcProteinModification1.AllowDBNull = false;
        proteinModificationTable.Columns.Add(dcProteinModification1);
        proteinModificationTable.PrimaryKey = new DataColumn[] { dcProteinModification1 };

        proteinModificationTable.Columns.Add("MaxLimit", typeof(System.Int32));

        // build the DNA Nucleotide table
        DataColumn dcNucleotide1 = new DataColumn("Symbol", typeof(System.String));
        // The DNA and RNA nucleotide tables share one layout: a unique Symbol key with a name, a
        // formula and a Type.
        dcNucleotide1.Unique = true;
        dcNucleotide1.AllowDBNull = false;
        nucleotideTable.Columns.Add(dcNucleotide1);
        nucleotideTable.PrimaryKey = new DataColumn[] { dcNucleotide1 };

        nucleotideTable.Columns.Add("Name", typeof(System.String));
        nucleotideTable.Columns.Add("Formula", typeof(System.String));
        nucleotideTable.Columns.Add("Type", typeof(System.Int32));

        // build the RNANucleotide table
        DataColumn dcRNANucleotide1 = new DataColumn("Symbol", typeof(System.String));
        dcRNANucleotide1.Unique = true;
        dcRNANucleotide1.AllowDBNull = false;
        RNANucleotideTable.Columns.Add(dcRNANucleotide1);
        RNANucleotideTable.PrimaryKey = new DataColumn[] { dcRNANucleotide1 };

        RNANucleotideTable.Columns.Add("Name", typeof(System.String));
        RNANucleotideTable.Columns.Add("Formula", typeof(System.String));
        RNANucleotideTable.Columns.Add("Type", typeof(System.Int32));

        string strCustomerHome = ChemDataDictionary.CustomerHomePath;
        Debug.Assert(null != strCustomerHome);

        AssemblyInformationalVersionAttribute assemblyInfoAttribute =
            Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false)[0] as AssemblyInformationalVersionAttribute;

        string strDataSetCustom;
        // The custom path's version folder depends on which preset folders exist: B.06.00 first,
        // then B.05.00, else the assembly's informational version. LoadDataDictionary and
        // CustomVersionFolder use the same order, so the file written here is the one the next
        // load reads.
        DirectoryInfo versionfolder = new DirectoryInfo(strCustomerHome + presetDDPath + "B.06.00");
        DirectoryInfo versionfolder2 = new DirectoryInfo(strCustomerHome + presetDDPath + "B.05.00");
        if (versionfolder.Exists)
        {        
          strDataSetCustom = strCustomerHome + customDDPath + "B.06.00" + Path.DirectorySeparatorChar + customDDFile;
        }
        else if(versionfolder2.Exists)
        {
          strDataSetCustom = strCustomerHome + customDDPath + "B.05.00" + Path.DirectorySeparatorChar + customDDFile;
        }
        else
        {
          strDataSetCustom = strCustomerHome + customDDPath + assemblyInfoAttribute.InformationalVersion + Path.DirectorySeparatorChar + customDDFile;
        }

        #region write custom.xsd and custom.xml
        string strSchemaCustom = strDataSetCustom + ".xsd";
        customDataSet.WriteXmlSchema(strSchemaCustom);
        string strXmlCustom = strDataSetCustom + ".xml";
        customDataSet.WriteXml(strXmlCustom, XmlWriteMode.WriteSchema);
        #endregion write custom.xsd and custom.xml
      }
      catch
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// LoadDataDictionary: reads the preset XML as well as the custom XML,
    /// creating the custom data dictionary when it doesn't exist yet
    /// </summary>
    public void LoadDataDictionary()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        #region preset DD
        // A new preset set is made on every call, and the merged set is rebuilt below, so unsaved
        // edits in the previous merged set are dropped.
        presetDataSet = new DataSet("presetDataSet");
        string strCustomerHome = ChemDataDictionary.CustomerHomePath;
        Debug.Assert(null != strCustomerHome);

        string strDataSetPreset;

        AssemblyInformationalVersionAttribute assemblyInfoAttribute =
          Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false)[0] as AssemblyInformationalVersionAttribute;

        // Both the preset and the custom path take their version folder from whether these preset
        // folders exist. The custom file follows the preset choice even when a custom folder for
        // another version exists.
        DirectoryInfo versionfolder = new DirectoryInfo(strCustomerHome + presetDDPath + "B.06.00");
        DirectoryInfo versionfolder2 = new DirectoryInfo(strCustomerHome + presetDDPath + "B.05.00");
        if(versionfolder.Exists)
        {        
          strDataSetPreset = strCustomerHome + presetDDPath + "B.06.00" + Path.DirectorySeparatorChar + presetDDFile;
        }
        else if(versionfolder2.Exists)
        {
          strDataSetPreset = strCustomerHome + presetDDPath + "B.05.00" + Path.DirectorySeparatorChar + presetDDFile;
        }
        else
        {
          strDataSetPreset = strCustomerHome + presetDDPath + assemblyInfoAttribute.InformationalVersion + Path.DirectorySeparatorChar + presetDDFile;
        }
        string strSchemaPreset = strDataSetPreset + ".xsd";
        string strXmlPreset = strDataSetPreset + ".xml";

        // XmlReadMode.Auto reads the inline schema that WriteXml with WriteSchema puts into the
        // file, so the tables come back with their columns and types. A missing or unreadable
        // preset file makes ReadXml throw, and the whole load fails.
        presetDataSet.ReadXml(strXmlPreset, XmlReadMode.Auto);
        string messagePreset = String.Format("ReadXml preset DD succeeded: {0}.", strXmlPreset);
        Trace.WriteLineIf(ts.TraceVerbose, messagePreset);
        #endregion preset DD

        #region custom DD
        string strDataSetCustom;
        if(versionfolder.Exists)
        {        
          strDataSetCustom = strCustomerHome + customDDPath + "B.06.00" + Path.DirectorySeparatorChar + customDDFile;
        }
        else if (versionfolder2.Exists)
        {
          strDataSetCustom = strCustomerHome + customDDPath + "B.05.00" + Path.DirectorySeparatorChar + customDDFile;
        }
        else
        {
          strDataSetCustom = strCustomerHome + customDDPath + assemblyInfoAttribute.InformationalVersion + Path.DirectorySeparatorChar + customDDFile;
        }
        string strSchemaCustom = strDataSetCustom + ".xsd";
        string strXmlCustom = strDataSetCustom + ".xml";

        // A missing custom file is not an error. CreateCustomDataDictionary makes empty tables and
        // also writes them, so the next load finds the file.
        if (File.Exists(strXmlCustom))
        {
          customDataSet = new DataSet("customDataSet");
          customDataSet.ReadXml(strXmlCustom, XmlReadMode.Auto);
          string messageCustom = String.Format("ReadXml custom DD succeeded: {0}.", strXmlCustom);
          Trace.WriteLineIf(ts.TraceVerbose, messageCustom);
        }
        else
        {
          CreateCustomDataDictionary();
          string messageCustom = String.Format("Create custom DD succeeded: {0}.", strXmlCustom);
          Trace.WriteLineIf(ts.TraceVerbose, messageCustom);
        }
        #endregion custom DD

        // Custom rows are merged over a copy of the preset. A custom row whose primary key matches
        // a preset row replaces that row's values, other rows are appended, and
        // MissingSchemaAction.Ignore drops any custom table or column absent from the preset
        // schema. For example, a custom Methylation row in ModificationTable would override the
        // preset Methylation formulas.
        mergedDataSet = presetDataSet.Copy() as DataSet;
        mergedDataSet.Merge(customDataSet, false, MissingSchemaAction.Ignore);

        // The cached table fields are re-pointed at the new merged set; a table the merged set
        // lacks leaves its field null.
        mergedIsotopeTable = mergedDataSet.Tables["IsotopeTable"];
        mergedElementTable = mergedDataSet.Tables["ElementTable"];
        mergedAminoAcidTable = mergedDataSet.Tables["AminoAcidTable"];
        mergedModAATable = mergedDataSet.Tables["ModAATable"];
        mergedModificationTable = mergedDataSet.Tables["ModificationTable"];
        mergedLinkTable = mergedDataSet.Tables["LinkTable"];
        mergedReagentTable = mergedDataSet.Tables["ReagentTable"];
        mergedAdductTable = mergedDataSet.Tables["AdductTable"];
        mergedFmocTable = mergedDataSet.Tables["FmocProtectingGroupTable"];
        mergedTbocTable = mergedDataSet.Tables["tBocProtectingGroupTable"];
        mergedDNAMutationTable = mergedDataSet.Tables["DNAMutationTable"];
        mergedSampleArtifactsTable = mergedDataSet.Tables["SampleArtifactsTable"];
        mergedProteinModificationTable = mergedDataSet.Tables["IntactProteinModificationTable"];
        mergedPredictedModificationMaxLimitTable = mergedDataSet.Tables["mergedPredictedModificationMaxLimitTable"];
        mergedNucleotideTable = mergedDataSet.Tables["NucleotideTable"];
        mergedRNANucleotideTable = mergedDataSet.Tables["RNANucleotideTable"];

        Trace.WriteLineIf(ts.TraceVerbose, "Merge preset and custom DD succeeded.");

        // AcceptChanges marks every merged row Unchanged, so later HasChanges and RowState checks
        // see only edits made after this load.
        mergedDataSet.AcceptChanges();

      }
      catch
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// SaveCustomDataDictionary
    /// </summary>
    public void SaveCustomDataDictionary()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Custom DD has changes.");
        // CreateCustomDataDictionary replaces customDataSet with empty tables and writes those
        // empty tables to the custom files. The filled set written further down then overwrites
        // them.
        CreateCustomDataDictionary();

        // Only rows whose Type is E_USER_DEFINE are copied, so system entries stay in the preset
        // file alone. This method carries over only the link, reagent and modification tables,
        // with the ModAA rows of each copied modification.
        int numLinkRows = mergedDataSet.Tables["LinkTable"].Rows.Count;
        for (int i = 0; i < numLinkRows; i++)
        {
          DataRow rCurrent = mergedDataSet.Tables["LinkTable"].Rows[i];
          if ((E_ITEMTYPE)rCurrent["Type"] == E_ITEMTYPE.E_USER_DEFINE)
          {
            if (mergedDataSet.Tables["LinkTable"].Rows[i].RowState != DataRowState.Deleted)
            {
              DataRow newCustomLinkRow = customDataSet.Tables["LinkTable"].NewRow();
              newCustomLinkRow["LinkName"] = rCurrent["LinkName"];
              newCustomLinkRow["LossFormula"] = rCurrent["LossFormula"];
              newCustomLinkRow["GainFormula"] = rCurrent["GainFormula"];
              newCustomLinkRow["AASymbolSingleLetter1"] = rCurrent["AASymbolSingleLetter1"];
              newCustomLinkRow["Type"] = rCurrent["Type"];
              customDataSet.Tables["LinkTable"].Rows.Add(newCustomLinkRow);
            }
          }
        }

        // Reagents follow the same rule, and every reagent column is copied, so the saved row
        // reproduces the merged one.
        int numReagentRows = mergedDataSet.Tables["ReagentTable"].Rows.Count;
        for (int i = 0; i < numReagentRows; i++)
        {
          DataRow rCurrent = mergedDataSet.Tables["ReagentTable"].Rows[i];
          if ((E_ITEMTYPE)rCurrent["Type"] == E_ITEMTYPE.E_USER_DEFINE)
          {
            if (mergedDataSet.Tables["ReagentTable"].Rows[i].RowState != DataRowState.Deleted)
            {
              DataRow newCustomReagentRow = customDataSet.Tables["ReagentTable"].NewRow();
              newCustomReagentRow["ReagentName"] = rCurrent["ReagentName"];
              newCustomReagentRow["CleaveRule"] = rCurrent["CleaveRule"];
              newCustomReagentRow["NGainFormula"] = rCurrent["NGainFormula"];
              newCustomReagentRow["CGainFormula"] = rCurrent["CGainFormula"];
              newCustomReagentRow["NLossFormula"] = rCurrent["NLossFormula"];
              newCustomReagentRow["CLossFormula"] = rCurrent["CLossFormula"];
              newCustomReagentRow["Type"] = rCurrent["Type"];
              customDataSet.Tables["ReagentTable"].Rows.Add(newCustomReagentRow);
            }
          }
        }

        int numModRows = mergedDataSet.Tables["ModificationTable"].Rows.Count;
        for (int i = 0; i < numModRows; i++)
        {
          DataRow rCurrent = mergedDataSet.Tables["ModificationTable"].Rows[i];
          if ((E_ITEMTYPE)rCurrent["Type"] == E_ITEMTYPE.E_USER_DEFINE)
          {
            if (mergedDataSet.Tables["ModificationTable"].Rows[i].RowState != DataRowState.Deleted)
            {
              DataRow newCustomModRow = customDataSet.Tables["ModificationTable"].NewRow();
              newCustomModRow["ModName"] = rCurrent["ModName"];
              newCustomModRow["LossFormula"] = rCurrent["LossFormula"];
              newCustomModRow["GainFormula"] = rCurrent["GainFormula"];
              newCustomModRow["Type"] = rCurrent["Type"];
              customDataSet.Tables["ModificationTable"].Rows.Add(newCustomModRow);

              // The ModAA rows of each saved modification are copied as well. An empty residue is
              // skipped after a debug assertion, and a Find on the two-part key stops the same
              // pair from being added twice.
              String modName = (String)newCustomModRow["ModName"];
              object[] findValues;
              foreach (DataRow modAARow in mergedDataSet.Tables["ModAATable"].Rows)
              {
                if ((String)modAARow["ModName"] == modName)
                {
                  String modAA = (String)modAARow["AASymbolSingleLetter"];
                  if (modAA == "")
                  {
                    Debug.Assert(false, "Modification's specificity is empty.");
                    continue;
                  }
                  Debug.Assert(modAA.Length == 1);
                  char modAAChar = modAA[0];
                  findValues = new object[2] { modName, modAAChar };
                  DataRow row = customDataSet.Tables["ModAATable"].Rows.Find(findValues);
                  if (null == row)
                  {
                    DataRow newCustomModAARow = customDataSet.Tables["ModAATable"].NewRow();
                    newCustomModAARow["ModName"] = modName;
                    newCustomModAARow["AASymbolSingleLetter"] = modAAChar;
                    customDataSet.Tables["ModAATable"].Rows.Add(newCustomModAARow);
                  }
                }
              }
            }
          }
        }


        string strCustomerHome = ChemDataDictionary.CustomerHomePath;
        Debug.Assert(null != strCustomerHome);

        // The save path uses the same version folder that LoadDataDictionary reads from.
        string strDataSetCustom = strCustomerHome + customDDPath + CustomVersionFolder() + Path.DirectorySeparatorChar + customDDFile;

        #region write custom.xsd and custom.xml
        string strSchemaCustom = strDataSetCustom + ".xsd";
        customDataSet.WriteXmlSchema(strSchemaCustom);
        string strXmlCustom = strDataSetCustom + ".xml";

        customDataSet.WriteXml(strXmlCustom, XmlWriteMode.WriteSchema);
        string message = String.Format("WriteXml succeeded: {0}.", strXmlCustom);
        Trace.WriteLineIf(ts.TraceVerbose, message);

        #endregion write custom.xsd and custom.xml
        // AcceptChanges after the write leaves both sets with no pending changes, so a later
        // HasChanges or RowState check sees only edits made after this save.
        customDataSet.AcceptChanges();
        mergedDataSet.AcceptChanges();

        // The merged set object is the same as before the save, so these assignments re-point the
        // same tables; custom rows now live in a new customDataSet object.
        mergedIsotopeTable = mergedDataSet.Tables["IsotopeTable"];
        mergedElementTable = mergedDataSet.Tables["ElementTable"];
        mergedAminoAcidTable = mergedDataSet.Tables["AminoAcidTable"];
        mergedModAATable = mergedDataSet.Tables["ModAATable"];
        mergedModificationTable = mergedDataSet.Tables["ModificationTable"];
        mergedLinkTable = mergedDataSet.Tables["LinkTable"];
        mergedReagentTable = mergedDataSet.Tables["ReagentTable"];
        mergedAdductTable = mergedDataSet.Tables["AdductTable"];
        mergedFmocTable = mergedDataSet.Tables["FmocProtectingGroupTable"];
        mergedTbocTable = mergedDataSet.Tables["tBocProtectingGroupTable"];
        mergedDNAMutationTable = mergedDataSet.Tables["DNAMutationTable"];
        mergedSampleArtifactsTable = mergedDataSet.Tables["SampleArtifactsTable"];
        mergedProteinModificationTable = mergedDataSet.Tables["IntactProteinModificationTable"];
        mergedPredictedModificationMaxLimitTable = mergedDataSet.Tables["mergedPredictedModificationMaxLimitTable"];
        mergedNucleotideTable = mergedDataSet.Tables["NucleotideTable"];
        mergedRNANucleotideTable = mergedDataSet.Tables["RNANucleotideTable"];
      }
      catch
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    public DataSet ReLoadDataDictionary()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        // Reads both files again, discarding any unsaved edits in the merged set, and returns the
        // new merged set. DataSets handed out before this call are separate objects and are not
        // refreshed.
        LoadDataDictionary();
        return GetDataDictionary();
      }
      catch
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    public void CopyFrom(IChemDataDictionary source)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        // Clear empties the current merged set in place before the field is replaced, so a caller
        // still holding that DataSet from GetDataDictionary sees it empty. Both new sets are deep
        // copies of the source's sets.
        mergedDataSet.Clear();
        mergedDataSet = source.GetDataDictionary().Copy() as DataSet;
        customDataSet = source.GetCustomDataDictionary().Copy() as DataSet;
      }
      catch
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// CopyTo
    /// </summary>
    /// <param name="destination"></param>
    public void CopyTo(ref IChemDataDictionary destination)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        // The ref argument is replaced by a new instance made with the copy constructor; the
        // object it referred to before is not changed.
        destination = new ChemDataDictionary(this);
      }
      catch
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// Equal
    /// </summary>
    /// <param name="chemDataDictionary"></param>
    public bool Equal(IChemDataDictionary chemDataDictionary)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        bool equal = false;

        // Merges the other dictionary into an empty set and accepts that as the baseline, then
        // merges this dictionary over it. The result is true when the second merge leaves
        // HasChanges false.
        DataSet tempDataSet = new DataSet();
        tempDataSet.Merge(chemDataDictionary.GetDataDictionary());
        tempDataSet.AcceptChanges();
        tempDataSet.Merge(this.GetDataDictionary());

        bool bEqual = tempDataSet.HasChanges();
        equal = !bEqual;

        return equal;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }



    /// <summary>
    /// SavePresetDataDictionary
    /// </summary>
    public void SavePresetDataDictionary()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        string strCustomerHome = ChemDataDictionary.CustomerHomePath;
        Debug.Assert(null != strCustomerHome);

        // Writes the preset set with a _test suffix directly under the preset folder, outside the
        // version folders that LoadDataDictionary reads.
        string strDataSetPreset = strCustomerHome + presetDDPath + presetDDFile + "_test";
        #region write presetpeptides.xsd and presetpeptides.xml from preset DataDictionary
        string strSchemaPreset = strDataSetPreset + ".xsd";
        presetDataSet.WriteXmlSchema(strSchemaPreset);
        string strXmlPreset = strDataSetPreset + ".xml";
        presetDataSet.WriteXml(strXmlPreset, XmlWriteMode.WriteSchema);
        string message = String.Format("WriteXml succeeded: {0}.", strXmlPreset);
        Trace.WriteLineIf(ts.TraceVerbose, message);
        #endregion write presetinterim.xsd and presetinterim.xml from preset DataDictionary
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// SaveMergedDataDictionary
    /// </summary>
    public void SaveMergedDataDictionary()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        string strCustomerHome = ChemDataDictionary.CustomerHomePath;
        Debug.Assert(null != strCustomerHome);

        // The merged set is written under the custom folder with a fixed name and no version
        // folder, apart from the files LoadDataDictionary reads.
        string strDataSetMerged = strCustomerHome + customDDPath + @"datadictionarymerged_test";
        #region write merged.xsd and merged.xml from merged DataDictionary
        string strSchemaMerged = strDataSetMerged + ".xsd";
        mergedDataSet.WriteXmlSchema(strSchemaMerged);
        string strXmlMerged = strDataSetMerged + ".xml";
        mergedDataSet.WriteXml(strXmlMerged, XmlWriteMode.WriteSchema);
        string message = String.Format("WriteXml succeeded: {0}.", strXmlMerged);
        Trace.WriteLineIf(ts.TraceVerbose, message);

        #endregion write merged.xsd and merged.xml from merged DataDictionary
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }
    /// <summary>
    /// GetDataDictionary
    /// </summary>
    public DataSet GetDataDictionary()
    {
      // Returns the live merged set; GetCustomDataDictionary does the same for the custom set.
      return this.DDMergedDataSet;
    }

    /// <summary>
    /// GetCustomDataDictionary
    /// </summary>
    public DataSet GetCustomDataDictionary()
    {
      return this.DDMergedCustomDataSet;
    }

    /// <summary>
    /// GetElement
    /// </summary>
    /// <param name="symbol"></param>
    public IElement GetElement(String symbol)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      string message = String.Format("Input param: {0}.", symbol);
      Trace.WriteLineIf(ts.TraceVerbose, message);
      // Before a load or copy there is nothing to search, so null is returned; an unknown symbol
      // also gives null.
      if (mergedDataSet == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedDataSet is null.");
        return null;
      }

      IElement element = new Element();
      try
      {
        // The symbol is passed to Find as given, without trimming, unlike GetAminoAcid and
        // GetLink.
        DataRow dRow = mergedDataSet.Tables["ElementTable"].Rows.Find(symbol);
        if (null != dRow)
        {
          element.ElementName = (String)dRow["ElementName"];
          element.ElementSymbol = (String)dRow["ElementSymbol"];
          // The column is read as type. Because the column collection falls back to a
          // case-insensitive match, GetAllElement reading Type reaches the same column.
          element.ElemetType = (E_ITEMTYPE)dRow["type"];

          double monoMass = 0;
          double avgMass = 0;
          double apexMass = 0;

          // Masses come from the element's isotope rows. An element with no isotope rows makes
          // CalculateElementMass throw, and the exception reaches the caller.
          CalculateElementMass(symbol, out monoMass, out avgMass, out apexMass);
          element.ElementAvgMass = avgMass;
          element.ElementMonoMass = monoMass;
          element.ElementApexMass = apexMass;

          return element;
        }

        return null;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetAllElement
    /// </summary>
    public IElement[] GetAllElement()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null) return null;
      // The table is read again from the current merged set on each call, so the cached field
      // follows the latest load or copy.
      mergedElementTable = mergedDataSet.Tables["ElementTable"];
      if (mergedElementTable == null)
      {
        Trace.WriteLineIf(ts.TraceError, "Error - mergedDataSet is null.");
        return null;
      }
      int count = mergedElementTable.Rows.Count;
      Element[] elements = new Element[count];
      try
      {
        for (int i = 0; i < count; i++)
        {
          DataRow element = mergedElementTable.Rows[i];
          elements[i] = new Element();
          elements[i].ElementName = (String)element["ElementName"];
          elements[i].ElementSymbol = (String)element["ElementSymbol"];
          elements[i].ElemetType = (E_ITEMTYPE)element["Type"];

          double monoMass = 0;
          double avgMass = 0;
          double apexMass = 0;

          // Masses are computed for each element here, so one element without isotope rows makes
          // the whole call throw instead of returning the other elements.
          CalculateElementMass(elements[i].ElementSymbol, out monoMass, out avgMass, out apexMass);

          elements[i].ElementMonoMass = monoMass;
          elements[i].ElementAvgMass = avgMass;
          elements[i].ElementApexMass = apexMass;
        }
        return elements;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo,Tm.Finish);
      }
    }

    /// <summary>
    /// GetAminoAcid
    /// </summary>
    /// <param name="symbolSingleLetter"></param>
    public IAminoAcid GetAminoAcid(String symbolSingleLetter)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null)
      {
        Trace.WriteLineIf(ts.TraceError, "Error - mergedDataSet is null.");
        return null;
      }

      string message = String.Format("Input param: {0}.", symbolSingleLetter);
      Trace.WriteLineIf(ts.TraceVerbose, message);

      // Leading and trailing spaces are removed before the key lookup, so " R " finds the R row.
      symbolSingleLetter = symbolSingleLetter.Trim();

      IAminoAcid aminoAcid = new AminoAcid();
      try
      {
        DataRow aa = mergedDataSet.Tables["AminoAcidTable"].Rows.Find(symbolSingleLetter);
        if (null != aa)
        {
          aminoAcid.AminoAcidName = (String)aa["AAName"];
          aminoAcid.AminoAcidSingleLetterSymbol = (String)aa["SymbolSingleLetter"];
          aminoAcid.AminoAcidThreeLetterSymbol = (String)aa["SymbolThreeLetter"];
          aminoAcid.AminoAcidFormula = (String)aa["ResFormula"];
          aminoAcid.AminoAcidType = (E_ITEMTYPE)aa["type"];

          return aminoAcid;
        }

        return null;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    public IAminoAcid[] GetAllAminoAcidNCTerm()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null) return null;
      // Returns every AminoAcidTable row in table order, including any rows whose symbols are ^ or
      // $.
      mergedAminoAcidTable = mergedDataSet.Tables["AminoAcidTable"];
      if (mergedAminoAcidTable == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedAminoAcidTable is null.");
        return null;
      }
      int count = mergedAminoAcidTable.Rows.Count;
      AminoAcid[] aa = new AminoAcid[count];
      try
      {
        for (int i = 0; i < count; i++)
        {
          DataRow aminoAcid = mergedAminoAcidTable.Rows[i];
          aa[i] = new AminoAcid();
          aa[i].AminoAcidName = (String)aminoAcid["AAName"];
          aa[i].AminoAcidSingleLetterSymbol = (String)aminoAcid["SymbolSingleLetter"];
          aa[i].AminoAcidThreeLetterSymbol = (String)aminoAcid["SymbolThreeLetter"];
          aa[i].AminoAcidFormula = (String)aminoAcid["ResFormula"];
          aa[i].AminoAcidType = (E_ITEMTYPE)aminoAcid["Type"];
        }

        return aa;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetAllAminoAcid
    /// </summary>
    public IAminoAcid[] GetAllAminoAcid()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null) return null;
      mergedAminoAcidTable = mergedDataSet.Tables["AminoAcidTable"];
      if (mergedAminoAcidTable == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedAminoAcidTable is null.");
        return null;
      }
      int count = mergedAminoAcidTable.Rows.Count;
      AminoAcid[] aa = new AminoAcid[count - 2];
      try
      {
        int j = 0;
        for (int i = 0; i < count; i++)
        {
          DataRow aminoAcid = mergedAminoAcidTable.Rows[i];
          string AminoAcidSingleLetterSymbol = (String)aminoAcid["SymbolSingleLetter"];
          // Rows with the symbols ^ and $, which GetSequenceFormula wraps around a sequence as its
          // two ends, are left out; the rest are packed from index 0 in table order.
          if ((AminoAcidSingleLetterSymbol != "^") && (AminoAcidSingleLetterSymbol != "$"))
          {
            aa[j] = new AminoAcid();
            aa[j].AminoAcidName = (String)aminoAcid["AAName"];
            aa[j].AminoAcidSingleLetterSymbol = (String)aminoAcid["SymbolSingleLetter"];
            aa[j].AminoAcidThreeLetterSymbol = (String)aminoAcid["SymbolThreeLetter"];
            aa[j].AminoAcidFormula = (String)aminoAcid["ResFormula"];
            aa[j].AminoAcidType = (E_ITEMTYPE)aminoAcid["Type"];
            j++;
          }
        }
        return aa;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetModification
    /// </summary>
    /// <param name="modName"></param>
    public IModification GetModification(String modName)
    {
      Modification modification = default(Modification);
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      // The cache lookup, the table lookup and the cache key all use the trimmed name.
      if (_modificationCache != null && _modificationCache.TryGetValue(modName.Trim(), out modification))
        return modification;

      if (mergedDataSet == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedDataSet is null.");
        return null;
      }

      mergedModAATable = mergedDataSet.Tables["ModAATable"];
      if (mergedModAATable == null) return null;

      string message = String.Format("Input param: {0}.", modName);
      Trace.WriteLineIf(ts.TraceVerbose, message);

      modification = new Modification();
      try
      {
        modName = modName.Trim();
        // The lookup uses the trimmed name, which is also the key the result is cached under
        // below, so " Methylation " and "Methylation" share one cache entry.
        DataRow mod = mergedDataSet.Tables["ModificationTable"].Rows.Find(modName);
        if (null != mod)
        {
          modification.ModificationName = (String)mod["ModName"];
          modification.ModificationType = (E_ITEMTYPE)mod["type"];
          // Residues are joined in ModAATable row order, so rows for K and then R give the
          // specificity KR.
          ArrayList modAAList = new ArrayList();
          foreach (DataRow row in mergedModAATable.Rows)
          {
            if ((string)row["ModName"] == modName)
            {
              String modAA = (String)row["AASymbolSingleLetter"];
              modAAList.Add(modAA);
            }
          }

          String modSpe = "";
          foreach (String modAA in modAAList)
          {
            modSpe += modAA;
          }
          // An empty specificity only trips a debug assertion; the modification is still built and
          // cached with an empty specificity.
          if (modSpe == "")
            Debug.Assert(false, "Modification's specificity is empty.");
          modification.ModificationSpecificity = modSpe;

          modification.ModificationLossFormula = (string)mod["LossFormula"];
          modification.ModificationGainFormula = (string)mod["GainFormula"];

          string lossFormula = modification.ModificationLossFormula;
          string gainFormula = modification.ModificationGainFormula;

          double monoMassValue = 0;
          double avgMassValue = 0;
          double apexMassValue = 0;
          // Delta mass is gain minus loss. For Methylation, loss H and gain CH3 give the mass of
          // CH3 minus H, which is one carbon plus two hydrogens. Only the mono and average values
          // are stored on the object.
          ComputeDeltaMass(lossFormula, gainFormula, out monoMassValue, out avgMassValue, out apexMassValue);
          modification.ModificationDeltaMass = monoMassValue;
          modification.ModificationDeltaAvgMass = avgMassValue;

          // Only modifications found in the table are cached, keyed by the trimmed name. Later
          // calls return this same instance, so a caller that changes its properties changes what
          // other callers get, until ModifyModification or DeleteModification evicts the entry.
          if (_modificationCache == null) _modificationCache = new Dictionary<string, Modification>();
          _modificationCache.Add(modName, modification);

          return modification;
        }
        else // mod doesn't exist.
        {
          // A name missing from the table is compared with the fixed 5'-OH modification, which is
          // returned only on an exact match after trimming; any other name gives null.
          IModification varMod = GetVarModForOligoNTerm();
          if (varMod.ModificationName == modName)
          {
            return varMod;
          }
        }
        return null;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    public IModification GetVarModForOligoNTerm()
    {
      // A new object is built on each call from fixed values marked system-defined, so callers
      // never share it and it is never cached.
      return new Modification("5'-OH", "HPO3", "", "^", 0, 0, E_ITEMTYPE.E_SYSTEM_DEFINE);
    }

    /// <summary>
    /// GetAllModification
    /// </summary>
    public IModification[] GetAllModification()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      Modification[] mods = null;
      List<Modification> modsList = new List<Modification>();

      try
      {
        if (mergedDataSet == null) return null;

        mergedModificationTable = mergedDataSet.Tables["ModificationTable"];
        if (mergedModificationTable == null) return null;

        // retrieve the ModAA spec from the ModAATable
        mergedModAATable = mergedDataSet.Tables["ModAATable"];
        if (mergedModAATable == null) return null;

        int count = mergedModificationTable.Rows.Count;
        mods = new Modification[count];

        for (int i = 0; i < count; i++)
        {
          // Rows still marked Deleted are skipped. The Delete methods call AcceptChanges, so rows
          // they delete are already gone by the time this runs.
          if (mergedModificationTable.Rows[i].RowState != DataRowState.Deleted)
          {
            Modification aMod;
            DataRow mod = mergedModificationTable.Rows[i];
            aMod = new Modification();
            aMod.ModificationName = (string)mod["ModName"];
            aMod.ModificationLossFormula = (string)mod["LossFormula"];
            aMod.ModificationGainFormula = (string)mod["GainFormula"];
            aMod.ModificationType = (E_ITEMTYPE)mod["Type"];
            // The object is listed before its specificity and masses are set. The list holds a
            // reference, so it ends up with the finished values.
            modsList.Add(aMod);

            String modSpe = "";
            ArrayList modAAList = new ArrayList();
            foreach (DataRow row in mergedModAATable.Rows)
            {
              if ((string)row["ModName"] == aMod.ModificationName)
              {
                String modAA = (String)row["AASymbolSingleLetter"];
                modAAList.Add(modAA);
              }
            }
            foreach (String modAA in modAAList)
            {
              modSpe += modAA;
            }
            aMod.ModificationSpecificity = modSpe;

            string lossFormula = aMod.ModificationLossFormula;
            string gainFormula = aMod.ModificationGainFormula;

            double monoMassValue = 0;
            double avgMassValue = 0;
            double apexMassValue = 0;
            ComputeDeltaMass(lossFormula, gainFormula, out monoMassValue, out avgMassValue, out apexMassValue);

            aMod.ModificationDeltaMass = monoMassValue;
            aMod.ModificationDeltaAvgMass = avgMassValue;
          }
        }
        return modsList.ToArray();
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetLink
    /// </summary>
    /// <param name="linkName"></param>
    public ILink GetLink(String linkName)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedDataSet is null.");
        return null;
      }

      string message = String.Format("Input param: {0}.", linkName);
      Trace.WriteLineIf(ts.TraceVerbose, message);

      ILink link = new Link();
      try
      {
        // The name is trimmed before the key lookup, and a missing link gives null.
        linkName = linkName.Trim();
        DataRow aLink = mergedDataSet.Tables["LinkTable"].Rows.Find(linkName);
        if (null != aLink)
        {
          link.LinkName = (string)aLink["LinkName"];
          link.LinkLossFormula = (string)aLink["LossFormula"];
          link.LinkGainFormula = (string)aLink["GainFormula"];
          link.LinkSpecificity = (string)aLink["AASymbolSingleLetter1"];
          link.LinkType = (E_ITEMTYPE)aLink["Type"];

          string lossFormula = link.LinkLossFormula;
          string gainFormula = link.LinkGainFormula;

          double monoMassValue = 0;
          double avgMassValue = 0;
          double apexMassValue = 0;
          // For the sample disulphide link, loss H2 with an empty gain gives minus the mass of two
          // hydrogens.
          ComputeDeltaMass(lossFormula, gainFormula, out monoMassValue, out avgMassValue, out apexMassValue);
          link.LinkDeltaMass = monoMassValue;
          link.LinkDeltaAvgMass = avgMassValue;

          return link;
        }
        return null;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetAllLink
    /// </summary>
    public ILink[] GetAllLink()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedDataSet is null.");
        return null;
      }
      mergedLinkTable = mergedDataSet.Tables["LinkTable"];
      if (mergedLinkTable == null) return null;
      int count = mergedLinkTable.Rows.Count;
      Link[] links = new Link[count];
      try
      {
        for (int i = 0; i < count; i++)
        {
          DataRow link = mergedLinkTable.Rows[i];
          links[i] = new Link();
          links[i].LinkName = (string)link["LinkName"];
          links[i].LinkLossFormula = (string)link["LossFormula"];
          links[i].LinkGainFormula = (string)link["GainFormula"];
          links[i].LinkSpecificity = (string)link["AASymbolSingleLetter1"];
          links[i].LinkType = (E_ITEMTYPE)link["Type"];

          string lossFormula = links[i].LinkLossFormula;
          string gainFormula = links[i].LinkGainFormula;

          double monoMassValue = 0;
          double avgMassValue = 0;
          double apexMassValue = 0;
          // Masses are computed for each row, so a link whose formula names an element without
          // isotope rows, or an unknown symbol, makes the whole call throw.
          ComputeDeltaMass(lossFormula, gainFormula, out monoMassValue, out avgMassValue, out apexMassValue);

          links[i].LinkDeltaMass = monoMassValue;
          links[i].LinkDeltaAvgMass = avgMassValue;
        }
        return links;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetReagent
    /// </summary>
    /// <param name="reagentName"></param>
    public IReagent GetReagent(String reagentName)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedDataSet is null.");
        return null;
      }

      string message = String.Format("Input param: {0}.", reagentName);
      Trace.WriteLineIf(ts.TraceVerbose, message);

      IReagent reagent = new Reagent();
      try
      {
        // The name is trimmed and looked up by key, and null is returned when it is absent.
        // Reagents carry no computed mass.
        reagentName = reagentName.Trim();
        DataRow aReagent = mergedDataSet.Tables["ReagentTable"].Rows.Find(reagentName);
        if (null != aReagent)
        {
          reagent.ReagentName = (string)aReagent["ReagentName"];
          reagent.ReagentCGainFormula = (string)aReagent["CGainFormula"];
          reagent.ReagentNGainFormula = (string)aReagent["NGainFormula"];
          reagent.ReagentCLossFormula = (string)aReagent["CLossFormula"];
          reagent.ReagentNLossFormula = (string)aReagent["NLossFormula"];
          reagent.ReagentCleavageRule = (string)aReagent["CleaveRule"];
          reagent.ReagentType = (E_ITEMTYPE)aReagent["Type"];

          return reagent;
        }
        return null;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetAllReagent
    /// </summary>
    public IReagent[] GetAllReagent()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null) return null;
      mergedReagentTable = mergedDataSet.Tables["ReagentTable"];
      if (mergedReagentTable == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedReagentTable is null.");
        return null;
      }
      int count = mergedReagentTable.Rows.Count;
      // Rows are copied in table order into an array sized to the row count.
      Reagent[] reagent = new Reagent[count];
      try
      {
        for (int i = 0; i < count; i++)
        {
          DataRow aReagent = mergedReagentTable.Rows[i];
          reagent[i] = new Reagent();
          reagent[i].ReagentName = (string)aReagent["ReagentName"];
          reagent[i].ReagentCGainFormula = (string)aReagent["CGainFormula"];
          reagent[i].ReagentNGainFormula = (string)aReagent["NGainFormula"];
          reagent[i].ReagentCLossFormula = (string)aReagent["CLossFormula"];
          reagent[i].ReagentNLossFormula = (string)aReagent["NLossFormula"];
          reagent[i].ReagentCleavageRule = (string)aReagent["CleaveRule"];
          reagent[i].ReagentType = (E_ITEMTYPE)aReagent["Type"];
        }
        return reagent;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetModsOfAA
    /// </summary>
    /// <param name="keyAA"></param>
    public String[] GetModsOfAA(String keyAA)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      String[] mods = null;

      string message = String.Format("Input param: {0}.", keyAA);
      Trace.WriteLineIf(ts.TraceVerbose, message);

      try
      {
        // Walks the child relations of AminoAcidTable to find the one named rAAtoModAA, so the
        // merged set must carry that relation. The result is null when that relation or the amino
        // acid is missing. keyAA is compared exactly, without trimming.
        foreach (DataRelation dRelation in mergedDataSet.Tables["AminoAcidTable"].ChildRelations)
        {
          if (dRelation.RelationName == "rAAtoModAA")
          {
            foreach (DataRow dRow in mergedDataSet.Tables["AminoAcidTable"].Rows)
            {
              if ((String)dRow["SymbolSingleLetter"] == keyAA)
              {
                // GetChildRows follows the relation from this amino acid to its ModAA rows. A
                // residue with no modifications yields an empty array rather than null.
                DataRow[] dRows = dRow.GetChildRows(dRelation);
                int count = dRows.Length;
                mods = new String[count];
                for (int i = 0; i < count; i++)
                {
                  DataRow dRowChild = dRows[i];
                  mods[i] = (String)dRowChild["ModName"];
                }
              }
            }
          }
        }
        return mods;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// MatchSetListBoxsForProtein
    /// </summary>
    public E_MATCH_MASS_SETS[] GetMatchSetsForProteinDigest()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      E_MATCH_MASS_SETS[] matchList = null;
      try
      {
        // A new array of fixed entries is built on each call, so callers may change it without
        // affecting later calls.
        matchList = new E_MATCH_MASS_SETS[4];
        matchList[0] = E_MATCH_MASS_SETS.E_LYS_ONE_MISCLEAVAGE;
        matchList[1] = E_MATCH_MASS_SETS.E_ARG_ONE_MISCLEAVAGE;
        matchList[2] = E_MATCH_MASS_SETS.E_RESIDUAL;
        matchList[3] = E_MATCH_MASS_SETS.E_LYS_ARG_END;
        return matchList;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// MatchSetListBoxsForSythetic
    /// </summary>
    public E_MATCH_MASS_SETS[] GetMatchSetsForSynthetic()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      E_MATCH_MASS_SETS[] matchList = null;
      try
      {
        // Five fixed entries, built anew on each call.
        matchList = new E_MATCH_MASS_SETS[5];
        matchList[0] = E_MATCH_MASS_SETS.E_SYNTHETIC_LIB_FULL;
        matchList[1] = E_MATCH_MASS_SETS.E_NEW_DD_ENTRY;
        matchList[2] = E_MATCH_MASS_SETS.E_NON_DD_ENTRY;
        matchList[3] = E_MATCH_MASS_SETS.E_INTACT_MOD;
        matchList[4] = E_MATCH_MASS_SETS.E_SAMPLE_ARTIFACT;
        return matchList;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// MatchSetListBoxsForProtein
    /// </summary>
    public E_MATCH_MASS_SETS[] GetMatchSetsForProtein()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      E_MATCH_MASS_SETS[] matchList = null;
      try
      {
        // Two fixed entries, built anew on each call.
        matchList = new E_MATCH_MASS_SETS[2];
        matchList[0] = E_MATCH_MASS_SETS.E_FASTA_FILE;
        matchList[1] = E_MATCH_MASS_SETS.E_CEL_FILE;
        return matchList;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo,Tm.Finish);
      }
    }

    /// <summary>
    /// MatchSetListBoxsForOligoNucleotide
    /// </summary>
    public E_MATCH_MASS_SETS[] GetMatchSetsForOligoNucleotide()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      E_MATCH_MASS_SETS[] matchList = null;
      try
      {
        // The DNA and RNA oligonucleotide variants return the same two entries, each as a new
        // array.
        matchList = new E_MATCH_MASS_SETS[2];
        matchList[0] = E_MATCH_MASS_SETS.E_SYNTHETIC_OLI_LIB_FULL;
        matchList[1] = E_MATCH_MASS_SETS.E_SAMPLE_ARTIFACT_OLI;

        return matchList;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// MatchSetListBoxsForRNAOligoNucleotide
    /// </summary>
    public E_MATCH_MASS_SETS[] GetMatchSetsForRNAOligoNucleotide()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      E_MATCH_MASS_SETS[] matchList = null;
      try
      {
        matchList = new E_MATCH_MASS_SETS[2];
        matchList[0] = E_MATCH_MASS_SETS.E_SYNTHETIC_OLI_LIB_FULL;
        matchList[1] = E_MATCH_MASS_SETS.E_SAMPLE_ARTIFACT_OLI;
        return matchList;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetAllFmoc
    /// </summary>
    public String[] GetAllFmoc()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null) return null;
      mergedFmocTable = mergedDataSet.Tables["FmocProtectingGroupTable"];
      if (mergedFmocTable == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedFmocTable is null.");
        return null;
      }
      int count = mergedFmocTable.Rows.Count;
      // Names are returned in table order, one slot per row.
      String[] fmoc = new String[count];
      try
      {
        for (int i = 0; i < count; i++)
        {
          DataRow fmocModName = mergedFmocTable.Rows[i];
          fmoc[i] = (String)fmocModName["ModName"];
        }
        return fmoc;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetAlltBoc
    /// </summary>
    public String[] GetAllTboc()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null) return null;
      mergedTbocTable = mergedDataSet.Tables["tBocProtectingGroupTable"];
      if (mergedTbocTable == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedTbocTable is null.");
        return null;
      }
      int count = mergedTbocTable.Rows.Count;
      // Same pattern as GetAllFmoc over the tBoc table.
      String[] tboc = new String[count];
      try
      {
        for (int i = 0; i < count; i++)
        {
          DataRow tbocModName = mergedTbocTable.Rows[i];
          tboc[i] = (String)tbocModName["ModName"];
        }
        return tboc;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetAllDNAMutation
    /// </summary>
    public IDNAPointMutation[] GetAllDNAMutation()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null) return null;
      mergedDNAMutationTable = mergedDataSet.Tables["DNAMutationTable"];
      if (mergedDNAMutationTable == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedDNAMutationTable is null.");
        return null;
      }
      int count = mergedDNAMutationTable.Rows.Count;
      // Each row becomes one mutation object with its from and to residues and its Type.
      DNAPointMutation[] dnaMutation = new DNAPointMutation[count];
      try
      {
        for (int i = 0; i < count; i++)
        {
          DataRow dnaMutationRow = mergedDNAMutationTable.Rows[i];
          dnaMutation[i] = new DNAPointMutation();
          dnaMutation[i].FromAA = (String)dnaMutationRow["FromAA"];
          dnaMutation[i].ToAA = (String)dnaMutationRow["ToAA"];
          dnaMutation[i].DNAMutationType = (E_ITEMTYPE)dnaMutationRow["Type"];
        }
        return dnaMutation;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetAllSampleArtifacts
    /// </summary>
    public String[] GetAllSampleArtifacts()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null) return null;
      mergedSampleArtifactsTable = mergedDataSet.Tables["SampleArtifactsTable"];
      if (mergedSampleArtifactsTable == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedSampleArtifactsTable is null.");
        return null;
      }
      int count = mergedSampleArtifactsTable.Rows.Count;
      // Returns the modification names of the sample-artifact table in row order.
      String[] sampleArtifactsMods = new String[count];
      try
      {
        for (int i = 0; i < count; i++)
        {
          DataRow sampleArtifacts = mergedSampleArtifactsTable.Rows[i];
          sampleArtifactsMods[i] = (String)sampleArtifacts["ModName"];
        }
        return sampleArtifactsMods;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetAllIntactProteinModification
    /// </summary>
    public IIntactProteinModification[] GetAllIntactProteinModification()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null) return null;
      mergedProteinModificationTable = mergedDataSet.Tables["IntactProteinModificationTable"];
      if (mergedProteinModificationTable == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedIntactProteinModificationTable is null.");
        return null;
      }
      int count = mergedProteinModificationTable.Rows.Count;
      IntactProteinModification[] proteinMods = new IntactProteinModification[count];
      try
      {
        for (int i = 0; i < count; i++)
        {
          DataRow proteinModification = mergedProteinModificationTable.Rows[i];
          proteinMods[i] = new IntactProteinModification();
          proteinMods[i].ModName = (String)proteinModification["ModName"];
          // MaxLimit is unboxed straight to int, so a row with no value there throws
          // InvalidCastException.
          proteinMods[i].MaxLimit = (int)proteinModification["MaxLimit"];
        }
        return proteinMods;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetPredictedModificationMaxLimit
    /// </summary>
    public IPredictedModificationMaxLimit GetPredictedModificationMaxLimit()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null) return null;
      mergedPredictedModificationMaxLimitTable = mergedDataSet.Tables["PredictedModificationMaxLimitTable"];
      if (mergedPredictedModificationMaxLimitTable == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedPredictedModificationMaxLimitTable is null.");
        return null;
      }
      int count = mergedPredictedModificationMaxLimitTable.Rows.Count;
      PredictedModificationMaxLimit predictedModMaxLimit = new PredictedModificationMaxLimit();
      try
      {

        // Only the first row is read; an empty table makes Rows[0] throw.
        DataRow predictedMaxLimit = mergedPredictedModificationMaxLimitTable.Rows[0];
        predictedModMaxLimit.ProteinMaxLimit = (int)predictedMaxLimit["ProteinMaxLimit"];
        predictedModMaxLimit.ProteinDigestMaxLimit = (int)predictedMaxLimit["ProteinDigestMaxLimit"];
        return predictedModMaxLimit;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// AddModification
    /// </summary>
    /// <param name="objModification"></param>
    public void AddModification(IModification objModification)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        if (objModification == null)
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Error - input param objModification is null");
          throw new System.ArgumentNullException("objModification object is null");
        }

        String modname = objModification.ModificationName;

        // A duplicate name is only traced here. The Rows.Add below then fails on
        // ModificationTable's primary key, before any ModAA row is touched.
        DataRow mod = mergedDataSet.Tables["ModificationTable"].Rows.Find(modname);
        if (null != mod)
        {
          Trace.WriteLineIf(ts.TraceVerbose, "objModification already exists");
        }

        // The row goes into the merged set only. It reaches the custom files at the next
        // SaveCustomDataDictionary, and only if its Type is E_USER_DEFINE.
        DataRow newModRow = mergedDataSet.Tables["ModificationTable"].NewRow();
        newModRow["ModName"] = modname;
        newModRow["LossFormula"] = objModification.ModificationLossFormula;
        newModRow["GainFormula"] = objModification.ModificationGainFormula;
        newModRow["Type"] = objModification.ModificationType;
        mergedDataSet.Tables["ModificationTable"].Rows.Add(newModRow);

        // Each character of the trimmed specificity becomes one ModAATable row. For example, STY
        // gives rows for S, T and Y, while STS gives only two, because the second S is found by
        // the two-part key and skipped.
        string modSpe = objModification.ModificationSpecificity;
        modSpe = modSpe.Trim();
        int length = modSpe.Length;
        for (int i = 0; i < length; i++)
        {
          char c = modSpe[i];
          object[] findValues = new object[2] { modname, c };
          DataRow row = mergedDataSet.Tables["ModAATable"].Rows.Find(findValues);
          if (null == row)
          {
            DataRow newModAARow = mergedDataSet.Tables["ModAATable"].NewRow();
            newModAARow["ModName"] = modname;
            newModAARow["AASymbolSingleLetter"] = c;
            mergedDataSet.Tables["ModAATable"].Rows.Add(newModAARow);
          }
        }
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// AddLinkms
    /// </summary>
    /// <param name="objLink"></param>
    public void AddLink(ILink objLink)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        if (objLink == null)
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Error - input param objLink is null");
          throw new System.ArgumentNullException("objLink object is null");
        }

        String linkName = objLink.LinkName;

        // Unlike AddModification and AddReagent, a duplicate name is rejected here with
        // ArgumentOutOfRangeException before any row is added.
        DataRow link = mergedDataSet.Tables["LinkTable"].Rows.Find(linkName);
        if (null != link)
        {
          Trace.WriteLineIf(ts.TraceVerbose, "objLink already exists");
          throw new System.ArgumentOutOfRangeException("objLink already exists");
        }

        DataRow newLinkRow = mergedDataSet.Tables["LinkTable"].NewRow();
        newLinkRow["LinkName"] = linkName;
        newLinkRow["LossFormula"] = objLink.LinkLossFormula;
        newLinkRow["GainFormula"] = objLink.LinkGainFormula;
        newLinkRow["AASymbolSingleLetter1"] = objLink.LinkSpecificity;
        newLinkRow["Type"] = objLink.LinkType;
        mergedDataSet.Tables["LinkTable"].Rows.Add(newLinkRow);
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// AddReagent
    /// </summary>
    /// <param name="objReagent"></param>
    public void AddReagent(IReagent objReagent)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        if (objReagent == null)
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Error - input param objModification is null");
          throw new System.ArgumentNullException("objModification object is null");
        }

        String reagentName = objReagent.ReagentName;

        // As in AddModification, an existing name is only traced, and the Rows.Add below then
        // fails on the primary key.
        DataRow reagent = mergedDataSet.Tables["ReagentTable"].Rows.Find(reagentName);
        if (null != reagent)
        {
          Trace.WriteLineIf(ts.TraceVerbose, "objReagent already exists");
        }

        DataRow newReagentRow = mergedDataSet.Tables["ReagentTable"].NewRow();
        newReagentRow["ReagentName"] = reagentName;
        newReagentRow["CleaveRule"] = objReagent.ReagentCleavageRule;
        newReagentRow["NGainFormula"] = objReagent.ReagentNGainFormula;
        newReagentRow["CGainFormula"] = objReagent.ReagentCGainFormula;
        newReagentRow["NLossFormula"] = objReagent.ReagentNLossFormula;
        newReagentRow["CLossFormula"] = objReagent.ReagentCLossFormula;
        newReagentRow["Type"] = objReagent.ReagentType;

        mergedDataSet.Tables["ReagentTable"].Rows.Add(newReagentRow);
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// ModifyModification
    /// </summary>
    /// <param name="oldModName"></param>
    /// <param name="newMod"></param>
    public void ModifyModification(String oldModName, IModification newMod)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        // The old modification must exist, a new name must not already be taken, and the
        // specificity must be non-empty. All three are checked before any row changes, so a failed
        // check leaves the tables as they were.
        DataRow mod1 = mergedDataSet.Tables["ModificationTable"].Rows.Find(oldModName);
        if (null == mod1)
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Error - Old modification doesn't exists");
          throw new System.ArgumentOutOfRangeException("Old modification doesn't exist");
        }

        if (newMod.ModificationName != oldModName)
        {
          DataRow mod = mergedDataSet.Tables["ModificationTable"].Rows.Find(newMod.ModificationName);
          if (null != mod)
          {
            throw new System.ArgumentOutOfRangeException("New Modification already exists");
          }
        }

        if (newMod.ModificationSpecificity == "")
          throw new System.ArgumentOutOfRangeException("Mofidication's specificity is empty");

        // remove rows in ModAATable
        mergedModAATable = mergedDataSet.Tables["ModAATable"];
        if (mergedModAATable == null) return;
        ArrayList delRow = new ArrayList();
        // Matching rows are collected first and removed afterwards, because removing from Rows
        // inside the foreach would break the enumeration. Rows.Remove drops them outright rather
        // than marking them Deleted.
        foreach (DataRow modAARow in mergedModAATable.Rows)
        {
          String modName = (String)modAARow["ModName"];
          if ((String)modAARow["ModName"] == oldModName)
          {
            delRow.Add(modAARow);
          }
        }

        foreach (DataRow dRow in delRow)
        {
          mergedModAATable.Rows.Remove(dRow);
        }


        // The ModAA rows of the old name are already gone when the key changes, so no old residue
        // row is carried over to the new name.
        mod1["ModName"] = newMod.ModificationName;
        mod1["LossFormula"] = newMod.ModificationLossFormula;
        mod1["GainFormula"] = newMod.ModificationGainFormula;
        mod1["Type"] = newMod.ModificationType;

        // Only the old name is evicted. The next GetModification under the new name rebuilds and
        // caches it from the updated rows.
        if (_modificationCache != null)
          _modificationCache.Remove(oldModName);

        String modSpe = newMod.ModificationSpecificity;
        // One ModAA row is added per character without a Find check, so a specificity that repeats
        // a letter fails on the two-column key partway through.
        foreach (char c in modSpe)
        {

          DataRow modAARow2 = mergedModAATable.NewRow();
          modAARow2["ModName"] = newMod.ModificationName;
          modAARow2["AASymbolSingleLetter"] = c;
          mergedModAATable.Rows.Add(modAARow2);
        }
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    public DataTable RemoveRows(DataTable dTable, string colName)
    {
      Hashtable hash = new Hashtable();
      ArrayList ar = new ArrayList();

      // Keeps the first row for each distinct value of colName and removes later duplicates. For
      // the values X, Y, X, only the third row goes.
      foreach (DataRow row in dTable.Rows)
      {
        if (hash.Contains(row[colName]))
          ar.Add(row);
        else
          hash.Add(row[colName], string.Empty);
      }

      // Rows are removed only after the scan, since removing during the foreach over Rows would
      // break the enumeration.
      foreach (DataRow row in ar)
      {
        dTable.Rows.Remove(row);
      }

      return dTable;
    }

    /// <summary>
    /// ModifyLink
    /// </summary>
    /// <param name="oldName"></param>
    /// <param name="newItem"></param>
    public void ModifyLink(String oldName, ILink newItem)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {

        // link
        if (newItem.LinkName != oldName)
        {
          DataRow link = mergedDataSet.Tables["LinkTable"].Rows.Find(newItem.LinkName);
          if (null != link)
          {
            throw new System.ArgumentOutOfRangeException("New link already exists");
          }
        }

        DataRow link1 = mergedDataSet.Tables["LinkTable"].Rows.Find(oldName);
        if (null != link1)
        {
          link1["LinkName"] = newItem.LinkName;
          link1["LossFormula"] = newItem.LinkLossFormula;
          link1["GainFormula"] = newItem.LinkGainFormula;
          link1["AASymbolSingleLetter1"] = newItem.LinkSpecificity;
          link1["Type"] = newItem.LinkType;
        }
        else
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Old link doesn't exist");
          throw new System.ArgumentOutOfRangeException("Old link doesn't exist");
        }
      }
      catch (Exception objException)
      {
        // Failures are traced and, in debug builds, raise an assertion before being rethrown
        // unchanged.
        Trace.WriteLineIf(ts.TraceError, "Error - " + objException.Message);
        Debug.Assert(false, objException.Message);
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// ModifyReagent
    /// </summary>
    /// <param name="oldName"></param>
    /// <param name="newItem"></param>
    public void ModifyReagent(String oldName, IReagent newItem)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        // reagent
        DataRow reagent1 = mergedDataSet.Tables["ReagentTable"].Rows.Find(oldName);
        // The old row is fetched first, but it is changed only after the duplicate check passes
        // and only if it exists.
        if (newItem.ReagentName != oldName)
        {
          DataRow reagent = mergedDataSet.Tables["ReagentTable"].Rows.Find(newItem.ReagentName);
          if (null != reagent)
          {
            throw new System.ArgumentOutOfRangeException("New reagent already exists");
          }
        }

        if (null != reagent1)
        {
          reagent1["ReagentName"] = newItem.ReagentName;
          reagent1["CleaveRule"] = newItem.ReagentCleavageRule;
          reagent1["NGainFormula"] = newItem.ReagentNGainFormula;
          reagent1["CGainFormula"] = newItem.ReagentCGainFormula;
          reagent1["NLossFormula"] = newItem.ReagentNLossFormula;
          reagent1["CLossFormula"] = newItem.ReagentCLossFormula;
          reagent1["Type"] = newItem.ReagentType;
        }
        else
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Old reagent doesn't exist");
          throw new System.ArgumentOutOfRangeException("Old reagent doesn't exists");
        }
      }
      catch (Exception objException)
      {
        Trace.WriteLineIf(ts.TraceError, (object)ts.TraceError, "Error - " + objException.Message);
        Debug.Assert(false, objException.Message);
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// DeleteModification
    /// </summary>
    /// <param name="deleteItem"></param>
    public void DeleteModification(String deleteItem)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        // The ModAA rows for the name are removed before the modification row is marked deleted,
        // so no residue row is left pointing at a missing modification.
        DataRow mod = mergedDataSet.Tables["ModificationTable"].Rows.Find(deleteItem);
        if (null != mod)
        {
          ArrayList modAARows = new ArrayList();
          mergedModAATable = mergedDataSet.Tables["ModAATable"];
          foreach (DataRow modAARow in mergedModAATable.Rows)
          {
            String modName = (String)modAARow["ModName"];
            if ((String)modAARow["ModName"] == deleteItem)
            {
              modAARows.Add(modAARow);
            }
          }
          foreach (DataRow dRow in modAARows)
          {
            mergedModAATable.Rows.Remove(dRow);
          }

          // AcceptChanges on both sets turns the Deleted mark into real removal, and it also
          // commits any other pending edits in those sets.
          mod.Delete();
          customDataSet.AcceptChanges();
          mergedDataSet.AcceptChanges();

          // The cache entry is evicted so a later GetModification does not return the deleted
          // modification.
          if (_modificationCache != null && _modificationCache.ContainsKey(deleteItem))
            _modificationCache.Remove(deleteItem);
        }
        else
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Error - deleteItem doesn't exist");
          string message = String.Format("Input param: {0}.", deleteItem);
          Trace.WriteLineIf(ts.TraceVerbose, message);
          throw new System.ArgumentOutOfRangeException("deleteItem doesn't exist");
        }
      }
      catch (Exception objException)
      {
        Trace.WriteLineIf(ts.TraceError, "Error - " + objException.Message);
        Debug.Assert(false, objException.Message);
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// DeleteLink
    /// </summary>
    /// <param name="deleteItem"></param>
    public void DeleteLink(String deleteItem)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        DataRow link = mergedDataSet.Tables["LinkTable"].Rows.Find(deleteItem);
        if (null != link)
        {
          // The row is marked deleted and then removed for good by AcceptChanges; an unknown name
          // throws ArgumentOutOfRangeException.
          link.Delete();
          customDataSet.AcceptChanges();
          mergedDataSet.AcceptChanges();
        }
        else
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Error - deleteItem doesn't exist");
          string message = String.Format("Input param: {0}.", deleteItem);
          Trace.WriteLineIf(ts.TraceVerbose, message);
          throw new System.ArgumentOutOfRangeException("deleteItem doesn't exist");
        }
      }
      catch (Exception objException)
      {
        Trace.WriteLineIf(ts.TraceError, "Error - " + objException.Message);
        Debug.Assert(false, objException.Message);
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// DeleteReagent
    /// </summary>
    /// <param name="deleteItem"></param>
    public void DeleteReagent(String deleteItem)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        DataRow reagent = mergedDataSet.Tables["ReagentTable"].Rows.Find(deleteItem);
        if (null != reagent)
        {
          // Same delete-then-accept sequence as DeleteLink, applied to ReagentTable.
          reagent.Delete();
          customDataSet.AcceptChanges();
          mergedDataSet.AcceptChanges();
        }

        else
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Error - deleteItem doesn't exist");
          string message = String.Format("Input param: {0}.", deleteItem);
          Trace.WriteLineIf(ts.TraceVerbose, message);
          throw new System.ArgumentOutOfRangeException("deleteItem doesn't exist");
        }
      }
      catch (Exception objException)
      {
        Trace.WriteLineIf(ts.TraceError, "Error - " + objException.Message);
        Debug.Assert(false, objException.Message);
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// DeleteAminoAcid
    /// </summary>
    /// <param name="keyAA"></param>
    public void DeleteAminoAcid(String keyAA)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        DataRow aa = mergedDataSet.Tables["AminoAcidTable"].Rows.Find(keyAA);
        if (null != aa)
        {
          // Only the AminoAcidTable row is deleted and accepted here; the method itself makes no
          // change to other tables.
          aa.Delete();
          customDataSet.AcceptChanges();
          mergedDataSet.AcceptChanges();
        }
        else
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Error - deleteItem doesn't exist");
          string message = String.Format("Input param: {0}.", keyAA);
          Trace.WriteLineIf(ts.TraceVerbose, message);
          throw new System.ArgumentOutOfRangeException("deleteItem doesn't exist");
        }
      }
      catch (Exception objException)
      {
        Trace.WriteLineIf(ts.TraceError, "Error - " + objException.Message);
        Debug.Assert(false, objException.Message);
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// AddAminoAcid
    /// </summary>
    /// <param name="keyAA"></param>
    public void AddAminoAcid(String keyAA)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        // Does nothing when the symbol already exists. A new symbol X gets placeholder values: the
        // three-letter symbol XXX, and X as both name and formula.
        DataRow aa = mergedDataSet.Tables["AminoAcidTable"].Rows.Find(keyAA);
        if (null == aa)
        {
          DataRow newAA = mergedDataSet.Tables["AminoAcidTable"].NewRow();
          newAA["SymbolSingleLetter"] = keyAA;
          newAA["SymbolThreeLetter"] = keyAA + keyAA + keyAA;
          newAA["AAName"] = keyAA;
          newAA["ResFormula"] = keyAA;
          newAA["Type"] = 1; // Note here E_ITEMTYPE.E_USER_DEFINE is assigned.
          mergedDataSet.Tables["AminoAcidTable"].Rows.Add(newAA);
        }
      }
      catch (Exception objException)
      {
        Trace.WriteLineIf(ts.TraceError, "Error - " + objException.Message);
        Debug.Assert(false, objException.Message);
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// ValidateElements
    /// </summary>
    /// <param name="arrElement"></param>
    public bool ValidateElements(String[] arrElement)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      bool isValid = false;
      try
      {
        if (arrElement == null)
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Error - arrElement is null");
          throw new System.ArgumentNullException("arrElement object is null or empty");
        }
        // Stops at the first unknown symbol and throws rather than returning false, so a normal
        // return is true. An empty array passes.
        int length = arrElement.Length;
        for (int i = 0; i < length; i++)
        {
          String element = arrElement[i];
          DataRow eRow = mergedDataSet.Tables["ElementTable"].Rows.Find(element);
          if (null == eRow)
          {
            isValid = false;
            string message = String.Format("Error - Invalid element: {0}.", element);
            Trace.WriteLineIf(ts.TraceVerbose, message);
            throw new System.ArgumentOutOfRangeException(message);
          }
        }
        isValid = true;
        return isValid;
      }
      catch (Exception objException)
      {
        Trace.WriteLineIf(ts.TraceError, "Error - " + objException.Message);
        Debug.Assert(false, objException.Message);
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// ValidateModifications
    /// </summary>
    /// <param name="arrModName"></param>
    public bool ValidateModifications(String[] arrModName)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      bool isValid = false;
      try
      {
        if (arrModName == null)
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Error - arrModName is null");
          throw new System.ArgumentNullException("arrModName object is null or empty");
        }
        // Same rule as ValidateElements: names are used untrimmed, the first unknown one throws,
        // and an empty array passes.
        int length = arrModName.Length;
        for (int i = 0; i < length; i++)
        {
          String modName = arrModName[i];
          DataRow mod = mergedDataSet.Tables["ModificationTable"].Rows.Find(modName);
          if (null == mod)
          {
            isValid = false;
            string message = String.Format("Error - Invalid modification: {0}.", modName);
            Trace.WriteLineIf(ts.TraceVerbose, message);
            throw new System.ArgumentOutOfRangeException(message);
          }
        }
        isValid = true;
        return isValid;
      }
      catch (Exception objException)
      {
        Trace.WriteLineIf(ts.TraceError, "Error - " + objException.Message);
        Debug.Assert(false, objException.Message);
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// ValidateLinks
    /// </summary>
    /// <param name="arrLinkName"></param>
    public bool ValidateLinks(String[] arrLinkName)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      bool isValid = false;
      try
      {
        if (arrLinkName == null)
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Error - arrLinkName is null");
          throw new System.ArgumentNullException("arrLinkName object is null or empty");
        }
        // Same rule for link names: the first name that Find misses throws, and an empty array
        // passes.
        int length = arrLinkName.Length;
        for (int i = 0; i < length; i++)
        {
          String linkName = arrLinkName[i];
          DataRow link = mergedDataSet.Tables["LinkTable"].Rows.Find(linkName);
          if (null == link)
          {
            isValid = false;
            string message = String.Format("Error - Invalid link {0}.", linkName);
            Trace.WriteLineIf(ts.TraceVerbose, message);
            throw new System.ArgumentOutOfRangeException(message);
          }
        } // end for
        isValid = true;
        return isValid;
      }
      catch (Exception objException)
      {
        Trace.WriteLineIf(ts.TraceError, "Error - " + objException.Message);
        Debug.Assert(false, objException.Message);
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// ValidateSequenceStringAAs
    /// </summary>
    /// <param name="strSeqStringAA"></param>
    public bool ValidateSequenceStringAAs(String strSeqStringAA)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      bool isValid = false;
      try
      {
        if (strSeqStringAA == null || strSeqStringAA == String.Empty)
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Error - strSeqStringAA is null");
          throw new System.ArgumentNullException("strSeqStringAA object is null or empty");
        }
        // The sequence is trimmed and each character must be a SymbolSingleLetter key; the first
        // miss throws. For example, " AR " trims to AR and passes when A and R exist.
        strSeqStringAA = strSeqStringAA.Trim();
        int length = strSeqStringAA.Length;
        for (int i = 0; i < length; i++)
        {
          char aa = strSeqStringAA[i];
          DataRow aaRow = mergedDataSet.Tables["AminoAcidTable"].Rows.Find(aa);
          if (null == aaRow)
          {
            isValid = false;
            string message = String.Format("Error - Invalid amino acid: {0}.", aa);
            Trace.WriteLineIf(ts.TraceVerbose, message);
            throw new System.ArgumentOutOfRangeException(message);
          }
        }
        isValid = true;
        return isValid;
      }
      catch (Exception objException)
      {
        Trace.WriteLineIf(ts.TraceError, "Error - " + objException.Message);
        Debug.Assert(false, objException.Message);
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// ValidateOligoNucleotideSequence
    /// </summary>
    /// <param name="strSeqStringAA"></param>
    public bool ValidateOligoNucleotideSequence(String strSeqStringAA)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      bool isValid = false;
      try
      {
        if (strSeqStringAA == null || strSeqStringAA == String.Empty)
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Error - strSeqStringAA is null");
          throw new System.ArgumentNullException("strSeqStringAA object is null or empty");
        }

        strSeqStringAA = strSeqStringAA.Trim();
        int length = strSeqStringAA.Length;
        for (int i = 0; i < length; i++)
        {
          char aa = strSeqStringAA[i];
          // Each character must be a Symbol key in DNANucleotideTable, and the first miss throws.
          DataRow oligNucRow = mergedDataSet.Tables["DNANucleotideTable"].Rows.Find(aa);
          if (null == oligNucRow)
          {
            isValid = false;
            string message = String.Format("Error - Invalid oligonucleotide symbol: {0}.", aa);
            Trace.WriteLineIf(ts.TraceVerbose, message);
            throw new System.ArgumentOutOfRangeException(message);
          }
        }

        isValid = true;
        return isValid;
      }
      catch (Exception objException)
      {
        Trace.WriteLineIf(ts.TraceError, "Error - " + objException.Message);
        Debug.Assert(false, objException.Message);
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// ValidateElement
    /// </summary>
    /// <param name="element"></param>
    public bool ValidateElement(String element)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      bool isValid = false;
      try
      {
        if (element == null || element == String.Empty)
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Error - element is null");
          string message = String.Format("Input param: {0}.", element);
          Trace.WriteLineIf(ts.TraceVerbose, message);
          throw new System.ArgumentNullException("element object is null or empty");
        }
        // Find on a string key follows the DataSet's CaseSensitive setting, which is false by
        // default, so c could match the C row.
        DataRow eRow = DDMergedDataSet.Tables["ElementTable"].Rows.Find(element);
        if (null == eRow)
        {
          isValid = false;
          string message = String.Format("Error - Invalid element: {0}.", element);
          Trace.WriteLineIf(ts.TraceVerbose, message);
          throw new System.ArgumentOutOfRangeException(message);
        }
        // The exact string comparison then rejects a match that differs only in case, which makes
        // the element check case-sensitive.
        string storedSymbol = eRow["ElementSymbol"] as String;
        if (storedSymbol == element)
        {
          isValid = true;
        }
        else
        {
          isValid = false;
          string message = String.Format("Error - Invalid element: {0}.", element);
          Trace.WriteLineIf(ts.TraceVerbose, message);
          throw new System.ArgumentOutOfRangeException(message);
        }
        return isValid;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// AddElementCountsList
    /// </summary>
    /// <param name="targetElementCountsList"></param>
    /// <param name="gainElementCountsList"></param>
    public void AddElementCountsList(ref SortedList targetElementCountsList, SortedList gainElementCountsList)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

      SortedList tg;

      // When both lists are null nothing happens. When only the target is null it becomes the gain
      // list itself, not a copy, so later changes to one show in the other.
      if (targetElementCountsList == null && gainElementCountsList == null)
      {
        return;
      }
      else if (targetElementCountsList == null && gainElementCountsList != null)
      {
        tg = gainElementCountsList;
        targetElementCountsList = tg;
        return;
      }
      else if (gainElementCountsList == null && targetElementCountsList != null)
      {
        tg = targetElementCountsList;
        targetElementCountsList = tg;
        return;
      }

      try
      {
        tg = targetElementCountsList;
        // Adds each positive gain count into the target in place, and counts of zero or less are
        // ignored. For example, target C3 H5 with gain H2 O1 becomes C3 H7 O1.
        foreach (string gainElement in gainElementCountsList.Keys)
        {
          int gainCount = (int)gainElementCountsList[gainElement];
          if (gainCount > 0)
          {
            if (tg.Contains(gainElement))
            {
              tg[gainElement] = (int)tg[gainElement] + gainCount;
            }
            else
            {
              tg.Add(gainElement, gainCount);
            }
          }
        }
        targetElementCountsList = tg;
      }
      catch
      {
        targetElementCountsList = null;
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// SubtractElementCountsList
    /// </summary>
    /// <param name="targetElementCountsList"></param>
    /// <param name="lossElementCountsList"></param>    
    public void SubtractElementCountsList(ref SortedList targetElementCountsList, SortedList lossElementCountsList)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

      SortedList tl;

      // Returns with no change when either list is null.
      if (targetElementCountsList == null || lossElementCountsList == null)
      {
        return;
      }

      try
      {
        tl = targetElementCountsList;
        foreach (string lossElement in lossElementCountsList.Keys)
        {
          int lossCount = (int)lossElementCountsList[lossElement];
          if (lossCount > 0)
          {
            if (tl.Contains(lossElement))
            {
              // Subtracts in place, and only a count of exactly zero removes the key. For example,
              // C3 H5 minus H5 leaves C3 with no H entry.
              tl[lossElement] = (int)tl[lossElement] - lossCount;
              Debug.Assert((int)tl[lossElement] >= 0);
              if ((int)tl[lossElement] == 0)
              {
                tl.Remove(lossElement);
              }
            }
            else
            {
              // A positive loss for an element absent from the target throws. Counts already
              // subtracted stay subtracted in that list object, and the catch sets the caller's
              // reference to null.
              tl = null;
              string message = String.Format("Element {0} doesn't exist in target.", lossElement);
              Trace.WriteLineIf(ts.TraceVerbose, message);
              throw new System.ArgumentOutOfRangeException(message);
            }
          }
        }
        targetElementCountsList = tl;
      }
      catch
      {
        targetElementCountsList = null;
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetElementCountsList
    /// </summary>
    /// <param name="formula"></param>
    /// <param name="elementCountsList"></param>
    public bool GetElementCountsList(string formula, out SortedList elementCountsList)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      bool parseSuccess = false;
      elementCountsList = null;

      // Null or empty input throws before parsing, and the out list stays null.
      if (formula == null || formula == string.Empty)
      {
        elementCountsList = null;
        parseSuccess = false;
        Trace.WriteLineIf(ts.TraceVerbose, "Error - formula is null or empty");
        throw new System.ArgumentNullException("formula is null or empty");
      }

      try
      {
        formula = formula.Trim();
        // ParseFormula splits the formula, then ValidateElement checks each symbol and throws on
        // an unknown or wrongly cased one; the catch clears the out list and rethrows. On success
        // C2H6O gives C:2, H:6, O:1.
        SortedList countsList = ParseFormula(formula);
        bool bElementValid = true;
        string invalidElement = "";
        foreach (string element in countsList.Keys)
        {
          bool isValid = ValidateElement(element);
          if (!isValid)
          {
            bElementValid = false;
            invalidElement = element;
            break;
          }
        }

        if (bElementValid == false)
        {
          parseSuccess = false;
          countsList = null;
          elementCountsList = null;
          string message = String.Format("Invalid element: {0} in formula {1}", invalidElement, formula);
          Trace.WriteLineIf(ts.TraceVerbose, message);
          Debug.Assert(false, message);
        }
        else
        {
          parseSuccess = true;
          elementCountsList = countsList;
        }
        return parseSuccess;
      }
      catch(Exception e)
      {
        SortedList countsList = null;
        elementCountsList = null;
        parseSuccess = false;
        Trace.WriteLineIf(ts.TraceError, "Error - " + e.Message);
        Debug.Assert(false, e.Message);
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// ValidateParseFormula
    /// </summary>
    /// <param name="formula"></param>
    /// <param name="elements"></param>
    /// <param name="counts"></param>
    public bool ValidateParseFormula(string formula, out string[] elements, out int[] counts)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      bool parseSuccess = false;
      elements = null;
      counts = null;

      if (formula == null || formula == string.Empty)
      {
        SortedList countsList = null;
        parseSuccess = false;
        Trace.WriteLineIf(ts.TraceVerbose, "Error - formula is null or empty");
        throw new System.ArgumentNullException("formula is null or empty");
      }

      try
      {
        formula = formula.Trim();
        // Parses and checks the formula like GetElementCountsList, then flattens the result into
        // parallel arrays in key order. For example, H2O gives the elements H, O with counts 2, 1.
        SortedList countsList = ParseFormula(formula);
        bool bElementValid = true;
        string invalidElement = "";
        foreach (string element in countsList.Keys)
        {
          bool isValid = ValidateElement(element);
          if (!isValid)
          {
            bElementValid = false;
            invalidElement = element;
            break;
          }
        }

        if (bElementValid == false)
        {
          parseSuccess = false;
          countsList = null;
          elements = null;
          counts = null;
          string message = String.Format("Invalid element: {0} in formula {1}", invalidElement, formula);
          Trace.WriteLineIf(ts.TraceVerbose, message);
        }
        else
        {
          parseSuccess = true;
          int count = countsList.Count;
          elements = new string[count];
          counts = new int[count];
          int i = 0;
          foreach (string element in countsList.Keys)
          {
            elements[i] = element;
            counts[i] = (int)(countsList[element]);
            i++;
          }
        }
        return parseSuccess;
      }
      catch (Exception objException)
      {
        SortedList countsList = null;
        parseSuccess = false;
        Trace.WriteLineIf(ts.TraceError, "Error: " + objException.Message);
        Debug.Assert(false, objException.Message);
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// ParseFormula
    /// </summary>
    /// <param name="molecularFormula"></param>
    private SortedList ParseFormula(string molecularFormula)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        // Splits the formula before each capital letter and hands each piece to Collect. C3H5NO
        // becomes C3, H5, N, O, and NaCl becomes Na, Cl because lowercase letters stay with their
        // capital.
        SortedList countsList = new SortedList();

        molecularFormula = molecularFormula.Trim();
        int length = molecularFormula.Length;
        int startPos = 0;

        while (startPos < length)
        {
          int endPos = length;

          // Other characters, such as parentheses, stay inside a piece. They either yield a symbol
          // that validation rejects or make Collect's int.Parse throw, for example on 3)2.
          for (int j = startPos + 1; j < length; j++)
          {
            char theChar = molecularFormula[j];
            if (theChar >= 'A' && theChar <= 'Z')
            {
              endPos = j;
              break;
            }
          }

          string element = molecularFormula.Substring(startPos, endPos - startPos);
          Collect(element, countsList);
          startPos = endPos;
        }

        return countsList;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// Collect
    /// </summary>
    /// <param name="element"></param>
    /// <param name="elementCounts"></param>
    private void Collect(string element, SortedList elementCounts)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      try
      {
        int length = element.Length;
        // The element name is everything before the first digit and the count is the rest, with no
        // digit meaning a count of 1. Repeats add up, so CH3CH2 gives C:2 and H:5.
        int countStartPos = length;

        for (int j = 0; j < length; j++)
        {
          if (element[j] >= '0' && element[j] <= '9')
          {
            countStartPos = j;
            break;
          }
        }


        string elementName = element.Substring(0, countStartPos);
        int count = 0;
        if (countStartPos == length)
          count = 1;
        else
          count = int.Parse(element.Substring(countStartPos));

        if (elementCounts.Contains(elementName))
          elementCounts[elementName] = count + (int)(elementCounts[elementName]);
        else
          elementCounts.Add(elementName, count);
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }
    /// <summary>
    /// CalculateElementMass
    /// </summary>
    /// <param name="symbol"></param>
    /// <param name="monoMass"></param>
    /// <param name="avgMass"></param>
    /// <param name="apexMass"></param>
    public void CalculateElementMass(String symbol, out double monoMass, out double avgMass, out double apexMass)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      monoMass = 0;
      avgMass = 0;
      apexMass = 0;

      try
      {
        // The symbol is trimmed and every isotope row is scanned for it, so the cost grows with
        // the size of IsotopeTable.
        symbol = symbol.Trim();

        ArrayList atomicMassList = new ArrayList();
        ArrayList moleFractionList = new ArrayList();
        foreach (DataRow isotope in DDMergedDataSet.Tables["IsotopeTable"].Rows)
        {
          if ((String)isotope["ElementSymbol"] == symbol)
          {
            double mW;
            double mf;
            mW = (double)isotope["AtomicMass"];
            atomicMassList.Add(mW);
            mf = (double)isotope["MoleFraction"];
            moleFractionList.Add(mf);
          }
        }
        int size = atomicMassList.Count;
        
        // An element with no isotope rows has no mass and throws ArgumentNullException rather than
        // returning zeros.
        if (size == 0) {
          string message = String.Format("Element {0} has no mass because no isotope is defined.", symbol);
          Trace.WriteLineIf(ts.TraceVerbose, message);
          throw new System.ArgumentNullException(message); 
        }

        //
        // There are elements that doesn't have mono mass, like N14 is not all 0.
        // In this case we search for the most abundant mass and use this mass as monoMass.
        //
        double mostAbundantMass = (double)atomicMassList[0];
        double mostAbundantMoleFraction = (double)moleFractionList[0];
        // The mono mass is the mass of the isotope with the largest mole fraction, and the strict
        // comparison keeps the earlier row on a tie. For the sample carbon this gives 12.0.
        for (int i = 1; i < size; i++) {
          double currentMoleFraction = (double) moleFractionList[i];
          if (mostAbundantMoleFraction < currentMoleFraction) {
            mostAbundantMass = (double) atomicMassList[i];
            mostAbundantMoleFraction = currentMoleFraction;
          }
        }
        monoMass = mostAbundantMass;


        double totalMoleFraction = 0;
        for (int i = 0; i < size; i++)
        {
          double mW = (double)atomicMassList[i];
          // The average mass is the sum of each mass times its fraction over 100. For carbon, 12.0
          // × 0.9889 + 13.003355 × 0.0111 ≈ 12.0111.
          double fraction = (double)moleFractionList[i] / 100;
          double apexmass = mW * fraction;
          avgMass += apexmass;
          totalMoleFraction += fraction;
        }

        int temp = (int)totalMoleFraction;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetElementListMass
    /// </summary>
    /// <param name="elementList"></param>
    /// <param name="elementCounts"></param>
    /// <param name="dMonoMass"></param>
    /// <param name="dAvgMass"></param>
    /// <param name="dApexMass"></param>
    public void GetElementListMass(String[] elementList, int[] elementCounts, out double dMonoMass, out double dAvgMass, out double dApexMass)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      dMonoMass = 0;
      dAvgMass = 0;
      dApexMass = 0;
      // The two arrays are parallel: each element's masses are multiplied by its count and summed.
      // With the sample carbon, C3 adds 3 × 12.0 = 36.0 to the mono mass. elementCounts must be at
      // least as long as elementList.
      if (elementList == null || elementCounts == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "elementList or elementCounts is null");
        throw new System.ArgumentNullException("elementList or elementCounts is null");
      }
      try
      {
        Debug.Assert(elementList.Length > 0);
        for (int i = 0; i < elementList.Length; i++)
        {
          double mono;
          double avg;
          double apex;
          CalculateElementMass(elementList[i], out mono, out avg, out apex);
          dMonoMass += mono * elementCounts[i];
          dAvgMass += avg * elementCounts[i];
          dApexMass += apex * elementCounts[i];
        }
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetSequenceFormula
    /// </summary>
    /// <param name="seqType"></param>
    /// <param name="sequence"></param>
    /// <param name="bAddNCTerm"></param>
    /// <param name="formula"></param>
    public void GetSequenceFormula(E_SEQUENCE_TYPE seqType, string[] sequence, bool bAddNCTerm, out string formula)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      formula = "";
      if (sequence == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "sequence is null");
        throw new System.ArgumentNullException("sequence is null");
      }
      try
      {
        // Element totals from every residue of every string are gathered in one sorted list, so
        // the output lists each element once.
        SortedList formulaList = new SortedList();

        // protein sequence
        int length = sequence.Length;
        for (int i = 0; i < length; i++)
        {
          String aa = sequence[i];
          aa = aa.Trim();
          // With bAddNCTerm each string is wrapped in ^ and $, and an empty string becomes ^$
          // alone, so the terminal groups' formulas are counted too. Those symbols must then exist
          // as rows to pass validation.
          if (bAddNCTerm && aa == String.Empty)
          {
            aa = "^$";
          }
          else if (bAddNCTerm && aa != String.Empty)
          {
            aa = "^" + aa + "$";
          }
          if (aa != String.Empty)
          {
            SortedList aaList;
            bool bSeqValid = false;
            // GetAminoAcidCounts validates the string and throws on any unknown character, so the
            // bSeqValid check below only sees valid sequences.
            GetAminoAcidCounts(aa, out aaList, out bSeqValid);
            if (!bSeqValid)
            {
              Trace.WriteLineIf(ts.TraceVerbose, "Sequence is not valid");
              throw new System.ArgumentOutOfRangeException("Sequence is not valid"); ;
            }
            else
            {
              for (int j = 0; j < aaList.Count; j++)
              {
                int count = (int)aaList.GetByIndex(j);
                char residue = (char)aaList.GetKey(j);
                DataRow aaRow;
                // Oligonucleotide sequences read the Formula column of the nucleotide table; every
                // other type reads ResFormula from AminoAcidTable.
                if (seqType == E_SEQUENCE_TYPE.E_OLIGONUCLEOTIDE)
                {
                  aaRow = DDMergedDataSet.Tables["DNANucleotideTable"].Rows.Find(residue);
                }
                else
                {
                  aaRow = DDMergedDataSet.Tables["AminoAcidTable"].Rows.Find(residue);
                }
                // A residue with no row in the chosen table adds nothing to the formula.
                if (null != aaRow)
                {
                  string aaFormula;
                  if (seqType == E_SEQUENCE_TYPE.E_OLIGONUCLEOTIDE)
                  {
                    aaFormula = (string)aaRow["Formula"];
                  }
                  else
                  {
                    aaFormula = (string)aaRow["ResFormula"];
                  }
                  if (aaFormula == null || aaFormula == String.Empty)
                  {
                    Trace.WriteLineIf(ts.TraceVerbose, "formula is null or empty");
                    throw new System.ArgumentOutOfRangeException("formula is null or empty");
                  }
                  else
                  {
                    string[] elementList;
                    int[] elementCounts;
                    bool bValid = ValidateParseFormula(aaFormula, out elementList, out elementCounts);
                    if (!bValid)
                    {
                      string message = "Invalid formula: " + aaFormula + " for amino acid: " + residue;
                      Trace.WriteLineIf(ts.TraceVerbose, message);
                      throw new System.ArgumentOutOfRangeException(message);
                    }
                    for (int k = 0; k < elementList.Length; k++)
                    {
                      // Each element count of the residue formula is multiplied by how often the
                      // residue occurs. For example, AA adds C6 H10 N2 O2.
                      int currentElementCount = elementCounts[k] * count;
                      string currentElement = elementList[k];
                      if (formulaList.Contains(currentElement))
                        formulaList[currentElement] = (int)(formulaList[currentElement]) + currentElementCount;
                      else
                        formulaList.Add(currentElement, currentElementCount);
                    }
                  }
                }
              }
            }
          }
        } // for protein sequence

        // Elements are written in sorted key order as symbol and count, with a count of 1 written
        // out. The single residue A without terminals gives C3H5N1O1.
        for (int i = 0; i < formulaList.Count; i++)
        {
          int count = (int)formulaList.GetByIndex(i);
          string element = (string)formulaList.GetKey(i);
          string information = element + count;
          formula += information;
        }
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetAminoAcidCounts
    /// </summary>
    /// <param name="sequence"></param>
    /// <param name="aaList"></param>
    /// <param name="bSeqValid"></param>
    public void GetAminoAcidCounts(string sequence, out SortedList aaList, out bool bSeqValid)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      aaList = null;
      bSeqValid = false;

      if (sequence == null || sequence == string.Empty)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "sequence is null");
        throw new System.ArgumentNullException("sequence object is null or empty");
      }

      try
      {
        sequence = sequence.Trim();
        ArrayList InvalidAA;
        // Validation collects every unknown character, but any miss makes this method throw before
        // counting.
        bSeqValid = ValidateSequenceAAsNCTerms(sequence, out InvalidAA);
        if (!bSeqValid)
        {
          Trace.WriteLineIf(ts.TraceVerbose, "Sequence is not valid");
          throw new System.ArgumentOutOfRangeException("Sequence is not valid"); ;
        }

        // Counts each character, with keys ordered by character code. ^AAR$ gives $:1, A:2, R:1,
        // ^:1.
        aaList = new SortedList();
        int length = sequence.Length;
        for (int i = 0; i < length; i++)
        {
          char aa = sequence[i];
          if (aaList.Contains(aa))
          {
            aaList[aa] = (int)(aaList[aa]) + 1;
          }
          else
          {
            aaList.Add(aa, 1);
          }
        }
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// ValidateSequenceAAsNCTerms
    /// </summary>
    /// <param name="strSeqStringAA"></param>
    /// <param name="arrInvalidAA"></param>
    public bool ValidateSequenceAAsNCTerms(String strSeqStringAA, out ArrayList arrInvalidAA)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      bool isValid = false;
      arrInvalidAA = null;
      try
      {
        if (strSeqStringAA == null || strSeqStringAA == String.Empty)
        {
          Trace.WriteLineIf(ts.TraceVerbose, "strSeqStringAA is null");
          throw new System.ArgumentNullException("strSeqStringAA object is null or empty");
        }
        strSeqStringAA = strSeqStringAA.Trim();
        int length = strSeqStringAA.Length;


        // Unlike ValidateSequenceStringAAs, this does not stop at the first miss: every unknown
        // character is added to the out list, so AXZ with X and Z missing reports both.
        for (int i = 0; i < length; i++)
        {
          char aa = strSeqStringAA[i];
          DataRow aaRow = DDMergedDataSet.Tables["AminoAcidTable"].Rows.Find(aa);
          if (null == aaRow)
          {
            isValid = false;
            if (arrInvalidAA == null)
              arrInvalidAA = new ArrayList();
            arrInvalidAA.Add(aa);

            string message = String.Format("Invalid amino acid: {0}.", aa);
            Trace.WriteLineIf(ts.TraceVerbose, message);
          }
        }
        // Valid exactly when no unknown character was found. The out list stays null on success.
        isValid = arrInvalidAA == null;
        return isValid;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetFormulaMass
    /// </summary>
    /// <param name="strFormula"></param>
    /// <param name="dMonoMass"></param>
    /// <param name="dAvgMass"></param>
    /// <param name="dApexMass"></param>
    public void GetFormulaMass(string strFormula, out double dMonoMass, out double dAvgMass, out double dApexMass)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      dMonoMass = 0;
      dAvgMass = 0;
      dApexMass = 0;

      try
      {
        strFormula = strFormula.Trim();

        // A blank formula gives zero for all three masses. Otherwise the formula must parse and
        // every element must have isotope rows, so H2O gives 2 × mass(H) + mass(O).
        if (strFormula != string.Empty)
        {
          string[] calculateFormulaElement;
          int[] calculateFormulaCount;
          bool bValid = ValidateParseFormula(strFormula, out calculateFormulaElement, out calculateFormulaCount);
          if (!bValid)
          {
            string message = "Invalid formula: " + strFormula;
            Trace.WriteLineIf(ts.TraceVerbose, message);
            throw new System.ArgumentOutOfRangeException(message);
          }
          GetElementListMass(calculateFormulaElement, calculateFormulaCount, out dMonoMass, out dAvgMass, out dApexMass);
        }
      }

      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// ComputeDeltaMass
    /// </summary>
    /// <param name="strLossFormula"></param>
    /// <param name="strGainFormula"></param>
    /// <param name="dDeltaMonoM"></param>
    /// <param name="dDeltaAvgM"></param>
    /// <param name="dDeltaApexM"></param>
    public void ComputeDeltaMass(string strLossFormula, string strGainFormula, out double dDeltaMonoM, out double dDeltaAvgM, out double dDeltaApexM)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      dDeltaMonoM = 0;
      dDeltaAvgM = 0;
      dDeltaApexM = 0;

      try
      {
        double dGMonoM = 0;
        double dGAvgM = 0;
        double dGApexM = 0;

        // Either formula may be blank and then counts as zero mass. The delta is gain minus loss
        // for each of the three masses.
        strGainFormula = strGainFormula.Trim();
        if (strGainFormula != string.Empty)
        {
          GetFormulaMass(strGainFormula, out dGMonoM, out dGAvgM, out dGApexM);
        }

        double dLMonoM = 0;
        double dLAvgM = 0;
        double dLApexM = 0;
        strLossFormula = strLossFormula.Trim();
        if (strLossFormula != string.Empty)
        {
          GetFormulaMass(strLossFormula, out dLMonoM, out dLAvgM, out dLApexM);
        }

        // A loss without a gain gives a negative delta, as for the sample disulphide link, whose
        // loss is H2 and gain is empty.
        dDeltaMonoM = dGMonoM - dLMonoM;
        dDeltaAvgM = dGAvgM - dLAvgM;
        dDeltaApexM = dGApexM - dLApexM;

      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }


    /// <summary>
    /// GetDNANucleotide
    /// </summary>
    /// <param name="symbol"></param>
    public IDNANucleotide GetDNANucleotide(String symbol)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null)
      {
        Trace.WriteLineIf(ts.TraceError, "Error - mergedDataSet is null.");
        return null;
      }

      string message = String.Format("Input param: {0}.", symbol);
      Trace.WriteLineIf(ts.TraceVerbose, message);

      // The symbol is trimmed before the key lookup, and null is returned when it is absent.
      symbol = symbol.Trim();

      DNANucleotide nucleotide = new DNANucleotide();
      try
      {
        DataRow nc = mergedDataSet.Tables["DNANucleotideTable"].Rows.Find(symbol);
        if (null != nc)
        {
          nucleotide.DNANucleotideName = (String)nc["Name"];
          nucleotide.DNANucleotideSymbol = (String)nc["Symbol"];
          nucleotide.DNANucleotideFormula = (String)nc["Formula"];
          nucleotide.DNANucleotideType = (E_ITEMTYPE)nc["Type"];
          return nucleotide;
        }
        return null;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetAllDNANucleotide
    /// </summary>
    public IDNANucleotide[] GetAllDNANucleotideNoNCTerm()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null) return null;
      mergedNucleotideTable = mergedDataSet.Tables["DNANucleotideTable"];
      if (mergedNucleotideTable == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedDNANucleotideTable is null.");
        return null;
      }
      int count = mergedNucleotideTable.Rows.Count;
      DNANucleotide[] nc = new DNANucleotide[count];
      try
      {
        for (int i = 0; i < count; i++)
        {
          DataRow element = mergedNucleotideTable.Rows[i];
          string symbol = (String)element["Symbol"];
          // Rows whose symbol is ^ or $ are not filled in.
          if ((symbol != "^") && (symbol != "$"))
          {
            nc[i] = new DNANucleotide();
            nc[i].DNANucleotideName = (String)element["Name"];
            nc[i].DNANucleotideSymbol = (String)element["Symbol"];
            nc[i].DNANucleotideFormula = (String)element["Formula"];
            nc[i].DNANucleotideType = (E_ITEMTYPE)element["Type"];
          }
        }
        return nc;
      }
      catch
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetAllDNANucleotide
    /// </summary>
    public IDNANucleotide[] GetAllDNANucleotide()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null) return null;
      mergedNucleotideTable = mergedDataSet.Tables["DNANucleotideTable"];
      if (mergedNucleotideTable == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedDNANucleotideTable is null.");
        return null;
      }
      int count = mergedNucleotideTable.Rows.Count;
      DNANucleotide[] nc = new DNANucleotide[count];
      try
      {
        for (int i = 0; i < count; i++)
        {
          DataRow element = mergedNucleotideTable.Rows[i];
          // Copies every nucleotide row, including any terminal symbols, in table order.
          nc[i] = new DNANucleotide();
          nc[i].DNANucleotideName = (String)element["Name"];
          nc[i].DNANucleotideSymbol = (String)element["Symbol"];
          nc[i].DNANucleotideFormula = (String)element["Formula"];
          nc[i].DNANucleotideType = (E_ITEMTYPE)element["Type"];
        }
        return nc;
      }
      catch
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetRNANucleotide
    /// </summary>
    /// <param name="symbol"></param>
    public IRNANucleotide GetRNANucleotide(String symbol)
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null)
      {
        Trace.WriteLineIf(ts.TraceError, "Error - mergedDataSet is null.");
        return null;
      }

      string message = String.Format("Input param: {0}.", symbol);
      Trace.WriteLineIf(ts.TraceVerbose, message);

      symbol = symbol.Trim();

      RNANucleotide nucleotide = new RNANucleotide();
      try
      {
        // Same trim-and-find pattern as GetDNANucleotide, over RNANucleotideTable.
        DataRow nc = mergedDataSet.Tables["RNANucleotideTable"].Rows.Find(symbol);
        if (null != nc)
        {
          nucleotide.RNANucleotideName = (String)nc["Name"];
          nucleotide.RNANucleotideSymbol = (String)nc["Symbol"];
          nucleotide.RNANucleotideFormula = (String)nc["Formula"];
          nucleotide.RNANucleotideType = (E_ITEMTYPE)nc["Type"];
          return nucleotide;
        }
        return null;
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetAllRNANucleotide
    /// </summary>
    public IRNANucleotide[] GetAllRNANucleotide()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null) return null;
      mergedRNANucleotideTable = mergedDataSet.Tables["RNANucleotideTable"];
      if (mergedRNANucleotideTable == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedRNANucleotideTable is null.");
        return null;
      }
      int count = mergedRNANucleotideTable.Rows.Count;
      RNANucleotide[] nc = new RNANucleotide[count];
      try
      {
        for (int i = 0; i < count; i++)
        {
          DataRow element = mergedRNANucleotideTable.Rows[i];
          nc[i] = new RNANucleotide();
          nc[i].RNANucleotideName = (String)element["Name"];
          nc[i].RNANucleotideSymbol = (String)element["Symbol"];
          nc[i].RNANucleotideFormula = (String)element["Formula"];
          nc[i].RNANucleotideType = (E_ITEMTYPE)element["Type"];
        }
        return nc;
      }
      catch
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetRNANucleotideNoNCTerm
    /// </summary>
    public IRNANucleotide[] GetAllRNANucleotideNoNCTerm()
    {
      Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
      if (mergedDataSet == null) return null;
      mergedRNANucleotideTable = mergedDataSet.Tables["RNANucleotideTable"];
      if (mergedRNANucleotideTable == null)
      {
        Trace.WriteLineIf(ts.TraceVerbose, "Error - mergedRNANucleotideTable is null.");
        return null;
      }
      int count = mergedRNANucleotideTable.Rows.Count;
      RNANucleotide[] nc = new RNANucleotide[count];
      try
      {
        for (int i = 0; i < count; i++)
        {
          DataRow element = mergedRNANucleotideTable.Rows[i];
          string symbol = (String)element["Symbol"];
          // Rows whose symbol is ^ or $ are not filled in, as in the DNA variant.
          if ((symbol != "^") && (symbol != "$"))
          {
            nc[i] = new RNANucleotide();
            nc[i].RNANucleotideName = (String)element["Name"];
            nc[i].RNANucleotideSymbol = (String)element["Symbol"];
            nc[i].RNANucleotideFormula = (String)element["Formula"];
            nc[i].RNANucleotideType = (E_ITEMTYPE)element["Type"];
          }
        }
        return nc;
      }
      catch
      {
        throw;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// GetLatestDictionaryWriteTime
    /// </summary>
    public static DateTime GetLatestDictionaryWriteTime()
    {
      // Reads the custom file's timestamp in the version folder that load and save use. A missing
      // file yields the default time that File.GetLastWriteTime returns.
      string custFile = CustomerHomePath + @"ChemicalDataDictionary\custom\" + CustomVersionFolder() + Path.DirectorySeparatorChar + @"datadictionarycustom_peptide.xml";
      return File.GetLastWriteTime(custFile);
    }

    /// <summary>
    /// The custom dictionary's version folder, as LoadDataDictionary picks it: B.06.00 or B.05.00
    /// where that preset folder exists, else the assembly's informational version.
    /// </summary>
    static string CustomVersionFolder()
    {
      AssemblyInformationalVersionAttribute assemblyInfoAttribute =
      Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false)[0] as AssemblyInformationalVersionAttribute;
      // Both folders are checked again on each call, so creating or removing a preset version
      // folder changes the path that later saves and timestamp reads use.
      return Directory.Exists(CustomerHomePath + @"ChemicalDataDictionary\preset\B.06.00") ? "B.06.00" :
        Directory.Exists(CustomerHomePath + @"ChemicalDataDictionary\preset\B.05.00") ? "B.05.00" : assemblyInfoAttribute.InformationalVersion;
    }
    #endregion

    /// <summary>
    /// One switch shared by all instances. Its level comes from the application configuration under
    /// the name ChemDataDictionary and is Off when nothing is configured; every Trace.WriteLineIf
    /// call above tests TraceInfo, TraceVerbose or TraceError on it.
    /// </summary>
    protected static TraceSwitch ts = new TraceSwitch("ChemDataDictionary", "");
  }
}
