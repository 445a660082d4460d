/*
 * Base geometry element for lines and arcs: it holds a ZedGraph LineItem for drawing, reference,
 * start and end points, an Error flag and change events, and declares virtual members that
 * subclasses override. The static Cross switches on the Type of both elements. It solves line
 * against line by the parametric line form, line against arc by putting that form into the circle
 * equation, and arc against arc by reducing it to arc against the line through both common points.
 * The overload with validated keeps every candidate and flags those both elements contain, while
 * the equation helpers map parameters to points and back.
 */
using System;
using System.Collections.Generic;
using ZedGraph;
using QuareLia.Rio;
using QuareLia.Arithmetic;
using System.ComponentModel;
namespace QuareLia.DataManager
{
    /// <summary>
    /// Class that defines a Shape Element and its methods
    /// </summary>
    public partial class ShapeElement : INotifyPropertyChanged, ICloneable, IDisposable
    {
        #region Attributes

        /// <summary>
        /// Raised through OnValueChange with empty EventArgs.
        /// </summary>
        public event EventHandler ValueChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the ValueChanged event
        /// </summary>
        public void OnValueChange()
        {
            // With no subscribers the handler is null and the call does nothing.
            if (ValueChanged != null)
                ValueChanged(this, new EventArgs());
        }

        /// <summary>
        /// Raises the PropertyChanged event
        /// </summary>
        /// <param name="e"></param>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        protected ShapeElement()
        {
            // Each element gets its own curve: an antialiased gray line with size-2 circle symbols
            // whose size does not follow the pane scale; the copy constructor replaces it with a
            // clone of the source's curve.
            LineItem = new LineItem("");

            LineItem.Line.IsAntiAlias = true;
            LineItem.Symbol.Type = SymbolType.Circle;
            LineItem.Symbol.Size = 2;
            LineItem.Color = System.Drawing.Color.Gray;
            LineItem.Symbol.DoChangeSizeScale = false;
            // These setters are virtual, so subclass overrides run here before the subclass
            // constructor body; for an ArcElement, the StartPoint and EndPoint setters turn the
            // new points into from and to angles around the RefPoint just assigned.
            this.RefPoint = new PointPair();
            this.StartPoint = new PointPair();
            this.EndPoint = new PointPair();
        }

        /// <summary>
        /// Deep Copy Constructor
        /// </summary>
        /// <param name="other"></param>
        public ShapeElement(ShapeElement other):this()
        {
            // this() has already built a fresh curve and points; Type, a clone of the curve and a
            // clone of RefPoint then replace them, while start and end points are left to the
            // subclass copy constructor.
            this.Type = other.Type;
            LineItem = other.LineItem.Clone();
            this.RefPoint = other.RefPoint.Clone();
        }

