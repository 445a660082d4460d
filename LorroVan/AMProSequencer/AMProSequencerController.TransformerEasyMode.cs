/*
 * Chooses an integer code for HardwareData.ExtraSettingConfig.BinaryLinkeSerial in easy mode, for
 * four commands: the MB, UK, demagnetize and winding-resistance commands. Each method reads
 * settings from TestTemplate.TransTest, mainly the vector groups VecGS1/VecGS2/VecGS3,
 * TapOperation, ThreeWinding and, for winding resistance, one row of dt_Trans_Winding. It then
 * walks nested conditions to a single assignment. All four methods write the same field, so the
 * value left there comes from the last method called. When no branch matches, nothing is assigned
 * and the earlier value stays. Only the demagnetize method also writes the serial command string,
 * and it does so even outside easy mode.
 */
using LorroVan.Master;
using QuareLia;
using QuareLia.DataManager;
using MySystem;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// Chooses from 111–116. The IHV tap direction takes the lower code of each pair and any
        /// other direction adds 3. S1 TransStar with S2 Y or Yn gives 111/114. S1 TransStar with
        /// any other S2 gives 112/115. Any other S1 with S2 Y or Yn gives 113/116. Any other S1
        /// with any other S2 assigns nothing.
        /// </summary>
        private void MB_Command_EasyMode()
        {
            // True only when TapOperation equals IHV. Every other tap value takes the second code
            // of each ternary below.
            bool directionIV = TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.IHV;
            // Outside easy mode the method writes nothing, so BinaryLinkeSerial keeps whatever an
            // earlier call left.
            if (TestTemplate.TransTest.TestObject.EasyMode)
            {
                // Example: VecGS1 TransStar, VecGS2 Yn and TapOperation not IHV gives 114, while
                // the same object with IHV gives 111.
                if (TestTemplate.TransTest.TestObject.VecGS1 == VectorGroupS1.TransStar)
                {
                    // Yn counts the same as Y here, so the two share codes 111/114.
                    if (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Y || TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Yn)
                        HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 111 : 114;
                    else
                        HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 112 : 115;
                }
                else
                {
                    // This branch has no else. When S1 is not TransStar and S2 is neither Y nor
                    // Yn, no code is written and the previous value persists.
                    if (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Y || TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Yn)
                        HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 113 : 116;
                }
            }
        }

        /// <summary>
        /// Chooses from 117–120 using only VecGS1 and the tap direction. Unlike the MB method,
        /// VecGS2 is never read.
        /// </summary>
        private void UK_Command_EasyMode()
        {
            // Computed before the easy-mode check, but only used inside it.
            bool directionIV = TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.IHV;
            if (TestTemplate.TransTest.TestObject.EasyMode)
            {
                // Example: TransStar with IHV gives 117, otherwise 119. Any other VecGS1 gives 118
                // with IHV and 120 without. Every S1 value reaches an assignment, so in easy mode
                // this method always overwrites the field.
                if (TestTemplate.TransTest.TestObject.VecGS1 == VectorGroupS1.TransStar)
                    HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 117 : 119;
                else
                    HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 118 : 120;
            }
        }

        /// <summary>
        /// Picks a code from 121–132 from the demagnetize side (S1, S2 or S3) and phase (A, B, C).
        /// Phases A, B and C add 0, 1 and 2 to the base of each triple. After that, the method
        /// always sets the single-phase demagnetize command string, whether or not easy mode is on.
        /// </summary>
        private void DEMAGNETIZE_Command_EasyMode()
        {
            // This gate covers only the code selection. The command assignment at the end of the
            // method sits outside it and runs in every case.
            if (TestTemplate.TransTest.TestObject.EasyMode)
            {
                // For side S1, TransStar takes the triple 124–126 and any other VecGS1 takes
                // 121–123. The tap direction plays no part in demagnetizing.
                if (TestTemplate.TransTest.Demagnetize.TransDemag_Side == SideOfTransformer.S1)
                {
                    // A phase value other than A, B or C matches no case, and the code is left
                    // unchanged.
                    switch (TestTemplate.TransTest.Demagnetize.TransDemag_Phase)
                    {
                        case QuareLia.TransSelectionPhases.A:
                            // Example: phase B on a non-TransStar S1 gives 122, and phase B on
                            // TransStar gives 125.
                            HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (TestTemplate.TransTest.TestObject.VecGS1 == VectorGroupS1.TransStar) ? 124 : 121;
                            break;
                        case QuareLia.TransSelectionPhases.B:
                            HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (TestTemplate.TransTest.TestObject.VecGS1 == VectorGroupS1.TransStar) ? 125 : 122;
                            break;
                        case QuareLia.TransSelectionPhases.C:
                            // Same rule as phases A and B, with offset 2: 126 for TransStar, 123
                            // otherwise.
                            HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (TestTemplate.TransTest.TestObject.VecGS1
                                == VectorGroupS1.TransStar) ? 126 : 123;
                            break;
                    }
                }
                else if (TestTemplate.TransTest.Demagnetize.TransDemag_Side == SideOfTransformer.S2)
                {

                    // Side S2 shares 127–132 with side S3. The upper triple 130–132 is taken when
                    // VecGS2 is exactly Y, or when the object is three-winding and VecGS3 is YNyny
                    // or YNyny_HV. Otherwise the lower triple 127–129 is used. Only Y is tested
                    // here, so a Yn S2 goes to the lower triple unless the three-winding test
                    // holds.
                    switch (TestTemplate.TransTest.Demagnetize.TransDemag_Phase)
                    {
                        case QuareLia.TransSelectionPhases.A:
                            // Example: VecGS2 Yn on a two-winding object gives 127 for phase A.
                            // The same object with ThreeWinding set and VecGS3 YNyny_HV gives 130.
                            HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Y || ((TestTemplate.TransTest.TestObject.ThreeWinding) && (TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny || TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny_HV))) ? 130 : 127;
                            break;
                        case QuareLia.TransSelectionPhases.B:
                            // Same condition as phase A, shifted by one: 131 or 128.
                            HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Y || ((TestTemplate.TransTest.TestObject.ThreeWinding) && (TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny || TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny_HV))) ? 131 : 128;
                            break;
                        case QuareLia.TransSelectionPhases.C:
                            // Same condition shifted by two: 132 or 129.
                            HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Y || ((TestTemplate.TransTest.TestObject.ThreeWinding) && (TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny || TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny_HV))) ? 132 : 129;
                            break;
                    }
                }
                else if (TestTemplate.TransTest.Demagnetize.TransDemag_Side == SideOfTransformer.S3)
                {
                    // Side S3 uses the same numbers as S2 but ignores VecGS2. Only ThreeWinding
                    // together with VecGS3 YNyny or YNyny_HV selects the upper triple.
                    switch (TestTemplate.TransTest.Demagnetize.TransDemag_Phase)
                    {
                        case QuareLia.TransSelectionPhases.A:
                            // On a two-winding object the ThreeWinding test fails, so S3 always
                            // gets 127, 128 or 129, whatever VecGS3 holds.
                            HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (((TestTemplate.TransTest.TestObject.ThreeWinding) && (TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny || TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny_HV))) ? 130 : 127;
                            break;
                        case QuareLia.TransSelectionPhases.B:
                            HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (((TestTemplate.TransTest.TestObject.ThreeWinding) && (TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny || TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny_HV))) ? 131 : 128;
                            break;
                        case QuareLia.TransSelectionPhases.C:
                            // Phase C gives 132 or 129. A side value other than S1, S2 or S3 skips
                            // all three blocks and assigns no code.
                            HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (((TestTemplate.TransTest.TestObject.ThreeWinding) && (TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny || TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny_HV))) ? 132 : 129;
                            break;
                    }
                }
            }
            // Written after the code selection, and on every call. It is set even when easy mode
            // is off or no side or phase matched, in which case the code from an earlier call goes
            // out with it.
            HardwareData.ExtraSettingConfig.SerialConfigHardware.Command = "TRS_DEMAGNETIZE_1PHASE#";
        }

        /// <summary>
        /// Chooses one of 96 codes, 15–110, for the dt_Trans_Winding row found at
        /// SelectedInstrumentRows[rowIndex]. The choice depends on current and voltage measurement
        /// mode, side, vector group, phase and tap direction. The IHV direction uses 15–62, and
        /// every other direction uses the same position plus 48, giving 63–110.
        /// </summary>
        private void WR_Command_EasyMode(int rowIndex)
        {
            // Read into a local, like the other flags, so the nested branches below test simple
            // booleans.
            bool easyModeStatus = TestTemplate.TransTest.TestObject.EasyMode;
            // True exactly when CurrentMeasurmentMode equals None. This splits the codes into the
            // 15–38 range (None) and the 39–62 range (any other mode).
            bool currentModeStatus = (TestTemplate.TransTest.WindingResistance.CurrentMeasurmentMode == TransWindingCurrentMeasurmentModes.None);
            // True only when VoltageMeasurmentMode equals HVing. It picks the first twelve codes
            // of each half.
            bool windingvoltMeasurmentMode = (TestTemplate.TransTest.WindingResistance.VoltageMeasurmentMode == TransWindingVMM.HVing);
            // The side flags compare the cell's text with "HV", "LV" and "TV". A row whose side
            // text is none of these matches no branch, and no code is written. These lookups run
            // before the easy-mode check, so the row is read even when nothing will be assigned.
            bool sideHV = TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colSide.ToString()].ToString() == "HV";
            bool sideLV = TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colSide.ToString()].ToString() == "LV";
            // TV counts only on a three-winding object. A "TV" row on a two-winding object sets
            // none of the flags and leaves the code unchanged.
            bool sideTV = (TestTemplate.TransTest.TestObject.ThreeWinding) && (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colSide.ToString()].ToString() == "TV");
            // Selects between the two numbers of every pair below, which always differ by exactly
            // 48.
            bool directionIV = TestTemplate.TransTest.TestObject.TapOperation == TapOperationType.IHV;

            // Layout: the current and voltage mode pair picks a block of twelve codes. Within it,
            // HV uses the first six, split by VecGS1 TransStar. LV and TV share the last six,
            // split by VecGS2 Y/Yn or VecGS3 YNyny/YNyny_HV. Phase A, B and C then adds 0, 1 or 2.
            if (easyModeStatus)
            {/*WR*/
                // Current mode None: codes 15–38 with IHV, or 63–86 otherwise.
                if (currentModeStatus)
                {
                    // Current mode None with voltage mode HVing: the first block, 15–26 with IHV,
                    // or 63–74 otherwise.
                    if (windingvoltMeasurmentMode)
                    {
                        // HV side: a TransStar VecGS1 takes 15–17 and any other takes 18–20, each
                        // plus 48 when the direction is not IHV.
                        if (sideHV)
                        {
                            if (TestTemplate.TransTest.TestObject.VecGS1 == VectorGroupS1.TransStar)
                            {
                                // The phase cell of the same row is read as text. Only "A", "B"
                                // and "C" match; any other text leaves the code unchanged.
                                switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                                {
                                    // Example: HV, TransStar, phase A gives 15 with IHV and 63
                                    // without, because 15 + 48 = 63.
                                    case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 15 : 63; break;
                                    case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 16 : 64; break;
                                    case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 17 : 65; break;
                                }
                            }
                            else
                            {
                                // Non-TransStar HV: 18, 19, 20 for phases A, B, C, or 66, 67, 68
                                // when not IHV.
                                switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                                {
                                    case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 18 : 66; break;
                                    case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 19 : 67; break;
                                    case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 20 : 68; break;
                                }
                            }
                        }
                        else if (sideLV)
                        {
                            // LV side: VecGS2 Y or Yn takes 21–23, and any other VecGS2 takes
                            // 24–26, each plus 48 when not IHV.
                            if (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Y || TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Yn)
                            {
                                switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                                {
                                    case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 21 : 69; break;
                                    case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 22 : 70; break;
                                    case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 23 : 71; break;
                                }
                            }
                            else
                            {
                                // Example: LV with a VecGS2 other than Y or Yn, phase C and no IHV
                                // gives 26 + 48 = 74.
                                switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                                {
                                    case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 24 : 72; break;
                                    case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 25 : 73; break;
                                    case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 26 : 74; break;
                                }
                            }
                        }
                        else if (sideTV)
                        {
                            // TV reuses the LV codes of this block. VecGS3 YNyny or YNyny_HV maps
                            // to the same numbers as a Y/Yn LV winding, and any other VecGS3 maps
                            // to the other LV triple.
                            if (TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny || TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny_HV)
                            {
                                switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                                {
                                    // Example: TV with VecGS3 YNyny, phase A and IHV gives 21, the
                                    // same as LV Y phase A.
                                    case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 21 : 69; break;
                                    case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 22 : 70; break;
                                    case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 23 : 71; break;
                                }
                            }
                            else
                            {
                                // Any other VecGS3 on a TV row gives 24–26, or 72–74 when not IHV.
                                switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                                {
                                    case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 24 : 72; break;
                                    case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 25 : 73; break;
                                    case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 26 : 74; break;
                                }
                            }
                        }
                    }
                    else if (sideHV)
                    {
                        // Current mode None without HVing voltage mode: the second block, 27–38
                        // with IHV or 75–86 otherwise. Its layout matches the first block, shifted
                        // by 12.
                        if (TestTemplate.TransTest.TestObject.VecGS1 == VectorGroupS1.TransStar)
                        {
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                // Example: HV, TransStar, phase A gives 27, or 75 when not IHV;
                                // that is 15 + 12, and 27 + 48.
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 27 : 75; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 28 : 76; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 29 : 77; break;
                            }
                        }
                        else
                        {
                            // Non-TransStar HV in this block: 30–32 or 78–80.
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 30 : 78; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 31 : 79; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 32 : 80; break;
                            }
                        }
                    }
                    else if (sideLV)
                    {
                        // LV in this block: Y or Yn gives 33–35, anything else gives 36–38, each
                        // plus 48 when not IHV.
                        if (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Y || TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Yn)
                        {
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 33 : 81; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 34 : 82; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 35 : 83; break;
                            }
                        }
                        else
                        {
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 36 : 84; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 37 : 85; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 38 : 86; break;
                            }
                        }
                    }
                    else if (sideTV)
                    {
                        // TV again reuses the LV triples of the same block: YNyny or YNyny_HV
                        // gives 33–35, any other VecGS3 gives 36–38.
                        if (TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny || TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny_HV)
                        {
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 33 : 81; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 34 : 82; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 35 : 83; break;
                            }
                        }
                        else
                        {
                            // Example: TV with a VecGS3 other than YNyny or YNyny_HV, phase B and
                            // no IHV gives 37 + 48 = 85.
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 36 : 84; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 37 : 85; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 38 : 86; break;
                            }
                        }
                    }
                }
                else if (windingvoltMeasurmentMode)
                {
                    // Current mode not None with voltage mode HVing: the third block, 39–50 with
                    // IHV or 87–98 otherwise. Each number sits 24 above its match in the first
                    // block.
                    if (sideHV)
                    {
                        if (TestTemplate.TransTest.TestObject.VecGS1 == VectorGroupS1.TransStar)
                        {
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                // Example: HV, TransStar, phase A gives 39 (15 + 24), or 87 when
                                // not IHV.
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 39 : 87; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 40 : 88; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 41 : 89; break;
                            }
                        }
                        else
                        {
                            // Non-TransStar HV: 42–44, or 90–92.
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 42 : 90; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 43 : 91; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 44 : 92; break;
                            }
                        }
                    }
                    else if (sideLV)
                    {
                        // LV with VecGS2 Y or Yn gives 45–47, and any other VecGS2 gives 48–50,
                        // each plus 48 when not IHV.
                        if (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Y || TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Yn)
                        {
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 45 : 93; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 46 : 94; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 47 : 95; break;
                            }
                        }
                        else
                        {
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 48 : 96; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 49 : 97; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 50 : 98; break;
                            }
                        }
                    }
                    else if (sideTV)
                    {
                        // TV follows its LV counterpart: YNyny or YNyny_HV shares 45–47, any other
                        // VecGS3 shares 48–50.
                        if (TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny || TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny_HV)
                        {
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 45 : 93; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 46 : 94; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 47 : 95; break;
                            }
                        }
                        else
                        {
                            // Example: TV, any other VecGS3, phase C and no IHV gives 50 + 48 =
                            // 98.
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 48 : 96; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 49 : 97; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 50 : 98; break;
                            }
                        }
                    }
                }
                else
                {
                    // Current mode not None and voltage mode not HVing: the last block, 51–62 with
                    // IHV or 99–110 otherwise. This else catches every measurement-mode
                    // combination not handled above.
                    if (sideHV)
                    {
                        if (TestTemplate.TransTest.TestObject.VecGS1 == VectorGroupS1.TransStar)
                        {
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                // Example: HV, TransStar, phase C gives 53, or 101 when not IHV.
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 51 : 99; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 52 : 100; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 53 : 101; break;
                            }
                        }
                        else
                        {
                            // Non-TransStar HV: 54–56, or 102–104.
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 54 : 102; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 55 : 103; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 56 : 104; break;
                            }
                        }
                    }
                    else if (sideLV)
                    {
                        // LV with Y or Yn gives 57–59, and any other VecGS2 gives 60–62, each plus
                        // 48 when not IHV.
                        if (TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Y || TestTemplate.TransTest.TestObject.VecGS2 == VectorGroupS2.Yn)
                        {
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 57 : 105; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 58 : 106; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 59 : 107; break;
                            }
                        }
                        else
                        {
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 60 : 108; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 61 : 109; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 62 : 110; break;
                            }
                        }
                    }
                    else if (sideTV)
                    {
                        // TV shares the LV codes once more: YNyny or YNyny_HV gives 57–59, any
                        // other VecGS3 gives 60–62.
                        if (TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny || TestTemplate.TransTest.TestObject.VecGS3 == VectorGroupS3.YNyny_HV)
                        {
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 57 : 105; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 58 : 106; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 59 : 107; break;
                            }
                        }
                        else
                        {
                            // This triple ends the range. Phase C here gives 62 with IHV, or 110
                            // without, the highest code this method assigns.
                            switch (TestTemplate.TransTest.WindingResistance.dt_Trans_Winding.Rows[SelectedInstrumentRows[rowIndex]][colTransWindingDataTable.colPhase.ToString()].ToString())
                            {
                                case "A": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 60 : 108; break;
                                case "B": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 61 : 109; break;
                                case "C": HardwareData.ExtraSettingConfig.BinaryLinkeSerial = (directionIV == true) ? 62 : 110; break;
                            }
                        }
                    }
                }
            }
        }
    }
}
