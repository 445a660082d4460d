/*
 * Defines a synchronizer function block: eight XML-tagged parameters (phase shift, starting
 * signal, rotation sense and connected voltages for two systems, ratio flag and system 2 secondary
 * voltage) plus a characteristic child block. It also builds a set of ZedGraph curves from that
 * characteristic. The constructors create the parameters, set defaults, hook change handlers and
 * then build the curves. Parameter changes funnel into GenerateTripCharGraphics, which refills the
 * curves. GetTripType classifies a point against the stored curve points rather than against the
 * live characteristic. LoadParameters routes XML elements to parameters by tag name, and
 * SetExternalValues supplies the nominal voltage used by the ratio flag.
 */
#region Using directives

using System;
using System.Collections.Generic;
using Arith = QuareLia.Arithmetic;
using Xml = System.Xml.Linq;
using ZGraph = ZedGraph;
using MySys = System;

#endregion

namespace QuareLia.Rio
{
    public class _Synchronizer : ObjectModel.RioBlock, IDisposable
    {
        /// <summary>
        /// Nominal voltage supplied through SetExternalValues; it stays 0 until that call and is
        /// copied into S2VNomSecondary when S2UseRatioS1 is switched on.
        /// </summary>
        private double _VNom;

        /// <summary>
        /// Builds each parameter, writes defaults, attaches the change handlers, registers the
        /// children and draws the curves. The handlers are attached only after the defaults are
        /// written, so those initial writes cannot reach them.
        /// </summary>
        public _Synchronizer(bool forReport)
            : base
                (
                    forReport, "SYNCHRO", "Synchronizer", "Synchronizer function block",
                    ObjectModel.RIOBlockTypes.SYNCHRO, ObjectModel.XRioVersions.Universal
                )
        {
            // Real value limited to -360..360 and shown in degrees with the given display
            // settings.
            TransformerPhaseShiftParameter = new ObjectModel.RioParameterBlock
                (
                    forReport, "TG_PHASE_SHIFT", "Phase shift", "Phase shift from transformer",
                    ObjectModel.RioDataTypes.Real, -360, 360, true, Arith.Multipliers.NoMultiplier, "°", 2, 4, QuareLia.Rio.ObjectModel.XRioVersions.Universal
                );

            // Enumeration parameter whose option list is taken from the names of
            // SynchronizerStartingSignalTypes; the infinite bounds leave the numeric range open.
            StartingSignalTypeParameter = new ObjectModel.RioParameterBlock
                (
                    forReport, "STARTING", "Starting", "Type of starting signal", ObjectModel.RioDataTypes.Enumeration,
                    -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true,
                    Arith.Multipliers.NoMultiplier, "", 2, 4, QuareLia.Rio.ObjectModel.XRioVersions.Universal
                );
            (StartingSignalTypeParameter.Data as ObjectModel._Enumeration).EnumList =
                ComponentModel.EnumExtentions.ToStringList(typeof(SynchronizerStartingSignalTypes), 0);

            // The rotation sense option list comes from SynchronizerPhaseSequence; its value later
            // decides which voltage list system 1 offers.
            S1PhaseSequenceParameter = new ObjectModel.RioParameterBlock
                (
                    forReport, "PHASE_SEQUENCE1", "Rotation sense S1", "System 1 rotation sense",
                    ObjectModel.RioDataTypes.Enumeration, -DataManager.Constants.RioInfinity,
                    DataManager.Constants.RioInfinity, true, Arith.Multipliers.NoMultiplier, "", 2,
                    4, QuareLia.Rio.ObjectModel.XRioVersions.Universal
                );
            (S1PhaseSequenceParameter.Data as ObjectModel._Enumeration).EnumList =
                ComponentModel.EnumExtentions.ToStringList(typeof(SynchronizerPhaseSequence), 0);

            S2PhaseSequenceParameter = new ObjectModel.RioParameterBlock
                (
                    forReport, "PHASE_SEQUENCE2", "Rotation sense S2", "System 2 rotation sense",
                    ObjectModel.RioDataTypes.Enumeration, -DataManager.Constants.RioInfinity,
                    DataManager.Constants.RioInfinity, true, Arith.Multipliers.NoMultiplier, "", 2,
                    4, QuareLia.Rio.ObjectModel.XRioVersions.Universal
                );
            (S2PhaseSequenceParameter.Data as ObjectModel._Enumeration).EnumList =
                ComponentModel.EnumExtentions.ToStringList(typeof(SynchronizerPhaseSequence), 0);

            // Starts with the L1L2L3 voltage list to match the default rotation sense;
            // S1PhaseSequenceParameter_ValueChanged swaps this list when the sense changes.
            S1VoltagePhaseParameter = new ObjectModel.RioParameterBlock
                (
                    forReport, "PHASE_SYSTEM1", "Connected voltages S1", "System 1 voltages used for synchronization",
                    ObjectModel.RioDataTypes.Enumeration, -DataManager.Constants.RioInfinity,
                    DataManager.Constants.RioInfinity, true, Arith.Multipliers.NoMultiplier, "", 2,
                    4, QuareLia.Rio.ObjectModel.XRioVersions.Universal
                );
            (S1VoltagePhaseParameter.Data as ObjectModel._Enumeration).EnumList =
                ComponentModel.EnumExtentions.ToStringList(typeof(SynchronizerVoltagePhasesL1L2L3), 0);

            S2VoltagePhaseParameter = new ObjectModel.RioParameterBlock
                (
                    forReport, "PHASE_SYSTEM2", "Connected voltages S2", "System 2 voltages used for synchronization",
                    ObjectModel.RioDataTypes.Enumeration, -DataManager.Constants.RioInfinity,
                    DataManager.Constants.RioInfinity, true, Arith.Multipliers.NoMultiplier, "", 2,
                    4, QuareLia.Rio.ObjectModel.XRioVersions.Universal
                );
            (S2VoltagePhaseParameter.Data as ObjectModel._Enumeration).EnumList =
                ComponentModel.EnumExtentions.ToStringList(typeof(SynchronizerVoltagePhasesL1L2L3), 0);

            // Boolean parameter; when set, S2UseRatioS1Parameter_ValueChanged locks
            // S2VNomSecondaryParameter and fills it from _VNom.
            S2UseRatioS1Parameter = new ObjectModel.RioParameterBlock
                (
                    forReport, "USE_RATIO_SYS1", "Use ratio S1",
                    "Flag for separate ratio of nominal voltage for system 2", ObjectModel.RioDataTypes.Boolean,
                    -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity,
                    true, Arith.Multipliers.NoMultiplier, "", 2, 4, QuareLia.Rio.ObjectModel.XRioVersions.Universal
                );

            // Real value from 0 upward in volts.
            S2VNomSecondaryParameter = new ObjectModel.RioParameterBlock
                (
                    forReport, "VNOM_SEC_SYS2", "VNom secondary S2", "Nominal secondary L - L voltage system 2",
                    ObjectModel.RioDataTypes.Real, 0, DataManager.Constants.RioInfinity, true,
                    Arith.Multipliers.NoMultiplier, "V", 2, 4, QuareLia.Rio.ObjectModel.XRioVersions.Universal
                );

            // Must exist before GenerateTripCharGraphics runs at the end of the constructor,
            // because every curve is computed from it.
            Characteristic = new SynchronizerCharacteristic(forReport);
            // Default phase shift of 20 degrees, inside the -360..360 range set above.
            TransformerPhaseShift = 20;
            StartingSignalType = SynchronizerStartingSignalTypes.PULSE;
            S1PhaseSequence = SynchronizerPhaseSequence.L1L2L3;
            S2PhaseSequence = SynchronizerPhaseSequence.L1L2L3;
            S1VoltagePhase123 = SynchronizerVoltagePhasesL1L2L3.L1L2;
            S2VoltagePhase123 = SynchronizerVoltagePhasesL1L2L3.L1L2;
            S2UseRatioS1 = false;
            S2VNomSecondary = 0;
            // Each handler redraws the curves; the sequence handlers also swap the voltage option
            // list, and the ratio handler also locks or unlocks the system 2 voltage.
            S1PhaseSequenceParameter.ValueChanged += S1PhaseSequenceParameter_ValueChanged;
            S2PhaseSequenceParameter.ValueChanged += S2PhaseSequenceParameter_ValueChanged;
            S1VoltagePhaseParameter.ValueChanged += S1VoltagePhaseParameter_ValueChanged;
            S2VoltagePhaseParameter.ValueChanged += S2VoltagePhaseParameter_ValueChanged;
            S2UseRatioS1Parameter.ValueChanged += S2UseRatioS1Parameter_ValueChanged;

            // The order of these calls fixes the ChildParameters indices that the copy constructor
            // reads. Index 0 is the phase shift, 3 is S1 voltages, 4 is S2 sequence and 7 is S2
            // secondary voltage. Reordering here without changing the copy constructor would bind
            // the wrong parameters.
            AddChild(TransformerPhaseShiftParameter, false);
            AddChild(StartingSignalTypeParameter, false);
            AddChild(S1PhaseSequenceParameter, false);
            AddChild(S1VoltagePhaseParameter, false);
            AddChild(S2PhaseSequenceParameter, false);
            AddChild(S2VoltagePhaseParameter, false);
            AddChild(S2UseRatioS1Parameter, false);
            AddChild(S2VNomSecondaryParameter, false);

            // Only child block added, so the copy constructor finds it at ChildBlocks[0].
            AddChild(Characteristic, false);

            // InitialLineItems must run first: GenerateTripCharGraphics calls Clear on the line
            // items and indexes DeadZonesLineItem, which are null before it.
            InitialLineItems();
            GenerateTripCharGraphics();
        }

