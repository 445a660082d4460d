/*
 * Models one transducer test point: an input quantity, the nominal output that the XRIO transducer
 * characteristic gives for it, a tolerance band around that output, the measured output, and a
 * Details block of per-phase voltages, currents and powers. Three handlers keep these in step. A
 * change of InputValue moves the plotted Position and recomputes the output. A change of Position
 * back-computes the input and output. A Details change can feed the detail frequency into the
 * input. Each path detaches the handler it would otherwise retrigger before writing and reattaches
 * it afterwards, so the order of detach, write and reattach matters. FaultType selects the
 * defaults, unit formats and editable detail fields, and fault type 6 is handled as a power factor
 * plotted as an angle in degrees.
 */
namespace QuareLia.DataManager
{
    using QuareLia.Arithmetic;
    using QuareLia.EventArguments;
    using QuareLia.Rio;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using ZedGraph;

    /// <summary>
    /// Position, LineItem, State, FaultType, the Output* contents, Dev_Sec and ErrorWarnings are
    /// inherited from BaseTestPointElement and shared with it.
    /// </summary>
    public class TransducerTestPointElement : BaseTestPointElement
    {
        /// <summary>
        /// The forReport flag is not passed on, and the base part is always written with false.
        /// Each child element name here must match a case in LoadXml, so renaming a property
        /// changes the stored format in both directions.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement result = new XElement(XName.Get(nameof(TransducerTestPointElement)));
            // The base part is a nested element, which LoadXml recognises by the
            // BaseTestPointElement name and hands back to base.LoadXml.
            result.Add(base.GetXml(false));

            // Content values are wrapped one level deep, and LoadXml unwraps them by reading the
            // wrapper's FirstNode.
            result.Add(new XElement(XName.Get(nameof(InputValue)), InputValue.GetXml()));
            result.Add(new XElement(XName.Get(nameof(DeviceError)), DeviceError.GetXml()));
            // The enum is stored as its name text, which LoadXml turns back into a value with
            // Enum.Parse.
            result.Add(new XElement(XName.Get(nameof(PWR_FACTOR_Sign)), PWR_FACTOR_Sign));

            result.Add(new XElement(XName.Get(nameof(Details)), Details.GetXml()));
            result.Add(new XElement(XName.Get(nameof(UserComment)), UserComment.GetXml()));


            return result;
        }

        /// <summary>
        /// Reads the direct children of a TransducerTestPointElement node one by one and dispatches
        /// each by its local name. An unknown name adds a warning and reading continues. A wrong
        /// root name adds one "Invalid element" warning. Any exception adds the same warning, and
        /// the children after the failing one are not read. ReferencesVariable is not part of the
        /// stored XML, so it keeps whatever value it had before loading.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            string name = nameof(TransducerTestPointElement);

