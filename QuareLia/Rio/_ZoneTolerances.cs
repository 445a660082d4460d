/*
 * Keeps five zone tolerances (positive and negative absolute time, relative time, relative and
 * absolute impedance) as child parameter blocks, each paired with a boolean flag that decides
 * whether the zone's own value or the general value from a _Tolerances object applies. Each
 * tolerance getter checks its flag and returns either the general value or the stored parameter
 * value. Update swaps in a new general set and resynchronises every pair: an unflagged value
 * becomes read-only and receives a copy of the general value, while a flagged one stays editable
 * and keeps its own value. Flag and value changes are passed on through ValueChanged. Handlers are
 * detached while XML is loaded, and the events from a bulk update are collapsed into one.
 */
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System;
using System.Xml.Linq;

namespace QuareLia.Rio
{
    /// <summary>
    /// A tolerance whose flag is off is never read from its own parameter. The parameter only
    /// mirrors tols, so the zone-specific value takes effect only while the flag is on.
    /// </summary>
    public class _ZoneTolerances : RioBlock
    {
        /// <summary>
        /// The general tolerances that getters fall back on while a flag is off, and that the
        /// UpdateX methods copy into unflagged parameters. It starts as a fresh _Tolerances built
        /// with the same forReport value, and Update replaces it.
        /// </summary>
        private _Tolerances tols;
        /// <summary>
        /// True only inside Update. It stops Tol_ValueChanged from raising ValueChanged for each
        /// copied value, so that Update raises a single event at the end.
        /// </summary>
        private bool updatingAllTols;

        /// <summary>
        /// Raised with this block as sender after a flag changes or a tolerance value is edited.
        /// Value edits made while Update is running are not reported.
        /// </summary>
        public event EventHandler ValueChanged;

        public void OnValueChange()
        {
            // With no subscribers nothing is raised, so calling this is harmless before anyone has
            // attached.
            if (ValueChanged != null)
            {
                ValueChanged(this, new EventArgs());
            }
        }

        #region Constructors