        /// <summary>
        /// Copy constructor: binds each property to the copied child at the index set by the
        /// AddChild order above. It then re-attaches the handlers and builds fresh line items, so
        /// the copy draws its own curves.
        /// </summary>
        public _Synchronizer(_Synchronizer other)
            : base(other)
        {
            TransformerPhaseShiftParameter = (ObjectModel.RioParameterBlock) ChildParameters[0];
            StartingSignalTypeParameter = (ObjectModel.RioParameterBlock) ChildParameters[1];
            S1PhaseSequenceParameter = (ObjectModel.RioParameterBlock) ChildParameters[2];
            S1VoltagePhaseParameter = (ObjectModel.RioParameterBlock) ChildParameters[3];
            S2PhaseSequenceParameter = (ObjectModel.RioParameterBlock) ChildParameters[4];
            S2VoltagePhaseParameter = (ObjectModel.RioParameterBlock) ChildParameters[5];
            S2UseRatioS1Parameter = (ObjectModel.RioParameterBlock) ChildParameters[6];
            S2VNomSecondaryParameter = (ObjectModel.RioParameterBlock) ChildParameters[7];
            Characteristic = (SynchronizerCharacteristic) ChildBlocks[0];
            S1PhaseSequenceParameter.ValueChanged += S1PhaseSequenceParameter_ValueChanged;
            S2PhaseSequenceParameter.ValueChanged += S2PhaseSequenceParameter_ValueChanged;
            S1VoltagePhaseParameter.ValueChanged += S1VoltagePhaseParameter_ValueChanged;
            S2VoltagePhaseParameter.ValueChanged += S2VoltagePhaseParameter_ValueChanged;
            S2UseRatioS1Parameter.ValueChanged += S2UseRatioS1Parameter_ValueChanged;
            InitialLineItems();
            GenerateTripCharGraphics();
        }

