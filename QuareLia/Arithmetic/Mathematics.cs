/*
 * Static numeric helpers with no shared state: comparisons that round a difference to a number of
 * decimals before testing it, linear and quadratic interpolation, clamping, folding angles into
 * -360..360, -180..180 or 0..360, real roots of a quadratic, and finding where segments cross on
 * ZedGraph points. The crossing code treats a Complex as a 2D point, with Real as x and Imaginary
 * as y, so the component-wise Complex IsInRange acts as a bounding-box test.
 * CalcCrossCurveWithPoint builds on CroosTwoLineWith4Points, which relies on IsEqual and
 * IsInRange.
 */
using System;
using System.Collections.Generic;

using QuareLia.DataManager;

using ZedGraph;

namespace QuareLia.Arithmetic
{
    public static class Mathematics
    {
        /// <summary>
        /// Rounds x times 1000 to the nearest integer, e.g. 1.2346 gives 1235; Math.Round sends
        /// exact midpoints to the even neighbour.
        /// </summary>
        public static int GetMili(double x)
        {
            return (int)Math.Round(x * 1000.0, 0);
        }

        /// <summary>
        /// 370.5 is first folded to 10.5 and then gives 10500.
        /// </summary>
        public static int GetMiliP(double x)
        {
            return GetMili(Angle360(x));
        }

        /// <summary>
        /// Also extrapolates: x1=0, x2=10, y1=0, y2=100, x3=2.5 gives 25. Equal x1 and x2 give 0
        /// instead of dividing by zero.
        /// </summary>
        public static double Interpolation(double x1, double x2, double y1, double y2, double x3)
        {
            var ret = 0.0;
            if (x2 != x1)
            {
                ret = y1 + ((x3 - x1) * (y2 - y1) / (x2 - x1));
            }

            return ret;
        }
        
        /// <summary>
        /// Evaluates at x3 the parabola through (x0, y0), (x1, y1), (x2, y2) in expanded Lagrange
        /// form: points (0,0), (1,1), (2,4) with x3=3 give -18 / -2 = 9. Two equal x values make
        /// the denominator zero, so the result is infinity or NaN.
        /// </summary>
        public static double Interpolation2(double x0, double x1, double x2, double y0, double y1, double y2, double x3)
        {
            return ((x2 - x3) * (((x1 - x2) * (x1 - x3) * y0) + ((-x0 + x2) * (x0 - x3) * y1)) + (x0 - x1) * (x0 - x3) * (x1 - x3) * y2) / ((x0 - x1) * (x0 - x2) * (x1 - x2));
        }

        public static double Power(double a, double b)
        {
            return Math.Pow(a, b);
        }

        /// <summary>
        /// Equal x1 and x2 give 0 + 0i.
        /// </summary>
        public static Complex Interpolation(double x1, double x2, Complex y1, Complex y2, double x3)
        {
            var ret = new Complex(0.0, 0.0);
            if (x2 != x1)
            {
                ret = y1 + ((x3 - x1) * (y2 - y1) / (x2 - x1));
            }

            return ret;
        }

        /// <summary>
        /// The difference is rounded to percision decimals before the sign test, so with the
        /// default 3, 1.0004 is not greater than 1.0 but 1.0006 is; the next three methods round
        /// the same way.
        /// </summary>
        public static bool IsGreater(this double x, double x1, int percision = 3)
        {
            return Math.Round(x - x1, percision) > 0;
        }

        public static bool IsLess(this double x, double x1, int percision = 3)
        {
            return Math.Round(x - x1, percision) < 0;
        }

        public static bool IsGreaterOrEual(this double x, double x1, int percision = 3)
        {
            return Math.Round(x - x1, percision) >= 0;
        }

        public static bool IsLessOrEqual(this double x, double x1, int percision = 3)
        {
            return Math.Round(x - x1, percision) <= 0;
        }

        /// <summary>
        /// Bounds may come in either order, and each end gets the same rounding, so 5.0004 lies in
        /// 0..5.
        /// </summary>
        public static bool IsInRange(this double x, double x1, double x2, int percision = 3)
        {
            return Math.Round(x - Math.Min(x1, x2), percision) >= 0 && Math.Round(x - Math.Max(x1, x2), percision) <= 0;
        }

