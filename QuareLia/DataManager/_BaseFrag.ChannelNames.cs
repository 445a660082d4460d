/*
 * Keeps the signal-column text of the frag's main DataTable in step with hardware channel labels,
 * protection settings and calculated-operation titles. It also decides which value cells of a ramp
 * or quick mid frag stay editable for the current analog output mode. Rows are addressed by the
 * integer value of PowerTypes, so DtblMain must hold its rows in that order, and each colSignal
 * cell must be a Content. Channel labels come from two private overloads that scan the software
 * channel lists in HardwareData. The read-only pass zeroes every cell it locks, so later rules in
 * that pass see values that earlier rules may already have cleared.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System;
using QuareLia.Arithmetic;
using QuareLia.Rio;
using QuareLia.ComponentModel;
using System.ComponentModel;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Base frag is the main data element in our structure , it has data of analog parameters and binary and...
    /// </summary>
    public partial class _BaseFrag: ICloneable, IDisposable
    {
        /// <summary>
        /// Appends one row whose values are matched to the table's columns by position, so the
        /// array below must keep the same column order as DTBL.
        /// </summary>
        private void AddNewRowOnMainDTBL(DataTable DTBL, Content signal, Content magnitude, Content harmonic1, Content phase, Content frequency,
            Content real, Content imaginary, object arrowVector, bool visibleArrow, bool visibleVectorView, bool visibleStateComponent, bool visibleDetailView, Color colorArrow)
        {
            // Taken before the add, this is the zero-based position the new row will occupy; an
            // empty table gives 0, and a table with 12 rows gives 12.
            int index = DTBL.Rows.Count;
            // The position is written into the last two columns, so each new row starts with both
            // of them equal to its own row index.
            DTBL.Rows.Add(new object[] { signal, magnitude, harmonic1, phase, frequency, real, imaginary, arrowVector, visibleArrow, visibleVectorView,
                    visibleStateComponent, visibleDetailView, colorArrow,index,index
            });
        }

        /// <summary>
        /// Link between content inside a fragout.
        /// </summary>
        public void UpdateLinks(bool changeValueOfLinkedContentAfterLoad=true)
        {
            // When the flag is false nothing runs, so linked contents keep the values they were
            // loaded with; the parameter defaults to true.
            if (changeValueOfLinkedContentAfterLoad)
                QuareLia.Utilities.UpdateValueByLink(this, null);
        }

        /// <summary>
        /// Rewrites the display text of fixed rows as a description, a colon and the label of the
        /// hardware channel mapped to that signal; cell values are left alone.
        /// </summary>
        public void UpdateChannelName()
        {
            // Without a table there is nothing to label, so every step below is skipped.
            if (DtblMain != null)
            {
                // The marker is added when any one of the three settings is present and matches; a
                // null section is skipped rather than dereferenced. Only the IL1 to IL3 rows and
                // the IE, IE_B and IFault rows receive it.
                string arrowChar =
                    (RioData.Distance != null && RioData.Distance.ProtectedObject.CTStarPoint == CTStarPointTypes_Dir.BUS) ||
                    (RioData.Overcurrent != null && RioData.Overcurrent.CT.CTGrounding == OvercurrentCTGroundings.FROMPROTECTEDOBJECT) ||
                    (RioData.Transducer != null && RioData.Transducer.CTStarPoint == CTStarPointTypes_Towards.BUS) ? "⇅" : "";

                (DtblMain.Rows[(int)PowerTypes.VL1E][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    PowerTypes.VL1E.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL1E);
                (DtblMain.Rows[(int)PowerTypes.VL2E][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    PowerTypes.VL2E.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL2E);
                (DtblMain.Rows[(int)PowerTypes.VL3E][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    PowerTypes.VL3E.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL3E);

                (DtblMain.Rows[(int)PowerTypes.VL1E_1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    PowerTypes.VL1E_1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL1E_1);
                (DtblMain.Rows[(int)PowerTypes.VL2E_1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    PowerTypes.VL2E_1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL2E_1);
                (DtblMain.Rows[(int)PowerTypes.VL3E_1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    PowerTypes.VL3E_1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL3E_1);

                (DtblMain.Rows[(int)PowerTypes.IL1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    arrowChar + PowerTypes.IL1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputI.IL1);
                (DtblMain.Rows[(int)PowerTypes.IL2][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    arrowChar + PowerTypes.IL2.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputI.IL2);
                (DtblMain.Rows[(int)PowerTypes.IL3][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    arrowChar + PowerTypes.IL3.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputI.IL3);

                (DtblMain.Rows[(int)PowerTypes.IL1_1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    PowerTypes.IL1_1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputI.IL1_1);
                (DtblMain.Rows[(int)PowerTypes.IL2_1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    PowerTypes.IL2_1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputI.IL2_1);
                (DtblMain.Rows[(int)PowerTypes.IL3_1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    PowerTypes.IL3_1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputI.IL3_1);

                (DtblMain.Rows[(int)PowerTypes.IE][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    arrowChar + PowerTypes.IE.GetDescription();
                (DtblMain.Rows[(int)PowerTypes.IE_B][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    arrowChar + PowerTypes.IE_B.GetDescription();
                (DtblMain.Rows[(int)PowerTypes.IFault][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    arrowChar + PowerTypes.IFault.GetDescription();

                (DtblMain.Rows[(int)PowerTypes.Actual_VL1E][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual: " + PowerTypes.VL1E.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL1E);
                (DtblMain.Rows[(int)PowerTypes.Actual_VL2E][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual: " + PowerTypes.VL2E.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL2E);
                (DtblMain.Rows[(int)PowerTypes.Actual_VL3E][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual: " + PowerTypes.VL3E.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL3E);

                (DtblMain.Rows[(int)PowerTypes.Actual_VL1E_1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual: " + PowerTypes.VL1E_1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL1E_1);
                (DtblMain.Rows[(int)PowerTypes.Actual_VL2E_1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual: " + PowerTypes.VL2E_1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL2E_1);
                (DtblMain.Rows[(int)PowerTypes.Actual_VL3E_1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual: " + PowerTypes.VL3E_1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL3E_1);

                (DtblMain.Rows[(int)PowerTypes.Actual_IL1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual: " + PowerTypes.IL1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputI.IL1);
                (DtblMain.Rows[(int)PowerTypes.Actual_IL2][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual: " + PowerTypes.IL2.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputI.IL2);
                (DtblMain.Rows[(int)PowerTypes.Actual_IL3][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual: " + PowerTypes.IL3.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputI.IL3);

                (DtblMain.Rows[(int)PowerTypes.Actual_IL1_1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual: " + PowerTypes.IL1_1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputI.IL1_1);
                (DtblMain.Rows[(int)PowerTypes.Actual_IL2_1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual: " + PowerTypes.IL2_1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputI.IL2_1);
                (DtblMain.Rows[(int)PowerTypes.Actual_IL3_1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual: " + PowerTypes.IL3_1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputI.IL3_1);

                (DtblMain.Rows[(int)PowerTypes.Current_VL1E][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual Current: " + PowerTypes.VL1E.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL1E);
                (DtblMain.Rows[(int)PowerTypes.Current_VL2E][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual Current: " + PowerTypes.VL2E.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL2E);
                (DtblMain.Rows[(int)PowerTypes.Current_VL3E][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual Current: " + PowerTypes.VL3E.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL3E);

                (DtblMain.Rows[(int)PowerTypes.Current_VL1E_1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual Current: " + PowerTypes.VL1E_1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL1E_1);
                (DtblMain.Rows[(int)PowerTypes.Current_VL2E_1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual Current: " + PowerTypes.VL2E_1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL2E_1);
                (DtblMain.Rows[(int)PowerTypes.Current_VL3E_1][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                    "Actual Current: " + PowerTypes.VL3E_1.GetDescription() + ": " + GetLabelOfSelectedChannels(AnalogOutputV.VL3E_1);

            }

            // This second block writes the binary input rows and has its own null check.
            if (DtblMain != null)
            {
                // Incrementing the enum steps through consecutive integer values from Bin1 to
                // Bin8, so every row in that range is relabelled. The contact list index is the
                // row index minus 71: a row at 71 reads entry 0, and the next seven rows read
                // entries 1 to 7.
                for (PowerTypes pType = PowerTypes.Bin1; pType <= PowerTypes.Bin8; pType++)
                {
                    (DtblMain.Rows[(int)pType][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                        pType.GetDescription() + ": " + HardwareData.BinaryInputConfig.ContactDataList[(int)pType - 71].Label;

                }
            }
        }
        /// <summary>
        /// Writes a display title onto each calculated-channel row from the matching entry in the
        /// operation list.
        /// </summary>
        public void UpdateCalculatedChannelName(List<SaveAndLoadOperationParameters> operationList)
        {
            // A null table makes this method do nothing, even when the list is null or short.
            if (DtblMain != null)
            {
                // Rows 81 to 100 inclusive are 20 rows, and row i takes entry i - 81. Row 81 reads
                // entry 0 and row 100 reads entry 19, so the list must hold at least 20 entries or
                // indexing throws.
                for (int i = 81; i <= 100; i++)
                {
                    (DtblMain.Rows[i][FragDTBLColumn.colSignal.ToString()] as Content).SText =
                        operationList[i - 81].OperationGraph_Title;
                }
            }
        }
        /// <summary>
        /// Looks up the label of the voltage output channel whose software target equals the given
        /// signal, returning an empty string when no channel matches.
        /// </summary>
        private string GetLabelOfSelectedChannels(AnalogOutputV target)
        {
            // The empty string serves both as the "not found" result and as the signal to keep
            // scanning.
            string res = "";
            // The scan ends at the first match because res stops being empty. If a matching
            // channel has an empty label, though, scanning goes on and a later match can supply
            // the label.
            for (int i = 0; i < Constants.AnalogVoltageOutputCount && res == ""; i++)
            {
                // Target is cast to the voltage enum, so the comparison relies on channel targets
                // sharing that enum's integer values.
                if ((AnalogOutputV)HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[i].Target == target)
                    res = HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[i].Label;
            }
            return res;
        }
        /// <summary>
        /// Works the same way as the voltage overload, but over the current output channels and the
        /// current enum.
        /// </summary>
        private string GetLabelOfSelectedChannels(AnalogOutputI target)
        {
            string res = "";
            // The upper bound is the current output count, which may differ from the voltage count
            // used above.
            for (int i = 0; i < Constants.AnalogCurrentOutputCount && res == ""; i++)
            {
                if ((AnalogOutputI)HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[i].Target == target)
                    res = HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[i].Label;
            }
            return res;
        }
        /// <summary>
        /// Sets which cells the user may edit for the frag's analog output mode. In most groups a
        /// locked cell is also reset to 0, but the Va, Ia, V12, V0 to V2 and I0 to I2 cells keep
        /// their values when locked.
        /// </summary>
        public void UpdateRampCellReadonly(_BaseFrag Frag0)
        {
            // Only ramp or quick mid frags are handled; any other frag throws before a cell is
            // touched.
            if (!IsRampOrQuickMidFrag)
                throw new NotImplementedException();
            // Each of the twelve phase cells of the four generator groups is passed through
            // ChangeToFraqNot0 before the read-only rules run.
            ChangeToFraqNot0(Va1_Phase);
            ChangeToFraqNot0(Va2_Phase);
            ChangeToFraqNot0(Va3_Phase);

            ChangeToFraqNot0(Vb1_Phase);
            ChangeToFraqNot0(Vb2_Phase);
            ChangeToFraqNot0(Vb3_Phase);

            ChangeToFraqNot0(Ia1_Phase);
            ChangeToFraqNot0(Ia2_Phase);
            ChangeToFraqNot0(Ia3_Phase);

            ChangeToFraqNot0(Ib1_Phase);
            ChangeToFraqNot0(Ib2_Phase);
            ChangeToFraqNot0(Ib3_Phase);

            // Short local aliases keep the long mode comparisons below readable; they are plain
            // copies of enum values.
            var curMode = this.AnalogeOutputMode;
            var Direct = AnalogOutputModes.Direct;
            var L2L = AnalogOutputModes.Line_Line;
            var Powers = AnalogOutputModes.Powers;
            var SCs = AnalogOutputModes.SymmetricalComponents;
            var Fault = AnalogOutputModes.FaultValues;
            var Z_I = AnalogOutputModes.Z_Iconstant;
            var Z_I_P = AnalogOutputModes.Z_Percent_I_Constant;
            var Z_V = AnalogOutputModes.Z_Vconstant;
            var Z_V_P = AnalogOutputModes.Z_Percent_V_Constant;
            var Z_Z = AnalogOutputModes.Z_Zs;
            var Z_Z_P = AnalogOutputModes.Z_Percent_Zs_Constant;

            // Va amplitude and phase can be edited in Direct or Powers mode, but Va frequency only
            // in Direct mode.
            Va1_Amplitude.ReadOnly = curMode != Direct && curMode != Powers;
            Va1_Frequency.ReadOnly = curMode != Direct;
            Va1_Phase.ReadOnly = curMode != Direct && curMode != Powers;
            Va2_Amplitude.ReadOnly = curMode != Direct && curMode != Powers;
            Va2_Frequency.ReadOnly = curMode != Direct;
            Va2_Phase.ReadOnly = curMode != Direct && curMode != Powers;
            Va3_Amplitude.ReadOnly = curMode != Direct && curMode != Powers;
            Va3_Frequency.ReadOnly = curMode != Direct;
            Va3_Phase.ReadOnly = curMode != Direct && curMode != Powers;

            // The Vb and Ib phase cells stay editable in every mode.
            Vb1_Phase.ReadOnly = false;
            Vb2_Phase.ReadOnly = false;
            Vb3_Phase.ReadOnly = false;

            // Ia amplitude and phase can be edited in Direct or Line_Line mode, while Ia frequency
            // follows the Direct-only rule used for Va.
            Ia1_Amplitude.ReadOnly = curMode != Direct && curMode != L2L;
            Ia1_Frequency.ReadOnly = curMode != Direct;
            Ia1_Phase.ReadOnly = curMode != Direct && curMode != L2L;
            Ia2_Amplitude.ReadOnly = curMode != Direct && curMode != L2L;
            Ia2_Frequency.ReadOnly = curMode != Direct;
            Ia2_Phase.ReadOnly = curMode != Direct && curMode != L2L;
            Ia3_Amplitude.ReadOnly = curMode != Direct && curMode != L2L;
            Ia3_Frequency.ReadOnly = curMode != Direct;
            Ia3_Phase.ReadOnly = curMode != Direct && curMode != L2L;

            Ib1_Phase.ReadOnly = false;
            Ib2_Phase.ReadOnly = false;
            Ib3_Phase.ReadOnly = false;

            // The line-to-line and symmetrical-component cells open only in their own modes. V0 is
            // the one exception, being editable in either Line_Line or SymmetricalComponents mode.
            V12_Amplitude.ReadOnly = curMode != L2L;
            V12_Phase.ReadOnly = curMode != L2L;
            V1_Amplitude.ReadOnly = curMode != SCs;
            V1_Phase.ReadOnly = curMode != SCs;
            V2_Amplitude.ReadOnly = curMode != SCs;
            V2_Phase.ReadOnly = curMode != SCs;
            V0_Amplitude.ReadOnly = curMode != L2L && curMode != SCs;
            V0_Phase.ReadOnly = curMode != L2L && curMode != SCs;
            I1_Amplitude.ReadOnly = curMode != SCs;
            I1_Phase.ReadOnly = curMode != SCs;
            I2_Amplitude.ReadOnly = curMode != SCs;
            I2_Phase.ReadOnly = curMode != SCs;
            I0_Amplitude.ReadOnly = curMode != SCs;
            I0_Phase.ReadOnly = curMode != SCs;
            // Each per-phase power can be entered either in polar form (amplitude and phase) or in
            // rectangular form (real and image), and never together with a total Sv value. A cell
            // locks outside Powers mode or once a conflicting cell holds a non-zero value.
            S1_Amplitude.ReadOnly = curMode != Powers ||
                Sv_Amplitude.Value != 0 || Sv_Real.Value != 0 || Sv_Image.Value != 0 ||
                S1_Real.Value != 0 || S1_Image.Value != 0;
            // Zeroing a locked cell at once matters, because the checks that follow read these
            // values. For example, in Powers mode with only S1_Real = 5, S1_Amplitude and S1_Phase
            // lock and become 0, S1_Real stays editable, and the Sv cells lock further down.
            if (S1_Amplitude.ReadOnly) S1_Amplitude.Value = 0;
            // The phase rule checks Sv_Phase where the amplitude rule checked Sv_Amplitude, so
            // each polar cell looks at its own Sv counterpart and at both rectangular cells.
            S1_Phase.ReadOnly = curMode != Powers ||
                Sv_Phase.Value != 0 || Sv_Real.Value != 0 || Sv_Image.Value != 0 ||
                S1_Real.Value != 0 || S1_Image.Value != 0;
            if (S1_Phase.ReadOnly) S1_Phase.Value = 0;
            // The rectangular cells lock when any polar value of the same phase or of Sv is
            // non-zero, or when the matching Sv rectangular value is non-zero.
            S1_Real.ReadOnly = curMode != Powers ||
                Sv_Real.Value != 0 || Sv_Amplitude.Value != 0 || Sv_Phase.Value != 0 ||
                S1_Amplitude.Value != 0 || S1_Phase.Value != 0;
            if (S1_Real.ReadOnly) S1_Real.Value = 0;
            S1_Image.ReadOnly = curMode != Powers ||
                Sv_Image.Value != 0 || Sv_Amplitude.Value != 0 || Sv_Phase.Value != 0 ||
                S1_Amplitude.Value != 0 || S1_Phase.Value != 0;
            if (S1_Image.ReadOnly) S1_Image.Value = 0;
            // S2 follows the same pattern as S1, checking only its own phase's cells and the Sv
            // cells.
            S2_Amplitude.ReadOnly = curMode != Powers ||
                Sv_Amplitude.Value != 0 || Sv_Real.Value != 0 || Sv_Image.Value != 0 ||
                S2_Real.Value != 0 || S2_Image.Value != 0;
            if (S2_Amplitude.ReadOnly) S2_Amplitude.Value = 0;
            S2_Phase.ReadOnly = curMode != Powers ||
                Sv_Phase.Value != 0 || Sv_Real.Value != 0 || Sv_Image.Value != 0 ||
                S2_Real.Value != 0 || S2_Image.Value != 0;
            if (S2_Phase.ReadOnly) S2_Phase.Value = 0;
            S2_Real.ReadOnly = curMode != Powers ||
                Sv_Real.Value != 0 || Sv_Amplitude.Value != 0 || Sv_Phase.Value != 0 ||
                S2_Amplitude.Value != 0 || S2_Phase.Value != 0;
            if (S2_Real.ReadOnly) S2_Real.Value = 0;
            S2_Image.ReadOnly = curMode != Powers ||
                Sv_Image.Value != 0 || Sv_Amplitude.Value != 0 || Sv_Phase.Value != 0 ||
                S2_Amplitude.Value != 0 || S2_Phase.Value != 0;
            if (S2_Image.ReadOnly) S2_Image.Value = 0;
            // S3 follows the same pattern again, closing the per-phase block.
            S3_Amplitude.ReadOnly = curMode != Powers ||
                Sv_Amplitude.Value != 0 || Sv_Real.Value != 0 || Sv_Image.Value != 0 ||
                S3_Real.Value != 0 || S3_Image.Value != 0;
            if (S3_Amplitude.ReadOnly) S3_Amplitude.Value = 0;
            S3_Phase.ReadOnly = curMode != Powers ||
                Sv_Phase.Value != 0 || Sv_Real.Value != 0 || Sv_Image.Value != 0 ||
                S3_Real.Value != 0 || S3_Image.Value != 0;
            if (S3_Phase.ReadOnly) S3_Phase.Value = 0;
            S3_Real.ReadOnly = curMode != Powers ||
                Sv_Real.Value != 0 || Sv_Amplitude.Value != 0 || Sv_Phase.Value != 0 ||
                S3_Amplitude.Value != 0 || S3_Phase.Value != 0;
            if (S3_Real.ReadOnly) S3_Real.Value = 0;
            S3_Image.ReadOnly = curMode != Powers ||
                Sv_Image.Value != 0 || Sv_Amplitude.Value != 0 || Sv_Phase.Value != 0 ||
                S3_Amplitude.Value != 0 || S3_Phase.Value != 0;
            if (S3_Image.ReadOnly) S3_Image.Value = 0;

            // The total Sv is evaluated after all three phases, so it sees their values after any
            // zeroing above. Any non-zero per-phase power, in either form, locks every Sv cell.
            Sv_Amplitude.ReadOnly = curMode != Powers ||
                S1_Amplitude.Value != 0 || S2_Amplitude.Value != 0 || S3_Amplitude.Value != 0 ||
                S1_Phase.Value != 0 || S2_Phase.Value != 0 || S3_Phase.Value != 0 ||
                Sv_Real.Value != 0 || Sv_Image.Value != 0 ||
                S1_Real.Value != 0 || S1_Image.Value != 0 ||
                S2_Real.Value != 0 || S2_Image.Value != 0 ||
                S3_Real.Value != 0 || S3_Image.Value != 0;
            if (Sv_Amplitude.ReadOnly) Sv_Amplitude.Value = 0;
            // Like the amplitude, Sv_Phase locks when Sv already has a non-zero rectangular value.
            Sv_Phase.ReadOnly = curMode != Powers ||
                S1_Amplitude.Value != 0 || S2_Amplitude.Value != 0 || S3_Amplitude.Value != 0 ||
                S1_Phase.Value != 0 || S2_Phase.Value != 0 || S3_Phase.Value != 0 ||
                Sv_Real.Value != 0 || Sv_Image.Value != 0 ||
                S1_Real.Value != 0 || S1_Image.Value != 0 ||
                S2_Real.Value != 0 || S2_Image.Value != 0 ||
                S3_Real.Value != 0 || S3_Image.Value != 0;
            if (Sv_Phase.ReadOnly) Sv_Phase.Value = 0;
            // Sv_Real and Sv_Image lock when Sv has a polar value or any per-phase S is non-zero,
            // except the per-phase image for Sv_Real and the per-phase real for Sv_Image.
            Sv_Real.ReadOnly = curMode != Powers ||
                S1_Real.Value != 0 || S2_Real.Value != 0 || S3_Real.Value != 0 ||
                Sv_Amplitude.Value != 0 || Sv_Phase.Value != 0 ||
                S1_Amplitude.Value != 0 || S1_Phase.Value != 0 ||
                S2_Amplitude.Value != 0 || S2_Phase.Value != 0 ||
                S3_Amplitude.Value != 0 || S3_Phase.Value != 0;
            if (Sv_Real.ReadOnly) Sv_Real.Value = 0;
            Sv_Image.ReadOnly = curMode != Powers ||
                S1_Image.Value != 0 || S2_Image.Value != 0 || S3_Image.Value != 0 ||
                Sv_Amplitude.Value != 0 || Sv_Phase.Value != 0 ||
                S1_Amplitude.Value != 0 || S1_Phase.Value != 0 ||
                S2_Amplitude.Value != 0 || S2_Phase.Value != 0 ||
                S3_Amplitude.Value != 0 || S3_Phase.Value != 0;
            if (Sv_Image.ReadOnly) Sv_Image.Value = 0;
            // The fault voltage and current cells open only in FaultValues mode and are cleared in
            // every other mode.
            VFault_Amplitude.ReadOnly = curMode != Fault;
            if (VFault_Amplitude.ReadOnly) VFault_Amplitude.Value = 0;
            VFault_Phase.ReadOnly = curMode != Fault;
            if (VFault_Phase.ReadOnly) VFault_Phase.Value = 0;
            IFault_Amplitude.ReadOnly = curMode != Fault;
            if (IFault_Amplitude.ReadOnly) IFault_Amplitude.Value = 0;
            IFault_Phase.ReadOnly = curMode != Fault;
            if (IFault_Phase.ReadOnly) IFault_Phase.Value = 0;
            // Because && binds tighter than ||, this reads as "not one of the three non-percent
            // impedance modes, or a rectangular value is set".
            ZFault_Amplitude.ReadOnly = curMode != Z_I && curMode != Z_V && curMode != Z_Z ||
                ZFault_Real.Value != 0 || ZFault_Image.Value != 0;
            if (ZFault_Amplitude.ReadOnly) ZFault_Amplitude.Value = 0;
            // The phase stays editable in the percent modes as well, and only ZFault_Real is
            // checked here. ZFault_Real is tested before the step below may zero it, so a non-zero
            // real left from another mode locks and clears the phase on this pass.
            ZFault_Phase.ReadOnly = curMode != Z_I && curMode != Z_V && curMode != Z_Z
                && curMode != Z_I_P && curMode != Z_V_P && curMode != Z_Z_P
                || ZFault_Real.Value != 0;
            if (ZFault_Phase.ReadOnly) ZFault_Phase.Value = 0;
            // Rectangular impedance entry is open only in the three non-percent modes, and only
            // while amplitude and phase are both 0.
            ZFault_Real.ReadOnly = curMode != Z_I && curMode != Z_V && curMode != Z_Z ||
                ZFault_Amplitude.Value != 0 || ZFault_Phase.Value != 0;
            if (ZFault_Real.ReadOnly) ZFault_Real.Value = 0;
            ZFault_Image.ReadOnly = curMode != Z_I && curMode != Z_V && curMode != Z_Z ||
                ZFault_Amplitude.Value != 0 || ZFault_Phase.Value != 0;
            if (ZFault_Image.ReadOnly) ZFault_Image.Value = 0;
            // ZPercent is editable in the three percent modes only.
            ZPercent.ReadOnly = curMode != Z_I_P && curMode != Z_V_P && curMode != Z_Z_P;
            if (ZPercent.ReadOnly) ZPercent.Value = 0;
            // VTest belongs to the two constant-voltage modes, ITest to the two constant-current
            // modes and SIR to the two source-impedance modes. In any other mode each is locked
            // and set to 0.
            VTest.ReadOnly = curMode != Z_V && curMode != Z_V_P;
            if (VTest.ReadOnly) VTest.Value = 0;
            ITest.ReadOnly = curMode != Z_I && curMode != Z_I_P;
            if (ITest.ReadOnly) ITest.Value = 0;
            SIR.ReadOnly = curMode != Z_Z && curMode != Z_Z_P;
            if (SIR.ReadOnly) SIR.Value = 0;
        }

    }
}
