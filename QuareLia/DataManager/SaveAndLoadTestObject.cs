/*
 * Holds the settings of a piecewise characteristic, turns them into chart points, axis bounds and
 * a table of segments, and saves or restores the settings as XML. DrawCustomCharactersticType
 * selects both the defaults Initdata writes into Option1 to Option6 and the formulas
 * CalculateResult applies to them. Only CalculateResult fills point1 to point4 or point, the
 * bounds, TripCharLineItem and DtblTripCharTable. It must therefore run after the options change,
 * whether they were set by hand, through Initdata or through LoadXml. Loading problems are
 * collected in ErrorWarnings rather than thrown.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Data;
using ZedGraph;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using System.Linq;

namespace QuareLia.DataManager
{
    public partial class SaveAndLoadTestObject : IDisposable
    {
        /// <summary>
        /// Writes one child per saved setting under an element named after the class, each child
        /// named after its property. The enum goes out as its name, and the numbers and the flag go
        /// through XElement's invariant XML formatting, which LoadXml parses back. Computed points,
        /// bounds and rows are not written.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(nameof(SaveAndLoadTestObject)));

            xElement.Add(new XElement(XName.Get(nameof(TestObjectName)), TestObjectName));
            xElement.Add(new XElement(XName.Get(nameof(DrawCustomCharactersticType)), DrawCustomCharactersticType));
            xElement.Add(new XElement(XName.Get(nameof(ABRet521ChannelNumber)), ABRet521ChannelNumber));
            xElement.Add(new XElement(XName.Get(nameof(Option1)), Option1));
            xElement.Add(new XElement(XName.Get(nameof(Option2)), Option2));
            xElement.Add(new XElement(XName.Get(nameof(Option3)), Option3));
            xElement.Add(new XElement(XName.Get(nameof(Option4)), Option4));
            xElement.Add(new XElement(XName.Get(nameof(Option5)), Option5));
            xElement.Add(new XElement(XName.Get(nameof(Option6)), Option6));
            xElement.Add(new XElement(XName.Get(nameof(ShowLog)), ShowLog));

            return xElement;
        }

        /// <summary>
        /// Children are read in document order. A missing element leaves its property unchanged, a
        /// repeated one overwrites the earlier value, and an unknown name adds a warning while
        /// reading goes on. A throw inside the loop stops the read at that point; causes include a
        /// bad enum name, a non-integer channel, a child node that is not an element and so fails
        /// the cast, or a null xElement. Values already set stay set, and one "Invalid element"
        /// warning is added.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string ElementName = nameof(SaveAndLoadTestObject);
            try
            {
                // XName compares equal to the string only for an element with no namespace and
                // exactly this local name; any other root leaves every property unchanged.
                if (xElement.Name == ElementName)
                {
                    var child = (XElement)xElement.FirstNode;
                    while (child != null)
                    {
                        switch (child.Name.LocalName)
                        {
                            case nameof(TestObjectName):
                                TestObjectName = child.Value;
                                break;
                            case nameof(DrawCustomCharactersticType):
                                // Enum.Parse is case-sensitive here and also accepts a numeric
                                // string.
                                DrawCustomCharactersticType = (ObjectType)Enum.Parse(typeof(ObjectType), child.Value);
                                break;
                            case nameof(ABRet521ChannelNumber):
                                ABRet521ChannelNumber = int.Parse(child.Value);
                                break;
                            case nameof(Option1):
                                Option1 = child.ParseDouble(ElementName, ErrorWarnings);
                                break;
                            case nameof(Option2):
                                Option2 = child.ParseDouble(ElementName, ErrorWarnings);
                                break;
                            case nameof(Option3):
                                Option3 = child.ParseDouble(ElementName, ErrorWarnings);
                                break;
                            case nameof(Option4):
                                Option4 = child.ParseDouble(ElementName, ErrorWarnings);
                                break;
                            case nameof(Option5):
                                Option5 = child.ParseDouble(ElementName, ErrorWarnings);
                                break;
                            case nameof(Option6):
                                Option6 = child.ParseDouble(ElementName, ErrorWarnings);
                                break;
                            case nameof(ShowLog):
                                ShowLog = child.ParseBool(ElementName, ErrorWarnings);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", ElementName, child.Name.LocalName, child.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                        child = (XElement)child.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", ElementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", ElementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// The type is set before Initdata because Initdata picks defaults by type, so every new
        /// object starts with the Siemens options 0.2, 7.5, 0.25, 0, 0.5 and 2.5. AddTripChar fills
        /// the columns created here by their names, so renaming a column on only one side makes the
        /// row assignment throw.
        /// </summary>
        public SaveAndLoadTestObject()
        {
            ErrorWarnings = new List<ErrorWarning>();
            TestObjectName = "General Test Object";
            DrawCustomCharactersticType = ObjectType.Siemens;
            Initdata();
            ShowLog = true;

            DtblTripCharTable = new DataTable();
            DtblTripCharTable.Columns.Add("colFrom", typeof(object));
            DtblTripCharTable.Columns.Add("colFromIbias", typeof(object));
            DtblTripCharTable.Columns.Add("colFromIdiff", typeof(object));
            DtblTripCharTable.Columns.Add("colTo", typeof(object));
            DtblTripCharTable.Columns.Add("colToIbias", typeof(object));
            DtblTripCharTable.Columns.Add("colToIdiff", typeof(object));
            DtblTripCharTable.Columns.Add("colSlope", typeof(object));

            InitialTripCharLineItem();
        }


        /// <summary>
        /// Builds a new, empty curve with circle markers and a blue anti-aliased line of width 2.
        /// CalculateResult calls it again when the curve has been set to null.
        /// </summary>
        private void InitialTripCharLineItem()
        {
            TripCharLineItem = new LineItem("TripChar");

            TripCharLineItem.Symbol.Type = SymbolType.Circle;
            TripCharLineItem.Symbol.Size = 10;
            TripCharLineItem.Line.Color = System.Drawing.Color.Blue;
            TripCharLineItem.Line.Width = 2;
            TripCharLineItem.Line.IsAntiAlias = true;
        }

        /// <summary>
        /// Chaining to the default constructor first builds a fresh table and curve and applies the
        /// Siemens defaults. The source's settings then overwrite those defaults, and
        /// CalculateResult rebuilds points, bounds and rows, so the copy draws from its own objects
        /// rather than the source's.
        /// </summary>
        public SaveAndLoadTestObject(SaveAndLoadTestObject other)
          : this()
        {

            ErrorWarnings = other.ErrorWarnings.Clone();

            TestObjectName = other.TestObjectName;
            DrawCustomCharactersticType = other.DrawCustomCharactersticType;

            Option1 = other.Option1;
            Option2 = other.Option2;
            Option3 = other.Option3;
            Option4 = other.Option4;
            Option5 = other.Option5;
            Option6 = other.Option6;
            ShowLog = other.ShowLog;
            ABRet521ChannelNumber = other.ABRet521ChannelNumber;

            CalculateResult();
        }

        ~SaveAndLoadTestObject()
        {

        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public string TestObjectName { get; set; }

        /// <summary>
        /// Changing the type does not reset the options; call Initdata to get that type's defaults,
        /// then CalculateResult.
        /// </summary>
        public ObjectType DrawCustomCharactersticType { get; set; }

        /// <summary>
        /// Read only by the AbbRET521 branch of CalculateResult, which handles 0 to 4; any other
        /// value leaves all corners at (0, 0).
        /// </summary>
        public int ABRet521ChannelNumber { get; set; }

        /// <summary>
        /// The meaning of each option depends on the type. For SepamMotor only Option1 (height of
        /// the first curve at x = 0) and Option2 (number of steps per curve) are read.
        /// </summary>
        public double Option1 { get; set; }

        public double Option2 { get; set; }
        public double Option3 { get; set; }
        public double Option4 { get; set; }
        public double Option5 { get; set; }

        public double Option6 { get; set; }
        public Boolean ShowLog { get; set; }

        #region TripChar Object

        /// <summary>
        /// TripChar PointPair
        /// </summary>
        public PointPair point1 { get; set; }

        public PointPair point2 { get; set; }

        public PointPair point3 { get; set; }

        /// <summary>
        /// Set only for Sepam; for other types it keeps whatever an earlier Sepam calculation left.
        /// </summary>
        public PointPair point4 { get; set; }

        /// <summary>
        /// Filled only for SepamMotor, with both sampled curves one after the other.
        /// </summary>
        public PointPairList point { get; set; }


        /// <summary>
        /// returned result from TripChar
        /// </summary>
        public DataTable DtblTripCharTable { get; set; }

        /// <summary>
        /// The drawn trip characteristic.
        /// </summary>
        public LineItem TripCharLineItem { get; set; }

        /// <summary>
        /// Min x
        /// </summary>
        public double xmin { get; set; }


        /// <summary>
        /// max x
        /// </summary>
        public double xmax { get; set; }

        /// <summary>
        /// min y
        /// </summary>
        public double ymin { get; set; }

        /// <summary>
        /// max y
        /// </summary>
        public double ymax { get; set; }

        /// <summary>
        /// The switch turns the options into corners x1..x4, y1..y4 for the chosen type, and the
        /// shared part below then clears and refills the curve, the bounds and the table. Dividing
        /// by an option that is zero gives infinity or NaN rather than an exception, and such
        /// values flow into the curve and table as they are.
        /// </summary>
        public void CalculateResult()
        {
            double x1 = 0;
            double y1 = 0;
            double x2 = 0;
            double y2 = 0;
            double x3 = 0;
            double y3 = 0;

            double x4 = 0;
            double y4 = 0;

            double XLine = 0;
            double os = 0;

            switch (DrawCustomCharactersticType)
            {
                case ObjectType.Siemens:
                    // The first corner is where y = Option3·(x − Option4) reaches height Option1.
                    // x2 is where that line meets y = Option5·(x − Option6), and x3 is where the
                    // second line reaches Option2. The defaults give (0.8, 0.2), (5, 1.25) and
                    // (17.5, 7.5).
                    x1 = (Option1 + (Option3 * Option4)) / Option3;
                    y1 = Option1;

                    x2 = ((-Option3) * Option4 + Option5 * Option6) / (Option5 - Option3);
                    y2 = Option3 * x2 - Option3 * Option4;

                    x3 = (Option2 + Option5 * Option6) / Option5;
                    y3 = Option2;
                    XLine = Option3;
                    os = Option5;
                    break;

                case ObjectType.AbbRET670:
                    // The curve starts at (Option3, Option1), rises with slope Option5 to x =
                    // Option4, then rises with slope Option6 to y = Option2. The defaults give
                    // (1.25, 0.3), (3, 1.0) and (14.25, 10).
                    x1 = Option3;
                    y1 = Option1;

                    x2 = Option4;
                    y2 = (((Option5 * Option4) - (Option5 * Option3)) + Option1);

                    x3 = (Option2 + (Option6 * Option4) - y2) / Option6;
                    y3 = Option2;

                    XLine = Option5;
                    os = Option6;
                    break;

                case ObjectType.AbbRET521:
                    // Each channel fixes the first slope at 0.15, 0.2, 0.3, 0.4 or 0.49, the
                    // second slope at 0.5, the first corner's x at 1.25 and the second corner's y
                    // at 1. Only Option1 and Option2 come from the settings. Channel 0 with
                    // defaults gives x2 = (1 + 0.15·1.25 − 0.3)/0.15 ≈ 5.917 and x3 = (10 +
                    // 0.5·5.917 − 1)/0.5 ≈ 23.92.
                    switch (ABRet521ChannelNumber)
                    {
                        case 0:
                            XLine = 0.15;
                            os = 0.5;
                            y1 = Option1;
                            x1 = 1.25;
                            y2 = 1;
                            x2 = (y2 + XLine * x1 - y1) / XLine;
                            y3 = Option2;
                            x3 = (y3 + os * x2 - y2) / os;
                            break;

                        case 1:
                            XLine = 0.2;
                            os = 0.5;
                            y1 = Option1;
                            x1 = 1.25;
                            y2 = 1;
                            x2 = (y2 + XLine * x1 - y1) / XLine;
                            y3 = Option2;
                            x3 = (y3 + os * x2 - y2) / os;
                            break;


                        case 2:
                            XLine = 0.3;
                            os = 0.5;
                            x1 = 1.25;
                            y1 = Option1;
                            x1 = 1.25;
                            y2 = 1;
                            x2 = (y2 + XLine * x1 - y1) / XLine;
                            y3 = Option2;
                            x3 = (y3 + os * x2 - y2) / os;
                            break;

                        case 3:
                            XLine = 0.4;
                            os = 0.5;
                            x1 = 1.25;
                            y1 = Option1;
                            x1 = 1.25;
                            y2 = 1;
                            x2 = (y2 + XLine * x1 - y1) / XLine;
                            y3 = Option2;
                            x3 = (y3 + os * x2 - y2) / os;
                            break;

                        case 4:
                            XLine = 0.49;
                            os = 0.5;
                            y1 = Option1;
                            x1 = 1.25;
                            y2 = 1;
                            x2 = (y2 + XLine * x1 - y1) / XLine;
                            y3 = Option2;
                            x3 = (y3 + os * x2 - y2) / os;
                            break;
                    }
                    break;

                case ObjectType.Areva:
                    // The first corner is at height Option1 with x = Option1/2. Slope Option4 then
                    // runs to x = Option6, and slope Option5 rises to y = Option3. The defaults
                    // give (0.1, 0.2), (4, 1.37) and (44.9, 30).
                    x1 = Option1 / 2;
                    y1 = Option1;

                    x2 = Option6;
                    y2 = ((Option4 * Option6) + (Option1 - (Option4 * x1)));

                    x3 = (Option3 - (y2 - (Option5 * Option6))) / Option5;
                    y3 = Option3;
                    XLine = Option4;
                    os = Option5;
                    break;

                case ObjectType.Sepam:
                    // Two lines through the origin, with slopes Option3 and Option4, are joined by
                    // a vertical step at x = Option5. The curve starts at height Option1 on the
                    // first line and ends at height Option2 on the second. The defaults give (1,
                    // 0.2), (2.5, 0.5), (2.5, 2) and (9.375, 7.5).
                    y1 = Option1;
                    x1 = Option1 / Option3;

                    y2 = Option3 * Option5;
                    x2 = Option5;

                    y3 = Option4 * Option5;
                    x3 = Option5;

                    y4 = Option2;
                    x4 = Option2 / Option4;
                    XLine = Option3;
                    os = Option4;
                    break;

                case ObjectType.SepamMotor:

                    // The integer counter runs while i ≤ Option2, so the default 5 gives six
                    // samples per list, twelve in total. The first list steps evenly from 0 to √2
                    // and the second from √2 to 5.5, so √2 is sampled by both. An Option2 of zero
                    // makes the first x 0/0, which is NaN.
                    List<double> _XValues = new List<double>();
                    double _x;
                    for (int i = 0; i <= Option2; i++)
                    {
                        _x = i * Math.Sqrt(2) / Option2;
                        _XValues.Add(_x);
                    }
                    List<double> _XValues1 = new List<double>();
                    for (int i = 0; i <= Option2; i++)
                    {
                        _x = i * (5.5 - Math.Sqrt(2)) / Option2 + Math.Sqrt(2);
                        _XValues1.Add(_x);
                    }

                    point = new PointPairList();

                    x1 = 0;
                    y1 = 0;

                    for (int i = 0; i <= Option2; i++)
                    {
                        x1 = _XValues[i];
                        // y = √(x²/32 + Option1²); with Option1 = 0.2 this runs from 0.2 at x = 0
                        // to √0.1025 ≈ 0.32 at x = √2.
                        y1 = Math.Sqrt(Math.Pow(_XValues[i], 2) / 32 + Math.Pow(Option1, 2));
                        point.Add(new PointPair(x1, y1));
                    }
                    for (int i = 0; i <= Option2; i++)
                    {
                        x1 = _XValues1[i];
                        // This curve ignores the options. It is about 0.707 at x = √2, so the
                        // drawn line jumps up from 0.32 there, and about 2.75 at x = 5.5.
                        y1 = Math.Sqrt(((Math.Pow(0.005, 2) + Math.Pow(_XValues1[i], 2) / 32)) * 8);
                        point.Add(new PointPair(x1, y1));
                    }

                    break;
            }
            if (TripCharLineItem == null)
            {
                InitialTripCharLineItem();
            }

            // Clearing first makes each call replace the drawn points instead of appending to
            // them.
            TripCharLineItem.Clear();

            if (DrawCustomCharactersticType == ObjectType.SepamMotor)
            {

                TripCharLineItem.AddPoint(point);
                // Bounds start from the first sample. An Option2 below zero gives no samples, and
                // point[0] then throws ArgumentOutOfRangeException.
                xmin = xmax = point[0].X;
                ymin = ymax = point[0].Y;

                for (int i = 0; i < point.Count; i++)
                {
                    xmin = Math.Min(xmin, point[i].X);
                    xmax = Math.Max(xmax, point[i].X);
                    ymin = Math.Min(ymin, point[i].Y);
                    ymax = Math.Max(ymax, point[i].Y);
                }

                DtblTripCharTable.Rows.Clear();

                // Takes pairs (0,1), (1,2) and so on, so each row joins two neighbouring points
                // and every segment gets a row.
                for (int i = 0; i < point.Count - 1; i++)
                {
                    AddTripChar(point[i], point[i + 1]);

                }
            }
            else
            {
                point1 = new PointPair(x1, y1);
                point2 = new PointPair(x2, y2);
                point3 = new PointPair(x3, y3);
                TripCharLineItem.AddPoint(point1);
                TripCharLineItem.AddPoint(point2);
                TripCharLineItem.AddPoint(point3);

                xmin = x1;
                xmax = x1;
                ymin = y1;
                ymax = y1;

                xmin = Math.Min(xmin, x2);
                xmin = Math.Min(xmin, x3);

                xmax = Math.Max(xmax, x2);
                xmax = Math.Max(xmax, x3);
                // For the corner-based types xmax and ymax never fall below 1, while the minimums
                // are not clamped; SepamMotor bounds come only from its samples.
                xmax = Math.Max(xmax, 1d);

                ymin = Math.Min(ymin, y2);
                ymin = Math.Min(ymin, y3);
                ymax = Math.Max(ymax, y2);
                ymax = Math.Max(ymax, y3);
                ymax = Math.Max(ymax, 1d);

                // Rows are cleared so the table matches the current corners: two rows here, or
                // three for Sepam.
                DtblTripCharTable.Rows.Clear();
                AddTripChar(point1, point2);

                if (DrawCustomCharactersticType == ObjectType.Sepam)
                {
                    // For Sepam, point2 and point3 share x = Option5, so the table gets point1 to
                    // point2, the vertical step point2 to point3, then point3 to point4.
                    AddTripChar(point2, point3);

                    point4 = new PointPair(x4, y4);

                    xmin = Math.Min(xmin, x4);
                    xmax = Math.Max(xmax, x4);

                    ymin = Math.Min(ymin, y4);
                    ymax = Math.Max(ymax, y4);


                    TripCharLineItem.AddPoint(point4);
                    AddTripChar(point3, point4);
                }
                else
                {
                    AddTripChar(point2, point3);
                }
            }

        }

        /// <summary>
        /// add one row into table
        /// </summary>
        private void AddTripChar(PointPair _Point1, PointPair _Point2)
        {
            // Each row holds the labels "From" and "To" and the two endpoints' x and y as Content
            // cells; the keys must match the column names created in the constructor.
            DataRow newRow = DtblTripCharTable.NewRow();

            newRow["colFrom"] = new Content("From", true);
            newRow["colFromIbias"] = new Content(FormatTypes.Current_Differential, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, _Point1.X, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false, Multipliers.NoMultiplier);
            newRow["colFromIdiff"] = new Content(FormatTypes.Current_Differential, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, _Point1.Y, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false, Multipliers.NoMultiplier);
            newRow["colTo"] = new Content("To", true);
            newRow["colToIbias"] = new Content(FormatTypes.Current_Differential, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, _Point2.X, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false, Multipliers.NoMultiplier);
            newRow["colToIdiff"] = new Content(FormatTypes.Current_Differential, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, _Point2.Y, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false, Multipliers.NoMultiplier);
            // The angle of point1 − point2 is converted from degrees to radians before taking the
            // tangent. Because the tangent repeats every 180°, swapping the two endpoints gives
            // the same slope.
            newRow["colSlope"] = new Content(FormatTypes.NoUnit_Slope, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, Math.Tan(((Complex)_Point1 - (Complex)_Point2).Angle * Math.PI / 180), Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false, Multipliers.NoMultiplier);

            DtblTripCharTable.Rows.Add(newRow);
        }

        /// <summary>
        /// Only the current type's options are written, and only those that type lists: Sepam
        /// leaves Option6 as it was, while AbbRET521 and SepamMotor leave Option3 to Option6 as
        /// they were. Nothing is recalculated here.
        /// </summary>
        public void Initdata()
        {
            switch (DrawCustomCharactersticType)
            {
                case ObjectType.Siemens:
                    Option1 = 0.2d;
                    Option2 = 7.5d;
                    Option3 = 0.25d;
                    Option4 = 0d;
                    Option5 = 0.5d;
                    Option6 = 2.5d;
                    break;

                case ObjectType.AbbRET670:
                    Option1 = 0.3d;
                    Option2 = 10d;
                    Option3 = 1.25d;
                    Option4 = 3d;
                    Option5 = 0.4d;
                    Option6 = 0.8d;
                    break;

                case ObjectType.AbbRET521:
                    Option1 = 0.3d;
                    Option2 = 10d;
                    ABRet521ChannelNumber = 0;
                    break;

                case ObjectType.Areva:
                    Option1 = 0.20d;
                    Option2 = 15d;
                    Option3 = 30d;
                    Option4 = 0.3d;
                    Option5 = 0.7d;
                    Option6 = 4d;
                    break;

                case ObjectType.Sepam:
                    Option1 = 0.2d;
                    Option2 = 7.5d;
                    Option3 = 0.2d;
                    Option4 = 0.8d;
                    Option5 = 2.5d;
                    break;

                case ObjectType.SepamMotor:
                    Option1 = 0.2d;
                    Option2 = 5d;
                    break;
            }
        }
        #endregion


        /// <summary>
        /// Goes through the copy constructor, so the clone comes back already recalculated.
        /// </summary>
        public SaveAndLoadTestObject Clone()
        {
            return new SaveAndLoadTestObject(this);
        }


        #region IDispose

        /// <summary>
        /// Only the warning list is emptied; the ?. skips a null list, and the catch swallows
        /// anything Clear throws.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
            }
            catch
            {

            }
        }

        #endregion


    }



}
