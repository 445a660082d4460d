/*
 * Builds the in-memory data behind the fragment's signal displays: one main DataTable of signal
 * rows and a small table of analog output modes. The main table holds, per row, magnitude,
 * harmonic, phase, frequency and complex parts, an arrow object, visibility flags, a colour and
 * two ordering indices. Three DataViews sit over that one table, each filtering on its own boolean
 * column and sorting by SortIndex then RowIndex. Flipping a flag or index on a row therefore moves
 * it between views without copying data. Rows are filled from the class's current signal fields
 * through AddNewRowOnMainDTBL, and UpdateHardwareChange runs last, once both tables are complete.
 */
using System;
using System.Resources;
using System.Data;
using System.Drawing;
using System.IO;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
        /// <summary>
        /// Creates DtblMain, the three views and DtblAnalogOutputMode from scratch on every call
        /// and assigns them to the fields. A second call therefore replaces every object, and any
        /// control still bound to the earlier table or views keeps pointing at those earlier
        /// instances. Everything below runs in one fixed order: columns first, then views, then
        /// rows, then the analog output table, and finally the hardware update.
        /// </summary>
        private void InitializeDataSources()
        {
            // Every column name is the ToString() of a FragDTBLColumn member, so the enum member
            // names are the column names. The RowFilter and Sort strings below are built from the
            // same members, so renaming a member renames the column and its expressions together.
            DtblMain = new DataTable();
            // argtblMain, and dtblMain further down, are plain aliases of DtblMain; all three
            // names refer to one table. The rows added through dtblMain are exactly the rows the
            // three views watch.
            DataTable argtblMain = DtblMain;
            // The value columns are typed object, so cells in the same column need not share a
            // type. This lets a row hold Temp_Null in one slot and a signal field in the next
            // without a conversion error.
            argtblMain.Columns.Add(FragDTBLColumn.colSignal.ToString(), typeof(object));
            argtblMain.Columns.Add(FragDTBLColumn.colMagnitude.ToString(), typeof(object));
            argtblMain.Columns.Add(FragDTBLColumn.colHarmonic1.ToString(), typeof(object));
            argtblMain.Columns.Add(FragDTBLColumn.colPhase.ToString(), typeof(object));
            argtblMain.Columns.Add(FragDTBLColumn.colFrequency.ToString(), typeof(object));
            argtblMain.Columns.Add(FragDTBLColumn.colReal.ToString(), typeof(object));
            argtblMain.Columns.Add(FragDTBLColumn.colImaginary.ToString(), typeof(object));
            // Holds whatever Utilities.NewArrow returns for the row. Each row gets the result of
            // its own NewArrow call.
            argtblMain.Columns.Add(FragDTBLColumn.colArrowVector.ToString(), typeof(object));
            // Declared as object, unlike the three view flags below it, which are typed bool and
            // drive the row filters.
            argtblMain.Columns.Add(FragDTBLColumn.colVisibleArrow.ToString(), typeof(object));
            // These three bool columns are the only filter inputs of DvVector, DvState and
            // DvDetail respectively. Because each view tests only its own column, a row can appear
            // in any combination of the three views.
            argtblMain.Columns.Add(FragDTBLColumn.colVisibleVectorView.ToString(), typeof(bool));
            argtblMain.Columns.Add(FragDTBLColumn.colVisibleStateComponent.ToString(), typeof(bool));
            argtblMain.Columns.Add(FragDTBLColumn.colVisibleDetailView.ToString(), typeof(bool));
            // Typed System.Drawing.Color, so every value stored here must be a Color. That is why
            // each call below ends with a Color constant or SystemColors.Control.
            argtblMain.Columns.Add(FragDTBLColumn.colColorArrow.ToString(), typeof(System.Drawing.Color));
            // RowIndex and SortIndex are int columns and are the only sort keys the views use.
            // None of the AddNewRowOnMainDTBL calls below passes a value for them directly.
            argtblMain.Columns.Add(FragDTBLColumn.colRowIndex.ToString(), typeof(int));
            argtblMain.Columns.Add(FragDTBLColumn.colSortIndex.ToString(), typeof(int));
            // The view is created while the table is still empty. A DataView tracks its table, so
            // the rows added further down show up in it, filtered and sorted, without any refresh
            // call.
            DvVector = new DataView(DtblMain);
            // A bare boolean column name is a valid filter expression: a row passes when that
            // column is true. For example, a row whose colVisibleVectorView is true is listed in
            // DvVector, and a false value keeps it out.
            DvVector.RowFilter = FragDTBLColumn.colVisibleVectorView.ToString();
            // The sort string reads "colSortIndex ASC, colRowIndex ASC", so ties on SortIndex are
            // broken by RowIndex. Example: two rows with SortIndex 0 and RowIndex 5 and 2 list as
            // 2 then 5, and a row with SortIndex 1 follows both regardless of its RowIndex.
            DvVector.Sort = FragDTBLColumn.colSortIndex.ToString() + " ASC" + ", " + FragDTBLColumn.colRowIndex.ToString() + " ASC";
            // Same construction as DvVector, filtered on the state-component flag instead. Keeping
            // the sort string identical gives all three views one shared row order.
            DvState = new DataView(DtblMain);
            DvState.RowFilter = FragDTBLColumn.colVisibleStateComponent.ToString();
            DvState.Sort = FragDTBLColumn.colSortIndex.ToString() + " ASC" + ", " + FragDTBLColumn.colRowIndex.ToString() + " ASC";
            // Detail view, filtered on colVisibleDetailView with the same two-key sort as the
            // other views.
            DvDetail = new DataView(DtblMain);
            DvDetail.RowFilter = FragDTBLColumn.colVisibleDetailView.ToString();
            DvDetail.Sort = FragDTBLColumn.colSortIndex.ToString() + " ASC" + ", " + FragDTBLColumn.colRowIndex.ToString() + " ASC";
            // Second alias of the same table. Every call below passes this reference as the target
            // table.
            DataTable dtblMain = argtblMain;
            // After the table, the thirteen arguments match, in count and order, the columns
            // colSignal through colColorArrow: name, magnitude, harmonic, phase, frequency, real,
            // imaginary, arrow, four flags and colour. Va1 to Va3 and Ia1 to Ia3 are the only rows
            // passed true for all four flags. These measured channels also pass their own
            // Harmonic1 and Frequency fields rather than the shared GLB_Frequency.
            AddNewRowOnMainDTBL(dtblMain, Temp_Va1_SignalName, Va1_Amplitude, Va1_Harmonic1, Va1_Phase, Va1_Frequency, Temp_Va1_Real, Temp_Va1_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, true, true, true, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Va2_SignalName, Va2_Amplitude, Va2_Harmonic1, Va2_Phase, Va2_Frequency, Temp_Va2_Real, Temp_Va2_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, true, true, true, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Va3_SignalName, Va3_Amplitude, Va3_Harmonic1, Va3_Phase, Va3_Frequency, Temp_Va3_Real, Temp_Va3_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, true, true, true, Constants.VectorVoltageColor);
            // The Vb group takes the same per-channel fields as the Va group but passes true only
            // for the first flag. That is the pattern most rows below follow.
            AddNewRowOnMainDTBL(dtblMain, Temp_Vb1_SignalName, Vb1_Amplitude, Vb1_Harmonic1, Vb1_Phase, Vb1_Frequency, Temp_Vb1_Real, Temp_Vb1_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Vb2_SignalName, Vb2_Amplitude, Vb2_Harmonic1, Vb2_Phase, Vb2_Frequency, Temp_Vb2_Real, Temp_Vb2_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Vb3_SignalName, Vb3_Amplitude, Vb3_Harmonic1, Vb3_Phase, Vb3_Frequency, Temp_Vb3_Real, Temp_Vb3_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            // Derived rows have no separate harmonic or frequency field. They pass their amplitude
            // in both the magnitude and harmonic slots and GLB_Frequency as the frequency, so
            // every derived row shares one frequency value.
            AddNewRowOnMainDTBL(dtblMain, Temp_VE_SignalName, Temp_VE_Amplitude, Temp_VE_Amplitude, Temp_VE_Phase, GLB_Frequency, Temp_VE_Real, Temp_VE_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_VL1L2_SignalName, Temp_VL1L2_Amplitude, Temp_VL1L2_Amplitude, Temp_VL1L2_Phase, GLB_Frequency, Temp_VL1L2_Real, Temp_VL1L2_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_VL2L3_SignalName, Temp_VL2L3_Amplitude, Temp_VL2L3_Amplitude, Temp_VL2L3_Phase, GLB_Frequency, Temp_VL2L3_Real, Temp_VL2L3_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_VL3L1_SignalName, Temp_VL3L1_Amplitude, Temp_VL3L1_Amplitude, Temp_VL3L1_Phase, GLB_Frequency, Temp_VL3L1_Real, Temp_VL3L1_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            // The V1, V2, V12 and V0 rows read the class's amplitude and phase fields directly,
            // and only their name and complex parts come from Temp_ fields.
            AddNewRowOnMainDTBL(dtblMain, Temp_V1_SignalName, V1_Amplitude, V1_Amplitude, V1_Phase, GLB_Frequency, Temp_V1_Real, Temp_V1_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_V2_SignalName, V2_Amplitude, V2_Amplitude, V2_Phase, GLB_Frequency, Temp_V2_Real, Temp_V2_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_V12_SignalName, V12_Amplitude, V12_Amplitude, V12_Phase, GLB_Frequency, Temp_V12_Real, Temp_V12_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_V0_SignalName, V0_Amplitude, V0_Amplitude, V0_Phase, GLB_Frequency, Temp_V0_Real, Temp_V0_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Ia1_SignalName, Ia1_Amplitude, Ia1_Harmonic1, Ia1_Phase, Ia1_Frequency, Temp_Ia1_Real, Temp_Ia1_Imaginary, Utilities.NewArrow(Constants.VectorCurrentColor), true, true, true, true, Constants.VectorCurrentColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Ia2_SignalName, Ia2_Amplitude, Ia2_Harmonic1, Ia2_Phase, Ia2_Frequency, Temp_Ia2_Real, Temp_Ia2_Imaginary, Utilities.NewArrow(Constants.VectorCurrentColor), true, true, true, true, Constants.VectorCurrentColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Ia3_SignalName, Ia3_Amplitude, Ia3_Harmonic1, Ia3_Phase, Ia3_Frequency, Temp_Ia3_Real, Temp_Ia3_Imaginary, Utilities.NewArrow(Constants.VectorCurrentColor), true, true, true, true, Constants.VectorCurrentColor);
            // The Ib rows use VectorCurrent2Color for both the arrow and the colour column. This
            // gives them a colour separate from the Ia rows, which use VectorCurrentColor.
            AddNewRowOnMainDTBL(dtblMain, Temp_Ib1_SignalName, Ib1_Amplitude, Ib1_Harmonic1, Ib1_Phase, Ib1_Frequency, Temp_Ib1_Real, Temp_Ib1_Imaginary, Utilities.NewArrow(Constants.VectorCurrent2Color), true, false, false, false, Constants.VectorCurrent2Color);
            AddNewRowOnMainDTBL(dtblMain, Temp_Ib2_SignalName, Ib2_Amplitude, Ib2_Harmonic1, Ib2_Phase, Ib2_Frequency, Temp_Ib2_Real, Temp_Ib2_Imaginary, Utilities.NewArrow(Constants.VectorCurrent2Color), true, false, false, false, Constants.VectorCurrent2Color);
            AddNewRowOnMainDTBL(dtblMain, Temp_Ib3_SignalName, Ib3_Amplitude, Ib3_Harmonic1, Ib3_Phase, Ib3_Frequency, Temp_Ib3_Real, Temp_Ib3_Imaginary, Utilities.NewArrow(Constants.VectorCurrent2Color), true, false, false, false, Constants.VectorCurrent2Color);
            // Two earth-current rows follow the derived pattern: amplitude doubled into the
            // harmonic slot and GLB_Frequency as the frequency.
            AddNewRowOnMainDTBL(dtblMain, Temp_IE_SignalName, Temp_IE_Amplitude, Temp_IE_Amplitude, Temp_IE_Phase, GLB_Frequency, Temp_IE_Real, Temp_IE_Imaginary, Utilities.NewArrow(Constants.VectorCurrentColor), true, false, false, false, Constants.VectorCurrentColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_IE_B_SignalName, Temp_IE_B_Amplitude, Temp_IE_B_Amplitude, Temp_IE_B_Phase, GLB_Frequency, Temp_IE_B_Real, Temp_IE_B_Imaginary, Utilities.NewArrow(Constants.VectorCurrentColor), true, false, false, false, Constants.VectorCurrentColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_I1_SignalName, I1_Amplitude, I1_Amplitude, I1_Phase, GLB_Frequency, Temp_I1_Real, Temp_I1_Imaginary, Utilities.NewArrow(Constants.VectorCurrentColor), true, false, false, false, Constants.VectorCurrentColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_I2_SignalName, I2_Amplitude, I2_Amplitude, I2_Phase, GLB_Frequency, Temp_I2_Real, Temp_I2_Imaginary, Utilities.NewArrow(Constants.VectorCurrentColor), true, false, false, false, Constants.VectorCurrentColor);
            // The ratio row is built like any other derived current row: an amplitude in two
            // slots, a phase and complex parts.
            AddNewRowOnMainDTBL(dtblMain, Temp_I2PerI1_SignalName, Temp_I2PerI1_Amplitude, Temp_I2PerI1_Amplitude, Temp_I2PerI1_Phase, GLB_Frequency, Temp_I2PerI1_Real, Temp_I2PerI1_Imaginary, Utilities.NewArrow(Constants.VectorCurrentColor), true, false, false, false, Constants.VectorCurrentColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_I0_SignalName, I0_Amplitude, I0_Amplitude, I0_Phase, GLB_Frequency, Temp_I0_Real, Temp_I0_Imaginary, Utilities.NewArrow(Constants.VectorCurrentColor), true, false, false, false, Constants.VectorCurrentColor);
            // Angle rows put Temp_Null in every value slot except phase, so the row carries only
            // an angle. Magnitude, frequency and the complex parts of these four rows hold
            // Temp_Null.
            AddNewRowOnMainDTBL(dtblMain, Temp_Angle_VE_IE_SignalName, Temp_Null, Temp_Null, Temp_Angle_VE_IE_Phase, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorCurrentColor), true, false, false, false, Constants.VectorCurrentColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Angle_VBC_IA_SignalName, Temp_Null, Temp_Null, Temp_Angle_VBC_IA_Phase, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorCurrentColor), true, false, false, false, Constants.VectorCurrentColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Angle_VCA_IB_SignalName, Temp_Null, Temp_Null, Temp_Angle_VCA_IB_Phase, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorCurrentColor), true, false, false, false, Constants.VectorCurrentColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Angle_VAB_IC_SignalName, Temp_Null, Temp_Null, Temp_Angle_VAB_IC_Phase, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorCurrentColor), true, false, false, false, Constants.VectorCurrentColor);
            // The S rows take their real and imaginary parts from the S1_Real/S1_Image style
            // fields rather than from Temp_ fields. Their magnitude is repeated into the harmonic
            // slot.
            AddNewRowOnMainDTBL(dtblMain, Temp_S1_SignalName, S1_Amplitude, S1_Amplitude, S1_Phase, GLB_Frequency, S1_Real, S1_Image, Utilities.NewArrow(Constants.VectorPowersColor), true, false, false, false, Constants.VectorPowersColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_S2_SignalName, S2_Amplitude, S2_Amplitude, S2_Phase, GLB_Frequency, S2_Real, S2_Image, Utilities.NewArrow(Constants.VectorPowersColor), true, false, false, false, Constants.VectorPowersColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_S3_SignalName, S3_Amplitude, S3_Amplitude, S3_Phase, GLB_Frequency, S3_Real, S3_Image, Utilities.NewArrow(Constants.VectorPowersColor), true, false, false, false, Constants.VectorPowersColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Sv_SignalName, Sv_Amplitude, Sv_Amplitude, Sv_Phase, GLB_Frequency, Sv_Real, Sv_Image, Utilities.NewArrow(Constants.VectorPowersColor), true, false, false, false, Constants.VectorPowersColor);
            // The power-factor and apparent-power rows fill only the magnitude slot; the other
            // five value slots get Temp_Null.
            AddNewRowOnMainDTBL(dtblMain, Temp_PFv_SignalName, Temp_PFv_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorPowersColor), true, false, false, false, Constants.VectorPowersColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Sa_SignalName, Temp_Sa_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorPowersColor), true, false, false, false, Constants.VectorPowersColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_PFa_SignalName, Temp_PFa_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorPowersColor), true, false, false, false, Constants.VectorPowersColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Sc_SignalName, Temp_Sc_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorPowersColor), true, false, false, false, Constants.VectorPowersColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_PFc_SignalName, Temp_PFc_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorPowersColor), true, false, false, false, Constants.VectorPowersColor);
            // Z fault values
            AddNewRowOnMainDTBL(dtblMain, Temp_VFault_SignalName, VFault_Amplitude, VFault_Amplitude, VFault_Phase, GLB_Frequency, Temp_VFault_Real, Temp_VFault_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            // The fault current row uses the current colour, while the fault impedance rows below
            // use VectorZFaultColor for both the arrow and the colour column.
            AddNewRowOnMainDTBL(dtblMain, Temp_IFault_SignalName, IFault_Amplitude, IFault_Amplitude, IFault_Phase, GLB_Frequency, Temp_IFault_Real, Temp_IFault_Imaginary, Utilities.NewArrow(Constants.VectorCurrentColor), true, false, false, false, Constants.VectorCurrentColor);
            // Its real and imaginary parts come straight from ZFault_Real and ZFault_Image, the
            // same fields the RX row below reuses in other slots.
            AddNewRowOnMainDTBL(dtblMain, Temp_ZFault_SignalName, ZFault_Amplitude, ZFault_Amplitude, ZFault_Phase, GLB_Frequency, ZFault_Real, ZFault_Image, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            // An angle-only row in the fault group: only the phase slot carries a value.
            AddNewRowOnMainDTBL(dtblMain, Temp_AngleVI_SignalName, Temp_Null, Temp_Null, Temp_AngleVI_Phase, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            // This row puts ZFault_Real in the magnitude slot and ZFault_Image in the phase slot,
            // with Temp_Null as harmonic. Its magnitude and phase cells therefore are not polar
            // values. Example: with ZFault_Real 3 and ZFault_Image 4, the magnitude cell reads 3
            // and the phase cell reads 4, not 5 and about 53.13 degrees.
            AddNewRowOnMainDTBL(dtblMain, Temp_ZFaultRX_SignalName, ZFault_Real, Temp_Null, ZFault_Image, GLB_Frequency, Temp_ZFaultRX_Real, Temp_ZFaultRX_Imaginary, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            // Scalar rows through SIR carry one value in the magnitude slot and Temp_Null
            // elsewhere. Note that ZFault_Phase lands in the magnitude column of its own row.
            AddNewRowOnMainDTBL(dtblMain, Temp_ZPercent_SignalName, ZPercent, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_ZFault_Phase_SignalName, ZFault_Phase, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            // Test current and voltage rows take the current and voltage colours, while SIR takes
            // the fault colour.
            AddNewRowOnMainDTBL(dtblMain, Temp_ITest_SignalName, ITest, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorCurrentColor), true, false, false, false, Constants.VectorCurrentColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_VTest_SignalName, VTest, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_SIR_SignalName, SIR, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            // The S_RI rows repeat the swap used by the ZFaultRX row: the real part goes into the
            // magnitude column and the imaginary part into the phase column. Their own real and
            // imaginary slots come from separate Temp_ fields.
            AddNewRowOnMainDTBL(dtblMain, Temp_S1_RI_SignalName, S1_Real, Temp_Null, S1_Image, GLB_Frequency, Temp_S1_RI_Real, Temp_S1_RI_Imaginary, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_S2_RI_SignalName, S2_Real, Temp_Null, S2_Image, GLB_Frequency, Temp_S2_RI_Real, Temp_S2_RI_Imaginary, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_S3_RI_SignalName, S3_Real, Temp_Null, S3_Image, GLB_Frequency, Temp_S3_RI_Real, Temp_S3_RI_Imaginary, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Sv_RI_SignalName, Sv_Real, Temp_Null, Sv_Image, GLB_Frequency, Temp_Sv_RI_Real, Temp_Sv_RI_Imaginary, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            // Voltage actual (first fault / initial condition)
            AddNewRowOnMainDTBL(dtblMain, Temp_Va1_SignalName_Actual, Temp_Va1_Amplitude_Actual, Temp_Va1_Harmonic1_Actual, Temp_Va1_Phase_Actual, GLB_Frequency, Temp_Va1_Real_Actual, Temp_Va1_Imaginary_Actual, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            // The _Actual rows mirror the six Va/Vb voltage rows with their own field set. Unlike
            // the live Va rows, they take GLB_Frequency and pass true only for the first flag, so
            // DvVector, DvState and DvDetail do not list them on account of these arguments.
            AddNewRowOnMainDTBL(dtblMain, Temp_Va2_SignalName_Actual, Temp_Va2_Amplitude_Actual, Temp_Va2_Harmonic1_Actual, Temp_Va2_Phase_Actual, GLB_Frequency, Temp_Va2_Real_Actual, Temp_Va2_Imaginary_Actual, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Va3_SignalName_Actual, Temp_Va3_Amplitude_Actual, Temp_Va3_Harmonic1_Actual, Temp_Va3_Phase_Actual, GLB_Frequency, Temp_Va3_Real_Actual, Temp_Va3_Imaginary_Actual, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Vb1_SignalName_Actual, Temp_Vb1_Amplitude_Actual, Temp_Vb1_Harmonic1_Actual, Temp_Vb1_Phase_Actual, GLB_Frequency, Temp_Vb1_Real_Actual, Temp_Vb1_Imaginary_Actual, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Vb2_SignalName_Actual, Temp_Vb2_Amplitude_Actual, Temp_Vb2_Harmonic1_Actual, Temp_Vb2_Phase_Actual, GLB_Frequency, Temp_Vb2_Real_Actual, Temp_Vb2_Imaginary_Actual, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Vb3_SignalName_Actual, Temp_Vb3_Amplitude_Actual, Temp_Vb3_Harmonic1_Actual, Temp_Vb3_Phase_Actual, GLB_Frequency, Temp_Vb3_Real_Actual, Temp_Vb3_Imaginary_Actual, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);

            // Voltage current condition
            AddNewRowOnMainDTBL(dtblMain, Temp_Va1_SignalName_Current, Temp_Va1_Amplitude_Current, Temp_Va1_Harmonic1_Current, Temp_Va1_Phase_Current, GLB_Frequency, Temp_Va1_Real_Current, Temp_Va1_Imaginary_Current, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            // The _Current voltage rows follow the same layout as the _Actual rows, with a third
            // set of Va/Vb fields.
            AddNewRowOnMainDTBL(dtblMain, Temp_Va2_SignalName_Current, Temp_Va2_Amplitude_Current, Temp_Va2_Harmonic1_Current, Temp_Va2_Phase_Current, GLB_Frequency, Temp_Va2_Real_Current, Temp_Va2_Imaginary_Current, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Va3_SignalName_Current, Temp_Va3_Amplitude_Current, Temp_Va3_Harmonic1_Current, Temp_Va3_Phase_Current, GLB_Frequency, Temp_Va3_Real_Current, Temp_Va3_Imaginary_Current, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Vb1_SignalName_Current, Temp_Vb1_Amplitude_Current, Temp_Vb1_Harmonic1_Current, Temp_Vb1_Phase_Current, GLB_Frequency, Temp_Vb1_Real_Current, Temp_Vb1_Imaginary_Current, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Vb2_SignalName_Current, Temp_Vb2_Amplitude_Current, Temp_Vb2_Harmonic1_Current, Temp_Vb2_Phase_Current, GLB_Frequency, Temp_Vb2_Real_Current, Temp_Vb2_Imaginary_Current, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Vb3_SignalName_Current, Temp_Vb3_Amplitude_Current, Temp_Vb3_Harmonic1_Current, Temp_Vb3_Phase_Current, GLB_Frequency, Temp_Vb3_Real_Current, Temp_Vb3_Imaginary_Current, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorVoltageColor);
            // Current actual (first fault / initial condition)
            AddNewRowOnMainDTBL(dtblMain, Temp_Ia1_SignalName_Actual, Temp_Ia1_Amplitude_Actual, Temp_Ia1_Harmonic1_Actual, Temp_Ia1_Phase_Actual, GLB_Frequency, Temp_Ia1_Real_Actual, Temp_Ia1_Imaginary_Actual, Utilities.NewArrow(Constants.VectorCurrentColor), true, false, false, false, Constants.VectorCurrentColor);
            // The _Actual current rows keep the colour split of the live rows: the Ia copies use
            // VectorCurrentColor and the Ib copies use VectorCurrent2Color.
            AddNewRowOnMainDTBL(dtblMain, Temp_Ia2_SignalName_Actual, Temp_Ia2_Amplitude_Actual, Temp_Ia2_Harmonic1_Actual, Temp_Ia2_Phase_Actual, GLB_Frequency, Temp_Ia2_Real_Actual, Temp_Ia2_Imaginary_Actual, Utilities.NewArrow(Constants.VectorCurrentColor), true, false, false, false, Constants.VectorCurrentColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Ia3_SignalName_Actual, Temp_Ia3_Amplitude_Actual, Temp_Ia3_Harmonic1_Actual, Temp_Ia3_Phase_Actual, GLB_Frequency, Temp_Ia3_Real_Actual, Temp_Ia3_Imaginary_Actual, Utilities.NewArrow(Constants.VectorCurrentColor), true, false, false, false, Constants.VectorCurrentColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Ib1_SignalName_Actual, Temp_Ib1_Amplitude_Actual, Temp_Ib1_Harmonic1_Actual, Temp_Ib1_Phase_Actual, GLB_Frequency, Temp_Ib1_Real_Actual, Temp_Ib1_Imaginary_Actual, Utilities.NewArrow(Constants.VectorCurrent2Color), true, false, false, false, Constants.VectorCurrent2Color);
            AddNewRowOnMainDTBL(dtblMain, Temp_Ib2_SignalName_Actual, Temp_Ib2_Amplitude_Actual, Temp_Ib2_Harmonic1_Actual, Temp_Ib2_Phase_Actual, GLB_Frequency, Temp_Ib2_Real_Actual, Temp_Ib2_Imaginary_Actual, Utilities.NewArrow(Constants.VectorCurrent2Color), true, false, false, false, Constants.VectorCurrent2Color);
            AddNewRowOnMainDTBL(dtblMain, Temp_Ib3_SignalName_Actual, Temp_Ib3_Amplitude_Actual, Temp_Ib3_Harmonic1_Actual, Temp_Ib3_Phase_Actual, GLB_Frequency, Temp_Ib3_Real_Actual, Temp_Ib3_Imaginary_Actual, Utilities.NewArrow(Constants.VectorCurrent2Color), true, false, false, false, Constants.VectorCurrent2Color);
            // Binary input state components
            AddNewRowOnMainDTBL(dtblMain, Temp_Bin1_SignalName, Temp_Bin1_Amplitude, Temp_Bin1_Harmonic1, Temp_Bin1_Phase, GLB_Frequency, Temp_Bin1_Real, Temp_Bin1_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorBin1Color);
            // Each binary input row builds its arrow with the voltage colour constant but stores
            // its own VectorBinNColor in the colour column. Code that reads the colour column and
            // code that reads the arrow can therefore see different colours.
            AddNewRowOnMainDTBL(dtblMain, Temp_Bin2_SignalName, Temp_Bin2_Amplitude, Temp_Bin2_Harmonic1, Temp_Bin2_Phase, GLB_Frequency, Temp_Bin2_Real, Temp_Bin2_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorBin2Color);
            AddNewRowOnMainDTBL(dtblMain, Temp_Bin3_SignalName, Temp_Bin3_Amplitude, Temp_Bin3_Harmonic1, Temp_Bin3_Phase, GLB_Frequency, Temp_Bin3_Real, Temp_Bin3_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorBin3Color);
            AddNewRowOnMainDTBL(dtblMain, Temp_Bin4_SignalName, Temp_Bin4_Amplitude, Temp_Bin4_Harmonic1, Temp_Bin4_Phase, GLB_Frequency, Temp_Bin4_Real, Temp_Bin4_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorBin4Color);
            AddNewRowOnMainDTBL(dtblMain, Temp_Bin5_SignalName, Temp_Bin5_Amplitude, Temp_Bin5_Harmonic1, Temp_Bin5_Phase, GLB_Frequency, Temp_Bin5_Real, Temp_Bin5_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorBin5Color);
            AddNewRowOnMainDTBL(dtblMain, Temp_Bin6_SignalName, Temp_Bin6_Amplitude, Temp_Bin6_Harmonic1, Temp_Bin6_Phase, GLB_Frequency, Temp_Bin6_Real, Temp_Bin6_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorBin6Color);
            AddNewRowOnMainDTBL(dtblMain, Temp_Bin7_SignalName, Temp_Bin7_Amplitude, Temp_Bin7_Harmonic1, Temp_Bin7_Phase, GLB_Frequency, Temp_Bin7_Real, Temp_Bin7_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorBin7Color);
            AddNewRowOnMainDTBL(dtblMain, Temp_Bin8_SignalName, Temp_Bin8_Amplitude, Temp_Bin8_Harmonic1, Temp_Bin8_Phase, GLB_Frequency, Temp_Bin8_Real, Temp_Bin8_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorBin8Color);
            AddNewRowOnMainDTBL(dtblMain, Temp_Bin9_SignalName, Temp_Bin9_Amplitude, Temp_Bin9_Harmonic1, Temp_Bin9_Phase, GLB_Frequency, Temp_Bin9_Real, Temp_Bin9_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorBin9Color);
            // Bin10 is the only binary input row passed false for the first flag as well as the
            // other three.
            AddNewRowOnMainDTBL(dtblMain, Temp_Bin10_SignalName, Temp_Bin10_Amplitude, Temp_Bin10_Harmonic1, Temp_Bin10_Phase, GLB_Frequency, Temp_Bin10_Real, Temp_Bin10_Imaginary, Utilities.NewArrow(Constants.VectorVoltageColor), false, false, false, false, Constants.VectorBin10Color);
            // Calculated values
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated01_SignalName, Temp_Calculated01_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            // Twenty calculated rows, Calculated01 to Calculated20, carry only a magnitude. Each
            // stores VectorCalculatedColor in the colour column while its arrow is built with the
            // voltage colour.
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated02_SignalName, Temp_Calculated02_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated03_SignalName, Temp_Calculated03_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated04_SignalName, Temp_Calculated04_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated05_SignalName, Temp_Calculated05_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated06_SignalName, Temp_Calculated06_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated07_SignalName, Temp_Calculated07_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated08_SignalName, Temp_Calculated08_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated09_SignalName, Temp_Calculated09_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated10_SignalName, Temp_Calculated10_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated11_SignalName, Temp_Calculated11_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated12_SignalName, Temp_Calculated12_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated13_SignalName, Temp_Calculated13_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated14_SignalName, Temp_Calculated14_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated15_SignalName, Temp_Calculated15_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated16_SignalName, Temp_Calculated16_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated17_SignalName, Temp_Calculated17_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated18_SignalName, Temp_Calculated18_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated19_SignalName, Temp_Calculated19_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Calculated20_SignalName, Temp_Calculated20_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorVoltageColor), true, false, false, false, Constants.VectorCalculatedColor);
            // The six Ibias/Idiff rows carry only real and imaginary parts, with Temp_Null even
            // for frequency. They are passed false for all four flags and take
            // SystemColors.Control as their colour.
            AddNewRowOnMainDTBL(dtblMain, Temp_Ibias_Idiff_A_LN_SignalName, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Ibias_Idiff_A_LN_Real, Temp_Ibias_Idiff_A_LN_Imaginary, Utilities.NewArrow(SystemColors.Control), false, false, false, false, SystemColors.Control);
            AddNewRowOnMainDTBL(dtblMain, Temp_Ibias_Idiff_B_LN_SignalName, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Ibias_Idiff_B_LN_Real, Temp_Ibias_Idiff_B_LN_Imaginary, Utilities.NewArrow(SystemColors.Control), false, false, false, false, SystemColors.Control);
            AddNewRowOnMainDTBL(dtblMain, Temp_Ibias_Idiff_C_LN_SignalName, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Ibias_Idiff_C_LN_Real, Temp_Ibias_Idiff_C_LN_Imaginary, Utilities.NewArrow(SystemColors.Control), false, false, false, false, SystemColors.Control);
            AddNewRowOnMainDTBL(dtblMain, Temp_Ibias_Idiff_A_LL_SignalName, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Ibias_Idiff_A_LL_Real, Temp_Ibias_Idiff_A_LL_Imaginary, Utilities.NewArrow(SystemColors.Control), false, false, false, false, SystemColors.Control);
            AddNewRowOnMainDTBL(dtblMain, Temp_Ibias_Idiff_B_LL_SignalName, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Ibias_Idiff_B_LL_Real, Temp_Ibias_Idiff_B_LL_Imaginary, Utilities.NewArrow(SystemColors.Control), false, false, false, false, SystemColors.Control);
            AddNewRowOnMainDTBL(dtblMain, Temp_Ibias_Idiff_C_LL_SignalName, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Ibias_Idiff_C_LL_Real, Temp_Ibias_Idiff_C_LL_Imaginary, Utilities.NewArrow(SystemColors.Control), false, false, false, false, SystemColors.Control);
            // Each of the six loop impedance rows has its own colour constant, used for both the
            // arrow and the colour column. Otherwise they follow the derived pattern of amplitude
            // twice plus GLB_Frequency.
            AddNewRowOnMainDTBL(dtblMain, Temp_ZAN_SignalName, Temp_ZAN_Amplitude, Temp_ZAN_Amplitude, Temp_ZAN_Phase, GLB_Frequency, Temp_ZAN_Real, Temp_ZAN_Imaginary, Utilities.NewArrow(Constants.VectorZANColor), true, false, false, false, Constants.VectorZANColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_ZBN_SignalName, Temp_ZBN_Amplitude, Temp_ZBN_Amplitude, Temp_ZBN_Phase, GLB_Frequency, Temp_ZBN_Real, Temp_ZBN_Imaginary, Utilities.NewArrow(Constants.VectorZBNColor), true, false, false, false, Constants.VectorZBNColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_ZCN_SignalName, Temp_ZCN_Amplitude, Temp_ZCN_Amplitude, Temp_ZCN_Phase, GLB_Frequency, Temp_ZCN_Real, Temp_ZCN_Imaginary, Utilities.NewArrow(Constants.VectorZCNColor), true, false, false, false, Constants.VectorZCNColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_ZAB_SignalName, Temp_ZAB_Amplitude, Temp_ZAB_Amplitude, Temp_ZAB_Phase, GLB_Frequency, Temp_ZAB_Real, Temp_ZAB_Imaginary, Utilities.NewArrow(Constants.VectorZABColor), true, false, false, false, Constants.VectorZABColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_ZBC_SignalName, Temp_ZBC_Amplitude, Temp_ZBC_Amplitude, Temp_ZBC_Phase, GLB_Frequency, Temp_ZBC_Real, Temp_ZBC_Imaginary, Utilities.NewArrow(Constants.VectorZBCColor), true, false, false, false, Constants.VectorZBCColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_ZCA_SignalName, Temp_ZCA_Amplitude, Temp_ZCA_Amplitude, Temp_ZCA_Phase, GLB_Frequency, Temp_ZCA_Real, Temp_ZCA_Imaginary, Utilities.NewArrow(Constants.VectorZCAColor), true, false, false, false, Constants.VectorZCAColor);
            // Idiff and IBias are stored as single magnitudes read from class fields, with all
            // four flags false.
            AddNewRowOnMainDTBL(dtblMain, Temp_IDiff_SignalName, Idiff, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(SystemColors.Control), false, false, false, false, SystemColors.Control);
            AddNewRowOnMainDTBL(dtblMain, Temp_IBias_SignalName, IBias, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(SystemColors.Control), false, false, false, false, SystemColors.Control);

            // The three overcurrent rows are scalar, all-flags-false rows, each holding one field
            // in the magnitude slot.
            AddNewRowOnMainDTBL(dtblMain, Temp_ITestOvercurrent_SignalName, ITestOvercurrent, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(SystemColors.Control), false, false, false, false, SystemColors.Control);
            // DirectionalAngle is stored in the magnitude column, not the phase column, like the
            // other scalar rows in this block.
            AddNewRowOnMainDTBL(dtblMain, Temp_DirectionalAngle_SignalName, DirectionalAngle, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(SystemColors.Control), false, false, false, false, SystemColors.Control);
            AddNewRowOnMainDTBL(dtblMain, Temp_VoltageOvercurrent_SignalName, VoltageOvercurrent, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(SystemColors.Control), false, false, false, false, SystemColors.Control);

            // The knee-point rows build their arrows from the knee-point colour constants but
            // store VectorZCAColor in the colour column.
            AddNewRowOnMainDTBL(dtblMain, Temp_KneePointVoltage_SignalName, Temp_KneePointVoltage_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.KneePointVoltageColor), true, false, false, false, Constants.VectorZCAColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_KneePointCurrent_SignalName, Temp_KneePointCurrent_Amplitude, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.KneePointCurrentColor), true, false, false, false, Constants.VectorZCAColor);
            // The S_Bi rows follow the derived layout: amplitude in the magnitude and harmonic
            // slots, a phase, GLB_Frequency and complex parts, all in the fault colour.
            AddNewRowOnMainDTBL(dtblMain, Temp_S1_Bi_SignalName, Temp_S1_Bi_Amplitude, Temp_S1_Bi_Amplitude, Temp_S1_Bi_Phase, GLB_Frequency, Temp_S1_Bi_Real, Temp_S1_Bi_Imaginary, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_S2_Bi_SignalName, Temp_S2_Bi_Amplitude, Temp_S2_Bi_Amplitude, Temp_S2_Bi_Phase, GLB_Frequency, Temp_S2_Bi_Real, Temp_S2_Bi_Imaginary, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_S3_Bi_SignalName, Temp_S3_Bi_Amplitude, Temp_S3_Bi_Amplitude, Temp_S3_Bi_Phase, GLB_Frequency, Temp_S3_Bi_Real, Temp_S3_Bi_Imaginary, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_Sv_Bi_SignalName, Temp_Sv_Bi_Amplitude, Temp_Sv_Bi_Amplitude, Temp_Sv_Bi_Phase, GLB_Frequency, Temp_Sv_Bi_Real, Temp_Sv_Bi_Imaginary, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            // The cos phi rows store the CosPhi value as the row magnitude and Temp_Null in every
            // other value slot.
            AddNewRowOnMainDTBL(dtblMain, Temp_S1_Bi_Cosphi_SignalName, Temp_S1_Bi_CosPhi, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_S2_Bi_Cosphi_SignalName, Temp_S2_Bi_CosPhi, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_S3_Bi_Cosphi_SignalName, Temp_S3_Bi_CosPhi, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Utilities.NewArrow(Constants.VectorZFaultColor), true, false, false, false, Constants.VectorZFaultColor);
            // The meter row passes GLB_Frequency and complex parts but Temp_Null as magnitude and
            // phase. The pulse and injected rows after it fill only the complex parts. All three
            // are passed false for every flag.
            AddNewRowOnMainDTBL(dtblMain, Temp_Erms_Meter_SignalName, Temp_Null, Temp_Null, Temp_Null, GLB_Frequency, Temp_Erms_Meter_Real, Temp_Erms_Meter_Imaginary, Utilities.NewArrow(Constants.VectorZFaultColor), false, false, false, false, Constants.VectorZFaultColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_E_Pulse_SignalName, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_E_Pulse_Real, Temp_E_Pulse_Imaginary, Utilities.NewArrow(Constants.VectorZFaultColor), false, false, false, false, Constants.VectorZFaultColor);
            AddNewRowOnMainDTBL(dtblMain, Temp_E_Injected_SignalName, Temp_Null, Temp_Null, Temp_Null, Temp_Null, Temp_E_Injected_Real, Temp_E_Injected_Imaginary, Utilities.NewArrow(Constants.VectorZFaultColor), false, false, false, false, Constants.VectorZFaultColor);
            // Analog output modes
            DtblAnalogOutputMode = new DataTable();
            // The analog output table has three columns: name and value typed object, and
            // visibility typed bool. Rows.Add below fills them positionally in that order.
            DtblAnalogOutputMode.Columns.Add(DTBLAnalogOutputModeColumn.colName.ToString(), typeof(object));
            DtblAnalogOutputMode.Columns.Add(DTBLAnalogOutputModeColumn.colValue.ToString(), typeof(object));
            DtblAnalogOutputMode.Columns.Add(DTBLAnalogOutputModeColumn.colVisible.ToString(), typeof(bool));
            // The DefaultView filter is set while the table is still empty. As with the main
            // views, rows added afterwards are filtered as they arrive: only rows whose colVisible
            // is true appear in DefaultView.
            DtblAnalogOutputMode.DefaultView.RowFilter = DTBLAnalogOutputModeColumn.colVisible.ToString();
            // LE, LL and LLL are the only three of the twenty rows added with colVisible true, so
            // DefaultView lists exactly these three. The other seventeen stay in the table and are
            // reachable through Rows or by setting their flag to true.
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_LE_SignalName, Temp_AnalogOutput_LE_Self, true);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_LL_SignalName, Temp_AnalogOutput_LL_Self, true);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_LLL_SignalName, Temp_AnalogOutput_LLL_Self, true);
            // From here on, the value cell stores the class field (SIR, ZS_Amplitude and so on) as
            // it stands at this call. The first three rows instead store their Temp_ ... _Self
            // values.
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_SIR_SignalName, SIR, false);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_ZS_Amplitude_SignalName, ZS_Amplitude, false);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_ZS_Phase_SignalName, ZS_Phase, false);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_KS_Amplitude_SignalName, KS_Amplitude, false);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_KS_Phase_SignalName, KS_Phase, false);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_ZS0_Amplitude_SignalName, ZS0_Amplitude, false);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_ZS0_Phase_SignalName, ZS0_Phase, false);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_ZS_Real_SignalName, ZS_Real, false);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_ZS_Imaginary_SignalName, ZS_Image, false);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_RSERS_SignalName, RSERS, false);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_XSEXS_SignalName, XSEXS, false);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_SSCLLL_SignalName, SSCLLL, false);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_ICLLL_SignalName, ISCLLL, false);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_SSC_XRLLL_SignalName, SSC_XRLLL, false);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_SSCLE_SignalName, SSCLE, false);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_ISCLE_SignalName, ISCLE, false);
            DtblAnalogOutputMode.Rows.Add(Temp_AnalogOutput_SSC_XRLE_SignalName, SSC_XRLE, false);
            // Runs only after the main table, its three views and the analog output table all
            // exist and are fully populated, so whatever it reads from them sees every row added
            // above.
            UpdateHardwareChange();
        }
    }
}
