/*
 * Computes operating times for a user-defined overcurrent curve from a table of points, where X is
 * the current multiple M and Y the time. The constructor creates the point collection and
 * registers it as the first child block. The copy constructor relies on the base copying that
 * child, and takes it back from ChildBlocks[0]. GetTAt scans the enabled points in order and picks
 * the pair of neighbours around M. It interpolates between them on log10 scales, then scales the
 * result by td.
 */
using System;
using System.Linq;
using System.Xml.Linq;

using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    public class _OvcCustomCurve : _OvcCurve
    {
        /// <summary>
        /// Starts with a fixed default name, the Custom curve type and an empty point table.
        /// </summary>
        public _OvcCustomCurve(bool forReport)
            : base(forReport, @"CUSTOMCURVE", "Custom Curve", "Custom curve as I,t point table",
                   RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_CUSTOMCURVE)
        {
            CurveName = "New User-defined Characteristic";

            CurveType = OvcCurveTypes.Custom;

            CurvePoints = new _OvcCustomCurvePoints(forReport);



            // Must stay the first child block, because the copy constructor reads the table back
            // from ChildBlocks[0].
            AddChild(CurvePoints, false);
        }
        public _OvcCustomCurve(_OvcCustomCurve other)
            : base(other)
        {
            // The base copy constructor has already copied the child blocks, so this points at the
            // copy's own table rather than at the one in other.
            CurvePoints = (_OvcCustomCurvePoints)ChildBlocks[0];
        }
        ~_OvcCustomCurve()
        {
        }

        public _OvcCustomCurvePoints CurvePoints { get; set; }


        /// <summary>
        /// Only ACTIVE and NAME are read here. Any other element, including one that is not a
        /// parameter of this block, is recorded as a warning and loading goes on.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "ACTIVE": CurveActiveParameter.LoadXml(element); break;
                case "NAME": CurveNameParameter.LoadXml(element); break;
                default: ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element), ErrorWarningTypes.Warning)); break;
            }
        }

        public override object Clone()
        {
            return new _OvcCustomCurve(this);
        }
        /// <summary>
        /// Assumes the enabled points are sorted by ascending X, since the scan stops at the first
        /// X above M. For example, with X = 2, 5, 10 and M = 7, the loop stops at i = 2, and the
        /// time is interpolated between the points with X = 5 and X = 10.
        /// </summary>
        public override double GetTAt(double M, double td)
        {
            // This is the result when M lies below the first point (i stays 0) or above the last
            // one (i reaches count).
            double t = Constants.TMaxOvercurrent;
            int i = 0;
            // Only enabled points take part; disabled rows are skipped by every indexer call
            // below.
            int count = CurvePoints.Count(CollectionIndexerOption.OnlyEnabledItems);
            for (; i < count; i++)
            {
                // An exact match skips interpolation only when it is the first point. A match at a
                // later i still falls into the interpolation step below.
                if (CurvePoints[i, CollectionIndexerOption.OnlyEnabledItems].X == M)
                {
                    t = CurvePoints[i, CollectionIndexerOption.OnlyEnabledItems].Y;
                    break;
                }
                else if (CurvePoints[i, CollectionIndexerOption.OnlyEnabledItems].X > M) break;
            }

            // Interpolation needs a point on each side of M. Taking the logs means zero or
            // negative X, Y or M values give NaN here.
            if (i > 0 && i < count)
            {
                t = Math.Pow(10.0, Mathematics.Interpolation(Math.Log10(CurvePoints[i - 1, CollectionIndexerOption.OnlyEnabledItems].X),
                    Math.Log10(CurvePoints[i, CollectionIndexerOption.OnlyEnabledItems].X),
                    Math.Log10(CurvePoints[i - 1, CollectionIndexerOption.OnlyEnabledItems].Y),
                    Math.Log10(CurvePoints[i, CollectionIndexerOption.OnlyEnabledItems].Y), Math.Log10(M)));
            }

            // The time multiplier is applied in every case, including the TMaxOvercurrent
            // fallback.
            t *= td;
            return t;
        }
    }
}
