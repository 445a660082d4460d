/*
 * Models a straight line in the distance plane as a reference point, an angle and an inside
 * direction, built on the shared point parameters of the shape base class. The building
 * constructors rename those inherited parameters, create the angle parameter and add all seven as
 * children in one fixed order. The copy constructor relies on that order when it rebinds them by
 * index. LoadParameters reads the XML parameter form, while GetRio and LoadRio write and read the
 * one-line LINE or LINEP text form.
 */
using System;
using QuareLia.Rio.ObjectModel;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using System.Xml.Linq;
using System.Globalization;

namespace QuareLia.Rio
{
    public class _RIOLineElement : _RIOShapeElement, System.ICloneable, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Builds a line at the origin with angle 0; the base constructor has already set the point
        /// type to CARTESIAN, the point to (0,0) and inside to LEFT. Here the angle is limited to
        /// -360..360 with a degree unit.
        /// </summary>
        public _RIOLineElement(bool forReport)
            : base(forReport, "LINE", "Line", "Generic line element", RIOBlockTypes.DISTANCE_LINE)
        {
            InitBaseParameters();
            AngleParameter = new RioParameterBlock(forReport, "ANGLE", "Angle", "Angle", RioDataTypes.Real, -360, 360, true, Arithmetic.Multipliers.NoMultiplier, "°");

            Angle = 0;

            ShapeElementType = ShapeElementTypes.Line;

            // Children go in the order type, R, X, magnitude, point angle, line angle, inside. The
            // copy constructor reads them back at indexes 0 to 6, so this order and the one in the
            // other constructor must stay identical.
            AddChild(RefPointTypeParameter);
            AddChild(RefPointRParameter);
            AddChild(RefPointXParameter);
            AddChild(RefPointZParameter);
            AddChild(RefPointPhiParameter);
            AddChild(AngleParameter);
            AddChild(InsideParameter);            
        }

