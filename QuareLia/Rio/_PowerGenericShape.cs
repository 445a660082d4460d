/*
 * Builds the outline of a user-defined zone from its enabled line and arc child blocks, and reads
 * its Invert and Auto-close flags from XML. GenerateZoneGraphicPoints turns the child blocks into
 * geometric elements and hands them to CrossZoneElements. That method trims neighbours to their
 * crossing points, closes the outline and returns the joined graphic points, which are stored in
 * Points. The outline is closed by joining the last element straight to the first or by inserting
 * a large arc around the origin; Auto-close and the angles of the end lines choose which. Elements
 * that cannot join are marked through their Error property, and the outline is still built.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using ZedGraph;

using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;
using QuareLia.DataManager;

namespace QuareLia.Rio
{
    public class _PowerGenericShape : _PowerShape
    {
        #region Constructor & Destructor

        public _PowerGenericShape(Boolean forReport)
            : base(forReport, "GENERICSHAPE", "Generic Shape", "Generic shape block", RIOBlockTypes.POWER_GENERICSHAPE)
        {
            // Auto-close starts on (set below). When it is off, CrossZoneElements may close the
            // outline with an arc where it would otherwise join the end lines, and it also checks
            // each line's direction.
            this.AutoCloseParameter = new RioParameterBlock(
                forReport,

                //tag name
                "AUTOCLOSE",

                //data name
                "Auto-close",

                //description
                "Auto close enabled",

                //data type
                RioDataTypes.Boolean,

                //min
                -Constants.RioInfinity,

                //max
                Constants.RioInfinity,

                //forced
                true,

                //multiplier
                Multipliers.NoMultiplier,

                //unit
                String.Empty,

                //min input number
                2,

                //max input number
                4,

                //data version
                XRioVersions.Universal);
            this.AutoClose = true;
            this.ShapeType = PowerZoneShapeTypes.Generic;


            // Invert is created by the base constructor. Adding it before Auto-close fixes their
            // child-parameter order, and the copy constructor relies on that order by reading
            // indexes 0 and 1.
            this.AddChild(this.InvertParameter, false);
            this.AddChild(this.AutoCloseParameter, false);

        }
        //copy constructor
        public _PowerGenericShape(_PowerGenericShape other) : base(other)
        {
            // The base copy gave InvertParameter a separate clone. Rebinding both properties to
            // the copied child parameters makes the properties and the children refer to the same
            // objects.
            this.InvertParameter = (RioParameterBlock)this.ChildParameters[0];
            this.AutoCloseParameter = (RioParameterBlock)this.ChildParameters[1];
            // Geometric elements are not copied; the next GenerateZoneGraphicPoints call rebuilds
            // them from the child blocks.
            ShapeElements = new List<ShapeElement>();
            this.RioShapeElements = new List<_RIOShapeElement>();
            for (Int32 m = 0; m < this.ChildBlocks.Count; m++)
            {
                this.RioShapeElements.Add(this.ChildBlocks[m] as _RIOShapeElement);
            }
        }
        ~_PowerGenericShape()
        {

        }
        #endregion Constructor & Destructor

        #region Property & Indexers & Operators
        //Properties
        public RioParameterBlock AutoCloseParameter
        {
            get;
            set;
        }
        /// <summary>
        /// The value lives in the parameter's Data, so it follows whatever LoadParameters read; the
        /// getter casts that value to Boolean.
        /// </summary>
        public Boolean AutoClose
        {
            get
            {
                return (Boolean)(this.AutoCloseParameter.Data.Value);
            }
            set
            {
                this.AutoCloseParameter.Data.Value = value;
            }
        }
        #endregion Property & Indexers & Operators

        #region Methods
        /// <summary>
        /// Dispatches on the element's local name. Any name other than INVERT and AUTOCLOSE is
        /// recorded as a warning with its XML path rather than throwing, so loading carries on.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "INVERT":
                    this.InvertParameter.LoadXml(element);
                    break;
                case "AUTOCLOSE":
                   
                        this.AutoCloseParameter.LoadXml(element);
                    
                    break;
                default:
                    this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, element.Name.LocalName, Utilities.GetPath(element), ErrorWarningTypes.Warning));
                    break;
            }

        }
        public override Object Clone()
        {
            return new _PowerGenericShape(this);
        }
        /// <summary>
        /// The elements are changed in place: endpoints move to crossing points, a closing arc may
        /// be appended and Error flags are set. isPrimary divides Constants.ZMax to give the radius
        /// of any closing arc.
        /// </summary>
        public override PointPairList CrossZoneElements(double isPrimary)
        {
            PointPairList zoneElementPoints = new PointPairList();
            if (ShapeElements.Count >= 1)
            {
                Boolean normallyClosed = false;
                // Each consecutive pair is trimmed to its crossing, which becomes the end of
                // element i and the start of i + 1. A null crossing leaves both elements
                // unchanged, and the last-to-first pair is handled further down.
                for (Int32 i = 0; i < ShapeElements.Count - 1; i++)
                {
                    var index2 = i + 1;
                    ZedGraph.PointPair CrossPoint = new ZedGraph.PointPair();
                    CrossPoint = ShapeElements[i].CrossWith(ShapeElements[index2]);
                    if (CrossPoint != null)
                    {
                        ShapeElements[i].EndPoint = CrossPoint.Clone();
                        ShapeElements[index2].StartPoint = CrossPoint.Clone();
                    }
                }

            


                // The arc-or-join decision applies only when both end elements are lines. With a
                // single element, E1 and E2 are the same line.
                if (ShapeElements[0].Type == ShapeElementTypes.Line && ShapeElements[ShapeElements.Count - 1].Type == ShapeElementTypes.Line)
                {

                    LineElement E1 = (LineElement)ShapeElements[0];
                    LineElement E2 = (LineElement)ShapeElements[ShapeElements.Count - 1];

                    // End lines whose angles differ by a multiple of 180 (within AnglePercision)
                    // are closed with an arc, as are lists of one or two elements. With Auto-close
                    // on and non-parallel ends, normallyClosed stays false and the ends are joined
                    // at their crossing.
                    if (Mathematics.IsEqual((E1.Angle - E2.Angle) % 180, 0, Constants.AnglePercision) || ShapeElements.Count <= 2)
                    {
                        normallyClosed = true;
                    }
                    else if(!AutoClose)
                    {
                        List<Boolean> inList;
                        // With Auto-close off, a crossing of the last and first lines counts only
                        // if Cross places it within range. For the first line, its ALineEquation
                        // value must not exceed that of the line's end point when inside is RIGHT,
                        // or fall below it when inside is LEFT. For the last line, the line's
                        // start-point value must likewise not exceed, or fall below, the
                        // crossing's value. If no crossing qualifies, an arc closes the outline.
                        PointPairList crossPoints = ShapeElement.Cross(E2, E1, out inList);
                        for (int i = 0; i < crossPoints.Count; i++)
                        {
                            if (inList[i])
                            {
                                Boolean neededForOpenGenericShape = true;
                                if (E1.Type == ShapeElementTypes.Line)
                                {
                                    LineElement line1 = E1;
                                    Double firstLineV = ShapeElement.ALineEquation(line1, crossPoints[i]);
                                    Double seclineV = ShapeElement.ALineEquation(line1, line1.EndPoint);
                                    if (line1.Inside == ShapeElementInsideType.RIGHT)
                                    {
                                        neededForOpenGenericShape = neededForOpenGenericShape && (!Mathematics.IsGreater(firstLineV, seclineV));
                                    }
                                    else
                                    {
                                        neededForOpenGenericShape = neededForOpenGenericShape && (!Mathematics.IsLess(firstLineV, seclineV));
                                    }
                                }

                              
                                if (E2.Type == ShapeElementTypes.Line)
                                {
                                    LineElement line2 = E2;
                                    Double firstLineV = ShapeElement.ALineEquation(line2, line2.StartPoint);
                                    Double seclineV = ShapeElement.ALineEquation(line2, crossPoints[i]);

                                    if (line2.Inside == ShapeElementInsideType.RIGHT)
                                    {
                                        neededForOpenGenericShape = neededForOpenGenericShape && (!Mathematics.IsGreater(firstLineV, seclineV));
                                    }
                                    else
                                    {
                                        neededForOpenGenericShape = neededForOpenGenericShape && (!Mathematics.IsLess(firstLineV, seclineV)) ;
                                    }
                                }

                                inList[i] = neededForOpenGenericShape;
                            }
                        }
                        if (inList.Contains(true))
                        {
                            normallyClosed = false;
                        }
                        else
                        {
                            normallyClosed = true;
                        }
                    }
                    // The closing arc runs counter-clockwise around the origin from the last
                    // line's angle to the first line's, each turned by 180 degrees according to
                    // its inside side. Example: one line at 30 degrees with inside RIGHT gives
                    // fromAngle 30, and the single-element rule then sets toAngle to 210.
                    if (normallyClosed)
                    {
                        Double fromAngle;
                        Double toAngle;
                        if (E2.Inside == ShapeElementInsideType.RIGHT)
                            fromAngle = E2.Angle;
                        else
                            fromAngle = E2.Angle + 180;

                        if (E1.Inside == ShapeElementInsideType.RIGHT)
                            toAngle = E1.Angle + 180;
                        else
                            toAngle = E1.Angle;

                        if (ShapeElements.Count == 1)
                            toAngle = fromAngle + 180;

                        ArcElement arc = new ArcElement(new Complex(0, 0), Constants.ZMax / isPrimary, fromAngle, toAngle, ArcDirection.CCW);
                        ShapeElements.Add(arc);
                    }
                }
                // An appended arc is trimmed against the element before it and against the first
                // element, so it bridges the two open ends.
                if (normallyClosed)
                {
                    ZedGraph.PointPair crossPoint = new ZedGraph.PointPair();
                    crossPoint = ShapeElements[ShapeElements.Count - 2].CrossWith(ShapeElements[ShapeElements.Count - 1]);
                    if (crossPoint != null)
                    {
                        ShapeElements[ShapeElements.Count - 2].EndPoint = crossPoint.Clone();
                        ShapeElements[ShapeElements.Count - 1].StartPoint = crossPoint.Clone();
                    }
                    crossPoint = ShapeElements[ShapeElements.Count - 1].CrossWith(ShapeElements[0]);
                    if (crossPoint != null)
                    {
                        ShapeElements[ShapeElements.Count - 1].EndPoint = crossPoint.Clone();
                        ShapeElements[0].StartPoint = crossPoint.Clone();
                    }
                }
                else
                {
                    ZedGraph.PointPair crossPoint = new ZedGraph.PointPair();
                    // Otherwise the last element is joined directly to the first at their
                    // crossing. A lone element that is not a line is left as it is.
                    if (ShapeElements.Count != 1)
                    {
                        crossPoint = ShapeElements[ShapeElements.Count - 1].CrossWith(ShapeElements[0]);
                        if (crossPoint != null)
                        {
                            ShapeElements[ShapeElements.Count - 1].EndPoint = crossPoint.Clone();
                            ShapeElements[0].StartPoint = crossPoint.Clone();
                        }
                    }
                }
            }
            else
            {
                // With no enabled elements, the outline is a full circle of radius ZMax /
                // isPrimary around the origin.
                ArcElement arc = new ArcElement(new Complex(0, 0), Constants.ZMax / isPrimary, 0, 360, ArcDirection.CCW);
                ShapeElements.Add(arc);
            }

            if (ShapeElements.Count > 2)
            {
                for (int i = 0; i < ShapeElements.Count; i++)
                {
                    // With Auto-close off, a line is flagged when its trimmed start and end are in
                    // the wrong order for its inside side: the start value is above the end value
                    // for RIGHT, or below it for LEFT.
                    if (!AutoClose && ShapeElements[i].Type == ShapeElementTypes.Line)
                    {
                        LineElement element = (LineElement)ShapeElements[i];

                        Double firstLineV = ShapeElement.ALineEquation(element, element.StartPoint);
                        Double seclineV = ShapeElement.ALineEquation(element, element.EndPoint);
                        if (element.Inside == ShapeElementInsideType.RIGHT)
                        {
                            element.Error = (Mathematics.IsGreater(firstLineV, seclineV));

                        }
                        else
                        {
                            element.Error = (Mathematics.IsLess(firstLineV, seclineV));
                        }
                    }
                    // j visits every other element cyclically, but only the direct successor is
                    // judged (j - i == 1, which excludes the wrap from last to first). Neighbours
                    // that do not cross at all are both flagged.
                    for (int j = (i + 1) % ShapeElements.Count; j != i; j = (j + 1) % ShapeElements.Count)
                    {
                        List<Boolean> inList;

                        PointPairList crossPoints;
                        crossPoints = ShapeElement.Cross(this.ShapeElements[i], this.ShapeElements[j], out inList);

                        if (j - i == 1 && inList.Count == 0)
                        {
                            this.ShapeElements[i].Error = this.ShapeElements[j].Error = true;

                        }
                    }
                }



            }
            else if (ShapeElements.Count == 2 && ShapeElements[0].Type == ShapeElementTypes.Arc && ShapeElements[1].Type == ShapeElementTypes.Arc)
            {
                // For an outline of two arcs, if either arc has collapsed so that its start equals
                // its end within precision 3, both arcs are flagged.
                if (Mathematics.IsEqual(ShapeElements[0].StartPoint, ShapeElements[0].EndPoint, 3) || Mathematics.IsEqual(ShapeElements[1].StartPoint, ShapeElements[1].EndPoint, 3))
                    ShapeElements[0].Error = ShapeElements[1].Error = true;
            }
            // Graphic points are concatenated in element order, so the result traces the outline
            // from the first element to the last.
            for (int i = 0; i < ShapeElements.Count; i++)
            {
                zoneElementPoints.Add(this.ShapeElements[i].GraphicPoints);
            }
            return zoneElementPoints;
        }
        /// <summary>
        /// Both element lists are rebuilt on every call, so the outline reflects the current child
        /// blocks and their Enabled flags.
        /// </summary>
        public override void GenerateZoneGraphicPoints(double isPrimary)
        {
            this.RioShapeElements = new List<_RIOShapeElement>();
            for (Int32 m = 0; m < this.ChildBlocks.Count; m++)
            {
                this.RioShapeElements.Add(this.ChildBlocks[m] as _RIOShapeElement);
            }

            this.ShapeElements.Clear();
            for (Int32 i = 0; i < this.RioShapeElements.Count; i++)
            {
                _RIOShapeElement rioShapeElement = this.RioShapeElements[i];
                // Disabled elements and types other than Line and Arc are skipped, so they take no
                // part in trimming or closing.
                if (rioShapeElement.Enabled)
                {
                    switch (rioShapeElement.ShapeElementType)
                    {
                        case ShapeElementTypes.Line:
                            {
                                LineElement element = new LineElement__RefPoint_Angle((_RIOLineElement)rioShapeElement);

                                ShapeElements.Add(element);

                            }
                            break;
                        case ShapeElementTypes.Arc:
                            {
                                ArcElement element = new ArcElement((_RIOArcElement)rioShapeElement);

                                ShapeElements.Add(element);

                            }
                            break;
                    }
                }
            }
            Points = CrossZoneElements(isPrimary);

        }
        #endregion Methods
    }



}