        ~_Synchronizer()
        {
        }

        #region Properties

        /// <summary>
        /// Created in InitialLineItems and given its value by SetExternalValues.
        /// </summary>
        public Arith.Content CBClosingTimeContent { get; set; }

        public ObjectModel.RioParameterBlock TransformerPhaseShiftParameter { get; set; }
        public ObjectModel.RioParameterBlock StartingSignalTypeParameter { get; set; }
        public ObjectModel.RioParameterBlock S1PhaseSequenceParameter { get; set; }
        public ObjectModel.RioParameterBlock S1VoltagePhaseParameter { get; set; }
        public ObjectModel.RioParameterBlock S2PhaseSequenceParameter { get; set; }
        public ObjectModel.RioParameterBlock S2VoltagePhaseParameter { get; set; }
        public ObjectModel.RioParameterBlock S2UseRatioS1Parameter { get; set; }
        public ObjectModel.RioParameterBlock S2VNomSecondaryParameter { get; set; }

        /// <summary>
        /// Reads and writes the number inside the Arith.Content held by the parameter's Data.Value;
        /// the cast expects that type to be stored there.
        /// </summary>
        public double TransformerPhaseShift
        {
            get { return (TransformerPhaseShiftParameter.Data.Value as Arith.Content).Value; }
            set { (TransformerPhaseShiftParameter.Data.Value as Arith.Content).Value = value; }
        }

