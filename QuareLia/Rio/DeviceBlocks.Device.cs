/*
 * Defines four device-settings blocks: nominal values, residual factors, limits and miscellaneous
 * timing settings, each a RioBlock made of RioParameterBlock children. Every constructor creates
 * its parameters with tag, names, data type, range, multiplier and unit, writes defaults through
 * the typed properties, and registers the children with AddChild in a fixed order. The copy
 * constructors read the children set up by the base copy constructor back by position, so that
 * order and the indexes must match. LoadParameters sends each XML element to the parameter whose
 * tag equals the element's local name and records a warning for any other name. Only
 * _NominalValues keeps extra state: two line-to-neutral voltages that are not children and are
 * kept in step with the line-to-line voltages through ValueChanged handlers.
 */
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System;
using System.Xml.Linq;

namespace QuareLia.Rio
{
    /// <summary>
    /// Holds phase count, frequency, secondary and primary voltages and currents, plus two derived
    /// line-to-neutral voltages that follow the line-to-line values in both directions.
    /// </summary>
    public class _NominalValues : RioBlock
    {
        /// <summary>
        /// Phases is an integer limited to 2..3; the other values are reals from 0 to
        /// Constants.RioInfinity with the units given.
        /// </summary>
        public _NominalValues(bool forReport)
            : base(forReport, "NOMINALVALUES", "Nominal Values", "Nominal Values", RIOBlockTypes.DEVICE_NOMINALVALUES, XRioVersions.Universal)
        {
            PhasesParameter = new RioParameterBlock(forReport, "PHASES", "Phases", "Number of phases",
                RioDataTypes.Integer, 2, 3, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            FNomParameter = new RioParameterBlock(forReport, "FNOM", "f nom", "Nominal frequency",
                RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "Hz", 2, 4, XRioVersions.Universal);

            VNomParameter = new RioParameterBlock(forReport, "VNOM", "V nom", "Nominal secondary L-L voltage",
                RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "V(L-L)", 2, 4, XRioVersions.Universal);

            VPrimParameter = new RioParameterBlock(forReport, "VPRIM_LL", "V prim L-L", "Nominal primary voltage L-L",
                RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "V(L-L)", 2, 4, XRioVersions.Universal);

            INomParameter = new RioParameterBlock(forReport, "INOM", "In", "Nominal current",
                RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "A", 2, 4, XRioVersions.Universal);

            IPrimParameter = new RioParameterBlock(forReport, "IPRIM", "I prim", "Nominal primary current",
                RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "A", 2, 4, XRioVersions.Universal);


            // Built with empty tag and names and never passed to AddChild, so this parameter is
            // not in ChildParameters and LoadParameters never reads it; its value comes only from
            // the handlers or from the VNomLN setter.
            VNomLNParameter = new RioParameterBlock(forReport, "", "", "",
                RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "V(L-N)", 2, 4, XRioVersions.Universal);

            // Same as VNomLNParameter but for the primary side: it is not a child and is filled
            // from VPrim by the handlers.
            VPrimLNParameter = new RioParameterBlock(forReport, "", "", "",
                RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "V(L-N)", 2, 4, XRioVersions.Universal);

            // The handlers are attached before the defaults below are written, so any ValueChanged
            // those writes raise already updates the line-to-neutral values, e.g. VNom = 110 with
            // three phases gives VNomLN = 110 / √3 ≈ 63.51.
            PhasesParameter.ValueChanged += new EventHandler(PhasesParameter_ValueChanged);
            VNomParameter.ValueChanged += new EventHandler(VNomParameter_ValueChanged);
            VPrimParameter.ValueChanged += new EventHandler(VPrimParameter_ValueChanged);
            VNomLNParameter.ValueChanged += new EventHandler(VNomLNParameter_ValueChanged);
            VPrimLNParameter.ValueChanged += new EventHandler(VPrimLNParameter_ValueChanged);

            // Phases is written before VNom and VPrim, so its handler works on whatever the
            // voltages hold at that moment; the later VNom and VPrim writes then bring each
            // line-to-neutral value up to date on its own.
            Phases = 3;
            FNom = 50;
            VNom = 110;
            VPrim = 230000;
            INom = 1;
            IPrim = 1000;

            // The order here sets the indexes 0..5 that the copy constructor reads back; the two
            // line-to-neutral parameters are not added, so the child list holds only these six.
            AddChild(PhasesParameter, false);
            AddChild(FNomParameter, false);
            AddChild(VNomParameter, false);
            AddChild(VPrimParameter, false);
            AddChild(INomParameter, false);
            AddChild(IPrimParameter, false);
        }

        /// <summary>
        /// Takes the six children from ChildParameters by position, clones the two line-to-neutral
        /// parameters separately because they are not children, then attaches this instance's
        /// handlers to the new parameter objects.
        /// </summary>
        public _NominalValues(_NominalValues other)
            : base(other)
        {
            PhasesParameter = (RioParameterBlock)ChildParameters[0];
            FNomParameter = (RioParameterBlock)ChildParameters[1];
            VNomParameter = (RioParameterBlock)ChildParameters[2];
            VPrimParameter = (RioParameterBlock)ChildParameters[3];
            INomParameter = (RioParameterBlock)ChildParameters[4];
            IPrimParameter = (RioParameterBlock)ChildParameters[5];

            // The cast assumes Clone of a RioParameterBlock returns a RioParameterBlock.
            VNomLNParameter = (RioParameterBlock)other.VNomLNParameter.Clone();
            VPrimLNParameter = (RioParameterBlock)other.VPrimLNParameter.Clone();

            // The handlers are bound to this instance, so they are attached again here; without
            // this, the copy's voltages would stop updating each other.
            PhasesParameter.ValueChanged += new EventHandler(PhasesParameter_ValueChanged);
            VNomParameter.ValueChanged += new EventHandler(VNomParameter_ValueChanged);
            VPrimParameter.ValueChanged += new EventHandler(VPrimParameter_ValueChanged);
            VNomLNParameter.ValueChanged += new EventHandler(VNomLNParameter_ValueChanged);
            VPrimLNParameter.ValueChanged += new EventHandler(VPrimLNParameter_ValueChanged);
        }

        ~_NominalValues()
        {
        }

        #region "Members"

        public RioParameterBlock PhasesParameter { get; set; }
        public RioParameterBlock FNomParameter { get; set; }
        public RioParameterBlock VNomParameter { get; set; }
        public RioParameterBlock VNomLNParameter { get; set; }
        public RioParameterBlock VPrimParameter { get; set; }
        public RioParameterBlock VPrimLNParameter { get; set; }
        public RioParameterBlock INomParameter { get; set; }
        public RioParameterBlock IPrimParameter { get; set; }

        /// <summary>
        /// The stored value is cast to int, so any fractional part in the content is dropped toward
        /// zero on read.
        /// </summary>
        public int Phases
        {
            get
            {
                return (int)((Content)PhasesParameter.Data.Value).Value;
            }
            set
            {
                ((Content)PhasesParameter.Data.Value).Value = value;
            }
        }

        public double FNom
        {
            get
            {
                return ((Content)FNomParameter.Data.Value).Value;
            }
            set
            {
                ((Content)FNomParameter.Data.Value).Value = value;
            }
        }

        public double VNom
        {
            get
            {
                return ((Content)VNomParameter.Data.Value).Value;
            }
            set
            {
                ((Content)VNomParameter.Data.Value).Value = value;
            }
        }

        public double VPrim
        {
            get
            {
                return ((Content)VPrimParameter.Data.Value).Value;
            }
            set
            {
                ((Content)VPrimParameter.Data.Value).Value = value;
            }
        }

        public double INom
        {
            get
            {
                return ((Content)INomParameter.Data.Value).Value;
            }
            set
            {
                ((Content)INomParameter.Data.Value).Value = value;
            }
        }

        public double IPrim
        {
            get
            {
                return ((Content)IPrimParameter.Data.Value).Value;
            }
            set
            {
                ((Content)IPrimParameter.Data.Value).Value = value;
            }
        }

        /// <summary>
        /// Writing this property raises the VNomLN handler, which sets VNom back from it, e.g.
        /// VNomLN = 63.51 with three phases gives VNom ≈ 110.0.
        /// </summary>
        public double VNomLN
        {
            get
            {
                return ((Content)VNomLNParameter.Data.Value).Value;
            }
            set
            {
                ((Content)VNomLNParameter.Data.Value).Value = value;
            }
        }

        /// <summary>
        /// Writing this property sets VPrim back from it through the VPrimLN handler, e.g.
        /// 132790.56 × √3 ≈ 230000.
        /// </summary>
        public double VPrimLN
        {
            get
            {
                return ((Content)VPrimLNParameter.Data.Value).Value;
            }
            set
            {
                ((Content)VPrimLNParameter.Data.Value).Value = value;
            }
        }

        #endregion

        #region "EventHandlers"

        /// <summary>
        /// Recomputes both line-to-neutral voltages for the new phase count. The four voltage
        /// handlers are detached first, so writing VNomLN and VPrimLN does not start the inverse
        /// handlers and turn the line-to-line values into rounded copies of themselves. They are
        /// attached again afterwards. -= with a new delegate works because delegates with the same
        /// target and method compare equal.
        /// </summary>
        private void PhasesParameter_ValueChanged(object sender, EventArgs e)
        {
            VNomParameter.ValueChanged -= new EventHandler(VNomParameter_ValueChanged);
            VPrimParameter.ValueChanged -= new EventHandler(VPrimParameter_ValueChanged);
            VNomLNParameter.ValueChanged -= new EventHandler(VNomLNParameter_ValueChanged);
            VPrimLNParameter.ValueChanged -= new EventHandler(VPrimLNParameter_ValueChanged);

            // Two phases divide by 2 and every other count, including 3, divides by √3; with
            // Phases = 2 and VNom = 110 this gives 55, with Phases = 3 about 63.51.
            VNomLN = Phases == 2 ? (VNom / 2) : (VNom / Math.Sqrt(3.0));
            VPrimLN = Phases == 2 ? (VPrim / 2) : (VPrim / Math.Sqrt(3.0));

            VNomParameter.ValueChanged += new EventHandler(VNomParameter_ValueChanged);
            VPrimParameter.ValueChanged += new EventHandler(VPrimParameter_ValueChanged);
            VNomLNParameter.ValueChanged += new EventHandler(VNomLNParameter_ValueChanged);
            VPrimLNParameter.ValueChanged += new EventHandler(VPrimLNParameter_ValueChanged);
        }

        /// <summary>
        /// Keeps VPrimLN in step with a changed VPrim. Detaching the VPrimLN handler stops the
        /// write below from setting VPrim again, which would recurse. Example with three phases:
        /// 230000 / √3 ≈ 132790.56.
        /// </summary>
        private void VPrimParameter_ValueChanged(object sender, EventArgs e)
        {
            VPrimParameter.ValueChanged -= new EventHandler(VPrimParameter_ValueChanged);
            VPrimLNParameter.ValueChanged -= new EventHandler(VPrimLNParameter_ValueChanged);

            VPrimLN = Phases == 2 ? (VPrim / 2) : (VPrim / Math.Sqrt(3.0));

            VPrimParameter.ValueChanged += new EventHandler(VPrimParameter_ValueChanged);
            VPrimLNParameter.ValueChanged += new EventHandler(VPrimLNParameter_ValueChanged);
        }

        /// <summary>
        /// Keeps VNomLN in step with a changed VNom, using the same detach, write and reattach
        /// pattern as the primary handler; with two phases, VNom = 100 gives VNomLN = 50.
        /// </summary>
        private void VNomParameter_ValueChanged(object sender, EventArgs e)
        {
            VNomParameter.ValueChanged -= new EventHandler(VNomParameter_ValueChanged);
            VNomLNParameter.ValueChanged -= new EventHandler(VNomLNParameter_ValueChanged);

            VNomLN = Phases == 2 ? (VNom / 2) : (VNom / Math.Sqrt(3.0));

            VNomParameter.ValueChanged += new EventHandler(VNomParameter_ValueChanged);
            VNomLNParameter.ValueChanged += new EventHandler(VNomLNParameter_ValueChanged);
        }

        /// <summary>
        /// The inverse of the VPrim handler: a changed VPrimLN sets VPrim to VPrimLN × 2 for two
        /// phases or × √3 otherwise. VPrim's own handler is detached, so this write does not
        /// compute VPrimLN again from the result.
        /// </summary>
        private void VPrimLNParameter_ValueChanged(object sender, EventArgs e)
        {
            VPrimParameter.ValueChanged -= new EventHandler(VPrimParameter_ValueChanged);
            VPrimLNParameter.ValueChanged -= new EventHandler(VPrimLNParameter_ValueChanged);

            VPrim = Phases == 2 ? (VPrimLN * 2) : VPrimLN * Math.Sqrt(3.0);

            VPrimParameter.ValueChanged += new EventHandler(VPrimParameter_ValueChanged);
            VPrimLNParameter.ValueChanged += new EventHandler(VPrimLNParameter_ValueChanged);
        }

        /// <summary>
        /// The inverse of the VNom handler: VNom becomes VNomLN × 2 for two phases or × √3
        /// otherwise, e.g. 55 with two phases gives 110. Both voltage handlers stay detached during
        /// the write to prevent a loop.
        /// </summary>
        private void VNomLNParameter_ValueChanged(object sender, EventArgs e)
        {
            VNomParameter.ValueChanged -= new EventHandler(VNomParameter_ValueChanged);
            VNomLNParameter.ValueChanged -= new EventHandler(VNomLNParameter_ValueChanged);

            VNom = Phases == 2 ? (VNomLN * 2) : VNomLN * Math.Sqrt(3.0);

            VNomParameter.ValueChanged += new EventHandler(VNomParameter_ValueChanged);
            VNomLNParameter.ValueChanged += new EventHandler(VNomLNParameter_ValueChanged);
        }

        #endregion

        #region "Routines"

        /// <summary>
        /// Matches on the local name, so an element namespace makes no difference; the case labels
        /// equal the tags passed to the parameter constructors. Line-to-neutral values have no case
        /// and are never read from XML. If LoadXml raises ValueChanged, loading VNOM before PHASES
        /// first uses the old phase count, and the later PHASES load computes both line-to-neutral
        /// values again.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "PHASES":
                    PhasesParameter.LoadXml(element);
                    break;

                case "FNOM":
                    FNomParameter.LoadXml(element);
                    break;

                case "VNOM":
                    VNomParameter.LoadXml(element);
                    break;

                case "VPRIM_LL":
                    VPrimParameter.LoadXml(element);
                    break;

                case "INOM":
                    INomParameter.LoadXml(element);
                    break;

                case "IPRIM":
                    IPrimParameter.LoadXml(element);
                    break;

                default:
                    // An unknown element is not fatal: a warning with the block's TagName, the
                    // element name and its slash-separated path goes into ErrorWarnings, and
                    // loading moves on to the next element.
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }

