/*
 * Builds a relay test plan from the template's overcurrent settings and leaves the controller
 * ready to show and run it. InserOverVoltageTest first resets frames, measurement tables and
 * vector view data, then picks a path from OvercurrentType: the over/under voltage path drives
 * only the three phase voltages, while the overcurrent family (Overcurrent, DirectinalOvercurrent,
 * EarthFault, RestPotential, Supervision) drives the three phase currents and, for two of those
 * types, the phase voltages too. Each path first fills the six voltage and six current channel
 * slots with targets and labels, sets the output types and pushes that configuration. It then
 * appends test states through the Insert* helpers, so the order of the calls is the order of the
 * states. For the overcurrent family, independent type checks decide which blocks of states are
 * added. After either path, or when the type matches neither, the hardware, input targets, final
 * test information and graph visibility are refreshed.
 */
using LorroVan.Master;
using QuareLia.ComponentModel;
using System;

//AMPro Sequencer Controller or Engin
namespace LorroVan.AMProSequencer
{
    /// <summary>
    /// Contain Test Part And Calculator For Test State
    /// </summary>
    public partial class AMProSequencerController : MasterController
    {
        #region Overcuuren Over Under Voltage
        /// <summary>
        /// InserOverVoltageTest
        /// </summary>
        public void InserOverVoltageTest()
        {
            // Every template setting is read once into a local here. The state builders below take
            // these locals as arguments, so a new setting for a state has to be read here and then
            // passed on.
            var VoltageVn = TestTemplate.overCurrentOverUnderVoltage.VoltageVn;
            var VoltageStart = TestTemplate.overCurrentOverUnderVoltage.VoltageStart;
            var VoltageStartOver = TestTemplate.overCurrentOverUnderVoltage.VoltageStartOver;
            var VoltageStartUnder = TestTemplate.overCurrentOverUnderVoltage.VoltageStartUnder;
            var VoltageFinalOver = TestTemplate.overCurrentOverUnderVoltage.VoltageFinalOver;
            var VoltageFinalUnder = TestTemplate.overCurrentOverUnderVoltage.VoltageFinalUnder;
            var VoltagePickupOver = TestTemplate.overCurrentOverUnderVoltage.VoltagePickupOver;
            var VoltagePickupUnder = TestTemplate.overCurrentOverUnderVoltage.VoltagePickupUnder;
            var VoltageDevOver = TestTemplate.overCurrentOverUnderVoltage.VoltageDevOver;
            var VoltageDevUnder = TestTemplate.overCurrentOverUnderVoltage.VoltageDevUnder;
            var TimeTripOverVoltage = TestTemplate.overCurrentOverUnderVoltage.TimeTripOverVoltage;
            var TimeTripUnderVoltage = TestTemplate.overCurrentOverUnderVoltage.TimeTripUnderVoltage;
            var TimeDevOver = TestTemplate.overCurrentOverUnderVoltage.TimeDevOver;
            var TimeDevUnder = TestTemplate.overCurrentOverUnderVoltage.TimeDevUnder;
            var CurrentIn = TestTemplate.overCurrentOverUnderVoltage.CurrentIn;
            var CurrentStart = TestTemplate.overCurrentOverUnderVoltage.CurrentStart;
            var CurrentFinal = TestTemplate.overCurrentOverUnderVoltage.CurrentFinal;
            var CurrentStartNeutral = TestTemplate.overCurrentOverUnderVoltage.CurrentStartNeutral;
            var CurrentFinalNeutral = TestTemplate.overCurrentOverUnderVoltage.CurrentFinalNeutral;
            var CurrentStartIns = TestTemplate.overCurrentOverUnderVoltage.CurrentStartIns;
            var CurrentFinalIns = TestTemplate.overCurrentOverUnderVoltage.CurrentFinalIns;
            var CurrentStartInsNeutral = TestTemplate.overCurrentOverUnderVoltage.CurrentStartInsNeutral;
            var CurrentFinalInsNeutral = TestTemplate.overCurrentOverUnderVoltage.CurrentFinalInsNeutral;
            var CurrentPickup = TestTemplate.overCurrentOverUnderVoltage.CurrentPickup;
            var CurrentPickupNeutral = TestTemplate.overCurrentOverUnderVoltage.CurrentPickupNeutral;
            var CurrentPickupIns = TestTemplate.overCurrentOverUnderVoltage.CurrentPickupIns;
            var CurrentPickupInsNeutral = TestTemplate.overCurrentOverUnderVoltage.CurrentPickupInsNeutral;
            var CurrentDev = TestTemplate.overCurrentOverUnderVoltage.CurrentDev;
            var CurrentDevNeutral = TestTemplate.overCurrentOverUnderVoltage.CurrentDevNeutral;
            var CurrentDevIns = TestTemplate.overCurrentOverUnderVoltage.CurrentDevIns;
            var CurrentDevInsNeutral = TestTemplate.overCurrentOverUnderVoltage.CurrentDevInsNeutral;
            var TimeDev = TestTemplate.overCurrentOverUnderVoltage.TimeDev;
            var TimeDevNeutral = TestTemplate.overCurrentOverUnderVoltage.TimeDevNeutral;
            var TimeForEachState = TestTemplate.overCurrentOverUnderVoltage.TimeForEachState;
            var TimeForRest = TestTemplate.overCurrentOverUnderVoltage.TimeForRest;
            var TimeTrip120Percent = TestTemplate.overCurrentOverUnderVoltage.TimeTrip120Percent;
            var TimeTrip150Percent = TestTemplate.overCurrentOverUnderVoltage.TimeTrip150Percent;
            var TimeTrip200Percent = TestTemplate.overCurrentOverUnderVoltage.TimeTrip200Percent;
            var TimeTrip400Percent = TestTemplate.overCurrentOverUnderVoltage.TimeTrip400Percent;
            var TimeTrip120PercentNeutral = TestTemplate.overCurrentOverUnderVoltage.TimeTrip120PercentNeutral;
            var TimeTrip150PercentNeutral = TestTemplate.overCurrentOverUnderVoltage.TimeTrip150PercentNeutral;
            var TimeTrip200PercentNeutral = TestTemplate.overCurrentOverUnderVoltage.TimeTrip200PercentNeutral;
            var TimeTrip400PercentNeutral = TestTemplate.overCurrentOverUnderVoltage.TimeTrip400PercentNeutral;
            var AngleTorqueAngle = TestTemplate.overCurrentOverUnderVoltage.AngleTorqueAngle;
            var AngleOperatingAngle = TestTemplate.overCurrentOverUnderVoltage.AngleOperatingAngle;
            var AngleDev = TestTemplate.overCurrentOverUnderVoltage.AngleDev;
            var OvercurrentType = TestTemplate.overCurrentOverUnderVoltage.OvercurrentType;

            #region CleaVectorAndInit
            // Runs before any channel setup or state insertion, so what it clears and initialises
            // starts fresh for the plan built below.
            DisposeClearAllFrameAndMeasurmentTablesAndInitVectorViewData();
            #endregion

            #region OverVOverUnderVoltage
            // Only the voltage path and the five overcurrent-family types have branches. Any other
            // OvercurrentType value adds no states and changes no channels, but still runs the
            // refresh calls at the end of the method.
            if (OvercurrentType == QuareLia.OvercurrentTypes.OverUnderVoltage)
            {
                #region Update Voltage Change
                // In voltage mode the first three voltage slots carry VL1, VL2 and VL3, and slots
                // 3 to 5 are reserved. All six slots are written so no target from an earlier test
                // stays behind.
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = QuareLia.AnalogOutputV.VL1;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = QuareLia.AnalogOutputV.VL2;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = QuareLia.AnalogOutputV.VL3;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = QuareLia.AnalogOutputV.RESERVED;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = QuareLia.AnalogOutputV.RESERVED;
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = QuareLia.AnalogOutputV.RESERVED;
                #endregion

                #region UpdateCurrentChange
                // Voltage mode drives no current, so every current slot is reserved, which matches
                // the Off current output type set below.
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = QuareLia.AnalogOutputI.RESERVED;
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = QuareLia.AnalogOutputI.RESERVED;
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = QuareLia.AnalogOutputI.RESERVED;
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = QuareLia.AnalogOutputI.RESERVED;
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = QuareLia.AnalogOutputI.RESERVED;
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = QuareLia.AnalogOutputI.RESERVED;
                #endregion

                #region LabelVoltageChange
                // Each label is the description of the enum value given to the same slot as its
                // target, read through GetDescription. If a target above changes, its label has to
                // change with it or the channel display will name the wrong output.
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = QuareLia.AnalogOutputV.VL1.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = QuareLia.AnalogOutputV.VL2.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = QuareLia.AnalogOutputV.VL3.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = QuareLia.AnalogOutputV.RESERVED.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = QuareLia.AnalogOutputV.RESERVED.GetDescription();
                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = QuareLia.AnalogOutputV.RESERVED.GetDescription();
                #endregion

                #region LabelCurrentChange
                // Current labels are all reserved, mirroring the targets set above.
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = QuareLia.AnalogOutputI.RESERVED.GetDescription();
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = QuareLia.AnalogOutputI.RESERVED.GetDescription();
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = QuareLia.AnalogOutputI.RESERVED.GetDescription();
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = QuareLia.AnalogOutputI.RESERVED.GetDescription();
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = QuareLia.AnalogOutputI.RESERVED.GetDescription();
                HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = QuareLia.AnalogOutputI.RESERVED.GetDescription();
                #endregion

                #region Update OutputTypeAll
                // Voltage output uses the L1L2L3RESERVED layout and current output is switched
                // Off, which agrees with three live voltage slots and no live current slots.
                HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = QuareLia.AnalogVoltageOutputTypes.L1L2L3RESERVED;
                // Current output is turned off for the whole voltage test.
                HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = QuareLia.AnalogCurrentOutputTypes.Off;
                // Called only after every target, label and output type has been set, so the
                // channel update sees the finished configuration for this test and not a mix with
                // the previous one.
                HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                #endregion

                #region TestState
                //State 1:Normal Condition
                InsertFirstStateOverUnderVoltage("OverVoltage: Normal Condition", "تنظیم زمانی قسمت ولتاژ زیاد رله را آنی بگذارید");

                // Each phase gets a pickup state and then a drop-off state. Pickup ramps from the
                // start value to the final value with trigger condition _01, and drop-off swaps
                // the two values and uses _10, so the ramp runs back. The phase index 1, 2 or 3
                // and the measured quantity text (for example "V L1-E: V L1-E->Amplitude") must
                // name the same phase. After the pickup/drop-off pairs, a prompt state comes
                // before the time delay states. Those states apply the final voltage on one phase
                // at a time and check against the trip time with the shared TimeDev tolerance, and
                // TimeForRest pauses separate them. The under-voltage half repeats the same
                // pattern with the Under values and TimeTripUnderVoltage.
                InsertPickupDropOffOverUnderVoltage("OverVoltage: Pickup L1E", QuareLia.DataManager.Trigger.TriggerConditions._01, 1, VoltageStartOver, VoltageFinalOver, TimeForEachState, "V L1-E: V L1-E->Amplitude", VoltagePickupOver, VoltageDevOver);

                //State ٣:Drop Off L1E
                InsertPickupDropOffOverUnderVoltage("OverVoltage: DropOff L1E", QuareLia.DataManager.Trigger.TriggerConditions._10, 1, VoltageFinalOver, VoltageStartOver, TimeForEachState, "V L1-E: V L1-E->Amplitude", VoltagePickupOver, VoltageDevOver);

                //State 5:Pickup V L2E
                InsertPickupDropOffOverUnderVoltage("OverVoltage: Pickup L2E", QuareLia.DataManager.Trigger.TriggerConditions._01, 2, VoltageStartOver, VoltageFinalOver, TimeForEachState, "V L2-E: V L2-E->Amplitude", VoltagePickupOver, VoltageDevOver);

                //State 7:DropOff VL2E
                InsertPickupDropOffOverUnderVoltage("OverVoltage: DropOff L2E", QuareLia.DataManager.Trigger.TriggerConditions._10, 2, VoltageFinalOver, VoltageStartOver, TimeForEachState, "V L2-E: V L2-E->Amplitude", VoltagePickupOver, VoltageDevOver);

                //State 9:VoltageL3E
                InsertPickupDropOffOverUnderVoltage("OverVoltage: Pickup L3E", QuareLia.DataManager.Trigger.TriggerConditions._01, 3, VoltageStartOver, VoltageFinalOver, TimeForEachState, "V L3-E: V L3-E->Amplitude", VoltagePickupOver, VoltageDevOver);

                //State 11:DropOff L3E
                InsertPickupDropOffOverUnderVoltage("OverVoltage: DropOff L3E", QuareLia.DataManager.Trigger.TriggerConditions._10, 3, VoltageFinalOver, VoltageStartOver, TimeForEachState, "V L3-E: V L3-E->Amplitude", VoltagePickupOver, VoltageDevOver);

                ////State 13:Pause
                InsertFirstStateOverUnderVoltage("OverVoltage: Pause", "تنظیم زمانی قسمت ولتاژ زیاد رله را به حالت قبل برگردانید");

                //State15:Time Delay Over Voltage L1E (Over Phase A)
                InsertTimeDelayStateOverUnderVoltage("OverVoltage: Time Delay L1E", 1, VoltageFinalOver, TimeTripOverVoltage, TimeDev, TimeForEachState);

                //State17:Pause
                InsertStateOverUnderVoltageForPause3Second("OverVoltage: Pause", TimeForRest);

                //State19:Time Delay Over Voltage L2E (Over Phase B)
                InsertTimeDelayStateOverUnderVoltage("OverVoltage: Time Delay L2E", 2, VoltageFinalOver, TimeTripOverVoltage, TimeDev, TimeForEachState);

                //State21:Pause
                InsertStateOverUnderVoltageForPause3Second("OverVoltage: Pause", TimeForRest);

                //State23:Time Delay Over Voltage L3E (Over Phase C)
                InsertTimeDelayStateOverUnderVoltage("OverVoltage: Time Delay L3E", 3, VoltageFinalOver, TimeTripOverVoltage, TimeDev, TimeForEachState);

                //State27:Normal Condition
                InsertFirstStateOverUnderVoltage("UnderVoltage: Normal Condition", "تنظیم زمانی قسمت ولتاژ کم رله را آنی بگذارید");

                //State29:Pickup VL1E
                InsertPickupDropOffOverUnderVoltage("UnderVoltage: Pickup L1E", QuareLia.DataManager.Trigger.TriggerConditions._01, 1, VoltageStartUnder, VoltageFinalUnder, TimeForEachState, "V L1-E: V L1-E->Amplitude", VoltagePickupUnder, VoltageDevUnder);

                //State31:DropOff VL1E
                InsertPickupDropOffOverUnderVoltage("UnderVoltage: DropOff L1E", QuareLia.DataManager.Trigger.TriggerConditions._10, 1, VoltageFinalUnder, VoltageStartUnder, TimeForEachState, "V L1-E: V L1-E->Amplitude", VoltagePickupUnder, VoltageDevUnder);

                //State33:Pickup VL2E
                InsertPickupDropOffOverUnderVoltage("UnderVoltage: Pickup L2E", QuareLia.DataManager.Trigger.TriggerConditions._01, 2, VoltageStartUnder, VoltageFinalUnder, TimeForEachState, "V L2-E: V L2-E->Amplitude", VoltagePickupUnder, VoltageDevUnder);

                //State35:Drop Off VL2E
                InsertPickupDropOffOverUnderVoltage("UnderVoltage: DropOff L2E", QuareLia.DataManager.Trigger.TriggerConditions._10, 2, VoltageFinalUnder, VoltageStartUnder, TimeForEachState, "V L2-E: V L2-E->Amplitude", VoltagePickupUnder, VoltageDevUnder);

                //State37:Pickup VL3E
                InsertPickupDropOffOverUnderVoltage("UnderVoltage: Pickup L3E", QuareLia.DataManager.Trigger.TriggerConditions._01, 3, VoltageStartUnder, VoltageFinalUnder, TimeForEachState, "V L3-E: V L3-E->Amplitude", VoltagePickupUnder, VoltageDevUnder);

                //State39:Drop Off VL3E
                InsertPickupDropOffOverUnderVoltage("UnderVoltage: DropOff L3E", QuareLia.DataManager.Trigger.TriggerConditions._10, 3, VoltageFinalUnder, VoltageStartUnder, TimeForEachState, "V L3-E: V L3-E->Amplitude", VoltagePickupUnder, VoltageDevUnder);

                //State41:Pause
                InsertFirstStateOverUnderVoltage("UnderVoltage: Pause", "تنظیم زمانی قسمت ولتاژ کم رله را به حالت قبل برگردانید");

                //State43:Time Delay UnderVoltage VL1E(UnderPhaseA)
                InsertTimeDelayStateOverUnderVoltage("UnderVoltage: ime Delay L1E", 1, VoltageFinalUnder, TimeTripUnderVoltage, TimeDev, TimeForEachState);

                //State45:Pause
                InsertStateOverUnderVoltageForPause3Second("UnderVoltage: Pause", TimeForRest);

                //State47:TimeDelay UnderVoltage VL2E(UnderPhaseB)
                InsertTimeDelayStateOverUnderVoltage("UnderVoltage: ime Delay L2E", 2, VoltageFinalUnder, TimeTripUnderVoltage, TimeDev, TimeForEachState);

                //State49:Pause
                InsertStateOverUnderVoltageForPause3Second("UnderVoltage: Pause", TimeForRest);

                //State51:TimeDelay UnderVoltage VL3E (UnderPhaseC)
                InsertTimeDelayStateOverUnderVoltage("UnderVoltage: ime Delay L3E", 3, VoltageFinalUnder, TimeTripUnderVoltage, TimeDev, TimeForEachState);

                #endregion
            }
            #endregion
            #region Overcurrent
            else if (OvercurrentType == QuareLia.OvercurrentTypes.Overcurrent ||
                OvercurrentType == QuareLia.OvercurrentTypes.DirectinalOvercurrent ||
                OvercurrentType == QuareLia.OvercurrentTypes.EarthFault ||
                OvercurrentType == QuareLia.OvercurrentTypes.RestPotential
                || OvercurrentType == QuareLia.OvercurrentTypes.Supervision) //OverCurrentDirecionalEarthFault
            {
                //UpdateRequiredHardware
                {
                    //ConfigureRequrieOutput
                    #region ConfigureRequrieOutput
                    #region Update Voltage Change
                    if (OvercurrentType == QuareLia.OvercurrentTypes.DirectinalOvercurrent || OvercurrentType == QuareLia.OvercurrentTypes.EarthFault)
                    {
                        // Only DirectinalOvercurrent and EarthFault drive phase voltages on slots
                        // 0 to 2. Overcurrent, RestPotential and Supervision leave those slots
                        // reserved.
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = QuareLia.AnalogOutputV.VL1;
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = QuareLia.AnalogOutputV.VL2;
                        // The state builders still receive VoltageStart and voltage angles for all
                        // types. Whether those values are output depends on which slots are mapped
                        // here.
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = QuareLia.AnalogOutputV.VL3;
                    }
                    else
                    {
                        // The other three overcurrent-family types keep all voltage slots
                        // reserved.
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = QuareLia.AnalogOutputV.RESERVED;
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = QuareLia.AnalogOutputV.RESERVED;
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = QuareLia.AnalogOutputV.RESERVED;
                    }
                    // Slots 3 to 5 are reserved for every overcurrent-family type, whatever the
                    // branch above chose.
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = QuareLia.AnalogOutputV.RESERVED;
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = QuareLia.AnalogOutputV.RESERVED;
                    // The last voltage slot is set here so that all six slots are written on every
                    // run.
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = QuareLia.AnalogOutputV.RESERVED;
                    #endregion

                    #region UpdateCurrentChange
                    // Every overcurrent-family type drives IL1 to IL3 on the first three current
                    // slots. The states below place their test current in the first, second or
                    // third current argument to match.
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = QuareLia.AnalogOutputI.IL1;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = QuareLia.AnalogOutputI.IL2;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = QuareLia.AnalogOutputI.IL3;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = QuareLia.AnalogOutputI.RESERVED;
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = QuareLia.AnalogOutputI.RESERVED;
                    // The remaining current slots are reserved for all five types.
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = QuareLia.AnalogOutputI.RESERVED;
                    #endregion

                    #region LabelVoltageChange
                    // This must use the same type test as the voltage target choice above, so that
                    // labels describe what the slots actually carry. The output type choice below
                    // repeats the same test, so all three must change together.
                    if (OvercurrentType == QuareLia.OvercurrentTypes.DirectinalOvercurrent || OvercurrentType == QuareLia.OvercurrentTypes.EarthFault)
                    {
                        // Live phase voltage labels for the directional and earth fault types.
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = QuareLia.AnalogOutputV.VL1.GetDescription();
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = QuareLia.AnalogOutputV.VL2.GetDescription();
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = QuareLia.AnalogOutputV.VL3.GetDescription();
                    }
                    else
                    {
                        // Reserved labels for the types that leave voltage slots 0 to 2 reserved.
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = QuareLia.AnalogOutputV.RESERVED.GetDescription();
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = QuareLia.AnalogOutputV.RESERVED.GetDescription();
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = QuareLia.AnalogOutputV.RESERVED.GetDescription();
                    }
                    // Labels for slots 3 to 5 are reserved for every overcurrent-family type,
                    // matching their targets.
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = QuareLia.AnalogOutputV.RESERVED.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = QuareLia.AnalogOutputV.RESERVED.GetDescription();
                    HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = QuareLia.AnalogOutputV.RESERVED.GetDescription();
                    #endregion

                    #region LabelCurrentChange
                    // Current labels follow the IL1 to IL3 and reserved targets set above, slot by
                    // slot.
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = QuareLia.AnalogOutputI.IL1.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = QuareLia.AnalogOutputI.IL2.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = QuareLia.AnalogOutputI.IL3.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = QuareLia.AnalogOutputI.RESERVED.GetDescription();
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = QuareLia.AnalogOutputI.RESERVED.GetDescription();
                    // The last current label is written on every run, like its target.
                    HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = QuareLia.AnalogOutputI.RESERVED.GetDescription();
                    #endregion

                    #region Update OutputTypeAll
                    // Same type test as for the voltage targets and labels. The voltage output
                    // layout must agree with which slots were mapped.
                    if (OvercurrentType == QuareLia.OvercurrentTypes.DirectinalOvercurrent || OvercurrentType == QuareLia.OvercurrentTypes.EarthFault)
                    {
                        // Three live phase voltages plus reserved slots.
                        HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = QuareLia.AnalogVoltageOutputTypes.L1L2L3RESERVED;
                    }
                    else
                    {
                        // The layout used when no phase voltage slot is mapped.
                        HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = QuareLia.AnalogVoltageOutputTypes.PickUpnDinx2x3Reserved;
                    }
                    // Current output is ON for all five types, unlike the voltage path where it is
                    // Off.
                    HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = QuareLia.AnalogCurrentOutputTypes.ON;
                    // Pushed only after targets, labels and output types are final, as in the
                    // voltage path.
                    HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                    #endregion
                    #endregion
                }

                #region InsertCircuitState
                // The blocks below are separate ifs, not an else-if chain, so one type collects
                // several blocks in this order. Overcurrent gets the phase pickup/drop-off block,
                // instantaneous pickups, the prompt, 120%, 200%/400% and the neutral block.
                // DirectinalOvercurrent gets the same but with 150% instead of 120%, plus the
                // directional limits. Supervision gets instantaneous pickups, the prompt, 150% and
                // the neutral block. EarthFault and RestPotential get only the neutral block. In
                // each state the three fixed angles after VoltageStart are 90/-30/210, -150/90/-30
                // or -30/-150/90. Because 210 and -150 are the same angle, each phase gets the
                // same three angles shifted by one slot. The test current and AngleTorqueAngle sit
                // in the slot of the phase under test.
                if (OvercurrentType == QuareLia.OvercurrentTypes.Overcurrent ||
                    OvercurrentType == QuareLia.OvercurrentTypes.DirectinalOvercurrent)
                {
                    #region State1
                    //State 1:Normal Condition
                    InsertStateFirstStateDirectinalOvercurrent(OvercurrentType.ToString() + ": Normal Condition", "تنظیم زمانی توابع فازی را روی آنی بگذارید. توابع Earth fault را غیر فعال کنید.");
                    #endregion

                    #region State 3,5,7
                    //State 3:Pickup IL1
                    InsertPickupDropOffOvercurrentDirectional(OvercurrentType.ToString() + ": " + ((OvercurrentType == QuareLia.OvercurrentTypes.EarthFault || OvercurrentType == QuareLia.OvercurrentTypes.RestPotential) ? "Pickup IN" : "Pickup IL1"), QuareLia.DataManager.Trigger.TriggerConditions._01, 1, VoltageStart, 90, -30, 210, CurrentStart, 0, 0, AngleTorqueAngle, 0, 0, CurrentFinal, "I L1: I L1->Amplitude", CurrentPickup, CurrentDev, TimeForEachState);

                    //State9:Drop Off IL1
                    InsertPickupDropOffOvercurrentDirectional(OvercurrentType.ToString() + ": " + ((OvercurrentType == QuareLia.OvercurrentTypes.EarthFault || OvercurrentType == QuareLia.OvercurrentTypes.RestPotential) ? "DropOff IN" : "DropOff IL1"), QuareLia.DataManager.Trigger.TriggerConditions._10, 1, VoltageStart, 90, -30, 210, CurrentFinal, 0, 0, AngleTorqueAngle, 0, 0, CurrentStart, "I L1: I L1->Amplitude", CurrentPickup, CurrentDev, TimeForEachState);

                    //State11:Pickup IL2
                    InsertPickupDropOffOvercurrentDirectional(OvercurrentType.ToString() + ": Pickup IL2", QuareLia.DataManager.Trigger.TriggerConditions._01, 2, VoltageStart, -150, 90, -30, 0, CurrentStart, 0, 0, AngleTorqueAngle, 0, CurrentFinal, "I L2: I L2->Amplitude", CurrentPickup, CurrentDev, TimeForEachState);

                    //State13:DropOff IL2
                    InsertPickupDropOffOvercurrentDirectional(OvercurrentType.ToString() + ": DropOff IL2", QuareLia.DataManager.Trigger.TriggerConditions._10, 2, VoltageStart, -150, 90, -30, 0, CurrentFinal, 0, 0, AngleTorqueAngle, 0, CurrentStart, "I L2: I L2->Amplitude", CurrentPickup, CurrentDev, TimeForEachState);

                    //State15:Pickup IL3
                    InsertPickupDropOffOvercurrentDirectional(OvercurrentType.ToString() + ": Pickup IL3", QuareLia.DataManager.Trigger.TriggerConditions._01, 3, VoltageStart, -30, -150, 90, 0, 0, CurrentStart, 0, 0, AngleTorqueAngle, CurrentFinal, "I L3: I L3->Amplitude", CurrentPickup, CurrentDev, TimeForEachState);

                    //State17:Drop Off IL3
                    InsertPickupDropOffOvercurrentDirectional(OvercurrentType.ToString() + ": DropOff IL3", QuareLia.DataManager.Trigger.TriggerConditions._10, 3, VoltageStart, -30, -150, 90, 0, 0, CurrentFinal, 0, 0, AngleTorqueAngle, CurrentStart, "I L3: I L3->Amplitude", CurrentPickup, CurrentDev, TimeForEachState);

                    //State19: Pause
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);
                    #endregion
                }
                // Adds one instantaneous pickup per phase, ramping from CurrentStartIns to
                // CurrentFinalIns with trigger _01 against CurrentPickupIns and CurrentDev. There
                // is no drop-off state, and a TimeForRest pause separates the phases.
                if (OvercurrentType == QuareLia.OvercurrentTypes.Overcurrent ||
                   OvercurrentType == QuareLia.OvercurrentTypes.DirectinalOvercurrent ||
                   OvercurrentType == QuareLia.OvercurrentTypes.Supervision)
                {
                    #region State 21,23,25
                    //State 21:Instantaneous Pickup IL1
                    InsertStateInstantaneousPickup(OvercurrentType.ToString() + ": Ins.Pickup IL1", QuareLia.DataManager.Trigger.TriggerConditions._01, 1, VoltageStart, 90, -30, 210, CurrentStartIns, 0, 0, AngleTorqueAngle, 0, 0, CurrentFinalIns, "I L1: I L1->Amplitude", TimeForEachState, CurrentPickupIns, CurrentDev);

                    //State 23:Pause
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);

                    //State 25:Instantaneous Pickup IL2
                    InsertStateInstantaneousPickup(OvercurrentType.ToString() + ": Ins.Pickup IL2", QuareLia.DataManager.Trigger.TriggerConditions._01, 2, VoltageStart, -150, 90, -30, 0, CurrentStartIns, 0, 0, AngleTorqueAngle, 0, CurrentFinalIns, "I L2: I L2->Amplitude", TimeForEachState, CurrentPickupIns, CurrentDev);

                    //State 27:Pause
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);