        /// <summary>
        /// The enum is stored as its int value in the _Enumeration data and cast back on read.
        /// </summary>
        public SynchronizerStartingSignalTypes StartingSignalType
        {
            get { return (SynchronizerStartingSignalTypes)((StartingSignalTypeParameter.Data as ObjectModel._Enumeration).Value); }
            set { (StartingSignalTypeParameter.Data as ObjectModel._Enumeration).Value = (int)value; }
        }

        public SynchronizerPhaseSequence S1PhaseSequence
        {
            get { return (SynchronizerPhaseSequence)((S1PhaseSequenceParameter.Data as ObjectModel._Enumeration).Value); }
            set { (S1PhaseSequenceParameter.Data as ObjectModel._Enumeration).Value = (int)value; }
        }

        public SynchronizerPhaseSequence S2PhaseSequence
        {
            get { return (SynchronizerPhaseSequence)((S2PhaseSequenceParameter.Data as ObjectModel._Enumeration).Value); }
            set { (S2PhaseSequenceParameter.Data as ObjectModel._Enumeration).Value = (int)value; }
        }

        public SynchronizerVoltagePhasesL1L2L3 S1VoltagePhase123
        {
            get { return (SynchronizerVoltagePhasesL1L2L3)((S1VoltagePhaseParameter.Data as ObjectModel._Enumeration).Value); }
            set { (S1VoltagePhaseParameter.Data as ObjectModel._Enumeration).Value = (int)value; }
        }

        public SynchronizerVoltagePhasesL1L2L3 S2VoltagePhase123
        {
            get { return (SynchronizerVoltagePhasesL1L2L3)((S2VoltagePhaseParameter.Data as ObjectModel._Enumeration).Value); }
            set { (S2VoltagePhaseParameter.Data as ObjectModel._Enumeration).Value = (int)value; }
        }

        /// <summary>
        /// Reads the same stored integer as S1VoltagePhase123 but casts it to the L1L3L2 enum. The
        /// view that matches the option list in use is the one chosen by S1PhaseSequence.
        /// </summary>
        public SynchronizerVoltagePhasesL1L3L2 S1VoltagePhase132
        {
            get { return (SynchronizerVoltagePhasesL1L3L2)((S1VoltagePhaseParameter.Data as ObjectModel._Enumeration).Value); }
            set { (S1VoltagePhaseParameter.Data as ObjectModel._Enumeration).Value = (int)value; }
        }

        public SynchronizerVoltagePhasesL1L3L2 S2VoltagePhase132
        {
            get { return (SynchronizerVoltagePhasesL1L3L2)((S2VoltagePhaseParameter.Data as ObjectModel._Enumeration).Value); }
            set { (S2VoltagePhaseParameter.Data as ObjectModel._Enumeration).Value = (int)value; }
        }

        /// <summary>
        /// Unboxes Data.Value as bool, so the parameter must hold a boolean.
        /// </summary>
        public bool S2UseRatioS1
        {
            get { return (bool) S2UseRatioS1Parameter.Data.Value; }
            set { S2UseRatioS1Parameter.Data.Value = value; }
        }

        public double S2VNomSecondary
        {
            get { return (S2VNomSecondaryParameter.Data.Value as Arith.Content).Value; }
            set { (S2VNomSecondaryParameter.Data.Value as Arith.Content).Value = value; }
        }

