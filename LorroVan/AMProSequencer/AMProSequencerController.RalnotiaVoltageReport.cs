/*
 * Fills a shorter undervoltage report from the same sources as the other reports: device data from
 * XRioData, the undervoltage settings from TestTemplate.overCurrentOverUnderVoltage, and selected
 * rows of DtblRampAssessment and DtblTimeAssessment. Unlike the others, it stamps the current
 * local time and sets its marker cells with no condition. It reads only ramp rows 6 to 11 and time
 * row 3, so those tables need at least 12 and 4 rows.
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
        private void ReportOverUnderVoltageRALNOTIA()
        {
            // DateTime.Now.ToString() uses the local clock and the current culture's date format,
            // so the same run prints differently on machines with other regional settings.
            MyExcelFile.InsertinExcelFile(6, 5, DateTime.Now.ToString());
            MyExcelFile.InsertinExcelFile(6, 10, XRioData.XRio.Rio.Device.Location.Substation.ToString());
            // Uses the same "(L-L)" removal as the other voltage report and joins primary and
            // secondary nominal voltage with a slash.
            MyExcelFile.InsertinExcelFile(13, 10, (XRioData.XRio.Rio.Device.NominalValues.VPrimParameter.Data.ValueContent).ToString().Replace("(L-L)", "") + "/" + (XRioData.XRio.Rio.Device.NominalValues.VNomParameter.Data.ValueContent).ToString().Replace("(L-L)", ""));

            MyExcelFile.InsertinExcelFile(13, 1, TestTemplate.overCurrentOverUnderVoltage.VoltagePickupUnder.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(13, 5, TestTemplate.overCurrentOverUnderVoltage.TimeTripUnderVoltage.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(9, 1, XRioData.XRio.Rio.Device.NamePlate.DeviceType.ToString());
            MyExcelFile.InsertinExcelFile(9, 4, XRioData.XRio.Rio.Device.NamePlate.Manufacturer.ToString());
            MyExcelFile.InsertinExcelFile(9, 6, XRioData.XRio.Rio.Device.NamePlate.SerialNumber.ToString());
            MyExcelFile.InsertinExcelFile(9, 9, (XRioData.XRio.Rio.Device.NominalValues.VPrimParameter.Data.ValueContent).ToString());

            // Sheet rows 17 to 19 each repeat one pattern: black markers at columns 2 and 8, the
            // undervoltage pickup setting at column 3, and a pair of ramp results at columns 4 and
            // 10. Row 17 takes ramp rows 6 and 7, row 18 takes rows 8 and 9, and row 19 takes rows
            // 10 and 11.
            MyExcelFile.InsertinExcelFile(17, 2, "", Color.Black);
            MyExcelFile.InsertinExcelFile(17, 8, "", Color.Black);
            MyExcelFile.InsertinExcelFile(17, 3, TestTemplate.overCurrentOverUnderVoltage.VoltagePickupUnder.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(17, 4, ((Content)DtblRampAssessment.Rows[6][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(17, 10, ((Content)DtblRampAssessment.Rows[7][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(18, 2, "", Color.Black);
            MyExcelFile.InsertinExcelFile(18, 8, "", Color.Black);
            MyExcelFile.InsertinExcelFile(18, 3, TestTemplate.overCurrentOverUnderVoltage.VoltagePickupUnder.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(18, 4, ((Content)DtblRampAssessment.Rows[8][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(18, 10, ((Content)DtblRampAssessment.Rows[9][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));

            MyExcelFile.InsertinExcelFile(19, 2, "", Color.Black);
            MyExcelFile.InsertinExcelFile(19, 8, "", Color.Black);
            MyExcelFile.InsertinExcelFile(19, 3, TestTemplate.overCurrentOverUnderVoltage.VoltagePickupUnder.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(19, 4, ((Content)DtblRampAssessment.Rows[10][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(19, 10, ((Content)DtblRampAssessment.Rows[11][DtblRampAssessmentColumnNames.colAct.ToString()]).Value.ToString("0.000"));


            //Vfinal
            MyExcelFile.InsertinExcelFile(23, 1, TestTemplate.overCurrentOverUnderVoltage.VoltageFinalUnder.ToString("0.000"));

            // Time-table row 3 supplies both values, the nominal time at column 5 and the measured
            // time at column 10, on the same row as the final undervoltage setting at column 1.
            MyExcelFile.InsertinExcelFile(23, 5, ((Content)DtblTimeAssessment.Rows[3][DtblTimeAssessmentColumnNames.colTNom.ToString()]).Value.ToString("0.000"));
            MyExcelFile.InsertinExcelFile(23, 10, ((Content)DtblTimeAssessment.Rows[3][DtblTimeAssessmentColumnNames.colTAct.ToString()]).Value.ToString("0.000"));
        }
    }
}
