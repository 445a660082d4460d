/*
 * Builds and refreshes the data behind the distance test views. There is one shot, check and
 * search DataTable per fault type, and each row's colObject cell holds the test element object.
 * InitDataSourcesAndVariables must run first, because it creates the tables, the selection lists,
 * the test current and voltage Content values and the XRIO links that later calls use. RefreshAll
 * and RefreshAllAfterHardwareConfigChange rebuild the per-fault-type "Of" option lists from the
 * zone data in RioData and then rewrite each row's percent-of text. The Save*Primitives methods go
 * the other way, copying an edited cell of the selected row back into that row's element.
 */
using LorroVan.Medium;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using System.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace LorroVan.AMProDistance
{
    /// <summary>
    /// Class implementing the Controller for the distance test
    /// </summary>
    public partial class AMProDistanceController : MediumController, IDisposable
    {
        #region Properties
        /// <summary>
        /// If true LL equals LE for PreFault, Fault and PostFault
        /// </summary>
        [DisplayName("LL = LE")]
        [Description("If true LL equals LE for PreFault, Fault and PostFault")]
        public bool LL_Same_as_LE { get; set; }
        #endregion

        #region MediumController overrides

        /// <summary>
        /// Initiates the data sources and variables
        /// </summary>
        protected override void InitDataSourcesAndVariables()
        {
            // The base initialisation runs first so that the Content objects configured below
            // already exist.
            base.InitDataSourcesAndVariables();

            // The absolute search resolution is shown as a time and starts at its default; the
            // relative resolution below only gets a percent format and keeps its value.
            AbsoluteSearchResolution.FormatType = FormatTypes.Time;
            AbsoluteSearchResolution.Value = Constants.DefaultAbsoluteResolution;

            RelativeSearchResolution.FormatType = FormatTypes.Percent;

            SearchInterval.FormatType = FormatTypes.Time;
            SearchInterval.Value = Constants.DefaultSearchInterval;

            // Only the display format of the load amplitude is set here; its value is left as the
            // base set it.
            ILoadAmplitude.FormatType = FormatTypes.Current;

            MaxFaultTimeAbs.Value = Constants.DefaultMaxFaultTimeAbs;

            // The Of option lists are built before any table exists, so the first rows added later
            // can already use them.
            UpdateOfList();

            // Each of the three kinds of table is kept in a list indexed by fault type, and
            // FaultType is used as that index by the Save methods and by UpdateOfValue.
            DtblShot = new List<DataTable>();
            DtblCheck = new List<DataTable>();
            DtblSearch = new List<DataTable>();

            // The tables are named by kind plus the fault type index, e.g. "DTBLShot0",
            // "DTBLCheck0" and "DTBLSearch0" for fault type 0.
            for (int i = 0; i < FaultTypeCount; i++)
            {
                DtblShot.Add(new DataTable("DTBLShot" + i));
                DtblCheck.Add(new DataTable("DTBLCheck" + i));
                DtblSearch.Add(new DataTable("DTBLSearch" + i));
            }

            #region Shot
            // Column order fixes the column indices that SaveShotPrimitives tests: 6 is
            // colIsRelative, 8 is colPercentOf and 17 is colTestType.
            foreach (var tbl in DtblShot)
            {
                // Only the image column is typed; most other columns are object so a cell can hold
                // values of different types. The PercentOf and TestType columns are strings.
                tbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(Image));
                tbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(object));
                tbl.Columns.Add(DistanceShotTableColumns.colZ.ToString(), typeof(object));
                tbl.Columns.Add(DistanceShotTableColumns.colPhi.ToString(), typeof(object));
                tbl.Columns.Add(DistanceShotTableColumns.colR.ToString(), typeof(object));
                tbl.Columns.Add(DistanceShotTableColumns.colX.ToString(), typeof(object));
                tbl.Columns.Add(DistanceShotTableColumns.colIsRelative.ToString(), typeof(object));
                tbl.Columns.Add(DistanceShotTableColumns.colPercent.ToString(), typeof(object));
                tbl.Columns.Add(DistanceShotTableColumns.colPercentOf.ToString(), typeof(string));
                tbl.Columns.Add(MutualShotTableColumns.colTNom.ToString(), typeof(object));
                tbl.Columns.Add(MutualShotTableColumns.colTAct.ToString(), typeof(object));
                tbl.Columns.Add(MutualShotTableColumns.colDev.ToString(), typeof(object));
                tbl.Columns.Add(MutualShotTableColumns.colDev_Sec.ToString(), typeof(object));
                tbl.Columns.Add(MutualShotTableColumns.colTMin.ToString(), typeof(object));
                tbl.Columns.Add(MutualShotTableColumns.colTMax.ToString(), typeof(object));
                tbl.Columns.Add(DistanceShotTableColumns.colITest.ToString(), typeof(object));
                tbl.Columns.Add(DistanceShotTableColumns.colVTest.ToString(), typeof(object));
                tbl.Columns.Add(DistanceShotTableColumns.colTestType.ToString(), typeof(string));
                tbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));
                // colObject holds the DistanceTestPointElement behind the row, which the Save and
                // Update methods cast back out of the cell.
                tbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
            }
            #endregion
            #region Check
            // Check tables add Angle and Length after X, which shifts colIsRelative to index 8 and
            // colPercentOf to index 10, the indices tested in SaveCheckPrimitives.
            foreach (var tbl in DtblCheck)
            {
                tbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(Image));
                tbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(object));
                tbl.Columns.Add(DistanceCheckSearchTableColumns.colZ.ToString(), typeof(object));
                tbl.Columns.Add(DistanceCheckSearchTableColumns.colPhi.ToString(), typeof(object));
                tbl.Columns.Add(DistanceCheckSearchTableColumns.colR.ToString(), typeof(object));
                tbl.Columns.Add(DistanceCheckSearchTableColumns.colX.ToString(), typeof(object));
                tbl.Columns.Add(MutualCheckSearchTableColumns.colAngle.ToString(), typeof(object));
                tbl.Columns.Add(MutualCheckSearchTableColumns.colLength.ToString(), typeof(object));
                tbl.Columns.Add(DistanceCheckSearchTableColumns.colIsRelative.ToString(), typeof(object));
                tbl.Columns.Add(DistanceCheckSearchTableColumns.colPercent.ToString(), typeof(object));
                tbl.Columns.Add(DistanceCheckSearchTableColumns.colPercentOf.ToString(), typeof(string));
                tbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));
                tbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
            }
            #endregion
            #region Search
            // Search tables share the check layout for their first eleven columns, so indices 8
            // and 10 mean the same cells, and they add Reach and Ignore before the comment and
            // object columns.
            foreach (var tbl in DtblSearch)
            {
                tbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(Image));
                tbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(object));
                tbl.Columns.Add(DistanceCheckSearchTableColumns.colZ.ToString(), typeof(object));
                tbl.Columns.Add(DistanceCheckSearchTableColumns.colPhi.ToString(), typeof(object));
                tbl.Columns.Add(DistanceCheckSearchTableColumns.colR.ToString(), typeof(object));
                tbl.Columns.Add(DistanceCheckSearchTableColumns.colX.ToString(), typeof(object));
                tbl.Columns.Add(MutualCheckSearchTableColumns.colAngle.ToString(), typeof(object));
                tbl.Columns.Add(MutualCheckSearchTableColumns.colLength.ToString(), typeof(object));
                tbl.Columns.Add(DistanceCheckSearchTableColumns.colIsRelative.ToString(), typeof(object));
                tbl.Columns.Add(DistanceCheckSearchTableColumns.colPercent.ToString(), typeof(object));
                tbl.Columns.Add(DistanceCheckSearchTableColumns.colPercentOf.ToString(), typeof(string));
                tbl.Columns.Add(MutualCheckSearchTableColumns.colReach.ToString(), typeof(object));
                tbl.Columns.Add(MutualCheckSearchTableColumns.colIgnore.ToString(), typeof(object));
                tbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));
                tbl.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
            }
            #endregion

            // There is one manual-selection flag per fault type, each starting as false.
            SequenceFaultTypeManualSelection = new List<bool>();
            for (int i = 0; i < FaultTypeCount; i++)
                SequenceFaultTypeManualSelection.Add(false);

            LL_Same_as_LE = true; //  if true LL equals LE for PreFault, Fault and PostFault

            #region ITestLE, ITestLL & VTest

            if (true)
            {
                // ITestLE, ITestLL and VTest are built the same way: each has a format type, XRIO
                // data, and default minimum and maximum limits from Constants. Each can also link
                // to XRIO through the context menu items and gets a Tag that names it.
                ITestLE = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, Constants.DefaultMinCurrentITest, Constants.DefaultMaxCurrentITest, Constants.MinLimitToAutoMode, false, "na", "na", "", false)
                {
                    CanLinkToXRIO = true,
                    DefaultSelectionBackColor = System.Drawing.Color.White,
                    MenuItemNames = Constants.LinkToXrioContexMenuItems,
                    Tag = "ITest"
                };

                ITestLL = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, Constants.DefaultMinCurrentITest, Constants.DefaultMaxCurrentITest, Constants.MinLimitToAutoMode, false, "na", "na", "", false)
                {
                    CanLinkToXRIO = true,
                    DefaultSelectionBackColor = System.Drawing.Color.White,
                    MenuItemNames = Constants.LinkToXrioContexMenuItems,
                    Tag = "ITestLL"
                };

                VTest = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, Constants.DefaultMinVTest, Constants.DefaultMaxVOutput, Constants.MinLimitToAutoMode, false, "na", "na", "", false)
                {
                    CanLinkToXRIO = true,
                    DefaultSelectionBackColor = System.Drawing.Color.White,
                    MenuItemNames = Constants.LinkToXrioContexMenuItems,
                    Tag = "VTest"
                };
            }
            #endregion
            // Pre-fault current amplitude and angle both start in their fixed modes.
            PreFaultCurrentAmplitudeIsFixedCurrent = true;
            PreFaultCurrentAngleIsFixedAngle = true;

            // This runs after the three Content objects are created, so their limits exist to be
            // adjusted.
            SetMinMaxOfContet();

            MaxFaultTimeType = MaxFaultTimeTypes.Absolute;

            // Links are refreshed before ITestLE and ITestLL are linked below, so that their XRIO
            // link is set last.
            UpdateLinks();

            // ITestLE and ITestLL link to the same three XRIO tags; VTest gets no link here.
            ITestLE.LinkToXrio(XrioTags.iTestOrigin, XrioTags.iTest2FaultRatio, XrioTags.iTestOffset);
            ITestLL.LinkToXrio(XrioTags.iTestOrigin, XrioTags.iTest2FaultRatio, XrioTags.iTestOffset);

            // A value of -1 means no row is selected. The Save methods index rows with these
            // values, so a real row must be selected before they run.
            ShotSelectedIndex = -1;
            PDSelectedIndex = -1;
            CheckSelectedIndex = -1;
            SearchSelectedIndex = -1;
            StabilitySelectedIndex = -1;

            // The list holds seventeen values whose positions are fixed by the order of the Add
            // calls below.
            AddfaultTypeAndAngle = new List<double>();

            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(75);
            AddfaultTypeAndAngle.Add(75);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(1);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(1);
            AddfaultTypeAndAngle.Add(0);
        }

        /// <summary>
        /// Updates the links to the XRIO
        /// </summary>
        protected override void UpdateLinks()
        {
            // All link-driven values are refreshed through the shared utility for this controller.
            Utilities.UpdateValueByLink(this, null);
        }

        /// <summary>
        /// The Of lists and row texts are rebuilt before the base refresh, because the hardware
        /// change can alter the values they are derived from.
        /// </summary>
        protected override void RefreshAllAfterHardwareConfigChange()
        {
            UpdateOfList();
            UpdateOfValue();
            base.RefreshAllAfterHardwareConfigChange();
        }

        /// <summary>
        /// The Of lists are rebuilt first, then each row's element updates its percent-of value and
        /// the Of and test type cells are rewritten, and only then does the base refresh run.
        /// </summary>
        public override void RefreshAll()
        {
            UpdateOfList();
            UpdateOfValue();
            base.RefreshAll();
        }

        /// <summary>
        /// Saves the distance test point primitives: rebuilds the ImpedanceZRelative and OfTarget
        /// </summary>
        /// <param name="colIndex">an integer: 6, 8, or 17. If not the values above does nothing</param>
        protected override void SaveShotPrimitives(int colIndex)
        {
            // For index 6 (colIsRelative), the cell's bool is stored as the element's ZRelative.
            // The cast needs the cell to hold a bool.
            if (colIndex == 6)
            {
                DataRow row = DtblShot[FaultType].Rows[ShotSelectedIndex];
                (row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestPointElement).ZRelative = (bool)row[DistanceShotTableColumns.colIsRelative.ToString()];
                return;
            }
            // For index 8 (colPercentOf), the chosen Of text is stored on the element.
            if (colIndex == 8)
            {
                DataRow row = DtblShot[FaultType].Rows[ShotSelectedIndex];
                (row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestPointElement).Of = row[DistanceShotTableColumns.colPercentOf.ToString()].ToString();
                return;
            }
            // For index 17 (colTestType), the chosen test type text is stored on the element. Any
            // other index changes nothing.
            if (colIndex == 17)
            {
                DataRow row = DtblShot[FaultType].Rows[ShotSelectedIndex];
                (row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestPointElement).SelectedShotTestType = row[DistanceShotTableColumns.colTestType.ToString()].ToString();
            }
        }

        /// <summary>
        /// Saves the distance test line primitives: rebuilds the ImpedanceZRelative and OfTarget
        /// </summary>
        /// <param name="colIndex">an integer: 8 or 10. If not the values above does nothing</param>
        protected override void SaveCheckPrimitives(int colIndex)
        {
            // For index 8 (colIsRelative in the check layout), the cell's bool becomes the line's
            // LengthRelative.
            if (colIndex == 8)
            {
                DataRow row = DtblCheck[FaultType].Rows[CheckSelectedIndex];
                (row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestLineElement).LengthRelative = (bool)row[DistanceCheckSearchTableColumns.colIsRelative.ToString()];
                return;
            }
            // For index 10 (colPercentOf), the Of text is stored on the line element. Other
            // indices are ignored.
            if (colIndex == 10)
            {
                DataRow row = DtblCheck[FaultType].Rows[CheckSelectedIndex];
                (row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestLineElement).Of = row[DistanceCheckSearchTableColumns.colPercentOf.ToString()].ToString();
            }
        }

        /// <summary>
        /// Saves the distance test line primitives: rebuilds the ImpedanceZRelative and OfTarget
        /// </summary>
        /// <param name="colIndex">an integer: 8 or 10. If not the values above does nothing</param>
        protected override void SaveSearchPrimitives(int colIndex)
        {
            // This uses the same indices as SaveCheckPrimitives because the first eleven search
            // columns match the check layout; index 8 sets LengthRelative.
            if (colIndex == 8)
            {
                DataRow row = DtblSearch[FaultType].Rows[SearchSelectedIndex];
                (row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestLineElement).LengthRelative = (bool)row[DistanceCheckSearchTableColumns.colIsRelative.ToString()];
                return;
            }
            // For index 10, the Of text is copied to the search line element.
            if (colIndex == 10)
            {
                DataRow row = DtblSearch[FaultType].Rows[SearchSelectedIndex];
                (row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestLineElement).Of = row[DistanceCheckSearchTableColumns.colPercentOf.ToString()].ToString();
            }
        }

        public override void SetMagneticCursorExtraData(BaseTestPointElement tpe)
        {
            // The base copies the shared test point data first; the distance-specific fields are
            // added afterwards.
            base.SetMagneticCursorExtraData(tpe);

            // The element is expected to be a DistanceTestPointElement. The cursor takes its
            // relative/percent settings, test voltage and current values, and zone flags from it.
            DistanceTestPointElement d = tpe as DistanceTestPointElement;
            MagneticCursor.Set_ZRelative_Of_OfTarget_Percent_From(d);
            MagneticCursor.OutputNom.ReadOnlyColor = tpe.OutputNom.ReadOnlyColor;
            MagneticCursor.VTest.Value = d.VTest.Value;
            MagneticCursor.ITest.Value = d.ITest.Value;
            MagneticCursor.ZoneInfo_InZone = d.ZoneInfo_InZone;
            MagneticCursor.ZoneInfo_InTol = d.ZoneInfo_InTol;
            MagneticCursor.ZoneInfoStartingNotripping = d.ZoneInfoStartingNotripping;
        }

        public override void SetMagneticCheckLineExtraData(BaseTestLineElement tle)
        {
            // The check line is given only the relative/percent settings of the distance line
            // element.
            DistanceTestLineElement d = tle as DistanceTestLineElement;
            MagneticCheckLine.Set_ZRelative_Of_OfTarget_Percent_From(d);
        }

        public override void SetMagneticSearchLineExtraData(BaseTestLineElement tle)
        {
            // The search line is given only the relative/percent settings of the distance line
            // element.
            DistanceTestLineElement d = tle as DistanceTestLineElement;
            MagneticSearchLine.Set_ZRelative_Of_OfTarget_Percent_From(d);
        }
        #endregion

        #region PViewer Functions

        /// <summary>
        /// Updates the OfValue  list (datatable "Of" column) with the values corresponding to "Of Options"
        /// </summary>
        private void UpdateOfValue()
        {
            // Every row of every fault type is refreshed, whether or not it is shown.
            for (int i = 0; i < FaultTypeCount; i++)
            {
                #region Shot
                // The element first recomputes its percent-of value, and its Of text is then
                // written back into the cell so the table shows the element's current state.
                for (int j = 0; j < DtblShot[i].Rows.Count; j++)
                {
                    (DtblShot[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestPointElement).UpdatePercentOf();
                    DtblShot[i].Rows[j][DistanceShotTableColumns.colPercentOf.ToString()] = (DtblShot[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestPointElement).Of;
                    // Only shot rows carry a test type, so only the shot tables get this extra
                    // cell refresh.
                    DtblShot[i].Rows[j][DistanceShotTableColumns.colTestType.ToString()] = (DtblShot[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestPointElement).SelectedShotTestType;
                }
                #endregion
                #region Check
                // Check and search rows refresh only their PercentOf cell.
                for (int j = 0; j < DtblCheck[i].Rows.Count; j++)
                {
                    (DtblCheck[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestLineElement).UpdatePercentOf();
                    DtblCheck[i].Rows[j][DistanceCheckSearchTableColumns.colPercentOf.ToString()] = (DtblCheck[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestLineElement).Of;
                }
                #endregion
                #region Search
                for (int j = 0; j < DtblSearch[i].Rows.Count; j++)
                {
                    (DtblSearch[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestLineElement).UpdatePercentOf();
                    DtblSearch[i].Rows[j][DistanceCheckSearchTableColumns.colPercentOf.ToString()] = (DtblSearch[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestLineElement).Of;
                }
                #endregion
            }
        }

        /// <summary>
        /// Updates the OfList and OfValue to reflect the situation at hand i.e. the active zones and the line length of the "protected object"
        /// </summary>
        private void UpdateOfList()
        {
            // OfList and OfValue are parallel lists for each fault type: entry n of OfList is the
            // label for the value at entry n of OfValue. Both are replaced rather than cleared.
            OfList = new List<List<string>>();
            for (int k = 0; k < FaultTypeCount; k++)
            {
                // Every fault type starts with "Line length", whose value is the protected
                // object's line length.
                OfList.Add(new List<string> { "Line length" });
            }

            // Initialize the OfValue list
            OfValue = new List<List<double>>();
            for (int k = 0; k < FaultTypeCount; k++)
            {
                OfValue.Add(new List<double> { RioData.Distance.ProtectedObject.LineLength });
            }

            // Only zones that belong to the fault type and are active are added.
            for (int i = 0; i < FaultTypeCount; i++)
            {
                for (int j = 0; j < RioData.Distance.ProtectionDevice.Zones.Count(CollectionIndexerOption.AllItems); j++)
                {
                    if (RioData.Distance.ProtectionDevice.Zones[j, CollectionIndexerOption.AllItems].BelongsToFaultType(i) && RioData.Distance.ProtectionDevice.Zones[j, CollectionIndexerOption.AllItems].ZoneActive)
                    {
                        // Just before the first matching zone is added, the Constants.OfZones
                        // entry is added with AllZoneZMax for that fault type. It is added at most
                        // once per fault type. For example, fault type 0 with active zones Z1 and
                        // Z2 gives the labels {"Line length", OfZones, "Z1", "Z2"} and the values
                        // {LineLength, AllZoneZMax(0), Z1.Z, Z2.Z}. If no zone matches, only the
                        // line length entry remains.
                        if (OfList[i].Count == 1)
                        {
                            OfList[i].Add(Constants.OfZones);
                            OfValue[i].Add(RioData.Distance.ProtectionDevice.AllZoneZMax(i));
                        }
                        // The zone's label is added together with its impedance Z at the same
                        // position.
                        OfList[i].Add(RioData.Distance.ProtectionDevice.Zones[j, CollectionIndexerOption.AllItems].Label.ToString());
                        OfValue[i].Add(RioData.Distance.ProtectionDevice.Zones[j, CollectionIndexerOption.AllItems].Z);
                    }
                }
            }
        }
        #endregion

        #region Primary Value Function
        /// <summary>
        /// Variable containing a number that takes the value of 1/kim if PrimaryValue = true
        /// and the value 1 if PrimaryValue = false. This is used to set up MagneticSearch
        /// and MagneticCheck and MagneticShot
        /// </summary>
        public double isPrimary
        {
            get
            {
                // When the device gives impedances in primary values, the factor is the inverse of
                // the primary base value, taken from the first row of the decimal-places table.
                // For example, a base of 100 gives 0.01.
                if (RioData.Distance.ProtectionDevice.ImpedanceInPrimaryValues)
                {
                    return 1 / (GlobalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[0][DTBLNumberOfDecimalPlaces.colObject.ToString()] as NumberOfDecimalPlacesData).PrimaryBaseValue;
                }
                // With secondary values, the factor 1 leaves values unchanged.
                return 1;
            }
        }
        #endregion
    }
}
