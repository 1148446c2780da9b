#!/usr/bin/env bash
# Writes the machine registry values that the programs and parts read at start, into Mono's registry
# (HKLM lives in /etc/mono/registry/LocalMachine, or $MONO_REGISTRY_PATH/LocalMachine when that is set).
# Values point at folders inside this checkout (run/...), which are created here.
# Key paths are taken from the code's own constants, not spelled here.
# Usage: tools/setup-registry.sh        (root needed for /etc/mono/registry unless MONO_REGISTRY_PATH is set)
set -euo pipefail
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
RUN="$ROOT/run"

# const NAME = "..." from a part's file, with C# escapes (\\) turned into single backslashes.
const() { sed -n "s/.*const string $2 = @\?\"\(.*\)\";.*/\1/p" "$ROOT"/$1 | head -1 | sed 's/\\\\/\\/g'; }

P075='075_*/src/MassSpectrometry/LCMSAcquisition/PelriBex/Globals.cs'
ACQ_KEY="$(const "$P075" '[A-Z]*_WORKSTATION_ACQ')"
BASE_KEY="$(const "$P075" '[A-Z]*BASEREGKEY')"
QUANT_KEY="$(const "$P075" QuantRegPath)"
VERSION_KEY="$(const '050_*/src/CommonControls/LansaLio/Globals.cs' VersionFullPathKey)"
# Part 089: the product key its configuration dialog opens by default (the Acq key's sibling named by its resource IDS_DEFAULT_SOFTWARE).
P089_KEY="${ACQ_KEY%\\*}\\$(sed -n '/"IDS_DEFAULT_SOFTWARE"/{n;s/.*<value>\(.*\)<\/value>.*/\1/p}' "$ROOT"/089_*/src/Properties/Resources.resx)"

# ship PART SOURCE DEST [-n]: copies a part's shipped file or folder into run/ when the part has it (-n: keeps the files there);
# a folder of DEST that is a link (one of two names, below) takes the files into the folder it names.
ship() { local src; src=$(ls -d "$ROOT"/$1_*/config/$2 2>/dev/null | head -1 || true); [ -n "$src" ] || return 0; mkdir -p "$3"
  (cd "$(dirname "$src")" && tar cf - "$(basename "$src")") | tar xf - -C "$3" --keep-directory-symlink ${4:+--skip-old-files}; }

mkdir -p "$RUN/InstallHome" "$RUN/CustomerHome/Instr/default" "$RUN/QuantHome" "$RUN/CustomerHome/Data"

# Instrument configuration read beside the customer home (MS technique and model), kept if present.
# The code names it with backslashes, which Mono 6 (no MONO_IOMAP) takes literally in File.Exists,
# so it is written under that literal name as well as under the real folders.
for INSTR in "$RUN/CustomerHome/Instr/default/InstrumentInfo.xml" "$RUN/CustomerHome/Instr\\default\\InstrumentInfo.xml"; do
[ -f "$INSTR" ] || cat > "$INSTR" <<XML
<Application_Keys>
  <Key><Name>ConfiguredMSDevice</Name><Value>${MS_DEVICE:-QTOF}</Value></Key>
  <Key><Name>ConfiguredMSModel</Name><Value>${MS_MODEL:-0000}</Value></Key>
</Application_Keys>
XML
done

