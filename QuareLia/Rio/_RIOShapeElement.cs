/*
 * Serves as the base for distance-plane shapes. It holds a reference point stored twice, as
 * resistance and reactance and as magnitude and angle, plus a coordinate-type parameter and an
 * inside-direction parameter. RefPoint reads and writes only the pair the coordinate type selects,
 * and value-change handlers on the four point parameters keep the other pair in step. Derived
 * shapes add these parameters as children, rebind them in their copy constructors and override
 * GetRio and LoadRio, whose base versions throw NotSupportedException.
 */
using System;
using System.Linq;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;
using QuareLia.DataManager;
using QuareLia.ComponentModel;
using System.Xml.Linq;

namespace QuareLia.Rio
{
    /// <summary>
    /// Base class for RIO shapes in the distance plane
    /// </summary>
    public class _RIOShapeElement : RioBlock, System.ICloneable, IDisposable
    {

        #region Constructors

        /// <summary>
        /// Creates the shared parameters but adds none of them as children, so a derived class must
        /// call AddChild for each. R, X and magnitude are unbounded in Ω, and the point angle is
        /// limited to -360..360 degrees.
        /// </summary>
        public _RIOShapeElement(bool forReport, string tagName, string name, string description, RIOBlockTypes rioBlockType)
            : base(forReport, tagName, name, description, rioBlockType, XRioVersions.Universal)
        {
            RefPointTypeParameter = new RioParameterBlock(forReport, "REFPOINT_TYPE", "Coordinate type", "Coordinate type of starting point", RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true, Arithmetic.Multipliers.NoMultiplier, "");
            (RefPointTypeParameter.Data as _Enumeration).EnumList = EnumExtentions.ToStringList(typeof(RefPointTypes), 0);
            InsideParameter = new RioParameterBlock(forReport, "INSIDE", "Inside", "Defines the direction", RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true, Arithmetic.Multipliers.NoMultiplier, "");
            (InsideParameter.Data as _Enumeration).EnumList = EnumExtentions.ToStringList(typeof(ShapeElementInsideType), 0);

            RefPointRParameter = new RioParameterBlock(forReport, "REFPOINT_R", "", "", RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true, Arithmetic.Multipliers.NoMultiplier, "Ω");
            RefPointXParameter = new RioParameterBlock(forReport, "REFPOINT_X", "", "", RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true, Arithmetic.Multipliers.NoMultiplier, "Ω");
            RefPointZParameter = new RioParameterBlock(forReport, "REFPOINT_MAG", "", "", RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true, Arithmetic.Multipliers.NoMultiplier, "Ω");
            RefPointPhiParameter = new RioParameterBlock(forReport, "REFPOINT_ANGLE", "", "", RioDataTypes.Real, -360, 360, true, Arithmetic.Multipliers.NoMultiplier, "°");

            // The defaults are set before the handlers are attached. Because the type is already
            // CARTESIAN, RefPoint = (0,0) only writes R and X and does not derive magnitude and
            // angle.
            RefPointType = RefPointTypes.CARTESIAN;
            Inside = ShapeElementInsideType.LEFT;
            RefPoint = new Complex(0, 0);

            // Changes to R and X feed the handler that refreshes magnitude and angle; changes to
            // magnitude and angle feed the one that refreshes R and X.
            RefPointRParameter.ValueChanged += new EventHandler(RefPointRXParameter_ValueChanged);
            RefPointXParameter.ValueChanged += new EventHandler(RefPointRXParameter_ValueChanged);
            RefPointZParameter.ValueChanged += new EventHandler(RefPointZPhiParameter_ValueChanged);
            RefPointPhiParameter.ValueChanged += new EventHandler(RefPointZPhiParameter_ValueChanged);

        }

        /// <summary>
        /// Only ShapeElementType is copied here; each derived copy constructor rebinds the
        /// parameter properties from its children.
        /// </summary>
        public _RIOShapeElement(_RIOShapeElement other)
            : base(other)
        {
            ShapeElementType = other.ShapeElementType;
           
        }

        ~_RIOShapeElement() { }

        #endregion

        #region Properties

        /// <summary>
        /// Coordinate type parameter of the starting point
        /// </summary>
        public RioParameterBlock RefPointTypeParameter { get; set; }

        /// <summary>
        /// Inside flag - indicates the direction
        /// </summary>
        public RioParameterBlock InsideParameter { get; set; }


        public RioParameterBlock RefPointRParameter { get; set; }
        public RioParameterBlock RefPointXParameter { get; set; }
        public RioParameterBlock RefPointZParameter { get; set; }
        public RioParameterBlock RefPointPhiParameter { get; set; }

        /// <summary>
        /// Type of the starting point
        /// </summary>
        public RefPointTypes RefPointType
        {
            get { return (RefPointTypes)(RefPointTypeParameter.Data as _Enumeration).Value; }
            set { (RefPointTypeParameter.Data as _Enumeration).Value = (int)value; }

        }

