/*
 * Works out which rows of the fragment's table DtblMain are shown and which value fields the user
 * may edit, based on the current AnalogeOutputMode and the hardware configuration.
 * UpdateRowVisiblity first fills the shared RowVisibility list from several inputs: HardwareData's
 * per-channel analog flags, the analog and binary ShowActual settings, and whether the XRioData
 * Rio holds Differential or Distance sections. It then copies chosen entries into the table's
 * colVisibleStateComponent and colVisibleDetailView columns, narrowing many detail rows further by
 * mode. Next it rewrites colSortIndex. Last, unless IsRampOrQuickMidFrag is set, it sets ReadOnly
 * on the value fields.
 */
using System;
using System.Collections.Generic;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
        /// <summary>
        /// Rebuilds RowVisibility, the visibility and sort columns of DtblMain, and the ReadOnly
        /// flags, in that order. Each RowVisibility entry is fully recomputed from current state on
        /// every call, so it can be called again after any mode or hardware change. It indexes
        /// RowVisibility and DtblMain.Rows up to 129, so both need at least 130 entries, or
        /// indexing throws.
        /// </summary>
        public void UpdateRowVisiblity()
        {
            // With no HardwareData the method returns without touching RowVisibility, the table or
            // any ReadOnly flag, so all of them keep their previous values.
            if (HardwareData != null)
            {
                // The output mode is read once into a local and compared against local copies of
                // the enum values. These locals drive the table-column and ReadOnly sections
                // below. The RowVisibility block instead reads AnalogeOutputMode and
                // AnalogOutputModes directly.
                var _AnalogeOutputMode = AnalogeOutputMode;
                var _Direct = AnalogOutputModes.Direct;
                var _Line_Line = AnalogOutputModes.Line_Line;
                var _SymmetricalComponents = AnalogOutputModes.SymmetricalComponents;
                var _Powers = AnalogOutputModes.Powers;
                var _FaultValues = AnalogOutputModes.FaultValues;
                var _Z_Iconstant = AnalogOutputModes.Z_Iconstant;
                var _Z_Percent_I_Constant = AnalogOutputModes.Z_Percent_I_Constant;
                var _Z_Vconstant = AnalogOutputModes.Z_Vconstant;
                var _Z_Percent_V_Constant = AnalogOutputModes.Z_Percent_V_Constant;
                var _Z_Zs = AnalogOutputModes.Z_Zs;
                var _Z_Percent_Zs_Constant = AnalogOutputModes.Z_Percent_Zs_Constant;
                var _Overcurrent = AnalogOutputModes.Overcurrent;
                var _Differential = AnalogOutputModes.Differential;

                // AnalogeRowVisibility holds one flag per analog channel and is read at indices 0
                // to 11, so it must have at least 12 entries. Channels 0 to 5 form the first group
                // and channels 6 to 11 the second.
                List<bool> AnalogeRowVisibility = HardwareData.AnalogeRowVisibility;
                // Rows 0 to 5 mirror the six first-group channel flags one to one.
                RowVisibility[0] = AnalogeRowVisibility[0];
                RowVisibility[1] = AnalogeRowVisibility[1];
                RowVisibility[2] = AnalogeRowVisibility[2];
                RowVisibility[3] = AnalogeRowVisibility[3];
                RowVisibility[4] = AnalogeRowVisibility[4];
                RowVisibility[5] = AnalogeRowVisibility[5];
                // Rows 6 to 13 are combined rows that need several first-group channels at once.
                // For example, with flags 0 and 1 true and 2 false, row 7 is true while rows 6, 8,
                // 9, 10, 11 and 13 are false.
                RowVisibility[6] = AnalogeRowVisibility[0] && AnalogeRowVisibility[1] && AnalogeRowVisibility[2];
                RowVisibility[7] = AnalogeRowVisibility[0] && AnalogeRowVisibility[1];
                RowVisibility[8] = AnalogeRowVisibility[1] && AnalogeRowVisibility[2];
                RowVisibility[9] = AnalogeRowVisibility[2] && AnalogeRowVisibility[0];
                RowVisibility[10] = AnalogeRowVisibility[0] && AnalogeRowVisibility[1] && AnalogeRowVisibility[2];
                RowVisibility[11] = AnalogeRowVisibility[0] && AnalogeRowVisibility[1] && AnalogeRowVisibility[2];
                // Row 12 additionally requires Line_Line mode, so in any other mode it is false
                // even when channels 0 to 2 are all present.
                RowVisibility[12] = AnalogeRowVisibility[0] && AnalogeRowVisibility[1] && AnalogeRowVisibility[2] && _AnalogeOutputMode == _Line_Line;
                RowVisibility[13] = AnalogeRowVisibility[0] && AnalogeRowVisibility[1] && AnalogeRowVisibility[2];
                // Rows 14 to 19 mirror second-group channels 6 to 11, the same one-to-one pattern
                // rows 0 to 5 use for the first group.
                RowVisibility[14] = AnalogeRowVisibility[6];
                RowVisibility[15] = AnalogeRowVisibility[7];
                RowVisibility[16] = AnalogeRowVisibility[8];
                RowVisibility[17] = AnalogeRowVisibility[9];
                RowVisibility[18] = AnalogeRowVisibility[10];
                RowVisibility[19] = AnalogeRowVisibility[11];
                // Rows 20 and 22 to 25 need channels 6 to 8 together, and row 21 needs channels 9
                // to 11 together.
                RowVisibility[20] = AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8];
                RowVisibility[21] = AnalogeRowVisibility[9] && AnalogeRowVisibility[10] && AnalogeRowVisibility[11];
                RowVisibility[22] = AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8];
                RowVisibility[23] = AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8];
                RowVisibility[24] = AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8];
                RowVisibility[25] = AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8];
                // Rows 26 to 38 mix both groups. Row 26 and rows 33 to 38 need all of channels 0
                // to 2 and 6 to 8. Rows 27 to 32 each need a specific pair or triple, e.g. row 30
                // needs channels 6 and 0.
                RowVisibility[26] = AnalogeRowVisibility[0] && AnalogeRowVisibility[1] && AnalogeRowVisibility[2] && AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8];
                RowVisibility[27] = AnalogeRowVisibility[1] && AnalogeRowVisibility[2] && AnalogeRowVisibility[6];
                RowVisibility[28] = AnalogeRowVisibility[0] && AnalogeRowVisibility[1] && AnalogeRowVisibility[8];
                RowVisibility[29] = AnalogeRowVisibility[2] && AnalogeRowVisibility[0] && AnalogeRowVisibility[7];
                RowVisibility[30] = AnalogeRowVisibility[6] && AnalogeRowVisibility[0];
                RowVisibility[31] = AnalogeRowVisibility[7] && AnalogeRowVisibility[1];
                RowVisibility[32] = AnalogeRowVisibility[8] && AnalogeRowVisibility[2];
                RowVisibility[33] = AnalogeRowVisibility[6] && AnalogeRowVisibility[0] && AnalogeRowVisibility[7] && AnalogeRowVisibility[1] && AnalogeRowVisibility[8] && AnalogeRowVisibility[2];
                RowVisibility[34] = AnalogeRowVisibility[6] && AnalogeRowVisibility[0] && AnalogeRowVisibility[7] && AnalogeRowVisibility[1] && AnalogeRowVisibility[8] && AnalogeRowVisibility[2];
                RowVisibility[35] = AnalogeRowVisibility[6] && AnalogeRowVisibility[0] && AnalogeRowVisibility[7] && AnalogeRowVisibility[1] && AnalogeRowVisibility[8] && AnalogeRowVisibility[2];
                RowVisibility[36] = AnalogeRowVisibility[6] && AnalogeRowVisibility[0] && AnalogeRowVisibility[7] && AnalogeRowVisibility[1] && AnalogeRowVisibility[8] && AnalogeRowVisibility[2];
                RowVisibility[37] = AnalogeRowVisibility[6] && AnalogeRowVisibility[0] && AnalogeRowVisibility[7] && AnalogeRowVisibility[1] && AnalogeRowVisibility[8] && AnalogeRowVisibility[2];
                RowVisibility[38] = AnalogeRowVisibility[6] && AnalogeRowVisibility[0] && AnalogeRowVisibility[7] && AnalogeRowVisibility[1] && AnalogeRowVisibility[8] && AnalogeRowVisibility[2];
                // Rows 39 to 48 depend only on the mode and not on channels. Rows 39, 40 and 42
                // are true for FaultValues and all six Z modes. Rows 41 and 43 to 48 are true only
                // for the six Z modes.
                RowVisibility[39] = AnalogeOutputMode == AnalogOutputModes.FaultValues ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Iconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Vconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Zs ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant;
                RowVisibility[40] = AnalogeOutputMode == AnalogOutputModes.FaultValues ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Iconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Vconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Zs ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant;
                RowVisibility[41] = AnalogeOutputMode == AnalogOutputModes.Z_Iconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Vconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Zs ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant;
                RowVisibility[42] = AnalogeOutputMode == AnalogOutputModes.FaultValues ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Iconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Vconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Zs ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant;
                RowVisibility[43] = AnalogeOutputMode == AnalogOutputModes.Z_Iconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Vconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Zs ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant;
                RowVisibility[44] = AnalogeOutputMode == AnalogOutputModes.Z_Iconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Vconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Zs ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant;
                RowVisibility[45] = AnalogeOutputMode == AnalogOutputModes.Z_Iconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Vconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Zs ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant;
                RowVisibility[46] = AnalogeOutputMode == AnalogOutputModes.Z_Iconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Vconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Zs ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant;
                RowVisibility[47] = AnalogeOutputMode == AnalogOutputModes.Z_Iconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Vconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Zs ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant;
                RowVisibility[48] = AnalogeOutputMode == AnalogOutputModes.Z_Iconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Vconstant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Zs ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant ||
                                    AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant;
                // Rows 49 to 52 need both channel 6 and channel 0.
                RowVisibility[49] = AnalogeRowVisibility[6] && AnalogeRowVisibility[0];
                RowVisibility[50] = AnalogeRowVisibility[6] && AnalogeRowVisibility[0];
                RowVisibility[51] = AnalogeRowVisibility[6] && AnalogeRowVisibility[0];
                RowVisibility[52] = AnalogeRowVisibility[6] && AnalogeRowVisibility[0];
                // Rows 53 to 58 and again rows 59 to 64 take the ShowActual flag of voltage
                // channels 0 to 5, so the two ranges always match. Each ChannelsForSoftware list
                // must have at least six entries.
                RowVisibility[53] = HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].ShowActual;
                RowVisibility[54] = HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[1].ShowActual;
                RowVisibility[55] = HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[2].ShowActual;
                RowVisibility[56] = HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[3].ShowActual;
                RowVisibility[57] = HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[4].ShowActual;
                RowVisibility[58] = HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[5].ShowActual;
                RowVisibility[59] = HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].ShowActual;
                RowVisibility[60] = HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[1].ShowActual;
                RowVisibility[61] = HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[2].ShowActual;
                RowVisibility[62] = HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[3].ShowActual;
                RowVisibility[63] = HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[4].ShowActual;
                RowVisibility[64] = HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[5].ShowActual;
                // Rows 65 to 70 take the ShowActual flag of current channels 0 to 5.
                RowVisibility[65] = HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[0].ShowActual;
                RowVisibility[66] = HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[1].ShowActual;
                RowVisibility[67] = HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[2].ShowActual;
                RowVisibility[68] = HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[3].ShowActual;
                RowVisibility[69] = HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[4].ShowActual;
                RowVisibility[70] = HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[5].ShowActual;
                // Rows 71 to 80 take ShowActualBinary of binary contacts 0 to 9, so
                // ContactDataList must have at least ten entries. Rows 81 to 100 are not assigned
                // in this method and keep their previous values.
                RowVisibility[71] = HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinary;
                RowVisibility[72] = HardwareData.BinaryInputConfig.ContactDataList[1].ShowActualBinary;
                RowVisibility[73] = HardwareData.BinaryInputConfig.ContactDataList[2].ShowActualBinary;
                RowVisibility[74] = HardwareData.BinaryInputConfig.ContactDataList[3].ShowActualBinary;
                RowVisibility[75] = HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinary;
                RowVisibility[76] = HardwareData.BinaryInputConfig.ContactDataList[5].ShowActualBinary;
                RowVisibility[77] = HardwareData.BinaryInputConfig.ContactDataList[6].ShowActualBinary;
                RowVisibility[78] = HardwareData.BinaryInputConfig.ContactDataList[7].ShowActualBinary;
                RowVisibility[79] = HardwareData.BinaryInputConfig.ContactDataList[8].ShowActualBinary;
                RowVisibility[80] = HardwareData.BinaryInputConfig.ContactDataList[9].ShowActualBinary;
                // XRioData.XRio.Rio is dereferenced here whenever HardwareData is set, so that
                // chain must be non-null. Rows 101 to 106 need a Differential section plus all six
                // second-group channels 6 to 11.
                RowVisibility[101] = XRioData.XRio.Rio.Differential != null && AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8] && AnalogeRowVisibility[9] && AnalogeRowVisibility[10] && AnalogeRowVisibility[11];
                RowVisibility[102] = XRioData.XRio.Rio.Differential != null && AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8] && AnalogeRowVisibility[9] && AnalogeRowVisibility[10] && AnalogeRowVisibility[11];
                RowVisibility[103] = XRioData.XRio.Rio.Differential != null && AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8] && AnalogeRowVisibility[9] && AnalogeRowVisibility[10] && AnalogeRowVisibility[11];
                RowVisibility[104] = XRioData.XRio.Rio.Differential != null && AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8] && AnalogeRowVisibility[9] && AnalogeRowVisibility[10] && AnalogeRowVisibility[11];
                RowVisibility[105] = XRioData.XRio.Rio.Differential != null && AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8] && AnalogeRowVisibility[9] && AnalogeRowVisibility[10] && AnalogeRowVisibility[11];
                RowVisibility[106] = XRioData.XRio.Rio.Differential != null && AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8] && AnalogeRowVisibility[9] && AnalogeRowVisibility[10] && AnalogeRowVisibility[11];
                // Rows 107 to 112 need a Distance section plus channels 0 to 2 and 6 to 8. If
                // either group is incomplete, all six rows are false.
                RowVisibility[107] = XRioData.XRio.Rio.Distance != null && AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8] && AnalogeRowVisibility[0] && AnalogeRowVisibility[1] && AnalogeRowVisibility[2];
                RowVisibility[108] = XRioData.XRio.Rio.Distance != null && AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8] && AnalogeRowVisibility[0] && AnalogeRowVisibility[1] && AnalogeRowVisibility[2];
                RowVisibility[109] = XRioData.XRio.Rio.Distance != null && AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8] && AnalogeRowVisibility[0] && AnalogeRowVisibility[1] && AnalogeRowVisibility[2];
                RowVisibility[110] = XRioData.XRio.Rio.Distance != null && AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8] && AnalogeRowVisibility[0] && AnalogeRowVisibility[1] && AnalogeRowVisibility[2];
                RowVisibility[111] = XRioData.XRio.Rio.Distance != null && AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8] && AnalogeRowVisibility[0] && AnalogeRowVisibility[1] && AnalogeRowVisibility[2];
                RowVisibility[112] = XRioData.XRio.Rio.Distance != null && AnalogeRowVisibility[6] && AnalogeRowVisibility[7] && AnalogeRowVisibility[8] && AnalogeRowVisibility[0] && AnalogeRowVisibility[1] && AnalogeRowVisibility[2];
                // Row 113 is shown only in Differential mode and when IsHarmonic is false. Row 114
                // needs only Differential mode, and rows 115 to 117 need only Overcurrent mode.
                RowVisibility[113] = AnalogeOutputMode == AnalogOutputModes.Differential && !IsHarmonic;
                RowVisibility[114] = AnalogeOutputMode == AnalogOutputModes.Differential;
                RowVisibility[115] = AnalogeOutputMode == AnalogOutputModes.Overcurrent;
                RowVisibility[116] = AnalogeOutputMode == AnalogOutputModes.Overcurrent;
                RowVisibility[117] = AnalogeOutputMode == AnalogOutputModes.Overcurrent;
                // Rows 118 and 119 are always false here, whatever the mode or hardware.
                RowVisibility[118] = false;
                RowVisibility[119] = false;

                #region binary trigger
                // Each trigger row 120 to 122 needs a pair of contacts four apart: 0 with 4, 1
                // with 5, 2 with 6. For example, contacts 0 and 4 shown but 5 hidden makes row 120
                // true and row 121 false.
                RowVisibility[120] = HardwareData.BinaryInputConfig.ContactDataList[0].ShowActualBinary && HardwareData.BinaryInputConfig.ContactDataList[4].ShowActualBinary;
                RowVisibility[121] = HardwareData.BinaryInputConfig.ContactDataList[1].ShowActualBinary && HardwareData.BinaryInputConfig.ContactDataList[5].ShowActualBinary;
                RowVisibility[122] = HardwareData.BinaryInputConfig.ContactDataList[2].ShowActualBinary && HardwareData.BinaryInputConfig.ContactDataList[6].ShowActualBinary;
                // These summary rows read entries 120 to 122 just assigned above, so those three
                // lines must stay first. Row 123 and rows 127 to 129 are true if any pair is
                // complete, and rows 124 to 126 copy the individual pairs.
                RowVisibility[123] = RowVisibility[120] || RowVisibility[121] || RowVisibility[122];
                RowVisibility[124] = RowVisibility[120];
                RowVisibility[125] = RowVisibility[121];
                RowVisibility[126] = RowVisibility[122];
                RowVisibility[127] = RowVisibility[120] || RowVisibility[121] || RowVisibility[122];
                RowVisibility[128] = RowVisibility[120] || RowVisibility[121] || RowVisibility[122];
                RowVisibility[129] = RowVisibility[120] || RowVisibility[121] || RowVisibility[122];
                #endregion

                // Only rows 0 to 5 and 14 to 19, the single-channel rows, get
                // colVisibleStateComponent written. In every other row that column keeps whatever
                // value it already holds.
                DtblMain.Rows[0][FragDTBLColumn.colVisibleStateComponent.ToString()] = RowVisibility[0];
                DtblMain.Rows[1][FragDTBLColumn.colVisibleStateComponent.ToString()] = RowVisibility[1];
                DtblMain.Rows[2][FragDTBLColumn.colVisibleStateComponent.ToString()] = RowVisibility[2];
                DtblMain.Rows[3][FragDTBLColumn.colVisibleStateComponent.ToString()] = RowVisibility[3];
                DtblMain.Rows[4][FragDTBLColumn.colVisibleStateComponent.ToString()] = RowVisibility[4];
                DtblMain.Rows[5][FragDTBLColumn.colVisibleStateComponent.ToString()] = RowVisibility[5];
                DtblMain.Rows[14][FragDTBLColumn.colVisibleStateComponent.ToString()] = RowVisibility[14];
                DtblMain.Rows[15][FragDTBLColumn.colVisibleStateComponent.ToString()] = RowVisibility[15];
                DtblMain.Rows[16][FragDTBLColumn.colVisibleStateComponent.ToString()] = RowVisibility[16];
                DtblMain.Rows[17][FragDTBLColumn.colVisibleStateComponent.ToString()] = RowVisibility[17];
                DtblMain.Rows[18][FragDTBLColumn.colVisibleStateComponent.ToString()] = RowVisibility[18];
                DtblMain.Rows[19][FragDTBLColumn.colVisibleStateComponent.ToString()] = RowVisibility[19];
                // In colVisibleDetailView the channel-based result is ANDed with a mode test. Rows
                // 0 to 5 appear in detail view only in Direct or Powers mode, and only when their
                // channel is present.
                DtblMain.Rows[0][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Direct || _AnalogeOutputMode == _Powers) && RowVisibility[0];
                DtblMain.Rows[1][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Direct || _AnalogeOutputMode == _Powers) && RowVisibility[1];
                DtblMain.Rows[2][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Direct || _AnalogeOutputMode == _Powers) && RowVisibility[2];
                DtblMain.Rows[3][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Direct || _AnalogeOutputMode == _Powers) && RowVisibility[3];
                DtblMain.Rows[4][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Direct || _AnalogeOutputMode == _Powers) && RowVisibility[4];
                DtblMain.Rows[5][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Direct || _AnalogeOutputMode == _Powers) && RowVisibility[5];


                // Row 12 already includes the Line_Line test in RowVisibility, so the mode check
                // here repeats it and the result is the same.
                DtblMain.Rows[12][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode == _Line_Line && RowVisibility[12];

                // Rows 10 and 11 need SymmetricalComponents mode, and row 13 needs Line_Line or
                // SymmetricalComponents mode.
                DtblMain.Rows[10][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode == _SymmetricalComponents && RowVisibility[10];
                DtblMain.Rows[11][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode == _SymmetricalComponents && RowVisibility[11];
                DtblMain.Rows[13][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Line_Line || _AnalogeOutputMode == _SymmetricalComponents) && RowVisibility[13];


                // Rows 14 to 16 show in Direct or Line_Line mode. Rows 17 to 19 show in every mode
                // except Differential.
                DtblMain.Rows[14][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Direct || _AnalogeOutputMode == _Line_Line) && RowVisibility[14];
                DtblMain.Rows[15][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Direct || _AnalogeOutputMode == _Line_Line) && RowVisibility[15];
                DtblMain.Rows[16][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Direct || _AnalogeOutputMode == _Line_Line) && RowVisibility[16];


                DtblMain.Rows[17][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode != _Differential && RowVisibility[17];
                DtblMain.Rows[18][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode != _Differential && RowVisibility[18];
                DtblMain.Rows[19][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode != _Differential && RowVisibility[19];

                // Rows 22 to 25 show only in SymmetricalComponents mode, and rows 30 to 33 only in
                // Powers mode.
                DtblMain.Rows[22][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode == _SymmetricalComponents && RowVisibility[22];
                DtblMain.Rows[23][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode == _SymmetricalComponents && RowVisibility[23];
                DtblMain.Rows[24][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode == _SymmetricalComponents && RowVisibility[24];
                DtblMain.Rows[25][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode == _SymmetricalComponents && RowVisibility[25];

                DtblMain.Rows[30][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode == _Powers && RowVisibility[30];
                DtblMain.Rows[31][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode == _Powers && RowVisibility[31];
                DtblMain.Rows[32][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode == _Powers && RowVisibility[32];
                DtblMain.Rows[33][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode == _Powers && RowVisibility[33];


                // This narrows the mode-only rows further. Rows 39, 40 and 42 are visible in
                // RowVisibility for all Z modes but appear in detail view only for FaultValues.
                // For example, in Z_Iconstant, RowVisibility[39] is true but its detail cell is
                // false.
                DtblMain.Rows[39][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode == _FaultValues && RowVisibility[39];
                DtblMain.Rows[40][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode == _FaultValues && RowVisibility[40];
                // Rows 41 and 43 belong to the three absolute Z modes and rows 44 and 45 to the
                // three percent Z modes. Rows 46, 47 and 48 each pair one absolute mode with its
                // percent counterpart: I, V and Zs.
                DtblMain.Rows[41][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Z_Iconstant || _AnalogeOutputMode == _Z_Vconstant || _AnalogeOutputMode == _Z_Zs) && RowVisibility[41];
                DtblMain.Rows[42][FragDTBLColumn.colVisibleDetailView.ToString()] = _AnalogeOutputMode == _FaultValues && RowVisibility[42];
                DtblMain.Rows[43][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Z_Iconstant || _AnalogeOutputMode == _Z_Vconstant || _AnalogeOutputMode == _Z_Zs) && RowVisibility[43];
                DtblMain.Rows[44][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Z_Percent_I_Constant || _AnalogeOutputMode == _Z_Percent_V_Constant || _AnalogeOutputMode == _Z_Percent_Zs_Constant) && RowVisibility[44];
                DtblMain.Rows[45][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Z_Percent_I_Constant || _AnalogeOutputMode == _Z_Percent_V_Constant || _AnalogeOutputMode == _Z_Percent_Zs_Constant) && RowVisibility[45];
                DtblMain.Rows[46][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Z_Iconstant || _AnalogeOutputMode == _Z_Percent_I_Constant) && RowVisibility[46];
                DtblMain.Rows[47][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Z_Vconstant || _AnalogeOutputMode == _Z_Percent_V_Constant) && RowVisibility[47];
                DtblMain.Rows[48][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Z_Zs || _AnalogeOutputMode == _Z_Percent_Zs_Constant) && RowVisibility[48];

                // Rows 49 to 52 show in detail view only in Powers mode with channels 6 and 0
                // present. Rows 113 to 117 repeat their mode tests from RowVisibility.
                DtblMain.Rows[49][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Powers) && RowVisibility[49];
                DtblMain.Rows[50][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Powers) && RowVisibility[50];
                DtblMain.Rows[51][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Powers) && RowVisibility[51];
                DtblMain.Rows[52][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Powers) && RowVisibility[52];

                DtblMain.Rows[113][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Differential) && RowVisibility[113];
                DtblMain.Rows[114][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Differential) && RowVisibility[114];
                DtblMain.Rows[115][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Overcurrent) && RowVisibility[115];
                DtblMain.Rows[116][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Overcurrent) && RowVisibility[116];
                DtblMain.Rows[117][FragDTBLColumn.colVisibleDetailView.ToString()] = (_AnalogeOutputMode == _Overcurrent) && RowVisibility[117];
                // Rows 118, 119 and 26 to 29 are always hidden in detail view, even where
                // RowVisibility marks them true. Detail cells of rows not named in this section
                // are left unchanged.
                DtblMain.Rows[118][FragDTBLColumn.colVisibleDetailView.ToString()] = false;
                DtblMain.Rows[119][FragDTBLColumn.colVisibleDetailView.ToString()] = false;
                DtblMain.Rows[26][FragDTBLColumn.colVisibleDetailView.ToString()] = false;
                DtblMain.Rows[27][FragDTBLColumn.colVisibleDetailView.ToString()] = false;
                DtblMain.Rows[29][FragDTBLColumn.colVisibleDetailView.ToString()] = false;
                DtblMain.Rows[28][FragDTBLColumn.colVisibleDetailView.ToString()] = false;

                #region binary trigger
                // The binary trigger rows are never shown in detail view. Their RowVisibility
                // values only reach other consumers of that list.
                DtblMain.Rows[120][FragDTBLColumn.colVisibleDetailView.ToString()] = false;
                DtblMain.Rows[121][FragDTBLColumn.colVisibleDetailView.ToString()] = false;
                DtblMain.Rows[122][FragDTBLColumn.colVisibleDetailView.ToString()] = false;
                DtblMain.Rows[123][FragDTBLColumn.colVisibleDetailView.ToString()] = false;
                DtblMain.Rows[124][FragDTBLColumn.colVisibleDetailView.ToString()] = false;
                DtblMain.Rows[125][FragDTBLColumn.colVisibleDetailView.ToString()] = false;
                DtblMain.Rows[126][FragDTBLColumn.colVisibleDetailView.ToString()] = false;
                DtblMain.Rows[127][FragDTBLColumn.colVisibleDetailView.ToString()] = false;
                DtblMain.Rows[128][FragDTBLColumn.colVisibleDetailView.ToString()] = false;
                DtblMain.Rows[129][FragDTBLColumn.colVisibleDetailView.ToString()] = false;
                #endregion

                // Every row's sort index is reset to its own position on each call. This keeps a
                // mode-specific override from a previous call from persisting after the mode
                // changes; e.g. leaving SymmetricalComponents puts rows 17 to 19 back at 17 to 19.
                for (int x = 0; x < DtblMain.Rows.Count; x++)
                {
                    DtblMain.Rows[x][FragDTBLColumn.colSortIndex.ToString()] = x;
                }
                switch (AnalogeOutputMode)
                {
                    // In SymmetricalComponents mode, rows 17 to 19 take sort indices 26 to 28.
                    // That places them after row 25 and tied with rows 26 to 28, instead of
                    // directly after row 16.
                    case AnalogOutputModes.SymmetricalComponents:
                        DtblMain.Rows[17][FragDTBLColumn.colSortIndex.ToString()] = 26;
                        DtblMain.Rows[18][FragDTBLColumn.colSortIndex.ToString()] = 27;
                        DtblMain.Rows[19][FragDTBLColumn.colSortIndex.ToString()] = 28;
                        break;
                    // In Z_Iconstant mode, rows 17 to 19 take sort indices 48 to 50. They then
                    // sort after row 47, tied with rows 48 to 50. Every other mode keeps the plain
                    // positional order.
                    case AnalogOutputModes.Z_Iconstant:
                        DtblMain.Rows[17][FragDTBLColumn.colSortIndex.ToString()] = 48;
                        DtblMain.Rows[18][FragDTBLColumn.colSortIndex.ToString()] = 49;
                        DtblMain.Rows[19][FragDTBLColumn.colSortIndex.ToString()] = 50;
                        break;
                    default:
                        break;
                }
                // When IsRampOrQuickMidFrag is true, no ReadOnly flag is touched and the fields
                // keep their current editability. Otherwise each field is recomputed from the
                // mode, and some also from XRIO links.
                if (!IsRampOrQuickMidFrag)
                {
                    // The first voltage set Va1 to Va3 is editable only in Direct, Powers and
                    // Differential modes and read-only in every other mode.
                    Va1_Amplitude.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Powers && _AnalogeOutputMode != _Differential;
                    Va1_Frequency.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Powers && _AnalogeOutputMode != _Differential;
                    Va1_Phase.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Powers && _AnalogeOutputMode != _Differential;
                    Va2_Amplitude.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Powers && _AnalogeOutputMode != _Differential;
                    Va2_Frequency.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Powers && _AnalogeOutputMode != _Differential;
                    Va2_Phase.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Powers && _AnalogeOutputMode != _Differential;
                    Va3_Amplitude.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Powers && _AnalogeOutputMode != _Differential;
                    Va3_Frequency.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Powers && _AnalogeOutputMode != _Differential;
                    Va3_Phase.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Powers && _AnalogeOutputMode != _Differential;

                    // Only the phases of Vb1 to Vb3 are set here, and they are always editable.
                    // Their amplitude and frequency fields are not changed by this method.
                    Vb1_Phase.ReadOnly = false;
                    Vb2_Phase.ReadOnly = false;
                    Vb3_Phase.ReadOnly = false;

                    // The first current set Ia1 to Ia3 is editable only in Direct and Line_Line
                    // modes. The second set Ib1 to Ib3 is locked only in Differential mode.
                    Ia1_Amplitude.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Line_Line;
                    Ia1_Frequency.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Line_Line;
                    Ia1_Phase.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Line_Line;
                    Ia2_Amplitude.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Line_Line;
                    Ia2_Frequency.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Line_Line;
                    Ia2_Phase.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Line_Line;
                    Ia3_Amplitude.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Line_Line;
                    Ia3_Frequency.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Line_Line;
                    Ia3_Phase.ReadOnly = _AnalogeOutputMode != _Direct && _AnalogeOutputMode != _Line_Line;

                    Ib1_Amplitude.ReadOnly = _AnalogeOutputMode == _Differential;
                    Ib1_Frequency.ReadOnly = _AnalogeOutputMode == _Differential;
                    Ib1_Phase.ReadOnly = _AnalogeOutputMode == _Differential;
                    Ib2_Amplitude.ReadOnly = _AnalogeOutputMode == _Differential;
                    Ib2_Frequency.ReadOnly = _AnalogeOutputMode == _Differential;
                    Ib2_Phase.ReadOnly = _AnalogeOutputMode == _Differential;
                    Ib3_Amplitude.ReadOnly = _AnalogeOutputMode == _Differential;
                    Ib3_Frequency.ReadOnly = _AnalogeOutputMode == _Differential;
                    Ib3_Phase.ReadOnly = _AnalogeOutputMode == _Differential;

                    // V12 is editable only in Line_Line mode. V1 and V2 are editable only in
                    // SymmetricalComponents, while V0 is editable in both Line_Line and
                    // SymmetricalComponents.
                    V12_Amplitude.ReadOnly = !(_AnalogeOutputMode == _Line_Line);
                    V12_Phase.ReadOnly = !(_AnalogeOutputMode == _Line_Line);

                    V1_Amplitude.ReadOnly = !(_AnalogeOutputMode == _SymmetricalComponents);
                    V1_Phase.ReadOnly = !(_AnalogeOutputMode == _SymmetricalComponents);
                    V2_Amplitude.ReadOnly = !(_AnalogeOutputMode == _SymmetricalComponents);
                    V2_Phase.ReadOnly = !(_AnalogeOutputMode == _SymmetricalComponents);
                    V0_Amplitude.ReadOnly = !(_AnalogeOutputMode == _Line_Line || _AnalogeOutputMode == _SymmetricalComponents);
                    V0_Phase.ReadOnly = !(_AnalogeOutputMode == _Line_Line || _AnalogeOutputMode == _SymmetricalComponents);

                    // The current sequence fields I1, I2 and I0 are all editable only in
                    // SymmetricalComponents mode, unlike V0, which is also open in Line_Line.
                    I1_Amplitude.ReadOnly = !(_AnalogeOutputMode == _SymmetricalComponents);
                    I1_Phase.ReadOnly = !(_AnalogeOutputMode == _SymmetricalComponents);
                    I2_Amplitude.ReadOnly = !(_AnalogeOutputMode == _SymmetricalComponents);
                    I2_Phase.ReadOnly = !(_AnalogeOutputMode == _SymmetricalComponents);
                    I0_Amplitude.ReadOnly = !(_AnalogeOutputMode == _SymmetricalComponents);
                    I0_Phase.ReadOnly = !(_AnalogeOutputMode == _SymmetricalComponents);

                    //Powers Mode
                    S1_Amplitude.ReadOnly = _AnalogeOutputMode != _Powers || Sv_Amplitude.IsLinkedToXRIO || Sv_Real.IsLinkedToXRIO || Sv_Image.IsLinkedToXRIO || S1_Real.IsLinkedToXRIO || S1_Image.IsLinkedToXRIO;
                    // Outside Powers mode every S field is read-only. In Powers mode, a per-phase
                    // polar field locks when that phase's real or imaginary part is linked to
                    // XRIO, or the matching or rectangular Sv field is linked; rectangular fields
                    // lock on the opposite form. For example, linking S1_Real locks S1_Amplitude
                    // and S1_Phase but leaves S2 and S3 editable.
                    S1_Phase.ReadOnly = _AnalogeOutputMode != _Powers || Sv_Phase.IsLinkedToXRIO || Sv_Real.IsLinkedToXRIO || Sv_Image.IsLinkedToXRIO || S1_Real.IsLinkedToXRIO || S1_Image.IsLinkedToXRIO;
                    S1_Real.ReadOnly = _AnalogeOutputMode != _Powers || Sv_Real.IsLinkedToXRIO || Sv_Amplitude.IsLinkedToXRIO || Sv_Phase.IsLinkedToXRIO || S1_Amplitude.IsLinkedToXRIO || S1_Phase.IsLinkedToXRIO;
                    S1_Image.ReadOnly = _AnalogeOutputMode != _Powers || Sv_Image.IsLinkedToXRIO || Sv_Amplitude.IsLinkedToXRIO || Sv_Phase.IsLinkedToXRIO || S1_Amplitude.IsLinkedToXRIO || S1_Phase.IsLinkedToXRIO;

                    S2_Amplitude.ReadOnly = _AnalogeOutputMode != _Powers || Sv_Amplitude.IsLinkedToXRIO || Sv_Real.IsLinkedToXRIO || Sv_Image.IsLinkedToXRIO || S2_Real.IsLinkedToXRIO || S2_Image.IsLinkedToXRIO;
                    S2_Phase.ReadOnly = _AnalogeOutputMode != _Powers || Sv_Phase.IsLinkedToXRIO || Sv_Real.IsLinkedToXRIO || Sv_Image.IsLinkedToXRIO || S2_Real.IsLinkedToXRIO || S2_Image.IsLinkedToXRIO;
                    S2_Real.ReadOnly = _AnalogeOutputMode != _Powers || Sv_Real.IsLinkedToXRIO || Sv_Amplitude.IsLinkedToXRIO || Sv_Phase.IsLinkedToXRIO || S2_Amplitude.IsLinkedToXRIO || S2_Phase.IsLinkedToXRIO;
                    S2_Image.ReadOnly = _AnalogeOutputMode != _Powers || Sv_Image.IsLinkedToXRIO || Sv_Amplitude.IsLinkedToXRIO || Sv_Phase.IsLinkedToXRIO || S2_Amplitude.IsLinkedToXRIO || S2_Phase.IsLinkedToXRIO;

                    S3_Amplitude.ReadOnly = _AnalogeOutputMode != _Powers || Sv_Amplitude.IsLinkedToXRIO || Sv_Real.IsLinkedToXRIO || Sv_Image.IsLinkedToXRIO || S3_Real.IsLinkedToXRIO || S3_Image.IsLinkedToXRIO;
                    S3_Phase.ReadOnly = _AnalogeOutputMode != _Powers || Sv_Phase.IsLinkedToXRIO || Sv_Real.IsLinkedToXRIO || Sv_Image.IsLinkedToXRIO || S3_Real.IsLinkedToXRIO || S3_Image.IsLinkedToXRIO;
                    S3_Real.ReadOnly = _AnalogeOutputMode != _Powers || Sv_Real.IsLinkedToXRIO || Sv_Amplitude.IsLinkedToXRIO || Sv_Phase.IsLinkedToXRIO || S3_Amplitude.IsLinkedToXRIO || S3_Phase.IsLinkedToXRIO;
                    S3_Image.ReadOnly = _AnalogeOutputMode != _Powers || Sv_Image.IsLinkedToXRIO || Sv_Amplitude.IsLinkedToXRIO || Sv_Phase.IsLinkedToXRIO || S3_Amplitude.IsLinkedToXRIO || S3_Phase.IsLinkedToXRIO;

                    // The total Sv polar fields lock if any S1 to S3 field in either form, or
                    // Sv_Real or Sv_Image, is linked to XRIO. Sv_Real locks only on real-part or
                    // polar links, and Sv_Image only on imaginary-part or polar links. For
                    // example, linking S2_Image locks Sv_Amplitude, Sv_Phase and Sv_Image but
                    // leaves Sv_Real editable.
                    Sv_Amplitude.ReadOnly = _AnalogeOutputMode != _Powers || S1_Amplitude.IsLinkedToXRIO || S2_Amplitude.IsLinkedToXRIO || S3_Amplitude.IsLinkedToXRIO || S1_Phase.IsLinkedToXRIO || S2_Phase.IsLinkedToXRIO || S3_Phase.IsLinkedToXRIO || Sv_Real.IsLinkedToXRIO || Sv_Image.IsLinkedToXRIO || S1_Real.IsLinkedToXRIO || S1_Image.IsLinkedToXRIO || S2_Real.IsLinkedToXRIO || S2_Image.IsLinkedToXRIO || S3_Real.IsLinkedToXRIO || S3_Image.IsLinkedToXRIO;
                    Sv_Phase.ReadOnly = _AnalogeOutputMode != _Powers || S1_Amplitude.IsLinkedToXRIO || S2_Amplitude.IsLinkedToXRIO || S3_Amplitude.IsLinkedToXRIO || S1_Phase.IsLinkedToXRIO || S2_Phase.IsLinkedToXRIO || S3_Phase.IsLinkedToXRIO || Sv_Real.IsLinkedToXRIO || Sv_Image.IsLinkedToXRIO || S1_Real.IsLinkedToXRIO || S1_Image.IsLinkedToXRIO || S2_Real.IsLinkedToXRIO || S2_Image.IsLinkedToXRIO || S3_Real.IsLinkedToXRIO || S3_Image.IsLinkedToXRIO;
                    Sv_Real.ReadOnly = _AnalogeOutputMode != _Powers || S1_Real.IsLinkedToXRIO || S2_Real.IsLinkedToXRIO || S3_Real.IsLinkedToXRIO || Sv_Amplitude.IsLinkedToXRIO || Sv_Phase.IsLinkedToXRIO || S1_Amplitude.IsLinkedToXRIO || S1_Phase.IsLinkedToXRIO || S2_Amplitude.IsLinkedToXRIO || S2_Phase.IsLinkedToXRIO || S3_Amplitude.IsLinkedToXRIO || S3_Phase.IsLinkedToXRIO;
                    Sv_Image.ReadOnly = _AnalogeOutputMode != _Powers || S1_Image.IsLinkedToXRIO || S2_Image.IsLinkedToXRIO || S3_Image.IsLinkedToXRIO || Sv_Amplitude.IsLinkedToXRIO || Sv_Phase.IsLinkedToXRIO || S1_Amplitude.IsLinkedToXRIO || S1_Phase.IsLinkedToXRIO || S2_Amplitude.IsLinkedToXRIO || S2_Phase.IsLinkedToXRIO || S3_Amplitude.IsLinkedToXRIO || S3_Phase.IsLinkedToXRIO;
                    // The fault voltage and current amplitude and phase are editable only in
                    // FaultValues mode.
                    VFault_Amplitude.ReadOnly = !(_AnalogeOutputMode == _FaultValues);
                    VFault_Phase.ReadOnly = !(_AnalogeOutputMode == _FaultValues);
                    IFault_Amplitude.ReadOnly = !(_AnalogeOutputMode == _FaultValues);
                    IFault_Phase.ReadOnly = !(_AnalogeOutputMode == _FaultValues);

                    // ZFault amplitude, real and imaginary are editable in the three absolute Z
                    // modes, while the phase is also editable in the three percent modes. Within
                    // those modes, polar fields lock when a rectangular part is linked to XRIO,
                    // and the reverse.
                    ZFault_Amplitude.ReadOnly = !(_AnalogeOutputMode == _Z_Iconstant || _AnalogeOutputMode == _Z_Vconstant || _AnalogeOutputMode == _Z_Zs) || ZFault_Real.IsLinkedToXRIO || ZFault_Image.IsLinkedToXRIO;
                    ZFault_Phase.ReadOnly = !(_AnalogeOutputMode == _Z_Iconstant || _AnalogeOutputMode == _Z_Vconstant || _AnalogeOutputMode == _Z_Zs || _AnalogeOutputMode == _Z_Percent_I_Constant || _AnalogeOutputMode == _Z_Percent_V_Constant || _AnalogeOutputMode == _Z_Percent_Zs_Constant) || ZFault_Real.IsLinkedToXRIO || ZFault_Image.IsLinkedToXRIO;
                    ZFault_Real.ReadOnly = !(_AnalogeOutputMode == _Z_Iconstant || _AnalogeOutputMode == _Z_Vconstant || _AnalogeOutputMode == _Z_Zs) || ZFault_Amplitude.IsLinkedToXRIO || ZFault_Phase.IsLinkedToXRIO;
                    ZFault_Image.ReadOnly = !(_AnalogeOutputMode == _Z_Iconstant || _AnalogeOutputMode == _Z_Vconstant || _AnalogeOutputMode == _Z_Zs) || ZFault_Amplitude.IsLinkedToXRIO || ZFault_Phase.IsLinkedToXRIO;

                    ZPercent.ReadOnly = !(_AnalogeOutputMode == _Z_Percent_I_Constant || _AnalogeOutputMode == _Z_Percent_V_Constant || _AnalogeOutputMode == _Z_Percent_Zs_Constant);

                    VTest.ReadOnly = !(_AnalogeOutputMode == _Z_Vconstant || _AnalogeOutputMode == _Z_Percent_V_Constant);
                    ITest.ReadOnly = !(_AnalogeOutputMode == _Z_Iconstant || _AnalogeOutputMode == _Z_Percent_I_Constant);
                    SIR.ReadOnly = !(_AnalogeOutputMode == _Z_Zs || _AnalogeOutputMode == _Z_Percent_Zs_Constant);
                }
            }
        }
    }
}