        public _ZoneTolerances(bool forReport)
            : base(forReport, "TOLERANCES", "Tolerances", "Zone tolerances", RIOBlockTypes.DISTANCE_ZONETOLERANCES, XRioVersions.Universal)
        {
            // Flags are Boolean parameters over the full RioInfinity range with no multiplier.
            TolTAbsolutePlus_VALIDParameter = new RioParameterBlock(forReport, "TTPL_VALID", "Tol. T abs. + valid", "Flag for zone specific tolerance", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4);
            TolTAbsoluteMinus_VALIDParameter = new RioParameterBlock(forReport, "TTMI_VALID", "Tol. T abs. - valid", "Flag for zone specific tolerance", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4);
            TolTRelative_VALIDParameter = new RioParameterBlock(forReport, "TTRL_VALID", "Tol. T rel. valid", "Flag for zone specific tolerance", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4);
            TolZRelative_VALIDParameter = new RioParameterBlock(forReport, "ZTRL_VALID", "Tol. Z rel. valid", "Flag for zone specific tolerance", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4);
            TolZAbsolute_VALIDParameter = new RioParameterBlock(forReport, "ZTAB_VALID", "Tol. Z abs. valid", "Flag for zone specific tolerance", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4);
            // Tolerance values have a lower bound of 0. Absolute time uses the milli multiplier
            // with unit s, absolute impedance uses milli with Ω, and the two relative values are
            // percentages with no multiplier.
            TolTAbsolutePlusParameter = new RioParameterBlock(forReport, "TTOLPLUS", "Tol. T abs. +", "Time tolerance in positive direction", RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.Mili, "s", 2, 4);
            TolTAbsoluteMinusParameter = new RioParameterBlock(forReport, "TTOLMINUS", "Tol. T abs. -", "Time tolerance in negative direction", RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.Mili, "s", 2, 4);
            TolTRelativeParameter = new RioParameterBlock(forReport, "TTOLREL", "Tol. T rel.", "Relative time tolerance", RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "%", 2, 0);
            TolZRelativeParameter = new RioParameterBlock(forReport, "ZTOLREL", "Tol. Z rel.", "Relative impedance tolerance", RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "%", 2, 0);
            TolZAbsoluteParameter = new RioParameterBlock(forReport, "ZTOLABS", "Tol Z abs.", "Absolute impedance tolerance", RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.Mili, "Ω", 2, 4);

            // Must exist before any getter runs, because every getter reads it while its flag is
            // off.
            tols = new _Tolerances(forReport);

            // These defaults go straight into the parameters through the setters. While the flags
            // are off the getters ignore them and return the tols values, so they matter only once
            // a flag is switched on without an intervening resync.
            TolTAbsolutePlus = 0.05;
            TolTAbsoluteMinus = 0;
            TolTRelative = 5;
            TolZRelative = 5;
            TolZAbsolute = 0.05;

            // All flags start off, so the getters return the general values
            // until a zone-specific override is turned on.
            TolZRelative_VALID = false;
            TolZAbsolute_VALID = false;
            TolTRelative_VALID = false;
            TolTAbsolutePlus_VALID = false;
            TolTAbsoluteMinus_VALID = false;

            // Handlers are attached only after the defaults and flags are assigned, so those
            // assignments trigger neither a resync nor ValueChanged.
            TolTAbsolutePlus_VALIDParameter.ValueChanged += TolTAbsolutePlus_VALIDParameter_ValueChanged;
            TolTAbsoluteMinus_VALIDParameter.ValueChanged += TolTAbsoluteMinus_VALIDParameter_ValueChanged;
            TolTRelative_VALIDParameter.ValueChanged += TolTRelative_VALIDParameter_ValueChanged;
            TolZRelative_VALIDParameter.ValueChanged += TolZRelative_VALIDParameter_ValueChanged;
            TolZAbsolute_VALIDParameter.ValueChanged += TolZAbsolute_VALIDParameter_ValueChanged;

            TolTAbsolutePlusParameter.ValueChanged += Tol_ValueChanged;
            TolTAbsoluteMinusParameter.ValueChanged += Tol_ValueChanged;
            TolTRelativeParameter.ValueChanged += Tol_ValueChanged;
            TolZRelativeParameter.ValueChanged += Tol_ValueChanged;
            TolZAbsoluteParameter.ValueChanged += Tol_ValueChanged;

            // The children alternate flag, then value, for each tolerance. The copy constructor
            // reads them back by index 0 to 9, so any change to this order must be matched there.
            AddChild(TolTAbsolutePlus_VALIDParameter);
            AddChild(TolTAbsolutePlusParameter);
            AddChild(TolTAbsoluteMinus_VALIDParameter);
            AddChild(TolTAbsoluteMinusParameter);
            AddChild(TolTRelative_VALIDParameter);
            AddChild(TolTRelativeParameter);
            AddChild(TolZRelative_VALIDParameter);
            AddChild(TolZRelativeParameter);
            AddChild(TolZAbsolute_VALIDParameter);
            AddChild(TolZAbsoluteParameter);
        }