        /// <summary>
        /// Direction flag
        /// </summary>
        public ShapeElementInsideType Inside
        {
            get { return (ShapeElementInsideType)(InsideParameter.Data as _Enumeration).Value; }
            set { (InsideParameter.Data as _Enumeration).Value = (int)value; }
        }

        /// <summary>
        /// Resistance of the starting point in the impedance plane
        /// </summary>
        public double RefPointR
        {
            get { return RefPointRParameter.Data.ValueContent.Value; }
            set { RefPointRParameter.Data.ValueContent.Value = value; }
        }

        /// <summary>
        /// Reactance of the starting point in the impedance plane
        /// </summary>
        public double RefPointX
        {
            get { return RefPointXParameter.Data.ValueContent.Value; }
            set { RefPointXParameter.Data.ValueContent.Value = value; }
        }

        /// <summary>
        /// Magnitude of the starting point in the impedance plane
        /// </summary>
        public double RefPointZ
        {
            get { return RefPointZParameter.Data.ValueContent.Value; }
            set { RefPointZParameter.Data.ValueContent.Value = value; }
        }

        /// <summary>
        /// Angle of the starting point in the impedance plane
        /// </summary>
        public double RefPointPhi
        {
            get { return RefPointPhiParameter.Data.ValueContent.Value; }
            set { RefPointPhiParameter.Data.ValueContent.Value = value; }
        }

        /// <summary>
        /// Starting point in the impedance plane
        /// </summary>
        public Complex RefPoint
        {
            get
            {
                // Starting from (0,0) means a type outside the two handled cases reads as the
                // origin.
                Complex retVal = new Complex(0, 0);
                switch (RefPointType)
                {
                    case RefPointTypes.CARTESIAN:
                        retVal = new Complex(RefPointR, RefPointX);
                        break;
                    case RefPointTypes.POLAR:
                        // A polar point is built from magnitude and angle with the three-argument
                        // Complex constructor.
                        retVal = new Complex(RefPointZ, RefPointPhi, 0);
                        break;
                }
                return retVal;
            }
            set
            {
                // Only the pair chosen by the current type is written; for any other type the
                // assignment is ignored.
                switch (RefPointType)
                {
                    case RefPointTypes.CARTESIAN:
                        RefPointR = value.Real;
                        RefPointX = value.Imaginary;
                        break;
                    case RefPointTypes.POLAR:
                        RefPointZ = value.Magnitude;
                        RefPointPhi = value.Angle;
                        break;
                }
            }
        }


        /// <summary>
        /// Shape element type
        /// </summary>
        public ShapeElementTypes ShapeElementType { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// In POLAR mode a change to magnitude or angle recomputes R and X from RefPoint, which
        /// then reads the polar pair. In CARTESIAN mode it does nothing, so the polar pair is never
        /// used as the source there.
        /// </summary>
        void RefPointZPhiParameter_ValueChanged(object sender, EventArgs e)
        {
            if (RefPointType == RefPointTypes.POLAR)
            {
                // The R and X handlers are detached while R and X are written and reattached
                // afterwards, so these writes do not re-enter the sibling handler.
                RefPointRParameter.ValueChanged -= new EventHandler(RefPointRXParameter_ValueChanged);
                RefPointXParameter.ValueChanged -= new EventHandler(RefPointRXParameter_ValueChanged);
                RefPointR = RefPoint.Real;
                RefPointX = RefPoint.Imaginary;
                RefPointRParameter.ValueChanged += new EventHandler(RefPointRXParameter_ValueChanged);
                RefPointXParameter.ValueChanged += new EventHandler(RefPointRXParameter_ValueChanged);
            }
        }

        /// <summary>
        /// In CARTESIAN mode a change to R or X recomputes magnitude and angle. With X already 4,
        /// setting R to 3 gives RefPoint (3, 4) and stores magnitude 5. Setting R and then X runs
        /// this twice, the first time with the old X.
        /// </summary>
        void RefPointRXParameter_ValueChanged(object sender, EventArgs e)
        {
            if (RefPointType == RefPointTypes.CARTESIAN)
            {
                // Detaching the polar handlers around the writes keeps them from firing back into
                // R and X.
                RefPointZParameter.ValueChanged -= new EventHandler(RefPointZPhiParameter_ValueChanged);
                RefPointPhiParameter.ValueChanged -= new EventHandler(RefPointZPhiParameter_ValueChanged);
                RefPointZ = RefPoint.Magnitude;
                RefPointPhi = RefPoint.Angle;
                RefPointZParameter.ValueChanged += new EventHandler(RefPointZPhiParameter_ValueChanged);
                RefPointPhiParameter.ValueChanged += new EventHandler(RefPointZPhiParameter_ValueChanged);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the RIO for saving to file
        /// </summary>
        /// <returns></returns>
        public virtual string GetRio()
        {
            // Derived shapes must override this; calling the base version always throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Loads the RIO block from file
        /// </summary>
        /// <param name="xElement"></param>
        public virtual void LoadRio(XElement xElement)
        {
            // As with GetRio, only an override can load the text form.
            throw new NotSupportedException();
        }
        #endregion
    }
}
