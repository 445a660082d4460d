/*
 * Narrows the report-section flags used by the sequencer's instrument reports, and appends
 * test-object entries to the report. Each GetReportSetting overload works on the object returned
 * by Clone and ANDs every flag with the matching flag in ReportForm, so a section stays enabled
 * only when both sides enable it. For the general overload and the excitation overload, which
 * ReportForm section is read depends on the shared TestTemplate.TemplateType.
 * AddToReportInstrument_TestObject calls GetReportInstrument_TestObject to build an element for a
 * template type, ranks it above TestTemplateReport.MaxPriority, resets the RA_ fields, and adds
 * the element to that type's TestObjects list.
 */
using System;
using System.Collections.Generic;
using LorroVan.Master;
using QuareLia;
using QuareLia.DataManager;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        #region Report
        #region GetReportSetting
        /// <summary>
        /// Returns a settings object whose Test_Setting, Wiring, Signal_View, Assessment and
        /// Cursor_Data flags are the AND of the given settings and one ReportForm section. The
        /// section is chosen first by the controller's current TestTemplate.TemplateType and then
        /// by testType parsed into that family's enum. For example, template CTTest with testType
        /// "SecondaryBurden_WithCurrent" reads ReportForm.Current_Transformer.Secondary_Burden.
        /// Combinations with no matching case return the clone with its flags untouched.
        /// </summary>
        private TestTemplatesReportSettings GetReportSetting(TestTemplatesReportSettings reportSettings, string testType)
        {
            // Every assignment below writes to this clone, not to reportSettings itself. Any
            // branch that assigns nothing returns the clone exactly as Clone produced it.
            TestTemplatesReportSettings testTemplatesReportSettings = (TestTemplatesReportSettings)reportSettings.Clone();


            // The outer branch uses the controller's TestTemplate.TemplateType, not the testType
            // argument, so testType must name a member of the enum for the current template
            // family. Template types with no case here, such as OC_QuickTest or UO_VoltageTest,
            // skip parsing entirely and return the unchanged clone.
            switch (TestTemplate.TemplateType)
            {
                case TestTemplateTypes.CBTest:
                    {
                        // Enum.Parse throws ArgumentException when testType is null, empty, or not
                        // a CBTestTypes name (or numeric value), so a test name from another
                        // family fails here instead of falling through.
                        switch ((CBTestTypes)Enum.Parse(typeof(CBTestTypes), testType))
                        {
                            // TimeTest has no adjustment here, so its flags come back as given.
                            // ReportForm.Circuit_Breaker.Timing_Test is read only by the
                            // CBTimingReportSettings overload.
                            case CBTestTypes.TimeTest:
                                {

                                    break;
                                }
                            case CBTestTypes.ContactResistance:
                                {
                                    // Each line keeps a section only if both sources allow it. For
                                    // example, ReportForm Test_Setting true with incoming
                                    // Test_Setting false gives false; true and true gives true.
                                    // Because the ReportForm flag is on the left of &&, the
                                    // clone's value is not read when the ReportForm flag is false.
                                    testTemplatesReportSettings.Test_Setting = ReportForm.Circuit_Breaker.Contact_Resistance.Test_Setting && testTemplatesReportSettings.Test_Setting;
                                    testTemplatesReportSettings.Wiring = ReportForm.Circuit_Breaker.Contact_Resistance.Wiring && testTemplatesReportSettings.Wiring;
                                    testTemplatesReportSettings.Signal_View = ReportForm.Circuit_Breaker.Contact_Resistance.Signal_View && testTemplatesReportSettings.Signal_View;
                                    testTemplatesReportSettings.Assessment = ReportForm.Circuit_Breaker.Contact_Resistance.Assessment && testTemplatesReportSettings.Assessment;
                                    testTemplatesReportSettings.Cursor_Data = ReportForm.Circuit_Breaker.Contact_Resistance.Cursor_Data && testTemplatesReportSettings.Cursor_Data;

                                    break;
                                }
                            // Uses the Minimum_Voltage_To_Operate_Circuit_Breaker section of
                            // ReportForm with the same five-flag AND pattern as ContactResistance.
                            case CBTestTypes.MinVoltageCB:
                                {
                                    testTemplatesReportSettings.Test_Setting = ReportForm.Circuit_Breaker.Minimum_Voltage_To_Operate_Circuit_Breaker.Test_Setting && testTemplatesReportSettings.Test_Setting;
                                    testTemplatesReportSettings.Wiring = ReportForm.Circuit_Breaker.Minimum_Voltage_To_Operate_Circuit_Breaker.Wiring && testTemplatesReportSettings.Wiring;
                                    testTemplatesReportSettings.Signal_View = ReportForm.Circuit_Breaker.Minimum_Voltage_To_Operate_Circuit_Breaker.Signal_View && testTemplatesReportSettings.Signal_View;
                                    testTemplatesReportSettings.Assessment = ReportForm.Circuit_Breaker.Minimum_Voltage_To_Operate_Circuit_Breaker.Assessment && testTemplatesReportSettings.Assessment;
                                    testTemplatesReportSettings.Cursor_Data = ReportForm.Circuit_Breaker.Minimum_Voltage_To_Operate_Circuit_Breaker.Cursor_Data && testTemplatesReportSettings.Cursor_Data;
                                    break;
                                }
                        }
                        break;
                    }
                case TestTemplateTypes.CTTest:
                    {
                        switch ((CTTestTypes)Enum.Parse(typeof(CTTestTypes), testType))
                        {
                            // Both resistance variants, with current and with voltage, share the
                            // single Resistance_Test section. Toggling that section in ReportForm
                            // affects both of them.
                            case CTTestTypes.Resistance_WithCurrent:
                            case CTTestTypes.Resistance_WithVoltage:
                                {
                                    testTemplatesReportSettings.Test_Setting = ReportForm.Current_Transformer.Resistance_Test.Test_Setting && testTemplatesReportSettings.Test_Setting;
                                    testTemplatesReportSettings.Wiring = ReportForm.Current_Transformer.Resistance_Test.Wiring && testTemplatesReportSettings.Wiring;
                                    testTemplatesReportSettings.Signal_View = ReportForm.Current_Transformer.Resistance_Test.Signal_View && testTemplatesReportSettings.Signal_View;
                                    testTemplatesReportSettings.Assessment = ReportForm.Current_Transformer.Resistance_Test.Assessment && testTemplatesReportSettings.Assessment;
                                    testTemplatesReportSettings.Cursor_Data = ReportForm.Current_Transformer.Resistance_Test.Cursor_Data && testTemplatesReportSettings.Cursor_Data;
                                    break;
                                }
                            // The voltage and current variants of ratio and polarity each have
                            // their own ReportForm section, unlike the two resistance variants
                            // above.
                            case CTTestTypes.RatioAndPolarity_WithVoltage:
                                {
                                    testTemplatesReportSettings.Test_Setting = ReportForm.Current_Transformer.Ratio_and_Polarity_Test_With_Voltage_.Test_Setting && testTemplatesReportSettings.Test_Setting;
                                    testTemplatesReportSettings.Wiring = ReportForm.Current_Transformer.Ratio_and_Polarity_Test_With_Voltage_.Wiring && testTemplatesReportSettings.Wiring;
                                    testTemplatesReportSettings.Signal_View = ReportForm.Current_Transformer.Ratio_and_Polarity_Test_With_Voltage_.Signal_View && testTemplatesReportSettings.Signal_View;
                                    testTemplatesReportSettings.Assessment = ReportForm.Current_Transformer.Ratio_and_Polarity_Test_With_Voltage_.Assessment && testTemplatesReportSettings.Assessment;
                                    testTemplatesReportSettings.Cursor_Data = ReportForm.Current_Transformer.Ratio_and_Polarity_Test_With_Voltage_.Cursor_Data && testTemplatesReportSettings.Cursor_Data;
                                    break;
                                }
                            case CTTestTypes.RatioAndPolarity_WithCurrent:
                                {
                                    testTemplatesReportSettings.Test_Setting = ReportForm.Current_Transformer.Ratio_and_Polarity_Test_With_Current_.Test_Setting && testTemplatesReportSettings.Test_Setting;
                                    testTemplatesReportSettings.Wiring = ReportForm.Current_Transformer.Ratio_and_Polarity_Test_With_Current_.Wiring && testTemplatesReportSettings.Wiring;
                                    testTemplatesReportSettings.Signal_View = ReportForm.Current_Transformer.Ratio_and_Polarity_Test_With_Current_.Signal_View && testTemplatesReportSettings.Signal_View;
                                    testTemplatesReportSettings.Assessment = ReportForm.Current_Transformer.Ratio_and_Polarity_Test_With_Current_.Assessment && testTemplatesReportSettings.Assessment;
                                    testTemplatesReportSettings.Cursor_Data = ReportForm.Current_Transformer.Ratio_and_Polarity_Test_With_Current_.Cursor_Data && testTemplatesReportSettings.Cursor_Data;
                                    break;
                                }
                            // Only SecondaryBurden_WithCurrent has a case. Any other parsed
                            // CTTestTypes member matches nothing and leaves the clone unchanged.
                            case CTTestTypes.SecondaryBurden_WithCurrent:
                                {
                                    testTemplatesReportSettings.Test_Setting = ReportForm.Current_Transformer.Secondary_Burden.Test_Setting && testTemplatesReportSettings.Test_Setting;
                                    testTemplatesReportSettings.Wiring = ReportForm.Current_Transformer.Secondary_Burden.Wiring && testTemplatesReportSettings.Wiring;
                                    testTemplatesReportSettings.Signal_View = ReportForm.Current_Transformer.Secondary_Burden.Signal_View && testTemplatesReportSettings.Signal_View;
                                    testTemplatesReportSettings.Assessment = ReportForm.Current_Transformer.Secondary_Burden.Assessment && testTemplatesReportSettings.Assessment;
                                    testTemplatesReportSettings.Cursor_Data = ReportForm.Current_Transformer.Secondary_Burden.Cursor_Data && testTemplatesReportSettings.Cursor_Data;
                                    break;
                                }
                        }
                        break;
                    }
                case TestTemplateTypes.CVTTest:
                    {
                        switch ((CVTTestTypes)Enum.Parse(typeof(CVTTestTypes), testType))
                        {
                            // These four CVT test types all read the Ratio_and_Polarity_Test
                            // section, so one ReportForm toggle controls the report sections for
                            // ratio, LMU ratio, continuity and burden tests alike.
                            case CVTTestTypes.Ratio_and_Polarity:
                            case CVTTestTypes.Ratio_and_Polarity_Test_with_LMU:
                            case CVTTestTypes.Continuity_Check:
                            case CVTTestTypes.SecondaryBurden:
                                {
                                    testTemplatesReportSettings.Test_Setting = ReportForm.Capacitor_Voltage_Transformer.Ratio_and_Polarity_Test.Test_Setting && testTemplatesReportSettings.Test_Setting;
                                    testTemplatesReportSettings.Wiring = ReportForm.Capacitor_Voltage_Transformer.Ratio_and_Polarity_Test.Wiring && testTemplatesReportSettings.Wiring;
                                    testTemplatesReportSettings.Signal_View = ReportForm.Capacitor_Voltage_Transformer.Ratio_and_Polarity_Test.Signal_View && testTemplatesReportSettings.Signal_View;
                                    testTemplatesReportSettings.Assessment = ReportForm.Capacitor_Voltage_Transformer.Ratio_and_Polarity_Test.Assessment && testTemplatesReportSettings.Assessment;
                                    testTemplatesReportSettings.Cursor_Data = ReportForm.Capacitor_Voltage_Transformer.Ratio_and_Polarity_Test.Cursor_Data && testTemplatesReportSettings.Cursor_Data;
                                    break;
                                }
                        }
                        break;
                    }
                case TestTemplateTypes.TransformerTest:
                    {
                        // Parsing against TransformerTestTypes means a name valid only in another
                        // family, for example "Continuity_Check", throws here.
                        switch ((TransformerTestTypes)Enum.Parse(typeof(TransformerTestTypes), testType))
                        {
                            case TransformerTestTypes.WindingResistance:
                                {
                                    testTemplatesReportSettings.Test_Setting = ReportForm.Transformer.Winding_Resistance_Test.Test_Setting && testTemplatesReportSettings.Test_Setting;
                                    testTemplatesReportSettings.Wiring = ReportForm.Transformer.Winding_Resistance_Test.Wiring && testTemplatesReportSettings.Wiring;
                                    testTemplatesReportSettings.Signal_View = ReportForm.Transformer.Winding_Resistance_Test.Signal_View && testTemplatesReportSettings.Signal_View;
                                    testTemplatesReportSettings.Assessment = ReportForm.Transformer.Winding_Resistance_Test.Assessment && testTemplatesReportSettings.Assessment;
                                    testTemplatesReportSettings.Cursor_Data = ReportForm.Transformer.Winding_Resistance_Test.Cursor_Data && testTemplatesReportSettings.Cursor_Data;
                                    break;
                                }
                            case TransformerTestTypes.TurnsRatioAndVectorGroup:
                                {
                                    testTemplatesReportSettings.Test_Setting = ReportForm.Transformer.Turns_Ratio_and_Vector_Group_Test.Test_Setting && testTemplatesReportSettings.Test_Setting;
                                    testTemplatesReportSettings.Wiring = ReportForm.Transformer.Turns_Ratio_and_Vector_Group_Test.Wiring && testTemplatesReportSettings.Wiring;
                                    testTemplatesReportSettings.Signal_View = ReportForm.Transformer.Turns_Ratio_and_Vector_Group_Test.Signal_View && testTemplatesReportSettings.Signal_View;
                                    testTemplatesReportSettings.Assessment = ReportForm.Transformer.Turns_Ratio_and_Vector_Group_Test.Assessment && testTemplatesReportSettings.Assessment;
                                    testTemplatesReportSettings.Cursor_Data = ReportForm.Transformer.Turns_Ratio_and_Vector_Group_Test.Cursor_Data && testTemplatesReportSettings.Cursor_Data;
                                    break;
                                }
                            case TransformerTestTypes.MagneticBalance:
                                {
                                    testTemplatesReportSettings.Test_Setting = ReportForm.Transformer.Magnetic_Balance.Test_Setting && testTemplatesReportSettings.Test_Setting;
                                    testTemplatesReportSettings.Wiring = ReportForm.Transformer.Magnetic_Balance.Wiring && testTemplatesReportSettings.Wiring;
                                    testTemplatesReportSettings.Signal_View = ReportForm.Transformer.Magnetic_Balance.Signal_View && testTemplatesReportSettings.Signal_View;
                                    testTemplatesReportSettings.Assessment = ReportForm.Transformer.Magnetic_Balance.Assessment && testTemplatesReportSettings.Assessment;
                                    testTemplatesReportSettings.Cursor_Data = ReportForm.Transformer.Magnetic_Balance.Cursor_Data && testTemplatesReportSettings.Cursor_Data;
                                    break;
                                }
                            // UkPercent takes its flags from the section named Leakage_Reactance
                            // rather than from a section named after the enum member.
                            case TransformerTestTypes.UkPercent:
                                {
                                    testTemplatesReportSettings.Test_Setting = ReportForm.Transformer.Leakage_Reactance.Test_Setting && testTemplatesReportSettings.Test_Setting;
                                    testTemplatesReportSettings.Wiring = ReportForm.Transformer.Leakage_Reactance.Wiring && testTemplatesReportSettings.Wiring;
                                    testTemplatesReportSettings.Signal_View = ReportForm.Transformer.Leakage_Reactance.Signal_View && testTemplatesReportSettings.Signal_View;
                                    testTemplatesReportSettings.Assessment = ReportForm.Transformer.Leakage_Reactance.Assessment && testTemplatesReportSettings.Assessment;
                                    testTemplatesReportSettings.Cursor_Data = ReportForm.Transformer.Leakage_Reactance.Cursor_Data && testTemplatesReportSettings.Cursor_Data;
                                    break;
                                }
                            case TransformerTestTypes.Demagnetize:
                                {
                                    testTemplatesReportSettings.Test_Setting = ReportForm.Transformer.Demagnetize.Test_Setting && testTemplatesReportSettings.Test_Setting;
                                    testTemplatesReportSettings.Wiring = ReportForm.Transformer.Demagnetize.Wiring && testTemplatesReportSettings.Wiring;
                                    testTemplatesReportSettings.Signal_View = ReportForm.Transformer.Demagnetize.Signal_View && testTemplatesReportSettings.Signal_View;
                                    testTemplatesReportSettings.Assessment = ReportForm.Transformer.Demagnetize.Assessment && testTemplatesReportSettings.Assessment;
                                    testTemplatesReportSettings.Cursor_Data = ReportForm.Transformer.Demagnetize.Cursor_Data && testTemplatesReportSettings.Cursor_Data;
                                    break;
                                }
                            // TapChanger has no ReportForm section applied and returns its flags
                            // as given. ContinuityTapChanger, just below, does read the
                            // Continuity_TapChanger section.
                            case TransformerTestTypes.TapChanger:
                                {
                                    break;
                                }
                            case TransformerTestTypes.ContinuityTapChanger:
                                {
                                    testTemplatesReportSettings.Test_Setting = ReportForm.Transformer.Continuity_TapChanger.Test_Setting && testTemplatesReportSettings.Test_Setting;
                                    testTemplatesReportSettings.Wiring = ReportForm.Transformer.Continuity_TapChanger.Wiring && testTemplatesReportSettings.Wiring;
                                    testTemplatesReportSettings.Signal_View = ReportForm.Transformer.Continuity_TapChanger.Signal_View && testTemplatesReportSettings.Signal_View;
                                    testTemplatesReportSettings.Assessment = ReportForm.Transformer.Continuity_TapChanger.Assessment && testTemplatesReportSettings.Assessment;
                                    testTemplatesReportSettings.Cursor_Data = ReportForm.Transformer.Continuity_TapChanger.Cursor_Data && testTemplatesReportSettings.Cursor_Data;
                                    break;
                                }
                            case TransformerTestTypes.VectorGroupCheck:
                                {
                                    testTemplatesReportSettings.Test_Setting = ReportForm.Transformer.Vector_Group_Check.Test_Setting && testTemplatesReportSettings.Test_Setting;
                                    testTemplatesReportSettings.Wiring = ReportForm.Transformer.Vector_Group_Check.Wiring && testTemplatesReportSettings.Wiring;
                                    testTemplatesReportSettings.Signal_View = ReportForm.Transformer.Vector_Group_Check.Signal_View && testTemplatesReportSettings.Signal_View;
                                    testTemplatesReportSettings.Assessment = ReportForm.Transformer.Vector_Group_Check.Assessment && testTemplatesReportSettings.Assessment;
                                    testTemplatesReportSettings.Cursor_Data = ReportForm.Transformer.Vector_Group_Check.Cursor_Data && testTemplatesReportSettings.Cursor_Data;
                                    break;
                                }
                        }
                        break;
                    }
                case TestTemplateTypes.ResistanceTest:
                    {
                        switch ((ResistanceTestTypes)Enum.Parse(typeof(ResistanceTestTypes), testType))
                        {
                            // In the resistance family Continuity_Check leaves the clone
                            // unchanged. The CVT member of the same name is instead masked by
                            // Ratio_and_Polarity_Test.
                            case ResistanceTestTypes.Continuity_Check:
                                {

                                    break;
                                }
                            case ResistanceTestTypes.Resistance:
                                {
                                    testTemplatesReportSettings.Test_Setting = ReportForm.Resistance.Resistance_Test.Test_Setting && testTemplatesReportSettings.Test_Setting;
                                    testTemplatesReportSettings.Wiring = ReportForm.Resistance.Resistance_Test.Wiring && testTemplatesReportSettings.Wiring;
                                    testTemplatesReportSettings.Signal_View = ReportForm.Resistance.Resistance_Test.Signal_View && testTemplatesReportSettings.Signal_View;
                                    testTemplatesReportSettings.Assessment = ReportForm.Resistance.Resistance_Test.Assessment && testTemplatesReportSettings.Assessment;
                                    testTemplatesReportSettings.Cursor_Data = ReportForm.Resistance.Resistance_Test.Cursor_Data && testTemplatesReportSettings.Cursor_Data;
                                    break;
                                }
                        }
                        break;
                    }
                case TestTemplateTypes.RTDTest:
                    {
                        switch ((RTDTestTypes)Enum.Parse(typeof(RTDTestTypes), testType))
                        {
                            // The Instrument test type applies no ReportForm section. Only RTD
                            // reads ReportForm.RTD.RTD_Test.
                            case RTDTestTypes.Instrument:
                                {
                                    break;
                                }
                            case RTDTestTypes.RTD:
                                {
                                    testTemplatesReportSettings.Test_Setting = ReportForm.RTD.RTD_Test.Test_Setting && testTemplatesReportSettings.Test_Setting;
                                    testTemplatesReportSettings.Wiring = ReportForm.RTD.RTD_Test.Wiring && testTemplatesReportSettings.Wiring;
                                    testTemplatesReportSettings.Signal_View = ReportForm.RTD.RTD_Test.Signal_View && testTemplatesReportSettings.Signal_View;
                                    testTemplatesReportSettings.Assessment = ReportForm.RTD.RTD_Test.Assessment && testTemplatesReportSettings.Assessment;
                                    testTemplatesReportSettings.Cursor_Data = ReportForm.RTD.RTD_Test.Cursor_Data && testTemplatesReportSettings.Cursor_Data;
                                    break;
                                }
                        }
                        break;
                    }

            }



            // The result is the clone, masked or not, and is never the reportSettings instance
            // that was passed in.
            return testTemplatesReportSettings;
        }

        /// <summary>
        /// Circuit-breaker timing overload. It does not consult TestTemplate.TemplateType and
        /// always masks against ReportForm.Circuit_Breaker.Timing_Test. It also masks a Sequence
        /// flag that the general overload does not have.
        /// </summary>
        private CBTimingReportSettings GetReportSetting(CBTimingReportSettings reportSettings)
        {
            // Writes go to the clone, so the caller's reportSettings object is not assigned by
            // this method.
            CBTimingReportSettings cbTimingReportSettings = (CBTimingReportSettings)reportSettings.Clone();

            cbTimingReportSettings.Test_Setting = ReportForm.Circuit_Breaker.Timing_Test.Test_Setting && cbTimingReportSettings.Test_Setting;
            cbTimingReportSettings.Wiring = ReportForm.Circuit_Breaker.Timing_Test.Wiring && cbTimingReportSettings.Wiring;
            cbTimingReportSettings.Signal_View = ReportForm.Circuit_Breaker.Timing_Test.Signal_View && cbTimingReportSettings.Signal_View;
            cbTimingReportSettings.Assessment = ReportForm.Circuit_Breaker.Timing_Test.Assessment && cbTimingReportSettings.Assessment;
            // Sequence is masked the same way as the other flags: it stays true only if both
            // Timing_Test.Sequence and the incoming Sequence are true.
            cbTimingReportSettings.Sequence = ReportForm.Circuit_Breaker.Timing_Test.Sequence && cbTimingReportSettings.Sequence;
            cbTimingReportSettings.Cursor_Data = ReportForm.Circuit_Breaker.Timing_Test.Cursor_Data && cbTimingReportSettings.Cursor_Data;
            return cbTimingReportSettings;
        }

        /// <summary>
        /// UV voltage overload. It always masks against ReportForm.UV_Voltage regardless of
        /// template type and covers seven flags, including Test_Plan, Table_View and Detail_View,
        /// which the other overloads do not set. It has no Wiring flag.
        /// </summary>
        private UV_VoltageReportSettings GetReportSetting(UV_VoltageReportSettings reportSettings)
        {
            // All seven assignments below target this clone.
            UV_VoltageReportSettings uvVoltageReportSettings = (UV_VoltageReportSettings)reportSettings.Clone();

            uvVoltageReportSettings.Test_Setting = ReportForm.UV_Voltage.Test_Setting && uvVoltageReportSettings.Test_Setting;
            uvVoltageReportSettings.Test_Plan = ReportForm.UV_Voltage.Test_Plan && uvVoltageReportSettings.Test_Plan;
            uvVoltageReportSettings.Table_View = ReportForm.UV_Voltage.Table_View && uvVoltageReportSettings.Table_View;
            uvVoltageReportSettings.Detail_View = ReportForm.UV_Voltage.Detail_View && uvVoltageReportSettings.Detail_View;
            uvVoltageReportSettings.Signal_View = ReportForm.UV_Voltage.Signal_View && uvVoltageReportSettings.Signal_View;
            uvVoltageReportSettings.Assessment = ReportForm.UV_Voltage.Assessment && uvVoltageReportSettings.Assessment;
            uvVoltageReportSettings.Cursor_Data = ReportForm.UV_Voltage.Cursor_Data && uvVoltageReportSettings.Cursor_Data;
            return uvVoltageReportSettings;
        }

        /// <summary>
        /// Excitation overload. It masks only when the current template is CTTest or CVTTest; for
        /// any other template type the clone is returned with its flags as given.
        /// </summary>
        private ExitationReportSettings GetReportSetting(ExitationReportSettings reportSettings)
        {


            // The clone is made before the template check, so even the unmasked path returns a new
            // object from Clone and not reportSettings.
            ExitationReportSettings exitationReportSettings = (ExitationReportSettings)reportSettings.Clone();

            // Both template families share the Excitation_TestClass shape, so one block of
            // assignments serves either source.
            if (TestTemplate.TemplateType == TestTemplateTypes.CTTest || TestTemplate.TemplateType == TestTemplateTypes.CVTTest)
            {
                // Selects the excitation section: Current_Transformer.Excitation_Test for CTTest,
                // otherwise Capacitor_Voltage_Transformer.Excitation_Test. The condition above
                // guarantees that "otherwise" can only mean CVTTest here.
                QuareLia.DataManager.SequencerReport.Excitation_TestClass excitation = TestTemplate.TemplateType == TestTemplateTypes.CTTest ? ReportForm.Current_Transformer.Excitation_Test : ReportForm.Capacitor_Voltage_Transformer.Excitation_Test;
                exitationReportSettings.Test_Setting = excitation.Test_Setting && exitationReportSettings.Test_Setting;
                exitationReportSettings.Wiring = excitation.Wiring && exitationReportSettings.Wiring;
                exitationReportSettings.Signal_View = excitation.Signal_View && exitationReportSettings.Signal_View;
                exitationReportSettings.Assessment = excitation.Assessment && exitationReportSettings.Assessment;
                // The ReportForm flag Table_Of_Point feeds the settings property TableOfPoint; the
                // two names differ but refer to the same section.
                exitationReportSettings.TableOfPoint = excitation.Table_Of_Point && exitationReportSettings.TableOfPoint;
                // Lissajous is masked only in this overload; no other GetReportSetting variant
                // touches it.
                exitationReportSettings.Lissajous = excitation.Lissajous && exitationReportSettings.Lissajous;
            }

            return exitationReportSettings;
        }
        #endregion GetReportSetting

        #region InstrumentReport
        /// <summary>
        /// Builds a test-object report element for testType and appends it to the matching
        /// TestObjects list in TestTemplateReport. The element is always built and given a
        /// priority. For template types with no case below, nothing is added, but the RA_ fields
        /// are still reset.
        /// </summary>
        public void AddToReportInstrument_TestObject(TestTemplateTypes testType)
        {

            // For most types the element comes from a family-specific AddToReport..._TestObjects
            // helper. For OC_QuickTest it is a fresh element with only InsertDateTime set, because
            // GetReportInstrument_TestObject has no case for that type.
            TestObjectReportElement tstObj = GetReportInstrument_TestObject(testType);
            // Sets the priority one above the current maximum, so the new element ranks above
            // every existing one. For example, a MaxPriority of 4 gives this element 5.
            // MaxPriority is read before the element is added to any list.
            tstObj.Priority = TestTemplateReport.MaxPriority + 1;

            // RA_inputData is created only when null. An existing list keeps its contents; only
            // the four counters below are zeroed.
            if (RA_inputData == null)
                RA_inputData = new List<List<string>>();
            // All four RA_ counters are reset on every call, before the type switch, so this reset
            // also happens for types that are not added to the report.
            RA_counter1 = 0;
            RA_counter2 = 0;
            RA_counter3 = 0;
            RA_counter4 = 0;

            // The element goes into exactly one per-family list. The choice depends only on the
            // testType argument, not on TestTemplate.TemplateType.
            switch (testType)
            {
                case TestTemplateTypes.CBTest:
                    {
                        TestTemplateReport.CBtest.TestObjects.Add(tstObj);
                        break;
                    }
                case TestTemplateTypes.CTTest:
                    {
                        TestTemplateReport.CTtest.TestObjects.Add(tstObj);
                        break;
                    }
                case TestTemplateTypes.TransformerTest:
                    {
                        TestTemplateReport.TransTest.TestObjects.Add(tstObj);
                        break;
                    }
                case TestTemplateTypes.CVTTest:
                    {
                        TestTemplateReport.CVTTest.TestObjects.Add(tstObj);
                        break;
                    }
                case TestTemplateTypes.ResistanceTest:
                    {
                        TestTemplateReport.ResistanceTest.TestObjects.Add(tstObj);
                        break;
                    }
                case TestTemplateTypes.RTDTest:
                    {
                        TestTemplateReport.RTDTest.TestObjects.Add(tstObj);
                        break;
                    }
                // OC_QuickTest is added here even though GetReportInstrument_TestObject builds no
                // type-specific content for it, so the entry carries only the defaults and the
                // InsertDateTime of a new TestObjectReportElement.
                case TestTemplateTypes.OC_QuickTest:
                    {
                        TestTemplateReport.OC_QuickTest.TestObjects.Add(tstObj);
                        break;
                    }
                case TestTemplateTypes.UO_VoltageTest:
                    {
                        TestTemplateReport.UO_Test.TestObjects.Add(tstObj);
                        break;
                    }
                // Any other template type leaves every TestObjects list unchanged. The element
                // built above is simply dropped.
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns a report element for testType by dispatching to one helper per template family.
        /// Types without a case, including OC_QuickTest, get a bare element stamped with the
        /// current local time.
        /// </summary>
        private TestObjectReportElement GetReportInstrument_TestObject(TestTemplateTypes testType)
        {
            // This instance survives only on the default path. Every case below replaces it with
            // the helper's element, so the InsertDateTime set here is discarded for those types.
            TestObjectReportElement reportElement = new TestObjectReportElement();
            // DateTime.Now is local time, not UTC.
            reportElement.InsertDateTime = DateTime.Now;
            switch (testType)
            {
                case TestTemplateTypes.CBTest:
                    {
                        // The helper's returned element becomes the result. Any timestamp on it is
                        // whatever the helper set, not the one assigned above.
                        reportElement = AddToReportCBTest_TestObjects();
                        break;
                    }
                case TestTemplateTypes.CTTest:
                    {
                        reportElement = AddToReportCTTest_TestObjects();
                        break;
                    }
                case TestTemplateTypes.TransformerTest:
                    {
                        reportElement = AddToReportTransformerTest_TestObjects();
                        break;
                    }
                case TestTemplateTypes.CVTTest:
                    {
                        reportElement = AddToReportCVTTest_TestObjects();
                        break;
                    }
                case TestTemplateTypes.ResistanceTest:
                    {
                        // ResistanceTest is built by AddToReportCableTest_TestObjects. There is no
                        // helper named after the resistance family.
                        reportElement = AddToReportCableTest_TestObjects();
                        break;
                    }
                case TestTemplateTypes.RTDTest:
                    {
                        reportElement = AddToReportRTDTest_TestObjects();
                        break;
                    }
                case TestTemplateTypes.UO_VoltageTest:
                    {
                        // UO_VoltageTest has a builder here, and AddToReportInstrument_TestObject
                        // files its result under TestTemplateReport.UO_Test.
                        reportElement = AddToReportUOVoltageTest_TestObjects();
                        break;
                    }
                // Unmatched types keep the element created at the top of the method, so the result
                // is never null from this method itself.
                default:
                    break;
            }
            // The caller, AddToReportInstrument_TestObject, sets Priority on this result
            // immediately.
            return reportElement;
        }
        #endregion
        #endregion
    }
}
