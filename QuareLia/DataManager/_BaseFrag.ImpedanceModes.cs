/*
 * Computes output-mode values and row visibility for an impedance fault table, fills
 * measured-deviation cells in the main table, presets channel phases and frequencies, and
 * refreshes derived data after link changes. FMaxMinZFaultZIconstant and FMaxMinZFaultZVconstant
 * open the limits of ZPercent and the ZFault contents to the Constants.DoubleMax/DoubleMin range.
 * Each then writes three derived values into rows 0–2 of DtblAnalogOutputMode, shows those rows
 * and hides rows 3–19. FVisibleZSKSMode instead hides rows 0–2 and shows a subset of rows 3–19
 * chosen by ConstantSourceImpedanceType. The row indexes assume DtblAnalogOutputMode holds at
 * least 20 rows in a fixed order.
 */
using QuareLia.Arithmetic;
using System;
namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
        /// <summary>
        /// The three values are voltage-over-current ratios built from Vmax and ITest. Row 0
        /// divides by the magnitude of 1 + KL. Example: with Vmax = 100, |1 + KL| = 1.5 and ITest =
        /// 10, row 0 = 100 / 15 ≈ 6.67, row 1 = 100 · 1.732 / 20 ≈ 8.66 and row 2 = 100 / 10 = 10.
        /// </summary>
        private void FMaxMinZFaultZIconstant()
        {
            // The chained assignment gives all four contents the same bound, so none of them is
            // clamped by a limit left over from another mode.
            ZPercent.Max = ZFault_Amplitude.Max = ZFault_Real.Max = ZFault_Image.Max = Constants.DoubleMax;
            ZPercent.Min = ZFault_Amplitude.Min = ZFault_Real.Min = ZFault_Image.Min = Constants.DoubleMin;

            ((Content)DtblAnalogOutputMode.Rows[0][DTBLAnalogOutputModeColumn.colValue.ToString()]).Value = Vmax / (new Complex(1 + KL).Magnitude * ITest.Value);
            ((Content)DtblAnalogOutputMode.Rows[1][DTBLAnalogOutputModeColumn.colValue.ToString()]).Value = Vmax * Constants.Sqrt3 / (2 * ITest.Value);
            ((Content)DtblAnalogOutputMode.Rows[2][DTBLAnalogOutputModeColumn.colValue.ToString()]).Value = Vmax / ITest.Value;
            // Only the three rows filled above are shown. Every other row of the 20 is hidden
            // explicitly, so entries left visible by FVisibleZSKSMode disappear.
            DtblAnalogOutputMode.Rows[0][DTBLAnalogOutputModeColumn.colVisible.ToString()] = true;
            DtblAnalogOutputMode.Rows[1][DTBLAnalogOutputModeColumn.colVisible.ToString()] = true;
            DtblAnalogOutputMode.Rows[2][DTBLAnalogOutputModeColumn.colVisible.ToString()] = true;
            DtblAnalogOutputMode.Rows[3][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[4][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[5][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[6][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[7][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[8][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[9][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[10][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[11][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[12][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[13][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[14][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[15][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[16][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[17][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[18][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[19][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;

        }
        /// <summary>
        /// This variant fixes VTest and divides by Imax. Rows 0 and 1 get VTest / (2 · Imax) and
        /// row 2 gets twice that. Example: VTest = 100 and Imax = 5 give 10, 10 and 20.
        /// </summary>
        private void FMaxMinZFaultZVconstant()
        {
            ZPercent.Max = ZFault_Amplitude.Max = ZFault_Real.Max = ZFault_Image.Max = Constants.DoubleMax;
            ZPercent.Min = ZFault_Amplitude.Min = ZFault_Real.Min = ZFault_Image.Min = Constants.DoubleMin;
            ((Content)DtblAnalogOutputMode.Rows[0][DTBLAnalogOutputModeColumn.colValue.ToString()]).Value = VTest.Value / (2 * Imax);
            ((Content)DtblAnalogOutputMode.Rows[1][DTBLAnalogOutputModeColumn.colValue.ToString()]).Value = VTest.Value / (2 * Imax);
            ((Content)DtblAnalogOutputMode.Rows[2][DTBLAnalogOutputModeColumn.colValue.ToString()]).Value = 2 * (VTest.Value / (2 * Imax));
            // Visibility matches FMaxMinZFaultZIconstant: rows 0–2 are shown and rows 3–19 are
            // hidden.
            DtblAnalogOutputMode.Rows[0][DTBLAnalogOutputModeColumn.colVisible.ToString()] = true;
            DtblAnalogOutputMode.Rows[1][DTBLAnalogOutputModeColumn.colVisible.ToString()] = true;
            DtblAnalogOutputMode.Rows[2][DTBLAnalogOutputModeColumn.colVisible.ToString()] = true;
            DtblAnalogOutputMode.Rows[3][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[4][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[5][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[6][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[7][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[8][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[9][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[10][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[11][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[12][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[13][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[14][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[15][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[16][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[17][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[18][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[19][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
        }


        /// <summary>
        /// Only the Max of ZFault_Amplitude and ZPercent is raised here. Their Min values and the
        /// limits of ZFault_Real and ZFault_Image keep whatever they held before.
        /// </summary>
        public void FVisibleZSKSMode()
        {
            ZFault_Amplitude.Max = Constants.DoubleMax;
            ZPercent.Max = Constants.DoubleMax;
            bool _ZSKS = ConstantSourceImpedanceType == ConstantSourceImpedanceTypes.ZsKs;
            bool _Zs1Zs0 = ConstantSourceImpedanceType == ConstantSourceImpedanceTypes.Zs1Zs0;
            bool _RS_x0RS = ConstantSourceImpedanceType == ConstantSourceImpedanceTypes.RsXsRsersXsexs;
            bool _SIR_KS = ConstantSourceImpedanceType == ConstantSourceImpedanceTypes.SirKs;
            bool _SSCXR = ConstantSourceImpedanceType == ConstantSourceImpedanceTypes.SscXr;
            bool _ISCXR = ConstantSourceImpedanceType == ConstantSourceImpedanceTypes.IscXr;
            // Rows 0–2 belong to the constant-current and constant-voltage modes, so they are
            // hidden for every source-impedance type.
            DtblAnalogOutputMode.Rows[0][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[1][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            DtblAnalogOutputMode.Rows[2][DTBLAnalogOutputModeColumn.colVisible.ToString()] = false;
            // Row sets by type: ZsKs shows rows 4–7. Zs1Zs0 shows 4, 5, 8 and 9. SirKs shows 3, 5,
            // 6 and 7. RsXsRsersXsexs shows 10–13. SscXr shows 14, 16, 17 and 19. IscXr shows 15,
            // 16, 18 and 19. Any other type leaves all 20 rows hidden.
            DtblAnalogOutputMode.Rows[3][DTBLAnalogOutputModeColumn.colVisible.ToString()] = _SIR_KS;
            DtblAnalogOutputMode.Rows[4][DTBLAnalogOutputModeColumn.colVisible.ToString()] = (_ZSKS || _Zs1Zs0);
            DtblAnalogOutputMode.Rows[5][DTBLAnalogOutputModeColumn.colVisible.ToString()] = (_ZSKS || _Zs1Zs0 || _SIR_KS);
            DtblAnalogOutputMode.Rows[6][DTBLAnalogOutputModeColumn.colVisible.ToString()] = (_ZSKS || _SIR_KS);
            DtblAnalogOutputMode.Rows[7][DTBLAnalogOutputModeColumn.colVisible.ToString()] = (_ZSKS || _SIR_KS);
            DtblAnalogOutputMode.Rows[8][DTBLAnalogOutputModeColumn.colVisible.ToString()] = _Zs1Zs0;
            DtblAnalogOutputMode.Rows[9][DTBLAnalogOutputModeColumn.colVisible.ToString()] = _Zs1Zs0;
            DtblAnalogOutputMode.Rows[10][DTBLAnalogOutputModeColumn.colVisible.ToString()] = _RS_x0RS;
            DtblAnalogOutputMode.Rows[11][DTBLAnalogOutputModeColumn.colVisible.ToString()] = _RS_x0RS;
            DtblAnalogOutputMode.Rows[12][DTBLAnalogOutputModeColumn.colVisible.ToString()] = _RS_x0RS;
            DtblAnalogOutputMode.Rows[13][DTBLAnalogOutputModeColumn.colVisible.ToString()] = _RS_x0RS;
            DtblAnalogOutputMode.Rows[14][DTBLAnalogOutputModeColumn.colVisible.ToString()] = _SSCXR;
            DtblAnalogOutputMode.Rows[15][DTBLAnalogOutputModeColumn.colVisible.ToString()] = _ISCXR;
            DtblAnalogOutputMode.Rows[16][DTBLAnalogOutputModeColumn.colVisible.ToString()] = (_SSCXR || _ISCXR);
            DtblAnalogOutputMode.Rows[17][DTBLAnalogOutputModeColumn.colVisible.ToString()] = _SSCXR;
            DtblAnalogOutputMode.Rows[18][DTBLAnalogOutputModeColumn.colVisible.ToString()] = _ISCXR;
            DtblAnalogOutputMode.Rows[19][DTBLAnalogOutputModeColumn.colVisible.ToString()] = (_SSCXR || _ISCXR);
        }
        /// <summary>
        /// Writes into column colD of one DtblMain row the result of comparing the measured cell in
        /// colMeasue with the reference cell in colSource. All three column arguments are indexes,
        /// and the cells are cast to Content.
        /// </summary>
        private void SetValueOfMeasue(int colSource, int colMeasue, int colD, int rowIndex)
        {
            // If the measured cell prints as empty, the result cell is only marked as empty and
            // its value is not touched.
            if (string.IsNullOrEmpty(DtblMain.Rows[rowIndex][colMeasue].ToString()))
            {
                ((Content)DtblMain.Rows[rowIndex][colD]).TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
                return;
            }
            // A reference that equals 0 under Mathematics.IsEqual with argument 6 would make the
            // percentage a division by zero. In that case the result cell copies the reference
            // cell, takes the raw measured value and is locked read-only.
            if (Mathematics.IsEqual(((Content)DtblMain.Rows[rowIndex][colSource]).Value, 0, 6))
            {
                ((Content)DtblMain.Rows[rowIndex][colD]).Copy(((Content)DtblMain.Rows[rowIndex][colSource]));
                ((Content)DtblMain.Rows[rowIndex][colD]).Value = ((Content)DtblMain.Rows[rowIndex][colMeasue]).Value;
                ((Content)DtblMain.Rows[rowIndex][colD]).ReadOnly = true;
            }
            else
            {
                ((Content)DtblMain.Rows[rowIndex][colD]).Value = (((Content)DtblMain.Rows[rowIndex][colMeasue]).Value - ((Content)DtblMain.Rows[rowIndex][colSource]).Value) / ((Content)DtblMain.Rows[rowIndex][colSource]).Value * 100;
                ((Content)DtblMain.Rows[rowIndex][colD]).FormatType = FormatTypes.Percent_Dev;
            }
        }


        /// <summary>
        ///آماده سازی ان
        /// </summary>
        public void PrepareForMedum()
        {
            // Ia1 is set to 180°, Ib1 to 0°, and Ib2 and Ib3 to −180°. The phases of the Va
            // channels, Ia2 and Ia3 are not changed here.
            Ia1_Phase.Value = 180d;
            Ib1_Phase.Value = 0;
            Ib2_Phase.Value = -180d;
            Ib3_Phase.Value = -180d;
            // All nine channels, the three Va, three Ia and three Ib, get 50 Hz.
            Va1_Frequency.Value = 50d;
            Va2_Frequency.Value = 50d;
            Va3_Frequency.Value = 50d;
            Ia1_Frequency.Value = 50d;
            Ia2_Frequency.Value = 50d;
            Ia3_Frequency.Value = 50d;
            Ib1_Frequency.Value = 50d;
            Ib2_Frequency.Value = 50d;
            Ib3_Frequency.Value = 50d;
        }
        /// <summary>
        /// Does nothing while XRioData is null. Otherwise links are refreshed first, and
        /// calculateUpdate decides whether limits, channel names and values are recomputed
        /// afterwards.
        /// </summary>
        public void UpdateRioChange(bool calculateUpdate, bool changeValueOfLinkedContentAfterLoad = true)
        {
            if (XRioData != null)
            {
                // changeValueOfLinkedContentAfterLoad is passed through to UpdateLinks unchanged
                // and defaults to true.
                UpdateLinks(changeValueOfLinkedContentAfterLoad);
                if (calculateUpdate)
                {
                    // Limits and channel names are refreshed before UpdateValue runs. UpdateValue
                    // is then called with null, false and the GeneratorSetting_VI reference.
                    SetMinMAxOfContet();
                    UpdateChannelName();
                    UpdateValue(null, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);

                }
            }
        }



    }

}