# Part 062: instrument configuration (an LC and an MS module: the Q-TOF, or the QQQ with MS_DEVICE=QQQ, with the QQQ's device driver
# and device information files) and the device-type catalogs it loads, kept if present.
if [ "${MS_DEVICE:-}" = QQQ ]; then ship 062 QQQ/instr/default/. "$RUN/CustomerHome/instr/default/" -n; fi
ship 062 instr/default/InstrConfig.xml "$RUN/CustomerHome/instr/default/" -n
for f in "$ROOT"/062_*/config/Configuration/System/*.xml; do ship 062 "Configuration/System/$(basename "$f")" "$RUN/InstallHome/Configuration/System/" -n; done

# Part 106: the role map its sign-in reads from <Home>/configuration/system/default, kept if present.
ship 106 CommandRoleMap.xml "$RUN/InstallHome/configuration/system/default/" -n

# Part 022: the console's context file, read from <Home>/Configuration/System/Core, kept if present.
ship 022 Configuration/System/Core/contexts.xml "$RUN/InstallHome/Configuration/System/Core/" -n

# Part 076: the console's pane catalogs, read from <Home>/Configuration/System/Core and /<MS technique> (replaced: they follow the build).
ship 076 Configuration/System/. "$RUN/InstallHome/Configuration/System/"
# and the schema of its custom menu files, read from <CustomerHome>/Configuration/System/Console/CustomMenus.
ship 076 CustomerHome/Configuration/System/Console/CustomMenus/CustomMenu.xsd "$RUN/CustomerHome/Configuration/System/Console/CustomMenus/"

# Part 039: the spectrum pane's plot lists, read from <Home>/Config/<MS technique or Core> (replaced: they follow the build).
ship 039 Config "$RUN/InstallHome/"

# Part 090: the study wizard's study creator entry, read from <CustomerHome>/Configuration/study_creators by 059 and 105, kept if present.
ship 090 Configuration/study_creators "$RUN/CustomerHome/Configuration/" -n
# Part 060: the study wizard's page configuration with the optimizer page, kept if present.
ship 060 Configuration/study_creators "$RUN/CustomerHome/Configuration/" -n

# Part 079: the QQQ technique's app configuration naming its script plug-in (MSAcqScript), kept if present.
ship 079 Configuration/system/QQQ/app_config.xml "$RUN/CustomerHome/Configuration/system/QQQ/" -n
# The quantitation console stand-in that 079's SCP_Opt_Quant starts from <Quant Home>/bin.
if [ -f "$ROOT/bin/QuantConsole.exe" ]; then mkdir -p "$RUN/QuantHome/bin"; cp "$ROOT/bin/QuantConsole.exe" "$RUN/QuantHome/bin/"; fi

# Part 001: the method export's template for the MS device, read from <Home>ReportTemplates\acquisitionmethod\xml\<UI language>\ (a backslash name,
# which Mono takes literally in File.Exists and as separators when loading: both forms), for the invariant and English UI languages.
for LNG in IVL ENU; do for T in "$RUN/InstallHome/ReportTemplates\\acquisitionmethod\\xml\\$LNG\\QTOF_export.xsl" "$RUN/InstallHome/ReportTemplates/acquisitionmethod/xml/ENU/QTOF_export.xsl"; do
  mkdir -p "$(dirname "$T")"; cp "$ROOT"/001_*/config/ReportTemplates/acquisitionmethod/xml/QTOF_export.xsl "$T"; done; done

# Part 038: the preset chemical data dictionary, read from <CustomerHome>/ChemicalDataDictionary/preset/B.06.00, kept if present.
ship 038 ChemicalDataDictionary "$RUN/CustomerHome/" -n
# The code joins these folders with backslashes, which Mono takes as one literal name when writing: those names link to the real folders.
for KIND in preset custom; do mkdir -p "$RUN/CustomerHome/ChemicalDataDictionary/$KIND/B.06.00"; L="$RUN/CustomerHome/ChemicalDataDictionary\\$KIND\\B.06.00"; [ -e "$L" ] || ln -s "$RUN/CustomerHome/ChemicalDataDictionary/$KIND/B.06.00" "$L"; done

# Part 068: the optimizer database's table schemas, read from <CustomerHome>Databases/Optimizer (replaced: they follow the build), and its
# empty tables, which make that folder the default database (kept if present).
ship 068 Databases/Optimizer/. "$RUN/CustomerHome/Databases/Optimizer/" -n
for f in "$ROOT"/068_*/config/Databases/Optimizer/*.xsd; do ship 068 "Databases/Optimizer/$(basename "$f")" "$RUN/CustomerHome/Databases/Optimizer/"; done

# Part 049: the reprocessing utility's default worklist template, read from <CustomerHome>/Worklist Templates\DAReprocessing (real and backslash-named folders), kept if present.
for D in "$RUN/CustomerHome/Worklist Templates/DAReprocessing" "$RUN/CustomerHome/Worklist Templates\\DAReprocessing"; do mkdir -p "$D"; cp -n "$ROOT"/049_*/config/DAReprocessing_default.wkt "$D/"; done

# Parts 027 and 067: DA info and custom column schemas, and the data file contents template, read below <Home>/schemas (replaced: they follow the build).
ship 027 schemas "$RUN/InstallHome/"
ship 067 schemas "$RUN/InstallHome/"