        public ShapeElement(_RIOShapeElement other):this()
        {
            // Takes the type from ShapeElementType, and the reference point is cloned and cast to
            // PointPair.
            this.Type = other.ShapeElementType;
            this.RefPoint = (PointPair)other.RefPoint.Clone();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~ShapeElement()
        {
        }

        /// <summary>
        /// Returns the Type of the Shape Element
        /// </summary>
        public ShapeElementTypes Type { get; set; }

        /// <summary>
        /// Graphic (ZedGraph curve) of the Shape Element
        /// </summary>
        public LineItem LineItem { get; set; }

        /// <summary>
        /// Anchor of the element: the center of an arc, and the point from which LineEquation and
        /// the intersection formulas measure a line.
        /// </summary>
        public virtual PointPair RefPoint { get; set; }

        /// <summary>
        /// Returns the start point of the Shape Element
        /// </summary>
        public virtual PointPair StartPoint { get; set; }

        /// <summary>
        /// Returns the end point of the Shape Element
        /// </summary>
        public virtual PointPair EndPoint { get; set; }

        /// <summary>
        /// Returns the center point of the Shape Element
        /// </summary>
        public virtual PointPair CenterPoint { get => throw new NotImplementedException(); }

        /// <summary>
        /// Returns a list of points to draw the Shape Element
        /// </summary>
        public virtual PointPairList GraphicPoints { get; private set; }

        /// <summary>
        /// Indicates a cross point error
        /// </summary>
        public bool Error { get; set; }

        #endregion

        /// <summary>
        /// Indicates if the parameter point is contained in the shape element
        /// </summary>
        /// <param name="pp"></param>
        /// <returns></returns>
        public virtual bool Contains(PointPair pp) { throw new NotImplementedException(); }

        #region Functions

        /// <summary>
        /// Returns all cross points that exist between the given shape elements
        /// </summary>
        /// <param name="SE1"></param>
        /// <param name="SE2"></param>
        /// <returns></returns>
        public static PointPairList Cross(ShapeElement SE1, ShapeElement SE2)
        {
            // An unhandled type pair leaves the list empty.
            PointPairList crossPoints = new PointPairList();

            switch (SE1.Type)
            {
                case ShapeElementTypes.Line:
                    LineElement SEL1 = (LineElement)SE1;                    
                    switch (SE2.Type)
                    {
                        case ShapeElementTypes.Line:
                            LineElement SEL2 = (LineElement)SE2;
                            // Lines whose angles differ by a multiple of 180 degrees are treated
                            // as parallel and produce no point, coincident lines included.
                            if (((SEL1.Angle - SEL2.Angle) % 180) != 0)
                            {
                                // t is the distance along SEL1 from its RefPoint to the crossing,
                                // obtained from cross products of the directions; for SEL1 through
                                // (0,0) at 0° and SEL2 through (3,5) at 90°, t = -(0·(0-5) + 3·1)
                                // / sin(-90°) = 3, giving (3,0).
                                double t = (-(Math.Cos(SEL2.AngleR) * (SEL1.RefPoint.Y - SEL2.RefPoint.Y) + (-SEL1.RefPoint.X + SEL2.RefPoint.X) * Math.Sin(SEL2.AngleR)) / Math.Sin(SEL1.AngleR - SEL2.AngleR));
                                crossPoints.Add(LineEquation(t, SEL1));
                            }
                            break;
                        case ShapeElementTypes.Arc:
                            ArcElement SEA = (ArcElement)SE2;
                            // With a unit direction, putting RefPoint + t·(cos, sin) into the
                            // circle equation gives t² + b·t + c = 0, so a is 1; for a line at 0°
                            // through (-10,0) and a circle of radius 5 at (0,0), b = -20 and c =
                            // 75, with roots 5 and 15 giving (-5,0) and (5,0).
                            double a = 1;
                            double b = 2 * Math.Cos(SEL1.AngleR) * (SEL1.RefPoint.X - SEA.RefPoint.X) + 2 * (SEL1.RefPoint.Y - SEA.RefPoint.Y) * Math.Sin(SEL1.AngleR);
                            double c = -Math.Pow(SEA.Radius, 2) + Math.Pow((SEL1.RefPoint.X - SEA.RefPoint.X), 2) + Math.Pow((SEL1.RefPoint.Y - SEA.RefPoint.Y), 2);
                            // Each root returned by SolveEquation2 becomes a point on the line, so
                            // the list holds as many points as there are roots.
                            List<double> sol = Arithmetic.Mathematics.SolveEquation2(a, b, c);
                            for (int i = 0; i < sol.Count; i++)
                            {
                                crossPoints.Add(LineEquation(sol[i], SEL1));
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case ShapeElementTypes.Arc:
                    ArcElement SEA1 = (ArcElement)SE1;
                    switch (SE2.Type)
                    {
                        // Same quadratic with the roles swapped; parameters still run along the
                        // line, so argument order does not change the points.
                        case ShapeElementTypes.Line:
                            LineElement SEL = (LineElement)SE2;
                            double a = 1;
                            double b = 2 * Math.Cos(SEL.AngleR) * (SEL.RefPoint.X - SEA1.RefPoint.X) + 2 * (SEL.RefPoint.Y - SEA1.RefPoint.Y) * Math.Sin(SEL.AngleR);
                            double c = -Math.Pow(SEA1.Radius, 2) + Math.Pow((SEL.RefPoint.X - SEA1.RefPoint.X), 2) + Math.Pow((SEL.RefPoint.Y - SEA1.RefPoint.Y), 2);
                            List<double> sol = Arithmetic.Mathematics.SolveEquation2(a, b, c);
                            for (int i = 0; i < sol.Count; i++)
                            {
                                crossPoints.Add(LineEquation(sol[i], SEL));
                            }
                            break;
                        case ShapeElementTypes.Arc:
                            ArcElement SEA = (ArcElement)SE2;
                            // Concentric arcs are skipped and yield an empty list.
                            if (SEA1.RefPoint.X != SEA.RefPoint.X || SEA1.RefPoint.Y != SEA.RefPoint.Y)
                            {
                                // Subtracting the circle equations gives the line that holds both
                                // intersection points; k is its direction, perpendicular to the
                                // line joining the centers, and perpendicularPoint is one point on
                                // it, at y1 when the centers share a height and at x = 0
                                // otherwise.
                                double k = Math.Atan2(-SEA1.RefPoint.X + SEA.RefPoint.X, SEA1.RefPoint.Y - SEA.RefPoint.Y) * 180 / Math.PI;
                                PointPair perpendicularPoint = new PointPair();
                                if (SEA1.RefPoint.Y == SEA.RefPoint.Y)
                                {
                                    perpendicularPoint = new PointPair((Math.Pow(SEA1.RefPoint.X, 2) + Math.Pow(SEA1.RefPoint.Y, 2) - Math.Pow(SEA1.Radius, 2) - (Math.Pow(SEA.RefPoint.X, 2) + Math.Pow(SEA.RefPoint.Y, 2) - Math.Pow(SEA.Radius, 2))) / (2 * (SEA1.RefPoint.X - SEA.RefPoint.X)), SEA1.RefPoint.Y);
                                }
                                else
                                {
                                    perpendicularPoint = new PointPair(0, (Math.Pow(SEA1.RefPoint.X, 2) + Math.Pow(SEA1.RefPoint.Y, 2) - Math.Pow(SEA1.Radius, 2) - (Math.Pow(SEA.RefPoint.X, 2) + Math.Pow(SEA.RefPoint.Y, 2) - Math.Pow(SEA.Radius, 2))) / (2 * (SEA1.RefPoint.Y - SEA.RefPoint.Y)));
                                }
                                LineElement SEL3 = new LineElement__RefPoint_Angle(perpendicularPoint, k) { Inside = ShapeElementInsideType.LEFT };
                                // The recursive call takes the arc-line branch, so the arc-arc
                                // result is the circle of SEA1 cut by that line.
                                crossPoints.AddRange(Cross(SEA1, SEL3));
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }

            return crossPoints;
        }

        public static PointPairList Cross(ShapeElement SE1, ShapeElement SE2, out List<bool> validated)
        {
            PointPairList crossPoints = Cross(SE1, SE2);
            // validated is index-aligned with the returned points: validated[i] is true only when
            // both elements' Contains accept crossPoints[i]; the base Contains throws, so both
            // arguments must be subclasses that override it.
            validated = new List<bool>(crossPoints.Count);
            for (int i = 0; i < crossPoints.Count; i++)
            {
                if (SE1.Contains(crossPoints[i]) && SE2.Contains(crossPoints[i]))
                    validated.Add(true);
                else
                    validated.Add(false);
            }
            return crossPoints;
        }

        /// <summary>
        /// Returns the crossing point of this shape element and the given one
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public virtual PointPair CrossWith(ShapeElement other)
        {
            // Subclasses override this; calling it on a plain ShapeElement throws.
            throw new NotImplementedException();
        }

        
        public static PointPair LineEquation(double t,LineElement line)
        {
            // t is a signed distance from RefPoint along the line's direction: a line through
            // (1,1) at 90° gives (1,3) for t = 2 and (1,-1) for t = -2.
            return new PointPair(line.RefPoint.X + t * Math.Cos(line.AngleR), line.RefPoint.Y + t * Math.Sin(line.AngleR));
        }

        public static PointPair ArcEquation(double angle, ArcElement arc)
        {
            // angle is in degrees, converted by Constants.ToRad; the result lies on the full
            // circle regardless of the arc's limits.
            return new PointPair(arc.RefPoint.X + arc.Radius * Math.Cos(Constants.ToRad * angle), arc.RefPoint.Y + arc.Radius * Math.Sin(Constants.ToRad * angle));
        }

        public static double AArcEquation(ArcElement arc, PointPair pp)
        {
            // Inverse of ArcEquation: the direction of pp as seen from the arc center.
            return ((Complex)pp - (Complex)arc.RefPoint).Angle;
        }
            
        public static double ALineEquation(LineElement line, PointPair pp)
        {
            double t;
            // Inverse of LineEquation: the sign of t comes from the y offset unless the line is
            // horizontal (angle a multiple of 180), where sin is zero and the x offset is used
            // instead.
            if (line.Angle % 180 != 0)
            {
                t = (pp.Y - line.RefPoint.Y) / Math.Sin(line.AngleR);
            }
            else
            {
                t = (pp.X - line.RefPoint.X) / Math.Cos(line.AngleR);
            }
            
            // The magnitude is the straight distance from RefPoint, signed by t; for a line at 90°
            // through (0,0) and pp (0,-4), t = -4 and the result is -4. A point off the line still
            // gets its full distance.
            if (t > 0)
            {
                    return Math.Sqrt(Math.Pow(pp.X - line.RefPoint.X, 2) + Math.Pow(pp.Y - line.RefPoint.Y, 2));
            }
            else if(t < 0)
            {   
                return -Math.Sqrt(Math.Pow(pp.X - line.RefPoint.X, 2) + Math.Pow(pp.Y - line.RefPoint.Y, 2));
            }
            // t exactly zero, with pp at RefPoint's offset on the tested axis, returns 0.
            return 0;

        }

        public virtual void ApplyTol(double Tol)
        {
            // Offsetting by a tolerance is type-specific, so the base throws.
            throw new NotImplementedException();
        }

        #endregion

        #region Clone

        /// <summary>
        /// Deep Copy
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            // Builds only a base copy, so a subclass that does not override Clone would be copied
            // as a plain ShapeElement.
            return new ShapeElement(this);
        }

        /// <summary>
        /// Frees used resources
        /// </summary>

        public void Dispose()
        {
            try
            {
                throw new NotImplementedException();
            }
            catch
            {

            }
        }
        #endregion

    }
}
