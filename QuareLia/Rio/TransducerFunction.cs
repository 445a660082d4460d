/*
 * Turns a transducer function's settings into the curves a test plot draws, and keeps those curves
 * in step with later edits. When TYPE changes, FunctionTypeParameter_ValueChanged renames the
 * block, writes that type's phase and tolerance defaults, and then runs InitCharacteristic,
 * SetFormatAndTextTypeOfCharacteristic and UpdatePPLs in that order. An edit to the characteristic
 * runs only the last two, so edited values stay. UpdatePPLs fills the five shared point lists and
 * the plot limits from the characteristic and the two tolerances, and CreateTolerance fills the
 * bands. The change handlers are detached around bulk writes and XML loads.
 */
using System;
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using ZedGraph;

namespace QuareLia.Rio
{
    /// <summary>
    /// One function of a transducer under test: its type, tolerances, phases and a Characteristic
    /// whose min, knee, max and saturation points define the expected output curve. UpdatePPLs
    /// turns these into the plotted main curve, tolerance bands and saturation lines, and
    /// GetOutputValueAt reads values off the main curve.
    /// </summary>
    public class TransducerFunction : RioBlock, ICloneable, IDisposable
    {
        /// <summary>
        /// Builds the four parameters and the characteristic, attaches the change handlers, then
        /// registers the children in a fixed order the copy constructor depends on.
        /// </summary>
        public TransducerFunction(bool forReport)
            : base(forReport, "FUNCTION", "Function", "Transducer functionality", RIOBlockTypes.TRANSDUCER_FUNCTION, XRioVersions.Universal)
        {
            #region Parameter Blocks

            // TYPE is an enumeration whose list is filled from TransducerFunctionTypes in the next
            // statement, so the stored int lines up with that enum and FunctionType can cast it
            // back. No listener is attached yet; the handler that applies type defaults is added
            // only further down.
            FunctionTypeParameter = new RioParameterBlock(forReport, "TYPE", "Type", "Transducer function type",
                                                                  RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true,
                                                                  Multipliers.NoMultiplier, "", 2, 4,
                                                                  XRioVersions.Universal);

            ((_Enumeration)FunctionTypeParameter.Data).EnumList =
            EnumExtentions.ToStringList(typeof(TransducerFunctionTypes), 0);

            // TOLERANCEABSOLUTE is a real parameter given 0 and 100 where TYPE and PHASES pass
            // ±RioInfinity. Its unit text starts empty and is replaced from OutputType in
            // SetFormatAndTextTypeOfCharacteristic.
            ToleranceParameterAbs = new RioParameterBlock(forReport, "TOLERANCEABSOLUTE", "ToleranceAbsolute", "Maximum full scale error Absolute",
                                                          RioDataTypes.Real, 0, 100, true,
                                                          Multipliers.NoMultiplier, "", 4, 4,
                                                          XRioVersions.Universal);
            // ToleranceAbs is in output units: A, V or unitless, as set by
            // SetFormatAndTextTypeOfCharacteristic.
            ToleranceAbs = 0.001;
            // Unlike the absolute tolerance, this one has the false flag, the fixed "%" unit text
            // and its own final pair of numbers. Its unit never changes with OutputType.
            ToleranceParameterRel = new RioParameterBlock(forReport, "TOLERANCERELATIVE", "ToleranceRelative", "Maximum full scale error Relative",
                                                          RioDataTypes.Real, 0, 100, false,
                                                          Multipliers.NoMultiplier, "%", 2, 0,
                                                          XRioVersions.Universal);
            // ToleranceRel is a percentage; 0.5 means 0.5%, divided by 100 in CreateTolerance.
            ToleranceRel = 0.5;
            // PHASES is built like TYPE: an enumeration filled from TransducerPhases and read and
            // written through the Phases property. No handler is ever attached to it, so writing
            // Phases rebuilds nothing.
            PhasesParameter = new RioParameterBlock(forReport, "PHASES", "Phases", "Number of phases",
                                                    RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true,
                                                    Multipliers.NoMultiplier, "", 2, 4,
                                                    XRioVersions.Universal);

            ((_Enumeration)PhasesParameter.Data).EnumList =
            EnumExtentions.ToStringList(typeof(TransducerPhases), 0);

            #endregion

            #region Child Objects

            // The characteristic keeps whatever values TransducerCharacteristic starts with. The
            // constructor never calls InitCharacteristic, so no type defaults reach it until
            // FunctionTypeParameter_ValueChanged or OutputTypeChanged runs.
            Characteristic = new TransducerCharacteristic(forReport);

            #endregion

            // Set before the handlers are attached, so even if this raises ValueChanged it does
            // not run FunctionTypeParameter_ValueChanged, and no type defaults are applied here.
            FunctionType = (TransducerFunctionTypes)(-1);

            // The lists must exist before anything calls UpdatePPLs, which clears them.
            InitPointPairLists();

            #region Events

            // From here on, any characteristic edit reformats its fields and rebuilds the curve
            // through Characteristic_ValueChanged. The point lists already exist, so that rebuild
            // has lists to clear.
            Characteristic.ValueChanged += Characteristic_ValueChanged;
            // Once this is attached, every ValueChanged raised by TYPE runs the full reset in
            // FunctionTypeParameter_ValueChanged. That reset overwrites tolerances, phases and
            // ranges.
            FunctionTypeParameter.ValueChanged += FunctionTypeParameter_ValueChanged;

            #endregion

            #region Add to Collections

            // This order is relied on: the copy constructor reads ChildParameters[0] to [3] as
            // TYPE, TOLERANCEABSOLUTE, TOLERANCERELATIVE and PHASES, and ChildBlocks[0] as the
            // characteristic. Reordering these calls breaks Clone.
            AddChild(FunctionTypeParameter, false);
            AddChild(ToleranceParameterAbs, false);
            AddChild(ToleranceParameterRel, false);
            AddChild(PhasesParameter, false);
            AddChild(Characteristic, false);
            #endregion
        }

        /// <summary>
        /// Relies on base(other) having filled ChildParameters and ChildBlocks in the order the
        /// main constructor adds them. The point lists start empty, and OutputType, PhasesType and
        /// the axis limits keep their defaults. The copy shows no curve until UpdatePPLs or
        /// OutputTypeChanged runs on it.
        /// </summary>
        public TransducerFunction(TransducerFunction other)
            : base(other)
        {
            // The four properties are found in this object's own child lists, not read from
            // other's properties, so they point wherever base(other) put the children.
            FunctionTypeParameter = (RioParameterBlock)ChildParameters[0];
            ToleranceParameterAbs = (RioParameterBlock)ChildParameters[1];
            ToleranceParameterRel = (RioParameterBlock)ChildParameters[2];
            // Index 3 must be PHASES. All four entries are cast to the same RioParameterBlock
            // type, so a change in order would not throw here; it would only wire a property to
            // the wrong parameter.
            PhasesParameter = (RioParameterBlock)ChildParameters[3];
            // This cast is to TransducerCharacteristic, so a different kind of block at index 0
            // throws InvalidCastException here.
            Characteristic = (TransducerCharacteristic)ChildBlocks[0];
            // These are new empty lists, just as InitPointPairLists makes them, and no points come
            // over from the source. Until UpdatePPLs runs on the copy, GetOutputValueAt finds no
            // segment and returns 1.0E+16.
            PPL_MainCharacteristic = new PointPairList();
            PPL_UpperBandCharacteristic = new PointPairList();
            PPL_LowerbandCharacteristic = new PointPairList();
            PPL_TopHorizontalLine = new PointPairList();
            PPL_BottomHorizontalLine = new PointPairList();

            #region Events

            // The handlers attach to the copy's own children, so edits to the copy update the
            // copy's curve and not the source's.
            Characteristic.ValueChanged += Characteristic_ValueChanged;
            // No FunctionType write comes before this, so the copy gets no type defaults. Its
            // values are whatever base(other) left in the children.
            FunctionTypeParameter.ValueChanged += FunctionTypeParameter_ValueChanged;

            #endregion
        }

        /// <summary>
        /// The body is empty, so the finalizer releases nothing.
        /// </summary>
        ~TransducerFunction()
        {

        }

        #region Parameters

        /// <summary>
        /// The setter is public, but the TYPE handler is attached in the constructor to the block
        /// held at that moment. A block assigned here later gets no handler from the constructor.
        /// </summary>
        public RioParameterBlock FunctionTypeParameter { get; set; }

        /// <summary>
        /// ToleranceAbs reads and writes through this block. CreateTolerance uses its absolute
        /// value as the smallest half-width each band can have.
        /// </summary>
        public RioParameterBlock ToleranceParameterAbs { get; set; }
        /// <summary>
        /// ToleranceRel reads and writes through this block. The value is a percentage of each
        /// segment's output rise.
        /// </summary>
        public RioParameterBlock ToleranceParameterRel { get; set; }
        /// <summary>
        /// Phases reads and writes through this block. Nothing in this class reads Phases back for
        /// a calculation.
        /// </summary>
        public RioParameterBlock PhasesParameter { get; set; }

        #endregion

        #region Variables

        /// <summary>
        /// The switches in InitCharacteristic, SetFormatAndTextTypeOfCharacteristic and
        /// FunctionTypeParameter_ValueChanged all key on this value. A value with no case, such as
        /// −1, makes all three skip their type-specific work.
        /// </summary>
        public TransducerFunctionTypes FunctionType
        {
            // The stored int is cast straight to the enum. C# accepts any int here, including the
            // −1 set in the constructor.
            get { return (TransducerFunctionTypes)((_Enumeration)FunctionTypeParameter.Data).Value; }
            // The enum is written as its int value, with no check that it appears in the
            // enumeration list.
            set { ((_Enumeration)FunctionTypeParameter.Data).Value = (int)value; }
        }

