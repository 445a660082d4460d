/*
 * Models one arc of a zone shape as a block whose values live in child parameter blocks. The
 * blocks hold a center point and inside side inherited from the base shape element, plus a radius,
 * start and end angles and a direction. The typed properties read and write those blocks directly,
 * so XML loading, RIO text parsing and RIO text output all act on the same stored values.
 * LoadParameters fills blocks from named XML elements, LoadRio parses an ARC or ARCP line, and
 * GetRio writes the matching line back. The copy constructor depends on the child order fixed by
 * the main constructor.
 */
using System;
using System.Globalization;

using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;

using System.Xml.Linq;

using ZedGraph;
using QuareLia.ComponentModel;

namespace QuareLia.Rio
{
    public class _RIOArcElement : _RIOShapeElement, ICloneable, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Builds the blocks, sets a default arc of radius 1 from 260° to 300° counter-clockwise,
        /// and adds ten blocks as children. forReport is passed to every block.
        /// </summary>
        public _RIOArcElement(Boolean forReport)
            : base(forReport, "ARC", "Arc", "Generic arc element", RIOBlockTypes.DISTANCE_ARC)
        {
            InitBaseParameters();

            // Radius ranges from 0 up to Constants.RioInfinity. Both angle blocks below accept
            // -360 to 360 degrees, so negative angles are allowed.
            RadiusParameter = new RioParameterBlock(forReport, "RADIUS", "Radius", "Radius of the arc", RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "Ω");
            StartAngleParameter = new RioParameterBlock(forReport, "STARTANGLE", "Start Angle", "Start angle of the arc", RioDataTypes.Real, -360, 360, true, Multipliers.NoMultiplier, "°");
            EndAngleParameter = new RioParameterBlock(forReport, "ENDANGLE", "End Angle", "End angle of the arc", RioDataTypes.Real, -360, 360, true, Multipliers.NoMultiplier, "°");
            // The choices of this enumeration block are the names of ArcDirection, set on the next
            // line through a cast of its data to _Enumeration.
            DirectionParameter = new RioParameterBlock(forReport, "DIR", "Direction", "Direction of the arc", RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true);
            ((_Enumeration)DirectionParameter.Data).EnumList = EnumExtentions.ToStringList(typeof(ArcDirection), 0);

            // These defaults go through the properties into the blocks just created, so the blocks
            // must exist before this point.
            Radius = 1;
            StartAngle = 260;
            EndAngle = 300;
            Direction = ArcDirection.CCW;
            ShapeElementType = ShapeElementTypes.Arc;

            // The order of these AddChild calls is the layout the copy constructor reads back by
            // index 0 to 9. Inserting, removing or reordering a call here needs the same change
            // there.
            AddChild(RefPointTypeParameter);
            AddChild(RefPointRParameter);
            AddChild(RefPointXParameter);
            AddChild(RefPointZParameter);
            AddChild(RefPointPhiParameter);
            AddChild(RadiusParameter);
            AddChild(StartAngleParameter);
            AddChild(EndAngleParameter);
            AddChild(DirectionParameter);
            AddChild(InsideParameter);

        }

        /// <summary>
        /// After base(other), each typed property is rebound to the block at its fixed position in
        /// ChildParameters. For example, index 5 must be the radius block, as added in the main
        /// constructor.
        /// </summary>
        public _RIOArcElement(_RIOArcElement other)
            : base(other)
        {
            RefPointTypeParameter = (RioParameterBlock)ChildParameters[0];
            RefPointRParameter = (RioParameterBlock)ChildParameters[1];
            RefPointXParameter = (RioParameterBlock)ChildParameters[2];
            RefPointZParameter = (RioParameterBlock)ChildParameters[3];
            RefPointPhiParameter = (RioParameterBlock)ChildParameters[4];
            RadiusParameter = (RioParameterBlock)ChildParameters[5];
            StartAngleParameter = (RioParameterBlock)ChildParameters[6];
            EndAngleParameter = (RioParameterBlock)ChildParameters[7];
            DirectionParameter = (RioParameterBlock)ChildParameters[8];
            InsideParameter = (RioParameterBlock)ChildParameters[9];

        }

        ~_RIOArcElement()
        {
        }

        #endregion

        #region Items


        public RioParameterBlock RadiusParameter { get; set; }
        public RioParameterBlock StartAngleParameter { get; set; }
        public RioParameterBlock EndAngleParameter { get; set; }
        public RioParameterBlock DirectionParameter { get; set; }