        /// <summary>
        /// Each parameter property is rebound to the child at the index the building constructors
        /// used; a reordered AddChild sequence would bind the wrong parameter or fail the cast.
        /// </summary>
        public _RIOLineElement(_RIOLineElement other)
            : base(other)
        {
            RefPointTypeParameter = (RioParameterBlock)ChildParameters[0];
            RefPointRParameter = (RioParameterBlock)ChildParameters[1];
            RefPointXParameter = (RioParameterBlock)ChildParameters[2];
            RefPointZParameter = (RioParameterBlock)ChildParameters[3];
            RefPointPhiParameter = (RioParameterBlock)ChildParameters[4];
            AngleParameter = (RioParameterBlock)ChildParameters[5];
            InsideParameter = (RioParameterBlock)ChildParameters[6];

            // This must come after the rebinding because the Angle setter writes through
            // AngleParameter.
            Angle = other.Angle;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="forReport"></param>
        /// <param name="refPoint"></param>
        /// <param name="angle"></param>
        public _RIOLineElement(bool forReport, Complex refPoint, double angle)
            : base(forReport, "LINE", "Line", "Generic line element", RIOBlockTypes.DISTANCE_LINE)
        {
            // In this constructor the angle is unbounded and has no unit.
            InitBaseParameters();
            AngleParameter = new RioParameterBlock(forReport, "ANGLE", "Angle", "Angle", RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true, Arithmetic.Multipliers.NoMultiplier, "");

            // The point type is still CARTESIAN from the base constructor, so the setter stores
            // the real part in R and the imaginary part in X.
            RefPoint = refPoint;
            Angle = angle;

            AddChild(RefPointTypeParameter);
            AddChild(RefPointRParameter);
            AddChild(RefPointXParameter);
            AddChild(RefPointZParameter);
            AddChild(RefPointPhiParameter);
            AddChild(AngleParameter);
            AddChild(InsideParameter);
        }

        ~_RIOLineElement() { }
        #endregion

        #region Properties

        public RioParameterBlock AngleParameter { get; set; }

        #endregion

        #region Methods

        public double Angle
        {
            get { return AngleParameter.Data.ValueContent.Value; }
            set { AngleParameter.Data.ValueContent.Value = value; }
        }

        /// <summary>
        /// Each known tag is passed to its own parameter; an unknown tag only adds a warning with
        /// its XML path.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "REFPOINT_TYPE":
                    RefPointTypeParameter.LoadXml(element);
                    break;
                case "REFPOINT_R":
                    RefPointRParameter.LoadXml(element);
                    break;
                case "REFPOINT_X":
                    RefPointXParameter.LoadXml(element);
                    break;
                case "REFPOINT_MAG":
                    RefPointZParameter.LoadXml(element);
                    break;
                case "REFPOINT_ANGLE":
                    RefPointPhiParameter.LoadXml(element);
                    break;
                case "ANGLE":
                    AngleParameter.LoadXml(element);
                    break;
                case "INSIDE":
                    InsideParameter.LoadXml(element);
                    break;
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }

        }


        public override object Clone()
        {
            return new _RIOLineElement(this);
        }

        /// <summary>
        /// Gets the RIO for saving to file
        /// </summary>
        /// <returns></returns>
        public override string GetRio()
        {
            string retVal = "";
            if (!Enabled)
                return retVal;
            // Values use the invariant culture's ToString, and each line is indented by four tabs
            // and ends with CRLF. The inside value is written by its enum name.
            if (RefPointType == RefPointTypes.CARTESIAN)
                retVal += "\t\t\t\tLINE " + RefPoint.Real.ToString(CultureInfo.InvariantCulture) + ", " + RefPoint.Imaginary.ToString(CultureInfo.InvariantCulture) + ", " + Angle.ToString(CultureInfo.InvariantCulture) + ", "+Inside.ToString()+"\r\n";
            else
                retVal += "\t\t\t\tLINEP " + RefPoint.Magnitude.ToString(CultureInfo.InvariantCulture) + ", " + RefPoint.Angle.ToString(CultureInfo.InvariantCulture) + ", " + Angle.ToString(CultureInfo.InvariantCulture) + ", " + Inside.ToString() + "\r\n";

            return retVal;
        }


        public override void LoadRio(XElement xElement)
        {
            try
            {
                if (xElement.Name == "LINE")
                {
                    // Commas and spaces both separate tokens and empty entries are dropped, so
                    // "1.5, 2, 75, LEFT" gives four tokens: R, X, line angle and inside.
                    string[] value = xElement.Value.Split(new Char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // Loading leaves RefPointType unchanged, so the RefPoint setter stores this
                    // point in whichever coordinate pair the current type selects.
                    RefPoint = new Complex(Utilities.ParseDouble(value[0], "R", TagName + "/LINE", Utilities.GetPath(xElement, "/",false), ErrorWarnings),
                                                                            Utilities.ParseDouble(value[1], "X", TagName + "/LINE", Utilities.GetPath(xElement, "/", false), ErrorWarnings));
                    Angle = Utilities.ParseDouble(value[2], "Angle", TagName + "/LINE", Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                    // Only exactly four tokens set inside from the text, after surrounding double
                    // quotes are stripped, so "\"LEFT\"" parses as LEFT. Three, five or more
                    // tokens fall back to LEFT, and a name outside the enum makes Enum.Parse
                    // throw.
                    if (value.Length == 4)
                        Inside = (ShapeElementInsideType)Enum.Parse(typeof(ShapeElementInsideType), value[3].Trim(new char[] { '\"' }));
                    else
                        Inside = ShapeElementInsideType.LEFT;
                }
                else if (xElement.Name == "LINEP")
                {
                    string[] value = xElement.Value.Split(new Char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // Magnitude and angle go through the three-argument Complex constructor, the
                    // same form the RefPoint getter uses for polar points.
                    RefPoint = new Complex(Utilities.ParseDouble(value[0], "Mag.", TagName + "/LINEP", Utilities.GetPath(xElement, "/", false), ErrorWarnings),
                                                            Utilities.ParseDouble(value[1], "Ang.", TagName + "/LINEP", Utilities.GetPath(xElement, "/", false), ErrorWarnings), 0);
                    Angle = Utilities.ParseDouble(value[2], "Angle", TagName + "/LINEP", Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                    if (value.Length == 4)
                        Inside = (ShapeElementInsideType)Enum.Parse(typeof(ShapeElementInsideType), value[3].Trim(new char[] { '\"' }));
                    else
                        Inside = ShapeElementInsideType.LEFT;
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                    return;
                }

            }
            catch (Exception ex)
            {
                // Fewer than three tokens, a failed enum parse and any other exception all end
                // here as one error entry with the exception message. Values assigned before the
                // failure stay assigned.
                ErrorWarnings.Add(new ErrorWarning("Invalid element at {0}", " Exception:" + ex.Message, "", "", ErrorWarningTypes.Error));
            }
        }

        /// <summary>
        /// Called before the children are added in both building constructors.
        /// </summary>
        private void InitBaseParameters()
        {
            RefPointRParameter.Name = "Start point R";
            RefPointXParameter.Name = "Start point X";
            RefPointZParameter.Name = "Start point mag.";
            RefPointPhiParameter.Name = "Start point angle";

            RefPointRParameter.Description = "Resistance R of starting point";
            RefPointXParameter.Description = "Reactance X of starting point";
            RefPointZParameter.Description = "Magnitude Z of starting point";
            RefPointPhiParameter.Description = "Phase angle of starting point";

        }
        #endregion
    }
}