        /// <summary>
        /// This value is in output units and sets the lower limit of each band's half-width in
        /// CreateTolerance; the example there shows when it wins over the relative part.
        /// </summary>
        public double ToleranceAbs
        {
            // Every read and write casts Data.Value to Content again, so a Data.Value of another
            // type throws InvalidCastException here.
            get { return ((Content)ToleranceParameterAbs.Data.Value).Value; }
            set { ((Content)ToleranceParameterAbs.Data.Value).Value = value; }
        }

        /// <summary>
        /// This is a percentage of each segment's output rise. CreateTolerance applies Math.Abs to
        /// the result, so a negative value acts like its positive counterpart.
        /// </summary>
        public double ToleranceRel
        {
            get { return ((Content)ToleranceParameterRel.Data.Value).Value; }
            set { ((Content)ToleranceParameterRel.Data.Value).Value = value; }
        }

        /// <summary>
        /// FunctionTypeParameter_ValueChanged sets this next to PhasesType for every listed type,
        /// and LoadParameters sets it when PHASES is read. No curve calculation here uses it.
        /// </summary>
        public TransducerPhases Phases
        {
            get { return (TransducerPhases)((_Enumeration)PhasesParameter.Data).Value; }
            set { ((_Enumeration)PhasesParameter.Data).Value = (int)value; }
        }

        /// <summary>
        /// A plain property: setting it alone changes nothing else. OutputTypeChanged is what
        /// applies the defaults, formats and curve for a new output form.
        /// </summary>
        public TransducerOutputTypes OutputType { get; set; }

        /// <summary>
        /// Every method here reads curve values through this property at call time. The constructor
        /// and the detach/reattach pairs act on the object it holds when they run.
        /// </summary>
        public TransducerCharacteristic Characteristic { get; set; }

        /// <summary>
        /// Main-curve points stored as (input, output) in ascending X. The list is empty for
        /// QUADRATIC and until UpdatePPLs has run.
        /// </summary>
        public PointPairList PPL_MainCharacteristic { get; set; }
        /// <summary>
        /// Upper tolerance band: the curve plus the larger of the relative and absolute tolerance,
        /// sorted by X and held flat past gIntersect.
        /// </summary>
        public PointPairList PPL_UpperBandCharacteristic { get; set; }
        /// <summary>
        /// Lower band: the same points, offset downward by the same amount.
        /// </summary>
        public PointPairList PPL_LowerbandCharacteristic { get; set; }
        /// <summary>
        /// Two points at MaxOutput height, spanning the plotted curve from its left end to
        /// gRange.X.
        /// </summary>
        public PointPairList PPL_TopHorizontalLine { get; set; }
        /// <summary>
        /// Two points at MinOutput − MaxOutput. UpdatePPLs fills this list only in symmetrical
        /// mode.
        /// </summary>
        public PointPairList PPL_BottomHorizontalLine { get; set; }

        #endregion

        /// <summary>
        /// PhasesType is set only in FunctionTypeParameter_ValueChanged. Xmin, Ymin, Xmax and Ymax
        /// are set only at the end of UpdatePPLs and stay 0 until then.
        /// </summary>
        public TransducerPhasesTypes PhasesType { get; private set; }
        public double Xmin { get; private set; }
        public double Ymin { get; private set; }
        /// <summary>
        /// Xmax comes from the input span, not from gRange. With MinInput 0, MinOutput 0 and
        /// SaturationRange 1.1 × MaxOutput, gRange.X is 1.21 × MaxInput while Xmax is 1.2 ×
        /// MaxInput, so the flat tail runs slightly past the plot edge. On a 0 to 1 input that is
        /// 1.21 against 1.2.
        /// </summary>
        public double Xmax { get; private set; }
        public double Ymax { get; private set; }

        /// <summary>
        /// Keeps the user's characteristic type and symmetry (both flags false), but overwrites
        /// min, knee, max and saturation with the defaults for the new output form. The values are
        /// written first, then the formats, which read OutputType and CharacteristicType, and then
        /// the points.
        /// </summary>
        public void OutputTypeChanged(TransducerOutputTypes outputType)
        {
            // OutputType is stored first because InitCharacteristic and
            // SetFormatAndTextTypeOfCharacteristic both switch on it.
            OutputType = outputType;
            // Both flags are false, so CharacteristicType and Symmetrical stay as the user set
            // them. A COMPOUND curve therefore gets the left-hand value of each ternary, which
            // carries the knee defaults.
            InitCharacteristic(false, false);
            // This must come after the new values. It switches which fields are editable for the
            // new OutputType; for OPENLOOP, for instance, it turns the min, knee and max output
            // fields into read-only text.
            SetFormatAndTextTypeOfCharacteristic();
            // UpdatePPLs runs with the default maxX of 0, so the tail runs 10% past gIntersect.X
            // when that X is positive.
            UpdatePPLs();
        }

        /// <summary>
        /// Replaces the lists with new objects instead of clearing them. Anything holding the old
        /// lists keeps the old points and must read these properties again.
        /// </summary>
        public void InitPointPairLists()
        {
            PPL_MainCharacteristic = new PointPairList();
            PPL_UpperBandCharacteristic = new PointPairList();
            PPL_LowerbandCharacteristic = new PointPairList();
            PPL_TopHorizontalLine = new PointPairList();
            PPL_BottomHorizontalLine = new PointPairList();
        }