        /// <summary>
        /// Radius, StartAngle and EndAngle keep no field of their own. Each reads and writes the
        /// Value of its parameter block, so a change made through the block, such as an XML load,
        /// shows up here at once.
        /// </summary>
        public double Radius
        {
            get
            {
                return RadiusParameter.Data.ValueContent.Value;
            }
            set
            {
                RadiusParameter.Data.ValueContent.Value = value;
            }
        }

        public double StartAngle
        {
            get
            {
                return StartAngleParameter.Data.ValueContent.Value;
            }
            set
            {
                StartAngleParameter.Data.ValueContent.Value = value;
            }
        }
        public double EndAngle
        {
            get
            {
                return EndAngleParameter.Data.ValueContent.Value;
            }
            set
            {
                EndAngleParameter.Data.ValueContent.Value = value;
            }
        }
        /// <summary>
        /// The value is stored as the enumeration block's integer Value. The getter casts it to int
        /// and then to ArcDirection, and the setter stores the enum's integer.
        /// </summary>
        public ArcDirection Direction
        {
            get
            {
                return (ArcDirection)(int)((_Enumeration)DirectionParameter.Data).Value;
            }
            set
            {
                ((_Enumeration)DirectionParameter.Data).Value = (int)value;
            }
        }


        #endregion