        public SynchronizerCharacteristic Characteristic { get; set; }

        /// <summary>
        /// Curves of the characteristic, made by InitialLineItems and filled by
        /// GenerateTripCharGraphics.
        /// </summary>
        public ZGraph.LineItem MainZoneLineItem { get; set; }
        /// <summary>
        /// Inner tolerance rectangle; GetTripType reads its points 0 and 2 as the top-left and
        /// bottom-right corners.
        /// </summary>
        public ZGraph.LineItem LowBandToleranceLineItem { get; set; }
        /// <summary>
        /// Outer tolerance rectangle, read the same way by GetTripType.
        /// </summary>
        public ZGraph.LineItem UpBandToleranceLineItem { get; set; }
        /// <summary>
        /// Holds exactly two curves after InitialLineItems; index 0 is the negative-frequency dead
        /// zone and index 1 the positive one.
        /// </summary>
        public List<ZGraph.LineItem> DeadZonesLineItem { get; set; }

        #endregion Properties

        /// <summary>
        /// Creates new objects on every call, so any reference taken earlier keeps pointing at the
        /// old content and curves.
        /// </summary>
        private void InitialLineItems()
        {
            CBClosingTimeContent = new Arith.Content
                (
                    FormatTypes.Time, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 0,
                    DataManager.Constants.RioInfinity, -DataManager.Constants.RioInfinity, true, "na", "na", "", false, Arith.Multipliers.NoMultiplier
                );

            // Solid 2-pixel blue outline of the characteristic itself, drawn without point
            // markers.
            MainZoneLineItem = new ZGraph.LineItem("Sync Chart");
            MainZoneLineItem.Line.Color = System.Drawing.Color.Blue;
            MainZoneLineItem.Symbol.Type = ZGraph.SymbolType.None;
            MainZoneLineItem.Line.Width = 2;
            MainZoneLineItem.Line.IsAntiAlias = true;

            // Tolerance outlines are thin grey custom dashes, 4 units on and 3 off.
            LowBandToleranceLineItem = new ZGraph.LineItem("Lower Tolerance");
            LowBandToleranceLineItem.Line.Color = System.Drawing.Color.DarkGray;
            LowBandToleranceLineItem.Symbol.Type = ZGraph.SymbolType.None;
            LowBandToleranceLineItem.Line.Style = MySys.Drawing.Drawing2D.DashStyle.Custom;
            LowBandToleranceLineItem.Line.IsAntiAlias = true;
            LowBandToleranceLineItem.Line.DashOn = 4;
            LowBandToleranceLineItem.Line.DashOff = 3;
            LowBandToleranceLineItem.Line.Width = 0.5f;

            UpBandToleranceLineItem = new ZGraph.LineItem("Upper Tolerance");
            UpBandToleranceLineItem.Line.Color = System.Drawing.Color.DarkGray;
            UpBandToleranceLineItem.Symbol.Type = ZGraph.SymbolType.None;
            UpBandToleranceLineItem.Line.Style = MySys.Drawing.Drawing2D.DashStyle.Custom;
            UpBandToleranceLineItem.Line.IsAntiAlias = true;
            UpBandToleranceLineItem.Line.DashOn = 4;
            UpBandToleranceLineItem.Line.DashOff = 3;
            UpBandToleranceLineItem.Line.Width = 0.5f;

            DeadZonesLineItem = new List<ZGraph.LineItem>();
            // Two dead-zone curves, matching GetDeadZone0Points and GetDeadZone1Points.
            for (var index = 0; index < 2; index++)
            {
                var zone = new ZGraph.LineItem("Dead Zone: " + index);
                zone.Line.Color = System.Drawing.Color.DarkGray;
                // Alpha 30 gives a translucent blue fill, so the zones shade the plot without
                // hiding the lines beneath.
                zone.Line.Fill = new ZGraph.Fill(System.Drawing.Color.FromArgb(30, System.Drawing.Color.Blue));
                zone.Symbol.Type = ZGraph.SymbolType.None;
                zone.Line.Style = MySys.Drawing.Drawing2D.DashStyle.Custom;
                zone.Line.IsAntiAlias = true;
                zone.Line.DashOn = 4;
                zone.Line.DashOff = 3;
                zone.Line.Width = 0.5f;

                DeadZonesLineItem.Add(zone);
            }
        }

