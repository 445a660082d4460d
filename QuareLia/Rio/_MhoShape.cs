/*
 * Describes a mho distance zone: a circle given by a characteristic angle, a forward reach and a
 * backward offset. Each of these is held in a parameter block whose value the matching property
 * reads and writes. LoadRio or LoadParameters fill the values, GenerateZoneGraphicPoints turns
 * them into a single full-circle arc, and CrossZoneElements returns that arc's points for
 * plotting. GetRio writes the values back as a MHOSHAPE text block.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

using ZedGraph;

using QuareLia.DataManager;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    /// <summary>
    /// Mho shape from Rio
    /// </summary>
    public class _MhoShape : _Shape, ICloneable, IDisposable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public _MhoShape(bool forReport)
            : base(forReport, "MHOSHAPE", "Mho Shape", "Mho shape block", RIOBlockTypes.DISTANCE_MHOSHAPE)
        {
            ShapeType = DistanceZoneShapeTypes.Mho;

            // Angle is limited to -360..360 and given in degrees; reach and offset are given in
            // ohms.
            this.AngleParameter = new RioParameterBlock(forReport, "ANGLE", "Angle", "Angle", RioDataTypes.Real, -360, 360, true, Multipliers.NoMultiplier, "°", 2, 4, XRioVersions.Universal);
            this.ReachParameter = new RioParameterBlock(forReport, "REACH", "Forw. reach", "Reach in forward direction", RioDataTypes.Real, -10000000000000000, 10000000000000000, true, Multipliers.NoMultiplier, "Ω", 2, 4, XRioVersions.Universal);
            this.OffsetParameter = new RioParameterBlock(forReport, "OFFSET", "Offset", "Offset in backward direction", RioDataTypes.Real, -10000000000000000, 10000000000000000, true, Multipliers.NoMultiplier, "Ω", 2, 4, XRioVersions.Universal);

            // The defaults give a circle through the origin: reach 1 and offset 0 at 75 degrees.
            this.Reach = 1;
            this.Offset = 0;
            this.Angle = 75;

            // The copy constructor reads these back by index, so the order angle, reach, offset,
            // invert must stay.
            AddChild(this.AngleParameter, false);
            AddChild(this.ReachParameter, false);
            AddChild(this.OffsetParameter, false);
            AddChild(this.InvertParameter, false);
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        public _MhoShape(_MhoShape other)
            : base(other)
        {
            // These indexes follow the AddChild order of the other constructor.
            this.AngleParameter = (RioParameterBlock)this.ChildParameters[0];
            this.ReachParameter = (RioParameterBlock)this.ChildParameters[1];
            this.OffsetParameter = (RioParameterBlock)this.ChildParameters[2];
            this.InvertParameter = (RioParameterBlock)this.ChildParameters[3];
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~_MhoShape()
        {
        }

        /// <summary>
        /// Angle parameter
        /// </summary>
        public RioParameterBlock AngleParameter
        {
            get;
            set;
        }

        /// <summary>
        /// Reach parameter
        /// </summary>
        public RioParameterBlock ReachParameter
        {
            get;
            set;
        }

        /// <summary>
        /// Offset parameter
        /// </summary>
        public RioParameterBlock OffsetParameter
        {
            get;
            set;
        }

        /// <summary>
        /// Angle
        /// </summary>
        public double Angle
        {
            get
            {
                // The value is read through ValueContent as a double; Reach and Offset below work
                // the same way on their own blocks.
                return AngleParameter.Data.ValueContent.Value;
            }
            set
            {
                this.AngleParameter.Data.ValueContent.Value = value;
            }
        }

        /// <summary>
        /// Reach
        /// </summary>
        public double Reach
        {
            get
            {
                return ReachParameter.Data.ValueContent.Value;
            }
            set
            {
                this.ReachParameter.Data.ValueContent.Value = value;
            }
        }

        /// <summary>
        /// Offset
        /// </summary>
        public double Offset
        {
            get
            {
                return OffsetParameter.Data.ValueContent.Value;
            }
            set
            {
                this.OffsetParameter.Data.ValueContent.Value = value;
            }
        }

        /// <summary>
        /// Shape elements
        /// </summary>
        public override PointPairList Points
        {
            get
            {
                // Only the getter is overridden, and it returns the base value unchanged.
                return base.Points;
            }
        }

        /// <summary>
        /// Loads parameters
        /// </summary>
        /// <param name="element"></param>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                // AUTOCLOSE is accepted and ignored, so it raises no unknown-element warning; the
                // full circle needs no closing.
                case "AUTOCLOSE":
                    break;
                case "ANGLE":
                    this.AngleParameter.LoadXml(element);
                    break;
                case "REACH":
                    this.ReachParameter.LoadXml(element);
                    break;
                case "OFFSET":
                    this.OffsetParameter.LoadXml(element);
                    break;
                case "INVERT":
                    this.InvertParameter.LoadXml(element);
                    break;
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }

        /// <summary>
        /// Return Rio
        /// </summary>
        /// <returns></returns>
        public override string GetRio()
        {
            string r = "";

            // Only the four values are written, with no shape elements, since the circle is
            // rebuilt from them.
            r += "\t\t\tBEGIN MHOSHAPE\r\n";

            // The numbers use the invariant culture's ToString, so the decimal separator is always
            // a dot.
            r += "\t\t\t\tANGLE " + Angle.ToString(CultureInfo.InvariantCulture) + "\r\n";
            r += "\t\t\t\tREACH " + Reach.ToString(CultureInfo.InvariantCulture) + "\r\n";
            r += "\t\t\t\tOFFSET " + Offset.ToString(CultureInfo.InvariantCulture) + "\r\n";
            r += "\t\t\t\tINVERT " + (Invert ? "YES" : "NO") + "\r\n";

            r += "\t\t\tEND MHOSHAPE\r\n";

            return r;
        }

        /// <summary>
        /// Load Rio
        /// </summary>
        /// <param name="xElement"></param>
        public override void LoadRio(XElement xElement)
        {
            try
            {
                // Only an element named MHOSHAPE is read; any other name leaves the values
                // unchanged and adds no warning.
                if (xElement.Name == "MHOSHAPE")
                {
                    XElement innerNode = null;

                    innerNode = xElement.FirstNode as XElement;
                    while (innerNode != null)
                    {
                        switch (innerNode.Name.LocalName)
                        {
                            case "ANGLE":
                                // ParseDouble is given TagName and ErrorWarnings so that it can
                                // report parse problems there.
                                Angle = Utilities.ParseDouble(innerNode, TagName, ErrorWarnings);
                                break;
                            case "REACH":
                                Reach = Utilities.ParseDouble(innerNode, TagName, ErrorWarnings);
                                break;
                            case "OFFSET":
                                Offset = Utilities.ParseDouble(innerNode, TagName, ErrorWarnings);
                                break;
                            case "INVERT":
                                // Unlike the generic shape, YES is matched in any letter case; 1
                                // also counts as true.
                                Invert = string.Equals(innerNode.Value, "YES", StringComparison.OrdinalIgnoreCase) ? true : (innerNode.Value == "1");
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, innerNode.Name.LocalName, Utilities.GetPath(innerNode, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }

                        // The walk stops at the first child node that is not an element, because
                        // of the as cast.
                        innerNode = innerNode.NextNode as XElement;
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends the walk; values set before it are kept and the message is
                // logged as an error.
                ErrorWarnings.Add(new ErrorWarning("Invalid element at {0}", " Exception:" + e.Message, "", "", ErrorWarningTypes.Error));
            }
        }

        /// <summary>
        /// Cross zone elements for each other
        /// </summary>
        public override PointPairList CrossZoneElements(double isPrimary)
        {
            // This expects GenerateZoneGraphicPoints to have put the circle into ShapeElements;
            // with an empty list the access at index 0 throws.
            return new PointPairList()
            {
                        this.ShapeElements[0].GraphicPoints,
            };
        }

        /// <summary>
        /// Generate a graphic for a shape
        /// </summary>
        public override void GenerateZoneGraphicPoints(double isPrimary)
        {
            // Clearing first means each call leaves exactly one arc in the list.
            ShapeElements.Clear();

            // Angle is held in degrees and converted to radians for Math.Cos and Math.Sin.
            double angleAsRad = Angle * Math.PI / 180;
            // The circle's diameter runs along the angle from -Offset to Reach: the radius is half
            // their sum and the centre sits at the midpoint. For example, reach 10, offset 2 and
            // angle 90 give radius 6 and centre (0, 4), so the circle spans from 2 Ω backward to
            // 10 Ω forward.
            double R = (Reach + Offset) / 2;
            double X = (Reach - Offset) / 2 * Math.Cos(angleAsRad);
            double Y = (Reach - Offset) / 2 * Math.Sin(angleAsRad);

            // From 0 to 360 degrees counter-clockwise, the arc draws the whole circle around the
            // computed centre.
            ArcElement arc = new ArcElement()
            {
                Direction = ArcDirection.CCW,
                RefPoint = new Complex(X, Y),
                Radius = R,
                FromAngle = 0,
                ToAngle = 360,
            };

            ShapeElements.Add(arc);

            Points = CrossZoneElements(isPrimary);
        }

        /// <summary>
        /// Clone function
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new _MhoShape(this);
        }
    }
}