        /// <summary>
        /// Hands one XML element to the parameter block chosen by its local name; REFPOINT_MAG and
        /// REFPOINT_ANGLE feed the magnitude and angle blocks. Any other name adds a warning with
        /// the tag name and element path, and loading goes on.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            double r = Math.Round(RefPoint.Real, 4);
            double x = Math.Round(RefPoint.Imaginary, 4);
            double z = Math.Round(RefPoint.Magnitude, 4);
            double phi = Math.Round(RefPoint.Angle);
            switch (element.Name.LocalName)
            {
                case "REFPOINT_TYPE": RefPointTypeParameter.LoadXml(element); break;
                case "REFPOINT_R": RefPointRParameter.LoadXml(element); break;
                case "REFPOINT_X": RefPointXParameter.LoadXml(element); break;
                case "REFPOINT_MAG": RefPointZParameter.LoadXml(element); break;
                case "REFPOINT_ANGLE": RefPointPhiParameter.LoadXml(element); break;
                case "RADIUS": RadiusParameter.LoadXml(element); break;
                case "STARTANGLE": StartAngleParameter.LoadXml(element); break;
                case "ENDANGLE": EndAngleParameter.LoadXml(element); break;
                case "DIR": DirectionParameter.LoadXml(element); break;
                case "INSIDE": InsideParameter.LoadXml(element); break;
                default: ErrorWarnings.Add(new DataManager.ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning)); break;
            }
        }

        public override Object Clone()
        {
            return new _RIOArcElement(this);
        }

        /// <summary>
        /// Writes one RIO line indented by four tabs and ended by CRLF, or an empty string when
        /// disabled. The invariant culture keeps a point as decimal separator in any locale.
        /// Example: a Cartesian arc at 1+2j, radius 1, 260° to 300°, CCW, inside LEFT gives "ARC 1,
        /// 2, 1, 260, 300, CCW, LEFT".
        /// </summary>
        public override string GetRio()
        {
            string tmp = "";

            if (!Enabled) return tmp;

            switch (RefPointType)
            {
                case RefPointTypes.CARTESIAN:
                    tmp += "\t\t\t\tARC " + RefPoint.Real.ToString(CultureInfo.InvariantCulture) + ", " + RefPoint.Imaginary.ToString(CultureInfo.InvariantCulture) + ", " + Radius.ToString(CultureInfo.InvariantCulture) + ", " + StartAngle.ToString(CultureInfo.InvariantCulture) + ", " + EndAngle.ToString(CultureInfo.InvariantCulture) + ", " + Direction.ToString() + ", " + Inside.ToString() + "\r\n";
                    break;
                default:
                    tmp += "\t\t\t\tARCP " + RefPoint.Magnitude.ToString(CultureInfo.InvariantCulture) + ", " + RefPoint.Angle.ToString(CultureInfo.InvariantCulture) + ", " + Radius.ToString(CultureInfo.InvariantCulture) + ", " + StartAngle.ToString(CultureInfo.InvariantCulture) + ", " + EndAngle.ToString(CultureInfo.InvariantCulture) + ", " + Direction.ToString() + ", " + Inside.ToString() + "\r\n";
                    break;
            }

            return tmp;
        }

        /// <summary>
        /// Reverses GetRio: the element name picks Cartesian (ARC) or polar (ARCP, also read as
        /// PARC). Matching uses the full XName, so an element in an XML namespace gets the
        /// unknown-element warning.
        /// </summary>
        public override void LoadRio(XElement xElement)
        {
            try
            {
                switch (xElement.Name.ToString())
                {
                    case "ARC":
                        RefPointType = RefPointTypes.CARTESIAN;

                        // Splitting on commas and spaces with empty entries dropped turns "1, 2,
                        // 1, 260, 300, CCW, LEFT" into seven fields at indexes 0 to 6.
                        string[] cs = xElement.Value.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        RefPoint = new Complex(Utilities.ParseDouble(cs[0], "R", TagName + "/ARC",
                                                                        Utilities.GetPath(xElement, "/", false), ErrorWarnings),
                                                Utilities.ParseDouble(cs[1], "X", TagName + "/ARC",
                                                                        Utilities.GetPath(xElement, "/", false), ErrorWarnings));
                        Radius = Utilities.ParseDouble(cs[2], "Radius", TagName + "/ARC",
                                                                        Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                        StartAngle = Utilities.ParseDouble(cs[3], "StartAngle", TagName + "/ARC",
                                                                        Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                        EndAngle = Utilities.ParseDouble(cs[4], "EndAngle", TagName + "/ARC",
                                                                        Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                        // Enum.Parse is case-sensitive here. Unlike the polar branch, quotes
                        // around the inside field are not stripped, so a quoted value throws.
                        Direction = (ArcDirection)Enum.Parse(typeof(ArcDirection), cs[5]);
                        Inside = (ShapeElementInsideType)Enum.Parse(typeof(ShapeElementInsideType), cs[6]);
                        break;
                    case "PARC":
                    case "ARCP":
                        RefPointType = RefPointTypes.POLAR;

                        string[] mag = xElement.Value.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        // In polar form the first two fields are magnitude and angle, passed with
                        // a third argument 0 to the Complex constructor.
                        RefPoint = new Complex(Utilities.ParseDouble(mag[0], "Mag.", TagName + "/ARCP",
                                                                           Utilities.GetPath(xElement, "/", false), ErrorWarnings),
                                                Utilities.ParseDouble(mag[1], "Ang.", TagName + "/ARCP",
                                                                           Utilities.GetPath(xElement, "/", false), ErrorWarnings), 0);
                        Radius = Utilities.ParseDouble(mag[2], "Radius", TagName + "/ARCP",
                                                                Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                        StartAngle = Utilities.ParseDouble(mag[3], "StartAngle", TagName + "/ARCP",
                                                                            Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                        EndAngle = Utilities.ParseDouble(mag[4], "EndAngle", TagName + "/ARCP",
                                                                            Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                        Direction = (ArcDirection)Enum.Parse(typeof(ArcDirection), mag[5]);
                        // Double quotes around the inside value are trimmed, so both LEFT and
                        // "LEFT" parse.
                        Inside = (ShapeElementInsideType)Enum.Parse(typeof(ShapeElementInsideType), mag[6].Trim(new char[] { '"' }));

                        break;
                    default: ErrorWarnings.Add(new DataManager.ErrorWarning("Unknown element", TagName, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning)); break;
                }

            }
            catch (Exception ex)
            {
                // Fewer than seven fields or an unknown enum name throws and is recorded as one
                // Error with the exception message. Values assigned earlier in the branch stay
                // set, so the arc can be left partly loaded.
                ErrorWarnings.Add(new DataManager.ErrorWarning("Invalid element at {0}", " Exception:" + ex.Message, "", "", ErrorWarningTypes.Error));
            }
        }

        #region Make RioParameters Common to All Shapes

        /// <summary>
        /// Changes only the display names and descriptions of the four inherited coordinate blocks
        /// to center-point wording. Their values and limits stay as the base class set them.
        /// </summary>
        void InitBaseParameters()
        {
            RefPointRParameter.Name = "Center point R";
            RefPointXParameter.Name = "Center point X";
            RefPointZParameter.Name = "Center point mag.";
            RefPointPhiParameter.Name = "Center point angle";

            RefPointRParameter.Description = "Resistance R of center point";
            RefPointXParameter.Description = "Reactance X of center point";
            RefPointZParameter.Description = "Magnitude Z of center point";
            RefPointPhiParameter.Description = "Phase angle of center point";

        }

        #endregion


    }
} // Namespace