        /// <summary>
        /// Writes the default ranges for the current FunctionType and OutputType. The
        /// characteristic type and symmetry are reset first when asked, because every value below
        /// reads CharacteristicType. With the default arguments every case takes the non-COMPOUND
        /// branch. A FunctionType or OutputType with no case leaves all values unchanged.
        /// </summary>
        public void InitCharacteristic(bool changeToDefaultCharacteristicType = true, bool changeToDefaultSymmetricalType = true)
        {
            // Detached so that any ValueChanged raised by the writes below does not reformat and
            // rebuild the curve once per value; it is attached again at the end.
            Characteristic.ValueChanged -= Characteristic_ValueChanged;
            // FunctionType −1, as left by the constructor, has no case. The method then only
            // detaches and reattaches the handler and changes no value.
            switch (FunctionType)
            {
                // Active power: the input runs 0 to 173.205 for current and voltage outputs.
                case TransducerFunctionTypes.ACT_PWR:
                    if (changeToDefaultCharacteristicType)
                    {
                        // SINGLE is the default type written for every function. The COMPOUND
                        // values on the left of the ternaries are reached only when a caller
                        // passes false here while COMPOUND is already set, as OutputTypeChanged
                        // does.
                        Characteristic.CharacteristicType = TransducerCharacteristicTypes.SINGLE;
                    }
                    if (changeToDefaultSymmetricalType)
                    {
                        // With Symmetrical false, UpdatePPLs takes its non-mirrored branch for
                        // active power.
                        Characteristic.Symmetrical = false;
                    }
                    // Only the knee entries depend on CharacteristicType; min, max and saturation
                    // are the same on both branches. Saturation sits 10% above full output: 0.022
                    // = 1.1 × 0.02 and 11 = 1.1 × 10. The COMPOUND knee is at half of MaxInput
                    // (86.603 ≈ 173.205 / 2) with 80% of full output (0.016 of 0.02, 8 of 10).
                    switch (OutputType)
                    {
                        // SINGLE trace: min (0, 0), max (173.205, 0.02) and saturation 0.022 make
                        // UpdatePPLs put gIntersect at (190.5255, 0.022) and gRange at (209.57805,
                        // 0.022). Xmax is 173.205 × 1.2 = 207.846. The upper band's last step is
                        // 0.021978 + 0.001, so Ymax is 0.022978.
                        case TransducerOutputTypes.CURRENT:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 86.603 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.016 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 173.205 : 173.205));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.022 : 0.022));
                            break;
                        // Voltage output runs 0 to 10 with saturation 11, so gIntersect lands at
                        // (190.5255, 11). At the last band step the relative part is 0.5% of
                        // 10.989, about 0.0549, which outweighs the absolute 0.001, so Ymax is
                        // about 11.0439.
                        case TransducerOutputTypes.VOLTAGE:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 86.603 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 8 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 173.205 : 173.205));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 11 : 11));
                            break;
                        // In open loop the output values stay 0, and SaturationRange is set about
                        // 10% above MaxInput instead (190.53 ≈ 1.1 × 173.205).
                        case TransducerOutputTypes.OPENLOOP:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(86.603);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(173.205);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(190.53);
                            break;
                    }

                    break;
                // Reactive power repeats the active-power values in every output case. Only the
                // Power_Q field format set in SetFormatAndTextTypeOfCharacteristic differs.
                case TransducerFunctionTypes.REACT_PWR:
                    if (changeToDefaultCharacteristicType)
                    {
                        Characteristic.CharacteristicType = TransducerCharacteristicTypes.SINGLE;
                    }
                    if (changeToDefaultSymmetricalType)
                    {
                        Characteristic.Symmetrical = false;
                    }
                    switch (OutputType)
                    {
                        // COMPOUND trace: the main curve is (0, 0), (86.603, 0.016), (190.5255,
                        // 0.022), (209.57805, 0.022). The knee does not move gIntersect, so the
                        // segment after the knee is flatter than the one before it: about
                        // 0.0000577 against 0.000185 per input unit.
                        case TransducerOutputTypes.CURRENT:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 86.603 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.016 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 173.205 : 173.205));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.022 : 0.022));
                            break;
                        // For a SINGLE voltage curve, 11 differs from 10, so the 0.9 factor is not
                        // applied and Xmax stays 173.205 × 1.2 = 207.846.
                        case TransducerOutputTypes.VOLTAGE:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 86.603 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 8 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 173.205 : 173.205));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 11 : 11));
                            break;
                        // Open-loop trace, with the same values as active power. MaxOutput 0 makes
                        // the line gMin→gMax flat at 0, so both m values in UpdatePPLs are 1905.3,
                        // the equal-m fallback makes gIntersect gMax (173.205, 0), and gRange is
                        // (190.5255, 0). Ymax then takes the 190.53 saturation, which is far above
                        // the band's 0.001.
                        case TransducerOutputTypes.OPENLOOP:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(86.603);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(173.205);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(190.53);
                            break;
                    }

                    break;
                // Apparent power repeats the active-power values as well; only the Power_S field
                // format differs.
                case TransducerFunctionTypes.APP_PWR:
                    if (changeToDefaultCharacteristicType)
                    {
                        Characteristic.CharacteristicType = TransducerCharacteristicTypes.SINGLE;
                    }
                    if (changeToDefaultSymmetricalType)
                    {
                        Characteristic.Symmetrical = false;
                    }
                    switch (OutputType)
                    {
                        // With SINGLE, GetOutputValueAt(200) falls on the flat segment (190.5255,
                        // 0.022)→(209.57805, 0.022). An input below 0 or above 209.57805 returns
                        // 1.0E+16.
                        case TransducerOutputTypes.CURRENT:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 86.603 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.016 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 173.205 : 173.205));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.022 : 0.022));
                            break;
                        case TransducerOutputTypes.VOLTAGE:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 86.603 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 8 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 173.205 : 173.205));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 11 : 11));
                            break;
                        case TransducerOutputTypes.OPENLOOP:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(86.603);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(173.205);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(190.53);
                            break;
                    }
                    break;
                // Frequency trace for current output: gMin (49, 0), gMax (51, 0.02) and saturation
                // 0.022 give m values 0.22 and 0.02, so gIntersect = (0.22·(51, 0.02) − 0.02·(49,
                // 0)) / 0.2 = (51.2, 0.022). The 10% is applied to X itself, not to the span, so
                // gRange.X is 56.32 while Xmax is only 51 + 0.2 × 2 = 51.4.
                case TransducerFunctionTypes.FREQUENCY:
                    if (changeToDefaultCharacteristicType)
                    {
                        Characteristic.CharacteristicType = TransducerCharacteristicTypes.SINGLE;
                    }
                    if (changeToDefaultSymmetricalType)
                    {
                        Characteristic.Symmetrical = false;
                    }
                    switch (OutputType)
                    {
                        // The frequency range starts above zero, 49 to 51 with a COMPOUND knee at
                        // 50, unlike the power types that start at 0. Open-loop saturation is 56.1
                        // = 1.1 × 51.
                        case TransducerOutputTypes.CURRENT:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 49 : 49));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 50 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.016 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 51 : 51));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.022 : 0.022));
                            break;
                        // Voltage output gives m values 110 and 10, so gIntersect = (110·(51, 10)
                        // − 10·(49, 0)) / 100 = (51.2, 11), the same X as for current output.
                        case TransducerOutputTypes.VOLTAGE:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 49 : 49));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 50 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 8 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 51 : 51));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 11 : 11));
                            break;
                        // Open loop: the line (49, 0)→(51, 0) is flat, both m values are 561, and
                        // so gIntersect is gMax (51, 0) and gRange is (56.1, 0). Xmin stays 49,
                        // because this type is not symmetrical.
                        case TransducerOutputTypes.OPENLOOP:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(49);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(50);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(51);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(56.1);
                            break;
                    }
                    break;
                // AC current uses an input range of 0 to 1; the open-loop saturation of 1.1 is
                // again 10% above MaxInput.
                case TransducerFunctionTypes.AC_CURRENT:
                    // Each function type opens with these same two optional resets before its
                    // OutputType switch.
                    if (changeToDefaultCharacteristicType)
                    {
                        Characteristic.CharacteristicType = TransducerCharacteristicTypes.SINGLE;
                    }
                    if (changeToDefaultSymmetricalType)
                    {
                        Characteristic.Symmetrical = false;
                    }
                    switch (OutputType)
                    {
                        // Trace on the 0 to 1 input: gIntersect (1.1, 0.022), gRange (1.21, 0.022)
                        // and Xmax 1.2, so the flat tail ends just past the plot's right edge. The
                        // COMPOUND knee sits at (0.5, 0.016).
                        case TransducerOutputTypes.CURRENT:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.5 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.016 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 1 : 1));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.022 : 0.022));
                            break;
                        // KneeOutput is 8 here on both sides of the ternary, so a SINGLE curve
                        // carries a nonzero knee output. UpdatePPLs reads gKnee only for types
                        // other than SINGLE, so that value does not change a SINGLE curve.
                        case TransducerOutputTypes.VOLTAGE:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.5 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 8 : 8));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 1 : 1));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 11 : 11));
                            break;
                        // Open loop: the flat line makes gIntersect gMax (1, 0) and gRange (1.1,
                        // 0). Ymax becomes 1.1 from the saturation value.
                        case TransducerOutputTypes.OPENLOOP:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(0.5);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(1);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(1.1);
                            break;
                    }
                    break;
                // AC voltage: the input runs 0 to 57.735 with a COMPOUND knee at 28.868, about
                // half of MaxInput. The open-loop saturation 63.51 is about 1.1 × 57.735.
                case TransducerFunctionTypes.AC_VOLTAGE:
                    if (changeToDefaultCharacteristicType)
                    {
                        Characteristic.CharacteristicType = TransducerCharacteristicTypes.SINGLE;
                    }
                    if (changeToDefaultSymmetricalType)
                    {
                        Characteristic.Symmetrical = false;
                    }
                    switch (OutputType)
                    {
                        // Current-output trace: gIntersect (63.5085, 0.022), gRange (69.85935,
                        // 0.022) and Xmax 69.282.
                        case TransducerOutputTypes.CURRENT:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 28.868 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.016 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 57.735 : 57.735));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.022 : 0.022));
                            break;
                        case TransducerOutputTypes.VOLTAGE:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 28.868 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 8 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 57.735 : 57.735));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 11 : 11));
                            break;
                        // The open-loop knee input here is 0, where the power and frequency types
                        // use their midpoint; SetFormatAndTextTypeOfCharacteristic shows open-loop
                        // knee fields as read-only text in any case.
                        case TransducerOutputTypes.OPENLOOP:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(57.735);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(63.51);
                            break;
                    }
                    break;
                // Power factor is the only type whose default is symmetrical, so UpdatePPLs
                // mirrors its curve through gMin. For current and voltage output, SaturationRange
                // equals MaxOutput (0.02 and 10), which trims Xmax by 10% and adds 10% to Ymax in
                // UpdatePPLs.
                case TransducerFunctionTypes.PWR_FACTOR:
                    if (changeToDefaultCharacteristicType)
                    {
                        Characteristic.CharacteristicType = TransducerCharacteristicTypes.SINGLE;
                    }
                    if (changeToDefaultSymmetricalType)
                    {
                        // With true here, a type change sends UpdatePPLs into the mirrored branch.
                        // OutputTypeChanged does not touch the flag, so whatever symmetry is set
                        // stays.
                        Characteristic.Symmetrical = true;
                    }
                    switch (OutputType)
                    {
                        // Power factor writes the same values whatever CharacteristicType is, and
                        // the knee stays at (0, 0), on gMin itself.
                        case TransducerOutputTypes.CURRENT:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(90);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0.02);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(0.02);
                            break;
                        // Voltage trace: gIntersect (90, 10), gRange (99, 10) and Xmax 97.2. The
                        // upper band's last step is 9.99 + 0.04995 = 10.03995, so Ymax is 10.03995
                        // × 1.1 = 11.043945.
                        case TransducerOutputTypes.VOLTAGE:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(90);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(10);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(10);
                            break;
                        // Open loop: SaturationRange 90 equals MaxInput and MaxOutput is 0, so
                        // gIntersect is gMax (90, 0) and the mirror points are (−90, 0) and (−99,
                        // 0). Xmax is 108 because 90 differs from 0, which makes Xmin −108. Ymax
                        // is 90, which makes Ymin −90.
                        case TransducerOutputTypes.OPENLOOP:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(90);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(90);
                            break;
                    }
                    break;
                // Load factor spans −1 to 1 on the input. Its saturation equals MaxOutput (0.02
                // and 10), which triggers the same Xmax and Ymax scaling in UpdatePPLs.
                case TransducerFunctionTypes.LF_TRDCR:
                    // Load factor is the one type whose default input range starts below zero.
                    if (changeToDefaultCharacteristicType)
                    {
                        Characteristic.CharacteristicType = TransducerCharacteristicTypes.SINGLE;
                    }
                    if (changeToDefaultSymmetricalType)
                    {
                        Characteristic.Symmetrical = false;
                    }
                    switch (OutputType)
                    {
                        // Trace: gMin (−1, 0), gMax (1, 0.02) and saturation equal to MaxOutput
                        // make gIntersect gMax and gRange (1.1, 0.02). Xmax is (1 + 0.4) × 0.9 =
                        // 1.26 and Xmin −1. A COMPOUND curve bends at (0, 0.016).
                        case TransducerOutputTypes.CURRENT:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? -1 : -1));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.016 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 1 : 1));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            break;
                        // The COMPOUND knee for voltage output is (0, 8), at the midpoint of the
                        // −1 to 1 input.
                        case TransducerOutputTypes.VOLTAGE:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? -1 : -1));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 8 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 1 : 1));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            break;
                        // Open loop: the flat line (−1, 0)→(1, 0) makes gIntersect (1, 0) and
                        // gRange (1.1, 0). Saturation 1 differs from MaxOutput 0, so Xmax is 1.4
                        // and Ymax is 1.
                        case TransducerOutputTypes.OPENLOOP:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(-1);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(1);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(1);
                            break;
                    }
                    break;
                // The phase-shift types span 0 to 180 on the input, and their saturation equals
                // MaxOutput as well.
                case TransducerFunctionTypes.VV_PHASE:
                    // V-V phase shift, 0 to 180, with the COMPOUND knee at 90.
                    if (changeToDefaultCharacteristicType)
                    {
                        Characteristic.CharacteristicType = TransducerCharacteristicTypes.SINGLE;
                    }
                    if (changeToDefaultSymmetricalType)
                    {
                        Characteristic.Symmetrical = false;
                    }
                    switch (OutputType)
                    {
                        // Trace: gIntersect (180, 0.02), gRange (198, 0.02) and Xmax 216 × 0.9 =
                        // 194.4, so the flat tail ends past Xmax.
                        case TransducerOutputTypes.CURRENT:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 90 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.016 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 180 : 180));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            break;
                        case TransducerOutputTypes.VOLTAGE:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 90 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 8 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 180 : 180));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            break;
                        // The open-loop knee input is 0 here, where VI_PHASE and II_PHASE write
                        // 90.
                        case TransducerOutputTypes.OPENLOOP:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(180);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(180);
                            break;
                    }
                    break;
                // V-I phase shift uses the VV_PHASE values, apart from an open-loop knee input of
                // 90.
                case TransducerFunctionTypes.VI_PHASE:
                    if (changeToDefaultCharacteristicType)
                    {
                        Characteristic.CharacteristicType = TransducerCharacteristicTypes.SINGLE;
                    }
                    if (changeToDefaultSymmetricalType)
                    {
                        Characteristic.Symmetrical = false;
                    }
                    switch (OutputType)
                    {
                        case TransducerOutputTypes.CURRENT:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 90 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.016 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 180 : 180));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            break;
                        case TransducerOutputTypes.VOLTAGE:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 90 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 8 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 180 : 180));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            break;
                        case TransducerOutputTypes.OPENLOOP:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(90);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(180);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(180);
                            break;
                    }
                    break;
                // I-I phase shift writes the same values as VI_PHASE in every output case.
                case TransducerFunctionTypes.II_PHASE:
                    if (changeToDefaultCharacteristicType)
                    {
                        Characteristic.CharacteristicType = TransducerCharacteristicTypes.SINGLE;
                    }
                    if (changeToDefaultSymmetricalType)
                    {
                        Characteristic.Symmetrical = false;
                    }
                    switch (OutputType)
                    {
                        case TransducerOutputTypes.CURRENT:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 90 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.016 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 180 : 180));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            break;
                        case TransducerOutputTypes.VOLTAGE:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 90 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 8 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 180 : 180));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            break;
                        case TransducerOutputTypes.OPENLOOP:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(90);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(180);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(180);
                            break;
                    }
                    break;
                // Signed average current uses the same 0 to 1 input as AC_CURRENT. Saturations of
                // 0.022 and 11 put gIntersect at X 1.1 for both current and voltage outputs.
                case TransducerFunctionTypes.I_AVG_SIGNED:
                    if (changeToDefaultCharacteristicType)
                    {
                        Characteristic.CharacteristicType = TransducerCharacteristicTypes.SINGLE;
                    }
                    if (changeToDefaultSymmetricalType)
                    {
                        Characteristic.Symmetrical = false;
                    }
                    switch (OutputType)
                    {
                        case TransducerOutputTypes.CURRENT:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.5 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.016 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 1 : 1));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.022 : 0.022));
                            break;
                        case TransducerOutputTypes.VOLTAGE:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.5 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 8 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 1 : 1));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 11 : 11));
                            break;
                        // Open loop: knee input 0 and saturation 1.1, so gIntersect is (1, 0) and
                        // gRange is (1.1, 0).
                        case TransducerOutputTypes.OPENLOOP:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(1);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(1.1);
                            break;
                    }
                    break;
                // DC current uses 0 to 32 on the input for current and voltage outputs, and 0 to
                // 1000 for open loop.
                case TransducerFunctionTypes.DC_CURRENT:
                    if (changeToDefaultCharacteristicType)
                    {
                        Characteristic.CharacteristicType = TransducerCharacteristicTypes.SINGLE;
                    }
                    if (changeToDefaultSymmetricalType)
                    {
                        Characteristic.Symmetrical = false;
                    }
                    switch (OutputType)
                    {
                        // Trace: gIntersect (35.2, 0.022), gRange (38.72, 0.022) and Xmax 38.4.
                        case TransducerOutputTypes.CURRENT:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 500 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.016 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 32 : 32));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.022 : 0.022));
                            break;
                        case TransducerOutputTypes.VOLTAGE:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 500 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 8 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 32 : 32));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 11 : 11));
                            break;
                        // Open-loop DC current uses 0 to 1000 with saturation 1100, 10% above
                        // MaxInput.
                        case TransducerOutputTypes.OPENLOOP:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(1000);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(1100);
                            break;
                    }
                    break;
                // DC voltage runs 0 to 110, with the COMPOUND knee at 55; 121 is 1.1 × 110.
                case TransducerFunctionTypes.DC_VOLTAGE:
                    if (changeToDefaultCharacteristicType)
                    {
                        Characteristic.CharacteristicType = TransducerCharacteristicTypes.SINGLE;
                    }
                    if (changeToDefaultSymmetricalType)
                    {
                        Characteristic.Symmetrical = false;
                    }
                    switch (OutputType)
                    {
                        // Trace: gIntersect (121, 0.022), gRange (133.1, 0.022) and Xmax 132.
                        case TransducerOutputTypes.CURRENT:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 55 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.016 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 110 : 110));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.022 : 0.022));
                            break;
                        case TransducerOutputTypes.VOLTAGE:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 55 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 8 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 110 : 110));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 11 : 11));
                            break;
                        case TransducerOutputTypes.OPENLOOP:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(110);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(121);
                            break;
                    }
                    break;
                // DC power runs 0 to 550, with the COMPOUND knee at 275; the open-loop saturation
                // 605 is 1.1 × 550.
                case TransducerFunctionTypes.DC_PWR:
                    if (changeToDefaultCharacteristicType)
                    {
                        Characteristic.CharacteristicType = TransducerCharacteristicTypes.SINGLE;
                    }
                    if (changeToDefaultSymmetricalType)
                    {
                        Characteristic.Symmetrical = false;
                    }
                    switch (OutputType)
                    {
                        // Trace: gIntersect (605, 0.022), gRange (665.5, 0.022) and Xmax 660.
                        case TransducerOutputTypes.CURRENT:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 275 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.016 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 550 : 550));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.022 : 0.022));
                            break;
                        case TransducerOutputTypes.VOLTAGE:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 275 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 8 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 550 : 550));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 11 : 11));
                            break;
                        case TransducerOutputTypes.OPENLOOP:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(550);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(605);
                            break;
                    }
                    break;
                // Line-to-line voltage: MaxInput is 100 for current output and 110 for voltage
                // output and open loop.
                case TransducerFunctionTypes.LL_VOLTAGE:
                    if (changeToDefaultCharacteristicType)
                    {
                        Characteristic.CharacteristicType = TransducerCharacteristicTypes.SINGLE;
                    }
                    if (changeToDefaultSymmetricalType)
                    {
                        Characteristic.Symmetrical = false;
                    }
                    switch (OutputType)
                    {
                        // Trace: gIntersect (110, 0.022), gRange (121, 0.022) and Xmax 120.
                        case TransducerOutputTypes.CURRENT:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 50 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.016 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 100 : 100));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.02 : 0.02));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0.022 : 0.022));
                            break;
                        case TransducerOutputTypes.VOLTAGE:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 0 : 0));
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 50 : 0));
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 8 : 0));
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 110 : 110));
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 10 : 10));
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue((Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND ? 11 : 11));
                            break;
                        // The open-loop saturation 110 equals MaxInput instead of being 10% above
                        // it. The flat line still makes gIntersect (110, 0) and gRange (121, 0).
                        case TransducerOutputTypes.OPENLOOP:
                            ((Content)Characteristic.MinInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MinOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeInputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.KneeOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.MaxInputParameter.Data.Value).SetValue(110);
                            ((Content)Characteristic.MaxOutputParameter.Data.Value).SetValue(0);
                            ((Content)Characteristic.SaturationRangeParameter.Data.Value).SetValue(110);
                            break;
                    }
                    break;
            }
            // The handler is attached again without any reformat or rebuild. Both callers in this
            // class follow with SetFormatAndTextTypeOfCharacteristic and UpdatePPLs.
            Characteristic.ValueChanged += Characteristic_ValueChanged;
        }

        /// <summary>
        /// Sets units and editability of the characteristic's fields. Output-side fields follow
        /// OutputType and input-side fields follow FunctionType. The output switch runs first, so
        /// the function switch can then overwrite the knee output field. Knee fields become N/A
        /// read-only text unless the output is not OPENLOOP and the type is COMPOUND.
        /// </summary>
        public void SetFormatAndTextTypeOfCharacteristic()
        {
            // Characteristic_ValueChanged calls this method, so it is detached here to keep a
            // change raised by the format calls from re-entering it.
            Characteristic.ValueChanged -= Characteristic_ValueChanged;
            // Only three output forms have cases. Any other value leaves the output fields and the
            // absolute tolerance's unit as they were.
            switch (OutputType)
            {
                case TransducerOutputTypes.CURRENT:
                    // Every editable field here gets NumberWithEmptyandNowIsNumber; read-only
                    // fields get NumberWithoutEmptyAndNowIsTextAndReadOnly.
                    Characteristic.MinOutputParameter.SetFormatAndTextType(FormatTypes.Current, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    // KneeOutput gets a current format only for COMPOUND; in every other case the
                    // FunctionType switch below makes it read-only.
                    if (Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        // Whether this survives depends on the FunctionType switch: its editable
                        // branch leaves it alone, and PWR_FACTOR overwrites it.
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.Current, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    Characteristic.MaxOutputParameter.SetFormatAndTextType(FormatTypes.Current, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    // Saturation shares the output unit, because UpdatePPLs compares it with
                    // MaxOutput and draws it on the output axis.
                    Characteristic.SaturationRangeParameter.SetFormatAndTextType(FormatTypes.Current, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    // The absolute tolerance takes the output's unit, A here, V for voltage and
                    // none for open loop, because CreateTolerance adds it directly to output
                    // values.
                    ToleranceParameterAbs.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy("A", -999, -999);
                    break;
                case TransducerOutputTypes.VOLTAGE:
                    // Voltage output mirrors the current case field for field, with
                    // FormatTypes.Voltage and the unit "V".
                    Characteristic.MinOutputParameter.SetFormatAndTextType(FormatTypes.Voltage, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    // As in the current case, only COMPOUND gets an editable knee output.
                    if (Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.Voltage, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    Characteristic.MaxOutputParameter.SetFormatAndTextType(FormatTypes.Voltage, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.SaturationRangeParameter.SetFormatAndTextType(FormatTypes.Voltage, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    ToleranceParameterAbs.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy("V", -999, -999);
                    break;
                case TransducerOutputTypes.OPENLOOP:
                    // Open loop has no output scale, so min, knee and max output are read-only
                    // text. Only the saturation stays editable, as a unitless number.
                    Characteristic.MinOutputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    // Open loop makes KneeOutput read-only here whatever the characteristic type,
                    // so the read-only branch in the function switch repeats this setting.
                    Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    Characteristic.MaxOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    Characteristic.SaturationRangeParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    // With an empty unit, the absolute tolerance is a plain number, matching
                    // open-loop outputs that are all 0.
                    ToleranceParameterAbs.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy("", -999, -999);
                    break;
            }
            // This switch runs after the output switch, so the knee output format set there for
            // COMPOUND stays only when the type's case takes the editable branch.
            switch (FunctionType)
            {
                #region Total Active Power

                // Active power formats its inputs as Power_P; DC_PWR uses the same format.
                case TransducerFunctionTypes.ACT_PWR:
                    // Min and max input are always editable. Only the knee input depends on the
                    // output form and the characteristic type.
                    Characteristic.MinInputParameter.SetFormatAndTextType(FormatTypes.Power_P, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.MaxInputParameter.SetFormatAndTextType(FormatTypes.Power_P, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    // The else-if condition is the exact negation of the if, so exactly one of the
                    // two branches always runs.
                    if (OutputType != TransducerOutputTypes.OPENLOOP && Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        // This branch sets only the knee input. The knee output keeps the Current
                        // or Voltage format that the output switch gave it.
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.Power_P, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    else if (OutputType == TransducerOutputTypes.OPENLOOP || Characteristic.CharacteristicType != TransducerCharacteristicTypes.COMPOUND)
                    {
                        // Reached for OPENLOOP or for any type other than COMPOUND. With CURRENT
                        // or VOLTAGE output and a SINGLE curve, the output switch left KneeOutput
                        // untouched, so this is where it becomes read-only.
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    }

                    break;

                #endregion

                #region Total Reactive Power

                // Reactive power uses Power_Q and otherwise matches active power.
                case TransducerFunctionTypes.REACT_PWR:
                    Characteristic.MinInputParameter.SetFormatAndTextType(FormatTypes.Power_Q, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.MaxInputParameter.SetFormatAndTextType(FormatTypes.Power_Q, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    if (OutputType != TransducerOutputTypes.OPENLOOP && Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.Power_Q, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    else if (OutputType == TransducerOutputTypes.OPENLOOP || Characteristic.CharacteristicType != TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    }

                    break;

                #endregion

                #region Total Apparent Power

                // Apparent power uses Power_S and otherwise matches active power.
                case TransducerFunctionTypes.APP_PWR:
                    Characteristic.MinInputParameter.SetFormatAndTextType(FormatTypes.Power_S, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.MaxInputParameter.SetFormatAndTextType(FormatTypes.Power_S, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    if (OutputType != TransducerOutputTypes.OPENLOOP && Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.Power_S, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    else if (OutputType == TransducerOutputTypes.OPENLOOP || Characteristic.CharacteristicType != TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    }

                    break;

                #endregion

                #region Frequency

                // Frequency inputs use the Frequency format, matching the 49 to 51 defaults.
                case TransducerFunctionTypes.FREQUENCY:
                    Characteristic.MinInputParameter.SetFormatAndTextType(FormatTypes.Frequency, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.MaxInputParameter.SetFormatAndTextType(FormatTypes.Frequency, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    if (OutputType != TransducerOutputTypes.OPENLOOP && Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.Frequency, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    else if (OutputType == TransducerOutputTypes.OPENLOOP || Characteristic.CharacteristicType != TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    }

                    break;

                #endregion

                #region AC Current

                // AC current inputs are formatted as Current, so with CURRENT output both sides of
                // the curve share one format.
                case TransducerFunctionTypes.AC_CURRENT:
                    Characteristic.MinInputParameter.SetFormatAndTextType(FormatTypes.Current, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.MaxInputParameter.SetFormatAndTextType(FormatTypes.Current, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    if (OutputType != TransducerOutputTypes.OPENLOOP && Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.Current, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    else if (OutputType == TransducerOutputTypes.OPENLOOP || Characteristic.CharacteristicType != TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    }

                    break;

                #endregion

                #region AC Voltage

                // AC voltage inputs use the Voltage format.
                case TransducerFunctionTypes.AC_VOLTAGE:
                    Characteristic.MinInputParameter.SetFormatAndTextType(FormatTypes.Voltage, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.MaxInputParameter.SetFormatAndTextType(FormatTypes.Voltage, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    if (OutputType != TransducerOutputTypes.OPENLOOP && Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.Voltage, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    else if (OutputType == TransducerOutputTypes.OPENLOOP || Characteristic.CharacteristicType != TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    }

                    break;

                #endregion

                #region Power Factor

                // Power factor has no knee: both knee fields are read-only whatever the
                // characteristic type, in line with the zero knee defaults in InitCharacteristic.
                case  TransducerFunctionTypes.PWR_FACTOR:
                    // The inputs take the Angle format, matching the 0 to 90 defaults.
                    Characteristic.MinInputParameter.SetFormatAndTextType(FormatTypes.Angle, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.MaxInputParameter.SetFormatAndTextType(FormatTypes.Angle, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    // This overrides the Current or Voltage knee-output format that the output
                    // switch sets for a COMPOUND curve.
                    Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    break;

                #endregion

                #region Load Factor

                // Load-factor inputs are plain unitless numbers, matching the −1 to 1 defaults.
                case TransducerFunctionTypes.LF_TRDCR:
                    Characteristic.MinInputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.MaxInputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    if (OutputType != TransducerOutputTypes.OPENLOOP && Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    else if (OutputType == TransducerOutputTypes.OPENLOOP || Characteristic.CharacteristicType != TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    }

                    break;

                #endregion

                #region V-V Phase Shift

                // The three phase-shift types all format their inputs as Angle, matching the 0 to
                // 180 defaults.
                case TransducerFunctionTypes.VV_PHASE:
                    Characteristic.MinInputParameter.SetFormatAndTextType(FormatTypes.Angle, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.MaxInputParameter.SetFormatAndTextType(FormatTypes.Angle, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    if (OutputType != TransducerOutputTypes.OPENLOOP && Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.Angle, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    else if (OutputType == TransducerOutputTypes.OPENLOOP || Characteristic.CharacteristicType != TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    }
                    break;

                #endregion

                #region V-I Phase Shift

                // Same formatting as VV_PHASE.
                case TransducerFunctionTypes.VI_PHASE:
                    Characteristic.MinInputParameter.SetFormatAndTextType(FormatTypes.Angle, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.MaxInputParameter.SetFormatAndTextType(FormatTypes.Angle, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    if (OutputType != TransducerOutputTypes.OPENLOOP && Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.Angle, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    else if (OutputType == TransducerOutputTypes.OPENLOOP || Characteristic.CharacteristicType != TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    }

                    break;

                #endregion

                #region I-I Phase Shift

                // Same formatting as VV_PHASE.
                case TransducerFunctionTypes.II_PHASE:
                    Characteristic.MinInputParameter.SetFormatAndTextType(FormatTypes.Angle, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.MaxInputParameter.SetFormatAndTextType(FormatTypes.Angle, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    if (OutputType != TransducerOutputTypes.OPENLOOP && Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.Angle, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    else if (OutputType == TransducerOutputTypes.OPENLOOP || Characteristic.CharacteristicType != TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    }        
             
                    break;

                #endregion

                #region I-Average Signed

                // Signed average current uses the Current format, as AC_CURRENT does.
                case TransducerFunctionTypes.I_AVG_SIGNED:
                    Characteristic.MinInputParameter.SetFormatAndTextType(FormatTypes.Current, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.MaxInputParameter.SetFormatAndTextType(FormatTypes.Current, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    if (OutputType != TransducerOutputTypes.OPENLOOP && Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.Current, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    else if (OutputType == TransducerOutputTypes.OPENLOOP || Characteristic.CharacteristicType != TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    }

                    break;

                #endregion

                #region DC Current

                // DC current inputs use the Current format.
                case TransducerFunctionTypes.DC_CURRENT:
                    Characteristic.MinInputParameter.SetFormatAndTextType(FormatTypes.Current, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.MaxInputParameter.SetFormatAndTextType(FormatTypes.Current, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    if (OutputType != TransducerOutputTypes.OPENLOOP && Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.Current, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    else if (OutputType == TransducerOutputTypes.OPENLOOP || Characteristic.CharacteristicType != TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    }

                    break;

                #endregion

                #region DC Voltage

                // DC voltage inputs use the Voltage format.
                case TransducerFunctionTypes.DC_VOLTAGE:
                    Characteristic.MinInputParameter.SetFormatAndTextType(FormatTypes.Voltage, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.MaxInputParameter.SetFormatAndTextType(FormatTypes.Voltage, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    if (OutputType != TransducerOutputTypes.OPENLOOP && Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.Voltage, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    else if (OutputType == TransducerOutputTypes.OPENLOOP || Characteristic.CharacteristicType != TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    }

                    break;

                #endregion

                #region DC Power

                // DC power shares the Power_P format with ACT_PWR.
                case TransducerFunctionTypes.DC_PWR:
                    Characteristic.MinInputParameter.SetFormatAndTextType(FormatTypes.Power_P, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.MaxInputParameter.SetFormatAndTextType(FormatTypes.Power_P, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    if (OutputType != TransducerOutputTypes.OPENLOOP && Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.Power_P, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    else if (OutputType == TransducerOutputTypes.OPENLOOP || Characteristic.CharacteristicType != TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    }

                    break;

                #endregion

                #region Line-Line Voltage

                // Line-to-line voltage inputs use the Voltage format.
                case TransducerFunctionTypes.LL_VOLTAGE:
                    Characteristic.MinInputParameter.SetFormatAndTextType(FormatTypes.Voltage, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    Characteristic.MaxInputParameter.SetFormatAndTextType(FormatTypes.Voltage, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    if (OutputType != TransducerOutputTypes.OPENLOOP && Characteristic.CharacteristicType == TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.Voltage, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                    }
                    else if (OutputType == TransducerOutputTypes.OPENLOOP || Characteristic.CharacteristicType != TransducerCharacteristicTypes.COMPOUND)
                    {
                        Characteristic.KneeInputParameter.SetFormatAndTextType(FormatTypes.NA_Unit, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                        Characteristic.KneeOutputParameter.SetFormatAndTextType(FormatTypes.NoUnit_Double, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
                    }

                    break;

                    #endregion
            }
            // The handler is attached again once both switches are done. Neither switch writes a
            // characteristic value; they only set formats and the tolerance's unit.
            Characteristic.ValueChanged += Characteristic_ValueChanged;
        }

        /// <summary>
        /// Finds the first segment of the main curve whose X range contains inputValue, with both
        /// ends inclusive, so a value on a shared vertex uses the left segment. It relies on the
        /// points being in ascending X, as UpdatePPLs adds them. Example: for (0, 0), (1.1, 0.022),
        /// (1.21, 0.022), input 1.1 uses the first segment and input 1.3 matches none.
        /// </summary>
        internal double GetOutputValueAt(double inputValue)
        {
            // Count − 1 keeps i + 1 in range. With zero or one point, as for QUADRATIC or before
            // UpdatePPLs has run, the loop body never runs.
            for (int i = 0; i < PPL_MainCharacteristic.Count - 1; i++)
            {
                // Both comparisons must hold, so a pair whose X decreases can never match. Such a
                // pair is passed over rather than read backwards.
                if (PPL_MainCharacteristic[i].X <= inputValue && PPL_MainCharacteristic[i + 1].X >= inputValue)
                {
                    // The call gets the segment's two X values, then its two Y values, then the
                    // input, in that order.
                    return Mathematics.Interpolation(PPL_MainCharacteristic[i].X, PPL_MainCharacteristic[i + 1].X, PPL_MainCharacteristic[i].Y, PPL_MainCharacteristic[i + 1].Y, inputValue);
                }
            }
            // Returned when inputValue lies outside the curve or the curve has fewer than two
            // points. Callers have to test for this value; it is not a real output.
            return 1.0E+16;
        }

        /// <summary>
        /// Rebuilds every point list from the current Characteristic and tolerances, then sets
        /// Xmin, Xmax, Ymin and Ymax. The lists are cleared and refilled rather than replaced, so a
        /// graph already holding them sees the new points. maxX lets a caller push the saturated
        /// tail further to the right than gIntersect.
        /// </summary>
        public void UpdatePPLs(double maxX = 0)
        {
            // The same list objects are cleared and kept. For QUADRATIC, the main list and both
            // horizontal lines are still empty when this method returns.
            PPL_MainCharacteristic.Clear();
            PPL_UpperBandCharacteristic.Clear();
            PPL_LowerbandCharacteristic.Clear();
            PPL_TopHorizontalLine.Clear();
            PPL_BottomHorizontalLine.Clear();
            // Each point is stored as (input, output) in (real, imaginary), so the 2-D geometry
            // below is done with complex arithmetic. gSaturationA and gSaturationB only fix the
            // horizontal line y = SaturationRange; their X values 0 and 10 just give it a
            // direction.
            Complex gMin = new Complex(Characteristic.MinInput, Characteristic.MinOutput);
            // gMax's Y, MaxOutput, also sets the height of the top line and the depth of the
            // bottom one.
            Complex gMax = new Complex(Characteristic.MaxInput, Characteristic.MaxOutput);
            Complex gSaturationA = new Complex(0, Characteristic.SaturationRange);
            Complex gSaturationB = new Complex(10, Characteristic.SaturationRange);
            // With ~ as the conjugate, Im(conj(u)·v) is the cross product of u and v. Since v = B
            // − A is (10, 0), each m is ten times the vertical distance from that point up to the
            // saturation line. So mRangeIntersect = 10·(SaturationRange − MinOutput) and
            // mRatedIntersect = 10·(SaturationRange − MaxOutput). The 10 is only the length of A–B
            // and cancels in the division on the next line.
            double mRangeIntersect = (~(gMin - gSaturationA) * (gSaturationB - gSaturationA)).Imaginary;
            double mRatedIntersect = (~(gMax - gSaturationA) * (gSaturationB - gSaturationA)).Imaginary;
            // The two weights sum to one, so gIntersect is a weighted combination of gMin and gMax
            // and lies on the straight line through them. The weights place it where that line
            // reaches SaturationRange. Example: MinInput 0, MinOutput 0, MaxInput 1, MaxOutput
            // 0.02, SaturationRange 0.022 give m values 0.22 and 0.02, so gIntersect = 0.22·(1,
            // 0.02) / 0.2 = (1.1, 0.022). When SaturationRange equals MaxOutput, mRatedIntersect
            // is 0 and gIntersect is gMax itself. The knee plays no part here; only gMin and gMax
            // set this point.
            Complex gIntersect = (mRangeIntersect - mRatedIntersect) == 0 ? gMax : ((mRangeIntersect * gMax) - (mRatedIntersect * gMin)) / (mRangeIntersect - mRatedIntersect);
            // The saturated tail keeps the saturation output and runs 10% past gIntersect.X or
            // past maxX, whichever is larger. With the example above and maxX 0, gRange is (1.21,
            // 0.022). If gIntersect.X is not above 0 and maxX is 0, Math.Max picks 0 and the tail
            // ends at X 0.
            Complex gRange = new Complex(Math.Max(gIntersect.Real, maxX) * 1.1, gIntersect.Imaginary);
            // Used only when CharacteristicType is not SINGLE.
            Complex gKnee = new Complex(Characteristic.KneeInput, Characteristic.KneeOutput);

            // In symmetrical mode the curve is mirrored through gMin (p' = 2·gMin − p), which adds
            // a left half lying below MinOutput. The mirrored points are built here; the right
            // half is added after the if/else for both modes.
            if (Characteristic.Symmetrical)
            {
                // Its output is 2·MinOutput − gIntersect.Y, which is −SaturationRange when
                // MinOutput is 0 and saturation lies above MaxOutput.
                Complex gMin1 = gMin + (gMin - gIntersect);
                // gMax1 is the mirror of gRange, not of gMax, so the mirrored tail is as long as
                // the right one. Example with power-factor current defaults (MinInput 0, MaxInput
                // 90, MaxOutput = SaturationRange = 0.02): gIntersect (90, 0.02), gRange (99,
                // 0.02), gMin1 (−90, −0.02), gMax1 (−99, −0.02).
                Complex gMax1 = gMin + (gMin - gRange);
                // gKnee1 is computed even for SINGLE. It is added to the main curve only for
                // COMPOUND, and used for bands by any type other than SINGLE.
                Complex gKnee1 = gMin + (gMin - gKnee);
                // A symmetrical main curve has five points for SINGLE and seven for COMPOUND.
                switch (Characteristic.CharacteristicType)
                {
                    case TransducerCharacteristicTypes.SINGLE:
                        // Points are added in ascending X, gMax1, gMin1, gMin, gIntersect, gRange,
                        // because GetOutputValueAt scans the segments left to right and needs that
                        // order.
                        PPL_MainCharacteristic.Add(gMax1);
                        PPL_MainCharacteristic.Add(gMin1);
                        PPL_MainCharacteristic.Add(gMin);
                        PPL_MainCharacteristic.Add(gIntersect);
                        PPL_MainCharacteristic.Add(gRange);
                    
                        // The horizontal lines mark MaxOutput, not SaturationRange, and span from
                        // gMax1.X to gRange.X.
                        Complex gSaturation1 = new Complex(gMax1.Real, gMax.Imaginary);
                        // The top line ends at gRange.X, so it spans both the mirrored tail and
                        // the right-hand tail.
                        Complex gSaturation2 = new Complex(gRange.Real, gMax.Imaginary);
                        // The bottom line is at MinOutput − MaxOutput; with MinOutput 0 that is
                        // −MaxOutput, level with the mirrored main curve's low end in the example
                        // above (−0.02).
                        Complex gSaturation3 = new Complex(gMax1.Real, gMin.Imaginary - gMax.Imaginary);
                        Complex gSaturation4 = new Complex(gRange.Real, gMin.Imaginary - gMax.Imaginary);

                        // Each line holds exactly two points, its two ends.
                        PPL_TopHorizontalLine.Add(gSaturation1);
                        PPL_TopHorizontalLine.Add(gSaturation2);
                        PPL_BottomHorizontalLine.Add(gSaturation3);
                        PPL_BottomHorizontalLine.Add(gSaturation4);
                        break;
                    case TransducerCharacteristicTypes.COMPOUND:
                        // The ascending-X order needed by GetOutputValueAt holds only while
                        // KneeInput lies between MinInput and gIntersect.X, so that gKnee1 falls
                        // between gMin1 and gMin.
                        PPL_MainCharacteristic.Add(gMax1);
                        // COMPOUND gives seven points, with the knee once on each side of gMin.
                        PPL_MainCharacteristic.Add(gMin1);
                        PPL_MainCharacteristic.Add(gKnee1);
                        PPL_MainCharacteristic.Add(gMin);
                        PPL_MainCharacteristic.Add(gKnee);
                        PPL_MainCharacteristic.Add(gIntersect);
                        PPL_MainCharacteristic.Add(gRange);

                        // These lines match the SINGLE case; the knee does not affect them.
                        Complex gSaturation5 = new Complex(gMax1.Real, gMax.Imaginary);
                        Complex gSaturation6 = new Complex(gRange.Real, gMax.Imaginary);
                        Complex gSaturation7 = new Complex(gMax1.Real, gMin.Imaginary - gMax.Imaginary);
                        Complex gSaturation8 = new Complex(gRange.Real, gMin.Imaginary - gMax.Imaginary);

                        PPL_TopHorizontalLine.Add(gSaturation5);
                        PPL_TopHorizontalLine.Add(gSaturation6);
                        PPL_BottomHorizontalLine.Add(gSaturation7);
                        PPL_BottomHorizontalLine.Add(gSaturation8);
                        break;
                    // QUADRATIC adds no main-curve or horizontal-line points. Only the tolerance
                    // bands are built for it, through the knee, because the tolerance calls test
                    // for "not SINGLE".
                    case TransducerCharacteristicTypes.QUADRATIC:
                        break;
                }

                // The mirrored half's bands are built first. Any type other than SINGLE gets two
                // segments through gKnee1; SINGLE gets one. Each call stops one step short of its
                // point2, so the next segment starts where the previous one stopped, with no
                // repeated X at the joints.
                if (Characteristic.CharacteristicType != TransducerCharacteristicTypes.SINGLE)
                {
                    // The mirrored segments run from gMin leftward, so X decreases along these
                    // band points. The sort after the right half puts them back in order.
                    CreateTolerance(gMin, gKnee1);
                    // The call stops one step short of gMin1, so gMin1 itself is not in the bands;
                    // the flat point inserted below reaches out to gMax1.X.
                    CreateTolerance(gKnee1, gMin1);
                }
                else
                {
                    // For the power-factor current defaults this runs (0, 0)→(−90, −0.02). At the
                    // last step the upper band is −0.01998 + 0.001 = −0.01898 and the lower
                    // −0.02098, because the absolute tolerance is larger than 0.5% of 0.01998.
                    CreateTolerance(gMin, gMin1);
                }

                // MinY is read here, before the right half's bands are added below, so it covers
                // only the mirrored half. The inserted point extends each band flat out to gMax1.X
                // at that level. Its position at index 0 does not matter, because the lists are
                // sorted by X afterwards.
                PPL_UpperBandCharacteristic.Insert(0, gMax1.X, PPL_UpperBandCharacteristic.MinY);
                // In the same example the lower band gets (−99, −0.02098).
                PPL_LowerbandCharacteristic.Insert(0, gMax1.X, PPL_LowerbandCharacteristic.MinY);
            }

            else
            {
                // Non-symmetrical curves start at gMin, so nothing is plotted to the left of
                // MinInput.
                switch (Characteristic.CharacteristicType)
                {
                    case TransducerCharacteristicTypes.SINGLE:
                        // Three points for SINGLE: start, saturation intersection and the end of
                        // the flat tail.
                        PPL_MainCharacteristic.Add(gMin);
                        PPL_MainCharacteristic.Add(gIntersect);
                        PPL_MainCharacteristic.Add(gRange);

                        // Non-symmetrical curves get only a top line at MaxOutput.
                        // PPL_BottomHorizontalLine stays empty in this branch.
                        PPL_TopHorizontalLine.Add(new Complex(gMin.Real, gMax.Imaginary));
                        // The top line runs from gMin.X, not from a mirrored point, because
                        // nothing lies to the left of gMin here.
                        PPL_TopHorizontalLine.Add(new Complex(gRange.Real, gMax.Imaginary));
                        break;
                    case TransducerCharacteristicTypes.COMPOUND:
                        // gKnee goes between gMin and gIntersect. Ascending X holds only if
                        // KneeInput lies between those two X values.
                        PPL_MainCharacteristic.Add(gMin);
                        PPL_MainCharacteristic.Add(gKnee);
                        PPL_MainCharacteristic.Add(gIntersect);
                        PPL_MainCharacteristic.Add(gRange);

                        PPL_TopHorizontalLine.Add(new Complex(gMin.Real, gMax.Imaginary));
                        PPL_TopHorizontalLine.Add(new Complex(gRange.Real, gMax.Imaginary));
                        break;
                    case TransducerCharacteristicTypes.QUADRATIC:
                        // As in the symmetrical branch, QUADRATIC gets no main-curve or line
                        // points.
                        break;
                }
            }

            // The right half's bands are built for every mode. This must stay the last
            // band-building step: the code after it takes the last point added as the level of the
            // flat tail.
            if (Characteristic.CharacteristicType != TransducerCharacteristicTypes.SINGLE)
            {
                // For COMPOUND the band runs gMin→gKnee, then gKnee→gIntersect. The relative part
                // restarts at the knee, where the rise measured from point1 is 0 again.
                CreateTolerance(gMin, gKnee);
                CreateTolerance(gKnee, gIntersect);
            }
            else
            {
                // For SINGLE on a 0 to 1 input with saturation 0.022, this runs (0, 0)→(1.1,
                // 0.022). Its last upper point is (1.0989, 0.022978).
                CreateTolerance(gMin, gIntersect);
            }

            // CreateTolerance always adds 1000 points per call, so both lists are non-empty here.
            // The last point is step 999 of the final segment, one thousandth short of gIntersect,
            // and its Y is copied out to gRange.X to make the flat band over the saturated tail.
            // This has to run before the sort, which could change which point is last.
            PPL_UpperBandCharacteristic.Add(gRange.X, PPL_UpperBandCharacteristic[PPL_UpperBandCharacteristic.Count - 1].Y);
            // In the example above the flat end point of the lower band is (1.21, 0.020978).
            PPL_LowerbandCharacteristic.Add(gRange.X, PPL_LowerbandCharacteristic[PPL_LowerbandCharacteristic.Count - 1].Y);
            // Sorting by X merges the mirrored half, the two flat end points and the right half
            // into one left-to-right line for plotting.
            PPL_UpperBandCharacteristic.Sort(SortType.XValues);
            // OptimizeLinePoints runs after the sort, so it receives each band in X order.
            Utilities.OptimizeLinePoints(PPL_UpperBandCharacteristic);
            PPL_LowerbandCharacteristic.Sort(SortType.XValues);
            Utilities.OptimizeLinePoints(PPL_LowerbandCharacteristic);

            // Xmax is MaxInput plus 20% of the input span. It is cut by 10% when SaturationRange
            // equals MaxOutput, where nothing lies above MaxOutput. Example: MinInput 0, MaxInput
            // 90 and SaturationRange = MaxOutput = 0.02 give (90 + 18) × 0.9 = 97.2. The test is
            // an exact double comparison, so it holds only when both were given the same value, as
            // several defaults in InitCharacteristic do.
            Xmax = (Characteristic.MaxInput + 0.2 * (Characteristic.MaxInput - Characteristic.MinInput))
                    * (Characteristic.SaturationRange == Characteristic.MaxOutput ? 0.9 : 1);
            // Ymax is the higher of the upper band's top and SaturationRange, with 10% headroom in
            // the same equality case. For the example the band peaks at 0.01998 + 0.001 = 0.02098,
            // so Ymax = 0.02098 × 1.1 = 0.023078.
            Ymax = Math.Max(PPL_UpperBandCharacteristic.MaxY, Characteristic.SaturationRange) * (Characteristic.SaturationRange == Characteristic.MaxOutput ? 1.1 : 1);
            // In symmetrical mode Xmin and Ymin extend below the minimum by the same distance Xmax
            // and Ymax lie above it. In the example MinInput 0 and Xmax 97.2 give Xmin −97.2, and
            // Ymin is −0.023078. Otherwise they are just MinInput and MinOutput.
            Xmin = Characteristic.MinInput + (Characteristic.Symmetrical ? Characteristic.MinInput - Xmax : 0);
            Ymin = Characteristic.MinOutput + (Characteristic.Symmetrical ? Characteristic.MinOutput - Ymax : 0);
        }

        /// <summary>
        /// Adds 1000 evenly spaced points on the segment point1→point2 to each band, offset up and
        /// down by the larger of the relative and absolute tolerance. point2 itself is never added,
        /// since i stops at 999.
        /// </summary>
        public void CreateTolerance(Complex point1, Complex point2)
        {
            // 1000 steps per call adds 1000 points to each band. A symmetrical COMPOUND curve
            // makes four calls, so there are 4000 points per band before OptimizeLinePoints runs.
            int steps = 1000;
            // One thousandth of the segment; for (0, 0)→(1.1, 0.022) that is (0.0011, 0.000022). A
            // zero-length segment gives a zero increment, and all 1000 points share point1's X.
            Complex increment = (point2 - point1) / steps;
            // i runs from 0 to 999, so the first point is point1 and the last is 999/1000 of the
            // way along.
            for (int i = 0; i < steps; i++)
            {
                // summit is the offset from point1 after i steps, i from 0 to 999.
                Complex summit = i * increment;
                // summit.Y is the output rise since point1, not the absolute output, so the
                // relative part grows from zero at the start of every segment. ToleranceRel is in
                // percent, hence the division by 100. Example on (0, 0)→(1.1, 0.022) with 0.5% and
                // 0.001: at i = 500 summit.Y is 0.011 and the relative part is 0.000055, so the
                // absolute 0.001 wins. The relative part only wins once the rise passes 0.001 /
                // 0.005 = 0.2, as it does on a 10 V output (10 × 0.005 = 0.05). Math.Abs keeps a
                // negative tolerance from swapping the bands.
                PPL_UpperBandCharacteristic.Add(point1.X + summit.X, point1.Y + summit.Y + Math.Max(Math.Abs(summit.Y * ToleranceRel / 100), Math.Abs(ToleranceAbs)));
                // The lower band subtracts the same offset, so at every X both bands are equally
                // far from the curve.
                PPL_LowerbandCharacteristic.Add(point1.X + summit.X, point1.Y + summit.Y - Math.Max(Math.Abs(summit.Y * ToleranceRel / 100), Math.Abs(ToleranceAbs)));
            }
        }

        /// <summary>
        /// Both handlers are detached while an element is read. Loading TYPE would otherwise run
        /// FunctionTypeParameter_ValueChanged, which resets tolerances and phases to the type's
        /// defaults and overwrites values already read from earlier elements. Element names not
        /// listed are logged as warnings and skipped, not thrown.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            Characteristic.ValueChanged -= Characteristic_ValueChanged;
            FunctionTypeParameter.ValueChanged -= FunctionTypeParameter_ValueChanged;
            // The switch matches the element's local name, so any XML namespace on the element is
            // ignored.
            switch (element.Name.LocalName)
            {
                case "TYPE":
                    // PhasesType is not set when TYPE is loaded, because only the detached handler
                    // assigns it; it keeps its earlier value after a load.
                    FunctionTypeParameter.LoadXml(element);
                    // Loading a type only swaps in new empty lists; no defaults are applied and no
                    // points are rebuilt here.
                    InitPointPairLists();
                    break;
                case "TOLERANCEABSOLUTE":
                    // Each case reads only its own parameter; the characteristic and the point
                    // lists are not touched by these three.
                    ToleranceParameterAbs.LoadXml(element);
                    break;
                case "TOLERANCERELATIVE":
                    ToleranceParameterRel.LoadXml(element);
                    break;
                case "PHASES":
                    PhasesParameter.LoadXml(element);
                    break;
                default:
                    // The warning records this block's TagName, the element's name and its path
                    // joined with "/".
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
            // Both handlers are back after every element, unknown ones included. After TYPE is
            // loaded the new lists stay empty until a caller rebuilds them.
            Characteristic.ValueChanged += Characteristic_ValueChanged;
            FunctionTypeParameter.ValueChanged += FunctionTypeParameter_ValueChanged;
        }

        /// <summary>
        /// Goes through the copy constructor; see there for what the copy carries over.
        /// </summary>
        public override object Clone()
        {
            // Returned as object, as ICloneable requires, so callers cast back to
            // TransducerFunction.
            return new TransducerFunction(this);
        }

        /// <summary>
        /// Choosing a function type resets the block to that type's defaults: name, phase choice,
        /// tolerances, ranges, characteristic type, symmetry, formats and curve. Order matters
        /// here. InitCharacteristic sets CharacteristicType before
        /// SetFormatAndTextTypeOfCharacteristic reads it, and UpdatePPLs needs the final values.
        /// </summary>
        private void FunctionTypeParameter_ValueChanged(object sender, EventArgs e)
        {
            Characteristic.ValueChanged -= Characteristic_ValueChanged;
            // The block's name follows the type's description, so a type change renames it.
            BaseName = FunctionType.GetDescription();
            Name = FunctionType.GetDescription();
            // A value with no case still gets the common tail below: the name is set, and the
            // curve is rebuilt from whatever the characteristic holds.
            switch (FunctionType)
            {
                #region Total Active Power

                case TransducerFunctionTypes.ACT_PWR:
                    // All three power types set PhasesType Both with Phases P3.
                    PhasesType = TransducerPhasesTypes.Both;
                    Phases = TransducerPhases.P3;
                    ToleranceRel = 0.5;
                    ToleranceAbs = 0.001;
                    break;

                #endregion

                #region Total Reactive Power

                case TransducerFunctionTypes.REACT_PWR:
                    PhasesType = TransducerPhasesTypes.Both;
                    Phases = TransducerPhases.P3;
                    ToleranceRel = 0.5;
                    ToleranceAbs = 0.001;
                    break;

                #endregion

                #region Total Apparent Power

                case TransducerFunctionTypes.APP_PWR:
                    PhasesType = TransducerPhasesTypes.Both;
                    Phases = TransducerPhases.P3;
                    ToleranceRel = 0.5;
                    ToleranceAbs = 0.001;
                    break;

                #endregion

                #region Frequency

                case TransducerFunctionTypes.FREQUENCY:
                    // Frequency sets P1 for both PhasesType and Phases.
                    PhasesType = TransducerPhasesTypes.P1;
                    Phases = TransducerPhases.P1;
                    ToleranceRel = 0.5;
                    // FREQUENCY is the only type with an absolute tolerance of 0.003; all other
                    // types use 0.001, and all use 0.5%.
                    ToleranceAbs = 0.003;
                    break;

                #endregion

                #region AC Current

                case TransducerFunctionTypes.AC_CURRENT:
                    PhasesType = TransducerPhasesTypes.P1;
                    Phases = TransducerPhases.P1;
                    ToleranceRel = 0.5;
                    ToleranceAbs = 0.001;
                    break;

                #endregion

                #region AC Voltage

                case TransducerFunctionTypes.AC_VOLTAGE:
                    PhasesType = TransducerPhasesTypes.P1;
                    Phases = TransducerPhases.P1;
                    ToleranceRel = 0.5;
                    ToleranceAbs = 0.001;
                    break;
        
                #endregion

                #region Power Factor

                case TransducerFunctionTypes.PWR_FACTOR:
                    // P3 for both, as LF_TRDCR, I_AVG_SIGNED and LL_VOLTAGE also set.
                    PhasesType = TransducerPhasesTypes.P3;
                    Phases = TransducerPhases.P3;
                    ToleranceRel = 0.5;
                    ToleranceAbs = 0.001;
                    break;

                #endregion

                #region Load Factor

                case TransducerFunctionTypes.LF_TRDCR:
                    PhasesType = TransducerPhasesTypes.P3;
                    Phases = TransducerPhases.P3;
                    ToleranceRel = 0.5;
                    ToleranceAbs = 0.001;
                    break;

                #endregion

                #region V-V Phase Shift

                case TransducerFunctionTypes.VV_PHASE:
                    PhasesType = TransducerPhasesTypes.P1;
                    Phases = TransducerPhases.P1;
                    ToleranceRel = 0.5;
                    ToleranceAbs = 0.001;
                    break;

                #endregion

                #region V-I Phase Shift

                case TransducerFunctionTypes.VI_PHASE:
                    // VI_PHASE is the one type where PhasesType is Both while Phases defaults to
                    // P1.
                    PhasesType = TransducerPhasesTypes.Both;
                    Phases = TransducerPhases.P1;
                    ToleranceRel = 0.5;
                    ToleranceAbs = 0.001;
                    break;

                #endregion

                #region I-I Phase Shift

                case TransducerFunctionTypes.II_PHASE:
                    PhasesType = TransducerPhasesTypes.P1;
                    Phases = TransducerPhases.P1;
                    ToleranceRel = 0.5;
                    ToleranceAbs = 0.001;
                    break;

                #endregion

                #region I-Average Signed                                                           

                case TransducerFunctionTypes.I_AVG_SIGNED:
                    PhasesType = TransducerPhasesTypes.P3;
                    Phases = TransducerPhases.P3;
                    ToleranceRel = 0.5;
                    ToleranceAbs = 0.001;
                    break;

                #endregion

                #region DC Current

                case TransducerFunctionTypes.DC_CURRENT:
                    PhasesType = TransducerPhasesTypes.P1;
                    Phases = TransducerPhases.P1;
                    ToleranceRel = 0.5;
                    ToleranceAbs = 0.001;
                    break;

                #endregion

                #region DC Voltage

                case TransducerFunctionTypes.DC_VOLTAGE:
                    PhasesType = TransducerPhasesTypes.P1;
                    Phases = TransducerPhases.P1;
                    ToleranceRel = 0.5;
                    ToleranceAbs = 0.001;
                    break;

                #endregion

                #region DC Power

                case TransducerFunctionTypes.DC_PWR:
                    PhasesType = TransducerPhasesTypes.P1;
                    Phases = TransducerPhases.P1;
                    ToleranceRel = 0.5;
                    ToleranceAbs = 0.001;
                    break;

                #endregion

                #region Line-Line Voltage

                case TransducerFunctionTypes.LL_VOLTAGE:
                    PhasesType = TransducerPhasesTypes.P3;
                    Phases = TransducerPhases.P3;
                    ToleranceRel = 0.5;
                    ToleranceAbs = 0.001;
                    break;

                #endregion
            }
            // New list objects replace the old ones. InitCharacteristic then runs with both flags
            // true, so CharacteristicType returns to SINGLE and Symmetrical to the type's default.
            InitPointPairLists();
            InitCharacteristic();
            // This must follow InitCharacteristic, so that the knee fields are formatted for the
            // SINGLE type just written, which makes them read-only text.
            SetFormatAndTextTypeOfCharacteristic();
            // This fills the new lists from InitPointPairLists, not ones a graph may already hold,
            // so a graph has to read the PPL properties again after a type change.
            UpdatePPLs();
            Characteristic.ValueChanged += Characteristic_ValueChanged;
        }

        /// <summary>
        /// Any characteristic edit reformats the fields, since a CharacteristicType change switches
        /// the knee fields between editable and read-only, and then rebuilds the curve. Defaults
        /// are not reapplied, so edited values stay.
        /// </summary>
        private void Characteristic_ValueChanged(object sender, EventArgs e)
        {
            // A CharacteristicType change made through the characteristic arrives here too, which
            // is how the knee fields switch between editable and read-only.
            SetFormatAndTextTypeOfCharacteristic();
            // UpdatePPLs writes no characteristic values, so it needs no detach here. It rebuilds
            // with the default maxX of 0.
            UpdatePPLs();
        }
    }
}
