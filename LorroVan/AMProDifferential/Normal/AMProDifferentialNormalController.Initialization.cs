/*
 * Sets up the normal differential controller: its result tables and default settings, its analog
 * and binary hardware routing, and the curves drawn on its Idiff/Ibias characteristic chart.
 * InitDataSourcesAndVariables builds four lists of DataTables (shot, check, search, stability)
 * with one table per fault type, gives each table its columns, and resets selections and default
 * values. InitImpedanceViewCurveList later reads the colObject cell of every row in those lists
 * and adds each stored element's line items to the chart. So the tables must exist before the
 * curve list is built, and each colObject cell must hold the element type cast for its table. Each
 * override calls its base method first and then replaces the values it cares about.
 */
namespace LorroVan.AMProDifferential.Normal
{
    using LorroVan.Medium;
    using QuareLia;
    using QuareLia.Arithmetic;
    using QuareLia.ComponentModel;
    using QuareLia.DataManager;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using ZedGraph;

    public partial class AMProDifferentialNormalController : AMProDifferentialController, System.IDisposable
    {
        /// <summary>
        /// The base call runs first, so every assignment below overwrites whatever the base left in
        /// the same property rather than being overwritten by it.
        /// </summary>
        protected override void InitDataSourcesAndVariables()
        {
            base.InitDataSourcesAndVariables();
            // Absolute resolution, search interval and load amplitude are shown with the impedance
            // format, while the relative resolution is shown as a percentage.
            base.AbsoluteSearchResolution.FormatType = FormatTypes.Impedance;
            base.RelativeSearchResolution.FormatType = FormatTypes.Percent;
            base.SearchInterval.FormatType = FormatTypes.Impedance;
            // Default search interval of 0.2, read in the unit of the impedance format set just
            // above.
            base.SearchInterval.Value = 0.2;
            base.ILoadAmplitude.FormatType = FormatTypes.Impedance;
            // Fresh lists replace any earlier ones, so tables and rows from a previous setup are
            // dropped rather than appended to.
            base.DtblShot = new System.Collections.Generic.List<System.Data.DataTable>();
            base.DtblCheck = new System.Collections.Generic.List<System.Data.DataTable>();
            base.DtblSearch = new System.Collections.Generic.List<System.Data.DataTable>();
            base.DtblStability = new System.Collections.Generic.List<System.Data.DataTable>();
            // Adds one table per fault type to each list, so list index equals fault type index;
            // with FaultTypeCount 3 the shot tables are named DTBLShot0, DTBLShot1 and DTBLShot2.
            // With a count of 0 the lists stay empty and the column loops below do nothing.
            for (int i = 0; i < this.FaultTypeCount; i++)
            {
                base.DtblShot.Add(new System.Data.DataTable("DTBLShot" + i.ToString()));
                base.DtblCheck.Add(new System.Data.DataTable("DTBLCheck" + i.ToString()));
                base.DtblSearch.Add(new System.Data.DataTable("DTBLSearch" + i.ToString()));
                base.DtblStability.Add(new System.Data.DataTable("DtblStability" + i.ToString()));
            }
            // Shot schema: only the image column is typed, as System.Drawing.Image, and the others
            // take object so any value fits. The last column, colObject, holds the test point
            // element that InitImpedanceViewCurveList casts and draws.
            foreach (System.Data.DataTable shotTable in base.DtblShot)
            {
                shotTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
                shotTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(object));
                shotTable.Columns.Add(ShotTableColumnNames.colIdiff.ToString(), typeof(object));
                shotTable.Columns.Add(ShotTableColumnNames.colIbias.ToString(), typeof(object));
                shotTable.Columns.Add(MutualShotTableColumns.colTNom.ToString(), typeof(object));
                shotTable.Columns.Add(MutualShotTableColumns.colTAct.ToString(), typeof(object));
                shotTable.Columns.Add(MutualShotTableColumns.colDev.ToString(), typeof(object));
                shotTable.Columns.Add(MutualShotTableColumns.colDev_Sec.ToString(), typeof(object));
                shotTable.Columns.Add(MutualShotTableColumns.colTMin.ToString(), typeof(object));
                shotTable.Columns.Add(MutualShotTableColumns.colTMax.ToString(), typeof(object));
                shotTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));
                shotTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
            }
            // Check tables share the image, assessment, Idiff and Ibias columns with the other
            // tables and add angle and length; colObject holds the test line element that the
            // chart code casts.
            foreach (System.Data.DataTable checkTable in base.DtblCheck)
            {
                checkTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
                checkTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(object));
                checkTable.Columns.Add(CheckSearchStabilityTableColumnNames.colIdiff.ToString(), typeof(object));
                checkTable.Columns.Add(CheckSearchStabilityTableColumnNames.colIbias.ToString(), typeof(object));
                checkTable.Columns.Add(MutualCheckSearchTableColumns.colAngle.ToString(), typeof(object));
                checkTable.Columns.Add(MutualCheckSearchTableColumns.colLength.ToString(), typeof(object));
                checkTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));
                checkTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
            }
            // Search tables have the check columns plus reach and ignore, with colObject again
            // last.
            foreach (System.Data.DataTable searchTable in base.DtblSearch)
            {
                searchTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
                searchTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(object));
                searchTable.Columns.Add(CheckSearchStabilityTableColumnNames.colIdiff.ToString(), typeof(object));
                searchTable.Columns.Add(CheckSearchStabilityTableColumnNames.colIbias.ToString(), typeof(object));
                searchTable.Columns.Add(MutualCheckSearchTableColumns.colAngle.ToString(), typeof(object));
                searchTable.Columns.Add(MutualCheckSearchTableColumns.colLength.ToString(), typeof(object));
                searchTable.Columns.Add(MutualCheckSearchTableColumns.colReach.ToString(), typeof(object));
                searchTable.Columns.Add(MutualCheckSearchTableColumns.colIgnore.ToString(), typeof(object));
                searchTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));
                searchTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
            }
            // Stability tables are the only ones whose assessment column is typed string rather
            // than object; they also carry test current, time and six phase currents ahead of
            // Idiff and Ibias.
            foreach (System.Data.DataTable stabilityTable in base.DtblStability)
            {
                stabilityTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
                stabilityTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(string));
                stabilityTable.Columns.Add(StabilityTableColumnNames.colITest.ToString(), typeof(object));
                stabilityTable.Columns.Add(StabilityTableColumnNames.colTact.ToString(), typeof(object));
                stabilityTable.Columns.Add(StabilityTableColumnNames.colIa1.ToString(), typeof(object));
                stabilityTable.Columns.Add(StabilityTableColumnNames.colIa2.ToString(), typeof(object));
                stabilityTable.Columns.Add(StabilityTableColumnNames.colIa3.ToString(), typeof(object));
                stabilityTable.Columns.Add(StabilityTableColumnNames.colIb1.ToString(), typeof(object));
                stabilityTable.Columns.Add(StabilityTableColumnNames.colIb2.ToString(), typeof(object));
                stabilityTable.Columns.Add(StabilityTableColumnNames.colIb3.ToString(), typeof(object));
                stabilityTable.Columns.Add(CheckSearchStabilityTableColumnNames.colIdiff.ToString(), typeof(object));
                stabilityTable.Columns.Add(CheckSearchStabilityTableColumnNames.colIbias.ToString(), typeof(object));
                stabilityTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));
                stabilityTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
            }
            // One manual-selection flag per fault type, all cleared, indexed the same way as the
            // table lists.
            base.SequenceFaultTypeManualSelection = new System.Collections.Generic.List<bool>();
            for (int j = 0; j < this.FaultTypeCount; j++)
            {
                base.SequenceFaultTypeManualSelection.Add(false);
            }
            // Test current content, formatted as current and built against the XRio data;
            // CanLinkToXRIO together with the context menu items lets the value be linked to XRIO,
            // and Tag names it "ITest".
            Content content = new Content(base.GlobalSetting, FormatTypes.Current, base.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false)
            {
                CanLinkToXRIO = true,
                MenuItemNames = Constants.LinkToXrioContexMenuItems,
                Tag = "ITest",
                DefaultSelectionBackColor = Color.White
            };
            base.ITest = content;
            // Called only after ITest is assigned; run earlier, it would run before the new
            // content is in place.
            base.SetMinMaxOfContet();
            // Pre-fault amplitude and angle both use fixed values, and the maximum fault time is
            // absolute.
            base.PreFaultCurrentAmplitudeIsFixedCurrent = true;
            base.PreFaultCurrentAngleIsFixedAngle = true;
            base.MaxFaultTimeType = MaxFaultTimeTypes.Absolute;
            // Refreshes linked values once all defaults above are set, so the links act on the
            // final defaults.
            this.UpdateLinks();
            // -1 marks that no row is selected in each grid, which matches the tables having just
            // been created empty.
            base.ShotSelectedIndex = -1;
            base.PDSelectedIndex = -1;
            base.CheckSelectedIndex = -1;
            base.SearchSelectedIndex = -1;
            base.StabilitySelectedIndex = -1;
            // Fifteen default entries in a fixed order: eight zeros, 75, 75, 0, 1, 0, 1, 0.
            // Readers take them by position, so adding, removing or reordering entries shifts
            // every value after the change.
            base.AddfaultTypeAndAngle = new System.Collections.Generic.List<double>();
            base.AddfaultTypeAndAngle.Add(0.0);
            base.AddfaultTypeAndAngle.Add(0.0);
            base.AddfaultTypeAndAngle.Add(0.0);
            base.AddfaultTypeAndAngle.Add(0.0);
            base.AddfaultTypeAndAngle.Add(0.0);
            base.AddfaultTypeAndAngle.Add(0.0);
            base.AddfaultTypeAndAngle.Add(0.0);
            base.AddfaultTypeAndAngle.Add(0.0);
            base.AddfaultTypeAndAngle.Add(75.0);
            base.AddfaultTypeAndAngle.Add(75.0);
            base.AddfaultTypeAndAngle.Add(0.0);
            base.AddfaultTypeAndAngle.Add(1.0);
            base.AddfaultTypeAndAngle.Add(0.0);
            base.AddfaultTypeAndAngle.Add(1.0);
            base.AddfaultTypeAndAngle.Add(0.0);
        }

        /// <summary>
        /// Hands this controller and a null second argument to Utilities.UpdateValueByLink;
        /// InitDataSourcesAndVariables calls it after setting its defaults.
        /// </summary>
        protected override void UpdateLinks()
        {
            Utilities.UpdateValueByLink(this, null);
        }

        /// <summary>
        /// Base configuration runs first; this override then sets current outputs to OutputLow and
        /// voltage outputs to OutputIIIVoltage before routing the channels.
        /// </summary>
        protected override void InitHardwareConfiguration()
        {
            base.InitHardwareConfiguration();
            base.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.OutputLow;
            base.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes.OutputIIIVoltage;
            // All six voltage table channels point at the same hardware output VHard1, while the
            // six current channels map one to one onto IHard1 to IHard6 by index.
            base.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.VHard1;
            base.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.VHard1;
            base.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.VHard1;
            base.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.VHard1;
            base.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.VHard1;
            base.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.VHard1;
            base.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.IHard1;
            base.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.IHard2;
            base.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.IHard3;
            base.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.IHard4;
            base.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.IHard5;
            base.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.IHard6;
            // Each label is taken from the description of its own target, so the names shown match
            // the routing set above; the two lists must be kept in step when a target changes.
            base.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.VHard1.GetDescription(0);
            base.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.VHard1.GetDescription(0);
            base.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.VHard1.GetDescription(0);
            base.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.VHard1.GetDescription(0);
            base.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.VHard1.GetDescription(0);
            base.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.VHard1.GetDescription(0);
            base.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.IHard1.GetDescription(0);
            base.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.IHard2.GetDescription(0);
            base.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.IHard3.GetDescription(0);
            base.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.IHard4.GetDescription(0);
            base.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.IHard5.GetDescription(0);
            base.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.IHard6.GetDescription(0);
            // Binary input 0 is set to Off and input 1 to main breaker open, both with the Normal
            // contact type.
            base.HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.Off.GetDescription(0);
            base.HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Off;
            base.HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.Normal;
            base.HardwareData.BinaryInputConfig.ContactDataList[1].Label = BinaryInputContactTargets.MainCB_Open.GetDescription(0);
            base.HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.MainCB_Open;
            base.HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.Normal;
            // Only binary output 0 is used, as BinOut1; outputs 1 to 3 are marked Not_Used and
            // labelled that way.
            base.HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.BinOut1;
            base.HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.Not_Used;
            base.HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.Not_Used;
            base.HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.Not_Used;
            base.HardwareData.BinaryOutputConfig.ContactDataList[0].Label = BinaryOutputContactTargets.BinOut1.GetDescription(0);
            base.HardwareData.BinaryOutputConfig.ContactDataList[1].Label = BinaryOutputContactTargets.Not_Used.GetDescription(0);
            base.HardwareData.BinaryOutputConfig.ContactDataList[2].Label = BinaryOutputContactTargets.Not_Used.GetDescription(0);
            base.HardwareData.BinaryOutputConfig.ContactDataList[3].Label = BinaryOutputContactTargets.Not_Used.GetDescription(0);
            // Called last so it sees every target and label set above; settings changed after this
            // call would not reach it.
            base.HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
        }

        /// <summary>
        /// Rebuilds the characteristic chart: sets the axes, creates new curves, generates the trip
        /// characteristic and system lines, then adds the line items of every element stored in the
        /// four table lists.
        /// </summary>
        public override void InitImpedanceViewCurveList()
        {
            base.InitImpedanceViewCurveList();
            // X and Y axes use the same zoom limits, so Idiff and Ibias share one range.
            base.CharacteristicViewXAxisMin = Constants.IdiffBiasMinForZoom;
            base.CharacteristicViewXAxisMax = Constants.IdiffBiasMaxForZoom;
            base.CharacteristicViewYAxisMin = Constants.IdiffBiasMinForZoom;
            base.CharacteristicViewYAxisMax = Constants.IdiffBiasMaxForZoom;
            // A new CurveList discards previously added curves; every curve below is added through
            // CharacteristicViewCurveListAddAndAntiAlias with -1.
            base.GraphCurveList = new CurveList();
            // Helper line built as a Check type with zero start and end points and index 0; its
            // real position is set later.
            this.MagneticTempLine = new DifferentialNormalTestLineElement(base.XRioData, base.HardwareData, base.GlobalSetting, new Complex(0.0, 0.0), new Complex(0.0, 0.0), 0, TestTypes.Check);
            // Two-point line whose coordinate arrays start as zeros, drawn in dark gray with
            // circle symbols.
            this.MagneticTempLine.LineElement.LineItem = new LineItem("", new double[2], new double[2], Color.DarkGray, SymbolType.Circle);
            this.MagneticTempLine.LineElement.LineItem.Symbol.DoChangeSizeScale = false;
            // The chained assignment hides the check, search and temporary helper lines until they
            // are given positions.
            this.MagneticCheckLine.IsVisible = (this.MagneticSearchLine.IsVisible = (this.MagneticTempLine.IsVisible = false));
            // The strings passed here become the curve labels.
            this.MainCharacteristicLLLineItem = new LineItem("Operating Characteristic LL");
            this.MainCharacteristicLNLineItem = new LineItem("Operating Characteristic LN");
            this.MainCharacteristicLNListRedLineItemList = new List<LineItem>();
            this.UpBandToleranceLLLineItem = new LineItem("Upper Tolerance LL");
            this.LowBandToleranceLLLineItem = new LineItem("Lower Tolerance LL");
            this.UpBandToleranceLNLineItem = new LineItem("Upper Tolerance LN");
            this.LowBandToleranceLNLineItem = new LineItem("Lower Tolerance LN");
            // Creates Constants.MaxNumberOfRedLine empty items first, because
            // GenerateTripCharGraphics fills the list it receives and the loop below adds exactly
            // that many entries by index.
            for (int i = 0; i < Constants.MaxNumberOfRedLine; i++)
            {
                this.MainCharacteristicLNListRedLineItemList.Add(new LineItem("Red"));
            }
            // Fills the characteristic and tolerance items and writes MaxX through ref;
            // GenerateSystemGraphic below reads MaxX, so this call must come first.
            base.RioData.Differential.GenerateTripCharGraphics(this.MainCharacteristicLLLineItem, this.MainCharacteristicLNLineItem, this.MainCharacteristicLNListRedLineItemList, this.LowBandToleranceLLLineItem, this.LowBandToleranceLNLineItem, this.UpBandToleranceLLLineItem, this.UpBandToleranceLNLineItem, ref base.MaxX);
            for (int j = 0; j < Constants.MaxNumberOfRedLine; j++)
            {
                base.CharacteristicViewCurveListAddAndAntiAlias(this.MainCharacteristicLNListRedLineItemList[j], -1);
            }
            this.AllPoints = new System.Collections.Generic.List<double>();
            // Labels embed the current parameter values, giving text such as "idiff> : " followed
            // by the IDiffG data.
            this.IdiffGLineItem = new LineItem("idiff> : " + base.RioData.Differential.DiffBias.Diff.IDiffGParameter.Data.ToString());
            this.IdiffGGLineItem = new LineItem("idiff>> : " + base.RioData.Differential.DiffBias.Diff.IDiffGGParameter.Data.ToString());
            this.SlopeLineItem = new LineItem("Slope");
            // Draws the idiff>, idiff>> and slope lines up to the MaxX just computed.
            base.RioData.Differential.GenerateSystemGraphic(this.IdiffGLineItem, this.IdiffGGLineItem, this.SlopeLineItem, base.MaxX);
            // Adds the system lines, characteristics, tolerance bands, the three cursor items, the
            // helper lines and the stability marker to the chart.
            base.CharacteristicViewCurveListAddAndAntiAlias(this.IdiffGLineItem, -1);
            base.CharacteristicViewCurveListAddAndAntiAlias(this.IdiffGGLineItem, -1);
            base.CharacteristicViewCurveListAddAndAntiAlias(this.SlopeLineItem, -1);
            base.CharacteristicViewCurveListAddAndAntiAlias(this.MainCharacteristicLLLineItem, -1);
            base.CharacteristicViewCurveListAddAndAntiAlias(this.MainCharacteristicLNLineItem, -1);
            base.CharacteristicViewCurveListAddAndAntiAlias(this.LowBandToleranceLLLineItem, -1);
            base.CharacteristicViewCurveListAddAndAntiAlias(this.UpBandToleranceLLLineItem, -1);
            base.CharacteristicViewCurveListAddAndAntiAlias(this.LowBandToleranceLNLineItem, -1);
            base.CharacteristicViewCurveListAddAndAntiAlias(this.UpBandToleranceLNLineItem, -1);
            base.CharacteristicViewCurveListAddAndAntiAlias(this.MagneticCursor.LineItem, -1);
            base.CharacteristicViewCurveListAddAndAntiAlias(this.MagneticCursor.LineItemB, -1);
            base.CharacteristicViewCurveListAddAndAntiAlias(this.MagneticCursor.LineItemC, -1);
            base.CharacteristicViewCurveListAddAndAntiAlias(this.MagneticTempLine.LineElement.LineItem, -1);
            base.CharacteristicViewCurveListAddAndAntiAlias(this.MagneticCheckLine.LineElement.LineItem, -1);
            base.CharacteristicViewCurveListAddAndAntiAlias(this.MagneticSearchLine.LineElement.LineItem, -1);
            base.CharacteristicViewCurveListAddAndAntiAlias(this.MagneticStability.LineItem, -1);
            // Shot rows: colObject must hold a DifferentialNormalTestPointElement; an empty cell
            // holds DBNull and the cast throws, as does any other type.
            for (int k = 0; k < this.FaultTypeCount; k++)
            {
                for (int l = 0; l < base.DtblShot[k].Rows.Count; l++)
                {
                    DifferentialNormalTestPointElement differentialNormalTestPointElement = (DifferentialNormalTestPointElement)base.DtblShot[k].Rows[l][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    base.CharacteristicViewCurveListAddAndAntiAlias(differentialNormalTestPointElement.LineItem, -1);
                }
            }
            // Check rows add the line itself and then each test point of every folk on it.
            for (int m = 0; m < this.FaultTypeCount; m++)
            {
                for (int n = 0; n < base.DtblCheck[m].Rows.Count; n++)
                {
                    DifferentialNormalTestLineElement differentialNormalTestLineElement = (DifferentialNormalTestLineElement)base.DtblCheck[m].Rows[n][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    base.CharacteristicViewCurveListAddAndAntiAlias(differentialNormalTestLineElement.LineElement.LineItem, -1);
                    differentialNormalTestLineElement.TestFolks.ForEach(delegate(TestFolkElement tfe)
                    {
                        tfe.TestPointElements.ForEach(delegate(BaseTestPointElement tpe)
                        {
                            base.CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem, -1);
                        });
                    });
                }
            }
            // Search rows are drawn like check rows, and folks whose search passed also get their
            // final point re-styled.
            for (int searchFaultType = 0; searchFaultType < this.FaultTypeCount; searchFaultType++)
            {
                for (int i = 0; i < base.DtblSearch[searchFaultType].Rows.Count; i++)
                {
                    DifferentialNormalTestLineElement differentialNormalTestLineElement2 = (DifferentialNormalTestLineElement)base.DtblSearch[searchFaultType].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    base.CharacteristicViewCurveListAddAndAntiAlias(differentialNormalTestLineElement2.LineElement.LineItem, -1);
                    for (int j = 0; j < differentialNormalTestLineElement2.TestFolks.Count; j++)
                    {
                        for (int k = 0; k < differentialNormalTestLineElement2.TestFolks[j].TestPointElements.Count; k++)
                        {
                            base.CharacteristicViewCurveListAddAndAntiAlias(differentialNormalTestLineElement2.TestFolks[j].TestPointElements[k].LineItem, -1);
                        }
                        // For a passed folk the last test point becomes a green-bordered diamond
                        // of size 50 and border width 3, rotated to 90 minus the line angle: for a
                        // line at 30 degrees the symbol angle is 60. The folk needs at least one
                        // test point, since an empty list gives index -1.
                        if (differentialNormalTestLineElement2.TestFolks[j].SearchState == TestState.Passed)
                        {
                            differentialNormalTestLineElement2.TestFolks[j].TestPointElements[differentialNormalTestLineElement2.TestFolks[j].TestPointElements.Count - 1].LineItem.Symbol.Type = SymbolType.Diamond;
                            differentialNormalTestLineElement2.TestFolks[j].TestPointElements[differentialNormalTestLineElement2.TestFolks[j].TestPointElements.Count - 1].LineItem.Symbol.Angle = 90.0 - differentialNormalTestLineElement2.LineElement.Angle;
                            differentialNormalTestLineElement2.TestFolks[j].TestPointElements[differentialNormalTestLineElement2.TestFolks[j].TestPointElements.Count - 1].LineItem.Symbol.Size = 50f;
                            differentialNormalTestLineElement2.TestFolks[j].TestPointElements[differentialNormalTestLineElement2.TestFolks[j].TestPointElements.Count - 1].LineItem.Symbol.Border.Width = 3f;
                            differentialNormalTestLineElement2.TestFolks[j].TestPointElements[differentialNormalTestLineElement2.TestFolks[j].TestPointElements.Count - 1].LineItem.Symbol.Border.Color = Color.Green;
                        }
                    }
                }
            }
            // Stability rows: colObject must hold a DifferentialNormalStability, whose single line
            // item is added to the chart.
            for (int stabilityFaultType = 0; stabilityFaultType < this.FaultTypeCount; stabilityFaultType++)
            {
                for (int i = 0; i < base.DtblStability[stabilityFaultType].Rows.Count; i++)
                {
                    DifferentialNormalStability differentialNormalStability = (DifferentialNormalStability)base.DtblStability[stabilityFaultType].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    base.CharacteristicViewCurveListAddAndAntiAlias(differentialNormalStability.LineItem, -1);
                }
            }
        }
    }
}