        /// <summary>
        /// Relies on base(other) to fill ChildParameters, then picks out the ten blocks by position
        /// rather than by tag.
        /// </summary>
        public _ZoneTolerances(_ZoneTolerances other)
            : base(other)
        {
            TolTAbsolutePlus_VALIDParameter = (RioParameterBlock)this.ChildParameters[0];
            TolTAbsolutePlusParameter = (RioParameterBlock)this.ChildParameters[1];
            TolTAbsoluteMinus_VALIDParameter = (RioParameterBlock)this.ChildParameters[2];
            TolTAbsoluteMinusParameter = (RioParameterBlock)this.ChildParameters[3];
            TolTRelative_VALIDParameter = (RioParameterBlock)this.ChildParameters[4];
            TolTRelativeParameter = (RioParameterBlock)this.ChildParameters[5];
            TolZRelative_VALIDParameter = (RioParameterBlock)this.ChildParameters[6];
            TolZRelativeParameter = (RioParameterBlock)this.ChildParameters[7];
            TolZAbsolute_VALIDParameter = (RioParameterBlock)this.ChildParameters[8];
            TolZAbsoluteParameter = (RioParameterBlock)this.ChildParameters[9];

            // Takes over the other instance's general tolerances, so both fall back on the same
            // tols value.
            this.tols = other.tols;

            // This instance subscribes its own handlers to the blocks it now holds. Without this,
            // its flag changes would not resync and it would raise no ValueChanged.
            TolTAbsolutePlus_VALIDParameter.ValueChanged += TolTAbsolutePlus_VALIDParameter_ValueChanged;
            TolTAbsoluteMinus_VALIDParameter.ValueChanged += TolTAbsoluteMinus_VALIDParameter_ValueChanged;
            TolTRelative_VALIDParameter.ValueChanged += TolTRelative_VALIDParameter_ValueChanged;
            TolZRelative_VALIDParameter.ValueChanged += TolZRelative_VALIDParameter_ValueChanged;
            TolZAbsolute_VALIDParameter.ValueChanged += TolZAbsolute_VALIDParameter_ValueChanged;

            TolTAbsolutePlusParameter.ValueChanged += Tol_ValueChanged;
            TolTAbsoluteMinusParameter.ValueChanged += Tol_ValueChanged;
            TolTRelativeParameter.ValueChanged += Tol_ValueChanged;
            TolZRelativeParameter.ValueChanged += Tol_ValueChanged;
            TolZAbsoluteParameter.ValueChanged += Tol_ValueChanged;
        }

        ~_ZoneTolerances()
        {

        }

        #endregion

        #region Properties

        /// <summary>
        /// Assigned only in the constructors. The typed properties and handlers below all work
        /// through these blocks.
        /// </summary>
        public RioParameterBlock TolTAbsolutePlus_VALIDParameter { get; set; }
        public RioParameterBlock TolTAbsolutePlusParameter { get; set; }
        public RioParameterBlock TolTAbsoluteMinus_VALIDParameter { get; set; }
        public RioParameterBlock TolTAbsoluteMinusParameter { get; set; }
        public RioParameterBlock TolTRelative_VALIDParameter { get; set; }
        public RioParameterBlock TolTRelativeParameter { get; set; }
        public RioParameterBlock TolZRelative_VALIDParameter { get; set; }
        public RioParameterBlock TolZRelativeParameter { get; set; }
        public RioParameterBlock TolZAbsolute_VALIDParameter { get; set; }
        public RioParameterBlock TolZAbsoluteParameter { get; set; }

        /// <summary>
        /// Like the other four values, this returns the general tolerance while the flag is off,
        /// and the stored parameter value while the flag is on.
        /// </summary>
        public double TolTAbsolutePlus
        {
            get
            {
                if (!TolTAbsolutePlus_VALID)
                {
                    return tols.TolTAbsolutePlus;
                }
                else
                {
                    // Unboxes the stored object. A value that is not a boxed double throws
                    // InvalidCastException here.
                    return (double)TolTAbsolutePlusParameter.Data.ValueContent.Value;
                }
            }
            // Writes the parameter even while the flag is off. The getter still returns the
            // general value in that case, and the next Update or flag-off resync overwrites what
            // was written.
            set
            {
                TolTAbsolutePlusParameter.Data.ValueContent.Value = value;
            }
        }

        public double TolTAbsoluteMinus
        {
            get
            {
                if (!TolTAbsoluteMinus_VALID)
                {
                    return tols.TolTAbsoluteMinus;
                }
                else
                {
                    return (double)TolTAbsoluteMinusParameter.Data.ValueContent.Value;
                }
            }
            set
            {
                TolTAbsoluteMinusParameter.Data.ValueContent.Value = value;
            }
        }

