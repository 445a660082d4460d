/*
 * Builds the pickup/drop-off part of the overcurrent test report from DtblPD, which holds one
 * result table per fault type, by appending headings, tables, signal views and image references
 * through Add_Data_To_Array. The first method returns without output unless some fault type has
 * rows. It then writes an optional short table covering every fault type, and for each non-empty
 * type either writes one table of its own or calls the per-angle method, then adds a
 * directional-plane image. The per-angle method groups a type's rows by directional angle, and for
 * each angle writes a heading, an optional table, signal views and a characteristic image. Every
 * table is staged in the shared RA_inputData list, and RA_counter1 to RA_counter4 go by ref to
 * each heading so numbering follows call order. The last method writes a one-row borderless table
 * of load current from the first test frame.
 */
#region Using directives

using LorroVan.Medium;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.DataManager.OvercurrentReport;
using System;
using System.Collections.Generic;

#endregion

namespace LorroVan.AMProOvercurrent
{
    public partial class AMProOvercurrentController : MediumController, IDisposable
    {
        /// <summary>
        /// Writes the whole pickup/drop-off section. Which subsections appear depends on the
        /// Pickup_DropOff_Test options in ReportForm.Test_Results, and which columns appear depends
        /// on the underscore-prefixed column flags of this class.
        /// </summary>
        private void __________PickupDropOffTable_SignalView_Impedance_Directional()
        {
            // Stops scanning at the first fault type whose table has rows. If all FaultTypeCount
            // tables are empty, nothing is written, not even the H2 heading below.
            bool havePDData = false;
            for (int indexFaultType = 0; indexFaultType < FaultTypeCount && !havePDData; indexFaultType++)
                havePDData = DtblPD[indexFaultType].Rows.Count != 0;

            if (havePDData)
            {
                // This call happens only when Table or the short table is requested. Every branch
                // below that builds a table also needs Table or _checked, so the column flags are
                // read only after this call.
                if (ReportForm.Test_Results.Pickup_DropOff_Test.Table || ReportForm.Test_Results.Pickup_DropOff_Test._checked)
                    GetActiveColumnsOfDtblPD();
                #region Add_Header
                // Once any result exists, this H2 heading is always written. The counters passed
                // by ref advance so that the H3, H4 and H5 headings written later are numbered
                // beneath it.
                Add_Data_To_Array(Utilities.ReportAddHeader("Pickup-DropOff Test: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                #endregion
                // The short table puts the rows of every fault type into one table and adds a
                // Fault Type column to tell them apart.
                if (ReportForm.Test_Results.Pickup_DropOff_Test._checked)
                {
                    #region Add_Header

                    Add_Data_To_Array(Utilities.ReportAddHeader("Short Table: ", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    #endregion
                    #region Add_Table
                    // Decides once, for the whole short table, whether a User Comment column
                    // exists. The scan stops at the first row in any fault type with a non-empty
                    // comment. If no row has one, the column is left out of the header, every data
                    // row and the width list alike.
                    bool haveComment = false;
                    for (int indexFaultType = 0; indexFaultType < FaultTypeCount && !haveComment; indexFaultType++)
                        for (int i = 0; i < DtblPD[indexFaultType].Rows.Count && !haveComment; i++)
                            haveComment = !string.IsNullOrEmpty(((DtblPD[indexFaultType].Rows[i][
                    MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]
                   as OvercurrentPickupDropoff)).UserComment.ToString());

                    // RA_inputData is shared by every table in this class. Clearing it first keeps
                    // rows from an earlier table out of this one.
                    RA_inputData.Clear();
                    List<string> dr;
                    // The header row fixes the column positions. Every data row and the width list
                    // cs must add their entries in this same order, under the same flags, or the
                    // cells shift. For example, with only _iTest and _angle set, the header is
                    // Row, Fault Type, ITest, Angle, Result: five columns matched by five widths.
                    dr = new List<string>();
                    dr.Add("Row");
                    dr.Add("Fault Type");
                    if (_targetType)
                        dr.Add("Target Type");
                    if (_iTest)
                        dr.Add("ITest");
                    if (_angle)
                        dr.Add("Angle");
                    if (_resetRatio)
                        dr.Add("Reset Ratio");
                    if (_ΔTPickup)
                        dr.Add("PickUp Δt");
                    if (_ΔTDropoff)
                        dr.Add("DropOff Δt");
                    if (_Δvar)
                        dr.Add("Δvar");
                    if (_start)
                        dr.Add("PickUp start");
                    if (_endPickup)
                        dr.Add("PickUp end");
                    if (_endDropoff)
                        dr.Add("DropOff end");
                    if (_pickUpAct)
                        dr.Add("PickUp act.");
                    if (_dropOffAct)
                        dr.Add("DropOff act.");
                    if (_ratioPickUpDropOff)
                        dr.Add("Reset Ratio act.");
                    if (_errorPickUpAct)
                        dr.Add("PickUp Error");
                    if (_errorDropOffAct)
                        dr.Add("DropOff Error");
                    // Result is always present, whatever the flags, and always follows the
                    // optional measured columns.
                    dr.Add("Result");
                    if (_userComment && haveComment)
                        dr.Add("User Comment");

                    RA_inputData.Add(dr);

                    // Numbers rows across all fault types without restarting. For example, three
                    // rows in type 0 and two in type 1 are numbered 1 to 5, while the per-type
                    // tables below restart at 1.
                    int GlobalCounter = 0;

                    for (int indexFaultType = 0; indexFaultType < FaultTypeCount; indexFaultType++)
                    {
                        for (int indexRow = 0; indexRow < DtblPD[indexFaultType].Rows.Count; indexRow++)
                        {
                            GlobalCounter++;

                            dr = new List<string>();
                            // Each DataRow carries the whole result object in the column named by
                            // colObject, and every cell is read from that object's properties.
                            var data = DtblPD[indexFaultType].Rows[indexRow][
                                MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]
                                as OvercurrentPickupDropoff;

                            dr.Add(GlobalCounter.ToString());
                            // The loop index is cast to FaultTypesx for the label, so DtblPD[k] is
                            // taken to hold the results of the fault type whose enum value is k.
                            dr.Add(((FaultTypesx)indexFaultType).GetDescription(0));

                            if (_targetType)
                                dr.Add(data.TargetType.ToString());
                            if (_iTest)
                                dr.Add(data.IPD.ToString(false, false, true));
                            if (_angle)
                                dr.Add(data.DirectionalAngle.ToString(false, false, true));
                            if (_resetRatio)
                                dr.Add(data.ResetRatio.ToString(false, false, true));
                            if (_ΔTPickup)
                                dr.Add(data.DeltaTPickup.ToString(false, false, true));
                            if (_ΔTDropoff)
                                dr.Add(data.DeltaTDropOff.ToString(false, false, true));
                            if (_Δvar)
                                dr.Add(data.DeltaVar.ToString(false, false, true));
                            if (_start)
                                dr.Add(data.StartVar.ToString(false, false, true));
                            if (_endPickup)
                                dr.Add(data.EndPickup.ToString(false, false, true));
                            if (_endDropoff)
                                dr.Add(data.EndDropOff.ToString(false, false, true));
                            if (_pickUpAct)
                                dr.Add(data.PickupAct.ToString(false, false, true));
                            if (_dropOffAct)
                                dr.Add(data.DropoffAct.ToString(false, false, true));
                            if (_ratioPickUpDropOff)
                                dr.Add(data.RatioPickupDropoff.ToString(false, false, true));
                            if (_errorPickUpAct)
                                dr.Add(data.ErrorPickupAct.ToString(false, false, true));
                            if (_errorDropOffAct)
                                dr.Add(data.ErrorDropoffAct.ToString(false, false, true));

                            // The Result cell is the description of the row's State. It sits in
                            // the same position as the always-present Result header.
                            dr.Add(data.State.GetDescription(0));
                            if (_userComment && haveComment)
                                dr.Add(data.UserComment.ToString(false, false, true));

                            RA_inputData.Add(dr);
                        }
                    }
                    // Holds one width per header column, in the same order and under the same
                    // flags as the header and data rows. The total count must equal the number of
                    // cells per row.
                    var cs = new List<int>();
                    cs.Add(-20);
                    cs.Add(80);
                    if (_targetType)
                        cs.Add(100);
                    if (_iTest)
                        cs.Add(-80);
                    if (_angle)
                        cs.Add(-80);
                    if (_resetRatio)
                        cs.Add(100);
                    if (_ΔTPickup)
                        cs.Add(-80);
                    if (_ΔTDropoff)
                        cs.Add(-80);
                    if (_Δvar)
                        cs.Add(-80);
                    if (_start)
                        cs.Add(-80);
                    if (_endPickup)
                        cs.Add(-80);
                    if (_endDropoff)
                        cs.Add(-80);
                    if (_pickUpAct)
                        cs.Add(-80);
                    if (_dropOffAct)
                        cs.Add(-80);
                    if (_ratioPickUpDropOff)
                        cs.Add(-110);
                    if (_errorPickUpAct)
                        cs.Add(-80);
                    if (_errorDropOffAct)
                        cs.Add(-80);
                    cs.Add(100);
                    if (_userComment && haveComment)
                        cs.Add(120);

                    // Hands the header row, the data rows and the width array to the table
                    // builder, and appends its output to the report.
                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders,
                        ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, cs.ToArray()));
                    #endregion
                }
                // The per-fault-type part runs if any of the four options is set. Inside it, the
                // H3 heading for each non-empty fault type is written whenever this block runs,
                // even if no inner branch then adds content. An example is Directional_Plane set
                // on a relay whose settings are not directional.
                if (ReportForm.Test_Results.Pickup_DropOff_Test.Table || ReportForm.Test_Results.Pickup_DropOff_Test.Signal_view._checked ||
                     ReportForm.Test_Results.Pickup_DropOff_Test.Characteristic_Plane || ReportForm.Test_Results.Pickup_DropOff_Test.Directional_Plane)
                {

                    for (int indexFaultType = 0; indexFaultType < FaultTypeCount; indexFaultType++)
                        if (DtblPD[indexFaultType].Rows.Count != 0)
                        {
                            #region Add_Header_FaultType
                            Add_Data_To_Array(Utilities.ReportAddHeader("Pickup-DropOff Test: <b>Fault Type " + (((FaultTypesx)indexFaultType).GetDescription(0)) + "</b>",
                                 LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            #endregion
                            // Checked again per fault type, so the User Comment column of a
                            // per-type or per-angle table depends only on that type's rows. A type
                            // without comments omits the column even when another type has
                            // comments.
                            bool haveComment = false;
                            for (int i = 0; i < DtblPD[indexFaultType].Rows.Count && !haveComment; i++)
                                haveComment = !string.IsNullOrEmpty(((DtblPD[indexFaultType].Rows[i][
                        MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]
                       as OvercurrentPickupDropoff)).UserComment.ToString());

                            // A single table per fault type is written only when Table is set and
                            // neither Signal_view nor Characteristic_Plane is. If Table is set
                            // together with either of those, the rows are instead tabled per angle
                            // by __________PickupDropOffTable_SignalView_ImpedanceByAngle.
                            if (ReportForm.Test_Results.Pickup_DropOff_Test.Table && !ReportForm.Test_Results.Pickup_DropOff_Test.Signal_view._checked
                                && !ReportForm.Test_Results.Pickup_DropOff_Test.Characteristic_Plane)
                            {
                                // PD Table
                                #region Add_Header
                                RA_inputData.Clear();
                                // This header matches the short table's header without the Fault
                                // Type column, because the fault type already appears in the
                                // heading.
                                List<string> dr = new List<string>();
                                dr.Add("Row");
                                if (_targetType)
                                    dr.Add("Target Type");
                                if (_iTest)
                                    dr.Add("ITest");
                                if (_angle)
                                    dr.Add("Angle");
                                if (_resetRatio)
                                    dr.Add("Reset Ratio");
                                if (_ΔTPickup)
                                    dr.Add("PickUp Δt");
                                if (_ΔTDropoff)
                                    dr.Add("DropOff Δt");
                                if (_Δvar)
                                    dr.Add("Δvar");
                                if (_start)
                                    dr.Add("PickUp start");
                                if (_endPickup)
                                    dr.Add("PickUp end");
                                if (_endDropoff)
                                    dr.Add("DropOff end");
                                if (_pickUpAct)
                                    dr.Add("PickUp act.");
                                if (_dropOffAct)
                                    dr.Add("DropOff act.");
                                if (_ratioPickUpDropOff)
                                    dr.Add("Reset Ratio act.");
                                if (_errorPickUpAct)
                                    dr.Add("PickUp Error");
                                if (_errorDropOffAct)
                                    dr.Add("DropOff Error");
                                dr.Add("Result");
                                if (_userComment && haveComment)
                                    dr.Add("User Comment");

                                RA_inputData.Add(dr);

                                // The H4 heading is appended after the header row is staged but
                                // before the table. In the report it therefore comes first.
                                Add_Data_To_Array(Utilities.ReportAddHeader("Pickup-DropOff Test: Pickup-DropOff table in <b>Fault Type " + (((FaultTypesx)indexFaultType).GetDescription(0)) + "</b>",
                                     LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                #endregion
                                #region Add_Table
                                // Walks every row of this fault type in table order, building
                                // cells in the same flag order as the header above.
                                for (int i = 0; i < DtblPD[indexFaultType].Rows.Count; i++)
                                {
                                    dr = new List<string>();
                                    var data = DtblPD[indexFaultType].Rows[i][
                                        MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]
                                        as OvercurrentPickupDropoff;

                                    // Row numbers restart at 1 for each fault type and follow the
                                    // row's position in DtblPD.
                                    dr.Add((i + 1).ToString());
                                    if (_targetType)
                                        dr.Add(data.TargetType.ToString());
                                    if (_iTest)
                                        dr.Add(data.IPD.ToString(false, false, true));
                                    if (_angle)
                                        dr.Add(data.DirectionalAngle.ToString(false, false, true));
                                    if (_resetRatio)
                                        dr.Add(data.ResetRatio.ToString(false, false, true));
                                    if (_ΔTPickup)
                                        dr.Add(data.DeltaTPickup.ToString(false, false, true));
                                    if (_ΔTDropoff)
                                        dr.Add(data.DeltaTDropOff.ToString(false, false, true));
                                    if (_Δvar)
                                        dr.Add(data.DeltaVar.ToString(false, false, true));
                                    if (_start)
                                        dr.Add(data.StartVar.ToString(false, false, true));
                                    if (_endPickup)
                                        dr.Add(data.EndPickup.ToString(false, false, true));
                                    if (_endDropoff)
                                        dr.Add(data.EndDropOff.ToString(false, false, true));
                                    if (_pickUpAct)
                                        dr.Add(data.PickupAct.ToString(false, false, true));
                                    if (_dropOffAct)
                                        dr.Add(data.DropoffAct.ToString(false, false, true));
                                    if (_ratioPickUpDropOff)
                                        dr.Add(data.RatioPickupDropoff.ToString(false, false, true));
                                    if (_errorPickUpAct)
                                        dr.Add(data.ErrorPickupAct.ToString(false, false, true));
                                    if (_errorDropOffAct)
                                        dr.Add(data.ErrorDropoffAct.ToString(false, false, true));

                                    dr.Add(data.State.GetDescription(0));
                                    if (_userComment && haveComment)
                                        dr.Add(data.UserComment.ToString(false, false, true));

                                    RA_inputData.Add(dr);
                                }
                                // These are the short table's widths without the 80 entry for
                                // Fault Type, keeping one width per column of this table.
                                var cs = new List<int>();
                                cs.Add(-20);
                                if (_targetType)
                                    cs.Add(100);
                                if (_iTest)
                                    cs.Add(-80);
                                if (_angle)
                                    cs.Add(-80);
                                if (_resetRatio)
                                    cs.Add(100);
                                if (_ΔTPickup)
                                    cs.Add(-80);
                                if (_ΔTDropoff)
                                    cs.Add(-80);
                                if (_Δvar)
                                    cs.Add(-80);
                                if (_start)
                                    cs.Add(-80);
                                if (_endPickup)
                                    cs.Add(-80);
                                if (_endDropoff)
                                    cs.Add(-80);
                                if (_pickUpAct)
                                    cs.Add(-80);
                                if (_dropOffAct)
                                    cs.Add(-80);
                                if (_ratioPickUpDropOff)
                                    cs.Add(-110);
                                if (_errorPickUpAct)
                                    cs.Add(-80);
                                if (_errorDropOffAct)
                                    cs.Add(-80);
                                cs.Add(100);
                                if (_userComment && haveComment)
                                    cs.Add(120);

                                Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders,
                                    ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, cs.ToArray()));
                                #endregion
                            }
                            // Signal views and characteristic images are both organised by angle,
                            // so either option sends this fault type to the per-angle method. That
                            // method writes the angle tables too, when Table is set.
                            if (ReportForm.Test_Results.Pickup_DropOff_Test.Signal_view._checked ||
                                ReportForm.Test_Results.Pickup_DropOff_Test.Characteristic_Plane)
                            {
                                #region SignalViewAndImpedanceByAngle
                                // Passes this fault type's haveComment, so every angle table of
                                // the type shows or hides User Comment in the same way.
                                __________PickupDropOffTable_SignalView_ImpedanceByAngle(indexFaultType, haveComment);
                                #endregion
                            }
                            // The directional-plane image is added only when the option is set and
                            // the relay settings in RioData say the overcurrent element is
                            // directional.
                            if (ReportForm.Test_Results.Pickup_DropOff_Test.Directional_Plane && RioData.Overcurrent.General.IsDirectional)
                            {
                                #region Add_Header_FaultType
                                Add_Data_To_Array(Utilities.ReportAddHeader("Pickup-DropOff Test: Directional Plane in <b>Fault Type "
                                    + (((FaultTypesx)indexFaultType).GetDescription(0)) + "</b>",
                                    LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                #endregion
                                // The image path is ImagePath, a fixed prefix, the fault type
                                // index, a dot and the configured image type. For example, index 3
                                // with ImageType png gives ImagePath followed by
                                // Overcurrent_DetailViewDirectional_Plane_PD3.png. The image width
                                // comes from DetailViewImageWidth.
                                Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + "Overcurrent_DetailViewDirectional_Plane_PD" + indexFaultType.ToString() +
                                                                            "." + ReportForm.ReportDocumentSettings.ImageType
                                                                            , ReportForm.ReportDocumentSettings.DetailViewImageWidth, true));
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Splits one fault type's rows by directional angle. For each distinct angle it writes a
        /// heading, then, as the options allow, a table of that angle's rows, the signal view of
        /// each such row and one characteristic image.
        /// </summary>
        private void __________PickupDropOffTable_SignalView_ImpedanceByAngle(int FaultTypeIndex, bool haveComment)
        {
            // Angles are keyed as integers: the value is multiplied by 1000 and the fractional
            // part is cut off by the int cast. For example, 45 becomes 45000 and -30.5 becomes
            // -30500. Angles that differ by less than a thousandth can share a key. The list keeps
            // keys in the order they first appear, which sets the order of the angle sections.
            List<int> AngleTypeList = new List<int>();

            for (int i = 0; i < DtblPD[FaultTypeIndex].Rows.Count; i++)
            {
                var dtblData = (OvercurrentPickupDropoff)
                    DtblPD[FaultTypeIndex].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];

                // Skips keys already present, so each distinct angle yields one section, however
                // many rows share it.
                if (!AngleTypeList.Contains((int)(dtblData.DirectionalAngle.Value * 1000)))
                    AngleTypeList.Add((int)(dtblData.DirectionalAngle.Value * 1000));
            }
            for (int indexAngle = 0; indexAngle < AngleTypeList.Count; indexAngle++)
            {
                #region Add_Header_FaultType
                // The heading shows the angle as key divided by 1000d, formatted as an angle with
                // GlobalSetting. For a 45000 key, it shows the formatted value 45.
                Add_Data_To_Array(Utilities.ReportAddHeader("Pickup-DropOff: <b>" + "Fault Type " + (((FaultTypesx)FaultTypeIndex).GetDescription(0))
                    + "</b> and <b> Angle " + Utilities.ToContentString(AngleTypeList[indexAngle] / 1000d, FormatTypes.Angle, GlobalSetting, "+∞") + "</b>",
                    LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                #endregion
                // The table for this angle is written only when Table is set. Its columns follow
                // the same flags and order as the other tables.
                if (ReportForm.Test_Results.Pickup_DropOff_Test.Table)
                {
                    #region Add_Header_ShortTable
                    // Clears the shared buffer for each angle, so each angle's table holds only
                    // its own header and rows.
                    RA_inputData.Clear();
                    List<string> dr = new List<string>();
                    dr.Add("Row");
                    if (_targetType)
                        dr.Add("Target Type");
                    if (_iTest)
                        dr.Add("ITest");
                    if (_angle)
                        dr.Add("Angle");
                    if (_resetRatio)
                        dr.Add("Reset Ratio");
                    if (_ΔTPickup)
                        dr.Add("PickUp Δt");
                    if (_ΔTDropoff)
                        dr.Add("DropOff Δt");
                    if (_Δvar)
                        dr.Add("Δvar");
                    if (_start)
                        dr.Add("PickUp start");
                    if (_endPickup)
                        dr.Add("PickUp end");
                    if (_endDropoff)
                        dr.Add("DropOff end");
                    if (_pickUpAct)
                        dr.Add("PickUp act.");
                    if (_dropOffAct)
                        dr.Add("DropOff act.");
                    if (_ratioPickUpDropOff)
                        dr.Add("Reset Ratio act.");
                    if (_errorPickUpAct)
                        dr.Add("PickUp Error");
                    if (_errorDropOffAct)
                        dr.Add("DropOff Error");
                    dr.Add("Result");
                    if (_userComment && haveComment)
                        dr.Add("User Comment");

                    RA_inputData.Add(dr);

                    #endregion
                    #region Add_ShortTable
                    // Scans all rows of the fault type and keeps those whose key matches the
                    // current angle, using the same scale-and-truncate rule as the key list.
                    for (int i = 0; i < DtblPD[FaultTypeIndex].Rows.Count; i++)
                    {
                        var dtblData = DtblPD[FaultTypeIndex].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]
                            as OvercurrentPickupDropoff;

                        if ((int)(dtblData.DirectionalAngle.Value * 1000) == AngleTypeList[indexAngle])
                        {
                            dr = new List<string>();
                            var data = DtblPD[FaultTypeIndex].Rows[i][
                                MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]
                                as OvercurrentPickupDropoff;

                            // The row number is the row's position in the whole fault-type table,
                            // not within this angle. For example, rows at angles 0, 90 and 0
                            // appear as rows 1 and 3 under angle 0 and as row 2 under angle 90.
                            dr.Add((i + 1).ToString());
                            if (_targetType)
                                dr.Add(data.TargetType.ToString());
                            if (_iTest)
                                dr.Add(data.IPD.ToString(false, false, true));
                            if (_angle)
                                dr.Add(data.DirectionalAngle.ToString(false, false, true));
                            if (_resetRatio)
                                dr.Add(data.ResetRatio.ToString(false, false, true));
                            if (_ΔTPickup)
                                dr.Add(data.DeltaTPickup.ToString(false, false, true));
                            if (_ΔTDropoff)
                                dr.Add(data.DeltaTDropOff.ToString(false, false, true));
                            if (_Δvar)
                                dr.Add(data.DeltaVar.ToString(false, false, true));
                            if (_start)
                                dr.Add(data.StartVar.ToString(false, false, true));
                            if (_endPickup)
                                dr.Add(data.EndPickup.ToString(false, false, true));
                            if (_endDropoff)
                                dr.Add(data.EndDropOff.ToString(false, false, true));
                            if (_pickUpAct)
                                dr.Add(data.PickupAct.ToString(false, false, true));
                            if (_dropOffAct)
                                dr.Add(data.DropoffAct.ToString(false, false, true));
                            if (_ratioPickUpDropOff)
                                dr.Add(data.RatioPickupDropoff.ToString(false, false, true));
                            if (_errorPickUpAct)
                                dr.Add(data.ErrorPickupAct.ToString(false, false, true));
                            if (_errorDropOffAct)
                                dr.Add(data.ErrorDropoffAct.ToString(false, false, true));

                            dr.Add(data.State.GetDescription(0));
                            if (_userComment && haveComment)
                                dr.Add(data.UserComment.ToString(false, false, true));

                            RA_inputData.Add(dr);
                        }
                    }
                    // One width per column of this table, in header order, with no Fault Type
                    // entry. The count must match the number of cells in each row.
                    var cs = new List<int>();
                    cs.Add(-20);
                    if (_targetType)
                        cs.Add(100);
                    if (_iTest)
                        cs.Add(-80);
                    if (_angle)
                        cs.Add(-80);
                    if (_resetRatio)
                        cs.Add(-80);
                    if (_ΔTPickup)
                        cs.Add(-80);
                    if (_ΔTDropoff)
                        cs.Add(-80);
                    if (_Δvar)
                        cs.Add(-80);
                    if (_start)
                        cs.Add(-80);
                    if (_endPickup)
                        cs.Add(-80);
                    if (_endDropoff)
                        cs.Add(-80);
                    if (_pickUpAct)
                        cs.Add(-80);
                    if (_dropOffAct)
                        cs.Add(-80);
                    if (_ratioPickUpDropOff)
                        cs.Add(-110);
                    if (_errorPickUpAct)
                        cs.Add(-80);
                    if (_errorDropOffAct)
                        cs.Add(-80);
                    cs.Add(100);
                    if (_userComment && haveComment)
                        cs.Add(120);

                    // The table for this angle is appended after the angle heading and before any
                    // signal views of the same angle.
                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders,
                        ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, cs.ToArray()));
                    #endregion
                }
                #region SignalView
                // Signal views are emitted per row but filtered twice. The first test is by a
                // per-fault-type checkbox, the second by the current angle.
                if (ReportForm.Test_Results.Pickup_DropOff_Test.Signal_view._checked)
                {
                    for (int i = 0; i < DtblPD[FaultTypeIndex].Rows.Count; i++)
                    {
                        // Maps fault index 0 to 11 onto one Signal_view flag each: 0 to 2
                        // phase-earth, 3 to 5 phase-phase, 6 three-phase, 7 to 9 single phases, 10
                        // I2 and 11 _I30. The test does not depend on the row, so a type shows
                        // signal views for all its rows or none. Index 4, for example, needs
                        // L2_L3.
                        if ((ReportForm.Test_Results.Pickup_DropOff_Test.Signal_view.L1_E && FaultTypeIndex == 0) ||
                            (ReportForm.Test_Results.Pickup_DropOff_Test.Signal_view.L2_E && FaultTypeIndex == 1) ||
                            (ReportForm.Test_Results.Pickup_DropOff_Test.Signal_view.L3_E && FaultTypeIndex == 2) ||
                            (ReportForm.Test_Results.Pickup_DropOff_Test.Signal_view.L1_L2 && FaultTypeIndex == 3) ||
                            (ReportForm.Test_Results.Pickup_DropOff_Test.Signal_view.L2_L3 && FaultTypeIndex == 4) ||
                            (ReportForm.Test_Results.Pickup_DropOff_Test.Signal_view.L3_L1 && FaultTypeIndex == 5) ||
                            (ReportForm.Test_Results.Pickup_DropOff_Test.Signal_view.L1_L2_L3 && FaultTypeIndex == 6) ||
                            (ReportForm.Test_Results.Pickup_DropOff_Test.Signal_view.L1 && FaultTypeIndex == 7) ||
                            (ReportForm.Test_Results.Pickup_DropOff_Test.Signal_view.L2 && FaultTypeIndex == 8) ||
                            (ReportForm.Test_Results.Pickup_DropOff_Test.Signal_view.L3 && FaultTypeIndex == 9) ||
                            (ReportForm.Test_Results.Pickup_DropOff_Test.Signal_view.I2 && FaultTypeIndex == 10) ||
                            (ReportForm.Test_Results.Pickup_DropOff_Test.Signal_view._I30 && FaultTypeIndex == 11))
                        {
                            var dtblData = DtblPD[FaultTypeIndex].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]
                                as OvercurrentPickupDropoff;

                            // Keeps only rows of the current angle, so each row's signal view
                            // appears once, under its own angle heading.
                            if ((int)(dtblData.DirectionalAngle.Value * 1000) == AngleTypeList[indexAngle])
                            {
                                // The H5 heading shows the one-based row number, matching the Row
                                // column of the tables above.
                                Add_Data_To_Array(Utilities.ReportAddHeader("Signal view of Row: " + (i + 1).ToString(),
                                     LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                     ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                // The signal-view key uses the zero-based row index. For example,
                                // fault type 2 with the first row gives PD2_0, while the heading
                                // above says Row 1.
                                ___ReportForm_Test_Results_Final_Shots_Signal_View("PD" + FaultTypeIndex.ToString() + "_" + i.ToString());
                            }
                        }
                    }

                }
                #endregion
                #region ImpedanceByAngle
                // One characteristic image is added per fault type and angle, not per row.
                if (ReportForm.Test_Results.Pickup_DropOff_Test.Characteristic_Plane)
                {
                    // The file name joins the fault index and the integer angle key. For example,
                    // type 1 at 45 degrees gives Overcurrent_ImpedanceViewPD1_45000 plus a dot and
                    // ImageType. A line break is placed before the image, and its width comes from
                    // CharacteristicImageWidth.
                    Add_Data_To_Array("<br/>" + Utilities.ReportAddImage(ImagePath + "Overcurrent_ImpedanceViewPD" + FaultTypeIndex.ToString() + "_" + AngleTypeList[indexAngle].ToString() +
                                                                          "." + ReportForm.ReportDocumentSettings.ImageType
                                                                          , ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true));
                }
                #endregion ImpedanceByAngle
            }
        }

        /// <summary>
        /// Writes the load current of the first test frame as a one-row, two-pair table.
        /// </summary>
        private void ___ReportForm_Test_Settings_Other()
        {
            var F1 = TestNear.FrameList[0];
            // Reading index 2 requires FrameList to hold at least three frames when this runs.
            var F2 = TestNear.FrameList[2];

            // Clears the shared buffer so that only this single row goes into the table.
            RA_inputData.Clear();
            // The row has five cells: an empty leading cell, then two label-and-value pairs. The
            // values are Ia1 amplitude and phase from FragMain of frame 0.
            RA_inputData.Add(new List<string>() { "", "Load current magnitude:", F1.FragMain.Ia1_Amplitude.ToString(), "Load current angle:", F1.FragMain.Ia1_Phase.ToString() });
            // The five widths match the five cells, with 10 for the empty leading cell. ShowBorder
            // from the report settings is passed along to the no-border table builder.
            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 150, 150, 150 }));
        }
    }  
}
