/*
 * Builds one CVT test into the sequencer by setting up the tester hardware, the signal view and
 * the test frames for the test type the template selects: ratio and polarity, UK, resistance,
 * excitation or secondary burden. InsertCVTTest first clears existing frames and tables. A switch
 * then sets the voltage or current output range, the device VMax or IMax limit, and binary input
 * ranges taken from an expected voltage worked out from template values, unless the test's
 * DontChangeHardwareSettings flag keeps the current hardware setup. Each case then shapes the
 * diagrams and RMS settings, and either adds frames itself or calls an InsertStateCVT method. A
 * shared tail pushes the hardware changes, loads FinalTestInfo and raises a controller change
 * event; the method returns false only when ratio and polarity has no binary input chosen.
 */
using QuareLia;
using QuareLia.DataManager;
using static QuareLia.DataManager.CVTTest;
using static QuareLia.DataManager.CTTest;
using static QuareLia.DataManager.Trigger;
using System;
using QuareLia.ComponentModel;
using LorroVan.General;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController
    {

        #region CVT Test
        /// <summary>
        /// Insert  CVT test method . 
        /// </summary>
        public bool InsertCVTTest()
        {
            // Runs before any case, so every test type builds from the state this call leaves,
            // with no frames or measurement tables from an earlier insertion. Because it runs
            // first, an early false return from the ratio case leaves this cleared state behind
            // rather than the previous test.
            DisposeClearAllFrameAndMeasurmentTablesAndInitVectorViewData();
            // The template's test type picks one of five cases. A value outside them matches no
            // case and goes straight to the shared tail after the switch, so the method still
            // returns true, with only the cleared state and the tail's updates applied.
            switch (TestTemplate.CVTtest.CVTTestType)
            {
                #region CVTTestType.Ratio


                // Ratio and polarity reads the winding row picked by the current selection index
                // and sets a voltage output band from VTest. It maps the chosen binary input onto
                // one contact slot and ranges it from the expected secondary voltage. It then adds
                // a zero-amplitude calibration frame followed by the measuring frame at the test
                // voltage.
                case CVTTestTypes.Ratio_and_Polarity:
                    // Both conditions must hold before the row index is used: at least one
                    // selected row, and CurrentRowIndexOfSelectedInstrumentRows inside the list.
                    // For example, 3 selected rows allow indexes 0 to 2. When either fails, the
                    // whole case is skipped and control reaches the shared tail, which still
                    // returns true.
                    if (this.SelectedInstrumentRows.Count >= 1 && SelectedInstrumentRows.Count > CurrentRowIndexOfSelectedInstrumentRows)
                    {
                        // SelectedInstrumentRows turns the current index into a row number in
                        // dt_Ratio, and that row's colObject cell holds the result object. The as
                        // cast yields null when the cell holds another type, and the later read of
                        // Vsec then throws a NullReferenceException. The value is read before the
                        // hardware check but used only inside the hardware block.
                        var winding = this.TestTemplate.CVTtest.RatioPolarityTest.dt_Ratio.Rows[this.SelectedInstrumentRows[CurrentRowIndexOfSelectedInstrumentRows]][colCVTRatio.colObject.ToString()] as CVT_Ratio_Polarity_Result;

                        // NONE means no binary input was chosen. In that case all setup below is
                        // skipped, a message is shown and the method returns false.
                        if (TestTemplate.CVTtest.RatioPolarityTest._1st_Binary != CVTActiveBinary.NONE)
                        {
                            // When DontChangeHardwareSettings is set, the output type, device
                            // limits and binary contacts stay as they are. Only the signal view
                            // and the two frames below are rebuilt, still from the current
                            // template values.
                            if (!TestTemplate.CVTtest.RatioPolarityTest.DontChangeHardwareSettings)
                            {
                                #region Set HardwareData
                                // Resets the hardware before the band settings, so any contact or
                                // channel not written below keeps its default value rather than
                                // the one left by the previous test.
                                HardwareData.ResetToDefault();

                                // VTest selects the voltage output band and the matching VMax on
                                // the device limits. Up to 150 gives NormalVoltage with 300. Above
                                // 150 up to 300 gives HightVoltage with 600. Above 300 gives
                                // HightVoltage2 with 1000. For VTest = 200, the middle band is
                                // chosen; for VTest = 150 exactly, the first band is chosen
                                // because its test is less than or equal.
                                if (TestTemplate.CVTtest.RatioPolarityTest.VTest.Value <= 150)
                                {
                                    HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.NormalVoltage;
                                    this.XRioData.XRio.Rio.Device.Limits.VMax = 300;
                                }
                                else if (TestTemplate.CVTtest.RatioPolarityTest.VTest.Value > 150 && TestTemplate.CVTtest.RatioPolarityTest.VTest.Value <= 300)
                                {
                                    HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.HightVoltage;
                                    this.XRioData.XRio.Rio.Device.Limits.VMax = 600;
                                }
                                else
                                {
                                    HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.HightVoltage2;
                                    this.XRioData.XRio.Rio.Device.Limits.VMax = 1000;
                                }

                                // The test voltage is driven on the first DTBL voltage channel,
                                // routed to Va1, with ShowActual set so its measured value is
                                // displayed alongside the set value.
                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Va1;
                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV._Va.GetDescription();
                                HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = true;

                                // The expected voltage is the winding's Vsec times √3 times 1.4,
                                // and it picks the contact range below. Up to 4.5 gives the 5 V
                                // contact with threshold 4.5. Above 4.5 up to 30 gives the 30 V
                                // contact with threshold 30. Above 30 gives the 300 V contact with
                                // threshold 188. For Vsec = 10, 10 × 1.732 × 1.4 ≈ 24.2, so the 30
                                // V range is used; Vsec = 100 gives ≈ 242.5 and the 300 V range.
                                double expectedVoltage = winding.Vsec.Value * Math.Sqrt(3) * 1.4;

                                // Each CVTActiveBinary value selects a fixed slot in
                                // ContactDataList: CL1 to 0, CL2 to 1, CL3 to 2, CL4 to 3, DA1 to
                                // 4, DA2 to 5, DA3 to 6, DA4 to 7 and Ftarget to 9. The chosen
                                // slot is aimed at Binri, labelled with its description, set not
                                // reversed and shown with no limit. All these if blocks test the
                                // same value, so at most one of them matches.
                                if (TestTemplate.CVTtest.RatioPolarityTest._1st_Binary == CVTActiveBinary.CL1)
                                {
                                    this.HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Binri;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.Binri.GetDescription();
                                    this.HardwareData.BinaryInputConfig.ContactDataList[0].IsReverse = false;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.NoLimit;

                                    // For CL1, only slot 0 receives a range, and every other slot
                                    // keeps the value ResetToDefault gave it. ShowResult is
                                    // cleared in every range, so the contact is not reported as a
                                    // result.
                                    if (expectedVoltage <= 4.5)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Contact_5v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 4.5;
                                    }
                                    else if (expectedVoltage > 4.5 && expectedVoltage <= 30)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Contact_30v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 30;
                                    }
                                    else
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Contact_300v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 188;
                                    }
                                }

                                // CL2 mirrors CL1 on slot 1, with the same three ranges and
                                // thresholds, and leaves slot 0 as the reset left it.
                                if (TestTemplate.CVTtest.RatioPolarityTest._1st_Binary == CVTActiveBinary.CL2)
                                {
                                    this.HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.Binri;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[1].Label = BinaryInputContactTargets.Binri.GetDescription();
                                    this.HardwareData.BinaryInputConfig.ContactDataList[1].IsReverse = false;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[1].ShowActualBinaryType = BinaryInputActualType.NoLimit;

                                    if (expectedVoltage <= 4.5)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.Contact_5v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[1].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[1].Threshold = 4.5;
                                    }
                                    else if (expectedVoltage > 4.5 && expectedVoltage <= 30)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.Contact_30v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[1].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[1].Threshold = 30;
                                    }
                                    else
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.Contact_300v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[1].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[1].Threshold = 188;
                                    }
                                }

                                // CL3 aims slot 2 at Binri. The range block below then writes the
                                // same type and threshold to both slot 2 and slot 3, so this pair
                                // shares one range whichever member is active. Slot 3's target and
                                // label are not changed here.
                                if (TestTemplate.CVTtest.RatioPolarityTest._1st_Binary == CVTActiveBinary.CL3)
                                {
                                    this.HardwareData.BinaryInputConfig.ContactDataList[2].Target = BinaryInputContactTargets.Binri;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[2].Label = BinaryInputContactTargets.Binri.GetDescription();
                                    this.HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Contact_5v;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[2].ShowResult = false;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[2].Threshold = 4.5;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[2].IsReverse = false;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[2].ShowActualBinaryType = BinaryInputActualType.NoLimit;

                                    if (expectedVoltage <= 4.5)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Contact_5v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].Threshold = 4.5;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].Type = BinaryInputContactTypes.Contact_5v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].Threshold = 4.5;
                                    }
                                    else if (expectedVoltage > 4.5 && expectedVoltage <= 30)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Contact_30v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].Threshold = 30;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].Type = BinaryInputContactTypes.Contact_30v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].Threshold = 30;
                                    }
                                    else
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Contact_300v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].Threshold = 188;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].Type = BinaryInputContactTypes.Contact_300v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].Threshold = 188;
                                    }
                                }

                                // CL4 aims slot 3 at Binri and, like CL3, writes one range to both
                                // slots 2 and 3. The 5 V values set first are replaced by
                                // whichever branch of the range block matches.
                                if (TestTemplate.CVTtest.RatioPolarityTest._1st_Binary == CVTActiveBinary.CL4)
                                {
                                    this.HardwareData.BinaryInputConfig.ContactDataList[3].Target = BinaryInputContactTargets.Binri;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[3].Label = BinaryInputContactTargets.Binri.GetDescription();
                                    this.HardwareData.BinaryInputConfig.ContactDataList[3].Type = BinaryInputContactTypes.Contact_5v;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[3].ShowResult = false;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[3].Threshold = 4.5;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[3].IsReverse = false;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[3].ShowActualBinaryType = BinaryInputActualType.NoLimit;

                                    if (expectedVoltage <= 4.5)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Contact_5v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].Threshold = 4.5;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].Type = BinaryInputContactTypes.Contact_5v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].Threshold = 4.5;
                                    }
                                    else if (expectedVoltage > 4.5 && expectedVoltage <= 30)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Contact_30v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].Threshold = 30;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].Type = BinaryInputContactTypes.Contact_30v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].Threshold = 30;
                                    }
                                    else
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.Contact_300v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[2].Threshold = 188;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].Type = BinaryInputContactTypes.Contact_300v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[3].Threshold = 188;
                                    }
                                }

                                // DA1 and DA2 form the slot pair 4 and 5, and DA3 and DA4 form the
                                // pair 6 and 7. The active member becomes the Binri target, and
                                // both members of its pair receive the range chosen from
                                // expectedVoltage. For an expected 2.4 V, both slots get the 5 V
                                // contact with threshold 4.5.
                                if (TestTemplate.CVTtest.RatioPolarityTest._1st_Binary == CVTActiveBinary.DA1)
                                {
                                    this.HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.Binri;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[4].Label = BinaryInputContactTargets.Binri.GetDescription();
                                    this.HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Contact_5v;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 4.5;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[4].IsReverse = false;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinaryType = BinaryInputActualType.NoLimit;

                                    if (expectedVoltage <= 4.5)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Contact_5v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 4.5;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Contact_5v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].Threshold = 4.5;
                                    }
                                    else if (expectedVoltage > 4.5 && expectedVoltage <= 30)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Contact_30v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 30;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Contact_30v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].Threshold = 30;
                                    }
                                    else
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Contact_300v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 188;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Contact_300v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].Threshold = 188;
                                    }
                                }

                                // DA2 aims slot 5 at Binri and applies the shared range to slots 4
                                // and 5, as DA1 does.
                                if (TestTemplate.CVTtest.RatioPolarityTest._1st_Binary == CVTActiveBinary.DA2)
                                {
                                    this.HardwareData.BinaryInputConfig.ContactDataList[5].Target = BinaryInputContactTargets.Binri;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[5].Label = BinaryInputContactTargets.Binri.GetDescription();
                                    this.HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Contact_5v;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[5].ShowResult = false;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[5].Threshold = 4.5;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[5].IsReverse = false;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[5].ShowActualBinaryType = BinaryInputActualType.NoLimit;

                                    if (expectedVoltage <= 4.5)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Contact_5v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 4.5;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Contact_5v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].Threshold = 4.5;
                                    }
                                    else if (expectedVoltage > 4.5 && expectedVoltage <= 30)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Contact_30v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 30;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Contact_30v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].Threshold = 30;
                                    }
                                    else
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.Contact_300v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 188;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].Type = BinaryInputContactTypes.Contact_300v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[5].Threshold = 188;
                                    }
                                }

                                // DA3 aims slot 6 at Binri and ranges slots 6 and 7 together with
                                // the same three bands.
                                if (TestTemplate.CVTtest.RatioPolarityTest._1st_Binary == CVTActiveBinary.DA3)
                                {
                                    this.HardwareData.BinaryInputConfig.ContactDataList[6].Target = BinaryInputContactTargets.Binri;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[6].Label = BinaryInputContactTargets.Binri.GetDescription();
                                    this.HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Contact_5v;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[6].ShowResult = false;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[6].Threshold = 4.5;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[6].IsReverse = false;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[6].ShowActualBinaryType = BinaryInputActualType.NoLimit;

                                    if (expectedVoltage <= 4.5)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Contact_5v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].Threshold = 4.5;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].Type = BinaryInputContactTypes.Contact_5v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].Threshold = 4.5;
                                    }
                                    else if (expectedVoltage > 4.5 && expectedVoltage <= 30)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Contact_30v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].Threshold = 30;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].Type = BinaryInputContactTypes.Contact_30v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].Threshold = 30;
                                    }
                                    else
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Contact_300v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].Threshold = 188;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].Type = BinaryInputContactTypes.Contact_300v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].Threshold = 188;
                                    }
                                }

                                // DA4 aims slot 7 at Binri and ranges slots 6 and 7 together,
                                // matching DA3.
                                if (TestTemplate.CVTtest.RatioPolarityTest._1st_Binary == CVTActiveBinary.DA4)
                                {
                                    this.HardwareData.BinaryInputConfig.ContactDataList[7].Target = BinaryInputContactTargets.Binri;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[7].Label = BinaryInputContactTargets.Binri.GetDescription();
                                    this.HardwareData.BinaryInputConfig.ContactDataList[7].Type = BinaryInputContactTypes.Contact_5v;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[7].ShowResult = false;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[7].Threshold = 4.5;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[7].IsReverse = false;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[7].ShowActualBinaryType = BinaryInputActualType.NoLimit;

                                    if (expectedVoltage <= 4.5)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Contact_5v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].Threshold = 4.5;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].Type = BinaryInputContactTypes.Contact_5v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].Threshold = 4.5;
                                    }
                                    else if (expectedVoltage > 4.5 && expectedVoltage <= 30)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Contact_30v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].Threshold = 30;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].Type = BinaryInputContactTypes.Contact_30v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].Threshold = 30;
                                    }
                                    else
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].Type = BinaryInputContactTypes.Contact_300v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[6].Threshold = 188;

                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].Type = BinaryInputContactTypes.Contact_300v;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].ShowResult = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[7].Threshold = 188;
                                    }
                                }

                                // Ftarget uses slot 9 and sets only target, label and display
                                // type. Its contact type and threshold stay as ResetToDefault left
                                // them, and no expected-voltage range is applied.
                                if (TestTemplate.CVTtest.RatioPolarityTest._1st_Binary == CVTActiveBinary.Ftarget)
                                {
                                    this.HardwareData.BinaryInputConfig.ContactDataList[9].Target = BinaryInputContactTargets.Binri;
                                    this.HardwareData.BinaryInputConfig.ContactDataList[9].Label = BinaryInputContactTargets.Binri.GetDescription();
                                    this.HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinaryType = BinaryInputActualType.NoLimit;
                                }

                                if (TestTemplate.CVTtest.RatioPolarityTest._1st_Binary == CVTActiveBinary.NONE)
                                {
                                    for (int i = 0; i < this.HardwareData.BinaryInputConfig.ContactDataList.Count; i++)
                                    {
                                        this.HardwareData.BinaryInputConfig.ContactDataList[i].Target = BinaryInputContactTargets.None;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[i].Label = BinaryInputContactTargets.None.GetDescription();
                                        this.HardwareData.BinaryInputConfig.ContactDataList[i].Type = BinaryInputContactTypes.Contact_none;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[i].Threshold = 20;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[i].IsReverse = false;
                                        this.HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinaryType = BinaryInputActualType.Contact_5;

                                    }
                                }
                                // These steps run after every hardware field above is written, so
                                // the display and channel updates work from the final
                                // configuration. UpdateSoftwareHardwawreChannel comes last, after
                                // the diagram update.
                                this.HardwareData.ShowActualValue = true;
                                this.UpdateShowActualSignalsInDiagrams();
                                HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                                #endregion
                            }

                            #region SignalViewData
                            // ValidationSignalViewData runs before the ZedgraphData lookups. Each
                            // lookup is null-checked, so a diagram missing from the collection is
                            // skipped rather than causing an exception.
                            this.ValidationSignalViewData();
                            #region SignalViewData.ZedgraphData
                            // The ratio view hides DI_dt and shows the Va1 and Binary diagrams.
                            // Their curve styles are not touched here, unlike in the
                            // current-output cases.
                            var graph = SignalViewData.ZedgraphData[SignalViewDiagrams.DI_dt];
                            if (graph != null)
                            {
                                graph.Visibility = false;
                            }

                            graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Va1];
                            if (graph != null)
                            {
                                graph.Visibility = true;
                            }

                            graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Binary];
                            if (graph != null)
                            {
                                graph.Visibility = true;
                            }

                            // The int cast truncates AveragingRMS toward zero, so 2.9 becomes 2.
                            // PeriodForRMS is one period of the test object frequency: 0.02 s at
                            // 50 Hz. A zero frequency gives positive infinity under double
                            // division rather than an exception.
                            SignalViewData.NumberOfPeriod = (int)TestTemplate.CVTtest.TestObject.AveragingRMS.Value;
                            SignalViewData.PeriodForRMS = 1 / TestTemplate.CVTtest.TestObject.Frequency.Value;
                            #endregion

                            // The first frame drives Va1 at amplitude 0 and phase 0 at the test
                            // frequency, is titled "calibration" and ends by timeout after
                            // StateTime. It is added to TestNear before the measuring frame, so it
                            // comes first in the sequence.
                            _Frame CVT_ratio_invert = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                            TestNear.AddFrame(CVT_ratio_invert);
                            InitialFrame(CVT_ratio_invert, "calibration");
                            CVT_ratio_invert.HaveUserHeader = true;
                            CVT_ratio_invert.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                            CVT_ratio_invert.ChangeType(FrameType.Normal);
                            CVT_ratio_invert.FragMain.Va1_Amplitude.Value = 0;
                            CVT_ratio_invert.FragMain.Va1_Phase.Value = 0;
                            CVT_ratio_invert.FragMain.Va1_Frequency.Value = TestTemplate.CVTtest.TestObject.Frequency.Value;
                            CVT_ratio_invert.TriggerSetting.TimeOut.Value = TestTemplate.CVTtest.RatioPolarityTest.StateTime.Value;

                            // The second frame drives Va1 at VTest, with phase 0, the same
                            // frequency and the same StateTime timeout. Its title is the test type
                            // description.
                            _Frame CVT_ratio = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                            TestNear.AddFrame(CVT_ratio);
                            InitialFrame(CVT_ratio, TestTemplate.CVTtest.CVTTestType.GetDescription());
                            CVT_ratio.HaveUserHeader = true;
                            CVT_ratio.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                            CVT_ratio.ChangeType(FrameType.Normal);
                            CVT_ratio.FragMain.Va1_Amplitude.Value = TestTemplate.CVTtest.RatioPolarityTest.VTest.Value;
                            CVT_ratio.FragMain.Va1_Phase.Value = 0;
                            CVT_ratio.FragMain.Va1_Frequency.Value = TestTemplate.CVTtest.TestObject.Frequency.Value;
                            CVT_ratio.TriggerSetting.TimeOut.Value = TestTemplate.CVTtest.RatioPolarityTest.StateTime.Value;

                            #endregion
                        }
                        else
                        {
                            // Returns false without adding frames or running the shared tail. The
                            // clearing call at the top of the method has already run by this
                            // point.
                            this.OnControllerShowMessageBox(new OnControllerShowMessageEventArgs() { Message = "Please choose  analog Input before initiate!" });
                            return false;
                        }
                    }
                    break;
                #endregion

                #region CVTTestType.UK
                // UK sets a 32 A current output on Ia1 with IMax 32, and one 5 V binary contact on
                // slot 0. It shows a red Ia1 curve, a green actual-value line and the Binary
                // diagram, and resets the first signal operation. It adds no frames itself; it
                // calls InsertStateCVTUK once hardware and view are set.
                case CVTTestTypes.UK:
                    if (!this.TestTemplate.CVTtest.UK.DontChangeHardwareSettings)
                    {

                        #region Set HardwareData
                        HardwareData.ResetToDefault();

                        // The current output type and the device IMax are set together at 32, so
                        // the frames built later are checked against the same ceiling the output
                        // range allows.
                        HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Current_32A;
                        this.XRioData.XRio.Rio.Device.Limits.IMax = 32;

                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Ia1;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI._Ia.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = true;

                        // UK uses a fixed 5 V contact with threshold 4.5 on slot 0, with no
                        // expected-voltage calculation as the other cases have. Slot 0 shows its
                        // actual value with no limit.
                        this.HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Binri;
                        this.HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.Binri.GetDescription();
                        this.HardwareData.BinaryInputConfig.ContactDataList[0].IsReverse = false;
                        this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.NoLimit;

                        this.HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Contact_5v;
                        this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                        this.HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 4.5;

                        this.HardwareData.ShowActualValue = true;
                        this.UpdateShowActualSignalsInDiagrams();

                        HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();


                        #endregion
                    }


                    #region SignalViewData
                    this.ValidationSignalViewData();
                    #region SignalViewData.ZedgraphData
                    {
                        // The first curve of Ia1 is drawn with circles, a solid line, width 1 and
                        // red. CurveList[0] is indexed without a count check, so each styled
                        // diagram must already hold at least one curve.
                        var graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Ia1];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                            graph.CurveList[0].symbolType = ZedGraph.SymbolType.Circle;
                            graph.CurveList[0].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            graph.CurveList[0].LineWidth = 1;
                            graph.CurveList[0].color = System.Drawing.Color.Red;
                        }

                        // Index 6 of LineItemAnalogActualValue is the actual-value line styled by
                        // the three current-output cases (UK, Resistance, SecondaryBurden). The
                        // Excitation case, which drives Va1, styles index 0 instead.
                        SignalViewData.LineItemAnalogActualValue[6].symbolType = ZedGraph.SymbolType.Circle;
                        SignalViewData.LineItemAnalogActualValue[6].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        SignalViewData.LineItemAnalogActualValue[6].LineWidth = 1;
                        SignalViewData.LineItemAnalogActualValue[6].color = System.Drawing.Color.Green;
                        SignalViewData.LineItemAnalogActualValue[6].LineVisibility = true;

                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Binary];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                            graph.CurveList[0].symbolType = ZedGraph.SymbolType.Circle;
                            graph.CurveList[0].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            graph.CurveList[0].LineWidth = 1;
                            graph.CurveList[0].color = System.Drawing.Color.Green;
                        }
                    }
                    #endregion

                    // Returns the first operation to neutral: no operation, empty signal names and
                    // unit strings, coefficients 1 and advanced flags off. These are the fields
                    // the Excitation case turns on, such as ALIVOPERATION and the A and V units,
                    // so they are written here explicitly for UK.
                    SignalViewData.NumberOfOperation = 0;
                    SignalViewData.OperationList[0].Signals[0].Operation_Signal = "";
                    SignalViewData.OperationList[0].Signals[1].Operation_Signal = "";
                    SignalViewData.OperationList[0].OperationType = SignalViewOperation.None;
                    SignalViewData.OperationList[0].AdvancedOperation = false;
                    SignalViewData.OperationList[0].Signals[0].AdvancedSignal = false;
                    SignalViewData.OperationList[0].Signals[1].AdvancedSignal = false;
                    SignalViewData.OperationList[0].Signals[0].UnitCoef = "";
                    SignalViewData.OperationList[0].Signals[1].UnitCoef = "";
                    SignalViewData.OperationList[0].Signals[0].Coef = 1;
                    SignalViewData.OperationList[0].Signals[1].Coef = 1;

                    // Plain time-domain view: RMS off, live scroll on, no auto-added time, no
                    // highlighted state and no operation panel. The RMS window still follows the
                    // test object frequency and averaging count.
                    SignalViewData.HighlightCurrentState = false;
                    SignalViewData.ShowOperation = false;
                    SignalViewData.AutoAddTime = 0;
                    SignalViewData.RMS = false;
                    SignalViewData.LiveScroll = true;
                    SignalViewData.OperationList[0].CurrentCorrection = false;
                    SignalViewData.NumberOfPeriod = (int)TestTemplate.CVTtest.TestObject.AveragingRMS.Value;
                    SignalViewData.PeriodForRMS = 1 / TestTemplate.CVTtest.TestObject.Frequency.Value;
                    #endregion
                    // Called only after the hardware and view settings are complete, so the states
                    // it inserts are built against this configuration.
                    this.InsertStateCVTUK();

                    break;
                #endregion

                #region CVTTestType.Resistance
                // Resistance repeats the UK current setup on Ia1 at 32 A. The slot 0 range comes
                // from Rnom × Itest of the selected row, and frame building is handed to
                // InsertStateCVTResistance.
                case CVTTestTypes.Resistance:
                    if (!this.TestTemplate.CVTtest.Resistance.DontChangeHardwareSettings)
                    {
                        #region Set HardwareData
                        HardwareData.ResetToDefault();
                        HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Current_32A;
                        this.XRioData.XRio.Rio.Device.Limits.IMax = 32;

                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Ia1;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI._Ia.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = true;

                        this.HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Binri;
                        this.HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.Binri.GetDescription();
                        this.HardwareData.BinaryInputConfig.ContactDataList[0].IsReverse = false;
                        // Slot 0 uses the Contact_5 display type here, where UK uses NoLimit.
                        this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.Contact_5;

                        // This read uses the selection index with no count check before it.
                        // SelectedInstrumentRows must therefore hold a valid entry at
                        // CurrentRowIndexOfSelectedInstrumentRows whenever hardware settings are
                        // changed. As with the ratio row, a cell of another type leaves resistance
                        // null, and reading Rnom then throws.
                        var resistance = (TestTemplate.CVTtest.Resistance.dt_CVT_Resistance.Rows[this.SelectedInstrumentRows[CurrentRowIndexOfSelectedInstrumentRows]][colCVTResistance.colObject.ToString()] as CVT_Resistance_Result);

                        // The expected voltage is Rnom times Itest. For 0.5 Ω × 10 A = 5 V, which
                        // is above 4.5, the 30 V contact with threshold 30 is used. For 0.2 Ω × 10
                        // A = 2 V, the 5 V contact is used. A zero Rnom or Itest gives 0 and also
                        // the 5 V contact.
                        var expectedVoltage = resistance.Rnom.Value * TestTemplate.CVTtest.Resistance.Itest.Value;
                        if (expectedVoltage <= 4.5)
                        {
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Contact_5v;
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 4.5;
                        }
                        else if (expectedVoltage > 4.5 && expectedVoltage <= 30)
                        {
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Contact_30v;
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 30;
                        }
                        else
                        {
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Contact_300v;
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 188;
                        }

                        this.HardwareData.ShowActualValue = true;
                        this.UpdateShowActualSignalsInDiagrams();

                        HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();

                        #endregion
                    }

                    #region SignalViewData
                    this.ValidationSignalViewData();
                    #region SignalViewData.ZedgraphData
                    {
                        var graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Ia1];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                            graph.CurveList[0].symbolType = ZedGraph.SymbolType.Circle;
                            graph.CurveList[0].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            graph.CurveList[0].LineWidth = 1;
                            graph.CurveList[0].color = System.Drawing.Color.Red;
                        }

                        SignalViewData.LineItemAnalogActualValue[6].symbolType = ZedGraph.SymbolType.Circle;
                        SignalViewData.LineItemAnalogActualValue[6].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        SignalViewData.LineItemAnalogActualValue[6].LineWidth = 1;
                        SignalViewData.LineItemAnalogActualValue[6].color = System.Drawing.Color.Green;
                        SignalViewData.LineItemAnalogActualValue[6].LineVisibility = true;

                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Binary];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                            graph.CurveList[0].symbolType = ZedGraph.SymbolType.Circle;
                            graph.CurveList[0].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            graph.CurveList[0].LineWidth = 1;
                            graph.CurveList[0].color = System.Drawing.Color.Green;
                        }
                    }
                    #endregion

                    SignalViewData.NumberOfOperation = 0;
                    SignalViewData.OperationList[0].Signals[0].Operation_Signal = "";
                    SignalViewData.OperationList[0].Signals[1].Operation_Signal = "";
                    SignalViewData.OperationList[0].OperationType = SignalViewOperation.None;
                    SignalViewData.OperationList[0].AdvancedOperation = false;
                    SignalViewData.OperationList[0].Signals[0].AdvancedSignal = false;
                    SignalViewData.OperationList[0].Signals[1].AdvancedSignal = false;
                    SignalViewData.OperationList[0].Signals[0].UnitCoef = "";
                    SignalViewData.OperationList[0].Signals[1].UnitCoef = "";
                    SignalViewData.OperationList[0].Signals[0].Coef = 1;
                    SignalViewData.OperationList[0].Signals[1].Coef = 1;

                    SignalViewData.HighlightCurrentState = false;
                    SignalViewData.ShowOperation = false;
                    SignalViewData.AutoAddTime = 0;
                    SignalViewData.RMS = false;
                    SignalViewData.LiveScroll = true;
                    SignalViewData.OperationList[0].CurrentCorrection = false;
                    // This case writes NumberOfPeriod but not PeriodForRMS, so PeriodForRMS keeps
                    // the value it had when the method was entered.
                    SignalViewData.NumberOfPeriod = (int)TestTemplate.CVTtest.TestObject.AveragingRMS.Value;
                    #endregion

                    // Resistance frames come from InsertStateCVTResistance, called after the view
                    // and operation reset above.
                    this.InsertStateCVTResistance();
                    break;
                #endregion

                #region CVTTestType.Excitation
                // Excitation drives voltage on Va1, clears every binary contact, and sets up an
                // advanced operation pairing actual current and voltage with knee-point
                // calculation and Lissajous points. It then calls InsertStateCVTExcitation for the
                // frames.
                case CVTTestTypes.Excitation:
                    if (!this.TestTemplate.CVTtest.Excitation.DontChangeHardwareSettings)
                    {
                        #region Set HardwareData

                        HardwareData.ResetToDefault();

                        // Vtest selects the band. Up to 150 gives NormalVoltage with VMax 300, and
                        // both ammeter modes get that same setting. Above 150 up to 300 gives
                        // HightVoltage with VMax 300. Above 300 gives HightVoltage2 with VMax 450.
                        // For Vtest = 400, the last band applies. The final test is an explicit >
                        // 300, so a NaN Vtest matches no branch and the output type stays at its
                        // reset default.
                        if (TestTemplate.CVTtest.Excitation.Vtest.Value <= 150)
                        {
                            if (TestTemplate.CVTtest.Excitation.Ampermeter == CTEXCtMeasurmentModes.Digital)
                            {

                                HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.NormalVoltage;

                                this.XRioData.XRio.Rio.Device.Limits.VMax = 300;

                            }
                            else
                            {
                                HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.NormalVoltage;
                                this.XRioData.XRio.Rio.Device.Limits.VMax = 300;
                            }
                        }
                        else if (TestTemplate.CVTtest.Excitation.Vtest.Value > 150 && TestTemplate.CVTtest.Excitation.Vtest.Value <= 300)
                        {
                            HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.HightVoltage;
                            this.XRioData.XRio.Rio.Device.Limits.VMax = 300;
                        }
                        else if (TestTemplate.CVTtest.Excitation.Vtest.Value > 300)
                        {
                            HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.HightVoltage2;
                            this.XRioData.XRio.Rio.Device.Limits.VMax = 450;
                        }

                        // Va1 is the only voltage channel routed here, with ShowActual on. Its
                        // software-channel target and label are read later to name the operation
                        // signals.
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.Va1;
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV._Va.GetDescription();
                        HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].ShowActual = true;



                        // Every contact is cleared to target None, Contact_none, not reversed,
                        // with display type Contact_5. Threshold is not written, so each slot
                        // keeps the threshold ResetToDefault gave it.
                        for (int i = 0; i < this.HardwareData.BinaryInputConfig.ContactDataList.Count; i++)
                        {
                            this.HardwareData.BinaryInputConfig.ContactDataList[i].Target = BinaryInputContactTargets.None;
                            this.HardwareData.BinaryInputConfig.ContactDataList[i].Label = BinaryInputContactTargets.None.GetDescription();
                            this.HardwareData.BinaryInputConfig.ContactDataList[i].Type = BinaryInputContactTypes.Contact_none;
                            this.HardwareData.BinaryInputConfig.ContactDataList[i].IsReverse = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinaryType = BinaryInputActualType.Contact_5;

                        }
                        this.HardwareData.ShowActualValue = true;
                        this.UpdateShowActualSignalsInDiagrams();
                        HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();

                        #endregion
                    }

                    #region SignalViewData

                    // Validation runs before the cursor times C1, C2 and C3 are zeroed, and before
                    // any diagram lookup.
                    this.ValidationSignalViewData();
                    SignalViewData.C1Time = 0;
                    SignalViewData.C2Time = 0;
                    SignalViewData.C3Time = 0;
                    #region SignalViewData.ZedgraphData

                    {
                        var graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Va1];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                        }

                        SignalViewData.LineItemAnalogActualValue[0].symbolType = ZedGraph.SymbolType.Circle;
                        SignalViewData.LineItemAnalogActualValue[0].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        SignalViewData.LineItemAnalogActualValue[0].LineWidth = 1;
                        SignalViewData.LineItemAnalogActualValue[0].color = System.Drawing.Color.Green;
                        SignalViewData.LineItemAnalogActualValue[0].LineVisibility = true;

                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.DI_dt];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                            graph.CurveList[0].symbolType = ZedGraph.SymbolType.Circle;
                            graph.CurveList[0].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            graph.CurveList[0].LineWidth = 3;
                            graph.CurveList[0].color = System.Drawing.Color.Red;
                        }
                        // Selects the tab at index 1 of the view's tab control, so the view opens
                        // there.
                        SignalViewData.tabControl_SelectedIndex = 1;
                    }
                    #endregion

                    // One operation is active. Both signal names come from ChannelsForSoftware[0],
                    // the channel UpdateSoftwareHardwawreChannel refreshed in the hardware block.
                    // With DontChangeHardwareSettings set, that block is skipped and the names
                    // reflect the channel as it already was. The two names differ only by the
                    // prefixes "Actual Current: " and "Actual: ".
                    SignalViewData.NumberOfOperation = 1;
                    SignalViewData.OperationList[0].Signals[0].Operation_Signal = "Actual Current: " + this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Target.GetDescription() + ": " + this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Label;
                    SignalViewData.OperationList[0].Signals[1].Operation_Signal = "Actual: " + this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Target.GetDescription() + ": " + this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Label;

                    SignalViewData.OperationList[0].OperationType = SignalViewOperation.ALIVOPERATION;
                    SignalViewData.OperationList[0].Signals[0].AdvancedSignal = true;
                    SignalViewData.OperationList[0].Signals[1].AdvancedSignal = true;
                    // Units are A for the first signal and V for the second. The second signal's
                    // Coef is FNom divided by the excitation frequency: 50 / 25 = 2, and equal
                    // frequencies give 1. A zero excitation frequency makes it positive infinity.
                    // The first signal's Coef is not written here.
                    SignalViewData.OperationList[0].Signals[0].UnitCoef = "A";
                    SignalViewData.OperationList[0].Signals[1].UnitCoef = "V";
                    SignalViewData.OperationList[0].Signals[1].Coef = this.XRioData.XRio.Rio.Device.NominalValues.FNom / TestTemplate.CVTtest.Excitation.Frequency.Value;
                    SignalViewData.OperationList[0].AdvancedOperation = true;
                    SignalViewData.OperationList[0].CalculateKneePoint = true;
                    SignalViewData.OperationList[0].ShowPointOfLissajous = true;
                    SignalViewData.OperationList[0].CurrentCorrection = true;
                    // StartVoltage is 40 percent of Vtest, so 200 V gives 80 V. Knee-point
                    // calculation, Lissajous points and current correction are switched on.
                    // AllStateLissajous is off, with StateNoLissajous set to 4.
                    SignalViewData.OperationList[0].StartVoltage = TestTemplate.CVTtest.Excitation.Vtest.Value * 0.4;
                    this.SignalViewData.OperationList[0].AllStateLissajous = false;
                    this.SignalViewData.OperationList[0].StateNoLissajous = 4;

                    SignalViewData.ShowOperation = true;
                    SignalViewData.RMS = true;
                    SignalViewData.LiveScroll = true;
                    SignalViewData.HighlightCurrentState = false;
                    SignalViewData.SnapToSpecialValue = false;
                    // PeriodForRMS follows the excitation test's own frequency rather than the
                    // test object frequency; 60 Hz gives about 0.0167 s. NumberOfPeriod still
                    // comes from the test object's AveragingRMS, truncated by the int cast.
                    SignalViewData.PeriodForRMS = 1 / TestTemplate.CVTtest.Excitation.Frequency.Value;

                    SignalViewData.AutoAddTime = 0;
                    SignalViewData.NumberOfPeriod = (int)TestTemplate.CVTtest.TestObject.AveragingRMS.Value;
                    // Runs after every operation field above is written, so the recalculation sees
                    // the final settings. It runs before InsertStateCVTExcitation adds the states.
                    this.UpdateAllOperationForCalculate();
                    #endregion

                    this.InsertStateCVTExcitation();
                    break;
                #endregion

                #region CVTTestType.SecondaryBurden
                // Secondary burden drives current on Ia1 at 32 A with VMax 132 and IMax 32. Binary
                // slot 0 is labelled "Meas. Voltage 1" and ranged from the expected voltage. This
                // case adds its one frame directly, then runs the loading and notification steps
                // itself before the shared tail runs.
                case CVTTestTypes.SecondaryBurden:
                    if (!this.TestTemplate.CVTtest.SecondaryBurden.DontChangeHardwareSettings)
                    {
                        #region Set HardwareData
                        HardwareData.ResetToDefault();
                        HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.Current_32A;
                        this.XRioData.XRio.Rio.Device.Limits.VMax = 132;
                        this.XRioData.XRio.Rio.Device.Limits.IMax = 32;

                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Ia1;
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI._Ia.GetDescription();
                        HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].ShowActual = true;

                        this.HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Binri;
                        this.HardwareData.BinaryInputConfig.ContactDataList[0].Label = "Meas. Voltage 1";
                        this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinaryType = BinaryInputActualType.NoLimit;

                        // Reads row 0 of the test object table, not the selected row, so the table
                        // must hold at least one row. A cell of another type makes Testobject
                        // null, and reading Vsec then throws.
                        var Testobject = (TestTemplate.CVTtest.TestObject.dt_TestObject.Rows[0][colCVTTestObject.colObject.ToString()] as CVT_TestObject_Result);
                        // The expected voltage is Vsec squared divided by VA, times Itest. For
                        // Vsec = 100, VA = 50 and Itest = 0.1: 10000 / 50 = 200, × 0.1 = 20, so
                        // the 30 V contact with threshold 30 is used. A zero VA gives infinity or
                        // NaN; both fail the first two tests and fall into the 300 V branch with
                        // threshold 188.
                        var expectedVoltage = Math.Pow(Testobject.Vsec.Value, 2) / Testobject.VA.Value * TestTemplate.CVTtest.SecondaryBurden.Itest.Value;
                        if (expectedVoltage <= 4.5)
                        {
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Contact_5v;
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 4.5;
                        }
                        else if (expectedVoltage > 4.5 && expectedVoltage <= 30)
                        {
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Contact_30v;
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 30;
                        }
                        else
                        {
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Contact_300v;
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].ShowResult = false;
                            this.HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 188;
                        }
                        this.HardwareData.ShowActualValue = true;
                        this.UpdateShowActualSignalsInDiagrams();
                        HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();


                        #endregion
                    }

                    #region SignalViewData
                    this.ValidationSignalViewData();
                    #region SignalViewData.ZedgraphData

                    {
                        var graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Binary];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                        }

                        graph = SignalViewData.ZedgraphData[SignalViewDiagrams.Ia1];
                        if (graph != null)
                        {
                            graph.Visibility = true;
                            graph.CurveList[0].symbolType = ZedGraph.SymbolType.Circle;
                            graph.CurveList[0].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            graph.CurveList[0].LineWidth = 1;
                            graph.CurveList[0].color = System.Drawing.Color.Red;
                        }

                        SignalViewData.LineItemAnalogActualValue[6].symbolType = ZedGraph.SymbolType.Circle;
                        SignalViewData.LineItemAnalogActualValue[6].dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        SignalViewData.LineItemAnalogActualValue[6].LineWidth = 2;
                        SignalViewData.LineItemAnalogActualValue[6].color = System.Drawing.Color.Green;
                        SignalViewData.LineItemAnalogActualValue[6].LineVisibility = true;
                    }
                    #endregion

                    // Only the operation count, type and current correction are reset here. Signal
                    // names, units and coefficients of the first operation keep whatever values
                    // they already held.
                    SignalViewData.NumberOfOperation = 0;
                    SignalViewData.OperationList[0].OperationType = SignalViewOperation.None;
                    SignalViewData.RMS = false;
                    SignalViewData.ShowOperation = false;
                    SignalViewData.HighlightCurrentState = false;
                    SignalViewData.OperationList[0].CurrentCorrection = false;
                    SignalViewData.NumberOfPeriod = (int)TestTemplate.CVTtest.TestObject.AveragingRMS.Value;
                    SignalViewData.PeriodForRMS = 1 / TestTemplate.CVTtest.TestObject.Frequency.Value;
                    #endregion

                    // The single frame drives Ia1 at Itest with phase 0 at the test object
                    // frequency, titled with the test type description, and ends by timeout after
                    // StateTime.
                    _Frame CVT_excitation = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                    TestNear.AddFrame(CVT_excitation);
                    InitialFrame(CVT_excitation, TestTemplate.CVTtest.CVTTestType.GetDescription());
                    CVT_excitation.HaveUserHeader = true;

                    CVT_excitation.FragMain.Ia1_Amplitude.Value = TestTemplate.CVTtest.SecondaryBurden.Itest.Value;
                    CVT_excitation.FragMain.Ia1_Phase.Value = 0;
                    CVT_excitation.FragMain.Ia1_Frequency.Value = TestTemplate.CVTtest.TestObject.Frequency.Value;

                    // The flag is read from the CT test template's test object. When set, the
                    // serial hardware command string is written into HardwareData before the
                    // frame's trigger settings and the hardware update below.
                    if (TestTemplate.CTtest.TestObject.EasyMode)
                    {
                        HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "CT_SECONDARY_BURDEN#";
                    }

                    CVT_excitation.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
                    CVT_excitation.ChangeType(FrameType.Normal);
                    CVT_excitation.TriggerSetting.TimeOut.Value = TestTemplate.CVTtest.SecondaryBurden.StateTime.Value;

                    // These steps run here in the case and then again in the shared tail after the
                    // break. The tail additionally calls SetMinMAxOfContet before reloading
                    // FinalTestInfo.
                    UpdateTestHardwareChange();
                    UpdateOldInputTarget();

                    this.FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
                    this.UpdateGraphVisibility();
                    OnControllerChanged(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.f01_Abstract_InserCTTest });
                    break;
                #endregion
            }
            // Shared tail for every case that reaches the break. It applies the hardware changes
            // and input targets, runs SetMinMAxOfContet, loads FinalTestInfo, refreshes graph
            // visibility and raises the change event last. The event therefore fires only after
            // the frames and info are in place.
            UpdateTestHardwareChange();
            UpdateOldInputTarget();
            SetMinMAxOfContet();
            // FinalTestInfo is loaded from TestNear after every frame of the chosen case has been
            // added, whether directly in the case or through an InsertStateCVT method, together
            // with the fragment sets, type, communication data, sample rate and relay setting.
            this.FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
            this.UpdateGraphVisibility();
            OnControllerChanged(new OnControllerChangeEventArgs { Type = ControllerChangeTypes.f01_Abstract_InserCTTest });
            // Every path that reaches this point returns true, including a ratio test with no
            // valid selection and an unmatched test type. Only the missing-binary message path
            // returns false.
            return true;
        }
        #endregion
    }
}
