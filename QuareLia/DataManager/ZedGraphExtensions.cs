using System;
using System.Runtime.CompilerServices;
using ZedGraph;

namespace QuareLia
{
    /// <summary>
    /// Members the test elements and the Rio graphics use on ZedGraph curves, symbols and point
    /// lists that the ZedGraph 5.2.1 package does not have.
    /// DoChangeSizeScale and DrawSymbolForLastPoint are drawing options of the ZedGraph build the
    /// code was written for; ZedGraph 5.2.1 has no hook for them, so they are kept per symbol
    /// (callers can set and read them) while ZedGraph itself still scales every symbol with the
    /// pane and draws it at every point.
    /// </summary>
    public static class ZedGraphExtensions
    {
        private class SymbolOptions
        {
            public bool DoChangeSizeScale = true;
            public bool DrawSymbolForLastPoint = false;
            public double Angle;
        }

        private static readonly ConditionalWeakTable<Symbol, SymbolOptions> symbolOptions = new ConditionalWeakTable<Symbol, SymbolOptions>();

        extension(Symbol symbol)
        {
            /// <summary>
            /// The symbol size follows the scale of the pane (default true)
            /// </summary>
            public bool DoChangeSizeScale
            {
                get { return symbolOptions.GetOrCreateValue(symbol).DoChangeSizeScale; }
                set { symbolOptions.GetOrCreateValue(symbol).DoChangeSizeScale = value; }
            }

            /// <summary>
            /// The symbol is meant for the last point of the curve only (default false)
            /// </summary>
            public bool DrawSymbolForLastPoint
            {
                get { return symbolOptions.GetOrCreateValue(symbol).DrawSymbolForLastPoint; }
                set { symbolOptions.GetOrCreateValue(symbol).DrawSymbolForLastPoint = value; }
            }

            /// <summary>
            /// Rotation of the symbol in degrees. ZedGraph 5.2.1 cannot turn symbols, so the value
            /// is kept with the symbol for callers to read but not drawn.
            /// </summary>
            public double Angle
            {
                get { return symbolOptions.GetOrCreateValue(symbol).Angle; }
                set { symbolOptions.GetOrCreateValue(symbol).Angle = value; }
            }
        }

        /// <summary>
        /// The extremes of a PointPairList; as in ComplexList, an empty list gives
        /// double.MinValue for the maxima and double.MaxValue for the minima.
        /// </summary>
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

        /// <summary>
        /// Removes the visual part of a curve: its points are dropped and it is hidden, so a pane
        /// that still lists the curve draws nothing (neither the curve nor its legend entry).
        /// </summary>
        public static void Remove(this CurveItem curve)
        {
            curve.Clear();
            curve.IsVisible = false;
            curve.Label.IsVisible = false;
        }
    }
}