        /// <summary>
        /// Closed outline of the characteristic: four corners in the order top-left, bottom-left,
        /// bottom-right, top-right. The first corner is repeated at the end so the drawn line
        /// returns to its start.
        /// </summary>
        private ZGraph.PointPairList GetTripCharacteristicPoints() =>
            new ZGraph.PointPairList
            {
                Characteristic.DFMin_DVMax,
                Characteristic.DFMin_DVMin,
                Characteristic.DFMax_DVMin,
                Characteristic.DFMax_DVMax,
                Characteristic.DFMin_DVMax
            };

        /// <summary>
        /// Shrinks the characteristic by its tolerances on every side. For example, DFMin -0.1 and
        /// DFMax 0.1 with frequency tolerances of 0.02 give X from -0.08 to 0.08. DVMin -5 and
        /// DVMax 5 with voltage tolerances of 1 give Y from -4 to 4. Point 0 is then (-0.08, 4) and
        /// point 2 is (0.08, -4).
        /// </summary>
        public ZGraph.PointPairList GetTripCharacteristicLowerBandPoints()
        {
            var Xmin = Characteristic.DFMin + Characteristic.TolFMin;
            var Xmax = Characteristic.DFMax - Characteristic.TolFMax;
            var Ymin = Characteristic.DVMin + Characteristic.TolVMin;
            var Ymax = Characteristic.DVMax - Characteristic.TolVMax;

            // Corner order matches GetTripCharacteristicPoints, which GetTripType relies on when
            // it reads indices 0 and 2.
            var pair1 = new ZGraph.PointPair(Xmin, Ymax);
            var pair2 = new ZGraph.PointPair(Xmin, Ymin);
            var pair3 = new ZGraph.PointPair(Xmax, Ymin);
            var pair4 = new ZGraph.PointPair(Xmax, Ymax);

            return new ZGraph.PointPairList {pair1, pair2, pair3, pair4, pair1};
        }

        /// <summary>
        /// Grows the characteristic by its tolerances on every side. The same example gives X from
        /// -0.12 to 0.12 and Y from -6 to 6.
        /// </summary>
        public ZGraph.PointPairList GetTripCharacteristicUperBandPoints()
        {
            var Xmin = Characteristic.DFMin - Characteristic.TolFMin;
            var Xmax = Characteristic.DFMax + Characteristic.TolFMax;
            var Ymin = Characteristic.DVMin - Characteristic.TolVMin;
            var Ymax = Characteristic.DVMax + Characteristic.TolVMax;

            var pair1 = new ZGraph.PointPair(Xmin, Ymax);
            var pair2 = new ZGraph.PointPair(Xmin, Ymin);
            var pair3 = new ZGraph.PointPair(Xmax, Ymin);
            var pair4 = new ZGraph.PointPair(Xmax, Ymax);

            return new ZGraph.PointPairList {pair1, pair2, pair3, pair4, pair1};
        }

        /// <summary>
        /// Rectangle on the negative frequency side between -OuterLimit and -InnerLimit, spanning
        /// the outer tolerance band in voltage. For example, OuterLimit 0.5 and InnerLimit 0.2 give
        /// X from -0.5 to -0.2.
        /// </summary>
        public ZGraph.PointPairList GetDeadZone0Points()
        {
            var Xmin = -Characteristic.OuterLimit;
            var Xmax = -Characteristic.InnerLimit;
            var Ymin = Characteristic.DVMin - Characteristic.TolVMin;
            var Ymax = Characteristic.DVMax + Characteristic.TolVMax;

            var pair1 = new ZGraph.PointPair(Xmin, Ymax);
            var pair2 = new ZGraph.PointPair(Xmin, Ymin);
            var pair3 = new ZGraph.PointPair(Xmax, Ymin);
            var pair4 = new ZGraph.PointPair(Xmax, Ymax);

            return new ZGraph.PointPairList {pair1, pair2, pair3, pair4, pair1};
        }