                    //State 29:Instantaneous Pickup IL3
                    InsertStateInstantaneousPickup(OvercurrentType.ToString() + ": Ins.Pickup IL3", QuareLia.DataManager.Trigger.TriggerConditions._01, 3, VoltageStart, -30, -150, 90, 0, 0, CurrentStartIns, 0, 0, AngleTorqueAngle, CurrentFinalIns, "I L3: I L3->Amplitude", TimeForEachState, CurrentPickupIns, CurrentDev);
                    #endregion
                }
                // Adds a prompt state before the timed current states for the same three types
                // that received instantaneous pickups.
                if (OvercurrentType == QuareLia.OvercurrentTypes.Overcurrent ||
                    OvercurrentType == QuareLia.OvercurrentTypes.DirectinalOvercurrent ||
                    OvercurrentType == QuareLia.OvercurrentTypes.Supervision)
                {
                    #region State 31
                    //State 31:Normal Condition
                    InsertStateFirstStateDirectinalOvercurrent(OvercurrentType.ToString() + ": Normal Condition", "تنطیمات زمانی توابع فازی را به حالت قبل برگردانید.");
                    #endregion
                }
                // 120% current is CurrentPickupIns times 1.2, put on one phase while the other two
                // are zero. The cast to double matters: with integers 120 / 100 would be 1. For
                // example, CurrentPickupIns = 5 gives 6.0 A on L1, then L2, then L3, each checked
                // against TimeTrip120Percent with TimeDev and followed by a pause.
                if (OvercurrentType == QuareLia.OvercurrentTypes.Overcurrent)
                {
                    #region State 33,35,37
                    //State 33:Time Delay 120%IL1
                    InsertStateTimeDelayPercent(OvercurrentType.ToString() + ": Time Delay 120% L1E", CurrentPickupIns * ((double)(120) / 100), 0, 0, TimeTrip120Percent, TimeDev);

                    //State 35:Pause
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);

