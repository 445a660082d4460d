using System;
using System.Runtime.CompilerServices;
using ZedGraph;

namespace QuareLia
{
    /// <summary>
    /// Members the Rio graphics use that ZedGraph 5.2.1 does not provide: the extremes of a
    /// PointPairList (as in ComplexList, an empty list gives double.MinValue for the maxima and
    /// double.MaxValue for the minima) and the angle of a symbol.
    /// </summary>
    public static class ZedGraphGapExtensions
    {
        private class SymbolAngle
        {
            public double Angle;
        }

        private static readonly ConditionalWeakTable<Symbol, SymbolAngle> symbolAngles = new ConditionalWeakTable<Symbol, SymbolAngle>();

        extension(Symbol symbol)
        {
            /// <summary>
            /// Rotation of the symbol in degrees. ZedGraph 5.2.1 cannot turn symbols, so the value
            /// is kept with the symbol for callers to read but not drawn.
            /// </summary>
            public double Angle
            {
                get { return symbolAngles.GetOrCreateValue(symbol).Angle; }
                set { symbolAngles.GetOrCreateValue(symbol).Angle = value; }
            }
        }

        extension(PointPairList list)
        {
            public double MaxX
            {
                get
                {
                    double r = double.MinValue;
                    foreach (PointPair p in list)
                        r = Math.Max(p.X, r);
                    return r;
                }
            }

            public double MaxY
            {
                get
                {
                    double r = double.MinValue;
                    foreach (PointPair p in list)
                        r = Math.Max(p.Y, r);
                    return r;
                }
            }

            public double MinY
            {
                get
                {
                    double r = double.MaxValue;
                    foreach (PointPair p in list)
                        r = Math.Min(p.Y, r);
                    return r;
                }
            }
        }
    }
}