        /// <summary>
        /// The test is scaled by x1 alone: if |x1| is under 10^-percision, x2 must be too;
        /// otherwise |x1 - x2| / |x1| must be under it. With 3, 1000 equals 1000.5, and 0.0005
        /// equals 0.0009 because both are under 0.001.
        /// </summary>
        public static bool IsEqual(this double x1, double x2, int percision = 3)
        {
            if (Math.Abs(x1) < Math.Pow(10, -percision))
            {
                if (Math.Abs(x2) < Math.Pow(10, -percision))
                {
                    return true;
                }

                return false;
            }

            if (Math.Abs((x1 - x2) / x1) < Math.Pow(10, -percision))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Works component by component, so the range is the box spanned by x1 and x2.
        /// </summary>
        public static bool IsInRange(this Complex x, Complex x1, Complex x2, int percision = 3)
        {
            return IsInRange(x.Real, x1.Real, x2.Real, percision) && IsInRange(x.Imaginary, x1.Imaginary, x2.Imaginary, percision);
        }

        public static bool IsEqual(this Complex c1, Complex c2, int percision = 3)
        {
            return IsEqual(c1.Real, c2.Real, percision) && IsEqual(c1.Imaginary, c2.Imaginary, percision);
        }

        public static double GetInBoundValue(double value, double min, double max)
        {
            if (value <= max && value >= min)
            {
                return value;
            }

            return value > max ? max : min;
        }

        public static int GetInBoundValue(int value, int min, int max)
        {
            if (value <= max && value >= min)
            {
                return value;
            }

            return value > max ? max : min;
        }

        /// <summary>
        /// Keeps the input's sign and both ends of -360..360: 720 gives 360, not 0, and -725 gives
        /// -5; NaN and infinities pass through.
        /// </summary>
        public static double Angle360(double Angle)
        {
            if (double.IsNaN(Angle) || double.IsInfinity(Angle))
            {
                return Angle;
            }

            // Whole turns past the first are taken off at once, keeping the sign, so the loops
            // below run at most once even for a huge angle such as 1E+16.
            if (Math.Abs(Angle) > 360.0)
            {
                Angle = Angle % 360.0 + Math.Sign(Angle) * 360.0;
            }

            while (Angle > 360.0)
            {
                Angle -= 360.0;
            }

            while (Angle < -360.0)
            {
                Angle += 360.0;
            }

            return Angle;
        }

        /// <summary>
        /// 190 gives -170 and 540 gives 180; both 180 and -180 are kept.
        /// </summary>
        public static double Angle180(this double Angle)
        {
            if (double.IsNaN(Angle) || double.IsInfinity(Angle) || Angle == 1E+16 || Angle == -1E+16)
            {
                return Angle;
            }

            // Whole turns are taken off at once, so the loops below run at most once.
            Angle %= 360.0;

            while (Angle > 180.0)
            {
                Angle -= 360.0;
            }

            while (Angle < -180.0)
            {
                Angle += 360.0;
            }

            return Angle;
        }

        /// <summary>
        /// Returns 0 - 360 angle
        /// </summary>
        /// <param name="Angle"></param>
        /// <returns></returns>
        public static double Angle360Plus(double Angle)
        {
            // -90 gives 270, -360 gives 0 and 360 stays 360.
            var ang = Angle360(Angle);
            if (ang < 0.0)
            {
                ang += 360.0;
            }

            return ang;
        }

        /// <summary>
        /// Return -180 - 180 Angle
        /// </summary>
        /// <param name="Angle"></param>
        /// <returns></returns>
        public static double AngleFullSimplify(double Angle)
        {
            // The result lies above -180 and up to 180, unlike Angle180, which keeps -180: 190
            // gives -170 and -540 gives 180.
            if (double.IsNaN(Angle) || double.IsInfinity(Angle))
            {
                return Angle;
            }

            // The cast truncates toward zero, leaving a remainder strictly between -360 and 360
            // with the input's sign, so at most one step of each run below changes it.
            var fullTurns = (int)(Angle / 360);
            Angle -= fullTurns * 360.0;

            // Quick polnoe uproshenie
            if(Angle > 180)
            {
                Angle -= 360;
            }

            if (Angle > 180)
            {
                Angle -= 360;
            }

            if (Angle > 180)
            {
                Angle -= 360;
            }

            if (Angle > 180)
            {
                Angle -= 360;
            }

            if (Angle > 180)
            {
                Angle -= 360;
            }

            if (Angle > 180)
            {
                Angle -= 360;
            }

            if (Angle > 180)
            {
                Angle -= 360;
            }

            if (Angle > 180)
            {
                Angle -= 360;
            }

            if (Angle > 180)
            {
                Angle -= 360;
            }

            if (Angle <= -180)
            {
                Angle += 360;
            }

            if (Angle <= -180)
            {
                Angle += 360;
            }

            if (Angle <= -180)
            {
                Angle += 360;
            }

            if (Angle <= -180)
            {
                Angle += 360;
            }

            if (Angle <= -180)
            {
                Angle += 360;
            }

            if (Angle <= -180)
            {
                Angle += 360;
            }

            if (Angle <= -180)
            {
                Angle += 360;
            }

            if (Angle <= -180)
            {
                Angle += 360;
            }

            if (Angle <= -180)
            {
                Angle += 360;
            }

            if (Angle <= -180)
            {
                Angle += 360;
            }

            return Angle;
        }

        /// <summary>
        /// Gives two roots when the discriminant is positive, the +sqrt one first (a=1, b=-3, c=2
        /// gives 2 then 1), even when it is tiny. Gives one root, -b / 2a, when its absolute value
        /// is under 10^-DeltaPercision. Otherwise the list is empty.
        /// </summary>
        public static List<double> SolveEquation2(double a, double b, double c)
        {
            var desc = Math.Pow(b, 2) - (4 * a * c);
            var res = new List<double>();

            if (desc > 0)
            {
                res.Add((-b + Math.Sqrt(desc)) / (2 * a));
                res.Add((-b - Math.Sqrt(desc)) / (2 * a));
            }
            else if (IsEqual(desc, 0.0, Constants.DeltaPercision))
            {
                res.Add(-b / (2 * a));
            }

            return res;
        }

        public static PointPair CroosTwoLineWith4Points(double x1start, double y1start, double x1end, double y1end, double x2start, double y2start, double x2end, double y2end, int percision = 3)
        {
            var line1_p1 = new PointPair(x1start, y1start);
            var line1_p2 = new PointPair(x1end, y1end);
            var line2_p1 = new PointPair(x2start, y2start);
            var line2_p2 = new PointPair(x2end, y2end);

            PointPair crossPoint = null;
            // div is the cross product of the two direction vectors; when |div| is under
            // 10^-percision the lines are parallel or collinear, or a segment has no length, and
            // null comes back.
            var div = -((x2end - x2start) * (y1end - y1start)) + ((x1end - x1start) * (y2end - y2start));
            if (!IsEqual(div, 0.0, percision))
            {
                // These are the x and y of the crossing of the two infinite lines: segments
                // (0,0)-(2,2) and (0,2)-(2,0) give div = -8 and both numerators -8, so the point
                // is (1,1).
                var realPart = (x1end * ((x2start * (-y1start + y2end)) + (x2end * (y1start - y2start))) + (x1start * ((x2start * (y1end - y2end)) + (x2end * (-y1end + y2start))))) / div;
                var imaginaryPart = ((x2start * (y1end - y1start) * y2end) + (x1end * y1start * y2end) - (x2end * y1end * y2start) - (x1end * y1start * y2start) + (x2end * y1start * y2start) + (x1start * y1end * (-y2end + y2start))) / div;

                var resPoint = new Complex(realPart, imaginaryPart);
                // The point already lies on both lines, so lying in each segment's bounding box,
                // rounded at ImpedancePrecision decimals, means lying on both segments.
                if (resPoint.IsInRange((Complex)line1_p1, (Complex)line1_p2, Constants.ImpedancePrecision) && resPoint.IsInRange((Complex)line2_p1, (Complex)line2_p2, Constants.ImpedancePrecision))
                {
                    crossPoint = (PointPair)resPoint;
                }
            }

            return crossPoint;
        }

        public static PointPair CroosTwoLineWith4Points(PointPair line1_p1, PointPair line1_p2, PointPair line2_p1, PointPair line2_p2, bool validate = true)
        {
            return CroosTwoLineWith4Points(line1_p1.X, line1_p1.Y, line1_p2.X, line1_p2.Y, line2_p1.X, line2_p1.Y, line2_p2.X, line2_p2.Y);
        }

        /// <summary>
        /// Returns the first crossing, in list order, of a ppl segment with the segment from point
        /// to maxPoint; null when none crosses or ppl has fewer than two points.
        /// </summary>
        public static PointPair CalcCrossCurveWithPoint(PointPair point, PointPair maxPoint, PointPairList ppl)
        {
            PointPair res = null;
            for (int i = 0; i < ppl.Count - 1; i++)
            {
                res = CroosTwoLineWith4Points(ppl[i], ppl[i + 1], point, maxPoint);

                if (res != null)
                {
                    break;
                }
            }

            return res;
        }
    }
}