            try
            {
                // A null xElement throws on this access and ends up in the catch, which is why
                // both warning paths test for null.
                if (xElement.Name == name)
                {
                    // The cast throws when a child is a text or comment node, which ends the loop
                    // through the catch.
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            case nameof(BaseTestPointElement):
                                base.LoadXml(element);
                                break;
                            case nameof(InputValue):
                                // FirstNode as XElement gives null instead of throwing when the
                                // wrapper's first node is not an element.
                                InputValue.LoadXml(element.FirstNode as XElement);
                                break;
                            case nameof(DeviceError):
                                DeviceError.LoadXml(element.FirstNode as XElement);
                                break;
                            case nameof(PWR_FACTOR_Sign):
                                // Enum.Parse throws for a name the enum does not define, which
                                // turns into the "Invalid element" warning below and stops further
                                // reading.
                                PWR_FACTOR_Sign = (TransducerPowerFactorSigns)Enum.Parse(
                                    typeof(TransducerPowerFactorSigns),
                                    element.Value);
                                break;
                            case nameof(Details):
                                Details.LoadXml(element.FirstNode as XElement);
                                break;
                            case nameof(UserComment):
                                UserComment.LoadXml(element.FirstNode as XElement);
                                break;
                            default:
                                // Unknown children are reported but not fatal, so files carrying
                                // extra elements still load the parts this class knows.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element",
                                    name, element.Name.LocalName,
                                    Utilities.GetPath(element), ErrorWarningTypes.Warning));
                                break;
                        }
                    }

                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element",
                        name,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement),
                        ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // The catch covers all failures, including those thrown inside base.LoadXml or a
                // child's LoadXml.
                ErrorWarnings.Add(new ErrorWarning("Invalid element",
                    name,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement),
                    ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears the same set of owned objects that GetErrors collects from, so that after this
        /// call GetErrors reports none of their old entries.
        /// </summary>
        public override void ClearErrors()
        {
            base.ClearErrors();

            InputValue.ClearErrors();
            DeviceError.ClearErrors();
            Details.ClearErrors();
            UserComment.ClearErrors();

        }

        /// <summary>
        /// Builds a new list with the base errors first and then each child's errors in a fixed
        /// order. Adding to or removing from the result leaves the lists it was built from
        /// unchanged.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> result = new List<ErrorWarning>(base.GetErrors());

            result.AddRange(InputValue.GetErrors());
            result.AddRange(DeviceError.GetErrors());
            result.AddRange(Details.GetErrors());
            result.AddRange(UserComment.GetErrors());


            return result;
        }

        /// <summary>
        /// Builds the contents, applies the defaults for the fault type, and only then subscribes
        /// InputValue_ValueChanged and the position handler, so setting the defaults does not move
        /// the point or recompute the output through them.
        /// </summary>
        public TransducerTestPointElement(XRioDataContainer xRioData,
            HardwareConfiguration hardwareData, GlobalSetting globalSetting, int faultType = 0)
            : base(xRioData, hardwareData, globalSetting)
        {
            // Starts without a unit. UpdateFormatType, reached through SetDefaultValuesOfDetails,
            // later switches it to the unit of the fault type.
            InputValue = new Content(GlobalSetting, FormatTypes.NoUnit_Double,
                XRioData,
                TypeOfTextNumbers.NumberWithoutEmpty,
                0,
                Constants.DoubleMax, Constants.DoubleMin, false,
                "na", "na", "", false)
            {
                CanLinkToXRIO = true,
                MenuItemNames = Constants.LinkToXrioContexMenuItems,
                Tag = "InputValue"
            };

            // Read-only percent content. This class only serialises, loads, clears and disposes
            // it.
            DeviceError = new Content(GlobalSetting, FormatTypes.Percent_Dev,
                XRioData,
                TypeOfTextNumbers.NumberWithoutEmpty,
                0,
                Constants.DoubleMax, Constants.DoubleMin, false,
                "na", "na", "", false)
            {
                ReadOnly = true,
                Tag = "DeviceError"
            };

            // Details must exist before SetDefaultValuesOfDetails runs, because every branch there
            // writes into it.
            Details = new DetailsTestPointElement(XRioData, HardwareData, GlobalSetting);

            // Positive infinity in any of the four output contents is shown as the text "na".
            OutputNom.PositiveInfinityValue = "na";
            OutputMin.PositiveInfinityValue = "na";
            OutputMax.PositiveInfinityValue = "na";
            OutputAct.PositiveInfinityValue = "na";

            // FaultType has to be set before SetDefaultValuesOfDetails, since every switch and
            // flag there reads it.
            FaultType = faultType;

            SetDefaultValuesOfDetails();

            InputValue.ValueChanged += InputValue_ValueChanged;
            // SetDefaultTypeOfTextNumber, reached through SetDefaultValuesOfDetails, has already
            // attached this handler. Removing it first leaves a single subscription.
            Details.Changed -= Details_Changed;
            Details.Changed += Details_Changed;

            PositionValueChanged += TransducerTestPointElement1_PositionValueChanged;

        }

        /// <summary>
        /// Runs the main constructor, applies the defaults again, and then places the point at c.
        /// Position is assigned last, after the defaults, so the point given by c is the one that
        /// stays.
        /// </summary>
        public TransducerTestPointElement(XRioDataContainer xRioData,
            HardwareConfiguration hardwareData,
            GlobalSetting globalSetting, PointPair c, int faultType, TestTypes testType)
            : this(xRioData, hardwareData, globalSetting, faultType)
        {
            SetDefaultValuesOfDetails();

            TestType = testType;
            Position = c;

        }

        ~TransducerTestPointElement()
        {
        }


        /// <summary>
        /// The tested input quantity. For fault type 6 it holds a cosine in -1..1, while Position.X
        /// holds the matching angle in degrees.
        /// </summary>
        public Content InputValue { get; set; }

        public Content DeviceError { get; set; }

        public DetailsTestPointElement Details { get; set; }

        /// <summary>
        /// Set to Current whenever the defaults are applied and copied by Copy, but not written by
        /// GetXml.
        /// </summary>
        public TransducerReferencesVariable ReferencesVariable { get; set; }

        /// <summary>
        /// Fixes the sign of the plotted angle for fault type 6: Cap goes with a negative angle and
        /// Ind with a non-negative one, both when reading Position and when building it.
        /// </summary>
        public TransducerPowerFactorSigns PWR_FACTOR_Sign { get; set; }


        /// <summary>
        /// Here Position is the source. The input is taken from X, the nominal output is looked up,
        /// and then the frequency and the line-item Y are brought in line. UpdatePositions is not
        /// called, so Position itself is not rebuilt from the input.
        /// </summary>
        private void TransducerTestPointElement1_PositionValueChanged(object sender, EventArgs e)
        {
            CalculateInputValueByPosition();
            CalculateOutputValue();
            UpdateFrequency();
            CorrectLineItem();

        }

        /// <summary>
        /// Here the input is the source. A change made in the UI marks Details as referring to test
        /// values, which LoadDetails checks later before it recomputes anything. UpdatePositions
        /// runs before the output is recomputed, so Position.Y briefly holds the old nominal output
        /// until CorrectLineItem sets Y again.
        /// </summary>
        private void InputValue_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            if (e.ChangedByUi)
            {
                Details.ChangedRefrences = TransducerMeterChangedRefrences.TestValues;
            }

            UpdatePositions();
            CalculateOutputValue();
            CorrectLineItem();
        }


        /// <summary>
        /// For the frequency fault type, the detail frequency becomes the input through
        /// SetInputValue, so InputValue_ValueChanged is not re-entered. A change whose property has
        /// the same type as TestPhaseActive re-evaluates which fields are editable, and cos phi is
        /// refreshed after every change.
        /// </summary>
        private void Details_Changed(object sender, PropertyChangedEventArgs e)
        {
            TransducerPhases phase = XRioData.XRio.Rio.Transducer
                .Function((TransducerFunctionTypes)FaultType).Phases;
            // The same FaultType number is cast to TransducerFunctionTypes for XRIO lookups and to
            // TransducerFaultTypes for these switches. The class treats the two enums as parallel
            // numberings.
            switch ((TransducerFaultTypes)FaultType)
            {
                case TransducerFaultTypes.FREQUENCY:
                    SetInputValue(Details.Frequency.Value);
                    CalculateOutputValue();
                    UpdatePositions();
                    break;
                default:
                    break;
            }
            if (e.Property.GetType() == Details.TestPhaseActive.GetType())
            {
                // SetDefaultTypeOfTextNumber detaches and reattaches this same handler, so the
                // attribute changes it makes do not re-enter it.
                SetDefaultTypeOfTextNumber();
            }

            Details.UpdateCosPhi(FaultType);
        }

        /// <summary>
        /// A change of fault type resets the detail values, the input range, the formats and the
        /// editable fields to the defaults of the new type, so the previous values are lost.
        /// </summary>
        protected override void OnFaultTypeValueChanged()
        {
            SetDefaultValuesOfDetails();
        }

        /// <summary>
        /// Compares each shared XRIO transducer setting with its Old copy and reacts only to the
        /// ones that differ. It reads the Old values but never writes them.
        /// </summary>
        public void OnRioChanged()
        {
            if (XRioData.XRio.Rio.Transducer.AngleCalculationOld
               != XRioData.XRio.Rio.Transducer.AngleCalculation)
            {
                // AngleCalculation mirrors every current phase about its voltage phase, so the
                // sign convention of all three current angles flips together.
                AngleCalculation();
            }

            if (XRioData.XRio.Rio.Transducer.OutputOld
                != XRioData.XRio.Rio.Transducer.Output)
            {
                UpdateFormatType();
            }

            // A single-phase function, recognised by P1, gives 1. Any other Phases value, or a
            // missing transducer or function, counts as three-phase here.
            // SetDefaultValuesOfDetails and LoadDetails test for P3 instead.
            int faseMode = XRioData.XRio.Rio.Transducer?.Function(
                (TransducerFunctionTypes)FaultType)?.Phases == TransducerPhases.P1
                ? 1 : 3;

            // A three-phase function forces IsThreePhase. A single-phase function keeps an L1, L2
            // or L3 choice and replaces only IsThreePhase, which becomes L1.
            if (faseMode == 3 && Details.TestPhaseActive != TestPhaseActives.IsThreePhase)
            {
                Details.TestPhaseActive = TestPhaseActives.IsThreePhase;

            }
            else if (faseMode == 1 && Details.TestPhaseActive == TestPhaseActives.IsThreePhase)
            {
                Details.TestPhaseActive = TestPhaseActives.L1;
            }

        }


        /// <summary>
        /// Writes nominal device quantities from XRIO into Details for the current fault type, then
        /// sets the input range and resets the input, the unit formats and the editable fields.
        /// Where all three phases get phases, voltages sit at 0/-120/120, and each current is its
        /// voltage shifted by one fixed amount written within ±180. For REACT_PWR the shift is -90,
        /// so L2 is -120-90 = -210, written as 150.
        /// </summary>
        private void SetDefaultValuesOfDetails()
        {
            // Here a missing function counts as single-phase, because null never equals P3.
            int fase = XRioData.XRio.Rio.Transducer.Function((TransducerFunctionTypes)FaultType)?.Phases == TransducerPhases.P3 ? 3 : 1;
            // In a three-phase function every phase is active. Otherwise only the phase chosen in
            // TestPhaseActive is active, and these flags are used only by the AC voltage branch.
            bool L1 =  fase == 3 || Details.TestPhaseActive == TestPhaseActives.L1;
            bool L2 = fase == 3 || Details.TestPhaseActive == TestPhaseActives.L2;
            bool L3 = fase == 3 || Details.TestPhaseActive == TestPhaseActives.L3;

            switch ((TransducerFaultTypes)FaultType)
            {
                case TransducerFaultTypes.ACT_PWR:
                    Details.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    Details.VL1_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL2_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL3_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);

                    Details.VL1_Phase.SetValueWithoutChangeTypeOfTextNumber(0);
                    Details.VL2_Phase.SetValueWithoutChangeTypeOfTextNumber(-120);
                    Details.VL3_Phase.SetValueWithoutChangeTypeOfTextNumber(120);
                    Details.IL1_Phase.SetValueWithoutChangeTypeOfTextNumber(0);
                    Details.IL2_Phase.SetValueWithoutChangeTypeOfTextNumber(-120);
                    Details.IL3_Phase.SetValueWithoutChangeTypeOfTextNumber(120);
                    break;
                case TransducerFaultTypes.REACT_PWR:
                    Details.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    Details.VL1_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL2_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL3_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);

                    Details.VL1_Phase.SetValueWithoutChangeTypeOfTextNumber(0);
                    Details.VL2_Phase.SetValueWithoutChangeTypeOfTextNumber(-120);
                    Details.VL3_Phase.SetValueWithoutChangeTypeOfTextNumber(120);
                    Details.IL1_Phase.SetValueWithoutChangeTypeOfTextNumber(-90);
                    Details.IL2_Phase.SetValueWithoutChangeTypeOfTextNumber(150);
                    Details.IL3_Phase.SetValueWithoutChangeTypeOfTextNumber(30);
                    break;
                case TransducerFaultTypes.APP_PWR:
                    Details.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    Details.VL1_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL2_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL3_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);

                    Details.VL1_Phase.SetValueWithoutChangeTypeOfTextNumber(0);
                    Details.VL2_Phase.SetValueWithoutChangeTypeOfTextNumber(-120);
                    Details.VL3_Phase.SetValueWithoutChangeTypeOfTextNumber(120);
                    // For APP_PWR the shift is -45: -120-45 = -165 and 120-45 = 75.
                    Details.IL1_Phase.SetValueWithoutChangeTypeOfTextNumber(-45);
                    Details.IL2_Phase.SetValueWithoutChangeTypeOfTextNumber(-165);
                    Details.IL3_Phase.SetValueWithoutChangeTypeOfTextNumber(75);
                    break;
                case TransducerFaultTypes.FREQUENCY:
                    Details.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    InputValue.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.FNom);
                    Details.VL1_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.ApplyTo = TransducerApplyTo.Voltage;
                    break;
                case TransducerFaultTypes.AC_CURRENT:
                    Details.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    InputValue.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.INom);
                    Details.IL1_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.INom);
                    Details.IL2_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.INom);
                    Details.IL3_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.INom);
                    Details.ApplyTo = TransducerApplyTo.Current;
                    break;
                case TransducerFaultTypes.AC_VOLTAGE:
                    Details.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    InputValue.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    // Inactive phases get amplitude 0, so a single-phase AC voltage test on L2
                    // keeps only VL2 at nominal.
                    Details.VL1_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        L1 ? XRioData.XRio.Rio.Device.NominalValues.VNomLN : 0);
                    Details.VL2_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        L2 ? XRioData.XRio.Rio.Device.NominalValues.VNomLN : 0);
                    Details.VL3_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        L3 ? XRioData.XRio.Rio.Device.NominalValues.VNomLN : 0);
                    Details.ApplyTo = TransducerApplyTo.Voltage;
                    break;
                case TransducerFaultTypes.PWR_FACTOR:
                    Details.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    Details.VL1_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL2_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL3_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);

                    Details.IL1_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.INom);
                    Details.IL2_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.INom);
                    Details.IL3_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.INom);

                    Details.VL1_Phase.SetValueWithoutChangeTypeOfTextNumber(0);
                    Details.VL2_Phase.SetValueWithoutChangeTypeOfTextNumber(-120);
                    Details.VL3_Phase.SetValueWithoutChangeTypeOfTextNumber(120);
                    break;
                case TransducerFaultTypes.LF_TRDCR:
                    Details.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    Details.VL1_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL2_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL3_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);

                    Details.IL1_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.INom);
                    Details.IL2_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.INom);
                    Details.IL3_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.INom);

                    Details.VL1_Phase.SetValueWithoutChangeTypeOfTextNumber(0);
                    Details.VL2_Phase.SetValueWithoutChangeTypeOfTextNumber(-120);
                    Details.VL3_Phase.SetValueWithoutChangeTypeOfTextNumber(120);
                    // For LF_TRDCR the shift is -60: -120-60 = -180 and 120-60 = 60.
                    Details.IL1_Phase.SetValueWithoutChangeTypeOfTextNumber(-60);
                    Details.IL2_Phase.SetValueWithoutChangeTypeOfTextNumber(-180);
                    Details.IL3_Phase.SetValueWithoutChangeTypeOfTextNumber(60);
                    break;
                // A voltage phase-shift test sets only two voltage amplitudes and the L1 reference
                // angle. The other angles are left as they were.
                case TransducerFaultTypes.VV_PHASE:
                    Details.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    Details.VL1_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL2_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL1_Phase.SetValueWithoutChangeTypeOfTextNumber(0);
                    Details.ApplyTo = TransducerApplyTo.Voltage;
                    break;
                case TransducerFaultTypes.VI_PHASE:
                    Details.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    Details.VL1_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL2_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL3_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);

                    Details.IL1_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.INom);
                    Details.IL2_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.INom);
                    Details.IL3_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.INom);

                    Details.VL1_Phase.SetValueWithoutChangeTypeOfTextNumber(0);
                    Details.VL2_Phase.SetValueWithoutChangeTypeOfTextNumber(-120);
                    Details.VL3_Phase.SetValueWithoutChangeTypeOfTextNumber(120);
                    break;
                case TransducerFaultTypes.II_PHASE:
                    Details.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    Details.IL1_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.INom);
                    Details.IL2_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.INom);
                    Details.IL1_Phase.SetValueWithoutChangeTypeOfTextNumber(0);
                    Details.IL2_Phase.SetValueWithoutChangeTypeOfTextNumber(-120);
                    Details.IL3_Phase.SetValueWithoutChangeTypeOfTextNumber(120);
                    Details.ApplyTo = TransducerApplyTo.Current;
                    break;
                case TransducerFaultTypes.I_AVG_SIGNED:
                    Details.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    Details.VL1_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL2_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL3_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);

                    Details.VL1_Phase.SetValueWithoutChangeTypeOfTextNumber(0);
                    Details.VL2_Phase.SetValueWithoutChangeTypeOfTextNumber(-120);
                    Details.VL3_Phase.SetValueWithoutChangeTypeOfTextNumber(120);
                    Details.IL1_Phase.SetValueWithoutChangeTypeOfTextNumber(0);
                    Details.IL2_Phase.SetValueWithoutChangeTypeOfTextNumber(-120);
                    Details.IL3_Phase.SetValueWithoutChangeTypeOfTextNumber(120);
                    break;
                // The DC fault types do not touch the frequency, which SetDefaultTypeOfTextNumber
                // also takes out of use for them.
                case TransducerFaultTypes.DC_CURRENT:
                    Details.ApplyTo = TransducerApplyTo.Current;
                    break;
                case TransducerFaultTypes.DC_VOLTAGE:
                    Details.ApplyTo = TransducerApplyTo.Voltage;
                    break;
                case TransducerFaultTypes.DC_PWR:
                    Details.VL1_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL2_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    Details.VL3_Amplitude.SetValueWithoutChangeTypeOfTextNumber(
                        XRioData.XRio.Rio.Device.NominalValues.VNomLN);
                    break;
                case TransducerFaultTypes.LL_VOLTAGE:
                    Details.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                    Details.ApplyTo = TransducerApplyTo.Voltage;
                    break;
                // An unknown fault number leaves Details as it is, but the input range, formats
                // and editable fields below are still reset.
                default:
                    break;
            }

            ReferencesVariable = TransducerReferencesVariable.Current;
            // For fault type 6 the input is limited to -1..1, the range of a cosine, which also
            // keeps Math.Acos in UpdatePositions from returning NaN.
            InputValue.Min = FaultType == 6 ? -1 : Constants.DoubleMin;
            InputValue.Max = FaultType == 6 ? 1 : Constants.DoubleMax;
            InputValue.Value = 0;
            UpdateFormatType();
            SetDefaultTypeOfTextNumber();
        }

        /// <summary>
        /// Maps the fault type to the unit format of the input, and the XRIO output type to the
        /// format of every output-side content, including Dev_Sec. A content is touched only when
        /// its format really changes, and OnValueChanged is then raised so that it is shown again
        /// in the new format. Fault types and output types without a case stay unitless.
        /// </summary>
        public void UpdateFormatType()
        {
            FormatTypes inFormType = FormatTypes.NoUnit_Double;
            FormatTypes outFormType = FormatTypes.NoUnit_Double;
            switch ((TransducerFaultTypes)FaultType)
            {
                case TransducerFaultTypes.ACT_PWR:
                    inFormType = FormatTypes.Power_P;
                    break;
                case TransducerFaultTypes.REACT_PWR:
                    inFormType = FormatTypes.Power_Q;
                    break;
                case TransducerFaultTypes.APP_PWR:
                    inFormType = FormatTypes.Power_S;
                    break;
                case TransducerFaultTypes.FREQUENCY:
                    inFormType = FormatTypes.Frequency;
                    break;
                case TransducerFaultTypes.AC_CURRENT:
                    inFormType = FormatTypes.Current;
                    break;
                case TransducerFaultTypes.AC_VOLTAGE:
                    inFormType = FormatTypes.Voltage;
                    break;
                case TransducerFaultTypes.PWR_FACTOR:
                    inFormType = FormatTypes.NoUnit_Double;
                    break;
                case TransducerFaultTypes.LF_TRDCR:
                    inFormType = FormatTypes.NoUnit_Double;
                    break;
                case TransducerFaultTypes.VV_PHASE:
                    inFormType = FormatTypes.Angle;
                    break;
                case TransducerFaultTypes.VI_PHASE:
                    inFormType = FormatTypes.Angle;
                    break;
                case TransducerFaultTypes.II_PHASE:
                    inFormType = FormatTypes.Angle;
                    break;
                case TransducerFaultTypes.I_AVG_SIGNED:
                    inFormType = FormatTypes.Current;
                    break;
                case TransducerFaultTypes.DC_CURRENT:
                    inFormType = FormatTypes.Current;
                    break;
                case TransducerFaultTypes.DC_VOLTAGE:
                    inFormType = FormatTypes.Voltage;
                    break;
                case TransducerFaultTypes.DC_PWR:
                    inFormType = FormatTypes.Power_P;
                    break;
                case TransducerFaultTypes.LL_VOLTAGE:
                    inFormType = FormatTypes.Voltage;
                    break;
                default:
                    break;
            }

            // The output format depends on the shared XRIO setting rather than on this point,
            // which is why OnRioChanged calls this method when that setting changes.
            switch (XRioData.XRio.Rio.Transducer.Output)
            {
                case TransducerOutputTypes.CURRENT:
                    outFormType = FormatTypes.Current;
                    break;
                case TransducerOutputTypes.VOLTAGE:
                    outFormType = FormatTypes.Voltage;
                    break;
                case TransducerOutputTypes.OPENLOOP:
                    outFormType = FormatTypes.NoUnit_Double;
                    break;
                default:
                    break;
            }

            if (inFormType != InputValue.FormatType)
            {
                InputValue.FormatType = inFormType;
                InputValue.OnValueChanged();
            }
            if (outFormType != OutputNom.FormatType)
            {
                OutputNom.FormatType = outFormType;
                OutputNom.OnValueChanged();
            }
            if (outFormType != OutputMax.FormatType)
            {
                OutputMax.FormatType = outFormType;
                OutputMax.OnValueChanged();
            }
            if (outFormType != OutputMin.FormatType)
            {
                OutputMin.FormatType = outFormType;
                OutputMin.OnValueChanged();
            }
            if (outFormType != OutputAct.FormatType)
            {
                OutputAct.FormatType = outFormType;
                OutputAct.OnValueChanged();
            }
            if (outFormType != Dev_Sec.FormatType)
            {
                Dev_Sec.FormatType = outFormType;
                Dev_Sec.OnValueChanged();
            }
        }

        /// <summary>
        /// Decides, per phase and quantity, which detail fields the current fault type and active
        /// phases use. Details_Changed is detached throughout and attached again at the end, even
        /// if it was not attached before; the constructor relies on this to attach it the first
        /// time.
        /// </summary>
        private void SetDefaultTypeOfTextNumber()
        {
            Details.Changed -= Details_Changed;

            // Here a missing function counts as three-phase, because null never equals P1.
            int fase = XRioData.XRio.Rio.Transducer
               ?.Function((TransducerFunctionTypes)FaultType)
               ?.Phases == TransducerPhases.P1
               ? 1 : 3;

            // These flags test raw FaultType numbers. The rest of the class also tests 3 and 6
            // directly, so all of these numbers have to keep matching the enum cases used in the
            // switches.
            bool F_Active_Power                 = FaultType == 0;
            bool F_Reactive_Power               = FaultType == 1;
            bool F_Apparent_Power               = FaultType == 2;
            bool F_Frequency                    = FaultType == 3;
            bool F_AC_Current                   = FaultType == 4;
            bool F_AC_Voltage                   = FaultType == 5;
            bool F_Power_Factor                 = FaultType == 6;
            bool F_LF_Transducer                = FaultType == 7;
            bool F_Voltage_Phase_Shift          = FaultType == 8;
            bool F_Voltage_Current_Phase_Shift  = FaultType == 9;
            bool F_Current_Phase_Shift          = FaultType == 10;
            bool F_I_Average_Signed             = FaultType == 11;
            bool F_DC_Current                   = FaultType == 12;
            bool F_DC_Voltage                   = FaultType == 13;
            bool F_DC_Power                     = FaultType == 14;
            bool F_Line_Line_Voltage            = FaultType == 15;

            bool L1 = fase == 3 || Details.TestPhaseActive == TestPhaseActives.L1;
            bool L2 = fase == 3 || Details.TestPhaseActive == TestPhaseActives.L2;
            bool L3 = fase == 3 || Details.TestPhaseActive == TestPhaseActives.L3;


            // A phase-shift test between two quantities also enables the next phase, wrapping
            // around. In single-phase mode L1 adds L2, L2 adds L3 and L3 adds L1. In three-phase
            // mode all flags are already true and the first branch changes nothing.
            if ((F_Voltage_Phase_Shift || F_Current_Phase_Shift) && L3)
            {
                L1 = true;
            }
            else if ((F_Voltage_Phase_Shift || F_Current_Phase_Shift) && L1)
            {
                L2 = true;
            }
            else if ((F_Voltage_Phase_Shift || F_Current_Phase_Shift) && L2)
            {
                L3 = true;
            }

            // Each flag names a quantity the fault type does not use. A field is then marked when
            // its phase is inactive or its quantity is unused.
            bool noVoltageAmplitude = F_AC_Current || F_Current_Phase_Shift || F_DC_Current;
            bool noVoltagePhase = F_Frequency || F_AC_Current || F_Current_Phase_Shift || F_DC_Current || F_DC_Voltage || F_DC_Power;
            bool noCurrentAmplitude = F_Frequency || F_AC_Voltage || F_Voltage_Phase_Shift || F_DC_Voltage || F_Line_Line_Voltage;
            bool noCurrentPhase = F_Frequency || F_AC_Voltage || F_Voltage_Phase_Shift || F_DC_Current || F_DC_Voltage || F_DC_Power || F_Line_Line_Voltage;
            bool noFrequency = F_DC_Current || F_DC_Voltage || F_DC_Power;

            // For a line-to-line voltage test, the voltage amplitudes also get the second
            // attribute, while the first and third stay as for an active phase.
            Details.VL1_Amplitude.SetValueAttribute(!L1 || noVoltageAmplitude, !L1 || noVoltageAmplitude || F_Line_Line_Voltage, !L1 || noVoltageAmplitude, true);
            Details.VL2_Amplitude.SetValueAttribute(!L2 || noVoltageAmplitude, !L2 || noVoltageAmplitude || F_Line_Line_Voltage, !L2 || noVoltageAmplitude, true);
            Details.VL3_Amplitude.SetValueAttribute(!L3 || noVoltageAmplitude, !L3 || noVoltageAmplitude || F_Line_Line_Voltage, !L3 || noVoltageAmplitude, true);

            // AC voltage and line-to-line voltage tests also set the second attribute on the
            // voltage angles of active phases.
            Details.VL1_Phase.SetValueAttribute(!L1 || noVoltagePhase, !L1 || noVoltagePhase || F_Line_Line_Voltage || F_AC_Voltage, !L1 || noVoltagePhase, true);
            Details.VL2_Phase.SetValueAttribute(!L2 || noVoltagePhase, !L2 || noVoltagePhase || F_Line_Line_Voltage || F_AC_Voltage, !L2 || noVoltagePhase, true);
            Details.VL3_Phase.SetValueAttribute(!L3 || noVoltagePhase, !L3 || noVoltagePhase || F_Line_Line_Voltage || F_AC_Voltage, !L3 || noVoltagePhase, true);

            Details.IL1_Amplitude.SetValueAttribute(!L1 || noCurrentAmplitude, !L1 || noCurrentAmplitude, !L1 || noCurrentAmplitude, true);
            Details.IL2_Amplitude.SetValueAttribute(!L2 || noCurrentAmplitude, !L2 || noCurrentAmplitude, !L2 || noCurrentAmplitude, true);
            Details.IL3_Amplitude.SetValueAttribute(!L3 || noCurrentAmplitude, !L3 || noCurrentAmplitude, !L3 || noCurrentAmplitude, true);

            // An AC current test sets the second attribute on the current angles in the same way.
            Details.IL1_Phase.SetValueAttribute(!L1 || noCurrentPhase, !L1 || noCurrentPhase || F_AC_Current, !L1 || noCurrentPhase, true);
            Details.IL2_Phase.SetValueAttribute(!L2 || noCurrentPhase, !L2 || noCurrentPhase || F_AC_Current, !L2 || noCurrentPhase, true);
            Details.IL3_Phase.SetValueAttribute(!L3 || noCurrentPhase, !L3 || noCurrentPhase || F_AC_Current, !L3 || noCurrentPhase, true);

            // The per-phase power fields of active phases can be empty for the power-related types
            // and the voltage-current phase shift, and are plain numbers otherwise. DC power uses
            // only the active power field.
            Details.ApparentPowerL1.TypeOfTextNumber = L1 && (F_Active_Power || F_Reactive_Power || F_Apparent_Power || F_Power_Factor || F_LF_Transducer || F_Voltage_Current_Phase_Shift || F_I_Average_Signed) ? TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty : TypeOfTextNumbers.NumberWithoutEmpty;
            Details.ApparentPowerL2.TypeOfTextNumber = L2 && (F_Active_Power || F_Reactive_Power || F_Apparent_Power || F_Power_Factor || F_LF_Transducer || F_Voltage_Current_Phase_Shift || F_I_Average_Signed) ? TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty : TypeOfTextNumbers.NumberWithoutEmpty;
            Details.ApparentPowerL3.TypeOfTextNumber = L3 && (F_Active_Power || F_Reactive_Power || F_Apparent_Power || F_Power_Factor || F_LF_Transducer || F_Voltage_Current_Phase_Shift || F_I_Average_Signed) ? TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty : TypeOfTextNumbers.NumberWithoutEmpty;
            Details.ActivePowerL1.TypeOfTextNumber = L1 && (F_Active_Power || F_Reactive_Power || F_Apparent_Power || F_Power_Factor || F_LF_Transducer || F_Voltage_Current_Phase_Shift || F_I_Average_Signed || F_DC_Power) ? TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty : TypeOfTextNumbers.NumberWithoutEmpty;
            Details.ActivePowerL2.TypeOfTextNumber = L2 && (F_Active_Power || F_Reactive_Power || F_Apparent_Power || F_Power_Factor || F_LF_Transducer || F_Voltage_Current_Phase_Shift || F_I_Average_Signed || F_DC_Power) ? TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty : TypeOfTextNumbers.NumberWithoutEmpty;
            Details.ActivePowerL3.TypeOfTextNumber = L3 && (F_Active_Power || F_Reactive_Power || F_Apparent_Power || F_Power_Factor || F_LF_Transducer || F_Voltage_Current_Phase_Shift || F_I_Average_Signed || F_DC_Power) ? TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty : TypeOfTextNumbers.NumberWithoutEmpty;
            Details.ReActivePowerL1.TypeOfTextNumber = L1 && (F_Active_Power || F_Reactive_Power || F_Apparent_Power || F_Power_Factor || F_LF_Transducer || F_Voltage_Current_Phase_Shift || F_I_Average_Signed) ? TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty : TypeOfTextNumbers.NumberWithoutEmpty;
            Details.ReActivePowerL2.TypeOfTextNumber = L2 && (F_Active_Power || F_Reactive_Power || F_Apparent_Power || F_Power_Factor || F_LF_Transducer || F_Voltage_Current_Phase_Shift || F_I_Average_Signed) ? TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty : TypeOfTextNumbers.NumberWithoutEmpty;
            Details.ReActivePowerL3.TypeOfTextNumber = L3 && (F_Active_Power || F_Reactive_Power || F_Apparent_Power || F_Power_Factor || F_LF_Transducer || F_Voltage_Current_Phase_Shift || F_I_Average_Signed) ? TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty : TypeOfTextNumbers.NumberWithoutEmpty;

            // The three-phase totals depend on the function being three-phase rather than on the L
            // flags, and they leave out the voltage-current phase shift and DC power.
            Details.ApparentPower3Ph.TypeOfTextNumber = fase == 3 && (F_Active_Power || F_Reactive_Power || F_Apparent_Power || F_Power_Factor || F_LF_Transducer || F_I_Average_Signed) ? TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty : TypeOfTextNumbers.NumberWithoutEmpty;
            Details.ActivePower3Ph.TypeOfTextNumber = fase == 3 && (F_Active_Power || F_Reactive_Power || F_Apparent_Power || F_Power_Factor || F_LF_Transducer || F_I_Average_Signed) ? TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty : TypeOfTextNumbers.NumberWithoutEmpty;
            Details.ReActivePower3Ph.TypeOfTextNumber = fase == 3 && (F_Active_Power || F_Reactive_Power || F_Apparent_Power || F_Power_Factor || F_LF_Transducer || F_I_Average_Signed) ? TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty : TypeOfTextNumbers.NumberWithoutEmpty;

            // Only the DC types mark the frequency field.
            Details.Frequency.SetValueAttribute(noFrequency, noFrequency, noFrequency, true);
            Details.Changed += Details_Changed;

        }



        /// <summary>
        /// Only input, nominal and actual output, details, the reference variable and the power-factor sign are copied;
        /// DeviceError, limits and comment stay as they are. Positions are rebuilt afterwards from
        /// the copied values.
        /// </summary>
        public void Copy(TransducerTestPointElement other)
        {
            InputValue.CopyNumeric(other.InputValue, false);
            OutputNom.CopyNumeric(other.OutputNom, false);
            OutputAct.CopyNumeric(other.OutputAct, false);

            Details.Copy(other.Details);

            ReferencesVariable = other.ReferencesVariable;
            PWR_FACTOR_Sign = other.PWR_FACTOR_Sign;

            // UpdatePositions detaches the position handler while it moves the point, so
            // rebuilding the point does not back-compute the input. The copied nominal output is
            // kept and not looked up again.
            UpdatePositions();
            UpdateFrequency();
        }

        /// <summary>
        /// Inverse of UpdatePositions. For fault type 6, X is an angle in degrees: X = -60 gives
        /// input cos(-60°) = 0.5 with sign Cap, X = 60 gives 0.5 with Ind, and X = 0 gives 1 with
        /// Ind.
        /// </summary>
        private void CalculateInputValueByPosition()
        {
            if (FaultType == 6)
            {
                SetInputValue(Math.Cos(Position.X * Math.PI / 180));
                PWR_FACTOR_Sign = Position.X < 0 ? TransducerPowerFactorSigns.Cap : TransducerPowerFactorSigns.Ind;
            }
            else
            {
                SetInputValue(Position.X);
            }
        }

        /// <summary>
        /// Writes the input without raising InputValue_ValueChanged, so updates coming from
        /// Position or Details do not loop back into UpdatePositions. NaN and one fixed tiny value
        /// are stored as 0. The equality test uses the same replaced value, so an input that would
        /// not change is left untouched.
        /// </summary>
        private void SetInputValue(double value)
        {
            if (InputValue.Value != (double.IsNaN(value) || value == 6.1230317691118863E-17 ? 0 : value))
            {
                InputValue.ValueChanged -= InputValue_ValueChanged;
                InputValue.Value = double.IsNaN(value) || value == 6.1230317691118863E-17 ? 0 : value;
                InputValue.ValueChanged += InputValue_ValueChanged;
            }
        }

        /// <summary>
        /// Looks up the nominal output on the XRIO characteristic of this function. For fault type
        /// 6 the lookup uses the X of the first line-item point instead of InputValue, so LineItem
        /// must have at least one point.
        /// </summary>
        public void CalculateOutputValue()
        {
            if (FaultType == 6)
            {
                SetOutputValue(XRioData.XRio.Rio.Transducer.GetOutputValueAt((
                    TransducerFunctionTypes)FaultType,
                    LineItem.Points[0].X));
            }
            else
            {
                SetOutputValue(XRioData.XRio.Rio.Transducer.GetOutputValueAt(
                    (TransducerFunctionTypes)FaultType,
                    InputValue.Value));

            }
        }

        private void CalculateOutputMaxMin()
        {
            // The tolerance is read from XRIO on every call, so a changed tolerance takes effect
            // at the next output update.
            double toleranceRel = (double)XRioData.
                XRio.Rio.Transducer.
                Function((TransducerFunctionTypes)FaultType)
                ?.ToleranceRel;

            // The band is symmetric around the nominal value by a relative tolerance in percent:
            // nominal 10 with tolerance 0.5 gives 9.95 .. 10.05. For a negative nominal value Min
            // stays below Max.
            OutputMin.Value = OutputNom.Value - toleranceRel / 100 * Math.Abs(OutputNom.Value);

            OutputMax.Value = OutputNom.Value + toleranceRel / 100 * Math.Abs(OutputNom.Value);
        }

        /// <summary>
        /// Clamps the value to the saturation parameter of the characteristic, on the upper side
        /// only. With saturation 20 and a looked-up 24, OutputNom becomes 20 and the band is built
        /// around 20. The band is rebuilt only when the nominal output actually changes.
        /// </summary>
        private void SetOutputValue(double value)
        {
            TransducerFunction func = XRioData.XRio.Rio.Transducer.Function((TransducerFunctionTypes)FaultType);
            if (value > func.Characteristic.SaturationRangeParameter.Data.ValueContent.Value)
            {
                value = func.Characteristic.SaturationRangeParameter.Data.ValueContent.Value;
            }

            if (OutputNom.Value != value)
            {
                OutputNom.Value = value; CalculateOutputMaxMin();
            }
        }

        /// <summary>
        /// Builds Position from the input and the nominal output, with the position handler
        /// detached throughout so that setting Position does not back-compute the input. For fault
        /// type 6, X is acos of the input in degrees, within 0..180, and then signed: input 0.5
        /// gives 60, and with Cap it becomes -60.
        /// </summary>
        public void UpdatePositions()
        {
            PositionValueChanged -= TransducerTestPointElement1_PositionValueChanged;

            PointPair p;
            if (FaultType == 6)
            {
                p = new PointPair(Math.Acos(InputValue.Value) * 180 / Math.PI, OutputNom.Value);
                if (((PWR_FACTOR_Sign == TransducerPowerFactorSigns.Cap && p.X > 0) || (PWR_FACTOR_Sign == TransducerPowerFactorSigns.Ind && p.X < 0)))
                {
                    p.X *= -1;
                }
            }
            else
            {
                p = new PointPair(InputValue.Value, OutputNom.Value);

            }

            if (Position.X != p.X || Position.Y != p.Y)
            {
                // A new PointPair replaces Position, and only when X or Y differs.
                Position = p;
            }
            UpdateFrequency();
            RefreshLabel();
            PositionValueChanged += TransducerTestPointElement1_PositionValueChanged;
        }

        /// <summary>
        /// For the frequency fault type, the detail frequency follows the input. The reverse
        /// direction is in Details_Changed, and because SetInputValue skips equal values the two
        /// settle after one pass.
        /// </summary>
        private void UpdateFrequency()
        {
            if (FaultType == 3)
            {
                Details.Frequency.Value = InputValue.Value;
            }
        }

        /// <summary>
        /// Brings the input and the per-phase voltages, currents and powers from frag into this
        /// point, with Details_Changed detached. When Details refer to test values, the output and
        /// position are left as they are; otherwise both are recomputed from the new input.
        /// ChangedRefrences is saved first and restored at the end, so loading does not change it.
        /// </summary>
        public void LoadDetails(_BaseFrag frag)
        {

            Details.Changed -= Details_Changed;

            TransducerMeterChangedRefrences ST = Details.ChangedRefrences;
            // This lookup has no null-conditional, so FaultType must name an existing function. P3
            // gives three phases, and anything else gives one.
            int fase = XRioData.XRio.Rio.Transducer.
                Function((TransducerFunctionTypes)FaultType).
                Phases == TransducerPhases.P3 ? 3 : 1;
            bool L1 = fase == 3 || Details.TestPhaseActive == TestPhaseActives.L1;
            bool L2 = fase == 3 || Details.TestPhaseActive == TestPhaseActives.L2;
            bool L3 = fase == 3 || Details.TestPhaseActive == TestPhaseActives.L3;

            SetInputValue(frag.InputValue_Transducer.Value);
            if (ST != TransducerMeterChangedRefrences.TestValues)
            {
                CalculateOutputValue();
                UpdatePositions();
            }

            // All three phases of voltage and current are copied whatever the active phases are.
            // Only the powers below depend on the L flags.
            Details.VL1_Amplitude.CopyNumeric(frag.Va1_Amplitude, true);
            Details.IL1_Amplitude.CopyNumeric(frag.Ia1_Amplitude, true);
            Details.VL1_Phase.CopyNumeric(frag.Va1_Phase, true);
            Details.IL1_Phase.CopyNumeric(frag.Ia1_Phase, true);

            Details.VL2_Amplitude.CopyNumeric(frag.Va2_Amplitude, true);
            Details.IL2_Amplitude.CopyNumeric(frag.Ia2_Amplitude, true);
            Details.VL2_Phase.CopyNumeric(frag.Va2_Phase, true);
            Details.IL2_Phase.CopyNumeric(frag.Ia2_Phase, true);

            Details.VL3_Amplitude.CopyNumeric(frag.Va3_Amplitude, true);
            Details.IL3_Amplitude.CopyNumeric(frag.Ia3_Amplitude, true);
            Details.VL3_Phase.CopyNumeric(frag.Va3_Phase, true);
            Details.IL3_Phase.CopyNumeric(frag.Ia3_Phase, true);


            if (fase == 3)
            {
                switch ((TransducerFaultTypes)FaultType)
                {
                    case TransducerFaultTypes.ACT_PWR:
                    case TransducerFaultTypes.REACT_PWR:
                    case TransducerFaultTypes.APP_PWR:
                    case TransducerFaultTypes.I_AVG_SIGNED:
                        Details.ApparentPower3Ph.Value = frag.Temp_Sa_Amplitude.Value;
                        Details.ActivePower3Ph.Value = frag.Sv_Real.Value;
                        Details.ReActivePower3Ph.Value = frag.Sv_Image.Value;
                        break;
                    case TransducerFaultTypes.PWR_FACTOR:
                    case TransducerFaultTypes.LF_TRDCR:
                        Details.ApparentPower3Ph.Value = frag.Sv_Amplitude.Value;
                        Details.ActivePower3Ph.Value = frag.Sv_Real.Value;
                        Details.ReActivePower3Ph.Value = frag.Sv_Image.Value;
                        break;
                    default:
                        break;
                }

            }


            // Active phases get their per-phase powers. DC power takes only the real part, and
            // line-to-line voltage and the remaining types take no power values.
            switch ((TransducerFaultTypes)FaultType)
            {
                case TransducerFaultTypes.ACT_PWR:
                case TransducerFaultTypes.REACT_PWR:
                case TransducerFaultTypes.APP_PWR:
                case TransducerFaultTypes.PWR_FACTOR:
                case TransducerFaultTypes.LF_TRDCR:
                case TransducerFaultTypes.VI_PHASE:
                case TransducerFaultTypes.I_AVG_SIGNED:
                    if (L1)
                    {
                        Details.ApparentPowerL1.Value = frag.S1_Amplitude.Value;
                        Details.ActivePowerL1.Value = frag.S1_Real.Value;
                        Details.ReActivePowerL1.Value = frag.S1_Image.Value;
                    }
                    if (L2)
                    {
                        Details.ApparentPowerL2.Value = frag.S2_Amplitude.Value;
                        Details.ActivePowerL2.Value = frag.S2_Real.Value;
                        Details.ReActivePowerL2.Value = frag.S2_Image.Value;
                    }
                    if (L3)
                    {
                        Details.ApparentPowerL3.Value = frag.S3_Amplitude.Value;
                        Details.ActivePowerL3.Value = frag.S3_Real.Value;
                        Details.ReActivePowerL3.Value = frag.S3_Image.Value;
                    }
                    break;
                case TransducerFaultTypes.DC_PWR:
                    if (L1)
                    {
                        Details.ActivePowerL1.Value = frag.S1_Real.Value;
                    }
                    if (L2)
                    {
                        Details.ActivePowerL2.Value = frag.S2_Real.Value;
                    }
                    if (L3)
                    {
                        Details.ActivePowerL3.Value = frag.S3_Real.Value;
                    }
                    break;
                case TransducerFaultTypes.LL_VOLTAGE:
                    break;
                default:
                    break;
            }

            // Cos phi is updated after all powers are in place, and only then is ChangedRefrences
            // restored and the handler reattached.
            Details.UpdateCosPhi(FaultType);
            Details.ChangedRefrences = ST;

            Details.Changed += Details_Changed;
        }

        /// <summary>
        /// Mirrors each current angle about its voltage angle: new = 2·V − I. With V = -120 and I =
        /// -150, the current becomes -90. Running it twice gives back the original angles. This
        /// method does no wrapping, so V = 120 with I = -120 gives 360.
        /// </summary>
        public void AngleCalculation()
        {
            Details.IL1_Phase.Value = 2 * Details.VL1_Phase.Value - Details.IL1_Phase.Value;
            Details.IL2_Phase.Value = 2 * Details.VL2_Phase.Value - Details.IL2_Phase.Value;
            Details.IL3_Phase.Value = 2 * Details.VL3_Phase.Value - Details.IL3_Phase.Value;
        }

        /// <summary>
        /// Sets the Y of the plotted point: the nominal output while the test is waiting, otherwise
        /// the measured output, with 1e+16 replaced by the function's Ymax. LineItem must have at
        /// least one point. Position.Y is changed in place with the position handler detached, so
        /// the input is not recomputed.
        /// </summary>
        public override void CorrectLineItem()
        {
            var v = OutputAct.Value;
            if (State == TestState.Waiting)
            {
                v = OutputNom.Value;
            }
            else if (v == 1e+16)
            {
                v = XRioData.XRio.Rio.Transducer.Function((TransducerFunctionTypes)FaultType).Ymax;
            }
            LineItem.Points[0].Y = v;
            if (Position.Y != v)
            {
                PositionValueChanged -= TransducerTestPointElement1_PositionValueChanged;
                Position.Y = v;
                PositionValueChanged += TransducerTestPointElement1_PositionValueChanged;
            }

        }

        public override string ToString()
        {
            // The text relies on the ToString of both Content objects.
            return string.Format("InputValue: {0} / OutputValue: {1}", InputValue, OutputNom);
        }

        /// <summary>
        /// Raises the input's change event, which runs InputValue_ValueChanged and so rebuilds the
        /// position, the output and the line-item Y.
        /// </summary>
        public override void RefreshLineItem()
        {
            InputValue.OnValueChanged();
        }

        /// <summary>
        /// Detaches the handlers before disposing the contents, so disposal cannot call back into
        /// this object. Any exception is swallowed, and the disposals after the failing step are
        /// then skipped.
        /// </summary>
        public override void Dispose()
        {
            try
            {

                PositionValueChanged -= TransducerTestPointElement1_PositionValueChanged;
                InputValue.ValueChanged -= InputValue_ValueChanged;

                Details.Changed -= Details_Changed;

                base.Dispose();
                InputValue.Dispose();
                DeviceError.Dispose();
                Details.Dispose();
            }
            catch { }
        }
    }
}
