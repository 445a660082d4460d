/*
 * Groups the default time, power and angle tolerances of a power test into one RioBlock and turns
 * a change in any of them into a single block-level ValueChanged event. Six RioParameterBlock
 * children hold the values, and the typed properties read and write their ValueContent directly.
 * Both constructors subscribe Tol_ValueChanged on every child: the first after creating the
 * parameters, the copy after taking the base-copied children by index, so clones also forward
 * changes. Dispose removes these subscriptions before the base dispose, and Clone goes through the
 * copy constructor.
 */
using System;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    public partial class _PowerTolerances : RioBlock, ICloneable, IDisposable
    {
        #region Events

        /// <summary>
        /// This event is raised with the block itself as sender, not the changed parameter, so
        /// listeners cannot tell from the arguments which tolerance changed.
        /// </summary>
        public event EventHandler ValueChanged;
        /// <summary>
        /// This method is public, so outside code can raise ValueChanged too. The null-conditional
        /// call does nothing when no handler is attached, and a new EventArgs is made on each call.
        /// </summary>
        public void OnValueChange()
        {
            ValueChanged?.Invoke(this, new EventArgs());
        }

        #endregion

        #region Constructors

        public _PowerTolerances(bool forReport)
            : base(forReport, "TOLERANCES", "Tolerances", "Default Tolerances", RIOBlockTypes.POWER_TOLERANCES, XRioVersions.Universal)
        {
            // Order of the AddChild calls below sets the child indexes that the copy constructor
            // reads back by position.
            TolTAbsolutePlusParameter = new RioParameterBlock(forReport, "TTOLPLUS", "Tol. T abs. +", "Time tolerance in positive direction", QuareLia.Rio.ObjectModel.RioDataTypes.Real, 0, DataManager.Constants.RioInfinity, true,
                                                         QuareLia.Arithmetic.Multipliers.Mili, "s", 2, 4);
            TolTAbsoluteMinusParameter = new RioParameterBlock(forReport, "TTOLMINUS", "Tol. T abs. -", "Time tolerance in negative direction", QuareLia.Rio.ObjectModel.RioDataTypes.Real, 0, DataManager.Constants.RioInfinity, true,
                                                         QuareLia.Arithmetic.Multipliers.Mili, "s", 2, 4);
            // Relative tolerances are in percent with no multiplier, whereas the absolute time and
            // power tolerances are built with the Mili multiplier.
            TolTRelativeParameter = new RioParameterBlock(forReport,  "TTOLREL", "Tol. T rel.", "Relative time tolerance", QuareLia.Rio.ObjectModel.RioDataTypes.Real, 0, DataManager.Constants.RioInfinity, true,
                                                         QuareLia.Arithmetic.Multipliers.NoMultiplier, "%", 2, 0);
            TolSRelativeParameter = new RioParameterBlock(forReport,  "STOLREL", "Tol. S rel.", "Relative power tolerance", QuareLia.Rio.ObjectModel.RioDataTypes.Real, 0, DataManager.Constants.RioInfinity, true,
                                                         QuareLia.Arithmetic.Multipliers.NoMultiplier, "%", 2, 0);
            TolSAbsoluteParameter = new RioParameterBlock(forReport,  "STOLABS", "Tol S abs.", "Absolute power tolerance", QuareLia.Rio.ObjectModel.RioDataTypes.Real, 0, DataManager.Constants.RioInfinity, true,
                                                         QuareLia.Arithmetic.Multipliers.Mili, "VA", 2, 4);
            // Angle tolerance is limited to 0.1 to 180 degrees, unlike the others which start at
            // 0.
            TolAngleParameter = new RioParameterBlock(forReport,  "ANGLETOL", "Tol angle", "Angle tolerance", QuareLia.Rio.ObjectModel.RioDataTypes.Real, 0.1, 180, true,
                                                         QuareLia.Arithmetic.Multipliers.NoMultiplier, "°", 2, 4);


            // Subscriptions are made before the defaults are set, so setting the defaults already
            // raises ValueChanged.
            TolTAbsolutePlusParameter.ValueChanged += Tol_ValueChanged;
            TolTAbsoluteMinusParameter.ValueChanged += Tol_ValueChanged;
            TolTRelativeParameter.ValueChanged += Tol_ValueChanged;
            TolSRelativeParameter.ValueChanged += Tol_ValueChanged;
            TolSAbsoluteParameter.ValueChanged += Tol_ValueChanged;
            TolAngleParameter.ValueChanged += Tol_ValueChanged;

            // defaults
            TolTAbsolutePlus        = 0.05;     // [s]
            // Each default lies inside its parameter's range: 0 is the lower bound of TTOLMINUS,
            // and 3.0 sits within the 0.1 to 180 range of the angle.
            TolTAbsoluteMinus       = 0.00;     // [s]
            TolTRelative            = 5.00;     // [%]
            TolSRelative            = 5.00;     // [%]
            TolSAbsolute            = 0.05;     // [VA]
            TolAngle                = 3.0;      // [°]


            AddChild(TolTAbsolutePlusParameter, false);
            AddChild(TolTAbsoluteMinusParameter, false);
            AddChild(TolTRelativeParameter, false);
            AddChild(TolSRelativeParameter, false);
            AddChild(TolSAbsoluteParameter, false);
            AddChild(TolAngleParameter, false);
        }

        public _PowerTolerances(_PowerTolerances other)
            : base(other)
        {
            // Indexes 0 to 5 must match the AddChild order in the other constructor; reordering
            // either one swaps the tolerances.
            TolTAbsolutePlusParameter = (RioParameterBlock)ChildParameters[0];
            TolTAbsoluteMinusParameter = (RioParameterBlock)ChildParameters[1];
            TolTRelativeParameter = (RioParameterBlock)ChildParameters[2];
            TolSRelativeParameter = (RioParameterBlock)ChildParameters[3];
            TolSAbsoluteParameter = (RioParameterBlock)ChildParameters[4];
            TolAngleParameter = (RioParameterBlock)ChildParameters[5];

            // The copied children carry no handlers from the source, so they are subscribed again
            // here.
            TolTAbsolutePlusParameter.ValueChanged += Tol_ValueChanged;
            TolTAbsoluteMinusParameter.ValueChanged += Tol_ValueChanged;
            TolTRelativeParameter.ValueChanged += Tol_ValueChanged;
            TolSRelativeParameter.ValueChanged += Tol_ValueChanged;
            TolSAbsoluteParameter.ValueChanged += Tol_ValueChanged;
            TolAngleParameter.ValueChanged += Tol_ValueChanged;
        }

        ~_PowerTolerances()
        {

        }

        #endregion

        #region Properties

        public RioParameterBlock TolTAbsolutePlusParameter { get; set; }
        public RioParameterBlock TolTAbsoluteMinusParameter { get; set; }
        public RioParameterBlock TolTRelativeParameter { get; set; }
        public RioParameterBlock TolSRelativeParameter { get; set; }
        public RioParameterBlock TolSAbsoluteParameter { get; set; }
        public RioParameterBlock TolAngleParameter { get; set; }

        /// <summary>
        /// The six value properties are thin pass-throughs to ValueContent.Value of their
        /// parameter. Nothing is cached here, so a change made directly on a parameter block is
        /// seen by the next read.
        /// </summary>
        public double TolTAbsolutePlus
        {
            get { return TolTAbsolutePlusParameter.Data.ValueContent.Value; }
            set { TolTAbsolutePlusParameter.Data.ValueContent.Value = value; }
        }
        public double TolTAbsoluteMinus
        {
            get { return TolTAbsoluteMinusParameter.Data.ValueContent.Value; }
            set { TolTAbsoluteMinusParameter.Data.ValueContent.Value = value; }
        }
        public double TolTRelative
        {
            get { return TolTRelativeParameter.Data.ValueContent.Value; }
            set { TolTRelativeParameter.Data.ValueContent.Value = value; }
        }
        public double TolSRelative
        {
            get { return TolSRelativeParameter.Data.ValueContent.Value; }
            set { TolSRelativeParameter.Data.ValueContent.Value = value; }
        }
        public double TolSAbsolute
        {
            get { return TolSAbsoluteParameter.Data.ValueContent.Value; }
            set { TolSAbsoluteParameter.Data.ValueContent.Value = value; }
        }
        /// <summary>
        /// No range check is done here; the 0.1 to 180 range given at construction is held by the
        /// parameter block itself.
        /// </summary>
        public double TolAngle
        {
            get { return TolAngleParameter.Data.ValueContent.Value; }
            set { TolAngleParameter.Data.ValueContent.Value = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// One handler is shared by all six parameters. The parameter's sender and arguments are
        /// dropped, and OnValueChange raises the event again with this block as sender.
        /// </summary>
        private void Tol_ValueChanged(object sender, EventArgs e)
        {
            OnValueChange();
        }

        /// <summary>
        /// The ValueChanged field belongs to the new instance, so a clone starts with no
        /// subscribers of its own. It forwards only its own children's changes, through the
        /// handlers attached in the copy constructor.
        /// </summary>
        public override object Clone()
        {
            return new _PowerTolerances(this);
        }

        /// <summary>
        /// Handlers are removed before the base dispose so the parameters no longer call back into
        /// this block; any exception is swallowed, and a later failure also skips base.Dispose.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                // Removing a handler that is not attached does nothing for C# events, so a second
                // Dispose gets past these lines. A null parameter property would throw here, and
                // the catch would swallow it.
                TolTAbsolutePlusParameter.ValueChanged -= Tol_ValueChanged;
                TolTAbsoluteMinusParameter.ValueChanged -= Tol_ValueChanged;
                TolTRelativeParameter.ValueChanged -= Tol_ValueChanged;
                TolSRelativeParameter.ValueChanged -= Tol_ValueChanged;
                TolSAbsoluteParameter.ValueChanged -= Tol_ValueChanged;
                TolAngleParameter.ValueChanged -= Tol_ValueChanged;

                base.Dispose();
            }
            catch
            {
            }
        }

        #endregion
    }
}
