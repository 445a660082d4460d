/*
 * Fills an open spreadsheet report for an over- and undervoltage test from the device data in
 * XRioData, the settings in TestTemplate.overCurrentOverUnderVoltage, and the result tables
 * DtblRampAssessment and DtblTimeAssessment. Like the overcurrent report, it only formats values
 * and places them at fixed positions through MyExcelFile.InsertinExcelFile, so the file must be
 * open and both tables filled first. It reads ramp rows 0 to 11 and time rows 0 to 5. A shorter
 * table, or a cell that is not a Content, throws partway through with earlier cells already
 * written.
 */
using System;
using System.Drawing;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController
    {
        /// <summary>
        /// The marker cells (8, 2) and (9, 2) get Color.Black only when OvercurrentType is
        /// Overcurrent, and Color.Transparent for every other type. This is the opposite choice
        /// from the earth-fault report's EarthFault test.
        /// </summary>
        private void ReportOverUnderVoltageFENVELIO()
        {
            if (TestTemplate.overCurrentOverUnderVoltage.OvercurrentType == OvercurrentTypes.Overcurrent)
            {
                MyExcelFile.InsertinExcelFile(8, 2, "", Color.Black);
                MyExcelFile.InsertinExcelFile(9, 2, "", Color.Black);
            }
            else
            {
                MyExcelFile.InsertinExcelFile(8, 2, "", Color.Transparent);
                MyExcelFile.InsertinExcelFile(9, 2, "", Color.Transparent);
            }

            MyExcelFile.InsertinExcelFile(13, 10, XRioData.XRio.Rio.Device.Location.Substation.ToString());
            MyExcelFile.InsertinExcelFile(14, 10, XRioData.XRio.Rio.Device.Location.Bay.ToString());
            // Joins primary and secondary nominal voltage as "primary/secondary" after removing
            // the literal text "(L-L)" from each. Replace drops only that exact text, so "20 kV
            // (L-L)" becomes "20 kV " with its space kept.
            MyExcelFile.InsertinExcelFile(15, 10, (XRioData.XRio.Rio.Device.NominalValues.VPrimParameter.Data.ValueContent).ToString().Replace("(L-L)", "") + "/" + (XRioData.XRio.Rio.Device.NominalValues.VNomParameter.Data.ValueContent).ToString().Replace("(L-L)", ""));

            // Under settings go to column 28 and over settings to column 33. Pickup voltage is on
            // row 13 and trip time on row 14, each with three decimals.
            MyExcelFile.InsertinExcelFile(13, 28, TestTemplate.overCurrentOverUnderVoltage.VoltagePickupUnder.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(14, 28, TestTemplate.overCurrentOverUnderVoltage.TimeTripUnderVoltage.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(13, 33, TestTemplate.overCurrentOverUnderVoltage.VoltagePickupOver.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(14, 33, TestTemplate.overCurrentOverUnderVoltage.TimeTripOverVoltage.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(18, 10, XRioData.XRio.Rio.Device.NamePlate.DeviceType.ToString());
            MyExcelFile.InsertinExcelFile(19, 10, XRioData.XRio.Rio.Device.NamePlate.Manufacturer.ToString());
            MyExcelFile.InsertinExcelFile(20, 10, XRioData.XRio.Rio.Device.NamePlate.SerialNumber.ToString());
            // Position (21, 10) repeats the primary voltage without stripping, so any "(L-L)" in
            // its text stays.
            MyExcelFile.InsertinExcelFile(21, 10, (XRioData.XRio.Rio.Device.NominalValues.VPrimParameter.Data.ValueContent).ToString());

            // Ramp rows 0 to 5 fill columns 26 and 32 of sheet rows 27 to 29 in pairs. Rows 6 to
            // 11 fill columns 14 and 20 of the same sheet rows, so the second half of the table
            // lands to the left of the first.
            MyExcelFile.InsertinExcelFile(27, 26, ((Content)DtblRampAssessment.Rows[0][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(27, 32, ((Content)DtblRampAssessment.Rows[1][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(28, 26, ((Content)DtblRampAssessment.Rows[2][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(28, 32, ((Content)DtblRampAssessment.Rows[3][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(29, 26, ((Content)DtblRampAssessment.Rows[4][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(29, 32, ((Content)DtblRampAssessment.Rows[5][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(27, 14, ((Content)DtblRampAssessment.Rows[6][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(27, 20, ((Content)DtblRampAssessment.Rows[7][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(28, 14, ((Content)DtblRampAssessment.Rows[8][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(28, 20, ((Content)DtblRampAssessment.Rows[9][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(29, 14, ((Content)DtblRampAssessment.Rows[10][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(29, 20, ((Content)DtblRampAssessment.Rows[11][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));

            // Each time-table row from 0 to 5 gets one sheet column, with its nominal time
            // (colTNom) on row 36 and its measured time (colTAct) directly below on row 37. The
            // columns 8, 12, 16, 23, 27 and 31 are not evenly spaced, so no single step reproduces
            // them and they must be kept as listed.
            MyExcelFile.InsertinExcelFile(36, 8, ((Content)DtblTimeAssessment.Rows[0][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(37, 8, ((Content)DtblTimeAssessment.Rows[0][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));


            MyExcelFile.InsertinExcelFile(36, 12, ((Content)DtblTimeAssessment.Rows[1][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(37, 12, ((Content)DtblTimeAssessment.Rows[1][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));


            MyExcelFile.InsertinExcelFile(36, 16, ((Content)DtblTimeAssessment.Rows[2][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(37, 16, ((Content)DtblTimeAssessment.Rows[2][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));


            MyExcelFile.InsertinExcelFile(36, 23, ((Content)DtblTimeAssessment.Rows[3][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(37, 23, ((Content)DtblTimeAssessment.Rows[3][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));


            MyExcelFile.InsertinExcelFile(36, 27, ((Content)DtblTimeAssessment.Rows[4][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(37, 27, ((Content)DtblTimeAssessment.Rows[4][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));


            MyExcelFile.InsertinExcelFile(36, 31, ((Content)DtblTimeAssessment.Rows[5][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(37, 31, ((Content)DtblTimeAssessment.Rows[5][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));
        }
    }
}
