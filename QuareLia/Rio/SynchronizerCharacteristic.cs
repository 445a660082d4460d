/*
 * Holds a synchronizing characteristic as fifteen child parameter blocks, each a real number with
 * a unit. They cover voltage, frequency and phase-angle differences, their absolute and relative
 * tolerances, dead-zone limits and a minimum synchronization time. The first constructor creates
 * the blocks, writes default values through the typed properties and then registers the blocks as
 * children in a fixed order; the copy constructor recovers its fields from the copied children by
 * that same position. Each double property reads and writes straight through its block's Content,
 * so the blocks are the only storage for the values. Derived members build corner points and
 * combined tolerances from these values, and LoadParameters routes XML elements to the matching
 * block by element name.
 */
using System;
using System.Linq;
using System.Data.Common;
using System.Xml.Linq;
using System.Reflection.Emit;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;
using QuareLia.DataManager;
using ZedGraph;


namespace QuareLia.Rio
{
    /// <summary>
    /// Synchronizing characteristic block
    /// </summary>
    public class SynchronizerCharacteristic : RioBlock, ICloneable, IDisposable
    {
        /// <summary>
        /// Synchronizer characteristic constructor
        /// </summary>
        /// <param name="forReport">Flag indicating whether this parameter is used internally (is referenced by other object)
        /// or it is stand-alone object in a list.</param>
        public SynchronizerCharacteristic(bool forReport) :
            base(forReport, "CHARSYNC", "Characteristic", "Synchronizing characteristic", RIOBlockTypes.SYNCHRO_CHAR, XRioVersions.Universal)
        {
            // Each block gets the element name that LoadParameters matches against, a short label,
            // a description, a unit and further numbers passed as they stand. The blocks must
            // exist before the defaults below are assigned, because every value property
            // dereferences its block.
            this.DVMaxParameter = new RioParameterBlock(forReport, "D_VMAX", "d V>", "Maximal voltage difference", RioDataTypes.Real, 0, 10000000000000000, true, Multipliers.NoMultiplier, "V", 2, 4, XRioVersions.Universal);
            // The D_VMIN row passes a negative first number and zero as the second, the mirror
            // image of the D_VMAX row, matching the negative default given to DVMin below.
            this.DVMinParameter = new RioParameterBlock(forReport, "D_VMIN", "d V<", "Minimal voltage difference", RioDataTypes.Real, -10000000000000000, 0, true, Multipliers.NoMultiplier, "V", 2, 4, XRioVersions.Universal);
            // This absolute voltage tolerance is shared by both voltage limits: TolVMin and
            // TolVMax each pass it to CalculateTolerance.
            this.TolVAbsParameter = new RioParameterBlock(forReport, "VTOLABS", "Tol.V abs.", "Absolute tolerance for D - Vmin and D - Vmax", RioDataTypes.Real, 0, 10000000000000000, true, Multipliers.NoMultiplier, "V", 2, 4, XRioVersions.Universal);
            // The relative tolerance rows use "%" as unit and 100 as their second number;
            // CalculateTolerance divides these values by 100 before use.
            this.TolVRelParameter = new RioParameterBlock(forReport, "VTOLREL", "Tol.V rel.", "Relative tolerance for D - Vmin and D - max", RioDataTypes.Real, 0, 100, true, Multipliers.NoMultiplier, "%", 2, 0, XRioVersions.Universal);
            this.DFMaxParameter = new RioParameterBlock(forReport, "D_FMAX", "d f >", "Maximal frequency difference", RioDataTypes.Real, 0, 10000000000000000, true, Multipliers.NoMultiplier, "Hz", 2, 4, XRioVersions.Universal);
            // As with D_VMIN, the minimum frequency row is the sign mirror of D_FMAX, matching the
            // default of -0.1 below.
            this.DFMinParameter = new RioParameterBlock(forReport, "D_FMIN", "d f <", "Minimal frequency difference", RioDataTypes.Real, -10000000000000000, 0, true, Multipliers.NoMultiplier, "Hz", 2, 4, XRioVersions.Universal);
            // This absolute frequency tolerance is shared by TolFMin and TolFMax.
            this.TolFAbsParameter = new RioParameterBlock(forReport, "FTOLABS", "Tol.f abs.", "Absolute tolerance for frequency difference", RioDataTypes.Real, 0, 10000000000000000, true, Multipliers.NoMultiplier, "Hz", 2, 4, XRioVersions.Universal);
            this.TolFRelParameter = new RioParameterBlock(forReport, "FTOLREL", "Tol.f rel.", "Relative tolerance for frequency difference", RioDataTypes.Real, 0, 100, true, Multipliers.NoMultiplier, "%", 2, 0, XRioVersions.Universal);
            this.DPhiParameter = new RioParameterBlock(forReport, "D_PHASEANGLE", "d phi", "Maximal phase difference", RioDataTypes.Real, 0, 180, true, Multipliers.NoMultiplier, "°", 2, 4, XRioVersions.Universal);
            this.TolPhiAbsParameter = new RioParameterBlock(forReport, "PHASEANGLE_TOLABS", "Tol.phi abs.", "Absolute tolerance of phase difference", RioDataTypes.Real, 0, 180, true, Multipliers.NoMultiplier, "°", 2, 4, XRioVersions.Universal);
            this.TolPhiRelParameter = new RioParameterBlock(forReport, "PHASEANGLE_TOLREL", "Tol.phi rel.", "Relative tolerance of phase difference", RioDataTypes.Real, 0, 100, true, Multipliers.NoMultiplier, "%", 2, 0, XRioVersions.Universal);
            this.InnerLimitParameter = new RioParameterBlock(forReport, "INNER_LIMIT", "| d fmin |", "Dead zone inner limit", RioDataTypes.Real, 0, 10000000000000000, true, Multipliers.NoMultiplier, "Hz", 2, 4, XRioVersions.Universal);
            this.OuterLimitParameter = new RioParameterBlock(forReport, "OUTER_LIMIT", "| d fmax |", "Dead zone outer limit", RioDataTypes.Real, 0, 10000000000000000, true, Multipliers.NoMultiplier, "Hz", 2, 4, XRioVersions.Universal);
            this.MinSyncTimeParameter = new RioParameterBlock(forReport, "MIN_SYNC_TIME", "Min sync time", "Minimum synchronization time", RioDataTypes.Real, 0, 10000000000000000, true, Multipliers.NoMultiplier, "s", 2, 4, XRioVersions.Universal);
            this.MinSyncTimeTolParameter = new RioParameterBlock(forReport, "MIN_SYNC_TIME_TOL", "Min sync time tol", "Minimum synchronization time tolerance", RioDataTypes.Real, 0, 100, true, Multipliers.NoMultiplier, "%", 2, 0, XRioVersions.Universal);



            // Defaults are written through the properties into each block's Content. With these
            // values the limits form a box from -0.1 to 0.1 Hz and from -2 to 2 V, whose corners
            // the PointPair properties below return.
            this.DVMax = 2;
            this.DVMin = -2;
            this.DFMax = 0.1;
            this.DFMin = -0.1;
            this.DPhi = 20;

            // Default inner dead-zone limit 0.04 Hz lies below the outer 0.08 Hz; the class itself
            // does not enforce that ordering when values are later set or loaded.
            this.InnerLimit = 0.04;
            this.OuterLimit = 0.08;

            // With these defaults the relative and absolute voltage tolerances meet exactly at the
            // limits: 3 % of |±2| V is 0.06 V, equal to TolVAbs, so TolVMax and TolVMin both give
            // 0.06.
            this.TolVAbs = 0.06;
            this.TolVRel = 3;

            // Likewise 3 % of |±0.1| Hz is 0.003 Hz, equal to TolFAbs, so TolFMax and TolFMin both
            // give 0.003.
            this.TolFAbs = 0.003;
            this.TolFRel = 3;

            // Phase defaults follow the same pattern: 3 % of the default DPhi of 20 degrees is
            // 0.6, equal to TolPhiAbs.
            this.TolPhiAbs = 0.6;
            this.TolPhiRel = 3;

            // Both minimum synchronization time values start at zero.
            this.MinSyncTime = 0;
            this.MinSyncTimeTol = 0;





            // The order of these AddChild calls fixes each block's index in ChildParameters, and
            // the copy constructor relies on it. Inserting or reordering a call here requires
            // changing the indices there to match.
            this.AddChild(this.DVMaxParameter, false);
            this.AddChild(this.DVMinParameter, false);
            this.AddChild(this.TolVAbsParameter, false);
            this.AddChild(this.TolVRelParameter, false);
            this.AddChild(this.DFMaxParameter, false);
            this.AddChild(this.DFMinParameter, false);
            this.AddChild(this.TolFAbsParameter, false);
            this.AddChild(this.TolFRelParameter, false);
            this.AddChild(this.DPhiParameter, false);
            this.AddChild(this.TolPhiAbsParameter, false);
            this.AddChild(this.TolPhiRelParameter, false);
            this.AddChild(this.InnerLimitParameter, false);
            this.AddChild(this.OuterLimitParameter, false);
            this.AddChild(this.MinSyncTimeParameter, false);
            this.AddChild(this.MinSyncTimeTolParameter, false);

        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="other">Other synchronizer characteristic</param>
        public SynchronizerCharacteristic(SynchronizerCharacteristic other) 
            : base(other)
        {
            // The base copy constructor supplies the copied children, and these casts pick them by
            // position 0 to 14 in the order of the AddChild calls above. A child at one of these
            // positions that is not a RioParameterBlock makes the cast throw InvalidCastException.
            this.DVMaxParameter = (RioParameterBlock)this.ChildParameters[0];
            this.DVMinParameter = (RioParameterBlock)this.ChildParameters[1];
            this.TolVAbsParameter = (RioParameterBlock)this.ChildParameters[2];
            this.TolVRelParameter = (RioParameterBlock)this.ChildParameters[3];
            this.DFMaxParameter = (RioParameterBlock)this.ChildParameters[4];
            this.DFMinParameter = (RioParameterBlock)this.ChildParameters[5];
            this.TolFAbsParameter = (RioParameterBlock)this.ChildParameters[6];
            this.TolFRelParameter = (RioParameterBlock)this.ChildParameters[7];
            this.DPhiParameter = (RioParameterBlock)this.ChildParameters[8];
            this.TolPhiAbsParameter = (RioParameterBlock)this.ChildParameters[9];
            this.TolPhiRelParameter = (RioParameterBlock)this.ChildParameters[10];
            this.InnerLimitParameter = (RioParameterBlock)this.ChildParameters[11];
            this.OuterLimitParameter = (RioParameterBlock)this.ChildParameters[12];
            this.MinSyncTimeParameter = (RioParameterBlock)this.ChildParameters[13];
            this.MinSyncTimeTolParameter = (RioParameterBlock)this.ChildParameters[14];
            
        }

        /// <summary>
        /// Desctructor
        /// </summary>
        ~SynchronizerCharacteristic()
        {
        }


        /// <summary>
        /// DVMax parameter (SynchroCharParameter.ID == 'D_VMAX')
        /// </summary>
        public RioParameterBlock DVMaxParameter { get; set; }

        /// <summary>
        /// DVMin parameter (SynchroCharParameter.ID == 'D_VMIN')
        /// </summary>
        public RioParameterBlock DVMinParameter { get; set; }

        /// <summary>
        /// TolVAbs parameter (SynchroCharParameter.ID == 'VTOLABS')
        /// </summary>
        public RioParameterBlock TolVAbsParameter { get; set; }

        /// <summary>
        /// TolVRel parameter (SynchroCharParameter.ID == 'VTOLREL')
        /// </summary>
        public RioParameterBlock TolVRelParameter { get; set; }

        /// <summary>
        /// DFMax parameter (SynchroCharParameter.ID == 'D_FMAX')
        /// </summary>
        public RioParameterBlock DFMaxParameter { get; set; }

        /// <summary>
        /// DFMin parameter (SynchroCharParameter.ID == 'D_FMIN')
        /// </summary>
        public RioParameterBlock DFMinParameter { get; set; }

        /// <summary>
        /// TolFAbs parameter (SynchroCharParameter.ID == 'FTOLABS')
        /// </summary>
        public RioParameterBlock TolFAbsParameter { get; set; }

        /// <summary>
        /// TolFRel parameter (SynchroCharParameter.ID == 'FTOLREL')
        /// </summary>
        public RioParameterBlock TolFRelParameter { get; set; }

        /// <summary>
        /// DPhi parameter (SynchroCharParameter.ID == 'D_PHASEANGLE')
        /// </summary>
        public RioParameterBlock DPhiParameter { get; set; }

        /// <summary>
        /// TolPhiAbs parameter (SynchroCharParameter.ID =
        /// 'PHASEANGLE_TOLABS')
        /// </summary>
        public RioParameterBlock TolPhiAbsParameter { get; set; }

        /// <summary>
        /// TolPhiRel parameter (SynchroCharParameter.ID = 'PHASEANGLE_TOLREL')
        /// </summary>
        public RioParameterBlock TolPhiRelParameter { get; set; }

        /// <summary>
        /// InnerLimit parameter (SynchroCharParameter.ID =
        /// 'INNER_LIMIT')
        /// </summary>
        public RioParameterBlock InnerLimitParameter { get; set; }

        /// <summary>
        /// OuterLimit parameter (SynchroCharParameter.ID =
        /// 'OUTER_LIMIT')
        /// </summary>
        public RioParameterBlock OuterLimitParameter { get; set; }

        /// <summary>
        /// MinSyncTime parameter (SynchroCharParameter.ID =
        /// 'MIN_SYNC_TIME')
        /// </summary>
        public RioParameterBlock MinSyncTimeParameter { get; set; }

        /// <summary>
        /// MinSyncTimeTol parameter (SynchroCharParameter.ID =
        /// 'MIN_SYNC_TIME_TOL')
        /// </summary>
        public RioParameterBlock MinSyncTimeTolParameter { get; set; }


        /// <summary>
        /// DVMax value
        /// </summary>
        public double DVMax
        {
            // Every value property casts the block's Data.Value to Content with as. If it holds
            // some other type, the cast yields null and reading or writing Value throws
            // NullReferenceException. A setter changes the block itself; this class keeps no
            // separate copy of the number.
            get { return (this.DVMaxParameter.Data.Value as Content).Value; }
            set { (this.DVMaxParameter.Data.Value as Content).Value = value; }
        }

        /// <summary>
        /// DVMin value
        /// </summary>
        public double DVMin
        {
            // DVMin defaults to -2; CalculateTolerance takes its absolute value, so a negative
            // minimum still yields a positive tolerance.
            get { return (this.DVMinParameter.Data.Value as Content).Value; }
            set { (this.DVMinParameter.Data.Value as Content).Value = value; }
        }

        /// <summary>
        /// Absolute tolerance for D - Vmin and D - Vmax
        /// </summary>
        public double TolVAbs
        {
            get { return (this.TolVAbsParameter.Data.Value as Content).Value; }
            set { (this.TolVAbsParameter.Data.Value as Content).Value = value; }
        }

        /// <summary>
        /// Relative tolerance for D - Vmin and D - Vmax.
        /// </summary>
        public double TolVRel
        {
            get { return (this.TolVRelParameter.Data.Value as Content).Value; }
            set { (this.TolVRelParameter.Data.Value as Content).Value = value; }
        }

        /// <summary>
        /// Maximal frequency difference.
        /// </summary>
        public double DFMax
        {
            get { return (this.DFMaxParameter.Data.Value as Content).Value; }
            set { (this.DFMaxParameter.Data.Value as Content).Value = value; }
        }

        /// <summary>
        /// Minimal frequency difference.
        /// </summary>
        public double DFMin
        {
            get { return (this.DFMinParameter.Data.Value as Content).Value; }
            set { (this.DFMinParameter.Data.Value as Content).Value = value; }
        }

        /// <summary>
        /// Absolute tolerance for D - Fmin and D - Fmax.
        /// </summary>
        public double TolFAbs
        {
            get { return (this.TolFAbsParameter.Data.Value as Content).Value; }
            set { (this.TolFAbsParameter.Data.Value as Content).Value = value; }
        }

        /// <summary>
        /// Relative tolerance for D - Fmin and D - Fmax
        /// </summary>
        public double TolFRel
        {
            get { return (this.TolFRelParameter.Data.Value as Content).Value; }
            set { (this.TolFRelParameter.Data.Value as Content).Value = value; }
        }

        /// <summary>
        /// Maximal phase difference
        /// </summary>
        public double DPhi
        {
            get { return (this.DPhiParameter.Data.Value as Content).Value; }
            set { (this.DPhiParameter.Data.Value as Content).Value = value; }
        }

        /// <summary>
        /// Absolute tolerance for phase difference.
        /// </summary>
        public double TolPhiAbs
        {
            get { return (this.TolPhiAbsParameter.Data.Value as Content).Value; }
            set { (this.TolPhiAbsParameter.Data.Value as Content).Value = value; }
        }

        /// <summary>
        /// Relative tolerance for phase difference.
        /// </summary>
        public double TolPhiRel
        {
            get { return (this.TolPhiRelParameter.Data.Value as Content).Value; }
            set { (this.TolPhiRelParameter.Data.Value as Content).Value = value; }
        }

        /// <summary>
        /// Dead zone inner limit.
        /// </summary>
        public double InnerLimit
        {
            get { return (this.InnerLimitParameter.Data.Value as Content).Value; }
            set { (this.InnerLimitParameter.Data.Value as Content).Value = value; }
        }

        /// <summary>
        /// Dead zone outer limit.
        /// </summary>
        public double OuterLimit
        {
            get { return (this.OuterLimitParameter.Data.Value as Content).Value; }
            set { (this.OuterLimitParameter.Data.Value as Content).Value = value; }
        }

        /// <summary>
        /// Minimal syncronization time.
        /// </summary>
        public double MinSyncTime
        {
            get { return (this.MinSyncTimeParameter.Data.Value as Content).Value; }
            set { (this.MinSyncTimeParameter.Data.Value as Content).Value = value; }
        }

        /// <summary>
        /// Minimal syncronization time tolerance.
        /// </summary>
        public double MinSyncTimeTol
        {
            get { return (this.MinSyncTimeTolParameter.Data.Value as Content).Value; }
            set { (this.MinSyncTimeTolParameter.Data.Value as Content).Value = value; }
        }

        /// <summary>
        /// Corner point (DFMin, DVMax) of the characteristic.
        /// </summary>
        public PointPair DFMin_DVMax
        {
            get
            {
                // Each corner property builds a new PointPair with frequency difference as X and
                // voltage difference as Y, so changing the returned point does not alter the
                // characteristic. With the defaults this corner is (-0.1, 2).
                return new PointPair(DFMin, DVMax);
            }
        }

        /// <summary>
        /// Corner point (DFMin, DVMin) of the characteristic.
        /// </summary>
        public PointPair DFMin_DVMin
        {
            get
            {
                // With the defaults this corner is (-0.1, -2).
                return new PointPair(DFMin, DVMin);
            }
        }

        /// <summary>
        /// Corner point (DFMax, DVMin) of the characteristic.
        /// </summary>
        public PointPair DFMax_DVMin
        {
            get
            {
                // With the defaults this corner is (0.1, -2).
                return new PointPair(DFMax, DVMin);
            }
        }

        /// <summary>
        /// Corner point (DFMax, DVMax) of the characteristic.
        /// </summary>
        public PointPair DFMax_DVMax
        {
            get
            {
                // With the defaults this corner is (0.1, 2).
                return new PointPair(DFMax, DVMax);
            }
        }

        /// <summary>
        /// Calculates frequency tolerance at min 
        /// </summary>
        public double TolFMin
        {
            get
            {
                // Uses the frequency tolerances shared with TolFMax. For DFMin = -0.5, TolFRel = 3
                // and TolFAbs = 0.003, the relative part is 0.015, which is larger, so 0.015 is
                // returned.
                return CalculateTolerance(this.DFMin, this.TolFRel, this.TolFAbs);
            }
        }

        /// <summary>
        /// Calculates voltage tolerance at min 
        /// </summary>
        public double TolVMin
        {
            get
            {
                // For DVMin = -1, TolVRel = 3 and TolVAbs = 0.06, the relative part is 0.03, so
                // the absolute 0.06 is returned.
                return CalculateTolerance(this.DVMin, this.TolVRel, this.TolVAbs);
            }
        }

        /// <summary>
        /// Calculates frequency tolerance at max 
        /// </summary>
        public double TolFMax
        {
            get
            {
                return CalculateTolerance(this.DFMax, this.TolFRel, this.TolFAbs);
            }
        }

        /// <summary>
        /// Calculates voltage tolerance at max 
        /// </summary>
        public double TolVMax
        {
            get
            {
                return CalculateTolerance(this.DVMax, this.TolVRel, this.TolVAbs);
            }
        }


        /// <summary>
        /// Calculates the tolerance as the larger of the relative and the absolute tolerance.
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="tolRel">The relative tolerance in percent</param>
        /// <param name="tolAbs">The absolute tolerance</param>
        /// <returns></returns>
        public double CalculateTolerance(double value, double tolRel, double tolAbs)
        {
            // Math.Abs makes a negative limit give the same tolerance as its positive mirror, and
            // tolRel is a percentage, hence the division by 100. With value 0 the result is
            // tolAbs, and the result is never smaller than tolAbs.
            return Math.Max(Math.Abs(value) * tolRel / 100, tolAbs);
        }


        /// <summary>
        /// It loads the characteristic parameters from xml file.
        /// </summary>
        /// <param name="element"></param>
        public override void LoadParameters(XElement element)
        {
            // Called with one child element at a time. The local name, ignoring any namespace,
            // selects the block, and that block reads its own data through LoadXml, so a name
            // appearing twice is passed to the same block twice.
            switch (element.Name.LocalName)
            {
                case "D_VMAX":
                    this.DVMaxParameter.LoadXml(element);
                    break;

                case "D_VMIN":
                    this.DVMinParameter.LoadXml(element);
                    break;

                case "VTOLABS":
                    this.TolVAbsParameter.LoadXml(element);
                    break;

                case "VTOLREL":
                    this.TolVRelParameter.LoadXml(element);
                    break;

                case "D_FMAX":
                    this.DFMaxParameter.LoadXml(element);
                    break;

                case "D_FMIN":
                    this.DFMinParameter.LoadXml(element);
                    break;

                case "FTOLABS":
                    this.TolFAbsParameter.LoadXml(element);
                    break;

                case "FTOLREL":
                    this.TolFRelParameter.LoadXml(element);
                    break;

                case "D_PHASEANGLE":
                    this.DPhiParameter.LoadXml(element);
                    break;

                case "PHASEANGLE_TOLABS":
                    this.TolPhiAbsParameter.LoadXml(element);
                    break;

                case "PHASEANGLE_TOLREL":
                    this.TolPhiRelParameter.LoadXml(element);
                    break;

                case "INNER_LIMIT":
                    this.InnerLimitParameter.LoadXml(element);
                    break;

                case "OUTER_LIMIT":
                    this.OuterLimitParameter.LoadXml(element);
                    break;

                case "MIN_SYNC_TIME":
                    this.MinSyncTimeParameter.LoadXml(element);
                    break;

                case "MIN_SYNC_TIME_TOL":
                    this.MinSyncTimeTolParameter.LoadXml(element);
                    break;

                default:
                    // An unrecognized name leaves every block untouched and only adds a warning
                    // recording this block's tag, the element name and its path.
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, element.Name.LocalName,
                        Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;

            }
        }

        /// <summary>Copies the characteristic.</summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The copy constructor rebuilds the typed fields from the clone's own ChildParameters
            // list, so the clone's properties read and write the children held by the clone.
            return new SynchronizerCharacteristic(this);
        }
    }
}
