/*
 * Holds one zone shape as a block with two element lists. RioShapeElements are the RIO elements
 * that are also children in the block tree, and ShapeElements are geometric elements used for
 * every calculation. Cross, IsInTol and IsPointIn read only the geometric list: they find
 * crossings with a line, test the distance to the outline against a tolerance, and test whether a
 * point is inside by counting ray crossings. Invert reads the RIO list while its radius-zero
 * variant reads the geometric list, so both lists must describe the same shape. Derived shapes
 * supply outline points and RIO text through the virtual methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;

using System.Xml.Linq;
using ZedGraph;

namespace QuareLia.Rio
{
    public class _Shape : RioBlock, ICloneable, IDisposable
    {
        public _Shape(Boolean forReport, String tagName, String name, String description, RIOBlockTypes rioBlockType)
            : base(forReport, tagName, name, description, rioBlockType)
        {
            InvertParameter = new RioParameterBlock(forReport, "INVERT", "Invert", "Indicates that inside/outside has to be inverted. By dafault everything inside elements is outside.", RioDataTypes.Boolean, 0, 0, true);
            LineItem = new LineItem("");
            
            RioShapeElements = new List<_RIOShapeElement>();            
            ShapeElements = new List<ShapeElement>();
            Points = new PointPairList();

            Invert = false;
        }

        /// <summary>
        /// The copy takes the shape type but starts with empty element lists and a new LineItem;
        /// Points is not set here, and InvertParameter is cloned from the other shape.
        /// </summary>
        public _Shape(_Shape other)
            : base(other)
        {
            ShapeType = other.ShapeType;
            InvertParameter = (RioParameterBlock)other.InvertParameter.Clone();

            RioShapeElements = new List<_RIOShapeElement>();                       
            ShapeElements = new List<ShapeElement>();

            LineItem = new LineItem("");
        }

        ~_Shape()
        {
        }


        #region Items

        public List<_RIOShapeElement> RioShapeElements { get; set; }
        public List<ShapeElement> ShapeElements { get; set; }
        public virtual PointPairList Points { get; protected set; }

        public RioParameterBlock InvertParameter { get; set; }
        /// <summary>
        /// A Generic shape with no RIO elements returns the negated flag. A single arc starts from
        /// true when its inside side is RIGHT and is then XORed with the flag, and any other shape
        /// returns the flag unchanged. Example: one arc with inside RIGHT and flag true gives true
        /// ^ true = false. The setter stores only the flag, so the value read back may differ from
        /// the value set.
        /// </summary>
        public Boolean Invert
        {
            get
            {
                Boolean Invert = false;
                if (ShapeType == DistanceZoneShapeTypes.Generic && RioShapeElements.Count == 0)
                {
                    //only polygon and empty polygon then invert the invert
                    return !(bool)InvertParameter.Data.Value;
                }
                else if (RioShapeElements.Count == 1 && RioShapeElements[0].ShapeElementType == ShapeElementTypes.Arc)
                {
                    Invert = (RioShapeElements[0].Inside == ShapeElementInsideType.RIGHT);
                }
                return Invert ^ (bool)InvertParameter.Data.Value;
            }
            set
            {
                InvertParameter.Data.Value = value;
            }
        }

        /// <summary>
        /// Also counts as inverted when the only geometric element is an arc of radius exactly 0;
        /// IsPointIn XORs its crossing parity with this value.
        /// </summary>
        public Boolean InvertWithRespectToArcRadiusZero
        {
            get
            {
                return Invert || (ShapeElements.Count == 1 && (ShapeElements[0] is ArcElement) && (ShapeElements[0] as ArcElement).Radius == 0);
            }
        }

        public DistanceZoneShapeTypes ShapeType { get; set; }

        /// <summary>
        /// Curve that shows the shape's outline.
        /// </summary>
        public LineItem LineItem { get; set; }

        #endregion

        /// <summary>
        /// Outline points built from the shape elements; a plain shape has none.
        /// </summary>
        public virtual PointPairList CrossZoneElements(double isPrimary)
        {
            return new PointPairList();
        }

        /// <summary>
        /// Rebuilds Points from the shape elements.
        /// </summary>
        public virtual void GenerateZoneGraphicPoints(double isPrimary)
        {
            Points = CrossZoneElements(isPrimary);
        }

        /// <summary>
        /// The shape's part of a RIO file; a plain shape writes nothing.
        /// </summary>
        public virtual string GetRio()
        {
            return "";
        }

        /// <summary>
        /// Loads the shape's part of a RIO file; a plain shape reads nothing.
        /// </summary>
        public virtual void LoadRio(XElement xElement)
        {
        }



        /// <summary>
        /// Adds the element both as a block-tree child and at the end of RioShapeElements;
        /// ShapeElements is not changed.
        /// </summary>
        public void AddElement(_RIOShapeElement element)
        {
            AddChild(element, true);
            RioShapeElements.Add(element);
        }

        /// <summary>
        /// Placement in the block tree uses the element at index, or the last one when index equals
        /// Count. An empty list gets the element added.
        /// </summary>
        public void InsertElement(Int32 index, _RIOShapeElement element)
        {
            if (this.RioShapeElements.Count == 0)
            {
                this.AddElement(element);
                return;
            }
            // Trace for a list [A, B]: index 1 puts the element before B in the tree, and the list
            // becomes [A, new, B]. Index 2 also puts it before B in the tree, but the list becomes
            // [A, B, new]. An index above Count throws from the indexer.
            this.RioShapeElements[index - (index == this.RioShapeElements.Count ? 1 : 0)].InsertBeforeSelf(element, true);
            this.RioShapeElements.Insert(index, element);
        }

        public void RemoveElement(_RIOShapeElement element)
        {
            RioShapeElements.Remove(element);
            element.Remove();
        }

        public override Object Clone()
        {
            return new _Shape(this);
        }

        /// <summary>
        /// Keeps only the crossing points that ShapeElement.Cross flags in its parallel list. A
        /// point lying on two elements is added once for each.
        /// </summary>
        public PointPairList Cross(LineElement line)
        {
            PointPairList rVal = new PointPairList();
            List<Boolean> insideShape;
            foreach (ShapeElement item in ShapeElements)
            {
                PointPairList cps = ShapeElement.Cross(item, line, out insideShape);
                for (int i = 0; i < cps.Count; i++)
                {
                    if (insideShape[i])
                        rVal.Add(cps[i]);
                }
            }

            return rVal;
        }

        /// <summary>
        /// Compares the distance from the point to each geometric element with tolZ at
        /// Constants.ImpedancePrecision. With GE the result is true only when the nearest distance
        /// equals tolZ; otherwise it is true when some element is at or within tolZ. An empty list
        /// gives false in both modes.
        /// </summary>
        public Boolean IsInTol(PointPair point, Double tolZ, Boolean GE = false)
        {
            Boolean insideTol = true;
            Boolean outsideTol = false;
            foreach (ShapeElement item in ShapeElements)
            {
                double distance = 0;
                switch (item.Type)
                {
                    case ShapeElementTypes.Line:
                        // A helper line through the point at the element's angle plus 90° is
                        // crossed with the element. If a crossing is flagged, the distance is to
                        // Points[0]; otherwise it is to the nearer endpoint.
                        LineElement tmpLi = new LineElement__RefPoint_Angle((PointPair)(Complex)point, 90 + (item as LineElement).Angle);
                        tmpLi.Inside = ShapeElementInsideType.LEFT;
                        List<Boolean> insideShape;
                        PointPairList Points = ShapeElement.Cross(item, tmpLi, out insideShape);
                        if(insideShape.Contains(true))
                            distance = Complex.Abs((Complex)point - (Complex)Points[0]);
                        else
                        {
                            distance = Math.Min(Complex.Abs((Complex)point - item.StartPoint), Complex.Abs((Complex)point - item.EndPoint));
                        }

                        break;
                    case ShapeElementTypes.Arc:
                        if ((item as ArcElement).Radius == 0)
                        {
                            // A zero-radius arc gets a huge distance, so it never counts as within
                            // tolerance.
                            distance = 1E16;
                        }
                        else
                        {
                            // The point's angle is tested against the arc's span as given and
                            // shifted by ±360. For example, -90 falls in a 260 to 300 span via -90
                            // + 360 = 270. Inside the span the distance is radial: radius 5 and a
                            // point 7 from the center give 2.
                            double angleArcPoint = ShapeElement.AArcEquation((item as ArcElement), point);
                            if (angleArcPoint >= Math.Min((item as ArcElement).FromAngle, (item as ArcElement).ToAngle) &&
                                angleArcPoint <= Math.Max((item as ArcElement).FromAngle, (item as ArcElement).ToAngle) ||
                                angleArcPoint + 360 >= Math.Min((item as ArcElement).FromAngle, (item as ArcElement).ToAngle) &&
                                angleArcPoint + 360 <= Math.Max((item as ArcElement).FromAngle, (item as ArcElement).ToAngle) ||
                                angleArcPoint - 360 >= Math.Min((item as ArcElement).FromAngle, (item as ArcElement).ToAngle) &&
                                angleArcPoint - 360 <= Math.Max((item as ArcElement).FromAngle, (item as ArcElement).ToAngle))
                            {
                                distance = Math.Abs((item as ArcElement).Radius - Complex.Abs((Complex)point - (item as ArcElement).RefPoint));
                            }
                            else
                            {
                                distance = Math.Min(Complex.Abs((Complex)point - item.StartPoint), Complex.Abs((Complex)point - item.EndPoint));                                
                            }
                        }
                        break;
                }
                // Element types other than Line and Arc leave the distance at 0, which is within
                // any positive tolZ.
                if(Mathematics.IsLess(distance, tolZ, Constants.ImpedancePrecision))
                {
                    insideTol = false;
                }
                if(Mathematics.IsEqual(distance, tolZ, Constants.ImpedancePrecision))
                {
                    outsideTol = true;
                }
            }
            if (GE)
            {
                return outsideTol && insideTol;
            }
            else
            {
                return outsideTol || (!insideTol);
            }
        }

        public Boolean IsPointIn(PointPair point)
        {
            int numberOfIntersection = 0;
            // The ray is a segment from the point to (0, Constants.ZMax), and distinct flagged
            // crossings along it are counted.
            LineElement line = new LineElement__StartPoint_EndPoint(point, new PointPair(0, Constants.ZMax));
            List<Boolean> beCrossPoints;
            PointPairList intersections = new PointPairList();
            foreach (ShapeElement item in ShapeElements)
            {
                if (item.Type == ShapeElementTypes.Line)
                {
                    // When an element reaches above ZMax, the segment end moves to 10 above it.
                    // The longer segment is kept for all later elements.
                    if (item.StartPoint.Y > Constants.ZMax || item.EndPoint.Y > Constants.ZMax)
                    {
                        line = new LineElement__StartPoint_EndPoint(point, new PointPair(0, Math.Max(item.StartPoint.Y, item.EndPoint.Y) + 10)); ;
                    }
                }
                if (item.Type == ShapeElementTypes.Arc && (item as ArcElement).RefPoint.Y + ((item as ArcElement).Radius) > Constants.ZMax)
                {
                    line = new LineElement__StartPoint_EndPoint(point, new PointPair(0, (item as ArcElement).RefPoint.Y + (item as ArcElement).Radius + 10)); ;
                }
                PointPairList pl = ShapeElement.Cross(item, line, out beCrossPoints);
                for (int i = 0; i < pl.Count; i++)
                {
                    if (beCrossPoints[i])
                    {
                        // A crossing at the point itself, within precision 5, means the point is
                        // on the outline. It returns true at once, without inversion.
                        if (Mathematics.IsEqual((Complex)pl[i], (Complex)point, 5))
                            return true;
                        // Crossings within precision 3 of one already counted are skipped, so a
                        // vertex shared by two adjacent elements adds one crossing, not two.
                        bool alreadyCounted = false;
                        for (int j = 0; j < intersections.Count; j++)
                        {
                            if (Mathematics.IsEqual((Complex)intersections[j], (Complex)pl[i], 3))
                            {
                                alreadyCounted = true;
                                break;
                            }
                        }
                        if (!alreadyCounted)
                        {
                            numberOfIntersection++;
                            intersections.Add(pl[i]);
                        }
                    }
                }
            }
            // The comparison binds before ^: three crossings give 3 % 2 == 1, which is true, and
            // an inverted shape turns it false.
            return numberOfIntersection % 2 == 1 ^ InvertWithRespectToArcRadiusZero;
        }

    }
} // Namespace