        public double TolTRelative
        {
            get
            {
                if (!TolTRelative_VALID)
                {
                    return tols.TolTRelative;
                }
                else
                {
                    return (double)TolTRelativeParameter.Data.ValueContent.Value;
                }
            }
            set
            {
                TolTRelativeParameter.Data.ValueContent.Value = value;
            }
        }

        public double TolZRelative
        {
            get
            {
                if (!TolZRelative_VALID)
                {
                    return tols.TolZRelative;
                }
                else
                {
                    return (double)TolZRelativeParameter.Data.ValueContent.Value;
                }
            }
            set
            {
                TolZRelativeParameter.Data.ValueContent.Value = value;
            }
        }

        public double TolZAbsolute
        {
            get
            {
                if (!TolZAbsolute_VALID)
                {
                    return tols.TolZAbsolute;
                }
                else
                {
                    return (double)TolZAbsoluteParameter.Data.ValueContent.Value;
                }
            }
            set
            {
                TolZAbsoluteParameter.Data.ValueContent.Value = value;
            }
        }

        /// <summary>
        /// Flags are stored in Data.Value rather than Data.ValueContent.Value, and are unboxed as
        /// bool.
        /// </summary>
        public bool TolTAbsolutePlus_VALID
        {
            get
            {
                return (bool)TolTAbsolutePlus_VALIDParameter.Data.Value;
            }
            set
            {
                TolTAbsolutePlus_VALIDParameter.Data.Value = value;
            }
        }

        public bool TolTAbsoluteMinus_VALID
        {
            get
            {
                return (bool)TolTAbsoluteMinus_VALIDParameter.Data.Value;
            }
            set
            {
                TolTAbsoluteMinus_VALIDParameter.Data.Value = value;
            }
        }

        public bool TolTRelative_VALID
        {
            get
            {
                return (bool)TolTRelative_VALIDParameter.Data.Value;
            }
            set
            {
                TolTRelative_VALIDParameter.Data.Value = value;
            }
        }

        public bool TolZRelative_VALID
        {
            get
            {
                return (bool)TolZRelative_VALIDParameter.Data.Value;
            }
            set
            {
                TolZRelative_VALIDParameter.Data.Value = value;
            }
        }

        public bool TolZAbsolute_VALID
        {
            get
            {
                return (bool)TolZAbsolute_VALIDParameter.Data.Value;
            }
            set
            {
                TolZAbsolute_VALIDParameter.Data.Value = value;
            }
        }

        #endregion

        #region events

        /// <summary>
        /// Passes value edits on as ValueChanged. It stays silent while Update is copying general
        /// values, because Update raises its own single event afterwards.
        /// </summary>
        private void Tol_ValueChanged(object sender, EventArgs e)
        {
            if (!updatingAllTols)
            {
                OnValueChange();
            }
        }

        /// <summary>
        /// The tolerance is resynchronised before notifying, so subscribers already see the new
        /// editability and value. For example, turning TolZAbsolute_VALID off while
        /// tols.TolZAbsolute is 0.1 leaves the parameter read-only and holding 0.1 before
        /// ValueChanged fires.
        /// </summary>
        private void TolZAbsolute_VALIDParameter_ValueChanged(object sender, EventArgs e)
        {
            UpdateTolZAbsolute();
            OnValueChange();
        }

        private void TolZRelative_VALIDParameter_ValueChanged(object sender, EventArgs e)
        {
            UpdateTolZRelative();
            OnValueChange();
        }

        private void TolTRelative_VALIDParameter_ValueChanged(object sender, EventArgs e)
        {
            UpdateTolTRelative();
            OnValueChange();
        }

        private void TolTAbsoluteMinus_VALIDParameter_ValueChanged(object sender, EventArgs e)
        {
            UpdateTolTAbsoluteMinus();
            OnValueChange();
        }