# Parts 066, 112, 119: the device image configuration the dashboard's device plug-ins read from <AcqHome>/Configuration/system, kept if present.
ship 119 Configuration/system/SCICDeviceImageConfig.xml "$RUN/InstallHome/Configuration/system/" -n
# Part 052: the sample container catalogue, read from <Home>/Configuration/System/Core, kept if present.
ship 052 Configuration/System/Core/SampleContainerInfo.xml "$RUN/InstallHome/Configuration/System/Core/" -n

# Part 095: the method comparison's master table, read from <CustomerHome>/Configuration/system/default, kept if present.
ship 095 Configuration/system/default/MethodXmlConfig.xml "$RUN/CustomerHome/Configuration/system/default/" -n

# Part 033: the instrument techniques it offers, read from <Home>/configuration/instruments/UI, kept if present.
ship 033 configuration/instruments/UI "$RUN/InstallHome/configuration/instruments/" -n
# Part 081: the optimizer's last-setting file and default setting, and its worklist template, read from <CustomerHome>, kept if present.
ship 081 Configuration/Optimizer "$RUN/CustomerHome/Configuration/" -n
ship 081 'Worklist*/default.wkt' "$RUN/CustomerHome/Worklist Templates/" -n

# Part 011: the worklist page's blank template, read from <CustomerHome>/Worklist Templates\default.wkt, kept if present.
for F in "$RUN/CustomerHome/Worklist Templates/default.wkt" "$RUN/CustomerHome/Worklist Templates\\default.wkt"; do mkdir -p "$(dirname "$F")"; cp -n "$ROOT"/011_*/config/default.wkt "$F"; done

# The device values saved into each data file (part 072).
ship 072 Configuration/System/DeviceConfigInfoSettings.xml "$RUN/InstallHome/Configuration/System/" -n

# Parts 043 and 115: the qualitative and quantitative data-analysis operations whose method tabs 097 loads, read from
# <Home>/Configuration/DA_Operations/<operation>/<culture> (en-US; the invariant culture reads the operation's folder itself), kept if present.
for D in "$ROOT"/043_*/config/Configuration/DA_Operations/* "$ROOT"/115_*/config/Configuration/DA_Operations/*; do
  OP="$RUN/InstallHome/Configuration/DA_Operations/$(basename "$D")"; mkdir -p "$OP/en-US"; cp -n "$D"/en-US/*.xml "$OP/en-US/"; cp -n "$D"/en-US/*.xml "$OP/"; done
# Their assemblies are named relative to <Home>/bin (and 081 starts the study manager from there): the programs' folder.
[ -e "$RUN/InstallHome/bin" ] || ln -s "$ROOT/bin" "$RUN/InstallHome/bin"

# Part 105: the study creators, read from <CustomerHome>/Configuration\study_creators\ (one backslash-named folder under Mono: a link to the real one), in the folder of the installed UI language.
L="$RUN/CustomerHome/Configuration\\study_creators\\"; [ -e "$L" ] || ln -s "$RUN/CustomerHome/Configuration/study_creators" "$L"

# Part 063: the optimizer's run parameters, read from <CustomerHome>configuration\Optimizer (lower case, as the code names it), and its method and report templates, read from <Home>Schemas\QQQ\Optimizer (replaced: they follow the build).
ship 063 Configuration/Optimizer/. "$RUN/CustomerHome/configuration/Optimizer/"
ship 063 Schemas/QQQ/Optimizer/. "$RUN/InstallHome/Schemas/QQQ/Optimizer/"
# Its report needs the spreadsheet program as installed for the user who runs it: the options key its add-ins are listed in (HKCU, which Mono
# keeps in ~/.mono/registry; written below) and the add-ins it asks for by title in the user's add-in library, <ApplicationData>/Microsoft/AddIns
# (empty files, which the add-in stand-in stubs/Microsoft.Office.Interop.Excel finds by name), kept if present.
OFFICE_KEY="$(sed -n 's/.*Registry.CurrentUser.OpenSubKey(@"\([^"]*\)".*/\1/p' "$ROOT"/063_*/src/OptimizerReports.cs | head -1)"
ADDINS="${XDG_CONFIG_HOME:-$HOME/.config}/Microsoft/AddIns"; mkdir -p "$ADDINS"
sed -n 's/.*addIns\["\(.*\)"\].*/\1/p' "$ROOT"/063_*/src/OptimizerReports.cs | while read -r A; do ls "$ADDINS/$A".xla* >/dev/null 2>&1 || : > "$ADDINS/$A.xla"; done