        /// <summary>
        /// Mirror of dead zone 0 on the positive side. With OuterLimit 0.5 and InnerLimit 0.2 the
        /// first corner sits at X 0.5 and the third at 0.2, which outlines the same rectangle.
        /// </summary>
        public ZGraph.PointPairList GetDeadZone1Points()
        {
            var Xmin = Characteristic.OuterLimit;
            var Xmax = Characteristic.InnerLimit;
            var Ymin = Characteristic.DVMin - Characteristic.TolVMin;
            var Ymax = Characteristic.DVMax + Characteristic.TolVMax;

            var pair1 = new ZGraph.PointPair(Xmin, Ymax);
            var pair2 = new ZGraph.PointPair(Xmin, Ymin);
            var pair3 = new ZGraph.PointPair(Xmax, Ymin);
            var pair4 = new ZGraph.PointPair(Xmax, Ymax);

            return new ZGraph.PointPairList {pair1, pair2, pair3, pair4, pair1};
        }

        /// <summary>
        /// Public so callers can rebuild the curves after changing Characteristic values;
        /// GetTripType sees only what the last call stored.
        /// </summary>
        public void GenerateTripCharGraphics()
        {
            // Each curve is emptied first so the new points replace the old ones instead of being
            // added after them.
            MainZoneLineItem.Clear();
            LowBandToleranceLineItem.Clear();
            UpBandToleranceLineItem.Clear();
            DeadZonesLineItem[0].Clear();
            DeadZonesLineItem[1].Clear();

            MainZoneLineItem.AddPoint(GetTripCharacteristicPoints());
            LowBandToleranceLineItem.AddPoint(GetTripCharacteristicLowerBandPoints());
            UpBandToleranceLineItem.AddPoint(GetTripCharacteristicUperBandPoints());
            DeadZonesLineItem[0].AddPoint(GetDeadZone0Points());
            DeadZonesLineItem[1].AddPoint(GetDeadZone1Points());
        }

        /// <summary>
        /// Rebuilds every curve; the curves are computed from Characteristic only, so system 1
        /// settings do not change their shape.
        /// </summary>
        private void UpdateS1Graphic()
        {
            GenerateTripCharGraphics();
        }

        /// <summary>
        /// Same full rebuild as UpdateS1Graphic.
        /// </summary>
        private void UpdateS2Graphic()
        {
            GenerateTripCharGraphics();
        }

        /// <summary>
        /// Matches the element's local name against the tag names given to the parameters in the
        /// constructor and lets that parameter read the element.
        /// </summary>
        public override void LoadParameters(Xml.XElement element)
        {
            var localName = element.Name.LocalName;
            if (localName != null)
                switch (localName)
                {
                    case "TG_PHASE_SHIFT":
                        TransformerPhaseShiftParameter.LoadXml(element);
                        break;
                    case "STARTING":
                        StartingSignalTypeParameter.LoadXml(element);
                        break;
                    case "PHASE_SEQUENCE1":
                        S1PhaseSequenceParameter.LoadXml(element);
                        break;
                    case "PHASE_SYSTEM1":
                        S1VoltagePhaseParameter.LoadXml(element);
                        break;
                    case "PHASE_SEQUENCE2":
                        S2PhaseSequenceParameter.LoadXml(element);
                        break;
                    case "PHASE_SYSTEM2":
                        S2VoltagePhaseParameter.LoadXml(element);
                        break;
                    case "USE_RATIO_SYS1":
                        S2UseRatioS1Parameter.LoadXml(element);
                        break;
                    case "VNOM_SEC_SYS2":
                        S2VNomSecondaryParameter.LoadXml(element);
                        break;
                    // An unknown tag adds a warning naming the block tag, the element name and its
                    // path, and loading goes on with the next element.
                    default:
                        ErrorWarnings.Add
                            (
                                new DataManager.ErrorWarning
                                    (
                                        "Unknown element", TagName, element.Name.LocalName,
                                        Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning
                                    )
                            );
                        break;
                }
        }

