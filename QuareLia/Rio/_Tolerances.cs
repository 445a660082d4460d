/*
 * Holds five default test tolerances for the distance plane: absolute time above and below,
 * relative time, relative impedance and absolute impedance, each in its own child parameter block.
 * A change to any of the five parameters goes through one private handler to the public
 * ValueChanged event, so listeners get the same event whichever value changed. The copy
 * constructor rebinds the parameters by child index and subscribes again, and Dispose removes
 * those subscriptions before the base cleanup.
 */
using System;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;
using System.Xml.Linq;
using QuareLia.DataManager;

namespace QuareLia.Rio
{
    /// <summary>
    /// Default tolerances
    /// </summary>
    public class _Tolerances : RioBlock, System.ICloneable, IDisposable
    {
        #region Events

        /// <summary>
        /// Event that is fired when a tolerance value is changed
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Raises ValueChanged with this object as sender and empty arguments; with no subscribers
        /// it does nothing.
        /// </summary>
        public void OnValueChange()
        {
            if (ValueChanged != null)
                ValueChanged(this, new EventArgs());
        }

        #endregion

        #region Constructors

        /// <summary>
        /// All five parameters have a lower bound of 0 and RioInfinity as upper bound.
        /// </summary>
        public _Tolerances(bool forReport)
            : base(forReport, "TOLERANCES", "Tolerances", "Default Tolerances", RIOBlockTypes.DISTANCE_TOLERANCES,XRioVersions.Universal)
        {

            TolTAbsolutePlusParameter = new RioParameterBlock(forReport, "TTOLPLUS", "Tol. T abs. +", "Time tolerance in positive direction", RioDataTypes.Real, 0, Constants.RioInfinity, true, Arithmetic.Multipliers.Mili, "s");
            TolTAbsoluteMinusParameter = new RioParameterBlock(forReport, "TTOLMINUS", "Tol. T abs. -", "Time tolerance in negative direction", RioDataTypes.Real, 0, Constants.RioInfinity, true, Arithmetic.Multipliers.Mili, "s");
            TolTRelativeParameter = new RioParameterBlock(forReport, "TTOLREL", "Tol. T rel.", "Relative time tolerance", RioDataTypes.Real, 0, Constants.RioInfinity, true, Arithmetic.Multipliers.NoMultiplier, "%", 2, 0, XRioVersions.Universal);
            TolZRelativeParameter = new RioParameterBlock(forReport, "ZTOLREL", "Tol. Z rel.", "Relative impedance tolerance", RioDataTypes.Real, 0, Constants.RioInfinity, true, Arithmetic.Multipliers.NoMultiplier, "%", 2, 0, XRioVersions.Universal);
            TolZAbsoluteParameter = new RioParameterBlock(forReport, "ZTOLABS", "Tol Z abs.", "Absolute impedance tolerance", RioDataTypes.Real, 0, Constants.RioInfinity, true, Arithmetic.Multipliers.Mili, "Ω");

            // The handlers are attached before the defaults are assigned, so those assignments
            // pass through OnValueChange. Nothing outside can have subscribed during construction,
            // so no listener sees them.
            TolTAbsolutePlusParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
            TolTAbsoluteMinusParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
            TolTRelativeParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
            TolZRelativeParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
            TolZAbsoluteParameter.ValueChanged += new EventHandler(Tol_ValueChanged);

            // Defaults are 0.05 s above and 0 s below the nominal time, 5 % relative time, 5 %
            // relative impedance and 0.05 Ω absolute impedance.
            TolTAbsolutePlus = 0.05;
            TolTAbsoluteMinus = 0;
            TolTRelative = 5;
            TolZRelative = 5;
            TolZAbsolute = 0.05;

            // The copy constructor reads these children back at indexes 0 to 4, so this order must
            // not change.
            AddChild(TolTAbsolutePlusParameter);
            AddChild(TolTAbsoluteMinusParameter);
            AddChild(TolTRelativeParameter);
            AddChild(TolZRelativeParameter);
            AddChild(TolZAbsoluteParameter);
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="other"></param>
        public _Tolerances(_Tolerances other)
            : base(other)
        {
            // The indexes follow the AddChild sequence of the other constructor; a mismatch would
            // bind the wrong tolerance.
            TolTAbsolutePlusParameter = (RioParameterBlock)ChildParameters[0];
            TolTAbsoluteMinusParameter = (RioParameterBlock)ChildParameters[1];
            TolTRelativeParameter = (RioParameterBlock)ChildParameters[2];
            TolZRelativeParameter = (RioParameterBlock)ChildParameters[3];
            TolZAbsoluteParameter = (RioParameterBlock)ChildParameters[4];
            // The copy subscribes its own handler so that changes to its parameters raise its own
            // ValueChanged. The copy's event starts with no subscribers, so listeners of the
            // original are not carried over.
            TolTAbsolutePlusParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
            TolTAbsoluteMinusParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
            TolTRelativeParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
            TolZRelativeParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
            TolZAbsoluteParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
        }

        ~_Tolerances() { }

        #endregion

        #region Properties

        public RioParameterBlock TolTAbsolutePlusParameter { get; set; }
        public RioParameterBlock TolTAbsoluteMinusParameter { get; set; }
        public RioParameterBlock TolTRelativeParameter { get; set; }
        public RioParameterBlock TolZRelativeParameter { get; set; }
        public RioParameterBlock TolZAbsoluteParameter { get; set; }

        /// <summary>
        /// Absolute time tolerance in positive direction [s]
        /// </summary>
        public double TolTAbsolutePlus
        {
            get { return TolTAbsolutePlusParameter.Data.ValueContent.Value; }
            set { TolTAbsolutePlusParameter.Data.ValueContent.Value = value; }
        }
        
        /// <summary>
        /// Absolute time tolerance in negative direction [s]
        /// </summary>
        public double TolTAbsoluteMinus
        {
            get { return TolTAbsoluteMinusParameter.Data.ValueContent.Value; }
            set { TolTAbsoluteMinusParameter.Data.ValueContent.Value = value; }
        }

        /// <summary>
        /// Relative time tolerance [%]
        /// </summary>
        public double TolTRelative
        {
            get { return TolTRelativeParameter.Data.ValueContent.Value; }
            set { TolTRelativeParameter.Data.ValueContent.Value = value; }
        }

        /// <summary>
        /// Relative impedance plane tolerance [%]
        /// </summary>
        public double TolZRelative
        {
            get { return TolZRelativeParameter.Data.ValueContent.Value; }
            set { TolZRelativeParameter.Data.ValueContent.Value = value; }
        }

        /// <summary>
        /// Absolute impedance plane tolerance [Ω]
        /// </summary>
        public double TolZAbsolute
        {
            get { return TolZAbsoluteParameter.Data.ValueContent.Value; }
            set { TolZAbsoluteParameter.Data.ValueContent.Value = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Forwards every parameter change to the single public event.
        /// </summary>
        void Tol_ValueChanged(object sender, EventArgs e)
        {
            OnValueChange();
        }

        /// <summary>
        /// Known tags go to their parameter; an unknown tag adds a warning with its XML path.
        /// </summary>
        public override void LoadParameters(XElement element)
        {

            switch (element.Name.LocalName)
            {
                case "TTOLPLUS":
                    TolTAbsolutePlusParameter.LoadXml(element);
                    break;
                case "TTOLMINUS":
                    TolTAbsoluteMinusParameter.LoadXml(element);
                    break;
                case "TTOLREL":
                    TolTRelativeParameter.LoadXml(element);
                    break;
                case "ZTOLREL":
                    TolZRelativeParameter.LoadXml(element);
                    break;
                case "ZTOLABS":
                    TolZAbsoluteParameter.LoadXml(element);
                    break;
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }

        public override object Clone()
        {
            return new _Tolerances(this);
        }

        /// <summary>
        /// Removing with new delegate instances works because delegates compare equal by target and
        /// method. An exception from any removal or from the base Dispose is caught and ignored, so
        /// Dispose never throws.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                TolTAbsolutePlusParameter.ValueChanged -= new EventHandler(Tol_ValueChanged);
                TolTAbsoluteMinusParameter.ValueChanged -= new EventHandler(Tol_ValueChanged);
                TolTRelativeParameter.ValueChanged -= new EventHandler(Tol_ValueChanged);
                TolZRelativeParameter.ValueChanged -= new EventHandler(Tol_ValueChanged);
                TolZAbsoluteParameter.ValueChanged -= new EventHandler(Tol_ValueChanged);
                base.Dispose();
            }
            catch { }
        }

        #endregion
    }
}