# Parts 107 and 014: the logical instrument's signal order and run priorities, read from <AcqHome>/Configuration/system/LI, kept if present.
ship 107 Configuration/system/LI/DataSignalReOrder.xml "$RUN/InstallHome/Configuration/system/LI/" -n
ship 014 Configuration/system/LI/RunPriorityList.xml "$RUN/InstallHome/Configuration/system/LI/" -n

# Part 053: the compounds browser's settings and column captions, read from <CustomerHome>Configuration\Optimizer (kept if present), and the
# schema of the records it hands back, read from <Home>Schemas\QQQ\Optimizer (replaced: it follows the build).
ship 053 Configuration/Optimizer/OptCompoundBrowserConfig.xml "$RUN/CustomerHome/Configuration/Optimizer/" -n
ship 053 Configuration/Optimizer/OptMapping.csv "$RUN/CustomerHome/Configuration/Optimizer/" -n
ship 053 Schemas/QQQ/Optimizer/. "$RUN/InstallHome/Schemas/QQQ/Optimizer/"

# Part 055: the optimizer study's schemas (OptimizationInfo, MethodInfo, CompoundList), read from <Home>Schemas\QQQ\Optimizer.
ship 055 Schemas/QQQ/Optimizer/. "$RUN/InstallHome/Schemas/QQQ/Optimizer/"

# Part 120: the default method a new method starts from, kept if present.
ship 120 CustomerHome/methods/default.m "$RUN/CustomerHome/methods/" -n

# The map file generator's study types and mappings (100), kept if present, and the worklist columns it maps to, which the study wizard's
# pages (011) read too (replaced: they follow the build); the folder it offers example input files from.
ship 100 configuration/system/default/MapGen_Config.xml "$RUN/CustomerHome/configuration/system/default/" -n
ship 100 configuration/system/default/WklsColumns.xml "$RUN/CustomerHome/configuration/system/default/"
mkdir -p "$RUN/CustomerHome/worklist_import"

# Default script timeout in seconds (part 070 reads it when a script has no configuration of its own), kept if present.
SCFG="$RUN/CustomerHome/configuration/system/default/script_config.xml"
[ -f "$SCFG" ] || { mkdir -p "$(dirname "$SCFG")"; echo "<ScriptConfig><Timeout>${SCRIPT_TIMEOUT:-300}</Timeout></ScriptConfig>" > "$SCFG"; }

