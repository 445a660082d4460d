/*
 * Models a differential bias block made of an active flag, a Differential block, a Bias block and
 * a trip characteristic table. It converts the block to and from a tab-indented Rio text form. The
 * constructor registers the four children in a fixed order, and the copy constructor reads them
 * back by that order, so Clone depends on it. GetRio writes the flag, adds the Diff and Bias
 * output, then writes the table points. LoadRio walks the children of a DIFFBIAS element and sends
 * each one to the matching child or to the table, recording problems in ErrorWarnings instead of
 * throwing.
 */
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System;
using System.Globalization;
using System.Xml.Linq;
using ZedGraph;

namespace QuareLia.Rio
{
    public class DifferentialBias : RioBlock, ICloneable, IDisposable
    {
        /// <summary>
        /// Starts inactive with a two-point trip characteristic: a default-constructed point and
        /// (8, 2). The active flag is a boolean parameter with an unbounded range.
        /// </summary>
        public DifferentialBias(bool forReport)
            : base(forReport, "DIFFBIAS", "Diff Bias", "Diff bias block", RIOBlockTypes.DIFF_DIFFBIAS, XRioVersions.Universal)
        {
            ActiveFlagParameter = new RioParameterBlock(forReport, "ACTIVE", "Active", "Active flag", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            ActiveFlag = false;
            Diff = new Differential(forReport);
            Bias = new Bias(forReport);
            TripCharacteristicTable = new TripCharTable(forReport);
            TripCharacteristicTable.Add(new PointPair());
            TripCharacteristicTable.Add(new PointPair(8, 2));
            // Children are added parameter first, then Diff, Bias and the table. The copy
            // constructor casts ChildParameters[0] and ChildBlocks[0] to [2] by these positions,
            // so reordering these calls breaks copying.
            AddChild(ActiveFlagParameter, false);
            AddChild(Diff, false);
            AddChild(Bias, false);
            AddChild(TripCharacteristicTable, false);
        }

        public DifferentialBias(DifferentialBias other)
            : base(other)
        {
            // The base copy constructor has already copied the children, and these lines only
            // rebind the typed properties to those copies, relying on the order set in the main
            // constructor.
            ActiveFlagParameter = (RioParameterBlock)ChildParameters[0];
            Diff = (Differential)ChildBlocks[0];
            Bias = (Bias)ChildBlocks[1];
            TripCharacteristicTable = (TripCharTable)ChildBlocks[2];
        }

        ~DifferentialBias()
        {
        }

        public RioParameterBlock ActiveFlagParameter { get; set; }

        /// <summary>
        /// Reads and writes straight through the parameter's data, so this flag and
        /// ActiveFlagParameter cannot disagree.
        /// </summary>
        public bool ActiveFlag
        {
            get => (bool)ActiveFlagParameter.Data.Value;
            set => ActiveFlagParameter.Data.Value = value;
        }

        public Differential Diff { get; set; }

        public Bias Bias { get; set; }

        public TripCharTable TripCharacteristicTable { get; set; }

        /// <summary>
        /// Only the ACTIVE parameter is known here; any other element name is logged as a warning
        /// and ignored.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "ACTIVE":
                    ActiveFlagParameter.LoadXml(element);
                    break;
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                    break;
            }
        }

        /// <summary>
        /// Copies through the copy constructor, which reuses the base class copy and then rebinds
        /// the typed children.
        /// </summary>
        public override object Clone()
        {
            return new DifferentialBias(this);
        }

