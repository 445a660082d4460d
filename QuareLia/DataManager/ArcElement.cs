/*
 * Models a circular arc by its center (RefPoint), Radius, Direction and two pairs of angles in
 * degrees: StartAngle/EndAngle, which are read back through Mathematics.Angle360, and
 * FromAngle/ToAngle, which drive the drawn sweep and the start, middle and end points. Setting
 * StartPoint or EndPoint stores only that point's angle around the center, so RefPoint must be set
 * before those setters are used. GraphicPoints samples the sweep for plotting, and Contains tests
 * a direction against the sweep. CrossWith picks one intersection from ShapeElement.Cross, and
 * reduces arc against arc to arc against the line through both circles' common points.
 */
using System;
using ZedGraph;
using QuareLia.Rio;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Class the represents an arc shape element
    /// </summary>
    public class ArcElement : ShapeElement, System.IDisposable
    {
        /// <summary>
        /// Raw values as assigned; StartAngle and EndAngle hand them out through
        /// Mathematics.Angle360.
        /// </summary>
        private double startAngle, endAngle;
        /// <summary>
        /// Backing value of FromAngle; its getter rewrites this field on every read, so reading the
        /// property changes stored state.
        /// </summary>
        private double fromAngle;
        private double toAngle;
        #region Attributes / Constructors / Destructor

        /// <summary>
        /// Empty Constructor
        /// </summary>
        public ArcElement()
        {
            // Defaults give a zero-radius counter-clockwise arc at a new PointPair center with
            // both angles zero; fromAngle and toAngle keep their field default of zero.
            this.RefPoint = new PointPair();
            this.Radius = 0;
            this.StartAngle = 0;
            this.EndAngle = 0;
            this.Direction = ArcDirection.CCW;

            // Type is what ShapeElement.Cross and CrossWith switch on, so every constructor sets
            // it after the base constructor has run.
            Type = ShapeElementTypes.Arc;
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="refPoint"></param>
        /// <param name="radius"></param>
        /// <param name="startAngle"></param>
        /// <param name="endAngle"></param>
        /// <param name="direction"></param>
        public ArcElement(Complex refPoint, double radius, double startAngle, double endAngle, ArcDirection direction)
        {
            // The Complex center is converted by an explicit cast into the ZedGraph point type
            // used everywhere else in the class.
            this.RefPoint = (PointPair)refPoint;
            this.Radius = radius;
            this.StartAngle = startAngle;
            this.EndAngle = endAngle;
            this.Direction = direction;

            Type = ShapeElementTypes.Arc;
        }

        /// <summary>
        /// Copy Contructor
        /// </summary>
        /// <param name="other"></param>
        public ArcElement(ArcElement other) : base(other)
        {
            // The base copy constructor has already cloned RefPoint and LineItem and copied Type,
            // so only the arc-specific values are copied here.
            this.Radius = other.Radius;
            this.StartAngle = other.StartAngle;
            this.EndAngle = other.EndAngle;
            this.Direction = other.Direction;

            Type = ShapeElementTypes.Arc;
        }

        /// <summary>
        /// Builds an arc from a _RIOArcElement; the base constructor takes its type and a clone of
        /// its reference point.
        /// </summary>
        public ArcElement(_RIOArcElement other)
            : base(other)
        {
            this.Radius = other.Radius;
            this.StartAngle = other.StartAngle;
            this.EndAngle = other.EndAngle;
            this.Direction = other.Direction;

            Type = ShapeElementTypes.Arc;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~ArcElement()
        {
        }

        /// <summary>
        /// Central point of the arc
        /// </summary>
        public override PointPair RefPoint { get; set; }

        /// <summary>
        /// Returns the central point of the arc
        /// </summary>
        public override PointPair CenterPoint { get => ArcEquation((FromAngle + ToAngle) / 2, this); }

        /// <summary>
        /// Modifies and retuns the start point of the arc
        /// </summary>
        public override PointPair StartPoint
        {
            get
            {
                // Evaluates the circle at FromAngle, so the returned point lies on the circle even
                // if it was set from a point off it.
                return ArcEquation(this.FromAngle, this);
            }
            set
            {
                // Keeps only the direction of value from the center, in degrees from Math.Atan2
                // (-180 to 180); with center (0,0), both value (0,5) and value (0,10) store 90.
                FromAngle = Math.Atan2(value.Y - RefPoint.Y, value.X - RefPoint.X) * 180 / Math.PI;
            }
        }

        /// <summary>
        /// Modifies and retunrs the end point of the arc
        /// </summary>
        public override PointPair EndPoint
        {
            get
            {
                // Mirror of StartPoint, evaluated at ToAngle.
                return ArcEquation(this.ToAngle, this);
            }
            set
            {
                // Same conversion as the StartPoint setter; the radius is not changed.
                ToAngle = Math.Atan2(value.Y - RefPoint.Y, value.X - RefPoint.X) * 180 / Math.PI;
            }
        }

        /// <summary>
        /// Gets the graphics points that represent the arc
        /// </summary>
        public override PointPairList GraphicPoints
        {
            get
            {
                PointPairList list = new PointPairList();

                // The step is a tenth of the sweep, clamped between 0.01 and 3 degrees: a
                // 20-degree arc steps by 2, giving about ten samples, and a 90-degree arc steps by
                // 3, giving thirty, so short arcs stay smooth and long ones stay bounded.
                double increment = Math.Min(3, Math.Max(0.01, Math.Abs((this.FromAngle - this.ToAngle) / 10)));

                // Clockwise arcs walk down from FromAngle while above ToAngle, and
                // counter-clockwise arcs walk up while below it, so the two limits must already be
                // ordered for the chosen direction or the loop adds nothing.
                if (this.Direction == ArcDirection.CW)
                {
                    for (double i = FromAngle; i > ToAngle; i -= increment)
                    {
                        list.Add(this.Radius * Math.Cos(i * Math.PI / 180) + this.RefPoint.X, this.Radius * Math.Sin(i * Math.PI / 180) + this.RefPoint.Y);
                    }
                }
                else
                {
                    for (double i = FromAngle; i < ToAngle; i += increment)
                    {
                        list.Add(this.Radius * Math.Cos(i * Math.PI / 180) + this.RefPoint.X, this.Radius * Math.Sin(i * Math.PI / 180) + this.RefPoint.Y);
                    }
                }

                // The end point is appended after the loop, so the curve reaches ToAngle exactly
                // even when the step does not divide the sweep, and the list always holds at least
                // this one point.
                list.Add(this.Radius * Math.Cos(this.ToAngle * Math.PI / 180) + this.RefPoint.X, this.Radius * Math.Sin(this.ToAngle * Math.PI / 180) + this.RefPoint.Y);

                return list;
            }
        }

        /// <summary>
        /// Returns the Start Angle
        /// </summary>
        public double StartAngle
        {
            get
            {
                // Reads go through Angle360 while the setter stores the value untouched, so
                // reading back may not return what was assigned.
                return Arithmetic.Mathematics.Angle360(this.startAngle);
            }
            set
            {
                this.startAngle = value;
            }
        }

        /// <summary>
        /// Modifies and Returns the End Angle
        /// </summary>
        public double EndAngle
        {
            get
            {
                return Arithmetic.Mathematics.Angle360(this.endAngle);
            }
            set
            {
                this.endAngle = value;
            }
        }

        public double FromAngle
        {
            get
            {
                // The counterpart angle is normalized into a local only for the range comparison
                // below; just this.fromAngle is written back and returned.
                double _toAngle = Arithmetic.Mathematics.Angle360(this.toAngle);
                fromAngle = Arithmetic.Mathematics.Angle360(this.fromAngle);

                // Clockwise arcs shift From up by 360 and To down by 360 before normalizing; if
                // the two then lie more than a full turn apart, one of them is moved by 360 to
                // bring the span back within one turn.
                if (this.Direction == ArcDirection.CW)
                {
                    this.fromAngle = Arithmetic.Mathematics.Angle360(this.fromAngle + 360);
                    _toAngle = Arithmetic.Mathematics.Angle360(_toAngle - 360);

                    if (Math.Abs(_toAngle - this.fromAngle) > 360)
                    {
                        if (this.fromAngle - 360 < -360)
                            this.fromAngle -= 360;
                        else
                            _toAngle += 360;
                    }

                }
                else
                {
                    // Counter-clockwise mirror of the branch above, with the shifts reversed.
                    this.fromAngle = Arithmetic.Mathematics.Angle360(this.fromAngle - 360);
                    _toAngle = Arithmetic.Mathematics.Angle360(_toAngle + 360);

                    if (Math.Abs(_toAngle - this.fromAngle) > 360)
                    {
                        if (this.fromAngle + 360 < 360)
                            this.fromAngle += 360;
                        else _toAngle -= 360;

                    }

                }
                return this.fromAngle;
            }
            set { this.fromAngle = value; }
        }

        public double ToAngle
        {
            get
            {
                // Same procedure as FromAngle with the roles swapped: toAngle is written back to
                // the field, and the local copy of fromAngle serves only for the comparison.
                this.toAngle = Arithmetic.Mathematics.Angle360(this.toAngle);
                double _fromAngle = Arithmetic.Mathematics.Angle360(this.fromAngle);

                if (this.Direction == ArcDirection.CW)
                {
                    _fromAngle = Arithmetic.Mathematics.Angle360(_fromAngle + 360);
                    this.toAngle = Arithmetic.Mathematics.Angle360(this.toAngle - 360);
                    if (Math.Abs(this.toAngle - _fromAngle) > 360)
                    {
                        if (_fromAngle - 360 < -360)
                            _fromAngle -= 360;
                        else
                            this.toAngle += 360;
                    }
                }
                else
                {
                    _fromAngle = Arithmetic.Mathematics.Angle360(_fromAngle - 360);
                    this.toAngle = Arithmetic.Mathematics.Angle360(this.toAngle + 360);

                    if (Math.Abs(this.toAngle - _fromAngle) > 360)
                    {
                        if (_fromAngle + 360 < 360)
                            _fromAngle += 360;
                        else
                            this.toAngle -= 360;
                    }
                }
                return this.toAngle;
            }
            set
            {
                // Stored raw; normalization happens on the next read.
                this.toAngle = value;
            }
        }

        /// <summary>
        /// Returns the radius of the arc
        /// </summary>
        public double Radius { get; set; }


        /// <summary>
        /// Returns the direction of the arc
        /// </summary>
        public ArcDirection Direction { get; set; }

        #endregion

        /// <summary>
        /// Determines if a given point is contained in the arc
        /// </summary>
        /// <param name="pp"></param>
        /// <returns></returns>
        public override bool Contains(PointPair pp)
        {
            // Vector from the arc center to pp; only its Angle is compared with the sweep, and the
            // distance from the center is not compared with Radius.
            Complex dif = (Complex)pp - (Complex)this.RefPoint;
            double p = dif.Angle;
            // Trying the angle shifted by plus and minus 360 lets a direction match a sweep whose
            // limits run past one turn; for limits 300 and 420, a direction of 30 matches through
            // p2 = 390.
            double p2 = dif.Angle + 360;
            double p3 = dif.Angle - 360;
            return Mathematics.IsInRange(p, (double)FromAngle, this.ToAngle, Constants.AnglePercision) || Mathematics.IsInRange(p2, this.FromAngle, this.ToAngle, Constants.AnglePercision) || Mathematics.IsInRange(p3, this.FromAngle, this.ToAngle, Constants.AnglePercision);
        }

        /// <summary>
        /// Method that returns the crossing point of this arc and any other shape element
        /// </summary>
        /// <param name="other"></param>
        public override PointPair CrossWith(ShapeElement other)
        {
            // Default point returned when nothing is chosen, as for concentric arcs or an empty
            // intersection list.
            PointPair cross = new PointPair();
            switch (other.Type)
            {
                case ShapeElementTypes.Line:
                    LineElement line = (LineElement)other;
                    // Cross(this, other) takes the arc-line branch and yields zero to two points
                    // on the line, one for each root of the quadratic.
                    PointPairList intersections = ShapeElement.Cross(this, other);
                    // Both flags are cleared first so that an Error left by an earlier call does
                    // not survive a successful one.
                    this.Error = false;
                    line.Error = false;
                    switch (intersections.Count)
                    {
                        case 0:
                            // No intersection marks both elements as errored and leaves cross at
                            // its default point.
                            this.Error = true;
                            line.Error = true;
                            if (other.Type == ShapeElementTypes.Arc)
                                ((ArcElement)other).SetLimits(0, 360);
                            break;
                        case 1:
                            cross = intersections[0];
                            break;
                        case 2:
                            PointPair p1 = intersections[0];
                            PointPair p2 = intersections[1];
                            {
                                // Angles of both candidates around this center, in degrees.
                                double angle1 = Mathematics.Angle360(Math.Atan2(p1.Y - this.RefPoint.Y, p1.X - this.RefPoint.X) * 180 / Math.PI);
                                double angle2 = Mathematics.Angle360(Math.Atan2(p2.Y - this.RefPoint.Y, p2.X - this.RefPoint.X) * 180 / Math.PI);
                                // Distance to EndAngle is measured the short way round the circle:
                                // with EndAngle 350, a point at 10 degrees gives min(340, 20) = 20
                                // and one at 300 gives 50, so the point at 10 degrees is chosen.
                                // LineElement.CrossWith compares with the arc's StartAngle
                                // instead.
                                double d1 = Math.Min(Math.Abs(angle1 - this.EndAngle), Math.Abs(360 - Math.Abs(angle1 - this.EndAngle)));
                                double d2 = Math.Min(Math.Abs(angle2 - this.EndAngle), Math.Abs(360 - Math.Abs(angle2 - this.EndAngle)));

                                // On a tie the second intersection is chosen.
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
                        default:
                            break;
                    }
                    break;
                case ShapeElementTypes.Arc:
                    ArcElement arc = (ArcElement)other;
                    // Concentric arcs have no common chord line, so they skip this block and
                    // return the default point.
                    if (this.RefPoint.X != arc.RefPoint.X || this.RefPoint.Y != arc.RefPoint.Y)
                    {
                        // Direction of the line through both intersection points, perpendicular to
                        // the line joining the centers: Atan2(x2 - x1, y1 - y2) in degrees.
                        double k = Math.Atan2(-this.RefPoint.X + arc.RefPoint.X, this.RefPoint.Y - arc.RefPoint.Y) * 180 / Math.PI;
                        PointPair perpendicularPoint = new PointPair();
                        // A point on that line: when the centers share a height, subtracting the
                        // two circle equations gives its x at height y1; otherwise the point with
                        // x = 0 is used. For centers (0,0) and (6,0), both radius 5, x = (0 - 25 -
                        // (36 - 25)) / (2·(0 - 6)) = 3, giving (3,0).
                        if (this.RefPoint.Y == arc.RefPoint.Y)
                        {
                            perpendicularPoint = new PointPair((Math.Pow(this.RefPoint.X, 2) + Math.Pow(this.RefPoint.Y, 2) - Math.Pow(this.Radius, 2) - (Math.Pow(arc.RefPoint.X, 2) + Math.Pow(arc.RefPoint.Y, 2) - Math.Pow(arc.Radius, 2))) / (2 * (this.RefPoint.X - arc.RefPoint.X)), this.RefPoint.Y);
                        }
                        else
                        {
                            perpendicularPoint = new PointPair(0, (Math.Pow(this.RefPoint.X, 2) + Math.Pow(this.RefPoint.Y, 2) - Math.Pow(this.Radius, 2) - (Math.Pow(arc.RefPoint.X, 2) + Math.Pow(arc.RefPoint.Y, 2) - Math.Pow(arc.Radius, 2))) / (2 * (this.RefPoint.Y - arc.RefPoint.Y)));
                        }
                        // For that example k is 90, so the line is x = 3 and the recursive
                        // CrossWith takes the Line case, returning (3,4) or (3,-4), whichever is
                        // nearer EndAngle.
                        LineElement lineElement = new LineElement__RefPoint_Angle(perpendicularPoint, k) { Inside = ShapeElementInsideType.LEFT };
                        cross = new PointPair(CrossWith(lineElement));
                    }
                    break;
            }

            return cross;
        }

        public override void ApplyTol(double Tol)
        {
            // Widens the arc by growing the radius, and a negative Tol shrinks it; the center and
            // angles are unchanged.
            this.Radius += Tol;
        }

        private void SetLimits(int fromAngle, int toAngle)
        {
            // Goes through the property setters, so the values are stored raw and normalized on
            // the next read.
            this.FromAngle = fromAngle;
            this.ToAngle = toAngle;
        }

        /// <summary>
        /// Deep copy of the arc element
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The copy constructor clones RefPoint and LineItem through the base class.
            return new ArcElement(this);
        }

    }
}
