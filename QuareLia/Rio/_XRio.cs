/*
 * Holds the top-level XRio document and converts it to and from XML. The document is a converter
 * block, a CUSTOM block and a RIO block, kept as children at positions 0, 1 and 2. It also imports
 * relay settings: each loader parses one file format into a flat list of ConfigData, and
 * ImportConfigParameters_Custom matches those entries against the formula-free parameters of the
 * CUSTOM block, using rules picked by bits of an algorithm number. Matched parameters get their
 * new values through SetParameter, which converts enumerations, booleans and numbers with unit
 * prefixes. When logging is on, CreateTable must run before any row is written to
 * dtblImportConfigLog.
 */
using QuareLia.DataManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using MySystemWindowsForms = MySystem.Windows.Forms;
using System.Linq;
using System.Diagnostics;
using System.Text.RegularExpressions;
using QuareLia.Rio.ObjectModel;
using config = QuareLia.DataManager.Constants;
using QuareLia.Arithmetic;
using System.Drawing;

namespace QuareLia.Rio
{
    /// <summary>
    /// Root block of the document; the copy constructor finds its three children by position, so
    /// the order in which they are added must not change.
    /// </summary>
    public class _XRio : Block, IDisposable
    {
        /// <summary>
        /// Written as the Version element and copied into Rio before the RIO element loads, so Rio
        /// always carries the document's version.
        /// </summary>
        public string Version { get; set; }
        public string Language { get; set; }

        public _RioConverter RioConverter { get; set; }
        public _Custom Custom { get; set; }
        public _Rio Rio { get; set; }

        #region Constructors
        /// <summary>
        /// Builds an empty document with default version and language; the AddChild order fixes the
        /// converter at index 0, Custom at 1 and Rio at 2.
        /// </summary>
        public _XRio(bool forReport)
            : base(forReport, "XRio", "XRIO", "", "", "", "XRio", XRioVersions.Universal)
        {
            BlockType = BlockTypes.XRIOBlock;
            Version = "2.8.0";
            Language = "en";
            RioConverter = new _RioConverter(forReport);
            Custom = new _Custom(forReport, "", "", "", "", "", "Block");
            Rio = new _Rio(forReport) { Version = Version };

            // This order is what the copy constructor checks when it looks up ChildBlocks[0], [1]
            // and [2].
            AddChild(RioConverter, false);
            AddChild(Custom, false);
            AddChild(Rio, false);
        }

        /// <summary>
        /// Copy constructor: base(other) fills ChildBlocks, and each typed field is then taken from
        /// its fixed index; if a child is missing or of the wrong type, a message box is shown and
        /// an InvalidOperationException is thrown, so no half-built copy is returned.
        /// </summary>
        public _XRio(_XRio other)
            : base(other)
        {
            if (ChildBlocks.Count > 0 && ChildBlocks[0] is _RioConverter)
                RioConverter = (_RioConverter)ChildBlocks[0];
            else
            {
                MySystemWindowsForms.MessageBox.Show("RioConverter Not found!", "Error", MySystemWindowsForms.MessageBoxButtons.OK, MySystemWindowsForms.MessageBoxIcon.Error);
                throw new InvalidOperationException("RioConverter Not found!");
            }
            if (ChildBlocks.Count > 1 && ChildBlocks[1] is _Custom)
                Custom = (_Custom)ChildBlocks[1];
            else
            {
                MySystemWindowsForms.MessageBox.Show("Custom Not found!", "Error", MySystemWindowsForms.MessageBoxButtons.OK, MySystemWindowsForms.MessageBoxIcon.Error);
                throw new InvalidOperationException("Custom Not found!");
            }
            if (ChildBlocks.Count > 2 && ChildBlocks[2] is _Rio)
                Rio = (_Rio)ChildBlocks[2];
            else
            {
                MySystemWindowsForms.MessageBox.Show("Rio Not found!", "Error", MySystemWindowsForms.MessageBoxButtons.OK, MySystemWindowsForms.MessageBoxIcon.Error);
                throw new InvalidOperationException("Rio Not found!");
            }

            // Runs only after all three typed fields point at the copied children.
            LinkReferences();
        }