# Windows takes folder names whatever their case; Mono does not (MONO_IOMAP maps backslashes only). Folders made above under
# names that differ only in case become one: the others' files move into the first (those already there kept), and each other
# name becomes a link to it. The names the code uses beside the shipped one are links too, and so is the folder of Mono's UI
# language (IVL) to the shipped language folder, so that a program that writes one and another that reads the other meet.
one_folder() { local d="$1" t; for t in "$(dirname "$d")"/*; do
  [ "$t" != "$d" ] && [ "${t,,}" = "${d,,}" ] || continue
  if [ -d "$t" ] && [ ! -L "$t" ]; then cp -a -n "$t/." "$d/"; rm -rf "$t"; fi
  [ -e "$t" ] || [ -L "$t" ] || ln -s "$(basename "$d")" "$t"; done; }
while D=$(find "$RUN" -mindepth 1 -type d | LC_ALL=C sort -f | awk '{k=tolower($0)} k==p{print d; exit} {p=k; d=$0}') && [ -n "$D" ]; do one_folder "$D"; done
link() { [ -d "$1/$2" ] && [ ! -L "$1/$2" ] && { cp -a -n "$1/$2/." "$1/$3/"; rm -rf "${1:?}/$2"; }; [ -e "$1/$2" ] || ln -s "$3" "$1/$2"; }
mkdir -p "$RUN/CustomerHome/appstore"; link "$RUN/CustomerHome" AppStore appstore
# The customer's temporary folder: 004's and 058's jobs log to <CustomerHome>temp\mstools.log, 095, 026, 027 and 079 use <CustomerHome>Temp.
mkdir -p "$RUN/CustomerHome/temp"; link "$RUN/CustomerHome" Temp temp
# The data folder: 005 names it <CustomerHome>data, the others Data.
link "$RUN/CustomerHome" data Data
link "$RUN/InstallHome/schemas" Default default
for C in "$RUN"/CustomerHome/Configuration/study_creators/*/; do for L in "$C"[Ee][Nn][Uu]; do [ -d "$L" ] && ! [ -L "$L" ] && link "${C%/}" IVL "$(basename "$L")"; done; done
link "$RUN/InstallHome/ReportTemplates/acquisitionmethod/xml" IVL ENU

# One line a value: key path <TAB> value name <TAB> s (string) | d (dword) <TAB> data; or HKCU\<key path> alone: a key of the user's, made if missing.
VALUES="$ACQ_KEY	Home	s	$RUN/InstallHome
$ACQ_KEY	ComplianceOn	d	${COMPLIANCE_ON:-0}
$ACQ_KEY	ComplianceSupported	d	${COMPLIANCE_SUPPORTED:-0}
$BASE_KEY	CustomerHome	s	$RUN/CustomerHome/
$QUANT_KEY	Home	s	$RUN/QuantHome
$VERSION_KEY	Version	s	1.0
$VERSION_KEY	HardwareSeries	s	${HW_SERIES:-${MS_DEVICE:-QTOF}}
$VERSION_KEY	VersionNumber	s	1.0
$VERSION_KEY	BuildNumber	s	B100
$P089_KEY	Setup	d	1
$P089_KEY	ComplianceSupported	d	${P089_COMPLIANCE_SUPPORTED:-1}
SOFTWARE\\Classes\\agtpicworklistui.WorklistUIControl\\CLSID		s	{7BA0128D-4AA0-485C-A774-1FEF265952FF}
SOFTWARE\\StudyWizardPages	Home	s	$ROOT/bin/
SOFTWARE\\Classes\\CLSID\\{28496895-0486-4ed2-B58A-8FDE04D22DB5}\\InprocServer32	Class	s	Agilent.MassSpectrometry.LCMSAcquisition.TorroVo.TallalorAddMultipleSamples
SOFTWARE\\Classes\\CLSID\\{28496895-0486-4ed2-B58A-8FDE04D22DB5}\\InprocServer32	CodeBase	s	$ROOT/bin/TorroVo.dll
SOFTWARE\\Classes\\CLSID\\{671B8B4C-62BD-49fa-B2A9-D1B230D73760}\\InprocServer32	Class	s	Agilent.MassSpectrometry.LCMSAcquisition.TorroVo.MultipleSamplesInfo
SOFTWARE\\Classes\\CLSID\\{671B8B4C-62BD-49fa-B2A9-D1B230D73760}\\InprocServer32	CodeBase	s	$ROOT/bin/TorroVo.dll
HKCU\\$OFFICE_KEY"

# Written and read back through Mono's own registry classes, so they land where Mono looks.
TMP="$(mktemp -d)"; trap 'rm -rf "$TMP"' EXIT
cat > "$TMP/setreg.cs" <<'CS'
using System; using Microsoft.Win32;
class SetReg { static void Main() { string line;
  while ((line = Console.ReadLine()) != null) { if (line.Trim().Length == 0) continue;
    string[] f = line.Split('\t');
    if (f[0].StartsWith("HKCU\\")) { Registry.CurrentUser.CreateSubKey(f[0].Substring(5)).Close(); Console.WriteLine(f[0]); continue; }
    using (RegistryKey k = Registry.LocalMachine.CreateSubKey(f[0]))
      if (f[2] == "d") k.SetValue(f[1], int.Parse(f[3]), RegistryValueKind.DWord); else k.SetValue(f[1], f[3]);
    using (RegistryKey k = Registry.LocalMachine.OpenSubKey(f[0]))
      Console.WriteLine("HKLM\\" + f[0] + " " + f[1] + " = " + k.GetValue(f[1])); } } }
CS
mcs -nologo -out:"$TMP/setreg.exe" "$TMP/setreg.cs"
printf '%s\n' "$VALUES" | mono "$TMP/setreg.exe"