        /// <summary>
        /// Copies through the copy constructor, so the clone gets its own handlers and curves.
        /// </summary>
        public override object Clone() => new _Synchronizer(this);

        /// <summary>
        /// Returns TRIPPING inside the inner tolerance rectangle, ANY inside the outer one only,
        /// and NONTRIPPING elsewhere; edges count as inside. With the bands from the examples
        /// above: (0.05, 3) is TRIPPING, (0.1, 3) is ANY, and (0.2, 0) is NONTRIPPING. The dead
        /// zones are not consulted.
        /// </summary>
        public SynchronizerTripTypes GetTripType(ZGraph.PointPair point)
        {
            // Points[0] holds (Xmin, Ymax) and Points[2] holds (Xmax, Ymin), so this tests Xmin ≤
            // x ≤ Xmax and Ymin ≤ y ≤ Ymax. If tolerances exceed half the width, Xmin passes Xmax
            // and no point can match.
            if ((LowBandToleranceLineItem.Points[0].X <= point.X && LowBandToleranceLineItem.Points[0].Y >= point.Y) &&
                (LowBandToleranceLineItem.Points[2].X >= point.X && LowBandToleranceLineItem.Points[2].Y <= point.Y))
                return SynchronizerTripTypes.TRIPPING;

            if ((UpBandToleranceLineItem.Points[0].X <= point.X && UpBandToleranceLineItem.Points[0].Y >= point.Y) &&
                (UpBandToleranceLineItem.Points[2].X >= point.X && UpBandToleranceLineItem.Points[2].Y <= point.Y))
                return SynchronizerTripTypes.ANY;

            return SynchronizerTripTypes.NONTRIPPING;
        }

        private void S1VoltagePhaseParameter_ValueChanged(object sender, EventArgs e) => UpdateS1Graphic();

        /// <summary>
        /// Replaces the option list with the voltage enum that matches the new rotation sense. Only
        /// the list is assigned here; the stored integer is not touched, so the same index now
        /// names an entry of the other enum.
        /// </summary>
        private void S1PhaseSequenceParameter_ValueChanged(object sender, EventArgs e)
        {
            (S1VoltagePhaseParameter.Data as ObjectModel._Enumeration).EnumList =
                ComponentModel.EnumExtentions.ToStringList
                    (S1PhaseSequence == SynchronizerPhaseSequence.L1L2L3
                        ? typeof(SynchronizerVoltagePhasesL1L2L3)
                        : typeof(SynchronizerVoltagePhasesL1L3L2), 0);

            UpdateS1Graphic();
        }

        /// <summary>
        /// Locks the system 2 secondary voltage while the flag is on and copies _VNom into it. When
        /// the flag turns off, the field becomes editable again and keeps its last value.
        /// </summary>
        private void S2UseRatioS1Parameter_ValueChanged(object sender, EventArgs e)
        {
            S2VNomSecondaryParameter.Data.ReadOnly = S2UseRatioS1;
            if (S2UseRatioS1) S2VNomSecondary = _VNom;

            UpdateS2Graphic();
        }

        private void S2VoltagePhaseParameter_ValueChanged(object sender, EventArgs e) => UpdateS2Graphic();

        private void S2PhaseSequenceParameter_ValueChanged(object sender, EventArgs e)
        {
            (S2VoltagePhaseParameter.Data as ObjectModel._Enumeration).EnumList =
                ComponentModel.EnumExtentions.ToStringList
                    (S2PhaseSequence == SynchronizerPhaseSequence.L1L2L3
                        ? typeof(SynchronizerVoltagePhasesL1L2L3)
                        : typeof(SynchronizerVoltagePhasesL1L3L2), 0);

            UpdateS2Graphic();
        }

        /// <summary>
        /// Stores the values only: even if S2UseRatioS1 is already on, S2VNomSecondary receives the
        /// new vNom just the next time the flag's value changes.
        /// </summary>
        public void SetExternalValues(double cbCloseTime, double vNom)
        {
            _VNom = vNom;
            CBClosingTimeContent.Value = cbCloseTime;
        }
    }
}
