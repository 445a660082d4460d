/*
 * Holds one parameter of a block tree: a typed value object in Data, the blocks that call it, and
 * per-package export flags. LoadXml reads the parameter's attributes, then walks its child
 * elements in document order. The DataType element creates Data, and the later elements fill its
 * value, limits, unit, formulas and references. Because of that, DataType must come before any
 * element that touches Data, EnumList before Value, and each formula before its reference list.
 * GetXml writes the same elements back in that order by appending the fragments Data produces to
 * the base element. The previous/next properties find the parameter's position in
 * ParentBlock.ChildParameters on every read.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;
using ZedGraph;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using static QuareLia.DataManager.Constants;

namespace QuareLia.Rio.ObjectModel
{
    /// <summary>
    /// A class containing a parameter block
    /// </summary>
    public class ParameterBlock : Block, ICloneable, IDisposable
    {
        public event EventHandler ValueChanged;

        /// <summary>
        /// Raises ValueChanged with empty EventArgs; when nothing is subscribed the field is null,
        /// so the check turns the call into a no-op instead of a NullReferenceException.
        /// </summary>
        public void OnValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged(this, new EventArgs());
        }

        /// <summary>
        /// A list of blocks that refer to this block 
        /// </summary>
        public List<Block> Callers { get; set; }

        /// <summary>
        /// The index of this block in the context of its parent block
        /// </summary>
        public override int IndexInParrent
        {
            get
            {
                // IndexOf yields -1 when this instance is not in the parent's ChildParameters, so
                // the result is -1 both without a parent and when the parent does not list it;
                // PreviousBlock and NextBlock read this on every call, each time a linear search.
                if (ParentBlock != null)
                    return ParentBlock.ChildParameters.IndexOf(this);
                return -1;
            }
        }

        /// <summary>
        /// the previous block in the context of its parent block
        /// </summary>
        public override Block PreviousBlock
        {
            get
            {
                // Requiring an index above 0 excludes both the first child (index 0, no
                // predecessor) and the -1 "not found" case; for index 2 this returns
                // ChildParameters[1].
                if (ParentBlock != null && IndexInParrent > 0)
                    return ParentBlock.ChildParameters[IndexInParrent - 1];
                return null;
            }
        }

        /// <summary>
        /// The next block in the context of its parent block
        /// </summary>
        public override Block NextBlock
        {
            get
            {
                // The bound is Count: with three children, index 1 returns ChildParameters[2],
                // while index 2 gives 3 < 3, which is false, so the last child returns null.
                if (ParentBlock != null && IndexInParrent + 1 < ParentBlock.ChildParameters.Count)
                    return ParentBlock.ChildParameters[IndexInParrent + 1];
                return null;
            }
        }

        /// <summary>
        /// Actual data of the paarmeter
        /// </summary>
        public _DataType Data { get; set; }

        /// <summary>
        /// A flag indicating whether the datatype of this parameter is numeric (<see cref="RioDataTypes.Integer"/> or <see cref="RioDataTypes.Real"/>)
        /// </summary>
        public bool IsNumeric
        {
            get
            {
                // Reads Data.Type, so Data must already exist, either through the DataType element
                // on load or a derived class; only Integer and Real count, and Boolean or
                // Enumeration values are not numeric here.
                return ((Data.Type == RioDataTypes.Integer) || (Data.Type == RioDataTypes.Real));
            }
        }

        /// <summary>
        /// Array of flags to inditicate whether to export this block to the respective XRIO package
        /// </summary>
        public bool[] FilterForXrio { get; set; } = new bool[DataManager.Constants.NumberOfFilter];

        #region Constructors
        /// <summary>
        /// Creates an empty parameter; its Id is the short name. Data is set later by the
        /// DataType element on load or by the derived class.
        /// </summary>
        public ParameterBlock(bool forReport, string tagName = "Parameter", string name = "Parameter", string shortName = "P",
            string description = "", string alias = "", string group = "", XRioVersions supportedVersion = XRioVersions.Universal)
            : base(forReport, name, shortName, description, "", "", tagName, supportedVersion)
        {
            // Data is not assigned in this constructor and stays null until LoadXml meets a
            // DataType element or a derived class sets it; members that read Data.Type fail before
            // then.
            BlockType = BlockTypes.Parameter;
            Callers = new List<Block>();
            // Blocks built for a report get no tree node images; only interactive blocks set TN's
            // normal and selected icons.
            if (!forReport)
            {
                TN.ImageIndex = (int)BlockImageTypes.ParameterEnabled;
                TN.SelectedImageIndex = (int)BlockImageTypes.ParameterEnabledSelected;
            }
        }

        /// <summary>
        /// A nondestructive copy constructor creating a new copy of <see cref="ParameterBlock"/>
        /// </summary>
        /// <param name="other">The instance to copy into the new one</param>
        public ParameterBlock(ParameterBlock other)
            : base(other)
        {
            // The copy starts with no callers, because the blocks that refer to the original are
            // not carried over to the new instance.
            Callers = new List<Block>();
            // Data is duplicated through its own Clone, so the copy gets its own value object; the
            // source must already have Data set.
            Data = (_DataType)other.Data.Clone();
            // Array Clone copies the bool values into a new array, so changing the copy's export
            // flags leaves the original's flags unchanged.
            FilterForXrio = (bool[])other.FilterForXrio.Clone();
        }

        ~ParameterBlock()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Loads the parameter from the xml element
        /// </summary>
        /// <param name="xElement">xml element to be used as source for loading the parameter from</param>
        public override void LoadXml(XElement xElement)
        {
            // Only an element whose local name equals TagName is read; any other element is logged
            // as "Invalid element" in the else branch and nothing is loaded.
            if (xElement.Name.LocalName == TagName) //(Params)
            {
                // Attributes are walked one by one through NextAttribute; unknown ones only add a
                // warning and loading continues.
                XAttribute xAttribute = xElement.FirstAttribute;
                while (xAttribute != null)
                {
                    switch (xAttribute.Name.LocalName)
                    {
                        case "Id":
                            LoadBlockId(xAttribute);
                            break;
                        case "Enabled":
                            // bool.Parse accepts "true"/"false" in any letter case and throws
                            // FormatException for other text such as "1"; the result maps to
                            // EnabledTypes.Yes or No, which a later EnabledFormula element
                            // overrides with Formula.
                            bool b = bool.Parse(xAttribute.Value);
                            EnabledType = b ? EnabledTypes.Yes : EnabledTypes.No;
                            break;
                        default:
                            ErrorWarnings.Add(new DataManager.ErrorWarning("Unknown attribute", TagName, xAttribute.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                            break;
                    }
                    xAttribute = xAttribute.NextAttribute;
                }
                // Only element nodes are walked; text or comment nodes between them are skipped.
                XElement xElementChild = xElement.Elements().FirstOrDefault();
                // Advances through sibling elements via ElementsAfterSelf at the end of the loop,
                // so the switch sees the children in document order.
                while (xElementChild != null)
                {
                    switch (xElementChild.Name.LocalName)
                    {
                        case "Name":
                            Name = xElementChild.Value;
                            break;
                        case "Description":
                            // An empty Description element keeps whatever description the block
                            // already had rather than blanking it.
                            if (string.IsNullOrEmpty(xElementChild.Value))
                                break;
                            Description = xElementChild.Value;
                            break;
                        case "ForeignId":
                            ForeignId = xElementChild.Value;
                            break;
                        case "DataType":
                            // The element text picks the concrete value type and replaces any
                            // earlier Data. An unrecognised type name only adds a warning, so Data
                            // stays as it was, which is null on a fresh block.
                            switch (xElementChild.Value)
                            {
                                case "Enumeration":
                                    _Enumeration _enumeration = new _Enumeration();
                                    Data = _enumeration;
                                    break;
                                case "String":
                                    _String _string = new _String();
                                    Data = _string;
                                    break;
                                case "Real":
                                    // Real values start bounded by ±RioInfinity with no
                                    // multiplier; Integer values start with the full int range as
                                    // limits.
                                    _Real _real = new _Real(-DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4);
                                    Data = _real;
                                    break;
                                case "Boolean":
                                    _Boolean _boolean = new _Boolean();
                                    Data = _boolean;
                                    break;
                                case "Integer":
                                    _Integer _integer = new _Integer(int.MinValue, int.MaxValue, "");
                                    Data = _integer;
                                    break;
                                default:
                                    ErrorWarnings.Add(new DataManager.ErrorWarning("Unknown element", TagName + "/DataType", xElementChild.Name.LocalName, Utilities.GetPath(xElementChild, "/", false), ErrorWarningTypes.Warning));
                                    break;
                            }
                            break;
                        case "EnumList":
                            // Each EnumValue child appends a pair of its EnumId attribute and its
                            // text, keeping file order; the position in this list is the number
                            // Value and ReferenceValue store, so EnumList must be read before
                            // those elements.
                            _Enumeration he = Data as _Enumeration;
                            List<XElement> enumValueList = xElementChild.Elements("EnumValue").ToList();
                            for (int j = 0; j < enumValueList.Count; j++)
                            {
                                he.EnumList.Add(new KeyValuePair<String, String>(enumValueList[j].Attribute("EnumId").Value, enumValueList[j].Value));
                            }
                            break;
                        case "Value":
                            // The Value text is stored according to the type created by DataType,
                            // so a Value element that comes before DataType has no Data to store
                            // into.
                            switch (this.Data.Type)
                            {
                                case RioDataTypes.String:
                                    (Data as _String).ValueContent.SText = xElementChild.Value;
                                    break;
                                case RioDataTypes.Enumeration:
                                    _Enumeration _Enum = (Data as _Enumeration);
                                    // The stored value is the index of the first entry whose key
                                    // matches the text; with keys [a, b], "b" gives 1, while an
                                    // unknown key "z" gives -1 and is replaced by 0, selecting the
                                    // first entry.
                                    int ind = _Enum.EnumList.FindIndex(delegate (KeyValuePair<String, String> kv) { return kv.Key == xElementChild.Value; });
                                    if (ind == -1)
                                        ind = 0;
                                    _Enum.Value = ind;
                                    break;
                                case RioDataTypes.Boolean:
                                    (Data as _Boolean).Value = Utilities.ParseBool(xElementChild, TagName, ErrorWarnings);
                                    break;
                                case RioDataTypes.Integer:
                                    (Data as _Integer).ValueContent.Value = Utilities.ParseDouble(xElementChild, TagName, ErrorWarnings);
                                    break;
                                case RioDataTypes.Real:
                                    (Data as _Real).ValueContent.Value = Utilities.ParseDouble(xElementChild, TagName, ErrorWarnings);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "EnabledFormula":
                            // Switching to a formula empties EnabledRefList, so references listed
                            // before this element are discarded; the EnabledRefList element has to
                            // follow EnabledFormula to survive.
                            EnabledType = EnabledTypes.Formula;
                            EnabledFormula = xElementChild.Value;
                            EnabledRefList.Clear();
                            break;
                        case "EnabledRefList":
                            // Every child becomes a RefParam or RefEnum according to its tag name
                            // and is appended in file order; any other tag only adds a warning.
                            List<XElement> enabledRefList = xElementChild.Elements().ToList();
                            for (int j = 0; j < enabledRefList.Count; j++)
                            {
                                switch (enabledRefList[j].Name.LocalName)
                                {
                                    case "RefParam":
                                        RefParam e = new RefParam();
                                        // Reference.LoadXml sets the reference's Id from RefId and
                                        // its Path from the element text; warnings it raises go
                                        // into that reference's own ErrorWarnings list, not into
                                        // this block's.
                                        e.LoadXml(enabledRefList[j]);
                                        EnabledRefList.Add(e);
                                        break;
                                    case "RefEnum":
                                        RefEnum f = new RefEnum();
                                        f.LoadXml(enabledRefList[j]);
                                        EnabledRefList.Add(f);
                                        break;
                                    default:
                                        ErrorWarnings.Add(new DataManager.ErrorWarning("Unknown element", TagName + "/EnabledRefList", xElementChild.Name.LocalName, Utilities.GetPath(xElementChild, "/", false), ErrorWarningTypes.Warning));
                                        break;
                                }
                            }
                            break;
                        case "MinValue":
                            // Limits apply only to Integer and Real; for String, Enumeration and
                            // Boolean the element is skipped silently, with no warning.
                            switch (Data.Type)
                            {
                                case RioDataTypes.String:
                                    break;
                                case RioDataTypes.Enumeration:
                                    break;
                                case RioDataTypes.Boolean:
                                    break;
                                case RioDataTypes.Integer:
                                    (Data as _Integer).Min.Value = Utilities.ParseDouble(xElementChild, TagName, ErrorWarnings);
                                    break;
                                case RioDataTypes.Real:
                                    (Data as _Real).Min.Value = Utilities.ParseDouble(xElementChild, TagName, ErrorWarnings);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "MaxValue":
                            switch (Data.Type)
                            {
                                case RioDataTypes.String:
                                    break;
                                case RioDataTypes.Enumeration:
                                    break;
                                case RioDataTypes.Boolean:
                                    break;
                                case RioDataTypes.Integer:
                                    (Data as _Integer).Max.Value = Utilities.ParseDouble(xElementChild, TagName, ErrorWarnings);
                                    break;
                                case RioDataTypes.Real:
                                    (Data as _Real).Max.Value = Utilities.ParseDouble(xElementChild, TagName, ErrorWarnings);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "Unit":
                            switch (Data.Type)
                            {
                                case RioDataTypes.String:
                                    break;
                                case RioDataTypes.Enumeration:
                                    break;
                                case RioDataTypes.Boolean:
                                    break;
                                case RioDataTypes.Integer:
                                case RioDataTypes.Real:
                                    // The Unit element's attributes apply to numeric types only:
                                    // Multiplier has every "u" replaced by "µ" before it becomes a
                                    // Multipliers value, and it switches manual multiplier use on.
                                    XAttribute xFirstAttribute = xElementChild.FirstAttribute;
                                    while (xFirstAttribute != null)
                                    {
                                        switch (xFirstAttribute.Name.LocalName)
                                        {
                                            case "Multiplier":
                                                Data.ValueContent.ManualMultiplier = xFirstAttribute.Value.Replace("u", "µ").GetValue<Multipliers>(0);
                                                Data.ValueContent.UseManualMultiplier = true;
                                                break;
                                            case "DecimalPlaces":
                                                // DecimalPlaces goes through the same setter as the
                                                // unit text below, passing null for the unit and
                                                // -999 for the middle argument, with the parsed
                                                // integer as the last argument.
                                                Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null, -999, int.Parse(xFirstAttribute.Value));
                                                break;
                                            default:
                                                // The warning for an unknown Unit attribute carries
                                                // the path of the parameter element, not the path of
                                                // the Unit element.
                                                ErrorWarnings.Add(new DataManager.ErrorWarning("Unknown attribute", TagName, xFirstAttribute.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                                                break;
                                        }

                                        xFirstAttribute = xFirstAttribute.NextAttribute;
                                    }
                                    // An empty unit text stops here after the attributes have been
                                    // applied, so Multiplier and DecimalPlaces still take effect
                                    // without a unit.
                                    if (string.IsNullOrEmpty(xElementChild.Value))
                                        break;
                                    Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(xElementChild.Value, -999, -999);
                                    // A "cy" unit, in any letter case, rescales the value and both
                                    // limits by GlobalFrequencyForLoadXRio; with a factor of 50, a
                                    // value of 3 becomes 150. Only numbers already loaded are
                                    // scaled, so a Value, MinValue or MaxValue element placed
                                    // after Unit stays unscaled.
                                    if (xElementChild.Value.ToLower() == "cy")
                                    {
                                        Data.ValueContent.Value *= GlobalFrequencyForLoadXRio;
                                        Data.Min.Value *= GlobalFrequencyForLoadXRio;
                                        Data.Max.Value *= GlobalFrequencyForLoadXRio;
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "ValueFormula":
                            // The formula text is stored, an optional Disabled attribute sets
                            // TemporaryDisableFormula, and ValueRefList is emptied, so the
                            // reference list must come after ValueFormula in the file.
                            Data.ValueFormula = xElementChild.Value;
                            XAttribute disabled = xElementChild.Attribute("Disabled");
                            if (disabled != null)
                                Data.TemporaryDisableFormula = Utilities.ParseBool(disabled.Value, Name, "ValueFormula/Disabled", GetFullPath("/"), ErrorWarnings);
                            Data.ValueRefList.Clear();
                            break;
                        case "ValueRefList":
                            // Value-formula references are built the same way as the
                            // enabled-formula references above, but they are added to Data's list.
                            List<XElement> valueRefList = xElementChild.Elements().ToList();
                            for (int j = 0; j < valueRefList.Count; j++)
                            {
                                switch (valueRefList[j].Name.LocalName)
                                {
                                    case "RefParam":
                                        RefParam e = new RefParam();
                                        e.LoadXml(valueRefList[j]);
                                        Data.ValueRefList.Add(e);
                                        break;
                                    case "RefEnum":
                                        RefEnum f = new RefEnum();
                                        f.LoadXml(valueRefList[j]);
                                        Data.ValueRefList.Add(f);
                                        break;
                                    default:
                                        ErrorWarnings.Add(new DataManager.ErrorWarning("Unknown element", TagName + "/ValueRefList", xElementChild.Name.LocalName, Utilities.GetPath(xElementChild, "/", false), ErrorWarningTypes.Warning));
                                        break;
                                }
                            }
                            break;
                        case "UserComment":
                            Comment = xElementChild.Value;
                            break;
                        case "ReferenceValue":
                            // The reference value is stored per type. Integer and Real build a new
                            // Content from the unit, Max and Min already on ValueContent, so those
                            // elements should be read before this one to be carried over.
                            switch (Data.Type)
                            {
                                case RioDataTypes.String:
                                    (Data as _String).ReferenceValue = new Content(xElementChild.Value, false);
                                    break;
                                case RioDataTypes.Enumeration:
                                    _Enumeration _enum = (Data as _Enumeration);
                                    // Unlike the Value case, there is no fallback here: an unknown
                                    // key leaves ReferenceValue at -1.
                                    _enum.ReferenceValue = _enum.EnumList.FindIndex(delegate (KeyValuePair<String, String> kv) { return kv.Key == xElementChild.Value; });
                                    break;
                                case RioDataTypes.Boolean:
                                    (Data as _Boolean).ReferenceValue = bool.Parse(xElementChild.Value);
                                    break;
                                case RioDataTypes.Integer:
                                    _Integer integ = (Data as _Integer);
                                    integ.ReferenceValue = new Content(FormatTypes.General, integ.ValueContent.CustomRIO_Unit, -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, Utilities.ParseDouble(xElementChild, TagName, ErrorWarnings), integ.ValueContent.Max, integ.ValueContent.Min, false, "na", "na", "", false, Multipliers.NoMultiplier);
                                    break;
                                case RioDataTypes.Real:
                                    _Real real = (Data as _Real);
                                    // Integer and Real are built alike, except that Integer passes
                                    // -1 and Real passes 2 in the argument after the unit.
                                    real.ReferenceValue = new Content(FormatTypes.General, real.ValueContent.CustomRIO_Unit, -1, 2, TypeOfTextNumbers.NumberWithoutEmpty, Utilities.ParseDouble(xElementChild, TagName, ErrorWarnings), real.ValueContent.Max, real.ValueContent.Min, false, "na", "na", "", false, Multipliers.NoMultiplier);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            // Unknown child elements are recorded as warnings and the loop moves
                            // on to the next sibling.
                            ErrorWarnings.Add(new DataManager.ErrorWarning("Unknown element", TagName, xElementChild.Name.LocalName, Utilities.GetPath(xElementChild, "/", false), ErrorWarningTypes.Warning));
                            break;
                    }
                    xElementChild = xElementChild.ElementsAfterSelf().FirstOrDefault();
                }
            }
            else
            {
                // Reached when the element's name differs from TagName; the warning records the
                // actual name and path, and the block keeps its current state.
                ErrorWarnings.Add(new DataManager.ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Returns an <see cref="XElement"/> containing xml representation of this parameter 
        /// </summary>
        /// <param name="withFormula">A flag to indicate whether to include formulas or content - used when calculating CRCode</param>
        /// <param name="exportVersion"></param>
        /// <returns>An instance of <see cref="XElement"/> containing xml representation of this parameter</returns>
        public override XElement GetXml(bool withFormula, XRioVersions exportVersion)
        {
            // Starts from the base block's element and appends the DataType element first, so that
            // LoadXml can create Data before reading the rest; each later getter on Data returns
            // null when it has nothing to write, and that element is then omitted.
            XElement xElement = base.GetXml(withFormula, exportVersion);
            xElement.Add(Data.GetXml_Type());
            if (Data.Type == RioDataTypes.Real || Data.Type == RioDataTypes.Integer)
            {
                _ = Data.ValueContent.Unit;
            }
            // Elements are appended as enum list, value, reference value, min, max, unit; LoadXml
            // then sees the enum list before the value, and sees the value and limits before the
            // unit that may rescale them.
            XElement xElementEnum = Data.GetXml_EnumList();
            if (xElementEnum != null)
                xElement.Add(xElementEnum);
            XElement xElementParameterValue = Data.GetXml_Value();
            if (xElementParameterValue != null)
                xElement.Add(xElementParameterValue);
            XElement xElementReferenceValue = Data.GetXml_ReferenceValue();
            if (xElementReferenceValue != null)
                xElement.Add(xElementReferenceValue);
            XElement xElementMinValue = Data.GetXml_MinValue();
            if (xElementMinValue != null)
                xElement.Add(xElementMinValue);
            XElement xElementMaxValue = Data.GetXml_MaxValue();
            if (xElementMaxValue != null)
                xElement.Add(xElementMaxValue);
            XElement xElementUnit = Data.GetXml_Unit();
            if (xElementUnit != null)
                xElement.Add(xElementUnit);
            XElement xElementValueFormula = Data.GetXml_Formula();
            // With withFormula false, the formula text is left out, but the formula's reference
            // list below is still written whenever Data returns one.
            if (xElementValueFormula != null && withFormula)
                xElement.Add(xElementValueFormula);
            XElement xElementValueFormulaRefList = Data.GetXml_FormulaRefList();
            if (xElementValueFormulaRefList != null)
                xElement.Add(xElementValueFormulaRefList);
            return xElement;
        }

        /// <summary>
        /// A recursive idicator to check whether a parameter has a reference to the given parameter in any level 
        /// </summary>
        /// <param name="block">the block to search for</param>
        /// <returns>true if it has a reference to the given parameter in any level and false otherwise</returns>
        public bool HasFormulaReference(ParameterBlock block)
        {
            // Delegates the whole search to Data, which holds the value formula and its reference
            // list.
            return Data.HasFormulaReference(block);
        }

        /// <summary>
        /// A helper method to facilitate setting properties of the inner <see cref="Content"/> member of the value of the internal parameter
        /// </summary>
        /// <param name="formatType">A value of <see cref="FormatTypes"/> from the combobox</param>
        /// <param name="typeOfTextNumber">A value of <see cref="TypeOfTextNumbers"/> from the combobox</param>
        public void SetFormatAndTextType(FormatTypes formatType, TypeOfTextNumbers typeOfTextNumber)
        {
            (Data.Value as Content).FormatType = formatType;
            (Data.Value as Content).SetCustom_Unit_EngineeringFactor_Accuracy(DataManager.Constants.Unit_Accuracy_Engeneering_Default.Rows[(int)formatType][DTBLNumberOfDecimalPlaces.colAbsoluteUnit.ToString()].ToString(), -999, -999);
            (Data.Value as Content).SetTypeOfTextNumber(typeOfTextNumber);
            (Data.Value as Content).ReadOnly = typeOfTextNumber == TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
        }

        /// <summary>
        /// Returns a new copy of itself
        /// </summary>
        /// <returns>Cloned, unmodified copy of itself in <see cref="Object"/> type</returns>
        public override Object Clone()
        {
            // The clone comes from the copy constructor, so it owns copies of Data and the filter
            // flags but starts with an empty Callers list.
            return new ParameterBlock(this);
        }

        /// <summary>
        /// Starts the garbage collection for a memory associated with this instance
        /// </summary>
        public override void Dispose()
        {
            // Disposes only Data; any exception from that call, including the
            // NullReferenceException thrown when Data was never set, is swallowed.
            try
            {
                Data.Dispose();
            }
            catch
            { }
        }

        /// <summary>
        /// Finds any error(s) in the values defined in the current <see cref="_DataType"/> and adds them to the relevant output
        /// </summary>
        public override void DiagnosisErrors()
        {
            // Passes the name and the "/"-separated full path so that the errors Data records can
            // be traced to this parameter.
            Data.DiagnosisErrors(Name, GetFullPath("/"));
        }
        #endregion
    }
}