        /// <summary>
        /// Builds the block as CRLF-terminated lines indented with tabs, with the Diff and Bias
        /// output placed between the flag and the trip characteristic.
        /// </summary>
        public string GetRio()
        {
            var result = "";
            result += "\t\tBEGIN DIFFBIAS\r\n";
            result += "\t\t\tACTIVE " + (ActiveFlag ? "YES" : "NO") + "\r\n";
            result += Diff.GetRio();
            result += Bias.GetRio();
            result += "\t\t\tBEGIN TRIPCHAR\r\n";
            // The first point is written as START, the last as STOP and any others as LINE, so
            // three points give START, LINE, STOP. A one-point table writes that point twice, as
            // START and STOP, and an empty table writes only the BEGIN and END lines.
            for (var i = 0; i < TripCharacteristicTable.Count; i++)
            {
                if (i == 0)
                    result += "\t\t\t\tSTART  " + TripCharacteristicTable[i].X.ToString(CultureInfo.InvariantCulture) + ", " + TripCharacteristicTable[i].Y.ToString(CultureInfo.InvariantCulture) + "\r\n";
                if (i == TripCharacteristicTable.Count - 1)
                    result += "\t\t\t\tSTOP  " + TripCharacteristicTable[i].X.ToString(CultureInfo.InvariantCulture) + ", " + TripCharacteristicTable[i].Y.ToString(CultureInfo.InvariantCulture) + "\r\n";
                if (i != 0 && i != TripCharacteristicTable.Count - 1)
                    result += "\t\t\t\tLINE  " + TripCharacteristicTable[i].X.ToString(CultureInfo.InvariantCulture) + ", " + TripCharacteristicTable[i].Y.ToString(CultureInfo.InvariantCulture) + "\r\n";
            }

            result += "\t\t\tEND TRIPCHAR\r\n";
            result += "\t\tEND DIFFBIAS\r\n";
            return result;
        }

        /// <summary>
        /// Acts only on an element named DIFFBIAS and does nothing for any other name. A null
        /// element or any exception from a child is caught and logged as an Invalid element
        /// warning, which also stops processing of the remaining children.
        /// </summary>
        public void LoadRio(XElement xElement)
        {
            try
            {
                if (xElement.Name == "DIFFBIAS")
                {
                    // The walk ends at the first sibling node that is not an element, because the
                    // cast then yields null.
                    for (var xe = xElement.FirstNode as XElement; xe != null; xe = xe.NextNode as XElement)
                        switch (xe.Name.LocalName)
                        {
                            case "ACTIVE":
                                // Only the exact text YES sets the flag; any other value, lower
                                // case included, clears it.
                                ActiveFlag = xe.Value == "YES";
                                break;
                            case "DIFF":
                                Diff.LoadRio(xe);
                                break;
                            case "BIAS":
                                Bias.LoadRio(xe);
                                break;
                            case "TRIPCHAR":
                                // The existing points, including the two defaults from the
                                // constructor, are removed first, so the loaded list replaces them
                                // rather than extending them.
                                TripCharacteristicTable.DisposeClearChildren();
                                for (var xeTC = xe.FirstNode as XElement; xeTC != null; xeTC = xeTC.NextNode as XElement)
                                    switch (xeTC.Name.LocalName)
                                    {
                                        case "START":
                                        case "STOP":
                                        case "LINE":
                                            // START, STOP and LINE are treated alike and appended
                                            // in document order. The value is split on commas with
                                            // empty parts dropped, so "8, 2" gives "8" and " 2". A
                                            // value with fewer than two parts throws on index 1
                                            // and ends up in the outer catch.
                                            var harmData = xeTC.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                            TripCharacteristicTable.Add(new _Point(Utilities.ParseDouble(harmData[0], "X", TagName + "/TRIPCHAR", Utilities.GetPath(xe, "/"), ErrorWarnings),
                                                                                   Utilities.ParseDouble(harmData[1], "Y", TagName + "/TRIPCHAR", Utilities.GetPath(xe, "/"), ErrorWarnings),
                                                                                   RIOBlockTypes.DIFF_TRIPCHARTABLEPOINT, ForReport));
                                            break;
                                        default:
                                            ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xe.Name.LocalName, Utilities.GetPath(xe, "/"), ErrorWarningTypes.Warning));
                                            break;
                                    }

                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xe.Name.LocalName, Utilities.GetPath(xe, "/"), ErrorWarningTypes.Warning));
                                break;
                        }
                }
            }
            catch
            {
                // The null checks matter because a null element is one of the ways this catch is
                // reached.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }
    }
}
