/*
 * Holds the data for drawing one characteristic as ZedGraph line items: any number of main curves,
 * an upper and a lower tolerance line, and a fill item built from those two lines. Essential
 * carries the angle, fault type and graph type, and the GraphicData constructor copies it into its
 * own instance. AllPoints merges every curve into one list. UpdateFill rebuilds the tolerance band
 * from the current tolerance lines.
 */
using System.Collections.Generic;
using ZedGraph;

namespace QuareLia.Rio
{

    public class Essential
    {
        public OvercurrentFaultTypes FaultType { get; set; }
        public double Angle { get; set; }
        public GraphTypes GraphType { get; set; }

        /// <summary>
        /// With no arguments this gives angle 0, fault type L1 and graph type All, which is what
        /// the parameterless GraphicData constructor passes on.
        /// </summary>
        public Essential(double angle = 0, OvercurrentFaultTypes faultType = OvercurrentFaultTypes.L1, GraphTypes graphType = GraphTypes.All)
        {
            FaultType = faultType;
            Angle = angle;
            GraphType = graphType;
        }
    }
    public class GraphicData: System.IDisposable
    {
        /// <summary>
        /// A null essential makes the constructor return before any assignment, so IMin, IMax and
        /// NUmberOfPointForGrapgh stay 0 and Essential stays null. Otherwise a new Essential is
        /// built from the argument's three values, so later changes to the caller's object do not
        /// reach this one.
        /// </summary>
        public GraphicData(Essential essential, double iMin = 0.001, double iMax = 200.0, double numberOfPointInGrapgh = 500.0)
        {
            if (essential == null)
                return;
            IMin = iMin;
            IMax = iMax;
            Essential = new Essential() { Angle = essential.Angle, FaultType = essential.FaultType, GraphType = essential.GraphType };
            NUmberOfPointForGrapgh = numberOfPointInGrapgh;
        }
        /// <summary>
        /// Gives current bounds 0.001 to 200 and 500 points, taken from the other constructor's
        /// defaults.
        /// </summary>
        public GraphicData() : this(new Essential())
        {

        }
        ~GraphicData()
        {

        }
        public Essential Essential { get; set; }
        public double NUmberOfPointForGrapgh { get; set; }


        public double IMin { get; set; }
        public double IMax { get; set; }

        public List<LineItem> MainCurve { get; } = new List<LineItem>();
        public LineItem UpperToleranceLineItem { get; } = new LineItem("Upper Tol.")
        {
            Line =
            {
                Color = System.Drawing.Color.Green,
            },
            Symbol =
            {
                Type = SymbolType.None,

            },
        };
        public LineItem LowerToleranceLineItem { get; } = new LineItem("Lower Tol.")
        {
            Line =
            {
                Color = System.Drawing.Color.Red,
            },
            Symbol =
            {
                Type = SymbolType.None,

            },
        };
        /// <summary>
        /// The fill colour has alpha 100 out of 255, so curves behind the band stay visible. The
        /// line colour has alpha 0, so the band draws no outline of its own.
        /// </summary>
        public LineItem ToleranceFill
        {
            get;
        } = new LineItem("")
        {
            Symbol =
                {
                    Type = SymbolType.None,
                },
            Color = System.Drawing.Color.FromArgb(100, System.Drawing.Color.CornflowerBlue),
            Line =
                {
                    Fill = new Fill(System.Drawing.Color.FromArgb(100, System.Drawing.Color.CornflowerBlue))
                        { Type = FillType.Solid },
                    IsAntiAlias = true,
                    Color = System.Drawing.Color.FromArgb(0, System.Drawing.Color.Blue),
                },
        };
        /// <summary>
        /// Builds a new list on every read: main curves in list order, then the upper line, then
        /// the lower line. Two main curves of 3 points each plus tolerance lines of 4 points each
        /// give 14 points.
        /// </summary>
        public PointPairList AllPoints
        {
            get
            {
                PointPairList allPoints = new PointPairList();
                for (int i = 0; i < MainCurve.Count; i++)
                {
                    for (int j = 0; j < MainCurve[i].NPts; j++)
                    {
                        allPoints.Add(MainCurve[i].Points[j]);
                    }
                }
                for (int i = 0; i < UpperToleranceLineItem.NPts; i++)
                {
                    allPoints.Add(UpperToleranceLineItem.Points[i]);
                }
                for (int i = 0; i < LowerToleranceLineItem.NPts; i++)
                {
                    allPoints.Add(LowerToleranceLineItem.Points[i]);
                }
                return allPoints;
            }
        }

        /// <summary>
        /// Walks the upper line forward and the lower line backward, so the polygon closes around
        /// the band between them. With U0..U2 and L0..L2 the fill holds U0 U1 U2 L2 L1 L0. The fill
        /// is not refreshed when the tolerance lines change, so this must be called afterwards.
        /// </summary>
        internal void UpdateFill()
        {
            ToleranceFill.Clear();
            ToleranceFill.AddPoint(UpperToleranceLineItem.Points);
            for (int i = LowerToleranceLineItem.NPts - 1; i >= 0; i--)
            {
                ToleranceFill.AddPoint(LowerToleranceLineItem.Points[i]);
            }
        }

        public void Dispose()
        {
        }
    }
}
