using System;
using QuareLia.Rio;
using ZedGraph;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Class that represents a line in the geometric model
    /// </summary>
    public class LineElement : ShapeElement, System.IDisposable
    {
        #region Attributes / Constructors / Destructor

        /// <summary>
        /// Empty Constructor
        /// </summary>
        protected LineElement()
        {
            base.Type = ShapeElementTypes.Line;
        }

        /// <summary>
        /// Deep Copy Constructor
        /// </summary>
        /// <param name="other"></param>
        public LineElement(LineElement other) : base(other)
        {
            this.StartPoint = other.StartPoint.Clone();
            this.EndPoint = other.EndPoint.Clone();
            this.Angle = other.Angle;
            this.Length = other.Length;
            this.Inside = other.Inside;
        }

        public LineElement(_RIOLineElement other) : base(other)
        {
            this.Inside = other.Inside;
            this.Angle = other.Angle;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~LineElement()
        {
        }

        /// <summary>
        /// Central point of the line
        /// </summary>
        public override PointPair RefPoint { get; set; }

        /// <summary>
        /// Angle of the line
        /// </summary>
        public virtual double Angle { get; set; }
        
        /// <summary>
        /// Start point of the line
        /// </summary>
        public override PointPair StartPoint { get; set; }

        /// <summary>
        /// End point of the line
        /// </summary>
        public override PointPair EndPoint { get; set; }

        /// <summary>
        /// Returns the central point of the line
        /// </summary>
        public override PointPair CenterPoint
        {
            get
            {
                return (PointPair)(((Complex)StartPoint + (Complex)EndPoint) / 2);
            }
        }

        /// <summary>
        /// Returns the Angle in Radians
        /// </summary>
        public double AngleR
        {
            get
            {
                return Constants.ToRad * Angle;
            }
        }

        /// <summary>
        /// Length of the line
        /// </summary>
        public virtual double Length { get; set; }

        /// <summary>
        /// Inside of the line
        /// </summary>
        public ShapeElementInsideType Inside { get; set; }

        /// <summary>
        /// Returns the graphics points of this line (start & end)
        /// </summary>
        public override PointPairList GraphicPoints { get => new PointPairList { this.StartPoint, this.EndPoint }; }

        #endregion

        /// <summary>
        /// Returns the line in the parameter value of this line
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public PointPair LineEquation(double t)
        {
            return ShapeElement.LineEquation(t, this);
        }

        /// <summary>
        /// Determines if a given point is contained in the line
        /// </summary>
        /// <param name="pp"></param>
        /// <returns></returns>
        public override bool Contains(PointPair pp)
        {
            // Tested against the segment between StartPoint and EndPoint rather than the infinite
            // line used by Cross.
            return Mathematics.IsInRange((Complex)pp, (Complex)this.StartPoint, (Complex)this.EndPoint, Constants.ImpedancePrecision);
        }

        /// <summary>
        /// Method that returns the crossing point of this line and any other shape element
        /// </summary>
        /// <param name="other"></param>
        public override PointPair CrossWith(ShapeElement other)
        {
            PointPair cross = new PointPair();
                PointPairList intersections = ShapeElement.Cross(this,other);
            this.Error = false;
                other.Error = false;
            switch (intersections.Count)
            {
                case 0:
                    this.Error = true;
                    other.Error = true;
                    // Null is returned when nothing crosses, unlike the empty point from
                    // ArcElement.CrossWith.
                    cross = null;
                    break;
                case 1:
                    cross = intersections[0];
                    break;
                case 2:
                    // Two intersections only arise from an arc, so other is an arc here.
                    ArcElement arc = (ArcElement)other;
                    PointPair p1 = intersections[0];
                    PointPair p2 = intersections[1];
                    {
                        double angle1 = Mathematics.Angle360(Math.Atan2(p1.Y - arc.RefPoint.Y, p1.X - arc.RefPoint.X) * 180 / Math.PI);
                        double angle2 = Mathematics.Angle360(Math.Atan2(p2.Y - arc.RefPoint.Y, p2.X - arc.RefPoint.X) * 180 / Math.PI);
                        // Picks the intersection angularly nearest the arc StartAngle, measured
                        // the shorter way round the circle.
                        double d1 = Math.Min(Math.Abs(angle1 - arc.StartAngle), 360 - Math.Abs(angle1-arc.StartAngle));
                        double d2 = Math.Min(Math.Abs(angle2 - arc.StartAngle), 360 - Math.Abs(angle2 - arc.StartAngle));

                        if (d1 < d2)
                        {
                            cross = new PointPair(p1);
                        }
                        else
                        {
                            cross = new PointPair(p2);
                        }
                    }
                    break;
            }

            return cross;
        }

        public override void ApplyTol(double Tol)
        {
            // Offset of Tol along the left-hand normal, the line angle plus 90 degrees; for a 0
            // degree line and Tol 1 this is (0, 1).
            double σ = Tol * Math.Cos((this.Angle + 90) * Math.PI / 180);
            double ψ= Tol * Math.Sin((this.Angle + 90) * Math.PI / 180);
            // RefPoint is moved to the shifted midpoint, so it no longer keeps its earlier
            // position along the line.
            PointPair start = (PointPair)new Complex(this.StartPoint.X + σ , this.StartPoint.Y + ψ);
            PointPair end = (PointPair)new Complex(this.EndPoint.X + σ , this.EndPoint.Y + ψ);
            this.RefPoint = (PointPair)new Complex(this.CenterPoint.X+ σ , this.CenterPoint.Y+ ψ);
            this.StartPoint = start;
            this.EndPoint = end;
        }

        public override object Clone()
        {
            return new LineElement(this);
        }

    }
}