                    //State 37:Time Delay 120%IL2
                    InsertStateTimeDelayPercent(OvercurrentType.ToString() + ": Time Delay 120% L2E", 0, CurrentPickupIns * ((double)(120) / 100), 0, TimeTrip120Percent, TimeDev);

                    //State 39:Pause
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);

                    //State 41:Time Delay 120%IL3
                    InsertStateTimeDelayPercent(OvercurrentType.ToString() + ": Time Delay 120% L3E", 0, 0, CurrentPickupIns * ((double)(120) / 100), TimeTrip120Percent, TimeDev);

                    //State 43:Pause
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);
                    #endregion
                }
                // 150% is added for DirectinalOvercurrent and Supervision, so a directional test
                // uses 150% where a plain overcurrent test uses 120%. For example,
                // CurrentPickupIns = 5 gives 7.5 on each phase in turn, checked against
                // TimeTrip150Percent.
                if (OvercurrentType == QuareLia.OvercurrentTypes.DirectinalOvercurrent ||
                    OvercurrentType == QuareLia.OvercurrentTypes.Supervision)
                {
                    #region State 45,47,49
                    //State 45:Time Delay 150%IL1
                    InsertStateTimeDelayPercent(OvercurrentType.ToString() + ": Time Delay 150% L1E", CurrentPickupIns * ((double)(150) / 100), 0, 0, TimeTrip150Percent, TimeDev);

                    //State 47:Pause
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);

                    //State 47:Time Delay 150%IL2
                    InsertStateTimeDelayPercent(OvercurrentType.ToString() + ": Time Delay 150% L2E", 0, CurrentPickupIns * ((double)(150) / 100), 0, TimeTrip150Percent, TimeDev);

                    //State 49:Pause
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);

                    //State 51:Time Delay 150%IL3
                    InsertStateTimeDelayPercent(OvercurrentType.ToString() + ": Time Delay 150% L3E", 0, 0, CurrentPickupIns * ((double)(150) / 100), TimeTrip150Percent, TimeDev);

                    //State 53:Pause
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);
                    #endregion
                }
                // These multiples are based on CurrentPickup, not CurrentPickupIns like the 120%
                // and 150% states. CurrentPickup = 2 gives 4 for the 200% states and 8 for the
                // 400% states, checked against TimeTrip200Percent and TimeTrip400Percent. A pause
                // follows every state except the last 400% one.
                if (OvercurrentType == QuareLia.OvercurrentTypes.Overcurrent ||
                    OvercurrentType == QuareLia.OvercurrentTypes.DirectinalOvercurrent)
                {
                    #region State 55,57,59
                    //State 55:Time Delay 200%IL1
                    InsertStateTimeDelayPercent(OvercurrentType.ToString() + ": " + ((OvercurrentType == QuareLia.OvercurrentTypes.EarthFault || OvercurrentType == QuareLia.OvercurrentTypes.RestPotential) ? "Time Delay 200% N" : "Time Delay 200% L1E"), (2 * CurrentPickup), 0, 0, TimeTrip200Percent, TimeDev);

                    //State 57:Pause
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);

                    //State 59:Time Delay 200% IL2
                    InsertStateTimeDelayPercent(OvercurrentType.ToString() + ": Time Delay 200% L2E", 0, (2 * CurrentPickup), 0, TimeTrip200Percent, TimeDev);

                    //State 61:Pause
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);

                    //State 63:Time Delay 200% IL2
                    InsertStateTimeDelayPercent(OvercurrentType.ToString() + ": Time Delay 200% L2E", 0, 0, (2 * CurrentPickup), TimeTrip200Percent, TimeDev);

                    //State 65:Pause 
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);

                    //State 67:Time Delay 400%IL1
                    InsertStateTimeDelayPercent(OvercurrentType.ToString() + ": " + ((OvercurrentType == QuareLia.OvercurrentTypes.EarthFault || OvercurrentType == QuareLia.OvercurrentTypes.RestPotential) ? "Time Delay 400% N" : "Time Delay 400% L1E"), (4 * CurrentPickup), 0, 0, TimeTrip400Percent, TimeDev);

                    //State 69:Pause
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);

                    //State 71:Time Delay 400%IL2
                    InsertStateTimeDelayPercent(OvercurrentType.ToString() + ": Time Delay 400% L2E", 0, (4 * CurrentPickup), 0, TimeTrip400Percent, TimeDev);

                    //State 73:Pause
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);

                    //State 75:Time Delay 400%IL3
                    InsertStateTimeDelayPercent(OvercurrentType.ToString() + ": Time Delay 400% L2E", 0, 0, (4 * CurrentPickup), TimeTrip400Percent, TimeDev);
                    #endregion
                }
                // Each limit state sets the current angle on the tested phase to AngleTorqueAngle
                // ± AngleOperatingAngle + 2·AngleDev and passes the boundary AngleTorqueAngle ±
                // AngleOperatingAngle to be checked on the phase quantity with AngleDev. Upper
                // limits use _01 and lower limits use _10. For example, torque 45, operating 90
                // and dev 2 give 139 against a boundary of 135 for the upper limit, and -41
                // against -45 for the lower limit. The phase index 1, 2 or 3 comes right after the
                // three current-angle arguments.
                if (OvercurrentType == QuareLia.OvercurrentTypes.DirectinalOvercurrent)
                {
                    #region State 77
                    //State 77:Normal Condition
                    InsertStateFirstStateDirectinalOvercurrent(OvercurrentType.ToString() + ": Normal Condition", "تست محدوده‌ی عملکردی رله توابع فازی");
                    #endregion

                    #region State79,81,83
                    //State 79:φDirectionalUpperLimitIL1
                    InsertStateDirectionalUpperLowerLimit(OvercurrentType.ToString() + ": " + ((OvercurrentType == QuareLia.OvercurrentTypes.EarthFault || OvercurrentType == QuareLia.OvercurrentTypes.RestPotential) ? "φ Directional N Upper Limit" : "φ Directional L1 Upper Limit"), QuareLia.DataManager.Trigger.TriggerConditions._01, VoltageStart, 90, -30, 210, CurrentFinal, 0, 0, AngleTorqueAngle + AngleOperatingAngle + (2 * (AngleDev)), 0, 0, 1, AngleTorqueAngle + AngleOperatingAngle, "I L1: I L1->Phase", AngleDev);

                    //State 81:φDirectionalLowerLimitIL1
                    InsertStateDirectionalUpperLowerLimit(OvercurrentType.ToString() + ": " + ((OvercurrentType == QuareLia.OvercurrentTypes.EarthFault || OvercurrentType == QuareLia.OvercurrentTypes.RestPotential) ? "φ Directional N Lower Limit" : "φ Directional L1 Lower Limit"), QuareLia.DataManager.Trigger.TriggerConditions._10, VoltageStart, 90, -30, 210, CurrentFinal, 0, 0, AngleTorqueAngle - AngleOperatingAngle + (2 * (AngleDev)), 0, 0, 1, AngleTorqueAngle - AngleOperatingAngle, "I L1: I L1->Phase", AngleDev);

                    //State 83:φ Directional Upper Limit IL2
                    InsertStateDirectionalUpperLowerLimit(OvercurrentType.ToString() + ": φ Directional L2 Upper Limit", QuareLia.DataManager.Trigger.TriggerConditions._01, VoltageStart, -150, 90, -30, 0, CurrentFinal, 0, 0, AngleTorqueAngle + AngleOperatingAngle + (2 * (AngleDev)), 0, 2, AngleTorqueAngle + AngleOperatingAngle, "I L2: I L2->Phase", AngleDev);

                    //State 85:2 φ Directional Lower Limit IL2
                    InsertStateDirectionalUpperLowerLimit(OvercurrentType.ToString() + ": φ Directional L2 Lower Limit", QuareLia.DataManager.Trigger.TriggerConditions._10, VoltageStart, -150, 90, -30, 0, CurrentFinal, 0, 0, AngleTorqueAngle - AngleOperatingAngle + (2 * (AngleDev)), 0, 2, AngleTorqueAngle - AngleOperatingAngle, "I L2: I L2->Phase", AngleDev);

                    //State 87:φ Directional Upper Limit IL3
                    InsertStateDirectionalUpperLowerLimit(OvercurrentType.ToString() + ": φ Directional L3 Upper Limit", QuareLia.DataManager.Trigger.TriggerConditions._01, VoltageStart, -30, -150, 90, 0, 0, CurrentFinal, 0, 0, AngleTorqueAngle + AngleOperatingAngle + (2 * (AngleDev)), 3, AngleTorqueAngle + AngleOperatingAngle, "I L3: I L3->Phase", AngleDev);

                    //State 89:φ Directional Lower Limit IL3
                    InsertStateDirectionalUpperLowerLimit(OvercurrentType.ToString() + ": φ Directional L3 Lower Limit", QuareLia.DataManager.Trigger.TriggerConditions._10, VoltageStart, -30, -150, 90, 0, 0, CurrentFinal, 0, 0, AngleTorqueAngle - AngleOperatingAngle + (2 * (AngleDev)), 3, AngleTorqueAngle - AngleOperatingAngle, "I L3: I L3->Phase", AngleDev);
                    #endregion
                }
                // This test names every type admitted by the outer branch, so all
                // overcurrent-family tests end with this neutral block. The neutral states drive
                // the first current slot and measure "I L1" amplitude. The block runs a prompt,
                // then a neutral pickup and drop-off from CurrentStartNeutral to
                // CurrentFinalNeutral, a pause, an instantaneous neutral pickup with the Ins
                // neutral values, and a second prompt.
                if (OvercurrentType == QuareLia.OvercurrentTypes.Overcurrent ||
                    OvercurrentType == QuareLia.OvercurrentTypes.RestPotential ||
                    OvercurrentType == QuareLia.OvercurrentTypes.DirectinalOvercurrent ||
                    OvercurrentType == QuareLia.OvercurrentTypes.EarthFault ||
                    OvercurrentType == QuareLia.OvercurrentTypes.Supervision)
                {
                    #region State 91
                    //State 95:Normal Condition
                    InsertStateFirstStateDirectinalOvercurrent(OvercurrentType.ToString() + ": Normal Condition", " توابع فازی را غیر فعال، توابع Earth Fault را فعال وتنظیمات زمانی توابع آنی تنظیم شود.");
                    #endregion

                    #region State 93,95
                    //State 93:Pickup I0
                    InsertStateInstantaneousPickup(OvercurrentType.ToString() + ": Pickup IN", QuareLia.DataManager.Trigger.TriggerConditions._01, 1, VoltageStart, 90, -30, 210, CurrentStartNeutral, 0, 0, AngleTorqueAngle, 0, 0, CurrentFinalNeutral, "I L1: I L1->Amplitude", TimeForEachState, CurrentPickupNeutral, CurrentDev);

                    //State 95:DropOffI0
                    InsertStateInstantaneousPickup(OvercurrentType.ToString() + ": DropOff IN", QuareLia.DataManager.Trigger.TriggerConditions._10, 1, VoltageStart, 90, -30, 210, CurrentFinalNeutral, 0, 0, AngleTorqueAngle, 0, 0, CurrentStartNeutral, "I L1: I L1->Amplitude", TimeForEachState, CurrentPickupNeutral, CurrentDev);

                    //State 97:Pause
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);

                    //State 99:Pick Up I0 In
                    InsertStateInstantaneousPickup(OvercurrentType.ToString() + ": Pickup IN", QuareLia.DataManager.Trigger.TriggerConditions._01, 1, VoltageStart, 90, -30, 210, CurrentStartInsNeutral, 0, 0, AngleTorqueAngle, 0, 0, CurrentFinalInsNeutral, "I L1: I L1->Amplitude", TimeForEachState, CurrentPickupInsNeutral, CurrentDev);
                    #endregion

                    #region State 91
                    //State 141:Normal Condition
                    InsertStateFirstStateDirectinalOvercurrent(OvercurrentType.ToString() + ": Normal Condition", " تنظیمات زمانی را به حالت قبل برگردانید.");
                    #endregion

                    #region State 101,103,105
                    //State 101:Time Delay 120% In
                    if (OvercurrentType == QuareLia.OvercurrentTypes.Overcurrent || OvercurrentType == QuareLia.OvercurrentTypes.RestPotential)
                    {
                        // Neutral 120% is for Overcurrent and RestPotential. With
                        // CurrentPickupInsNeutral = 4 it applies 4.8, checked against
                        // TimeTrip120PercentNeutral.
                        InsertStateTimeDelayPercent(OvercurrentType.ToString() + ": Time Delay 120% IN", CurrentPickupInsNeutral * ((double)(120) / 100), 0, 0, TimeTrip120PercentNeutral, TimeDev);

                        //State 103:Pause
                        InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);
                    }
                    //State 103:Time Delay 150% In
                    if (OvercurrentType == QuareLia.OvercurrentTypes.EarthFault ||
                        OvercurrentType == QuareLia.OvercurrentTypes.DirectinalOvercurrent ||
                        OvercurrentType == QuareLia.OvercurrentTypes.Supervision)
                    {
                        // Neutral 150% is for the other three types. Together with the test above,
                        // this splits the five types so each gets exactly one of the two states.
                        // With CurrentPickupInsNeutral = 4 it applies 6.0, checked against
                        // TimeTrip150PercentNeutral.
                        InsertStateTimeDelayPercent(OvercurrentType.ToString() + ": Time Delay 150% IN", CurrentPickupInsNeutral * ((double)(150) / 100), 0, 0, TimeTrip150PercentNeutral, TimeDev);

                        //State 105:Pause
                        InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);
                    }
                    #endregion

                    #region State 107,109,111
                    //State 107:Time Delay 200% In
                    InsertStateTimeDelayPercent(OvercurrentType.ToString() + ": Time Delay 200% IN", (2 * CurrentPickupNeutral), 0, 0, TimeTrip200PercentNeutral, TimeDev);

                    //State 109:Pause
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);

                    //State 109:Time Delay 400% In
                    InsertStateTimeDelayPercent(OvercurrentType.ToString() + ": Time Delay 400% IN", (4 * CurrentPickupNeutral), 0, 0, TimeTrip400PercentNeutral, TimeDev);

                    //State 113:Pause
                    InsertStateForPause3Second(OvercurrentType.ToString() + ": Pause", TimeForRest);
                    #endregion

                    // Neutral directional limits are added only for DirectinalOvercurrent and
                    // EarthFault, after a prompt. They use the same angle formula and trigger
                    // pairing as the phase limits, on phase index 1 with CurrentFinal as the
                    // current.
                    if (OvercurrentType == QuareLia.OvercurrentTypes.DirectinalOvercurrent ||
                       OvercurrentType == QuareLia.OvercurrentTypes.EarthFault)
                    {
                        #region 111
                        //State 115:Normal Condition
                        InsertStateFirstStateDirectinalOvercurrent(OvercurrentType.ToString() + ": Normal Condition", "تست محدوده‌ی عملکردی رله توابع Eath Fault");
                        #endregion

                        #region 113,115
                        //State 113:φ Dirctional UpperLimit IN
                        InsertStateDirectionalUpperLowerLimit(OvercurrentType.ToString() + ": φ Directional N Upper Limit", QuareLia.DataManager.Trigger.TriggerConditions._01, VoltageStart, 90, -30, 210, CurrentFinal, 0, 0, AngleTorqueAngle + AngleOperatingAngle + (2 * (AngleDev)), 0, 0, 1, AngleTorqueAngle + AngleOperatingAngle, "I L1: I L1->Phase", AngleDev);

                        //State 115:φ Dirctional LowerLimit IN
                        InsertStateDirectionalUpperLowerLimit(OvercurrentType.ToString() + ": φ Directional N Lower Limit", QuareLia.DataManager.Trigger.TriggerConditions._10, VoltageStart, 90, -30, 210, CurrentFinal, 0, 0, AngleTorqueAngle - AngleOperatingAngle + (2 * (AngleDev)), 0, 0, 1, AngleTorqueAngle - AngleOperatingAngle, "I L1: I L1->Phase", AngleDev);
                        #endregion
                    }
                }
                #endregion
            }
            #endregion

            #region Cursor Graph Page Layout
            // These refresh calls run for every OvercurrentType, after the states are inserted,
            // including a type that added no states.
            UpdateTestHardwareChange();
            // Runs after the hardware change update, in the order the refresh calls need.
            UpdateOldInputTarget();
            // Loads the final test information from controller fields once the plan and channel
            // setup above are complete.
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
            // The graph visibility update is the last step, so it works on the plan and hardware
            // state left by the calls above.
            UpdateGraphVisibility();
            #endregion
        }
        #endregion
    }
}
