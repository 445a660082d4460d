/*
 * Builds a line through RefPoint at Angle and clips it to the circle of radius Constants.ZMax + 1
 * around the origin. The two crossing points are stored as StartPoint and EndPoint, and Inside
 * decides which crossing becomes the start. Setting RefPoint or Angle recomputes both points, and
 * Length is measured from them.
 */
using System;
using QuareLia.Rio;
using ZedGraph;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    public class LineElement__RefPoint_Angle : LineElement, IDisposable
    {
        public LineElement__RefPoint_Angle(PointPair refPoint, double angle) : base()
        {
            // Assigning RefPoint already runs CalculateStartEndPoints with Angle still at its
            // earlier value; assigning Angle then recomputes with both new values.
            this.RefPoint = refPoint;
            this.Angle = angle;
            {
                // a and b solve |P + s·u|² = R², with u = (cos AngleR, sin AngleR) and R = ZMax +
                // 1, so s = -(P·u) ∓ sqrt(R² - |P|² + (P·u)²); with P at the origin they are -R
                // and R. If the line misses the circle, the value under the root is negative and
                // both become NaN.
                Complex P = this.RefPoint;
                double a = -(P.Real * Math.Cos(this.AngleR)) - (P.Imaginary * Math.Sin(this.AngleR)) - Math.Sqrt(Math.Pow(Constants.ZMax + 1, 2) - Math.Pow(P.Imaginary, 2) - Math.Pow(P.Real, 2) + Math.Pow((P.Real * Math.Cos(AngleR)) + (P.Imaginary * Math.Sin(this.AngleR)), 2));
                double b = -(P.Real * Math.Cos(this.AngleR)) - (P.Imaginary * Math.Sin(this.AngleR)) + Math.Sqrt(Math.Pow(Constants.ZMax + 1, 2) - Math.Pow(P.Imaginary, 2) - Math.Pow(P.Real, 2) + Math.Pow((P.Real * Math.Cos(AngleR)) + (P.Imaginary * Math.Sin(this.AngleR)), 2));

                if (this.Inside == ShapeElementInsideType.Start)
                {
                    this.StartPoint = P + (a * new Complex(1, this.Angle, 0));
                    this.EndPoint = P + (b * new Complex(1, this.Angle, 0));
                }
                else
                {
                    this.StartPoint = P + (b * new Complex(1, this.Angle, 0));
                    this.EndPoint = P + (a * new Complex(1, this.Angle, 0));
                }
            }
        }

        public LineElement__RefPoint_Angle(LineElement__RefPoint_Angle other) : base(other) { }

        public LineElement__RefPoint_Angle(_RIOLineElement other) : base(other) { }

        ~LineElement__RefPoint_Angle()
        {
        }

        public override PointPair RefPoint { get => base.RefPoint; set { base.RefPoint = value; this.CalculateStartEndPoints(); } }

        public override double Angle
        {
            get => base.Angle;
            set
            {
                base.Angle = value;
                CalculateStartEndPoints();
            }
        }

        public override double Length
        {
            get
            {
                return Complex.Abs((Complex)EndPoint - (Complex)this.StartPoint);
            }
            // Assignments are discarded, because the length here is always the distance between
            // the clipped points.
            set
            {

            }
        }

        /// <summary>
        /// Inside is read on every call, so the start/end order follows its value at the moment
        /// RefPoint or Angle is assigned.
        /// </summary>
        private void CalculateStartEndPoints()
        {
            Complex P = this.RefPoint;
            double angle = this.Angle;
            // Passes AngleR to Math.Cos and Math.Sin, as the constructor does.
            double a = -(P.Real * Math.Cos(this.AngleR)) - (P.Imaginary * Math.Sin(this.AngleR)) - Math.Sqrt(Math.Pow(Constants.ZMax + 1, 2) - Math.Pow(P.Imaginary, 2) - Math.Pow(P.Real, 2) + Math.Pow((P.Real * Math.Cos(this.AngleR)) + (P.Imaginary * Math.Sin(this.AngleR)), 2));
            double b = -(P.Real * Math.Cos(this.AngleR)) - (P.Imaginary * Math.Sin(this.AngleR)) + Math.Sqrt(Math.Pow(Constants.ZMax + 1, 2) - Math.Pow(P.Imaginary, 2) - Math.Pow(P.Real, 2) + Math.Pow((P.Real * Math.Cos(this.AngleR)) + (P.Imaginary * Math.Sin(this.AngleR)), 2));

            if (this.Inside == ShapeElementInsideType.Start)
            {
                this.StartPoint = P + (a * new Complex(1, angle, 0));
                this.EndPoint = P + (b * new Complex(1, angle, 0));
            }
            else
            {
                this.StartPoint = P + (b * new Complex(1, angle, 0));
                this.EndPoint = P + (a * new Complex(1, angle, 0));
            }
        }

        public override object Clone()
        {
            return new LineElement__RefPoint_Angle(this);
        }
    }
}