        /// <summary>
        /// Goes through the copy constructor, which picks up the children and sets up the handlers
        /// again.
        /// </summary>
        public override object Clone()
        {
            return new _NominalValues(this);
        }

        /// <summary>
        /// Detaches the handlers before disposing the parameters, including the two line-to-neutral
        /// blocks that base.Dispose cannot reach as children, then disposes the base. Any exception
        /// is caught and dropped, so Dispose never throws.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                PhasesParameter.ValueChanged -= new EventHandler(PhasesParameter_ValueChanged);
                VNomParameter.ValueChanged -= new EventHandler(VNomParameter_ValueChanged);
                VPrimParameter.ValueChanged -= new EventHandler(VPrimParameter_ValueChanged);
                VNomLNParameter.ValueChanged -= new EventHandler(VNomLNParameter_ValueChanged);
                VPrimLNParameter.ValueChanged -= new EventHandler(VPrimLNParameter_ValueChanged);

                PhasesParameter?.Dispose();
                FNomParameter?.Dispose();
                VNomParameter?.Dispose();
                VNomLNParameter?.Dispose();
                VPrimParameter?.Dispose();
                VPrimLNParameter?.Dispose();
                INomParameter?.Dispose();
                IPrimParameter?.Dispose();

                base.Dispose();
            }
            catch
            {

            }
        }

        #endregion
    }

    /// <summary>
    /// Two real factors whose range runs from -Constants.RioInfinity to Constants.RioInfinity, so
    /// unlike the other blocks they accept negative values.
    /// </summary>
    public class _ResidualFactors : RioBlock
    {
        public _ResidualFactors(bool forReport)
            : base(forReport, "RESIDUALFACTORS", "Residual Factors", "Residual Factors", RIOBlockTypes.DEVICE_RESIDUALFACTORS, XRioVersions.Universal)
        {
            VLNVNParameter = new RioParameterBlock(forReport, "VLNVN", "VLN/VN", "V LN / VN",
                RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            ININomParameter = new RioParameterBlock(forReport, "ININOM", "IN/I nom", "IN / I nom",
                RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            // 1.732 is √3 rounded to three decimals, the ratio the nominal-values handlers compute
            // exactly for three phases.
            VLNVN = 1.732;
            ININom = 1;

            AddChild(VLNVNParameter, false);
            AddChild(ININomParameter, false);
        }

        /// <summary>
        /// There are no event handlers to attach again, so picking up the two children by position
        /// in AddChild order is enough.
        /// </summary>
        public _ResidualFactors(_ResidualFactors other)
            : base(other)
        {
            VLNVNParameter = (RioParameterBlock)ChildParameters[0];
            ININomParameter = (RioParameterBlock)ChildParameters[1];
        }

        ~_ResidualFactors()
        {
        }

        #region "Members"

        public RioParameterBlock VLNVNParameter { get; set; }
        public RioParameterBlock ININomParameter { get; set; }

        public double VLNVN
        {
            get
            {
                return ((Content)VLNVNParameter.Data.Value).Value;
            }
            set
            {
                ((Content)VLNVNParameter.Data.Value).Value = value;
            }
        }

        public double ININom
        {
            get
            {
                return ((Content)ININomParameter.Data.Value).Value;
            }
            set
            {
                ((Content)ININomParameter.Data.Value).Value = value;
            }
        }

        #endregion

        #region "Routines"

        /// <summary>
        /// Dispatches by local name to the two tags set in the constructor; any other element adds
        /// a warning and is otherwise ignored.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "VLNVN":
                    VLNVNParameter.LoadXml(element);
                    break;

                case "ININOM":
                    ININomParameter.LoadXml(element);
                    break;

                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }

        public override object Clone()
        {
            return new _ResidualFactors(this);
        }

        /// <summary>
        /// Disposes both parameters, then the base; exceptions are caught and dropped.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                VLNVNParameter?.Dispose();
                ININomParameter?.Dispose();

                base.Dispose();
            }
            catch
            {

            }
        }

        #endregion
    }

    /// <summary>
    /// Holds the upper voltage and current limits as reals from 0 to Constants.RioInfinity, with
    /// defaults of 132 V and 64 A.
    /// </summary>
    public class _Limits : RioBlock
    {
        public _Limits(bool forReport)
            : base(forReport, "LIMITS", "Limits", "Limits", RIOBlockTypes.DEVICE_LIMITS, XRioVersions.Universal)
        {
            VMaxParameter = new RioParameterBlock(forReport, "VMAX_LL", "V max", "Maximum L-L voltage",
                RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "V", 2, 4, XRioVersions.Universal);

            IMaxParameter = new RioParameterBlock(forReport, "IMAX", "I max", "Maximum current",
                RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "A", 2, 4, XRioVersions.Universal);

            VMax = 132;
            IMax = 64;

            AddChild(VMaxParameter, false);
            AddChild(IMaxParameter, false);
        }

        /// <summary>
        /// Index 0 is the voltage limit and index 1 the current limit, matching the AddChild order
        /// in the other constructor.
        /// </summary>
        public _Limits(_Limits other)
            : base(other)
        {
            VMaxParameter = (RioParameterBlock)ChildParameters[0];
            IMaxParameter = (RioParameterBlock)ChildParameters[1];
        }

        ~_Limits()
        {
        }

        #region "Members"

        public RioParameterBlock VMaxParameter { get; set; }
        public RioParameterBlock IMaxParameter { get; set; }

        public double VMax
        {
            get
            {
                return ((Content)VMaxParameter.Data.Value).Value;
            }
            set
            {
                ((Content)VMaxParameter.Data.Value).Value = value;
            }
        }

        public double IMax
        {
            get
            {
                return ((Content)IMaxParameter.Data.Value).Value;
            }
            set
            {
                ((Content)IMaxParameter.Data.Value).Value = value;
            }
        }

        #endregion

        #region "Routines"

        /// <summary>
        /// Only VMAX_LL and IMAX are recognised; any other element name becomes a warning in
        /// ErrorWarnings.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "VMAX_LL":
                    VMaxParameter.LoadXml(element);
                    break;

                case "IMAX":
                    IMaxParameter.LoadXml(element);
                    break;

                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }

        public override object Clone()
        {
            return new _Limits(this);
        }

        /// <summary>
        /// Disposes both limit parameters, then the base, and drops any exception.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                VMaxParameter?.Dispose();
                IMaxParameter?.Dispose();

                base.Dispose();
            }
            catch
            {

            }
        }

        #endregion
    }

    /// <summary>
    /// Holds four time settings in seconds, each created with unit "s" and Multipliers.Mili.
    /// Debounce and deglitch are limited to 0.0002..1.5, overload sensitivity to 0..80000, and
    /// drop-out time to 0..Constants.RioInfinity.
    /// </summary>
    public class _Misc : RioBlock
    {
        public _Misc(bool forReport)
            : base(forReport, "MISC", "Misc", "Miscellaneous settings", RIOBlockTypes.DEVICE_MISC, XRioVersions.Universal)
        {
            DebounceTimeParameter = new RioParameterBlock(forReport, "DEBOUNCETIME", "Debounce time", "Debounce filter time",
                RioDataTypes.Real, 0.0002, 1.5, true, Multipliers.Mili, "s", 2, 4, XRioVersions.Universal);

            DeglitchTimeParameter = new RioParameterBlock(forReport, "DEGLITCHTIME", "Deglitch time", "Deglitch filter time",
                RioDataTypes.Real, 0.0002, 1.5, true, Multipliers.Mili, "s", 2, 4, XRioVersions.Universal);

            OverloadSupTimeParameter = new RioParameterBlock(forReport, "OVERLOADSUPTIME", "Overload sensitivity", "Overload Detection Sensitivity",
                RioDataTypes.Real, 0, 80000, true, Multipliers.Mili, "s", 2, 4, XRioVersions.Universal);

            DropOutTimeParameter = new RioParameterBlock(forReport, "DROP_OUT_TIME", "Drop-out time", "Drop-out time",
                RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.Mili, "s", 2, 4, XRioVersions.Universal);

            // The defaults are in seconds, 3 ms, 0.4 ms, 50 ms and 20 ms, each inside its
            // parameter's range.
            DebounceTime = 0.003;
            DeglitchTime = 0.0004;
            OverloadSupTime = 0.05;
            DropOutTime = 0.02;

            AddChild(DebounceTimeParameter, false);
            AddChild(DeglitchTimeParameter, false);
            AddChild(OverloadSupTimeParameter, false);
            AddChild(DropOutTimeParameter, false);
        }

        /// <summary>
        /// Takes the four children back in the order debounce, deglitch, overload, drop-out, as
        /// added in the other constructor.
        /// </summary>
        public _Misc(_Misc other)
            : base(other)
        {
            DebounceTimeParameter = (RioParameterBlock)ChildParameters[0];
            DeglitchTimeParameter = (RioParameterBlock)ChildParameters[1];
            OverloadSupTimeParameter = (RioParameterBlock)ChildParameters[2];
            DropOutTimeParameter = (RioParameterBlock)ChildParameters[3];
        }

        ~_Misc()
        {
        }

        #region "Members"

        public RioParameterBlock DebounceTimeParameter { get; set; }
        public RioParameterBlock DeglitchTimeParameter { get; set; }
        public RioParameterBlock OverloadSupTimeParameter { get; set; }
        public RioParameterBlock DropOutTimeParameter { get; set; }

        public double DebounceTime
        {
            get
            {
                return ((Content)DebounceTimeParameter.Data.Value).Value;
            }
            set
            {
                ((Content)DebounceTimeParameter.Data.Value).Value = value;
            }
        }

        public double DeglitchTime
        {
            get
            {
                return ((Content)DeglitchTimeParameter.Data.Value).Value;
            }
            set
            {
                ((Content)DeglitchTimeParameter.Data.Value).Value = value;
            }
        }

        public double OverloadSupTime
        {
            get
            {
                return ((Content)OverloadSupTimeParameter.Data.Value).Value;
            }
            set
            {
                ((Content)OverloadSupTimeParameter.Data.Value).Value = value;
            }
        }

        public double DropOutTime
        {
            get
            {
                return ((Content)DropOutTimeParameter.Data.Value).Value;
            }
            set
            {
                ((Content)DropOutTimeParameter.Data.Value).Value = value;
            }
        }
        #endregion

        #region "Routines"

        /// <summary>
        /// The case labels repeat the constructor tags, including the underscores in DROP_OUT_TIME;
        /// if a tag is changed in one place and not the other, that element is reported as unknown.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "DEBOUNCETIME":
                    DebounceTimeParameter.LoadXml(element);
                    break;

                case "DEGLITCHTIME":
                    DeglitchTimeParameter.LoadXml(element);
                    break;

                case "OVERLOADSUPTIME":
                    OverloadSupTimeParameter.LoadXml(element);
                    break;

                case "DROP_OUT_TIME":
                    DropOutTimeParameter.LoadXml(element);
                    break;

                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }

        public override object Clone()
        {
            return new _Misc(this);
        }

        /// <summary>
        /// Disposes the four time parameters, then the base, and drops any exception.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                DebounceTimeParameter?.Dispose();
                DeglitchTimeParameter?.Dispose();
                OverloadSupTimeParameter?.Dispose();
                DropOutTimeParameter?.Dispose();

                base.Dispose();
            }
            catch
            {

            }
        }

        #endregion
    }
}
