/*
 * Models one harmonic characteristic made of an integer order, a time delay in seconds and a table
 * of points. It converts this to and from an indented Rio text form. The constructor registers the
 * two parameters and the table in an order that the copy constructor reads back by index. Order
 * and Delay keep no fields of their own and go through the parameters' Content values. GetRio
 * writes the order, the delay and the points, and LoadRio reads the same keys back from a CHARHARM
 * element, collecting problems in ErrorWarnings.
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
    public class HarmonicCharacteristic : RioBlock, ICloneable, IDisposable
    {
        /// <summary>
        /// Order accepts 0 up to int.MaxValue and Delay 0 up to 1e16 seconds. Both start at zero,
        /// and the table starts empty.
        /// </summary>
        public HarmonicCharacteristic(bool forReport)
            : base(forReport, "CHARHARM", "Harm. Char.", "Harmonic characteristic", RIOBlockTypes.DIFF_HARMCHAR, XRioVersions.Universal)
        {
            OrderParameter = new RioParameterBlock(forReport, "ORDERHARM", "Order", "The order of the harmonic characteristic", RioDataTypes.Integer, 0, 0x7fffffff, true, global::QuareLia.Arithmetic.Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            DelayParameter = new RioParameterBlock(forReport, "DELAYHARM", "Delay", "Time delay", RioDataTypes.Real, 0, 1e+016, true, global::QuareLia.Arithmetic.Multipliers.NoMultiplier, "s", 2, 4, XRioVersions.Universal);
            Order = 0;
            Delay = 0.0;
            CharacteristicTable = new HarmonicCharTable(forReport);
            // ChildParameters[0] must be the order, [1] the delay and ChildBlocks[0] the table,
            // because the copy constructor casts by these positions.
            AddChild(OrderParameter, false);
            AddChild(DelayParameter, false);
            AddChild(CharacteristicTable, false);
        }

        public HarmonicCharacteristic(HarmonicCharacteristic other)
            : base(other)
        {
            // Rebinds the typed properties to the children that the base copy constructor has
            // already copied.
            OrderParameter = (RioParameterBlock)ChildParameters[0];
            DelayParameter = (RioParameterBlock)ChildParameters[1];
            CharacteristicTable = (HarmonicCharTable)ChildBlocks[0];
        }

        ~HarmonicCharacteristic()
        {
        }

        public RioParameterBlock OrderParameter { get; set; }

        public RioParameterBlock DelayParameter { get; set; }

        /// <summary>
        /// Works on the Content object held in the parameter's data, so setting Order changes that
        /// object's Value rather than replacing the object.
        /// </summary>
        public int Order
        {
            get => (int)((Content)OrderParameter.Data.Value).Value;
            set => ((Content)OrderParameter.Data.Value).Value = value;
        }

        public double Delay
        {
            get => ((Content)DelayParameter.Data.Value).Value;
            set => ((Content)DelayParameter.Data.Value).Value = value;
        }

        public HarmonicCharTable CharacteristicTable { get; set; }

        /// <summary>
        /// Matches the parameter tags ORDERHARM and DELAYHARM; other names are logged as unknown
        /// and ignored.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "ORDERHARM":
                    OrderParameter.LoadXml(element);
                    break;
                case "DELAYHARM":
                    DelayParameter.LoadXml(element);
                    break;
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                    break;
            }
        }

        public override object Clone()
        {
            return new HarmonicCharacteristic(this);
        }

        /// <summary>
        /// The points follow the delay directly, with no BEGIN/END pair of their own, one tab
        /// deeper than the CHARHARM lines.
        /// </summary>
        public string GetRio()
        {
            var result = "";
            result += "\t\t\t\tBEGIN CHARHARM\r\n";
            // The text key is ORDER-HARM with a hyphen, unlike the ORDERHARM parameter tag, and
            // LoadRio reads this hyphenated form.
            result += "\t\t\t\t\tORDER-HARM  " + Order + "\r\n";
            result += "\t\t\t\t\tDELAYHARM  " + Delay.ToString(CultureInfo.InvariantCulture) + "\r\n";
            // The first point is START, the last STOP and the rest LINE. A one-point table writes
            // that point as both START and STOP, and an empty table writes no point lines.
            for (var i = 0; i < CharacteristicTable.Count; i++)
            {
                if (i == 0)
                    result += "\t\t\t\t\tSTART  " + CharacteristicTable[i].X.ToString(CultureInfo.InvariantCulture) + ", " + CharacteristicTable[i].Y.ToString(CultureInfo.InvariantCulture) + "\r\n";
                if (i == CharacteristicTable.Count - 1)
                    result += "\t\t\t\t\tSTOP  " + CharacteristicTable[i].X.ToString(CultureInfo.InvariantCulture) + ", " + CharacteristicTable[i].Y.ToString(CultureInfo.InvariantCulture) + "\r\n";
                if (i != 0 && i != CharacteristicTable.Count - 1)
                    result += "\t\t\t\t\tLINE  " + CharacteristicTable[i].X.ToString(CultureInfo.InvariantCulture) + ", " + CharacteristicTable[i].Y.ToString(CultureInfo.InvariantCulture) + "\r\n";
            }

            result += "\t\t\t\tEND CHARHARM\r\n";
            return result;
        }

        /// <summary>
        /// Ignores elements not named CHARHARM. Any exception, including from a null element, a bad
        /// integer or a point line with fewer than two comma-separated parts, is caught and logged
        /// as Invalid element, and it ends processing of the remaining children.
        /// </summary>
        public void LoadRio(XElement xElement)
        {
            try
            {
                if (xElement.Name == "CHARHARM")
                {
                    for (var xe = xElement.FirstNode as XElement; xe != null; xe = xe.NextNode as XElement)
                        switch (xe.Name.LocalName)
                        {
                            case "ORDER-HARM":
                                // int.Parse throws on text that is not an integer, which goes to
                                // the outer catch rather than adding a per-field warning.
                                Order = int.Parse(xe.Value);
                                break;
                            case "DELAYHARM":
                                Delay = Utilities.ParseDouble(xe, TagName, ErrorWarnings);
                                break;
                            case "START":
                                // Only START clears the table, so a START, LINE, LINE, STOP
                                // sequence rebuilds it from scratch. If no START appears, STOP and
                                // LINE points are appended to whatever the table already holds.
                                CharacteristicTable.DisposeClearChildren();
                                var harmData1 = xe.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                CharacteristicTable.Add(new PointPair(Utilities.ParseDouble(harmData1[0], "X", TagName + "/CHARHARM", Utilities.GetPath(xe, "/"), ErrorWarnings),
                                                                      Utilities.ParseDouble(harmData1[1], "Y", TagName + "/CHARHARM", Utilities.GetPath(xe, "/"), ErrorWarnings)));
                                break;
                            case "STOP":
                            case "LINE":
                                // Splitting drops empty parts, so "2.5, 10" passes "2.5" and " 10"
                                // to the parser as X and Y.
                                var harmData2 = xe.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                CharacteristicTable.Add(new PointPair(Utilities.ParseDouble(harmData2[0], "X", TagName + "/CHARHARM", Utilities.GetPath(xe, "/"), ErrorWarnings),
                                                                      Utilities.ParseDouble(harmData2[1], "Y", TagName + "/CHARHARM", Utilities.GetPath(xe, "/"), ErrorWarnings)));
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
