/*
 * Base for zone shapes: it holds the Invert parameter, the child shape-element blocks, the
 * geometric elements built from them and the outline Points, and it answers geometric queries.
 * Derived shapes override CrossZoneElements to build the outline, and GenerateZoneGraphicPoints
 * stores the result in Points. AddElement, InsertElement and RemoveElement keep RioShapeElements
 * in step with the block's children. IsPointIn, IsInTol and Cross work on ShapeElements, so they
 * reflect the elements from the last generation call.
 */
using System;
using System.Collections.Generic;
using ZedGraph;
using System.Xml.Linq;

using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    public partial class _PowerShape : RioBlock
    {
        #region Constructor & Destructor

        public _PowerShape(bool forReport, string tagName, string name, string description, RIOBlockTypes rioBlockType)
            : base(forReport, tagName, name, description, rioBlockType, XRioVersions.Universal)
        {
            // Invert is not added as a child here; _PowerGenericShape adds it to its own children.
            InvertParameter = new RioParameterBlock(
                forReport,

                //Tag Name
                "INVERT",

                //Data Name
                "Invert",

                //Description
                "Indicates what is inside and outside",

                //Data Type
                RioDataTypes.Boolean,

                //Min
                -Constants.RioInfinity,

                //Max
                Constants.RioInfinity,

                //Forced
                true,

                //Multiplier
                Multipliers.NoMultiplier,

                //Unit
                String.Empty,

                //Min Input Number
                2,

                //Max Input Number
                4,

                //Data Format Version
                XRioVersions.Universal);

            LineItem = new LineItem(String.Empty);
            RioShapeElements = new List<_RIOShapeElement>();
            ShapeElements = new List<ShapeElement>();
            Points = new PointPairList();
            // This goes through the Invert setter, so the raw parameter value starts false.
            Invert = false;
        }
        //copy constructor
        public _PowerShape(_PowerShape other) : base(other)
        {
            // The copy keeps the shape type and a clone of the Invert flag. Element lists and Points
            // start empty; the derived copy or the next graphic-point generation rebuilds them.
            this.ShapeType = other.ShapeType;
            this.InvertParameter = (RioParameterBlock)other.InvertParameter.Clone();
            this.Points = new PointPairList();
            this.RioShapeElements = new List<_RIOShapeElement>();
            this.ShapeElements = new List<ShapeElement>();
            this.LineItem = new LineItem(String.Empty);
        }
        ~_PowerShape()
        {

        }
        #endregion Constructor & Destructor

        #region Property & Indexers & Operators
        public RioParameterBlock InvertParameter
        {
            get;
            set;
        }
        /// <summary>
        /// The getter derives the effective inversion from the raw flag. A generic shape with no
        /// elements negates the flag. A single arc element with inside RIGHT also flips it, so flag
        /// false reads as true and flag true as false. In every other case the flag is returned
        /// unchanged. The setter writes only the raw flag, so the value read back can differ from
        /// the value set.
        /// </summary>
        public Boolean Invert
        {
            get
            {
                Boolean result = false;

                if (ShapeType == PowerZoneShapeTypes.Generic && RioShapeElements.Count == 0)
                {
                    return !(Boolean)InvertParameter.Data.Value;
                }

                if (RioShapeElements.Count == 1 && RioShapeElements[0].ShapeElementType == ShapeElementTypes.Arc)
                {
                    result = RioShapeElements[0].Inside == ShapeElementInsideType.RIGHT;

                }

                return result ^ (Boolean)InvertParameter.Data.Value;
            }
            set
            {
                InvertParameter.Data.Value = value;
            }
        }
        /// <summary>
        /// A single arc of radius zero counts as inverted even when Invert is false; IsPointIn XORs
        /// its crossing parity with this value.
        /// </summary>
        public Boolean InvertWithRespectToArcRadiusZero
        {
            get
            {
                return Invert || ShapeElements.Count == 1 && ShapeElements[0] is ArcElement && (ShapeElements[0] as ArcElement).Radius == 0;
            }
        }
        public PowerZoneShapeTypes ShapeType { get; set; }

        public List<_RIOShapeElement> RioShapeElements
        {
            get;
            set;
        }
        public virtual PointPairList Points
        {
            get;
            protected set;
        }
        public List<ShapeElement> ShapeElements
        {
            get;
            set;
        }
        /// <summary>
        /// Curve that shows the shape's outline.
        /// </summary>
        public LineItem LineItem
        {
            get;
            set;
        }
        #endregion Property & Indexers & Operators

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

        #region Methods
        /// <summary>
        /// The element is appended both to the block's children and to RioShapeElements, so both
        /// end with it.
        /// </summary>
        public void AddElement(_RIOShapeElement element)
        {
            this.AddChild(element, true);
            this.RioShapeElements.Add(element);
        }
        public void InsertElement(Int32 index, _RIOShapeElement element)
        {
            if (this.RioShapeElements.Count == 0)
            {
                this.AddElement(element);
                return;
            }
            // index may equal Count, the append position. The anchor block is then the last
            // element, since RioShapeElements[Count] would throw. An index above Count throws from
            // the list indexer.
            _RIOShapeElement lastElement = this.RioShapeElements[index - (index == this.RioShapeElements.Count ? 1 : 0)];
            lastElement.InsertBeforeSelf(element, true);

            this.RioShapeElements.Insert(index, element);

        }
        /// <summary>
        /// The element is removed from the list first and then detached; it is detached even if the
        /// list did not contain it.
        /// </summary>
        public void RemoveElement(_RIOShapeElement element)
        {
            this.RioShapeElements.Remove(element);

            element.Remove();
        }
        public override Object Clone()
        {
            return new _PowerShape(this);
        }
        /// <summary>
        /// Only crossings that Cross marks as within the element's range are kept, over all
        /// elements in order. Crossings at an endpoint shared by two elements are not merged.
        /// </summary>
        public PointPairList Cross(LineElement line)
        {
            PointPairList pointList = new PointPairList();

            List<Boolean> inList;
            foreach (ShapeElement shape in this.ShapeElements)
            {
                PointPairList crossPoints = ShapeElement.Cross(shape, line, out inList);
                for (Int32 i = 0; i < crossPoints.Count; i++)
                {
                    if (inList[i])
                    {
                        pointList.Add(crossPoints[i]);
                    }
                }
            }

            return pointList;
        }
        /// <summary>
        /// Measures the point's distance to each element and compares it with tolZ at
        /// ImpedancePrecision. result turns false once any element is nearer than tolZ, and
        /// onBoundry turns true once any element is exactly tolZ away. With GE, the point must be
        /// exactly tolZ from the nearest element; without GE, it must be within tolZ of some
        /// element. Example: tolZ 1 with distances 2 and 0.5 returns true without GE and false with
        /// it.
        /// </summary>
        public Boolean IsInTol(ZedGraph.PointPair point, double tolZ, Boolean GE = false)
        {
            Boolean result = true;

            Boolean onBoundry = false;

            foreach (var element in this.ShapeElements)
            {
                Double distance = 0.0;

                switch (element.Type)
                {
                    case ShapeElementTypes.Line:
                        {
                            // A separator through the point, at right angles to the line, finds
                            // the foot of the perpendicular. If the foot lies within the segment,
                            // that gives the distance; otherwise the nearer endpoint is used.
                            LineElement separator = new LineElement__RefPoint_Angle(point, (90 + ((LineElement)element).Angle)) { Inside = ShapeElementInsideType.LEFT };

                            List<Boolean> inList;
                            PointPairList pList = ShapeElement.Cross(element, separator, out inList);

                            if (inList.Contains(true))
                            {
                                distance = Complex.Abs((Complex)point - (Complex)pList[0]);
                            }
                            else
                            {
                                distance = Math.Min(Complex.Abs((Complex)point - (Complex)element.StartPoint), Complex.Abs((Complex)point - (Complex)element.EndPoint));
                            }

                            break;
                        }
                    case ShapeElementTypes.Arc:
                        {
                            // A zero-radius arc gets a huge distance so that it does not count as
                            // near or on the boundary for any ordinary tolZ.
                            if (((ArcElement)element).Radius == 0)
                            {
                                distance = 9999999999999999.0;
                            }
                            else
                            {
                                double eqVal = ShapeElement.AArcEquation((ArcElement)element, point);

                                // eqVal is compared with the FromAngle–ToAngle span as it is and
                                // shifted by ±360, so the span is matched whichever turn it is
                                // written in. Inside the span the distance is measured radially
                                // from the centre; outside it, to the nearer endpoint.
                                if ((eqVal >= Math.Min(((ArcElement)element).FromAngle, ((ArcElement)element).ToAngle) && eqVal <= Math.Max(((ArcElement)element).FromAngle, ((ArcElement)element).ToAngle))
                                    || (eqVal + 360 >= Math.Min(((ArcElement)element).FromAngle, ((ArcElement)element).ToAngle) && eqVal + 360 <= Math.Max(((ArcElement)element).FromAngle, ((ArcElement)element).ToAngle))
                                    || (eqVal - 360 >= Math.Min(((ArcElement)element).FromAngle, ((ArcElement)element).ToAngle) && eqVal - 360 <= Math.Max(((ArcElement)element).FromAngle, ((ArcElement)element).ToAngle)))
                                {
                                    distance = Math.Abs(((ArcElement)element).Radius - Complex.Abs((Complex)point - (Complex)((ArcElement)element).RefPoint));
                                }
                                else
                                {
                                    distance = Math.Min(Complex.Abs((Complex)point - (Complex)element.StartPoint), Complex.Abs((Complex)point - (Complex)element.EndPoint));
                                }

                            }

                            break;
                        }
                }


                if (Mathematics.IsLess(distance, tolZ, Constants.ImpedancePrecision))
                {
                    result = false;
                }
                if (Mathematics.IsEqual(distance, tolZ, Constants.ImpedancePrecision))
                {
                    onBoundry = true;
                }

            }
            if (GE)
            {
                return onBoundry && result;
            }
            return onBoundry || !result;

        }
        /// <summary>
        /// A segment from the point to (0, ZMax) is crossed with every element and the distinct
        /// crossings are counted. An odd count means inside, and the result is then XORed with
        /// InvertWithRespectToArcRadiusZero.
        /// </summary>
        public Boolean IsPointIn(ZedGraph.PointPair point)
        {
            int counter = 0;
            LineElement separator = new LineElement__StartPoint_EndPoint(point, new ZedGraph.PointPair(0, Constants.ZMax));

            List<Boolean> inList;
            PointPairList crossPoints = new PointPairList();

            foreach (var shape in this.ShapeElements)
            {
                if (shape.Type == ShapeElementTypes.Line)
                {
                    // When an element reaches above ZMax, the segment's far end is raised to 10
                    // above the element's top so the segment can cross it. The raised separator is
                    // kept for the elements that follow.
                    if (shape.StartPoint.Y > Constants.ZMax || shape.EndPoint.Y > Constants.ZMax)
                    {
                        separator = new LineElement__StartPoint_EndPoint(point, new ZedGraph.PointPair(0, Math.Max(shape.StartPoint.Y, shape.EndPoint.Y) + 10));

                    }
                }

                if (shape.Type == ShapeElementTypes.Arc)
                {
                    if (((ArcElement)shape).RefPoint.Y + ((ArcElement)shape).Radius > Constants.ZMax)
                    {
                        separator = new LineElement__StartPoint_EndPoint(point, new ZedGraph.PointPair(0, ((ArcElement)shape).RefPoint.Y + ((ArcElement)shape).Radius + 10));
                    }
                }
                PointPairList elementCross = ShapeElement.Cross(shape, separator, out inList);

                for (int i = 0; i < elementCross.Count; i++)
                {
                    if (inList[i])
                    {
                        // A crossing at the point itself (precision 5) means the point lies on the
                        // outline, and true is returned before inversion is applied.
                        if (Mathematics.IsEqual(elementCross[i], point, 5))
                        {
                            return true;
                        }
                        bool sameCross = false;
                        // A crossing within precision 3 of one already counted, such as an
                        // endpoint shared by neighbouring elements, is counted only once so that a
                        // vertex does not flip the parity.
                        for (int j = 0; j < crossPoints.Count; j++)
                        {
                            if (Mathematics.IsEqual(crossPoints[j], elementCross[i], 3))
                            {
                                sameCross = true;
                            }
                        }
                        if (sameCross == false)
                        {
                            counter++;
                            crossPoints.Add(elementCross[i]);
                        }
                    }
                }

            }
            return (counter % 2 == 1) ^ this.InvertWithRespectToArcRadiusZero;
        }
        #endregion Methods
    }



}
