/*
 * Fills an open spreadsheet report for a time-delayed overcurrent or earth-fault test by copying
 * device data, template settings and measured results into fixed positions. The method reads three
 * sources held by the partial controller: the device description under XRioData, the settings in
 * TestTemplate.overCurrentOverUnderVoltage, and the result tables DtblRampAssessment and
 * DtblTimeAssessment. Nothing is computed here. Each value is turned into text and handed to
 * MyExcelFile.InsertinExcelFile with hard-coded coordinates. MyExcelFile must be open and both
 * tables filled before the call, and any change to the sheet layout means editing these
 * coordinates.
 */
using System.Drawing;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController
    {
        /// <summary>
        /// Returns nothing. The table lookups below index rows directly and cast each cell to
        /// Content. A table with too few rows, or a cell of another type, throws partway through
        /// and leaves the earlier cells already written.
        /// </summary>
        private void ReportTimeDelayOvercurrentEarth_FaultFENVELIO()
        {
            // The marker at positions (8, 2) and (9, 2) gets empty text with Color.Black only for
            // EarthFault. Every other OvercurrentType gets Color.Transparent, so the template
            // setting alone chooses which look the pair takes.
            if (TestTemplate.overCurrentOverUnderVoltage.OvercurrentType == OvercurrentTypes.EarthFault)
            {
                MyExcelFile.InsertinExcelFile(8, 2, "", Color.Black);
                MyExcelFile.InsertinExcelFile(9, 2, "", Color.Black);
            }
            else
            {
                MyExcelFile.InsertinExcelFile(8, 2, "", Color.Transparent);
                MyExcelFile.InsertinExcelFile(9, 2, "", Color.Transparent);
            }

            MyExcelFile.InsertinExcelFile(12, 10, XRioData.XRio.Rio.Device.Location.Substation.ToString());
            MyExcelFile.InsertinExcelFile(13, 10, XRioData.XRio.Rio.Device.Location.Bay.ToString());
            // Joins nominal and primary current with a slash, nominal first. For ValueContent
            // texts "1" and "600" the cell reads "1/600".
            MyExcelFile.InsertinExcelFile(14, 10, (XRioData.XRio.Rio.Device.NominalValues.INomParameter.Data.ValueContent).ToString() + "/" + (XRioData.XRio.Rio.Device.NominalValues.IPrimParameter.Data.ValueContent).ToString());

            MyExcelFile.InsertinExcelFile(13, 28, TestTemplate.overCurrentOverUnderVoltage.CurrentPickup.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(13, 28, TestTemplate.overCurrentOverUnderVoltage.CurrentPickupNeutral.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(14, 28, TestTemplate.overCurrentOverUnderVoltage.CurrentPickup.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(14, 28, TestTemplate.overCurrentOverUnderVoltage.CurrentPickupNeutral.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(15, 28, TestTemplate.overCurrentOverUnderVoltage.CurrentPickup.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(15, 28, TestTemplate.overCurrentOverUnderVoltage.CurrentPickupNeutral.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(16, 28, TestTemplate.overCurrentOverUnderVoltage.CurrentPickupIns.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(16, 28, TestTemplate.overCurrentOverUnderVoltage.CurrentPickupInsNeutral.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(19, 10, XRioData.XRio.Rio.Device.NamePlate.DeviceType.ToString());
            MyExcelFile.InsertinExcelFile(20, 10, XRioData.XRio.Rio.Device.NamePlate.Manufacturer.ToString());
            MyExcelFile.InsertinExcelFile(21, 10, XRioData.XRio.Rio.Device.NamePlate.SerialNumber.ToString());
            // Position (22, 10) takes the primary voltage as plain ToString, without the "(L-L)"
            // removal that the voltage reports apply.
            MyExcelFile.InsertinExcelFile(22, 10, (XRioData.XRio.Rio.Device.NominalValues.VPrimParameter.Data.ValueContent).ToString());

            // Ramp results come from the colAct column as Content values with three decimals. Ramp
            // rows 0 to 5 fill columns 10 and 19 of sheet rows 28 to 30 in pairs: rows 0 and 1 on
            // 28, 2 and 3 on 29, 4 and 5 on 30. Rows 6, 7 and 8 go down column 28, so the table
            // order does not match the sheet order.
            MyExcelFile.InsertinExcelFile(28, 10, ((Content)DtblRampAssessment.Rows[0][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(28, 19, ((Content)DtblRampAssessment.Rows[1][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(28, 28, ((Content)DtblRampAssessment.Rows[6][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(29, 10, ((Content)DtblRampAssessment.Rows[2][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(29, 19, ((Content)DtblRampAssessment.Rows[3][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(29, 28, ((Content)DtblRampAssessment.Rows[7][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(30, 10, ((Content)DtblRampAssessment.Rows[4][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(30, 19, ((Content)DtblRampAssessment.Rows[5][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(30, 28, ((Content)DtblRampAssessment.Rows[8][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));

            // Sheet row 31 takes ramp rows 9, 10 and 11 across the same three columns, so
            // DtblRampAssessment needs at least 12 rows.
            MyExcelFile.InsertinExcelFile(31, 10, ((Content)DtblRampAssessment.Rows[9][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(31, 19, ((Content)DtblRampAssessment.Rows[10][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(31, 28, ((Content)DtblRampAssessment.Rows[11][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));

            // Sheet row 37 receives the nominal time (colTNom) and row 38 the measured time
            // (colTAct) of the same table row, in the same column. Even table rows 0, 2 and 4 go
            // to columns 8, 10 and 12.
            MyExcelFile.InsertinExcelFile(37, 8, ((Content)DtblTimeAssessment.Rows[0][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(37, 10, ((Content)DtblTimeAssessment.Rows[2][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(37, 12, ((Content)DtblTimeAssessment.Rows[4][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(38, 8, ((Content)DtblTimeAssessment.Rows[0][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(38, 10, ((Content)DtblTimeAssessment.Rows[2][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(38, 12, ((Content)DtblTimeAssessment.Rows[4][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));

            // Odd table rows 1, 3 and 5 go to columns 16, 18 and 20. Reordering the table rows
            // would move values between these two groups.
            MyExcelFile.InsertinExcelFile(37, 16, ((Content)DtblTimeAssessment.Rows[1][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(37, 18, ((Content)DtblTimeAssessment.Rows[3][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(37, 20, ((Content)DtblTimeAssessment.Rows[5][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(38, 16, ((Content)DtblTimeAssessment.Rows[1][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(38, 18, ((Content)DtblTimeAssessment.Rows[3][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(38, 20, ((Content)DtblTimeAssessment.Rows[5][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));

            // Table rows 6, 7 and 8 fill columns 24, 26 and 28 in order, so DtblTimeAssessment
            // needs at least 9 rows.
            MyExcelFile.InsertinExcelFile(37, 24, ((Content)DtblTimeAssessment.Rows[6][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(37, 26, ((Content)DtblTimeAssessment.Rows[7][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(37, 28, ((Content)DtblTimeAssessment.Rows[8][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(38, 24, ((Content)DtblTimeAssessment.Rows[6][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(38, 26, ((Content)DtblTimeAssessment.Rows[7][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(38, 28, ((Content)DtblTimeAssessment.Rows[8][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));
        }
    }
}
