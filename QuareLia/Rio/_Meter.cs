/*
 * Models a meter function block as a RioBlock whose fourteen settings live in RioParameterBlock
 * children, with typed properties that read and write each child's Data. The first constructor
 * creates the children, sets their defaults through those properties and adds them in a fixed
 * order. The copy constructor, used by Clone, finds the children again by that position. Seven
 * further Arithmetic.Content values for meter constants and PT/CT ratings are held outside the
 * child list and copied one by one.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    /// <summary>
    /// The base call fixes the block key "METER", the display name "Meter", the block type
    /// RIOBlockTypes.METER and XRioVersions.Universal for every meter block.
    /// </summary>
    public class _Meter : RioBlock
    {
        /// <summary>
        /// The same forReport flag goes to the base block and to every parameter block built here,
        /// so all children match the parent.
        /// </summary>
        public _Meter(bool forReport) :
            base(forReport,
                 "METER", "Meter",
                 "Meter function block",
                 RIOBlockTypes.METER, XRioVersions.Universal)
        {
            // This is an enumeration parameter whose choices come from MeterTypes. Its EnumList is
            // set right after construction, and the cast needs Data to be an _Enumeration, or the
            // assignment throws NullReferenceException.
            MeterTypeParameter = new RioParameterBlock(forReport,
                                                       "TYPE", "Meter-Type",
                                                       "Type of meter",
                                                       RioDataTypes.Enumeration,
                                                       -DataManager.Constants.RioInfinity,
                                                       DataManager.Constants.RioInfinity,
                                                       true,
                                                       Arithmetic.Multipliers.NoMultiplier,
                                                       "",
                                                       2);
            (MeterTypeParameter.Data as _Enumeration).EnumList = typeof(MeterTypes).ToStringList();
            // SinglePhase, GatedMechanism and ThreeWire share one pattern: Boolean data, bounds of
            // plus and minus RioInfinity, no multiplier and an empty unit.
            SinglePhaseParameter = new RioParameterBlock(forReport,
                                                         "SINGLEPHASE", "Single-phase test   ",
                                                         "Controls whether the test is single-phase",
                                                         RioDataTypes.Boolean,
                                                         -DataManager.Constants.RioInfinity,
                                                         DataManager.Constants.RioInfinity,
                                                         true,
                                                         Arithmetic.Multipliers.NoMultiplier,
                                                         "",
                                                         2);
            GateMechanismParameter = new RioParameterBlock(forReport,
                                                         "GATED_MECHANISM", "Gated Mechanism test",
                                                         "Special mechanism test desired",
                                                         RioDataTypes.Boolean,
                                                         -DataManager.Constants.RioInfinity,
                                                         DataManager.Constants.RioInfinity,
                                                         true,
                                                         Arithmetic.Multipliers.NoMultiplier,
                                                         "",
                                                         2);
            ThreeWireParameter = new RioParameterBlock(forReport,
                                                       "THREEWIRE", "3-wire",
                                                       "Meter is 3-wire",
                                                       RioDataTypes.Boolean,
                                                       -DataManager.Constants.RioInfinity,
                                                       DataManager.Constants.RioInfinity,
                                                       true,
                                                       Arithmetic.Multipliers.NoMultiplier,
                                                       "",
                                                       2);
            // The enumeration list comes from MeterEnergyDirection. The Direction property stores
            // its numeric value, 0 for EXPORTING and 1 for IMPORTING.
            DirectionParameter = new RioParameterBlock(forReport,
                                                       "DIRECTION", "Direction",
                                                       "Energy direction",
                                                       RioDataTypes.Enumeration,
                                                       -DataManager.Constants.RioInfinity,
                                                       DataManager.Constants.RioInfinity,
                                                       true,
                                                       Arithmetic.Multipliers.NoMultiplier,
                                                       "",
                                                       2);
            (DirectionParameter.Data as _Enumeration).EnumList = typeof(MeterEnergyDirection).ToStringList();
            // The choices come from MeterExportingDirections, and the ExportingDirection property
            // reads and writes this parameter.
            ExportingDirectionParameter = new RioParameterBlock(forReport,
                                                       "EXPORTDIR", "Exp.Dir.System",
                                                       "Exporting direction system",
                                                       RioDataTypes.Enumeration,
                                                       -DataManager.Constants.RioInfinity,
                                                       DataManager.Constants.RioInfinity,
                                                       true,
                                                       Arithmetic.Multipliers.NoMultiplier,
                                                       "",
                                                       2);
            (ExportingDirectionParameter.Data as _Enumeration).EnumList = typeof(MeterExportingDirections).ToStringList();
            // The choices come from MeterQuadrantSelections. The default set below is ALL, stored
            // as 3.
            QuadrantParameter = new RioParameterBlock(forReport,
                                                       "QUADRANT", "Quadrant",
                                                       "Select the quadrant for your meter",
                                                       RioDataTypes.Enumeration,
                                                       -DataManager.Constants.RioInfinity,
                                                       DataManager.Constants.RioInfinity,
                                                       true,
                                                       Arithmetic.Multipliers.NoMultiplier,
                                                       "",
                                                       2);
            (QuadrantParameter.Data as _Enumeration).EnumList = typeof(MeterQuadrantSelections).ToStringList();
            // The choices come from MeterPulseTypes. The PulseType property defaults to
            // ACTIVE_HIGH, stored as 0.
            PulseTypeParameter = new RioParameterBlock(forReport,
                                                       "PULSE_TYPE", "Pulse Type",
                                                       "Select the pulse type",
                                                       RioDataTypes.Enumeration,
                                                       -DataManager.Constants.RioInfinity,
                                                       DataManager.Constants.RioInfinity,
                                                       true,
                                                       Arithmetic.Multipliers.NoMultiplier,
                                                       "",
                                                       2);
            (PulseTypeParameter.Data as _Enumeration).EnumList = typeof(MeterPulseTypes).ToStringList();
            // String data, reached through CertificationDirection by the SText of the Content held
            // in Data.Value, not by a numeric value.
            CertificationDirectionParameter = new RioParameterBlock(forReport,
                                                       "CERTIFIED", "Certified",
                                                           "Certfication declaration",
                                                       RioDataTypes.String,
                                                       -DataManager.Constants.RioInfinity,
                                                       DataManager.Constants.RioInfinity,
                                                       true,
                                                       Arithmetic.Multipliers.NoMultiplier,
                                                       "",
                                                       2);
            // Real value bounded from 0.01 to 10. This is the one parameter here given false in
            // the argument after the bounds, where the others pass true. The default set below,
            // 0.5, lies inside the range.
            ClassParameter = new RioParameterBlock(forReport,
                                                       "CLASS", "Class",
                                                       "Meter class",
                                                       RioDataTypes.Real,
                                                       .01,
                                                       10,
                                                       false,
                                                       Arithmetic.Multipliers.NoMultiplier,
                                                       "",
                                                       2);
            // Integer data bounded from 0 to 65535. The value is still stored as a Content double,
            // so the PulsesPerRotation getter casts it back to int.
            PulsesPerRotationParameter = new RioParameterBlock(forReport,
                                                       "PULSES_PER_REV", "Pulses / Rotation",
                                                       "Pulses per rotation",
                                                       RioDataTypes.Integer,
                                                       0,
                                                       65535,
                                                       true,
                                                       Arithmetic.Multipliers.NoMultiplier,
                                                       "",
                                                       2);
            // Real value in seconds from 0 to 18000. The SettingTime property reads and writes it,
            // with a default of 5.
            SettingTimeParameter = new RioParameterBlock(forReport,
                                                       "SETTLING", "Settling time",
                                                       "Time for stable operation",
                                                       RioDataTypes.Real,
                                                       0,
                                                       18000,
                                                       true,
                                                       Arithmetic.Multipliers.NoMultiplier,
                                                       "s",
                                                       2);
            // Real value bounded from 0 to 5e11 with unit "Pul/kWh". It is set to 750 below
            // through MeterConstant.
            MeterConstantParameter = new RioParameterBlock(forReport,
                                                       "CONSTANT", "Meter Constant",
                                                       "Meter Constant\t(Pulses/Quantity)",
                                                       RioDataTypes.Real,
                                                       0,
                                                       500000000000,
                                                       true,
                                                       Arithmetic.Multipliers.NoMultiplier,
                                                       "Pul/kWh",
                                                       2);
            // Bounded from 100 to 200 with unit "%". This is the only call here with an extra
            // trailing argument, 0. The default of 120 lies inside the range.
            CreepTimeFactorParameter = new RioParameterBlock(forReport,
                                                       "CREEP_TIME_FACTOR", "Creep Time Factor",
                                                       "Multiplier for the Creep Test Time",
                                                       RioDataTypes.Real,
                                                       100,
                                                       200,
                                                       true,
                                                       Arithmetic.Multipliers.NoMultiplier,
                                                       "%",
                                                       2,
                                                       0);


            // These Content values are kept only as properties and never passed to AddChild, so
            // they are not in ChildParameters. That is why the copy constructor must rebuild and
            // copy them itself.
            MeterConstantParameterSecQP = new Arithmetic.Content(FormatTypes.Voltage, "kWh/Pul", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty,
                                        0, DataManager.Constants.RioInfinity, -DataManager.Constants.RioInfinity, false, "na", "na", "", false);
            MeterConstantParameterPrimPQ = new Arithmetic.Content(FormatTypes.Voltage, "Pul/MWh", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty,
                                        0, DataManager.Constants.RioInfinity, -DataManager.Constants.RioInfinity, false, "na", "na", "", false);
            MeterConstantParameterPrimQP = new Arithmetic.Content(FormatTypes.Voltage, "MWh/Pul", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty,
                                        0, DataManager.Constants.RioInfinity, -DataManager.Constants.RioInfinity, false, "na", "na", "", false);
            // Both PT values are built with FormatTypes.Voltage and both CT values with
            // FormatTypes.Current. These four pass true where the three meter-constant contents
            // above pass false.
            PTPrimary = new Arithmetic.Content(FormatTypes.Voltage, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty,
                                        0, DataManager.Constants.RioInfinity, -DataManager.Constants.RioInfinity, true, "na", "na", "", false);
            PTSecondary = new Arithmetic.Content(FormatTypes.Voltage, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty,
                                        0, DataManager.Constants.RioInfinity, -DataManager.Constants.RioInfinity, true, "na", "na", "", false);
            CTPrimary = new Arithmetic.Content(FormatTypes.Current, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty,
                        0, DataManager.Constants.RioInfinity, -DataManager.Constants.RioInfinity, true, "na", "na", "", false);
            CTSecondary = new Arithmetic.Content(FormatTypes.Current, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty,
                        0, DataManager.Constants.RioInfinity, -DataManager.Constants.RioInfinity, true, "na", "na", "", false);

            // The meter type parameter is marked read-only before its default is written.
            MeterTypeParameter.Data.ReadOnly = true;
            // Each default goes through its typed property and so lands in the matching child's
            // Data. These assignments depend on every parameter block above already existing.
            MeterType = MeterTypes.MULTIFUNCTION;
            SinglePhase = false;
            GateMechanism = false;
            ThreeWire = false;
            Direction = MeterEnergyDirection.EXPORTING;
            ExportingDirection = MeterExportingDirections.POSITIVE;
            Quadrant = MeterQuadrantSelections.ALL;
            PulseType = MeterPulseTypes.ACTIVE_HIGH;
            CertificationDirection = "Meter-Type";
            Class = .5;
            PulsesPerRotation = 1;
            SettingTime = 5;
            MeterConstant = 750;
            CreepTimeFactor = 120;

            // The order of these calls sets the indices 0 to 13 that the copy constructor reads
            // from ChildParameters. Adding, removing or reordering a child here must be matched
            // there.
            AddChild(MeterTypeParameter, false);
            AddChild(SinglePhaseParameter, false);
            AddChild(GateMechanismParameter, false);
            AddChild(ThreeWireParameter, false);
            AddChild(DirectionParameter, false);
            AddChild(ExportingDirectionParameter, false);
            AddChild(QuadrantParameter, false);
            AddChild(PulseTypeParameter, false);
            AddChild(CertificationDirectionParameter, false);
            AddChild(ClassParameter, false);
            AddChild(PulsesPerRotationParameter, false);
            AddChild(SettingTimeParameter, false);
            AddChild(MeterConstantParameter, false);
            AddChild(CreepTimeFactorParameter, false);
        }
        /// <summary>
        /// Runs the base copy first and then picks up the fourteen parameter blocks by position.
        /// The standalone Content values do not take part in the base copy.
        /// </summary>
        public _Meter(_Meter other)
            : base(other)
        {
            // Each index must match the position given by the AddChild sequence in the first
            // constructor. A block of another type at that position turns into null through the as
            // cast.
            MeterTypeParameter = ChildParameters[0] as RioParameterBlock;
            SinglePhaseParameter = ChildParameters[1] as RioParameterBlock;
            GateMechanismParameter = ChildParameters[2] as RioParameterBlock;
            ThreeWireParameter = ChildParameters[3] as RioParameterBlock;
            DirectionParameter = ChildParameters[4] as RioParameterBlock;
            ExportingDirectionParameter = ChildParameters[5] as RioParameterBlock;
            QuadrantParameter = ChildParameters[6] as RioParameterBlock;
            PulseTypeParameter = ChildParameters[7] as RioParameterBlock;
            CertificationDirectionParameter = ChildParameters[8] as RioParameterBlock;
            ClassParameter = ChildParameters[9] as RioParameterBlock;
            PulsesPerRotationParameter = ChildParameters[10] as RioParameterBlock;
            SettingTimeParameter = ChildParameters[11] as RioParameterBlock;
            MeterConstantParameter = ChildParameters[12] as RioParameterBlock;
            CreepTimeFactorParameter = ChildParameters[13] as RioParameterBlock;

            // The meter-constant and PT/CT contents are built new, and the values held by the
            // source object are then carried into the copy.
            MeterConstantParameterSecQP = new Arithmetic.Content(FormatTypes.Voltage, "kWh/Pul", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty,
                                        0, DataManager.Constants.RioInfinity, -DataManager.Constants.RioInfinity, false, "na", "na", "", false);
            MeterConstantParameterPrimPQ = new Arithmetic.Content(FormatTypes.Voltage, "Pul/MWh", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty,
                                        0, DataManager.Constants.RioInfinity, -DataManager.Constants.RioInfinity, false, "na", "na", "", false);
            MeterConstantParameterPrimQP = new Arithmetic.Content(FormatTypes.Voltage, "MWh/Pul", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty,
                                        0, DataManager.Constants.RioInfinity, -DataManager.Constants.RioInfinity, false, "na", "na", "", false);
            PTPrimary = new Arithmetic.Content(FormatTypes.Voltage, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty,
                                        0, DataManager.Constants.RioInfinity, -DataManager.Constants.RioInfinity, true, "na", "na", "", false);
            PTSecondary = new Arithmetic.Content(FormatTypes.Voltage, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty,
                                        0, DataManager.Constants.RioInfinity, -DataManager.Constants.RioInfinity, true, "na", "na", "", false);
            CTPrimary = new Arithmetic.Content(FormatTypes.Current, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty,
                        0, DataManager.Constants.RioInfinity, -DataManager.Constants.RioInfinity, true, "na", "na", "", false);
            CTSecondary = new Arithmetic.Content(FormatTypes.Current, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty,
                        0, DataManager.Constants.RioInfinity, -DataManager.Constants.RioInfinity, true, "na", "na", "", false);

            // Only Value is carried over from the source. Every other setting of these contents
            // comes from the construction calls above, so it stays identical to a freshly built
            // meter.
            MeterConstantParameterSecQP.Value = other.MeterConstantParameterSecQP.Value;
            MeterConstantParameterPrimPQ.Value = other.MeterConstantParameterPrimPQ.Value;
            MeterConstantParameterPrimQP.Value = other.MeterConstantParameterPrimQP.Value;
            PTPrimary.Value = other.PTPrimary.Value;
            PTSecondary.Value = other.PTSecondary.Value;
            CTPrimary.Value = other.CTPrimary.Value;
            CTSecondary.Value = other.CTSecondary.Value;

        }
        ~_Meter()
        {

        }

        public RioParameterBlock MeterTypeParameter { get; set; }
        public RioParameterBlock SinglePhaseParameter { get; set; }
        public RioParameterBlock GateMechanismParameter { get; set; }
        public RioParameterBlock ThreeWireParameter { get; set; }
        public RioParameterBlock DirectionParameter { get; set; }
        public RioParameterBlock ExportingDirectionParameter { get; set; }
        public RioParameterBlock QuadrantParameter { get; set; }
        public RioParameterBlock PulseTypeParameter { get; set; }
        public RioParameterBlock CertificationDirectionParameter { get; set; }
        public RioParameterBlock ClassParameter { get; set; }
        public RioParameterBlock PulsesPerRotationParameter { get; set; }
        public RioParameterBlock SettingTimeParameter { get; set; }
        public RioParameterBlock MeterConstantParameter { get; set; }
        public RioParameterBlock CreepTimeFactorParameter { get; set; }

        /// <summary>
        /// Stores the enum's numeric value in the _Enumeration and casts it back on read, so
        /// MULTIFUNCTION is kept as 0. An integer with no named member still casts and gives an
        /// unnamed MeterTypes value.
        /// </summary>
        public MeterTypes MeterType
        {
            get { return (MeterTypes)(MeterTypeParameter.Data as _Enumeration).Value; }
            set { (MeterTypeParameter.Data as _Enumeration).Value = (int)value; }
        }
        /// <summary>
        /// The getter unboxes Data.Value as bool. A null or non-bool value there throws instead of
        /// giving false, and the same holds for GateMechanism and ThreeWire.
        /// </summary>
        public bool SinglePhase
        {
            get { return (bool)SinglePhaseParameter.Data.Value; }
            set { SinglePhaseParameter.Data.Value = value; }
        }
        public bool GateMechanism
        {
            get { return (bool)GateMechanismParameter.Data.Value; }
            set { GateMechanismParameter.Data.Value = value; }
        }
        public bool ThreeWire
        {
            get { return (bool)ThreeWireParameter.Data.Value; }
            set { ThreeWireParameter.Data.Value = value; }
        }
        /// <summary>
        /// Uses the same integer round trip as MeterType, so IMPORTING is written as 1 and read
        /// back as IMPORTING.
        /// </summary>
        public MeterEnergyDirection Direction
        {
            get { return (MeterEnergyDirection)(DirectionParameter.Data as _Enumeration).Value; }
            set { (DirectionParameter.Data as _Enumeration).Value = (int)value; }
        }
        public MeterExportingDirections ExportingDirection
        {
            get { return (MeterExportingDirections)(ExportingDirectionParameter.Data as _Enumeration).Value; }
            set { (ExportingDirectionParameter.Data as _Enumeration).Value = (int)value; }
        }
        /// <summary>
        /// Uses the same integer round trip. Q1_Q2 is 0 and ALL is 3.
        /// </summary>
        public MeterQuadrantSelections Quadrant
        {
            get { return (MeterQuadrantSelections)(QuadrantParameter.Data as _Enumeration).Value; }
            set { (QuadrantParameter.Data as _Enumeration).Value = (int)value; }
        }
        public MeterPulseTypes PulseType
        {
            get { return (MeterPulseTypes)(PulseTypeParameter.Data as _Enumeration).Value; }
            set { (PulseTypeParameter.Data as _Enumeration).Value = (int)value; }
        }
        /// <summary>
        /// Goes through the Content's SText rather than its numeric Value, matching the String data
        /// type chosen for this parameter.
        /// </summary>
        public string CertificationDirection
        {
            get { return (CertificationDirectionParameter.Data.Value as Arithmetic.Content).SText; }
            set { (CertificationDirectionParameter.Data.Value as Arithmetic.Content).SText = value; }
        }
        /// <summary>
        /// Reads and writes the double Value of the Content held in Data.Value. The setter does not
        /// check it here against the bounds of 0.01 to 10 given at construction.
        /// </summary>
        public double Class
        {
            get { return (ClassParameter.Data.Value as Arithmetic.Content).Value; }
            set { (ClassParameter.Data.Value as Arithmetic.Content).Value = value; }
        }
        /// <summary>
        /// The getter truncates toward zero, so a stored 2.9 reads back as 2. The setter widens the
        /// int to double implicitly.
        /// </summary>
        public int PulsesPerRotation
        {
            get { return (int)(PulsesPerRotationParameter.Data.Value as Arithmetic.Content).Value; }
            set { (PulsesPerRotationParameter.Data.Value as Arithmetic.Content).Value = value; }
        }
        /// <summary>
        /// Value is read as a plain double in the unit given to the parameter, seconds.
        /// </summary>
        public double SettingTime
        {
            get { return (SettingTimeParameter.Data.Value as Arithmetic.Content).Value; }
            set { (SettingTimeParameter.Data.Value as Arithmetic.Content).Value = value; }
        }
        /// <summary>
        /// Value is in the parameter's unit, "Pul/kWh", and is kept apart from the three derived
        /// meter-constant contents below.
        /// </summary>
        public double MeterConstant
        {
            get { return (MeterConstantParameter.Data.Value as Arithmetic.Content).Value; }
            set { (MeterConstantParameter.Data.Value as Arithmetic.Content).Value = value; }
        }
        /// <summary>
        /// Value is in percent, so the default of 120 reads back as 120, not 1.2.
        /// </summary>
        public double CreepTimeFactor
        {
            get { return (CreepTimeFactorParameter.Data.Value as Arithmetic.Content).Value; }
            set { (CreepTimeFactorParameter.Data.Value as Arithmetic.Content).Value = value; }
        }

        /// <summary>
        /// These three contents are outside the child list and are set directly by callers. This
        /// class never computes them from MeterConstant.
        /// </summary>
        public Arithmetic.Content MeterConstantParameterSecQP { get; set; }
        public Arithmetic.Content MeterConstantParameterPrimPQ { get; set; }
        public Arithmetic.Content MeterConstantParameterPrimQP { get; set; }
        /// <summary>
        /// The CT and PT values are kept as standalone contents with no typed wrapper, so callers
        /// read and write their Value directly.
        /// </summary>
        public Arithmetic.Content CTPrimary { get; set; }
        public Arithmetic.Content PTPrimary { get; set; }
        public Arithmetic.Content CTSecondary { get; set; }
        public Arithmetic.Content PTSecondary { get; set; }

        /// <summary>
        /// Returns a new block made by the copy constructor, which copies the child parameters
        /// through the base class and the seven standalone contents by Value.
        /// </summary>
        public override object Clone()
        {
            return new _Meter(this);
        }
    }
}
