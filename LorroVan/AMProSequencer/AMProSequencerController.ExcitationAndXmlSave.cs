/*
 * Computes the extra excitation figures of a simple CT excitation test by reading voltage and
 * current off the Lissajous curve, and positions or resets the markers drawn on that graph.
 * CalculateCTExcitaionExtraData takes its voltage choice from TestTemplate.CTtest.ExcitationTest,
 * turns voltages into currents through GetCurentByVoltage, and writes the results back into the
 * first two DtblExtraData rows. UpdateCircleItemOfLissajous reads cursor times from SignalViewData
 * to place the orange and blue markers. Dispose releases and nulls the curves, markers, tables and
 * templates that the other methods dereference without null checks, so those methods must not run
 * after it. GetXml and the two layout methods save the controller state and the show/hide table
 * layout files.
 */
using LorroVan.Master;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.ComponentModel;
using static QuareLia.DataManager.CTTest;
using static QuareLia.DataManager.CTTest.CT_ExcitationTest;
using System;
using System.Linq;
using System.Xml.Linq;
using ZedGraph;
using QuareLia.Arithmetic;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        #region CT Excitaion Test

        /// <summary>
        /// Fills two extra-data rows: row 0 gets a chosen voltage and the current read at it, and
        /// row 1 gets 110% of that voltage, its current and the percent rise in current. Example:
        /// 100 V reads 0.5 A, 110 V reads 0.6 A, so Dev = (0.6 - 0.5) / 0.5 * 100 = 20. If row 0's
        /// current is 0, the double division gives infinity or NaN and does not throw.
        /// </summary>
        public void CalculateCTExcitaionExtraData()
        {
            // Other CT test types leave the extra-data rows untouched.
            if (TestTemplate.CTtest.CTTestType != CTTestTypes.Simple_Excitation_Test)
                return;

            // Nothing is written until IsResultReady is set.
            if (!IsResultReady)
                return;

            // Requires DtblExtraData to have at least two rows whose VALUE_COL cell is an
            // ExtraDataResult; with "as", any other cell content gives null and the assignment
            // below throws.
            var row1 = TestTemplate.CTtest.ExcitationTest.DtblExtraData.Rows[0][Constants.VALUE_COL] as ExtraDataResult;
            // The value capped at 320 is used only when it is under 320 and the test frequency
            // equals the test object's frequency. Example: 250 with both at 50 gives 250. A value
            // of 320 or more, or differing frequencies, falls back to the nominal value.
            if (TestTemplate.CTtest.ExcitationTest.Calc_Vexc_with_Vmax320 < 320 &&
                TestTemplate.CTtest.ExcitationTest.Exc_Frequency_Test == TestTemplate.CTtest.TestObject.Frequency_TestObject)
            {
                row1.Voltage.Value = TestTemplate.CTtest.ExcitationTest.Calc_Vexc_with_Vmax320;
            }
            else
            {
                row1.Voltage.Value = TestTemplate.CTtest.ExcitationTest.Calc_Vexc_Nominal;
            }

            // The current comes from the measured Lissajous curve at that voltage, so it is only
            // as valid as the curve's current points.
            row1.Current.Value = GetCurentByVoltage(row1.Voltage.Value);
            var row2 = TestTemplate.CTtest.ExcitationTest.DtblExtraData.Rows[1][Constants.VALUE_COL] as ExtraDataResult;
            // The second test point lies 10% above the first voltage.
            row2.Voltage.Value = row1.Voltage.Value * 1.1;
            row2.Current.Value = GetCurentByVoltage(row2.Voltage.Value);
            // Percent change of current between the two voltages, relative to the first current.
            row2.Dev.Value = (row2.Current.Value - row1.Current.Value) / row1.Current.Value * 100;
        }

        /// <summary>
        /// Called twice by CalculateCTExcitaionExtraData, once for the base voltage and once for
        /// the 110% voltage.
        /// </summary>
        private double GetCurentByVoltage(double voltage)
        {
            // byX false reads the curve the other way round from GetVoltageByCurent, so here
            // voltage is the lookup key and current is returned.
            return Utilities.Interpolation(Lissajous_lineItem, voltage, byX: false);
        }
        
        /// <summary>
        /// Uses Interpolation's default direction: current is the lookup key and voltage is
        /// returned.
        /// </summary>
        private double GetVoltageByCurent(double current)
        {
            return Utilities.Interpolation(Lissajous_lineItem, current);
        }

        #endregion

        /// <summary>
        /// Collapses the Lissajous curve onto the origin and hides the four knee markers.
        /// </summary>
        public void DefaultValueOfLissajousGraph()
        {
            // Points are zeroed in place rather than removed, so the point count stays the same
            // for later updates.
            for (int i = 0; i < Lissajous_lineItem.Points.Count; i++)
            {
                Lissajous_lineItem.Points[i].X = 0;
                Lissajous_lineItem.Points[i].Y = 0;
            }
            // The chained assignment hides both the marker and its line.
            Knee.IsVisible = Knee.Line.IsVisible = false;
            Knee50Percent.IsVisible = Knee50Percent.Line.IsVisible = false;
            KneeCurrentCorrectionStart.IsVisible = KneeCurrentCorrectionStart.Line.IsVisible = false;
            KneeCurrentCorrectionEnd.IsVisible = KneeCurrentCorrectionEnd.Line.IsVisible = false;
        }

        public void UpdateCircleItemOfLissajous()
        {
            
            // The operation type is matched by name, so any type whose name contains "Lissajous"
            // passes, noiseLissajous included. Both signals must be set to something other than
            // NoneSignal, or the markers keep their old positions.
            if (SignalViewData.OperationList[0].OperationType.ToString().Contains("Lissajous") && SignalViewData.OperationList[0].Signals[0].Operation_Signal != Constants.NoneSignal &&
                SignalViewData.OperationList[0].Signals[1].Operation_Signal != Constants.NoneSignal)
            {   
                
                SignalResult x_axis_result;
                SignalResult y_axis_result;

                // Time between neighbouring graph points. Example: Tmin 0, Tmax 0.1 and 1001
                // points give 0.1 / 1000 = 0.0001. A point count of 1 divides by zero.
                double time_precision = (SignalViewData.Tmax - SignalViewData.Tmin) / (NumberOfPointInGraph - 1);

                // The orange marker follows cursor C1.
                CalculateLissajousValuesByTime(out x_axis_result, out y_axis_result, SignalViewData.C1Time, time_precision);
                // Lissajous_Inst plots instantaneous values; every other Lissajous type plots RMS
                // values.
                CircleItemOrange.Points[0].X = SignalViewData.OperationList[0].OperationType == SignalViewOperation.Lissajous_Inst ? x_axis_result.Value : x_axis_result.RMS;
                CircleItemOrange.Points[0].Y = SignalViewData.OperationList[0].OperationType == SignalViewOperation.Lissajous_Inst ? y_axis_result.Value : y_axis_result.RMS;
                // noiseLissajous uses only one cursor, so the blue marker is parked at the origin.
                if (SignalViewData.OperationList[0].OperationType != SignalViewOperation.noiseLissajous)
                {
                    // The same out variables are reused for cursor C2, which is safe because the
                    // orange marker has already taken its values.
                    CalculateLissajousValuesByTime(out x_axis_result, out y_axis_result, SignalViewData.C2Time, time_precision);
                    CircleItemBlue.Points[0].X = SignalViewData.OperationList[0].OperationType == SignalViewOperation.Lissajous_Inst ? x_axis_result.Value : x_axis_result.RMS;
                    CircleItemBlue.Points[0].Y = SignalViewData.OperationList[0].OperationType == SignalViewOperation.Lissajous_Inst ? y_axis_result.Value : y_axis_result.RMS;
                }
                else
                {
                    CircleItemBlue.Points[0].X = 0;
                    CircleItemBlue.Points[0].Y = 0;
                }
            }
        }

        #region IDisposable Support
        /// <summary>
        /// Clears collections, disposes disposable members and nulls every field it touches. An
        /// exception anywhere in the try block is swallowed and skips the releases after it.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                // Null-conditional calls let a second Dispose pass over fields that are already
                // null.
                ImpedanceRampCurve?.Clear();
                ImpedanceRampCurve = null;

                PointOfCircleItem?.Clear();
                PointOfCircleItem = null;

                SweepImpedanceRampCurve?.Clear();
                SweepImpedanceRampCurve = null;

                MagneticCursor?.Dispose();
                MagneticCursor = null;

                MagneticCheckLine?.Dispose();
                MagneticCheckLine = null;

                MagneticSearchLine?.Dispose();
                MagneticSearchLine = null;

                MagneticTempLine?.Dispose();
                MagneticTempLine = null;

                OldBinaryInputNames?.Clear();
                OldBinaryInputNames = null;

                LinkToXrio_RemoveLink_MenuItems?.Clear();
                LinkToXrio_RemoveLink_MenuItems = null;

                // Calibration lists go through DisposeClear instead of Clear.
                CalibrationAnalogOutputList?.DisposeClear();
                CalibrationAnalogOutputList = null;

                CalibrationVoltageCurrentList?.DisposeClear();
                CalibrationVoltageCurrentList = null;

                CalibrationBinaryInputList?.DisposeClear();
                CalibrationBinaryInputList = null;

                CalibrationAnalogInputList?.DisposeClear();
                CalibrationAnalogInputList = null;

                // Only the rows go through DisposeClear; the DataTable itself is just
                // dereferenced.
                DtblCalibrationAnalogOutput?.Rows?.DisposeClear();
                DtblCalibrationAnalogOutput = null;

                DtblCalibrationVoltageCurrent?.Rows?.DisposeClear();
                DtblCalibrationVoltageCurrent = null;

                DtblCalibrationBinaryInput?.Rows?.DisposeClear();
                DtblCalibrationBinaryInput = null;

                DtblCalibrationAnalogInput?.Rows?.DisposeClear();
                DtblCalibrationAnalogInput = null;

                DtblTimeAssessment?.Rows?.DisposeClear();
                DtblTimeAssessment = null;

                DtblLevelAssessment?.Rows?.DisposeClear();
                DtblLevelAssessment = null;

                DtblRampAssessment?.Rows?.DisposeClear();
                DtblRampAssessment = null;

                DtblTransientAssessment?.Rows?.DisposeClear();
                DtblTransientAssessment = null;

                DtblCalculatedConditions?.Rows?.DisposeClear();
                DtblCalculatedConditions = null;

                // GetXml and CalculateCTExcitaionExtraData dereference TestTemplate directly, so
                // they throw once it is nulled here.
                TestTemplate?.Dispose();
                TestTemplate = null;

                OfList?.Clear();
                OfList = null;

                OfValue?.Clear();
                OfValue = null;

                OldFrag_Copy?.Dispose();
                OldFrag_Copy = null;

                CircleItemBlue?.Clear();
                CircleItemBlue = null;

                CircleItemOrange?.Clear();
                CircleItemOrange = null;

                Knee?.Clear();
                Knee = null;

                Knee50Percent?.Clear();
                Knee50Percent = null;

                KneeCurrentCorrectionEnd?.Clear();
                KneeCurrentCorrectionEnd = null;

                KneeCurrentCorrectionStart?.Clear();
                KneeCurrentCorrectionStart = null;

                Lissajous_lineItem?.Clear();
                Lissajous_lineItem = null;

                SaturationCurve?.Clear();
                SaturationCurve = null;

                TestTemplateReport?.Dispose();
                TestTemplateReport = null;

                // These fields are dropped without any clear or dispose call.
                SignalProperty = null;

                TimeAssessmentClippedData = null;
                RampAssessmentClippedRow = null;
                ValueAssessmentClippedRow = null;
                TransientAssessmentClippedRow = null;
                CalculatedConditionsClippedRow = null;
            }
            catch { }

            // Outside the try block, so the base class is released even when a release above has
            // thrown.
            base.Dispose();
        }
        #endregion

        public override string ControllerType
        {
            // Type and TestType joined with an underscore. The result also names the template file
            // in MeggerTemplatePath.
            get { return $"{Type}_{TestType}"; }
        }

        public override string ControllerName
        {
            get
            {
                // A CT controller is named after its Type's description; any other test type is
                // named after TestType's description, in both cases after "AMPro ".
                return $"AMPro {(TestType == SequencerTestTypes.CT ? Type.GetDescription() : TestType.GetDescription())}";
            }
        }

        public string MeggerTemplatePath
        {
            // Folder constant + ControllerType + extension, so each Type/TestType pair maps to its
            // own template file.
            get { return $"{Constants.Path_Rooming_ElvotecData_Resources_Template}{ControllerType}{Constants.MegerTestFileExtention}"; }
        }

        /// <summary>
        /// forReport is not used: the base, template and report XML are always requested with
        /// false. Element names come from nameof, so renaming any of these members changes the
        /// names written to the saved XML.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            var xSequencerController = new XElement(XName.Get(nameof(AMProSequencerController)));
            xSequencerController.Add(base.GetXml(false));
            xSequencerController.Add(new XElement(XName.Get(nameof(CurrentRepNumber)), CurrentRepNumber));
            xSequencerController.Add(new XElement(XName.Get(nameof(TestType)), TestType));
            xSequencerController.Add(new XElement(XName.Get(nameof(stateType)), stateType));
            xSequencerController.Add(new XElement(XName.Get(nameof(CurrentFrameIndex)), CurrentFrameIndex));
            xSequencerController.Add(new XElement(XName.Get(nameof(MeasurmentTab)), MeasurmentTab));
            // The assessment tables are written as their row objects, the form LoadXml reads them in.
            xSequencerController.Add(GetXmlOfAssessmentTable(nameof(DtblTimeAssessment), DtblTimeAssessment, DtblTimeAssessmentColumnNames.colObj.ToString()));
            xSequencerController.Add(GetXmlOfAssessmentTable(nameof(DtblLevelAssessment), DtblLevelAssessment, DtblLevelAssessmentColumnNames.colObj.ToString()));
            xSequencerController.Add(GetXmlOfAssessmentTable(nameof(DtblRampAssessment), DtblRampAssessment, DtblRampAssessmentColumnNames.colObj.ToString()));
            xSequencerController.Add(GetXmlOfAssessmentTable(nameof(DtblValueAssessment), DtblValueAssessment, DtblValueAssessmentColumnNames.colObj.ToString()));
            xSequencerController.Add(GetXmlOfAssessmentTable(nameof(DtblTransientAssessment), DtblTransientAssessment, DtblTransientAssessmentColumnNames.colObj.ToString()));
            xSequencerController.Add(GetXmlOfAssessmentTable(nameof(DtblCalculatedConditions), DtblCalculatedConditions, DtblCalculatedConditionsColumnNames.colObj.ToString()));
            // TestTemplate and TestTemplateReport must both be non-null here.
            xSequencerController.Add(new XElement(XName.Get(nameof(TestTemplate)), TestTemplate.GetXml(false)));
            xSequencerController.Add(new XElement(XName.Get(nameof(TestTemplateReport)), TestTemplateReport.GetXml(false)));
            xSequencerController.Add(new XElement(XName.Get(nameof(DetailViewSelectedTab)), DetailViewSelectedTab));
            xSequencerController.Add(new XElement(XName.Get(nameof(ShowTriggerConditionOnDetailView)), ShowTriggerConditionOnDetailView));
            xSequencerController.Add(new XElement(XName.Get(nameof(ShowTriggerConditionOnTableView)), ShowTriggerConditionOnTableView));

            return xSequencerController;
        }
        /// <summary>
        /// One assessment table as an element holding the XML of each row's data object.
        /// </summary>
        private static XElement GetXmlOfAssessmentTable(string name, System.Data.DataTable table, string objectColumn)
        {
            // Each row's object cell is cast to IXmlProvider, so a cell of any other type, or
            // DBNull, throws InvalidCastException. An empty table yields an empty element.
            return new XElement(XName.Get(name), table.Rows.Cast<System.Data.DataRow>().Select(row => ((QuareLia.Interfaces.IXmlProvider)row[objectColumn]).GetXml(false)));
        }
        /// <summary>
        /// Saves two show/hide layout files, one for screen and one for report, for each of five
        /// assessment tables, after the base layouts.
        /// </summary>
        protected override void GetXmlOfTableLayout(XElement xToSave)
        {
            base.GetXmlOfTableLayout(xToSave);

            //In "GetXmlOfTable" property name must match with field name in "ShowHideRecordingData" class and  "SequencerTestTypes" data type.
            //eg: TimeAssessment and LevelAssessment property            
            xToSave.GetGetXmlOfTable(AutoSaveFolder, $"TimeAssessment{Constants.ShowHideTableFileExtention}");
            xToSave.GetGetXmlOfTable(AutoSaveFolder, $"LevelAssessment{Constants.ShowHideTableFileExtention}");
            xToSave.GetGetXmlOfTable(AutoSaveFolder, $"RampAssessment{Constants.ShowHideTableFileExtention}");
            xToSave.GetGetXmlOfTable(AutoSaveFolder, $"CalculatedConditions{Constants.ShowHideTableFileExtention}");
            xToSave.GetGetXmlOfTable(AutoSaveFolder, $"TransientAssessment{Constants.ShowHideTableFileExtention}");

            // This second set uses the report extension and holds the in-report column layout of
            // the same tables.
            xToSave.GetGetXmlOfTable(AutoSaveFolder, $"TimeAssessment{Constants.ShowHideTableInReportFileExtention}");
            xToSave.GetGetXmlOfTable(AutoSaveFolder, $"LevelAssessment{Constants.ShowHideTableInReportFileExtention}");
            xToSave.GetGetXmlOfTable(AutoSaveFolder, $"RampAssessment{Constants.ShowHideTableInReportFileExtention}");
            xToSave.GetGetXmlOfTable(AutoSaveFolder, $"CalculatedConditions{Constants.ShowHideTableInReportFileExtention}");
            xToSave.GetGetXmlOfTable(AutoSaveFolder, $"TransientAssessment{Constants.ShowHideTableInReportFileExtention}");
        }
        /// <summary>
        /// Copies the same ten auto-saved layout files into the active-layout folder, so the
        /// current layout becomes the default.
        /// </summary>
        public override void SetAsDefaultOfTableLayout()
        {
            base.SetAsDefaultOfTableLayout();

            //In "SetAsDefaultOfTableLayoutData" property name must match with field name in "ShowHideRecordingData" class and  "SequencerTestTypes" data type.
            //eg: TimeAssessment and LevelAssessment property            
            QuareLia.Utilities.CopyFileFromTo($"{AutoSaveFolder}TimeAssessment{Constants.ShowHideTableFileExtention}", $"{Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout}TimeAssessment{Constants.ShowHideTableFileExtention}");
            QuareLia.Utilities.CopyFileFromTo($"{AutoSaveFolder}TimeAssessment{Constants.ShowHideTableInReportFileExtention}", $"{Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout}TimeAssessment{Constants.ShowHideTableInReportFileExtention}");

            QuareLia.Utilities.CopyFileFromTo($"{AutoSaveFolder}LevelAssessment{Constants.ShowHideTableFileExtention}", $"{Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout}LevelAssessment{Constants.ShowHideTableFileExtention}");
            QuareLia.Utilities.CopyFileFromTo($"{AutoSaveFolder}LevelAssessment{Constants.ShowHideTableInReportFileExtention}", $"{Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout}LevelAssessment{Constants.ShowHideTableInReportFileExtention}");

            QuareLia.Utilities.CopyFileFromTo($"{AutoSaveFolder}RampAssessment{Constants.ShowHideTableFileExtention}", $"{Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout}RampAssessment{Constants.ShowHideTableFileExtention}");
            QuareLia.Utilities.CopyFileFromTo($"{AutoSaveFolder}RampAssessment{Constants.ShowHideTableInReportFileExtention}", $"{Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout}RampAssessment{Constants.ShowHideTableInReportFileExtention}");

            QuareLia.Utilities.CopyFileFromTo($"{AutoSaveFolder}CalculatedConditions{Constants.ShowHideTableFileExtention}", $"{Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout}CalculatedConditions{Constants.ShowHideTableFileExtention}");
            QuareLia.Utilities.CopyFileFromTo($"{AutoSaveFolder}CalculatedConditions{Constants.ShowHideTableInReportFileExtention}", $"{Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout}CalculatedConditions{Constants.ShowHideTableInReportFileExtention}");

            QuareLia.Utilities.CopyFileFromTo($"{AutoSaveFolder}TransientAssessment{Constants.ShowHideTableFileExtention}", $"{Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout}TransientAssessment{Constants.ShowHideTableFileExtention}");
            QuareLia.Utilities.CopyFileFromTo($"{AutoSaveFolder}TransientAssessment{Constants.ShowHideTableInReportFileExtention}", $"{Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout}TransientAssessment{Constants.ShowHideTableInReportFileExtention}");
        }
    }
}