        /// <summary>
        /// Same order as the other flag handlers: resync this tolerance first, then notify.
        /// </summary>
        private void TolTAbsolutePlus_VALIDParameter_ValueChanged(object sender, EventArgs e)
        {
            UpdateTolTAbsolutePlus();
            OnValueChange();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Handles one child element per call. All ten handlers are detached first, so loading a
        /// flag neither copies the general value over a value loaded earlier nor raises
        /// ValueChanged. They are reattached once the element has been read.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            TolTAbsolutePlus_VALIDParameter.ValueChanged -= TolTAbsolutePlus_VALIDParameter_ValueChanged;
            TolTAbsoluteMinus_VALIDParameter.ValueChanged -= TolTAbsoluteMinus_VALIDParameter_ValueChanged;
            TolTRelative_VALIDParameter.ValueChanged -= TolTRelative_VALIDParameter_ValueChanged;
            TolZRelative_VALIDParameter.ValueChanged -= TolZRelative_VALIDParameter_ValueChanged;
            TolZAbsolute_VALIDParameter.ValueChanged -= TolZAbsolute_VALIDParameter_ValueChanged;

            TolTAbsolutePlusParameter.ValueChanged -= Tol_ValueChanged;
            TolTAbsoluteMinusParameter.ValueChanged -= Tol_ValueChanged;
            TolTRelativeParameter.ValueChanged -= Tol_ValueChanged;
            TolZRelativeParameter.ValueChanged -= Tol_ValueChanged;
            TolZAbsoluteParameter.ValueChanged -= Tol_ValueChanged;
            // Matches on the local name only, against the same tags given to the parameters in the
            // constructor.
            switch (element.Name.LocalName)
            {
                case "TTPL_VALID": TolTAbsolutePlus_VALIDParameter.LoadXml(element); break;
                case "TTMI_VALID": TolTAbsoluteMinus_VALIDParameter.LoadXml(element); break;
                case "TTRL_VALID": TolTRelative_VALIDParameter.LoadXml(element); break;
                case "ZTRL_VALID": TolZRelative_VALIDParameter.LoadXml(element); break;
                case "ZTAB_VALID": TolZAbsolute_VALIDParameter.LoadXml(element); break;
                case "TTOLPLUS": TolTAbsolutePlusParameter.LoadXml(element); break;
                case "TTOLMINUS": TolTAbsoluteMinusParameter.LoadXml(element); break;
                case "TTOLREL": TolTRelativeParameter.LoadXml(element); break;
                case "ZTOLREL": TolZRelativeParameter.LoadXml(element); break;
                case "ZTOLABS": TolZAbsoluteParameter.LoadXml(element); break;
                // An unrecognised element does not stop loading. It is recorded as a warning
                // carrying this block's tag, the element name and its path.
                default: ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element), ErrorWarningTypes.Warning)); break;
            }

            TolTAbsolutePlus_VALIDParameter.ValueChanged += TolTAbsolutePlus_VALIDParameter_ValueChanged;
            TolTAbsoluteMinus_VALIDParameter.ValueChanged += TolTAbsoluteMinus_VALIDParameter_ValueChanged;
            TolTRelative_VALIDParameter.ValueChanged += TolTRelative_VALIDParameter_ValueChanged;
            TolZRelative_VALIDParameter.ValueChanged += TolZRelative_VALIDParameter_ValueChanged;
            TolZAbsolute_VALIDParameter.ValueChanged += TolZAbsolute_VALIDParameter_ValueChanged;

            TolTAbsolutePlusParameter.ValueChanged += Tol_ValueChanged;
            TolTAbsoluteMinusParameter.ValueChanged += Tol_ValueChanged;
            TolTRelativeParameter.ValueChanged += Tol_ValueChanged;
            TolZRelativeParameter.ValueChanged += Tol_ValueChanged;
            TolZAbsoluteParameter.ValueChanged += Tol_ValueChanged;
        }

        /// <summary>
        /// Replaces the general set, then resynchronises all five pairs with updatingAllTols
        /// raised. Example: with TolTRelative_VALID off and other.TolTRelative equal to 10, the
        /// parameter becomes 10 and read-only. With the flag on and the parameter at 7, it stays 7
        /// and editable, and the getter returns 7.
        /// </summary>
        public void Update(_Tolerances other)
        {
            updatingAllTols = true;

            tols = other;
            UpdateTolTRelative();
            UpdateTolTAbsoluteMinus();
            UpdateTolTAbsolutePlus();
            UpdateTolZRelative();
            UpdateTolZAbsolute();

            // The flag is cleared before notifying, so later value edits are forwarded again. The
            // single event here covers all the copies made above.
            updatingAllTols = false;
            OnValueChange();
        }

        /// <summary>
        /// Copying goes through the copy constructor, so the clone finds its children by position
        /// and takes this instance's tols.
        /// </summary>
        public override object Clone()
        {
            return new _ZoneTolerances(this);
        }

        /// <summary>
        /// The parameter is read-only exactly when its flag is off, and the general value is copied
        /// in only then, so a flagged zone keeps its own value. The copy goes through the setter,
        /// so the parameter may report a change to Tol_ValueChanged.
        /// </summary>
        private void UpdateTolZAbsolute()
        {
            TolZAbsoluteParameter.Data.ValueContent.ReadOnly = !TolZAbsolute_VALID;
            if (!TolZAbsolute_VALID)
            {
                TolZAbsolute = tols.TolZAbsolute;
            }
        }

        /// <summary>
        /// Same rule as UpdateTolZAbsolute, applied to the relative impedance pair.
        /// </summary>
        private void UpdateTolZRelative()
        {
            TolZRelativeParameter.Data.ValueContent.ReadOnly = !TolZRelative_VALID;

            if (!TolZRelative_VALID)
            {
                TolZRelative = tols.TolZRelative;
            }
        }

        private void UpdateTolTRelative()
        {
            TolTRelativeParameter.Data.ValueContent.ReadOnly = !TolTRelative_VALID;
            if (!TolTRelative_VALID)
            {
                TolTRelative = tols.TolTRelative;
            }
        }

        private void UpdateTolTAbsoluteMinus()
        {
            TolTAbsoluteMinusParameter.Data.ValueContent.ReadOnly = !TolTAbsoluteMinus_VALID;
            if (!TolTAbsoluteMinus_VALID)
            {
                TolTAbsoluteMinus = tols.TolTAbsoluteMinus;
            }
        }

        private void UpdateTolTAbsolutePlus()
        {
            TolTAbsolutePlusParameter.Data.ValueContent.ReadOnly = !TolTAbsolutePlus_VALID;
            if (!TolTAbsolutePlus_VALID)
            {
                TolTAbsolutePlus = tols.TolTAbsolutePlus;
            }
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Detaches all ten handlers before the base cleanup. Any exception from detaching or from
        /// base.Dispose is swallowed, so Dispose itself does not throw.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                TolTAbsolutePlus_VALIDParameter.ValueChanged -= TolTAbsolutePlus_VALIDParameter_ValueChanged;
                TolTAbsoluteMinus_VALIDParameter.ValueChanged -= TolTAbsoluteMinus_VALIDParameter_ValueChanged;
                TolTRelative_VALIDParameter.ValueChanged -= TolTRelative_VALIDParameter_ValueChanged;
                TolZRelative_VALIDParameter.ValueChanged -= TolZRelative_VALIDParameter_ValueChanged;
                TolZAbsolute_VALIDParameter.ValueChanged -= TolZAbsolute_VALIDParameter_ValueChanged;

                TolTAbsolutePlusParameter.ValueChanged -= Tol_ValueChanged;
                TolTAbsoluteMinusParameter.ValueChanged -= Tol_ValueChanged;
                TolTRelativeParameter.ValueChanged -= Tol_ValueChanged;
                TolZRelativeParameter.ValueChanged -= Tol_ValueChanged;
                TolZAbsoluteParameter.ValueChanged -= Tol_ValueChanged;
                base.Dispose();
            }
            catch
            {
            }
        }
        #endregion
    }
}
