/*
 * Holds a distance-zone shape made from an ordered list of line and arc elements, with invert and
 * auto-close flags, and turns it into one outline for plotting. LoadRio and AddElement fill the
 * child blocks from a SHAPE node. GenerateZoneGraphicPoints rebuilds RioShapeElements from those
 * child blocks and turns each enabled one into a geometric ShapeElement. It then calls
 * CrossZoneElements, which trims neighbouring elements at their crossing points, may close the
 * outline with a large arc around the origin, marks faulty elements and returns the joined points.
 * GetRio writes the same data back as text, and the copy constructor depends on the child
 * parameter order set in the first constructor.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using ZedGraph;

using QuareLia.DataManager;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    /// <summary>
    /// Generic shape from Rio
    /// </summary>
    public class _GenericShape : _Shape, ICloneable, IDisposable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public _GenericShape(bool forReport)
            : base(forReport, "GENERICSHAPE", "Generic Shape", "Generic shape block", RIOBlockTypes.DISTANCE_GENERICSHAPE)
        {
            ShapeType = DistanceZoneShapeTypes.Generic;

            // Invert must be added first and auto-close second, because the copy constructor reads
            // them back from ChildParameters at index 0 and 1.
            AddChild(this.InvertParameter, false);

            // The auto-close flag lives in a Boolean parameter block, and AutoClose reads and
            // writes that block's Data.Value, so the block must exist before AutoClose is assigned
            // below.
            this.AutoCloseParameter = new RioParameterBlock(forReport, "AUTOCLOSE", "Auto-close", "Auto close enabled", RioDataTypes.Boolean, -10000000000000000, 10000000000000000, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            // New shapes start with auto-close on; LoadRio or LoadParameters can later clear it.
            this.AutoClose = true;

            AddChild(this.AutoCloseParameter, false);
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        public _GenericShape(_GenericShape other)
            : base(other)
        {
            // These indexes rely on the base copy keeping ChildParameters in the order the other
            // constructor added them: invert first, auto-close second.
            this.InvertParameter = (RioParameterBlock)this.ChildParameters[0];
            this.AutoCloseParameter = (RioParameterBlock)this.ChildParameters[1];
            
            // The computed geometry starts empty and is filled only when GenerateZoneGraphicPoints
            // runs on the copy.
            this.ShapeElements = new List<ShapeElement>();
            this.RioShapeElements = new List<_RIOShapeElement>();

            for (int i = 0; i < this.ChildBlocks.Count; i++)
            {
                // A child block that is not a _RIOShapeElement becomes a null entry because of the
                // as cast.
                this.RioShapeElements.Add( this.ChildBlocks[i] as _RIOShapeElement );
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~_GenericShape()
        {
        }

        /// <summary>
        /// Auto-close parameter
        /// </summary>
        public RioParameterBlock AutoCloseParameter
        {
            get;
            set;
        }

        /// <summary>
        /// AutoClose property
        /// </summary>
        public bool AutoClose
        {
            get
            {
                // The stored object is cast straight to bool, so the parameter's value must hold a
                // boolean.
                return (bool)AutoCloseParameter.Data.Value;
            }
            set
            {
                this.AutoCloseParameter.Data.Value = value;
            }
        }

        /// <summary>
        /// Loads parameters
        /// </summary>
        /// <param name="element"></param>
        public override void LoadParameters(XElement element)
        {
            // Only the local name is matched; anything other than INVERT or AUTOCLOSE adds a
            // warning with the element's path, and loading goes on.
            switch (element.Name.LocalName)
            {
                case "INVERT":
                    this.InvertParameter.LoadXml(element);
                    break;
                case "AUTOCLOSE":
                    this.AutoCloseParameter.LoadXml(element);
                    break;
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }

        /// <summary>
        /// Clone function
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // This goes through the copy constructor, so the clone's ShapeElements stay empty
            // until it is regenerated.
            return new _GenericShape(this);
        }

        /// <summary>
        /// Cross zone elements for each other
        /// </summary>
        public override PointPairList CrossZoneElements(double isPrimary)
        {
            // ShapeElements is changed in place: end and start points move to crossing points and
            // a closing arc may be appended. The method must therefore run on a freshly built
            // list, as GenerateZoneGraphicPoints provides. The arc radius is Constants.ZMax
            // divided by isPrimary, so isPrimary 2 halves it.
            PointPairList ppl = new PointPairList();

            if (this.ShapeElements.Count >= 1)
            {
                // check if autoclosing isnt necessary
                bool FirstAndLastElementAreSameLine = false;

                // Neighbours are trimmed in pairs: for elements A, B and C it crosses A with B and
                // then B with C, moving A's end and B's start, then B's end and C's start, to the
                // point found. The wrap from the last element back to the first is handled further
                // down.
                for (int i = 0; i < this.ShapeElements.Count - 1; i++)
                {
                    int j = i + 1;

                    // find intersect point of current and next element (only line can crossing)
                    PointPair p = new PointPair();
                    p = (ShapeElements[i].CrossWith(ShapeElements[j]));

                    // if intersect point has found store that point to current and next element
                    // cross point value is start point of next element
                    if (p != null)
                    {
                        // Separate clones keep the two elements from sharing one PointPair object,
                        // so a later move of one end leaves the other alone.
                        this.ShapeElements[i].EndPoint = p.Clone();
                        this.ShapeElements[j].StartPoint = p.Clone();
                    }
                }
                
                // if first and last element are line
                if (ShapeElements[0].Type == ShapeElementTypes.Line && ShapeElements[ShapeElements.Count - 1].Type == ShapeElementTypes.Line)
                {
                    // With a single line in the list, firstLine and lastLine are the same object,
                    // and their angles always match.
                    LineElement firstLine = (LineElement)this.ShapeElements[0];
                    // With auto-close on, non-parallel end lines and more than two elements, the
                    // flag stays false and the ends are simply joined at their crossing below.
                    LineElement lastLine = (LineElement)this.ShapeElements[this.ShapeElements.Count - 1];
                    
                    // if first and last element are same line
                    if (Mathematics.IsEqual(
                            ((firstLine.Angle - lastLine.Angle) % 180),
                            0,
                            Constants.AnglePercision) ||
                            this.ShapeElements.Count <= 2) 
                    {
                        // This is reached when the end lines are parallel or when there are at
                        // most two elements. For example, angles 30 and 210 differ by 180, which
                        // is 0 mod 180. Parallel lines never meet, so the outline is closed with
                        // an arc instead.
                        FirstAndLastElementAreSameLine = true;
                    }
                    // if there is crossing point between first and last line 
                    // and that cross point is between start and endpoint of first or last line 
                    // than autocloseing is unnecesssary
                    else if(!AutoClose)
                    {
                        List<bool> AEqualToB;   // we dont need but cant use output null

                        // find cross point of last and first line
                        PointPairList cross = ShapeElement.Cross(lastLine, firstLine, out AEqualToB);
                        
                        // control all cross points
                        for (int i = 0; i < cross.Count; i++)
                        {
                            // Only crossings marked in AEqualToB are tested. Each one is kept only
                            // if it lies on the part of the first line up to its end point and on
                            // the part of the last line from its start point.
                            if (AEqualToB[i])
                            {
                                bool control = true;

                                // control if cross point is between firstLine
                                // StartPoint-----crosspoint------EndPoint
                                if (firstLine.Type == ShapeElementTypes.Line)
                                {
                                    LineElement refLine = firstLine;

                                    // Both values come from ALineEquation on the same line, so
                                    // comparing them tells which side of the end point the
                                    // crossing lies on. Which direction counts as before the end
                                    // point depends on Inside.
                                    double cp = ShapeElement.ALineEquation(refLine, cross[i]);
                                    double ep = ShapeElement.ALineEquation(refLine, refLine.EndPoint);

                                    // if line is "inside"
                                    // crosspoint is expected as lesser or equal than endpoint
                                    // control=control && (cp<=ep)
                                    if (refLine.Inside == ShapeElementInsideType.LEFT)
                                    {
                                        control = control && !Mathematics.IsGreater(
                                                        cp, 
                                                        ep,
                                                        Constants.ImpedancePrecision);
                                    }
                                    // if line is "outside"
                                    // crosspoint is expected as greater or equal than endpoint
                                    // control=control && (cp>=ep)
                                    else
                                    {
                                        control = control && !Mathematics.IsLess(
                                                        cp, 
                                                        ep,
                                                        Constants.ImpedancePrecision);
                                    }
                                }

                                // control if cross point is between lastLine
                                // StartPoint-----crosspoint------EndPoint
                                if (lastLine.Type == ShapeElementTypes.Line)
                                {
                                    LineElement refLine = lastLine;

                                    double cp = ShapeElement.ALineEquation(refLine, cross[i]);
                                    // Here the start point of the last line is compared with the
                                    // crossing, so the crossing must not lie before where the last
                                    // line begins.
                                    double sp = ShapeElement.ALineEquation(refLine, refLine.StartPoint);

                                    // if line is "inside"
                                    // startpoint is expected as lesser or equal than crosspoint
                                    // control=control && (sp<=cp)
                                    if (refLine.Inside == ShapeElementInsideType.LEFT)
                                    {
                                        control = control && !Mathematics.IsGreater(
                                                        sp, 
                                                        cp,
                                                        Constants.ImpedancePrecision);
                                    }
                                    else
                                    {
                                        control = control && !Mathematics.IsLess(
                                                        sp, 
                                                        cp,
                                                        Constants.ImpedancePrecision);
                                    }
                                }

                                // The entry is overwritten, so afterwards it is true only for
                                // crossings that lie within both line segments.
                                AEqualToB[i] = control;
                            }
                        }

                        // One usable crossing means the two end lines already meet and are joined
                        // below without an arc; none means an arc is needed.
                        if(AEqualToB.Contains(true))
                        {
                            // if autoclosing isnt necessary
                            FirstAndLastElementAreSameLine = false;
                        }
                        else
                        {
                            // if autoclosing is necessary
                            FirstAndLastElementAreSameLine = true;
                        }
                    }

                    // add a arc as last element if first and last same line or startpoint!=endpoint and autoclose selected
                    if (FirstAndLastElementAreSameLine)
                    {
                        // find angle of arc using last line angle
                        double fromAngle;
                        // The arc starts on the last line's direction, turned by 180 degrees when
                        // its inside is not LEFT, and ends on the first line's direction, turned
                        // when its inside is LEFT. For example, a last line at 75 degrees with
                        // inside LEFT starts the arc at 75.
                        if (lastLine.Inside == ShapeElementInsideType.LEFT)
                        {
                            fromAngle = lastLine.Angle;
                        }
                        else
                        {
                            fromAngle = lastLine.Angle + 180;
                        }

                        // find angle of arc using first line angle
                        double toAngle;
                        if (firstLine.Inside == ShapeElementInsideType.LEFT)
                        {
                            toAngle = firstLine.Angle + 180;
                        }
                        else
                        {
                            toAngle = firstLine.Angle;
                        }

                        // if there is only one line
                        // toangle = fromangle + 180
                        if (this.ShapeElements.Count == 1)
                        {
                            // A lone line gets a half circle: at angle 30 with inside LEFT the arc
                            // runs CCW from 30 to 210, and with inside on the other side from 210
                            // to 390.
                            toAngle = fromAngle + 180;
                        }

                        // create arc
                        ArcElement arc = new ArcElement(
                                                new Complex(0,0),
                                                Constants.ZMax / isPrimary,
                                                fromAngle,
                                                toAngle,
                                                ArcDirection.CCW);

                        // The arc becomes the last element, so the joins below use it as the new
                        // last item.
                        this.ShapeElements.Add(arc);
                    }
                }

                // The flag is only ever set inside the block for two end lines, so a shape that
                // starts or ends with an arc always takes the else branch.
                if (FirstAndLastElementAreSameLine)
                {
                    // find last crosspoint
                    PointPair p = new PointPair();
                    // There are at least two elements here because an arc was just appended. The
                    // former last element is trimmed against the arc, and then the arc against the
                    // first element.
                    p = (ShapeElements[ShapeElements.Count - 2].CrossWith(ShapeElements[ShapeElements.Count - 1]));

                    if (p != null)
                    {
                        this.ShapeElements[ShapeElements.Count - 2].EndPoint = p.Clone();
                        this.ShapeElements[ShapeElements.Count - 1].StartPoint = p.Clone();
                    }

                    // find first crosspoint
                    p = (ShapeElements[ShapeElements.Count - 1].CrossWith(ShapeElements[0]));

                    if (p != null)
                    {
                        ShapeElements[ShapeElements.Count - 1].EndPoint = p.Clone();
                        ShapeElements[0].StartPoint = p.Clone();
                    }
                }
                else
                {
                    // find last crosspoint
                    PointPair p = new PointPair();

                    // A single element with no added arc is left as it is; otherwise the last
                    // element is crossed with the first to close the loop.
                    if (ShapeElements.Count != 1)
                    {
                        p = (ShapeElements[ShapeElements.Count - 1].CrossWith(ShapeElements[0]));

                        if (p != null)
                        {
                            ShapeElements[ShapeElements.Count - 1].EndPoint = p.Clone();
                            ShapeElements[0].StartPoint = p.Clone();
                        }
                    }
                }
            }
            // if there is no shape element add arc
            else
            {
                // With no enabled elements the zone becomes a full circle of radius ZMax /
                // isPrimary around the origin.
                ArcElement a = new ArcElement(new Complex(0,0), Constants.ZMax / isPrimary, 0, 360, ArcDirection.CCW);
                this.ShapeElements.Add(a);
            }
            
            // Error marking runs only for more than two elements or for exactly two arcs; shapes
            // with one element, or with two that include a line, are never marked.
            if (this.ShapeElements.Count > 2)
            {
                for (int j = 0; j < this.ShapeElements.Count; j++)
                {
                    // check if there is line has point choose direction
                    if (!AutoClose && ShapeElements[j].Type == ShapeElementTypes.Line)
                    {
                        LineElement L = (LineElement)ShapeElements[j];
                        // With auto-close off, a line whose start lies past its end in its Inside
                        // direction is marked wrong. This result replaces any earlier Error value
                        // on that line.
                        double sp = ShapeElement.ALineEquation(L, L.StartPoint);
                        double ep = ShapeElement.ALineEquation(L, L.EndPoint);   
                    
                        // Get Error, if "inside" and Start<End => actually should be Start>End
                        //         OR  if "outside" and Start>End => actually should be Start<End
                        if (L.Inside == ShapeElementInsideType.LEFT)
                        {
                            L.Error = Mathematics.IsGreater(sp, ep, Constants.ImpedancePrecision);
                        }
                        else
                        {
                            L.Error = Mathematics.IsLess(sp, ep, Constants.ImpedancePrecision);
                        }
                    }

                    // check if all shapeelements cross for each other
                    for (int k = (j + 1)%(ShapeElements.Count); k != j; k = (k + 1)%(ShapeElements.Count))
                    {
                        // The inner loop visits every other element once, wrapping round. Only the
                        // direct successor (k equal to j + 1) is acted on, so the pair of last and
                        // first, where k wraps to 0, is not marked here.
                        PointPairList r = new PointPairList();
                        List<bool> AEqB;
                        r=ShapeElement.Cross(ShapeElements[j], ShapeElements[k], out AEqB);

                        // bitisik ise ve kesisim yoksa error var demektir
                        // if not crossing and if one close to other
                        //    this is means error
                        if((k-j==1)&&AEqB.Count==0)
                        {
                            // An adjacent pair with no crossing at all leaves a gap in the
                            // outline, so both sides are marked.
                            ShapeElements[j].Error = true;
                            ShapeElements[k].Error = true;
                        }
                    }
                }
            }
            else if(this.ShapeElements.Count == 2 && ShapeElements[0].Type == ShapeElementTypes.Arc && ShapeElements[1].Type == ShapeElementTypes.Arc)
            {
                // if element count is 2 and all elements are arc
                // error occured if second element is closing first one
                if(Mathematics.IsEqual((Complex)ShapeElements[0].StartPoint, (Complex)ShapeElements[0].EndPoint, 3) ||
                   Mathematics.IsEqual((Complex)ShapeElements[1].StartPoint, (Complex)ShapeElements[1].EndPoint, 3))
                {
                    // If either arc returns to its own start point, compared with precision
                    // argument 3, both arcs are marked.
                    ShapeElements[0].Error = true;
                    ShapeElements[1].Error = true;
                }
            }

            // point list of shape elements
            for (int i = 0; i < this.ShapeElements.Count; i++)
            {
                // Each element's GraphicPoints are appended in list order, so the result traces
                // the outline one element after another.
                ppl.Add(ShapeElements[i].GraphicPoints);
            }
            
            return ppl;
        }

        /// <summary>
        /// Generate a graphic for a shape
        /// </summary>
        public override void GenerateZoneGraphicPoints(double isPrimary)
        {
            // The list is rebuilt from ChildBlocks on every call, so elements added since the last
            // build are included.
            this.RioShapeElements = new List<_RIOShapeElement>();

            for (int i = 0; i < this.ChildBlocks.Count; i++)
            {
                this.RioShapeElements.Add(this.ChildBlocks[i] as _RIOShapeElement);
            }

            // Clearing first keeps CrossZoneElements from stacking a second closing arc when this
            // runs again.
            this.ShapeElements.Clear();

            for (int j = 0; j < this.RioShapeElements.Count; j++)
            {
                _RIOShapeElement re = this.RioShapeElements[j];

                // Disabled elements are skipped and any type other than Line or Arc is ignored.
                // Lines are built as reference-point-and-angle elements.
                if (re.Enabled)
                {
                    switch (re.ShapeElementType)
                    {
                        case ShapeElementTypes.Line:
                            LineElement rl = new LineElement__RefPoint_Angle(re as _RIOLineElement);
                            this.ShapeElements.Add(rl);
                            break;

                        case ShapeElementTypes.Arc:
                            ArcElement ra = new ArcElement(re as _RIOArcElement);
                            this.ShapeElements.Add(ra);
                            break;
                    }
                }
            }

            // Points holds the joined outline, and ShapeElements keeps the trimmed elements with
            // their Error marks.
            this.Points = CrossZoneElements(isPrimary);
        }

        /// <summary>
        /// Return Rio
        /// </summary>
        /// <returns></returns>
        public override string GetRio()
        {
            string str = "";

            // Every stored element is written, disabled ones included, followed by the two flags
            // as YES or NO, with tab indentation and CRLF line ends.
            str += "\t\t\tBEGIN SHAPE\r\n";

            foreach (_RIOShapeElement rse in RioShapeElements)
            {
                str += rse.GetRio();
            }

            str += "\t\t\t\tINVERT " + (Invert ? "YES" : "NO") + "\r\n";
            str += "\t\t\t\tAUTOCLOSE " + (AutoClose ? "YES" : "NO") + "\r\n";

            str += "\t\t\tEND SHAPE\r\n";

            return str;
        }

        /// <summary>
        /// Load shape from rio
        /// </summary>
        public override void LoadRio(XElement xElement)
        {
            try
            {
                // Only an element named SHAPE is read; any other name leaves the shape unchanged
                // and adds no warning.
                if (xElement.Name == "SHAPE")
                {
                    XElement innerNode = null;

                    innerNode = xElement.FirstNode as XElement;
                    // Each step casts with as, so the walk stops at the first child node that is
                    // not an element, such as a text or comment node.
                    while (innerNode != null)
                    {
                        switch (innerNode.Name.LocalName)
                        {
                            case "LINE":
                            case "LINEP":
                                _RIOLineElement l = new _RIOLineElement(ForReport);
                                // LINEP marks the reference point as polar and LINE as cartesian
                                // before the element reads its own content; ARC and ARCP are read
                                // the same way.
                                if (innerNode.Name.LocalName == "LINEP")
                                    l.RefPointType = RefPointTypes.POLAR;
                                else
                                    l.RefPointType = RefPointTypes.CARTESIAN;

                                l.LoadRio(innerNode);
                                this.AddElement(l);
                                break;

                            case "ARC":
                            case "ARCP":
                                _RIOArcElement a = new _RIOArcElement(ForReport);
                                a.LoadRio(innerNode);
                                this.AddElement(a);
                                break;

                            case "INVERT":
                                // Only the exact text YES or 1 gives true; anything else,
                                // including lower-case yes, gives false.
                                Invert = (innerNode.Value == "YES") ? true : (innerNode.Value == "1");
                                break;
                            case "AUTOCLOSE":
                                AutoClose = (innerNode.Value == "YES") ? true : (innerNode.Value == "1");
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, innerNode.Name.LocalName, Utilities.GetPath(innerNode, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }

                        innerNode = innerNode.NextNode as XElement;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends the walk and is logged as an error; elements added before it
                // stay in the shape.
                ErrorWarnings.Add(new ErrorWarning("Invalid element at {0}", " Exception:" + e.Message, "", "", ErrorWarningTypes.Error));
            }
        }
    }
}