        ~_XRio()
        {
        }
        #endregion
        #region Methods
        /// <summary>
        /// Goes through the copy constructor, so it throws the same InvalidOperationException when
        /// the children are not in converter, Custom, Rio order.
        /// </summary>
        public override object Clone()
        {
            return new _XRio(this);
        }
        /// <summary>
        /// Writes empty Version or Language back as "2.8.0" or "en" before output, so the defaults
        /// persist on the object. Element order is Version, Language, optional Description and
        /// UserComment, RioConverter, CUSTOM and RIO. CUSTOM is emitted only when withFormula is
        /// true, and userSelection reaches only Custom.
        /// </summary>
        public override XElement GetXml(bool withFormula, XRioVersions exportVersion, bool userSelection = false)
        {
            Version = string.IsNullOrEmpty(Version) ? "2.8.0" : Version;
            Language = string.IsNullOrEmpty(Language) ? "en" : Language;
            XElement xml = new XElement(XName.Get(TagName));
            xml.Add(new XAttribute(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance"));
            xml.Add(new XElement(XName.Get("Version"), Version));
            xml.Add(new XElement(XName.Get("Language"), Language));
            // Description and UserComment elements are skipped when the text equals the empty
            // string.
            if (Description != string.Empty)
                xml.Add(new XElement(XName.Get("Description"), Description));
            if (Comment != string.Empty)
                xml.Add(new XElement(XName.Get("UserComment"), Comment));

            xml.Add(RioConverter.GetXml(withFormula, exportVersion));
            if (withFormula) xml.Add(Custom.GetXml(withFormula, exportVersion, userSelection));
            xml.Add(Rio.GetXml(withFormula, exportVersion));
            return xml;
        }
        /// <summary>
        /// Delegates to the RIO block; neither the converter nor Custom takes part.
        /// </summary>
        public string GetRio()
        {
            return Rio.GetRio();
        }
        /// <summary>
        /// Loads only when the element name equals TagName; any other element is silently ignored.
        /// Before the walk, every empty Description element and every empty, attribute-less Unit
        /// element anywhere below is removed.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement.Name.LocalName == TagName)
                {
                    //Delete - empty description node
                    XElement xe = xElement.Elements().FirstOrDefault();
                    //هر چیزی که توضیحات آن خالی باشد پاک شود
                    //هر یونتی که خالی باشد و هیچ ویژگی هم نداشته باشد پاک شود
                    xElement.Descendants().Where(x => (x.Name == "Description" && x.IsEmpty)
                      || (x.Name == "Unit" && x.Attributes().Count() == 0 && x.IsEmpty)).Remove();

                    // Clears Custom first, so loading replaces its contents instead of appending;
                    // Rio is cleared later, only when a RIO element is met.
                    Custom.DisposeClearChildren();

                    // Reads the nominal frequency into a shared global before any child loads;
                    // SetParameter later multiplies values whose unit is "cy" by this number.
                    config.GlobalFrequencyForLoadXRio = Utilities.ParseDouble(xElement.XPathSelectElement("RIO/DEVICE/NOMINALVALUES/FNOM/Value"), "GlobalFrequencyForLoadXRio", ErrorWarnings);
                    // Walks the direct children in document order; Version must come before RIO
                    // for Rio to receive the loaded version rather than the old one.
                    while (xe != null)
                    {
                        switch (xe.Name.LocalName)
                        {
                            case "Version":
                                Version = xe.Value;
                                break;
                            case "Language":
                                Language = xe.Value;
                                break;
                            case "Description":
                                Description = xe.Value;
                                break;
                            case "UserComment":
                                Comment = xe.Value;
                                break;
                            case "RioConverter":
                                RioConverter.LoadXml(xe);
                                break;
                            case "CUSTOM":
                                Custom.LoadXml(xe);
                                break;
                            case "RIO":
                                // Clearing Rio here means a document without a RIO element keeps
                                // the previous Rio contents.
                                Rio.DisposeClearChildren();

                                Rio.Version = Version;
                                Rio.LoadXml(xe);
                                break;
                            // Unknown child names only add a warning; the walk continues with the
                            // next sibling.
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName,
                                    xe.Name.LocalName, xe.GetPath("/"), ErrorWarningTypes.Warning));
                                break;
                        }
                        xe = xe.ElementsAfterSelf().FirstOrDefault();
                    }
                    // Runs only when every child loaded without an exception.
                    LinkReferences();
                }
            }
            catch
            {
                // Any exception ends the load and becomes a single warning; whatever was loaded
                // before it stays in place, and LinkReferences is skipped.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : xElement.GetPath("/"), ErrorWarningTypes.Warning));
            }
        }
        #endregion

        /// <summary>
        /// Import log table; it stays null until CreateTable runs with logging enabled, and each
        /// call replaces the previous table and its rows.
        /// </summary>
        public DataTable dtblImportConfigLog { get; set; }

        /// <summary>
        /// Column order here must match the object array in AddRowToConfigLog, because rows are
        /// added by position.
        /// </summary>
        private void CreateTable()
        {
            if (LogForLoadRelaySetting)
            {
                dtblImportConfigLog = new DataTable();
                dtblImportConfigLog.Columns.Add(LoadRelayConfigLogColumnNames.colFrom_Name.ToString(), typeof(object));
                dtblImportConfigLog.Columns.Add(LoadRelayConfigLogColumnNames.colFrom_Value.ToString(), typeof(object));
                dtblImportConfigLog.Columns.Add(LoadRelayConfigLogColumnNames.colTo_Name.ToString(), typeof(object));
                dtblImportConfigLog.Columns.Add(LoadRelayConfigLogColumnNames.colTo_Value.ToString(), typeof(object));
                dtblImportConfigLog.Columns.Add(LoadRelayConfigLogColumnNames.colDifferentNames.ToString(), typeof(object));
                dtblImportConfigLog.Columns.Add(LoadRelayConfigLogColumnNames.colHaveError.ToString(), typeof(object));
                dtblImportConfigLog.Columns.Add(LoadRelayConfigLogColumnNames.colEWType.ToString(), typeof(object));
                dtblImportConfigLog.Columns.Add(LoadRelayConfigLogColumnNames.colEWDescription.ToString(), typeof(object));
                dtblImportConfigLog.Columns.Add(LoadRelayConfigLogColumnNames.colEWTargetLocation.ToString(), typeof(object));
                dtblImportConfigLog.Columns.Add(LoadRelayConfigLogColumnNames.colTo_Obj.ToString(), typeof(object));
                dtblImportConfigLog.Columns.Add(LoadRelayConfigLogColumnNames.colSearchKeyInConfigFile.ToString(), typeof(object));
            }
        }

        /// <summary>
        /// Adds one row per compared setting when logging is on. compareNames -1 shows "Different"
        /// in dark orange, 1 shows "C" and 0 leaves the cell empty. An error shows red "Error", an
        /// important warning dark orange "C" and a plain warning "C" in the default colour.
        /// searchKey goes both into the row and into the data object.
        /// </summary>
        private void AddRowToConfigLog(string fromName, string fromValue, string toName, string toValue, ParameterBlock toParameter, ErrorWarning ew, int compareNames, string searchKey)
        {
            if (LogForLoadRelaySetting)
            {
                string ewText = "";
                System.Drawing.Color ewColor = System.Drawing.SystemColors.Control;
                // A null ew leaves the error cell empty in the system control colour, and no type
                // image or description is set.
                if (ew != null)
                {
                    if (ew.Type == ErrorWarningTypes.Error)
                    {
                        ewColor = Color.Red;
                        ewText = "Error";
                    }
                    else if (ew.Type == ErrorWarningTypes.ImportantWarning)
                    {
                        ewColor = Color.DarkOrange;
                        ewText = "C";
                     }
                    else if (ew.Type == ErrorWarningTypes.Warning)
                    {
                        ewText = "C";
                    }
                }

                ReferenceRelayConfigData ReferenceConfigData = new ReferenceRelayConfigData();
                ReferenceConfigData.NameContent = new Content(fromName, true);
                ReferenceConfigData.ValueContent = new Content(fromValue, true);
                // For example, a source name "Time Dial." against a target "Time Dial" gives
                // compareNames 1 from CompareNames, so this cell reads "C".
                ReferenceConfigData.DifferentContent = new Content(compareNames == -1 ? "Different" : compareNames == 1 ? "C" : "", true);
                if (compareNames == -1)
                {
                    ReferenceConfigData.DifferentContent.ReadOnlyColor = System.Drawing.Color.DarkOrange;
                }
                ReferenceConfigData.ErrorContent = new Content(ewText, true) { ReadOnlyColor = ewColor };
                if (ew != null)
                {
                    // Any ErrorWarning type other than Error and ImportantWarning gets the plain
                    // warning image.
                    ReferenceConfigData.EWTypeImage = ew.Type == ErrorWarningTypes.Error ? Properties.Resources.Error_16 : ew.Type == ErrorWarningTypes.ImportantWarning ? Properties.Resources.HighWarning_16 : Properties.Resources.Warning_16;
                    ReferenceConfigData.EWDescriptionContent.SText = ew.Description;
                    ReferenceConfigData.EWTargetLocationContent.SText = ew.TargetLocation;
                }
                ReferenceConfigData.Key = searchKey;
                dtblImportConfigLog.Rows.Add(new object[] { ReferenceConfigData.NameContent,
                                                          ReferenceConfigData.ValueContent,
                                                          new Content(toName, true),
                                                          new Content(toValue, true),
                                                          ReferenceConfigData.DifferentContent,
                                                          ReferenceConfigData.ErrorContent,
                                                          ReferenceConfigData.EWTypeImage,
                                                          ReferenceConfigData.EWDescriptionContent,
                                                          ReferenceConfigData.EWTargetLocationContent,
                                                          toParameter,
                                                          searchKey });
                // Also stores the row's data on the target parameter, so the parameter keeps the
                // details of its last logged comparison.
                if (toParameter != null)
                {
                    toParameter.Data.RelayConfigData = ReferenceConfigData;
                }
            }
        }

        /// <summary>
        /// Set by LoadConfig; when false, CreateTable and AddRowToConfigLog do nothing, and the
        /// import still sets values and shows its summary.
        /// </summary>
        public bool LogForLoadRelaySetting { get; set; }

        /// <summary>
        /// Entry point for all importers: stores the logging flag, builds the table, then
        /// dispatches on the file type. The default algorithm 9 is bits 1 and 8: exact ForeignId
        /// match plus matching of the GUID-shaped code. An unknown type imports nothing.
        /// </summary>
        public void LoadConfig(string path, RelayConfigTypes type, int algorithm = 9, bool logForLoadRelaySetting = false)
        {
            LogForLoadRelaySetting = logForLoadRelaySetting;
            CreateTable();
            switch (type)
            {
                case RelayConfigTypes.GE_CSV_V600:
                    LoadGE_CSV_V600_Config(path, algorithm);
                    break;
                case RelayConfigTypes.XRio:
                    LoadSchneiderXRioConfig(path, algorithm);
                    break;
                case RelayConfigTypes.SchneiderCSV:
                    LoadSchneiderCSVConfig(path, algorithm);
                    break;
                case RelayConfigTypes.SchneiderText:
                    LoadSchneiderTextConfig(path, algorithm);
                    break;
                case RelayConfigTypes.Siprotec:
                    LoadSiprotecConfig(path, algorithm);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Reads a pipe-separated text file line by line; lines whose trimmed text starts with "%"
        /// are skipped, and so are lines with fewer than four fields.
        /// </summary>
        private void LoadSchneiderTextConfig(string path, int algorithm = 9)
        {
            List<string> result = new List<string>();
            List<string> lines = File.ReadAllLines(path).ToList();
            List<ConfigData> parameters = new List<ConfigData>();
            while (lines.Count > 0)
            {
                if (!lines[0].Trim().StartsWith("%"))
                {
                    string[] s1 = lines[0].Split('|');
                    if (s1.Length > 3)
                    {
                        for (int i = 0; i < s1.Length; i++)
                        {
                            // Trims quote, space, quote, space so that values written as quoted
                            // text with padding, or padded around quotes, reduce to the bare text.
                            s1[i] = s1[i].Trim('"').Trim().Trim('"').Trim();
                        }

                        var id = s1[0];
                        var name = s1[2];
                        var value = s1[3];
                        // Field 0 is the id, field 2 the name and field 3 the value. The id keeps
                        // its dots in SearchKey but loses them in ForeignId, so "1.2.3" is matched
                        // as "123".
                        ConfigData param = new ConfigData() { ForeignId = id.Replace(".", ""), Name = name, Value = value, SearchKey = id };
                        parameters.Add(param);
                    }
                }

                lines.RemoveAt(0);
            }
            result.AddRange(ImportConfigParameters_Custom(parameters, algorithm));
        }
        /// <summary>
        /// Reads a quoted CSV file in which fields are separated by a quote, comma, space, quote
        /// sequence. Lines starting with "%" are skipped, and so are lines starting with a quote,
        /// four spaces and a quote.
        /// </summary>
        private void LoadSchneiderCSVConfig(string path, int algorithm = 9)
        {
            List<string> result = new List<string>();
            List<string> lines = File.ReadAllLines(path).ToList();
            List<ConfigData> parameters = new List<ConfigData>();
            while (lines.Count > 0)
            {
                if (!lines[0].Trim().StartsWith("%") && !lines[0].StartsWith(@"""    """))
                {

                    // The separator sequence is turned into "|" before splitting, so commas inside
                    // a field do not split it.
                    string[] sLin11 = lines[0].Trim('"').Replace("\", \"", "|").Split('|');
                    for (int i = 0; i < sLin11.Length; i++)
                    {
                        sLin11[i] = sLin11[i].Trim('"').Trim().Trim('"').Trim();
                    }
                    // Lines with fewer than four fields are dropped here because they are also
                    // removed from the list before the continue.
                    if (sLin11.Length < 4)
                    {
                        lines.RemoveAt(0);
                        continue;
                    }
                    var id = sLin11[0];
                    var name = sLin11[1];
                    var value = "";
                    // Field 2 is a type code that decides where the value is read. "50" uses field
                    // 4; "20", "18" and unknown codes use field 3; "24", "2C" and "A0" join fields
                    // 3 and 4 with a space.
                    switch (sLin11[2])
                    {
                        case "B0":
                            //Mapping Line of each zone to Kaf REF column the selected zone
                            {
                                // Field 6 gives a count, and the count+1 lines after the current
                                // one are read as the option list without being removed, so they
                                // are still parsed later as ordinary lines. Each option's name is
                                // the last piece of its field 2, split on three spaces or else on
                                // two.
                                var count = int.Parse(sLin11[6]);
                                var onlyNone = false;
                                var nameZone = new List<string>();
                                for (int i = 0; i < count + 1; i++)
                                {
                                    string[] sLin111 = lines[i + 1].Trim('"').Replace("\", \"", "|").Split('|');
                                    for (int j = 0; j < sLin111.Length; j++)
                                    {
                                        sLin111[j] = sLin111[j].Trim('"').Trim().Trim('"').Trim();
                                    }

                                    var zoneName = sLin111[2].Split(new string[] { "   " }, StringSplitOptions.None);
                                    if (zoneName.Length == 1)
                                        zoneName = sLin111[2].Split(new string[] { "  " }, StringSplitOptions.None);
                                    if (zoneName.Length == 1)
                                        onlyNone = true;

                                    var zone = zoneName.Last();
                                    nameZone.Add(zone);
                                }
                                // If any option had no such separator, field 4 is used as is;
                                // otherwise it is an index into the names. Example: options "0
                                // Off" and "1   Zone 1" with field 4 "1" give "Zone 1".
                                if (onlyNone)
                                    value = sLin11[4];
                                else
                                    value = nameZone[int.Parse(sLin11[4])];
                            }
                            break;
                        case "50":
                            value = sLin11[4];
                            break;
                        case "20":
                        case "18":
                            value = sLin11[3];
                            break;
                        case "24":
                        case "2C":
                        case "A0":
                            value = (sLin11[3] + " " + sLin11[4]).Trim();
                            break;
                        default:
                            value = sLin11[3];
                            break;
                    }

                    // As in the text loader, ForeignId drops dots and SearchKey keeps the raw id.
                    ConfigData param = new ConfigData() { ForeignId = id.Replace(".", ""), Name = name, Value = value, SearchKey = id };
                    parameters.Add(param);
                }

                lines.RemoveAt(0);
            }
            result.AddRange(ImportConfigParameters_Custom(parameters, algorithm));
        }
        /// <summary>
        /// Imports from another XRio file's CUSTOM block. Each setting keeps its source
        /// ParameterBlock in sourceParameter, which allows the full-path tie-break when there are several
        /// matches. Called directly, the default algorithm 0 enables no matching rule.
        /// </summary>
        public void LoadSchneiderXRioConfig(string path, int algorithm = 0)
        {
            // Also called from LoadConfig after CreateTable, so the table is rebuilt empty here
            // either way.
            CreateTable();
            List<string> result = new List<string>();

            // Only the CUSTOM and RIO/DEVICE elements under the root are read; the file's own
            // Version element is not consulted.
            XDocument xdoc = XDocument.Load(path);
            List<ConfigData> parameters = new List<ConfigData>();
            _Custom custom = null;
            XElement xeCustom = xdoc.Root.Element("CUSTOM");
            if (xeCustom != null)
            {
                custom = new _Custom(ForReport, "", "", "", "", "", "Block");
                custom.LoadXml(xeCustom);
            }
            XElement xeRio = xdoc.Root.Element("RIO");
            if (xeRio != null)
            {
                XElement xeDevice = xeRio.Element("DEVICE");
                if (xeDevice != null)
                {
                    _Device device = new _Device(ForReport);
                    device.LoadXml(xeDevice);
                }
            }

            // Without a CUSTOM element nothing is imported and no summary message box appears.
            if (custom != null)
            {
                // Collects every parameter at any depth of the loaded CUSTOM block, including
                // those with formulas, unlike the target side in ImportConfigParameters_Custom.
                List<Block> parameterBlocks = custom.Descendants(b => b.BlockType == BlockTypes.Parameter);
                for (int i = 0; i < parameterBlocks.Count; i++)
                {
                    ParameterBlock pb = parameterBlocks[i] as ParameterBlock;
                    // Only this loader fills Id and sourceParameter, so the Id-based rules and the
                    // full-path tie-break can only take effect for imports of this kind.
                    var data = new ConfigData() { ForeignId = pb.ForeignId.Replace(".", ""), Name = pb.Name, Value = pb.Data.GetStringValue(true).Trim(), SearchKey = pb.ForeignId, sourceParameter = pb }; data.Id = pb.Id;
                    parameters.Add(data);
                }
                result.AddRange(ImportConfigParameters_Custom(parameters, algorithm));
            }
        }
        /// <summary>
        /// Reads a comma list in which lines starting with "," are settings and any other line sets
        /// the current section header, which is prefixed to the ForeignId of the settings that
        /// follow it.
        /// </summary>
        private void LoadGE_CSV_V600_Config(string path, int algorithm = 9)
        {
            List<string> result = new List<string>();
            List<string> lines = File.ReadAllLines(path).ToList();
            List<ConfigData> parameters = new List<ConfigData>();
            string indentify = "";
            while (lines.Count > 0)
            {
                if (lines[0].Trim().StartsWith(","))
                {
                    // Empty pieces are dropped and only lines with exactly two parts are kept.
                    // Example: ",Pickup,0.5" under header "Group 1" gives ForeignId "Group 1
                    // Pickup" and value "0.5".
                    string[] s = lines[0].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (s.Length == 2)
                    {
                        ConfigData param = new ConfigData()
                        {
                            ForeignId = indentify + " " + s[0].Trim(),
                            Name = s[0].Trim().Remove(0, Math.Max(s[0].LastIndexOf(":"), 0)),
                            Value = s[1].Trim(),
                            SearchKey = s[0].Trim()
                        };
                        parameters.Add(param);
                    }
                }
                else
                {
                    // A header line also resets the prefix for the settings that follow, so
                    // settings before the first header get a leading space in their ForeignId.
                    indentify = lines[0].Trim();//Name of subStation
                }
                lines.RemoveAt(0);
            }
            result.AddRange(ImportConfigParameters_Custom(parameters, algorithm));
        }
        /// <summary>
        /// Reads every element whose local name is "Setting" at any depth, regardless of namespace.
        /// </summary>
        private void LoadSiprotecConfig(string path, int algorithm = 9)
        {
            List<string> result = new List<string>();
            List<XElement> settings = XElement.Load(path).Descendants().Where(e => e.Name.LocalName == "Setting").ToList();
            List<ConfigData> parameters = new List<ConfigData>();
            for (int i = 0; i < settings.Count; i++)
            {
                var id = settings[i].Attribute("visibleUniqueId")?.Value;
                var name = settings[i].Attribute("displayName")?.Value;
                var children = settings[i].Elements().ToList();
                // The value comes from the first child element's "value" attribute; a setting
                // without children gets "".
                var value = children.Count > 0 ? children[0].Attribute("value")?.Value : "";
                // Settings with a missing or blank id, name or value are skipped entirely and
                // never reach the log.
                if (!(string.IsNullOrWhiteSpace(id) || string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(value)))
                {
                    // Unlike the other loaders, ForeignId keeps its dots here; the exact-match
                    // rule also compares against the target's dot-free ForeignId, so both
                    // spellings can still match.
                    ConfigData param = new ConfigData() { ForeignId = id, Name = name, Value = value.Trim(), SearchKey = id };
                    parameters.Add(param);
                }
            }
            result.AddRange(ImportConfigParameters_Custom(parameters, algorithm));
        }

        /// <summary>
        /// One source setting as parsed from an import file; every string defaults to "", and the
        /// matching rules skip blank ids.
        /// </summary>
        class ConfigData
        {
            /// <summary>
            /// The block the setting came from, set only when the source is another XRio file; it
            /// is needed for the full-path tie-break.
            /// </summary>
            internal ParameterBlock sourceParameter;
            public string SearchKey { get; set; } = "";
            public string ForeignId { get; set; } = "";
            public string Id { get; set; } = "";
            public string Name { get; set; } = "";
            public string Value { get; set; } = "";

            public ConfigData()
            {
            }
        }
        /// <summary>
        /// Matches each parsed setting to at most one target parameter, sets its value and logs the
        /// outcome. Each successful match removes the target from the pool. The returned list is
        /// always empty.
        /// </summary>
        private List<string> ImportConfigParameters_Custom(List<ConfigData> parameters, int algorithm = 9)
        {
            //algorithm: Maybe we have more than one algorithm to compare, i.e. foreignid and id, So pass all of you need and Techniques as a number
            List<string> result = new List<string>();

            // Targets are all formula-free parameters under the enabled top-level children of
            // Custom; disabled children and their contents are never changed.
            List<ParameterBlock> customBlocks = new List<ParameterBlock>();
            for (int j = 0; j < Custom.ChildBlocks.Count; j++)
            {
                if (Custom.ChildBlocks[j].Enabled)
                {
                    customBlocks.AddRange(Custom.ChildBlocks[j].Descendants(b => b.BlockType == BlockTypes.Parameter && (b as ParameterBlock).Data.HasFormula == false).ConvertAll(b => b as ParameterBlock));
                }
            }

            // Resets the rule flags once per import; they are not reset per setting, so each flag
            // ends up showing whether rule k matched that target for any setting.
            for (int i = 0; i < customBlocks.Count; i++)
                for (int j = 0; j < config.NumberOfFilter; j++)
                    customBlocks[i].FilterForXrio[j] = false;
            // Summary counters: names differing after normalisation, names matched only after
            // correction, errors, non-error warnings, and settings with several candidates.
            int countSuccess = 0, countTotalErrors = 0, countTotalWarnings = 0, countTotalNamesDifferent = 0, countTotalNamesCorrected = 0, countTotalIDsFound = 0;
            // Captures the first 8-4-4-4-12 character run with dashes, so two ids match when they
            // share the same GUID-shaped code even if their other text differs.
            Regex regexABB = new Regex("(?<code>.{8}-.{4}-.{4}-.{4}-.{12})");

            //Compare Algorithm Switch
            bool Equal_ForeingId = (algorithm & (int)Math.Pow(2, 0)) != 0;
            // Algorithm bit values: 1 exact ForeignId, 2 target ForeignId contains the source's, 4
            // source contains the target's, 8 same GUID-shaped code, 16 exact Id, 32 target Id
            // contains the source's, 64 source contains the target's. For example, 9 turns on
            // rules 1 and 8 only.
            bool XRIOContainSetting_ForeingId = (algorithm & (int)Math.Pow(2, 1)) != 0;
            bool SettingContainXRIO_ForeingId = (algorithm & (int)Math.Pow(2, 2)) != 0;
            bool EqualCodeOf_ForeingIdForABB = (algorithm & (int)Math.Pow(2, 3)) != 0;
            bool Equal_Id = (algorithm & (int)Math.Pow(2, 4)) != 0;
            bool XRIOContainSetting_Id = (algorithm & (int)Math.Pow(2, 5)) != 0;
            bool SettingContainXRIO_Id = (algorithm & (int)Math.Pow(2, 6)) != 0;
            // Consumes the list from the front, so the caller's list is empty afterwards.
            while (parameters.Count > 0)
            {
                var data = parameters[0];
                parameters.RemoveAt(0);
                string setValue = data.Value;
                // Several variant texts of an enabled state are collapsed to "Enabled" before
                // setting; the logged source value stays the original text.
                if (setValue == "En Pdead + Pulse" || setValue == "En Pdead + Pulse" || setValue == "Enabled PoleDead" || setValue == "Enabled ExtPulse")
                    setValue = "Enabled";

                var coincides = new List<ParameterBlock>();

                // Each rule requires its bit to be on and both ids non-blank; the dot-stripped
                // target form lets "1.2.3" on the target match a source "123".
                var coincidesEqualForeingId = customBlocks.FindAll(p => Equal_ForeingId && !string.IsNullOrWhiteSpace(data.ForeignId) && !string.IsNullOrWhiteSpace(p.ForeignId) && (data.ForeignId == p.ForeignId || data.ForeignId == p.ForeignId.Replace(".", "")));
                for (int i = 0; i < coincidesEqualForeingId.Count; i++)
                {
                    // Flag index k records that rule k matched this target; flags are set even if
                    // the setting later turns out to be a duplicate.
                    coincidesEqualForeingId[i].FilterForXrio[0] = true;
                }
                // Containment rules match substrings, so a short source id such as "12" can hit
                // many targets and lead to the duplicate branch.
                var coincidesXRIOContainSetting_ForeingId = customBlocks.FindAll(p => XRIOContainSetting_ForeingId && !string.IsNullOrWhiteSpace(data.ForeignId) && !string.IsNullOrWhiteSpace(p.ForeignId) && (p.ForeignId.Contains(data.ForeignId) || p.ForeignId.Contains(data.ForeignId.Replace(".", ""))));
                for (int i = 0; i < coincidesXRIOContainSetting_ForeingId.Count; i++)
                {
                    coincidesXRIOContainSetting_ForeingId[i].FilterForXrio[1] = true;
                }
                var coincidesSettingContainXRIO_ForeingId = customBlocks.FindAll(p => SettingContainXRIO_ForeingId && !string.IsNullOrWhiteSpace(data.ForeignId) && !string.IsNullOrWhiteSpace(p.ForeignId) && (data.ForeignId.Contains(p.ForeignId) || data.ForeignId.Contains(p.ForeignId.Replace(".", ""))));
                for (int i = 0; i < coincidesSettingContainXRIO_ForeingId.Count; i++)
                {
                    coincidesSettingContainXRIO_ForeingId[i].FilterForXrio[2] = true;

                }
                var coincidesEqualCodeOf_ForeingIdForABB = customBlocks.FindAll(p => EqualCodeOf_ForeingIdForABB && !string.IsNullOrWhiteSpace(data.ForeignId) && !string.IsNullOrWhiteSpace(p.ForeignId) &&
                    regexABB.IsMatch(data.ForeignId) && regexABB.IsMatch(p.ForeignId) && regexABB.Match(data.ForeignId).Value == regexABB.Match(p.ForeignId).Value);
                for (int i = 0; i < coincidesEqualCodeOf_ForeingIdForABB.Count; i++)
                {
                    coincidesEqualCodeOf_ForeingIdForABB[i].FilterForXrio[3] = true;
                }
                var coincidesEqualID = customBlocks.FindAll(p => Equal_Id && !string.IsNullOrWhiteSpace(data.Id) && !string.IsNullOrWhiteSpace(p.Id) && data.Id == p.Id);
                for (int i = 0; i < coincidesEqualID.Count; i++)
                {
                    coincidesEqualID[i].FilterForXrio[4] = true;
                }
                var coincidesXRIOContainSetting_Id = customBlocks.FindAll(p => XRIOContainSetting_Id && !string.IsNullOrWhiteSpace(data.Id) && !string.IsNullOrWhiteSpace(p.Id) && p.Id.Contains(data.Id));
                for (int i = 0; i < coincidesXRIOContainSetting_Id.Count; i++)
                {
                    coincidesXRIOContainSetting_Id[i].FilterForXrio[5] = true;
                }
                var coincidesSettingContainXRIO_Id = customBlocks.FindAll(p => SettingContainXRIO_Id && !string.IsNullOrWhiteSpace(data.Id) && !string.IsNullOrWhiteSpace(p.Id) && data.Id.Contains(p.Id));
                for (int i = 0; i < coincidesSettingContainXRIO_Id.Count; i++)
                {
                    coincidesSettingContainXRIO_Id[i].FilterForXrio[6] = true;
                }

                // Candidates from all rules are combined, and Distinct keeps a target matched by
                // several rules only once.
                coincides.AddRange(coincidesEqualForeingId);
                coincides.AddRange(coincidesXRIOContainSetting_ForeingId);
                coincides.AddRange(coincidesSettingContainXRIO_ForeingId);
                coincides.AddRange(coincidesEqualCodeOf_ForeingIdForABB);
                coincides.AddRange(coincidesEqualID);
                coincides.AddRange(coincidesXRIOContainSetting_Id);
                coincides.AddRange(coincidesSettingContainXRIO_Id);
                coincides = coincides.Distinct().ToList();

                // With several candidates and a known source block, the full paths are compared
                // after dropping "XRIO/" and rewriting "_B_" through "_F_" to "_A". Exactly one
                // path match keeps that candidate alone.
                if (coincides.Count > 1 && data.sourceParameter != null)
                {
                    int countSameFullPath = 0;
                    int counntSameFullPathIndex = -1;
                    for (int i = 0; i < coincides.Count; i++)
                    {
                        //Ignore Zone,Fault Loc. and Fault Curve for full path compare
                        var coinc = coincides[i];
                        var dblock = data.sourceParameter;
                        // Example: "CUSTOM/ZONE_C_1/R" and "XRIO/CUSTOM/ZONE_B_1/R" both become
                        // "CUSTOM/ZONE_A1/R" and therefore count as the same path.
                        if (coinc.GetFullPath("/").Replace("XRIO/", "").Replace("_B_", "_A")
                            .Replace("_C_", "_A").Replace("_D_", "_A").Replace("_E_", "_A")
                            .Replace("_F_", "_A") == dblock.GetFullPath("/").Replace("XRIO/", "").Replace("_B_", "_A")
                            .Replace("_C_", "_A").Replace("_D_", "_A").Replace("_E_", "_A")
                            .Replace("_F_", "_A"))
                        {
                            countSameFullPath++;
                            counntSameFullPathIndex = i;
                        }
                    }
                    if (countSameFullPath == 1)
                    {
                        var paramToKeep = coincides[counntSameFullPathIndex];
                        coincides.Clear(); coincides.Add(paramToKeep);
                    }
                    else if (countSameFullPath > 1)
                    {
                        // Several path matches only show a message box; all candidates stay, so
                        // the setting falls through to the duplicate branch below.
                        MySystemWindowsForms.MessageBox.Show("More than one parameters file, Please contact to ELVOTEC company");
                    }
                }
                // Exactly one candidate: the target leaves the pool, so no later setting can match
                // it again, and it counts as imported even if setting the value fails.
                if (coincides.Count == 1)
                {
                    customBlocks.Remove(coincides[0]);
                    countSuccess++;

                    // The clone keeps the target's value from before the import, so the log's "to"
                    // columns show the old value next to the source's new one.
                    var cln = coincides[0].Clone() as ParameterBlock;
                    ErrorWarning ew = SetParameter(coincides[0], setValue);
                    if (ew != null)
                    {
                        if (ew.Type == ErrorWarningTypes.Error) countTotalErrors++;
                        else countTotalWarnings++;
                    }

                    // Name comparison never blocks the import; it only feeds counters and the log.
                    var compareNames = CompareNames(data.Name, coincides[0].Name);

                    if (compareNames != 0)
                    {
                        if (compareNames == -1) countTotalNamesDifferent++;
                        else countTotalNamesCorrected++;
                    }
                    AddRowToConfigLog(data.Name, data.Value, cln.Name, cln.Data.GetStringValue(false), coincides[0], ew, compareNames, data.SearchKey);
                }
                else
                {
                    // Zero or several candidates: nothing is set. A setting with no candidate
                    // writes no row, while several candidates each get a row carrying a
                    // duplicate-identification error.
                    if (coincides.Count > 1)
                    {
                        countTotalIDsFound++;
                    }
                    for (int i = 0; i < coincides.Count; i++)
                    {
                        int compareNames = CompareNames(data.Name, coincides[i].Name);
                        if (compareNames != 0)
                        {
                            if (compareNames == -1) countTotalNamesDifferent++;
                        }

                        AddRowToConfigLog(data.Name, data.Value, coincides[i].Name, coincides[i].Data.GetStringValue(false), coincides[i], new ErrorWarning("Duplicate parameter Identification.", coincides[i].TagName, coincides[i].Name, coincides[i].GetFullNamePath("/"), ErrorWarningTypes.Error), compareNames, data.SearchKey);
                    }
                }
            }

            // Targets still in the pool were matched by no setting and are logged with empty
            // source columns and no error.
            for (int j = 0; j < customBlocks.Count; j++)
            {
                AddRowToConfigLog("", "", customBlocks[j].Name, customBlocks[j].Data.GetStringValue(false), customBlocks[j], null, 0, customBlocks[j].ForeignId);
            }

            //Show report
            MySystemWindowsForms.MessageBox.Show(new MySystemWindowsForms.Form() { TopMost = true }, string.Format(
                "Parameter values imported: {0}\nDifferent Names: {1}\nCorrected Names: {2}\nErrors: {3}\nCorrected Errors: {4}\nDuplicate IDs: {5} ",
                countSuccess, countTotalNamesDifferent, countTotalNamesCorrected, countTotalErrors, countTotalWarnings, countTotalIDsFound));

            // When at least one value was imported, the vector group of every DIFFERENTIAL block
            // under Rio is recalculated and ExecVB runs.
            if (countSuccess > 0)
            {
                for (int i = 0; i < Rio.ChildBlocks.Count; i++)
                {
                    if ((Rio.ChildBlocks[i] as RioBlock).RioBlockType == RIOBlockTypes.DIFFERENTIAL)
                    {
                        (Rio.ChildBlocks[i] as RioBlock as _Differential).CalcVectorGroup();
                    }
                }
                ExecVB();
            }
            return result;
        }

        /// <summary>
        /// Returns 0 when the names are equal ignoring case and outer spaces. Returns 1 when they
        /// become equal after normalising and renaming, and -1 otherwise. Example: "Time Dial." and
        /// "Time Dial" give 1, because removing spaces and dots leaves "TimeDial" on both sides.
        /// </summary>
        private int CompareNames(string fromName, string toName)
        {
            // The ternary yields 0 or -1, so this only short-circuits on a case-insensitive match
            // of the trimmed names.
            if ((string.Compare(fromName.Trim(), toName.Trim(), true) == 0 ? 0 : -1) == 0)
                return 0;

            //Required for Siemens Relays
            if (fromName.Trim().EndsWith("PS1"))
                fromName = fromName.Trim().Remove(fromName.Trim().Length - 4, 3);
            // Both sides lose "AR ", slashes, spaces, dots and dashes; only the source also
            // expands "Sec'y" to "Secondary".
            fromName = fromName.Replace("AR ", "").Replace("Sec'y", "Secondary").Replace("/", "").Replace(" ", "").Replace(".", "").Replace("-", "").Trim();
            toName = toName.Replace("AR ", "").Replace("/", "").Replace(" ", "").Replace(".", "").Replace("-", "").Trim();
            //Special: Schneider Term(to) is different than schneider text file(from): 
            //from: IN>1AR to: IN1>AR
            if (fromName == "IN>1AR")
                fromName = "IN1>AR";
            else if (fromName == "DirectionalEF")
                fromName = "DEF";
            else if (fromName == "TrippingMode")
                fromName = "TripMode";
            else if (fromName == "LiveVoltage")
                fromName = "LineVoltage";
            else if (fromName == "Nominalfrequfnom")
                fromName = "fnom";
            else if (fromName == "InomCTprim")
                fromName = "InPrim";
            else if (fromName == "DynamicrangeI")
                fromName = "Dynrange";
            else if (fromName == "ConnmeascircIP")
                fromName = "ConnIL";
            else if (fromName == "Neutralpointtreat")
                fromName = "Neutrpointtreat";
            else if (fromName == "Phasepriority2pG")
                fromName = "Phaseprio2pG";
            else if (fromName == "ä")
                fromName = "a";
            else if (fromName == "OperdelayFF,Vref")
                fromName = "OperatedelayFF,Vref";
            else if (fromName == "GeneralenableUSER")
                fromName = "GFDSSactive";
            else if (fromName == "I>(Ibl)highr1")
                fromName = "I>(Ibl)highrr";
            else if (fromName == "Enable1" && toName == "Enabled")
                fromName = "Enabled";
            else if (fromName == "Releasetsend1" && toName == "Resettsend")
                fromName = "Resettsend";
            else if (fromName == "Deadtime3p1")
                fromName = "Deadtime3pole";
            else if (fromName == "ZoneextfHSR1")
                fromName = "ZoneextensionforHSR";
            else if (fromName == "NopermitTDR1")
                fromName = "NoTDRs";
            else if (fromName == "EnableRRC1")
                fromName = "EnableRCC";
            else if (fromName == "tRRC1")
                fromName = "tRCC";

            // Three checks in turn: plain case-insensitive, then with trailing 's' removed, then
            // with trailing '1' removed. So "Pickups" against "Pickup" returns 1.
            if (string.Compare(fromName.Trim(), toName.Trim(), true) != 0 &&
                string.Compare(fromName.TrimEnd('s'), toName.TrimEnd('s'), true) != 0 &&
                string.Compare(fromName.TrimEnd('1'), toName.TrimEnd('1'), true) != 0)
                return -1;
            else
                return 1;
        }


        /// <summary>
        /// Writes an imported text value into the parameter according to its data type. It returns
        /// null on a clean set, a warning when the text had to be adjusted, or an error when it
        /// could not be set. Data types outside the four cases are left unchanged and return null.
        /// </summary>
        private ErrorWarning SetParameter(ParameterBlock parameter, string valueString)
        {
            ErrorWarning ew = null;
            try
            {
                switch (parameter.Data.Type)
                {
                    case RioDataTypes.String:
                        parameter.Data.ValueContent.SText = valueString;
                        break;
                    case RioDataTypes.Enumeration:
                        // A few known texts with extra spaces are rewritten to the enumeration's
                        // spelling and then flagged with a warning. Those texts are only rewritten
                        // here; nothing is assigned in this branch.
                        if (valueString == "Yes (= on)")
                        {
                            valueString = "Yes (=on)";
                            ew = new ErrorWarning("Imported config enumeration value has extra white-space.", parameter.TagName,
                            parameter.Name, parameter.GetFullNamePath("/"), ErrorWarningTypes.Warning);
                        }
                        else if (valueString == "No (= off)")
                        {
                            valueString = "No(=off)";
                            ew = new ErrorWarning("Imported config enumeration value has extra white-space.", parameter.TagName,
                            parameter.Name, parameter.GetFullNamePath("/"), ErrorWarningTypes.Warning);
                        }
                        else if (valueString == "A - B - C")
                        {
                            valueString = "A-B-C";
                            ew = new ErrorWarning("Imported config enumeration value has extra white-space.", parameter.TagName,
                            parameter.Name, parameter.GetFullNamePath("/"), ErrorWarningTypes.Warning);
                        }
                        else if (valueString == "LINE" || valueString == "BUS")
                        {
                            // "LINE"/"BUS" are translated to keys only for the CTGROUNDING and
                            // VTCONNECTION tags; for other tags the value is left unchanged and no
                            // warning is raised.
                            if (parameter.TagName == "CTGROUNDING")
                            {
                                (parameter.Data as _Enumeration).EnumKey = valueString == "LINE" ? "TOPROTECTEDOBJECT" : "FROMPROTECTEDOBJECT";
                            }
                            else if (parameter.TagName == "VTCONNECTION")
                            {
                                (parameter.Data as _Enumeration).EnumKey = valueString == "LINE" ? "ATPROTECTEDOBJECT" : "NOTATPROTECTEDOBJECT";
                            }
                        }
                        //Winpro3
                        else if(valueString== "TOPROTECTEDOBJECT" || valueString == "FROMPROTECTEDOBJECT")
                        {
                            // The reverse direction: object-direction keys become "LINE"/"BUS" for
                            // CTSTARPOINT and PTCONN only.
                            if(parameter.TagName == "CTSTARPOINT")
                            {
                                (parameter.Data as _Enumeration).EnumKey = valueString== "TOPROTECTEDOBJECT" ? "LINE":"BUS";
                            }
                        }
                        else if (valueString == "ATPROTECTEDOBJECT" || valueString == "NOTATPROTECTEDOBJECT")
                        {
                            if (parameter.TagName == "PTCONN")
                            {
                                (parameter.Data as _Enumeration).EnumKey = valueString == "ATPROTECTEDOBJECT" ? "LINE" : "BUS";
                            }
                        }
                        else if (valueString.ToLower() == "primary")
                        {
                            (parameter.Data as _Enumeration).Value = 0;
                        }
                        else if (valueString.ToLower() == "secondary")
                        {
                            (parameter.Data as _Enumeration).Value = 1;
                        }
                        else if (valueString.ToLower() == "tertiary")
                        {
                            (parameter.Data as _Enumeration).Value = 2;
                        }

                        else if ((parameter.Data as _Enumeration).ValueExist(valueString))
                            (parameter.Data as _Enumeration).EnumValue = valueString;
                        else if ((parameter.Data as _Enumeration).KeyExist(valueString))
                            (parameter.Data as _Enumeration).EnumKey = valueString;
                        else if ((parameter.Data as _Enumeration).ValueExist(valueString.Replace(".", ",")))
                            (parameter.Data as _Enumeration).EnumValue = valueString.Replace(".", ",");
                        else if ((parameter.Data as _Enumeration).KeyExist(valueString.Replace(".", ",")))
                            (parameter.Data as _Enumeration).EnumKey = valueString.Replace(".", ",");
                        else
                        {
                            // Last resort: an integer text is used as an index into EnumList when
                            // it is in range. With three entries, "2" selects the third and "3"
                            // gives an error.
                            int eValue = 0;
                            if (int.TryParse(valueString, out eValue) && (parameter.Data as _Enumeration).EnumList.Count > eValue)
                                (parameter.Data as _Enumeration).Value = eValue;
                            else ew = new ErrorWarning("Can not set 'int' value(imported config) to 'enum' value even after type cast.", parameter.TagName,
                                parameter.Name, parameter.GetFullNamePath("/"), ErrorWarningTypes.Error);
                        }
                        break;
                    // Boolean parse problems go into ErrorWarnings rather than into the returned
                    // ew.
                    case RioDataTypes.Boolean:
                        parameter.Data.ValueBool = Utilities.ParseBool(valueString, parameter.Name, TagName + "LoadConfig", parameter.GetFullPath("/"), ErrorWarnings);
                        break;
                    case RioDataTypes.Integer:
                    case RioDataTypes.Real:
                        // "Blocked" is replaced by "INF". The warning is raised to
                        // ImportantWarning when the target does not already show "INF".
                        if (valueString == "Blocked")
                        {
                            ew = new ErrorWarning("Conceptual type-cast made from 'string'(imported config) to 'real' ", parameter.TagName,
                            parameter.Name, parameter.GetFullNamePath("/"), ErrorWarningTypes.Warning);
                            valueString = "INF";
                            if (parameter.Data.GetStringValue(false) != "INF")
                                ew = new ErrorWarning("Conceptual type-cast made from 'string'(imported config) to 'real'. Target paramter may exceed limits.", parameter.TagName,
                                parameter.Name, parameter.GetFullNamePath("/"), ErrorWarningTypes.ImportantWarning);
                        }
                        // The text is split on single spaces: the first piece is the number and
                        // the second, if present, is the unit written in the file.
                        string[] sss = valueString.Split(' ');
                        string toUnit = "";
                        double engFactor = 1;
                        if (sss.Length > 1)
                            toUnit = sss[1];
                        // "deg" becomes "°", and lowercase "ohm" in the target unit becomes "Ohm",
                        // before units are compared.
                        toUnit = toUnit.Replace("deg", "°");
                        parameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(parameter.Data.ValueContent.CustomRIO_Unit.Replace("ohm", "Ohm"), -999, -999);
                        // Spelling differences such as "sec"/"s" and "Ohm"/"Ohms" are aligned with
                        // the target unit so they do not look like a prefix.
                        if (parameter.Data.ValueContent.CustomRIO_Unit == "s" && toUnit == "sec")
                            toUnit = "s";
                        else if (parameter.Data.ValueContent.CustomRIO_Unit.Replace(" ", "") == "s" && toUnit == "msec")
                            toUnit = "ms";
                        else if (parameter.Data.ValueContent.CustomRIO_Unit.Replace(" ", "") == "sec" && toUnit == "s")
                            toUnit = "sec";
                        else if (parameter.Data.ValueContent.CustomRIO_Unit.Replace(" ", "") == "sec" && toUnit == "ms")
                            toUnit = "msec";
                        else if (parameter.Data.ValueContent.CustomRIO_Unit.Replace(" ", "") == "Ohm/km" && toUnit == "Ohm")
                            toUnit = "Ohm/km";
                        else if (parameter.Data.ValueContent.CustomRIO_Unit.Replace(" ", "") == "Ohm/km" && toUnit == "mOhm")
                            toUnit = "mOhm/km";
                        else if (parameter.Data.ValueContent.CustomRIO_Unit.Replace(" ", "") == "Ohm" && toUnit == "Ohms")
                            toUnit = "Ohm";
                        else if (parameter.Data.ValueContent.CustomRIO_Unit.Replace(" ", "") == "Ohm" && toUnit == "ohms")
                            toUnit = "Ohm";

                        // When the units still differ, the prefix is what is left after removing
                        // the target unit from the file's unit. An unknown prefix leaves the
                        // factor at 1.
                        if (parameter.Data.ValueContent.CustomRIO_Unit != toUnit)
                        {
                            string prefixToUnit = "";
                            if (parameter.Data.ValueContent.CustomRIO_Unit != "")
                            {
                                // Example: target unit "s" and text "500 ms" give prefix "m", so
                                // the factor is 0.001 and 0.5 is stored. With an empty target
                                // unit, the whole file unit is taken as the prefix, so "5 k"
                                // stores 5000.
                                prefixToUnit = toUnit.Replace(parameter.Data.ValueContent.CustomRIO_Unit.Replace(" ", ""), "");
                            }
                            else prefixToUnit = toUnit;
                            //Convert prefix to number ... 
                            if (prefixToUnit == "T")
                                engFactor = 1e+12;
                            else if (prefixToUnit == "G")
                                engFactor = 1e+9;
                            else if (prefixToUnit == "M")
                                engFactor = 1000000;
                            else if (prefixToUnit == "K" || prefixToUnit == "k")
                                engFactor = 1000;
                            else if (prefixToUnit == "")
                                engFactor = 1;
                            else if (prefixToUnit == "m")
                                engFactor = 0.001;
                            else if (prefixToUnit == "u")
                                engFactor = 0.000001;
                            else if (prefixToUnit == "µ")
                                engFactor = 0.000001;
                            else if (prefixToUnit == "n")
                                engFactor = 0.000000001;
                            else if (prefixToUnit == "p")
                                engFactor = 0.000000000001;
                                                                                 
                        }
                        // Targets whose unit is "cy" are also multiplied by the frequency read in
                        // LoadXml: with 50 stored there, "3" stores 150.
                        parameter.Data.ValueContent.Value = (parameter.Data.ValueContent.Unit.ToLower() == "cy" ? config.GlobalFrequencyForLoadXRio : 1) * engFactor * Utilities.ParseDouble(sss[0], parameter.Name, TagName + "LoadConfig", parameter.GetFullPath("/"), ErrorWarnings);
                        break;
                }
            }
            catch
            {
                // Any exception while setting, such as a failed cast to _Enumeration, replaces any
                // earlier warning with this error.
                ew = new ErrorWarning("Exception. Can not set value(imported config) to parameter.", parameter.TagName,
                            parameter.Name, parameter.GetFullNamePath("/"), ErrorWarningTypes.Error);
            }
            return ew;
        }
    }
}
