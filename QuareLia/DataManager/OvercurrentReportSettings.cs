/*
 * Holds the report settings for overcurrent tests: the tree of sections a report form can show,
 * the XML wrapper around the base settings, and the preset flag layouts for new report forms. An
 * instance made from a type builds its tree once in the constructor through InitReportTree. Clone
 * and the copy constructor pass the source to the base and do not rebuild the tree. GetXml wraps
 * the base XML in an OvercurrentReportSettings element; LoadXml unwraps it, or accepts a bare
 * ReportForms element, and turns bad input into warnings. New forms get the default, short or long
 * flag set; LoadReportForm rebuilds stored forms from XML.
 */
using System;
using System.Xml.Linq;
using System.Windows.Forms;
using QuareLia.Interfaces;
using QuareLia.Global;
using QuareLia.DataManager.OvercurrentReport;


namespace QuareLia.DataManager
{
    /// <summary>
    /// Its overrides fill hooks that ReportSettings declares as virtual or abstract. Every report
    /// form this class creates or loads is an AMProOvercurrentReportDefenitionData, and the
    /// Initialize methods below depend on that type.
    /// </summary>
    public class OvercurrentReportSettings : ReportSettings, IXmlProvider, IErrorWarningProvider, IDisposable
    {
        #region Constructor and Destructor

        /// <summary>
        /// The type is passed straight to the base constructor, which runs first. The tree is built
        /// only after the base is set up, so the base constructor cannot see this tree in
        /// ReportTree_RootNode.
        /// </summary>
        public OvercurrentReportSettings(ReportAndSettingTypes type) : base(type)
        {
            // Only this constructor builds the tree. The copy constructor leaves it to the base
            // copy.
            ReportTree_RootNode = InitReportTree();
        }

        /// <summary>
        /// Nothing is done beyond the base copy. Any state added to this class later has to be
        /// copied here as well, or clones will silently lose it.
        /// </summary>
        public OvercurrentReportSettings(OvercurrentReportSettings other) : base(other)
        {
        }

        /// <summary>
        /// The finalizer has an empty body, so no cleanup runs when the garbage collector finalizes
        /// an instance.
        /// </summary>
        ~OvercurrentReportSettings()
        {
        }

        #endregion

        #region  Properyies
        /// <summary>
        /// The value comes from Constants on every read and is not stored per instance. All
        /// overcurrent settings objects therefore share one extension.
        /// </summary>
        public override string FileExtention
        {
            get { return Constants.OvercurrentReportSettingsFileExtention; }
        }

        /// <summary>
        /// This getter reads the global settings object each time it is called, so a change to the
        /// general directory data is seen on the next read. The value is not copied into this
        /// instance.
        /// </summary>
        public override TargetDirectoryData DirectoryData
        {
            // If Global.SWS.Settings or its GeneralDirectoryData is null when this runs, the
            // getter throws a NullReferenceException rather than returning null.
            get { return Global.SWS.Settings.GeneralDirectoryData.OvercurrentReportSettingsDirectory; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the section tree that a report can show. Leaves are created first and handed to
        /// their parents' constructors, so the order inside each child array is the order of the
        /// sections on screen. The root is returned, and the constructor stores it in
        /// ReportTree_RootNode.
        /// </summary>
        protected override TreeNode InitReportTree()
        {
            // These leaves are the two children of Test State. Each TreeNode gets its caption from
            // Constants here, and the same constant is assigned to Text again further down.
            TreeNode _tn_AbstarctTest_State_Summary = new TreeNode(Constants.StringSummary_s);
            TreeNode _tn_AbstarctTest_State_Detail = new TreeNode(Constants.StringDetail_s);
            // The TreeNode(string, TreeNode[]) constructor adds the array items as children in
            // array order. Summary therefore comes before Detail under Test State.
            TreeNode _tn_AbstarctTest_State = new TreeNode(Constants.StringTestState_s, new TreeNode[] { _tn_AbstarctTest_State_Summary, _tn_AbstarctTest_State_Detail });
            // Persian and Christian are the two date format choices under Format Type. Only
            // Persian is switched on by the default and long presets below.
            TreeNode _tn_AbstarctTest_Date_and_TimeFormat_TypePersian = new TreeNode(Constants.StringPersian_s);
            TreeNode _tn_AbstarctTest_Date_and_TimeFormat_TypeChristian = new TreeNode(Constants.StringChristian_s);
            TreeNode _tn_AbstarctTest_Date_and_TimeFormat_Type = new TreeNode(Constants.StringFormatType_s, new TreeNode[] { _tn_AbstarctTest_Date_and_TimeFormat_TypePersian, _tn_AbstarctTest_Date_and_TimeFormat_TypeChristian });
            // These four leaves become the Cases group. Their order in the array at 64 is start,
            // end, elapsed, then report date and time.
            TreeNode _tn_AbstarctTest_Date_and_TimeCasesStart_Date_and_Time = new TreeNode(Constants.StringStartDateAndTime_s);
            TreeNode _tn_AbstarctTest_Date_and_TimeCasesEnd_Date_and_Time = new TreeNode(Constants.StringEndDateAndTime_s);
            TreeNode _tn_AbstarctTest_Date_and_TimeCasesTime_Elapsed = new TreeNode(Constants.StringTimeElapsed_s);
            TreeNode _tn_AbstarctTest_Date_and_TimeCasesReport_Date_and_Time = new TreeNode(Constants.StringReportDateAndTime);
            // Cases sits next to Format Type under Date and Time, so Date and Time is a
            // three-level branch: Date and Time, then the group, then the leaf.
            TreeNode _tn_AbstarctTest_Date_and_TimeCases = new TreeNode(Constants.StringCases_s, new TreeNode[] { _tn_AbstarctTest_Date_and_TimeCasesStart_Date_and_Time, _tn_AbstarctTest_Date_and_TimeCasesEnd_Date_and_Time, _tn_AbstarctTest_Date_and_TimeCasesTime_Elapsed, _tn_AbstarctTest_Date_and_TimeCasesReport_Date_and_Time });
            TreeNode _tn_AbstarctTest_Date_and_Time = new TreeNode(Constants.StringDateAndTime_s, new TreeNode[] { _tn_AbstarctTest_Date_and_TimeFormat_Type, _tn_AbstarctTest_Date_and_TimeCases });
            // Location, Test Module, Comment and Tested By are leaves directly under Abstract.
            // Note that Comment and Tested By use constants with no "_s" suffix.
            TreeNode _tn_AbstarctLocation = new TreeNode(Constants.StringLocation_s);
            TreeNode _tn_AbstarctTest_Module = new TreeNode(Constants.StringTestModule_s);
            TreeNode _tn_AbstarctComment = new TreeNode(Constants.StringComment);
            TreeNode _tn_AbstarctTested_By = new TreeNode(Constants.StringTestedBy);
            // Abstract has six children in this order: Test State, Date and Time, Location, Test
            // Module, Comment, Tested By. The same hierarchy shows up in the flag paths used in
            // InitializeReportForm, for example Abstract.Test_State.Summary.
            TreeNode _tn_Abstarct = new TreeNode(Constants.StringAbstractTitle_s, new TreeNode[] { _tn_AbstarctTest_State, _tn_AbstarctTest_Date_and_Time, _tn_AbstarctLocation, _tn_AbstarctTest_Module, _tn_AbstarctComment, _tn_AbstarctTested_By });
            // These are the seven Device Settings leaves. All seven are switched on by the default
            // and long presets.
            TreeNode _tn_Test_Object_General_Data_Device_SettingsSubstation_Bay = new TreeNode(Constants.StringSubstationBay_s);
            TreeNode _tn_Test_Object_General_Data_Device_SettingsDevice = new TreeNode(Constants.StringDevice_s);
            TreeNode _tn_Test_Object_General_Data_Device_SettingsNominal_Value = new TreeNode(Constants.StringNominalValue_s);
            TreeNode _tn_Test_Object_General_Data_Device_SettingsResidual_Voltage_Current_Factors = new TreeNode(Constants.StringResidualVoltageCurrentFactors_s);
            TreeNode _tn_Test_Object_General_Data_Device_SettingsLimits = new TreeNode(Constants.StringLimitsTitle_s);
            TreeNode _tn_Test_Object_General_Data_Device_SettingsDebounce_Deglitch_Filters = new TreeNode(Constants.StringDebounceDeglitchFilters_s);
            TreeNode _tn_Test_Object_General_Data_Device_SettingsOverload_Detection = new TreeNode(Constants.StringOverloadDetection_s);
            // Device Settings collects the seven leaves above in the order substation/bay, device,
            // nominal value, residual factors, limits, filters, overload detection.
            TreeNode _tn_Test_Object_General_Data_Device_Settings = new TreeNode(Constants.StringDeviceSettings_s, new TreeNode[] { _tn_Test_Object_General_Data_Device_SettingsSubstation_Bay, _tn_Test_Object_General_Data_Device_SettingsDevice, _tn_Test_Object_General_Data_Device_SettingsNominal_Value, _tn_Test_Object_General_Data_Device_SettingsResidual_Voltage_Current_Factors, _tn_Test_Object_General_Data_Device_SettingsLimits, _tn_Test_Object_General_Data_Device_SettingsDebounce_Deglitch_Filters, _tn_Test_Object_General_Data_Device_SettingsOverload_Detection });
            // Other RIO Functions is a leaf beside Device Settings. None of the presets in this
            // class switches it on.
            TreeNode _tn_Test_Object_General_Data_Other_RIO_Functions = new TreeNode(Constants.StringOtherRIOFunctions_s);
            // General Data has two children: the Device Settings branch and the Other RIO
            // Functions leaf.
            TreeNode _tn_Test_Object_General_Data = new TreeNode(Constants.StringTestObjectGeneralData_s, new TreeNode[] { _tn_Test_Object_General_Data_Device_Settings, _tn_Test_Object_General_Data_Other_RIO_Functions });
            // These are the five overcurrent parameter leaves. Directional Plane reuses the
            // caption constant that also labels the directional plane nodes under both result
            // tests.
            TreeNode _tn_Test_Object_Overcurrent_ParametersElements = new TreeNode(Constants.StringElements_s);
            TreeNode _tn_Test_Object_Overcurrent_ParametersTolerances = new TreeNode(Constants.StringTolerancesReport_s);
            TreeNode _tn_Test_Object_Overcurrent_ParametersCharacteristics = new TreeNode(Constants.StringCharacteristicsTitle_s);
            TreeNode _tn_Test_Object_Overcurrent_ParametersDirectional_Plane = new TreeNode(Constants.StringDirectionalPlane_s);
            TreeNode _tn_Test_Object_Overcurrent_ParametersCustom_Report = new TreeNode(Constants.StringCustomReport_s);
            // Overcurrent Parameters takes the five leaves in order: elements, tolerances,
            // characteristics, directional plane, custom report. Only Characteristics is on in the
            // default and long presets.
            TreeNode _tn_Test_Object_Overcurrent_Parameters = new TreeNode(Constants.StringTestObjectOvercurrentParameters_s, new TreeNode[] { _tn_Test_Object_Overcurrent_ParametersElements, _tn_Test_Object_Overcurrent_ParametersTolerances, _tn_Test_Object_Overcurrent_ParametersCharacteristics, _tn_Test_Object_Overcurrent_ParametersDirectional_Plane, _tn_Test_Object_Overcurrent_ParametersCustom_Report });
            // These are the six hardware leaves. No preset in this class switches any of them on.
            TreeNode _tn_Hardware_ConfigurationTest_Equipment = new TreeNode(Constants.StringTestEquipment_s);
            TreeNode _tn_Hardware_ConfigurationHardware_Check = new TreeNode(Constants.StringHardwareCheck_s);
            TreeNode _tn_Hardware_ConfigurationAnalog_Outputs = new TreeNode(Constants.StringAnalogOutputs_s);
            TreeNode _tn_Hardware_ConfigurationBinaryAnalog_Inputs = new TreeNode(Constants.StringBinaryAnalogInputs_s);
            TreeNode _tn_Hardware_ConfigurationBinary_Outputs = new TreeNode(Constants.StringBinaryOutputs_s);
            TreeNode _tn_Hardware_ConfigurationAnalog_DC_Input = new TreeNode(Constants.StringAnalogDCInput_s);
            // Hardware Configuration is the fourth child of the root, after the two Test Object
            // branches.
            TreeNode _tn_Hardware_Configuration = new TreeNode(Constants.StringHardwareConfiguration_s, new TreeNode[] { _tn_Hardware_ConfigurationTest_Equipment, _tn_Hardware_ConfigurationHardware_Check, _tn_Hardware_ConfigurationAnalog_Outputs, _tn_Hardware_ConfigurationBinaryAnalog_Inputs, _tn_Hardware_ConfigurationBinary_Outputs, _tn_Hardware_ConfigurationAnalog_DC_Input });
            // Linked XRIO References has no children and hangs directly under the root, unlike
            // every other root child here.
            TreeNode _tn_Linked_XRIO_References = new TreeNode(Constants.StringLinkedXRIOReferences_s);
            // These are the six Test Settings leaves. None is switched on by any preset below.
            TreeNode _tn_Test_Settings_Fault_Inception = new TreeNode(Constants.StringFaultInception_s);
            TreeNode _tn_Test_Settings_Times = new TreeNode(Constants.StringTimes_s);
            TreeNode _tn_Test_Settings_Other = new TreeNode(Constants.StringOther_s);
            TreeNode _tn_Test_Settings_Auxiliary_Binary_Outputs = new TreeNode(Constants.StringAuxiliaryBinaryOutputs_s);
            TreeNode _tn_Test_Settings_PickUp_DropOff_Contact = new TreeNode(Constants.StringPickUpDropOffContact_s);
            TreeNode _tn_Test_Settings_Trigger_Details = new TreeNode(Constants.StringTriggerDetails_s);
            // Test Settings takes its leaves in order: fault inception, times, other, auxiliary
            // outputs, pickup/drop-off contact, trigger details.
            TreeNode _tn_Test_Settings = new TreeNode(Constants.StringTestSettings_s, new TreeNode[] { _tn_Test_Settings_Fault_Inception, _tn_Test_Settings_Times, _tn_Test_Settings_Other, _tn_Test_Settings_Auxiliary_Binary_Outputs, _tn_Test_Settings_PickUp_DropOff_Contact, _tn_Test_Settings_Trigger_Details });
            // Shot Test starts with a short table and a full table. The preset methods switch on
            // Table but never Short Table.
            TreeNode _tn_Test_ResultsShot_TestShort_Table = new TreeNode(Constants.StringShortTable_s);
            TreeNode _tn_Test_ResultsShot_TestTable = new TreeNode(Constants.StringTable_s);
            // The vector view, the signal view and the pickup/drop-off signal view each hold their
            // own twelve phase nodes with the same captions. Any change to this list has to be
            // made in all three.
            TreeNode _tn_Test_ResultsShot_TestVector_viewL1_E = new TreeNode(Constants.StringL1E_s);
            TreeNode _tn_Test_ResultsShot_TestVector_viewL2_E = new TreeNode(Constants.StringL2E_s);
            TreeNode _tn_Test_ResultsShot_TestVector_viewL3_E = new TreeNode(Constants.StringL3E_s);
            TreeNode _tn_Test_ResultsShot_TestVector_viewL1_L2 = new TreeNode(Constants.StringL1L2_s);
            TreeNode _tn_Test_ResultsShot_TestVector_viewL2_L3 = new TreeNode(Constants.StringL2L3_s);
            TreeNode _tn_Test_ResultsShot_TestVector_viewL3_L1 = new TreeNode(Constants.StringL3L1_s);
            TreeNode _tn_Test_ResultsShot_TestVector_viewL1_L2_L3 = new TreeNode(Constants.StringL1L2L3_s);
            TreeNode _tn_Test_ResultsShot_TestVector_viewL1 = new TreeNode(Constants.StringL1_s);
            TreeNode _tn_Test_ResultsShot_TestVector_viewL2 = new TreeNode(Constants.StringL2_s);
            TreeNode _tn_Test_ResultsShot_TestVector_viewL3 = new TreeNode(Constants.StringL3_s);
            TreeNode _tn_Test_ResultsShot_TestVector_viewI2 = new TreeNode(Constants.StringI2_s);
            TreeNode _tn_Test_ResultsShot_TestVector_viewI30 = new TreeNode(Constants.StringI30String);
            // The vector view gets its twelve phase leaves in this order: L1-E, L2-E, L3-E, L1-L2,
            // L2-L3, L3-L1, L1-L2-L3, L1, L2, L3, I2, then the I30 leaf.
            TreeNode _tn_Test_ResultsShot_TestVector_view = new TreeNode(Constants.StringVectorView_s, new TreeNode[] { _tn_Test_ResultsShot_TestVector_viewL1_E, _tn_Test_ResultsShot_TestVector_viewL2_E, _tn_Test_ResultsShot_TestVector_viewL3_E, _tn_Test_ResultsShot_TestVector_viewL1_L2, _tn_Test_ResultsShot_TestVector_viewL2_L3, _tn_Test_ResultsShot_TestVector_viewL3_L1, _tn_Test_ResultsShot_TestVector_viewL1_L2_L3, _tn_Test_ResultsShot_TestVector_viewL1, _tn_Test_ResultsShot_TestVector_viewL2, _tn_Test_ResultsShot_TestVector_viewL3, _tn_Test_ResultsShot_TestVector_viewI2, _tn_Test_ResultsShot_TestVector_viewI30 });
            // This second set of twelve leaves belongs to the shot test signal view. It uses the
            // same caption constants as the vector view, so under Shot Test the two groups differ
            // only by their parent.
            TreeNode _tn_Test_ResultsShot_TestSignal_viewL1_E = new TreeNode(Constants.StringL1E_s);
            TreeNode _tn_Test_ResultsShot_TestSignal_viewL2_E = new TreeNode(Constants.StringL2E_s);
            TreeNode _tn_Test_ResultsShot_TestSignal_viewL3_E = new TreeNode(Constants.StringL3E_s);
            TreeNode _tn_Test_ResultsShot_TestSignal_viewL1_L2 = new TreeNode(Constants.StringL1L2_s);
            TreeNode _tn_Test_ResultsShot_TestSignal_viewL2_L3 = new TreeNode(Constants.StringL2L3_s);
            TreeNode _tn_Test_ResultsShot_TestSignal_viewL3_L1 = new TreeNode(Constants.StringL3L1_s);
            TreeNode _tn_Test_ResultsShot_TestSignal_viewL1_L2_L3 = new TreeNode(Constants.StringL1L2L3_s);
            TreeNode _tn_Test_ResultsShot_TestSignal_viewL1 = new TreeNode(Constants.StringL1_s);
            TreeNode _tn_Test_ResultsShot_TestSignal_viewL2 = new TreeNode(Constants.StringL2_s);
            TreeNode _tn_Test_ResultsShot_TestSignal_viewL3 = new TreeNode(Constants.StringL3_s);
            TreeNode _tn_Test_ResultsShot_TestSignal_viewI2 = new TreeNode(Constants.StringI2_s);
            TreeNode _tn_Test_ResultsShot_TestSignal_viewI30 = new TreeNode(Constants.StringI30String);
            // The signal view parent uses StringSignalView_s. The Pickup/Drop-Off signal view and
            // the Final Shots signal view leaf use that same constant.
            TreeNode _tn_Test_ResultsShot_TestSignal_view = new TreeNode(Constants.StringSignalView_s, new TreeNode[] { _tn_Test_ResultsShot_TestSignal_viewL1_E, _tn_Test_ResultsShot_TestSignal_viewL2_E, _tn_Test_ResultsShot_TestSignal_viewL3_E, _tn_Test_ResultsShot_TestSignal_viewL1_L2, _tn_Test_ResultsShot_TestSignal_viewL2_L3, _tn_Test_ResultsShot_TestSignal_viewL3_L1, _tn_Test_ResultsShot_TestSignal_viewL1_L2_L3, _tn_Test_ResultsShot_TestSignal_viewL1, _tn_Test_ResultsShot_TestSignal_viewL2, _tn_Test_ResultsShot_TestSignal_viewL3, _tn_Test_ResultsShot_TestSignal_viewI2, _tn_Test_ResultsShot_TestSignal_viewI30 });
            // Characteristic Plane and Directional Plane close Shot Test. Characteristic Plane is
            // switched on by the default and long presets; Directional Plane is not.
            TreeNode _tn_Test_ResultsShot_TestCharacteristic_Plane = new TreeNode(Constants.StringCharacteristicPlane_s);
            TreeNode _tn_Test_ResultsShot_TestDirectional_Plane = new TreeNode(Constants.StringDirectionalPlane_s);
            // Shot Test has six children: short table, table, vector view, signal view,
            // characteristic plane, directional plane.
            TreeNode _tn_Test_ResultsShot_Test = new TreeNode(Constants.StringShotTest_s, new TreeNode[] { _tn_Test_ResultsShot_TestShort_Table, _tn_Test_ResultsShot_TestTable, _tn_Test_ResultsShot_TestVector_view, _tn_Test_ResultsShot_TestSignal_view, _tn_Test_ResultsShot_TestCharacteristic_Plane, _tn_Test_ResultsShot_TestDirectional_Plane });
            // Pickup/Drop-Off Test repeats the Shot Test layout but has no vector view, so it has
            // five children instead of six.
            TreeNode _tn_Test_ResultsPickup_DropOff_TestShort_Table = new TreeNode(Constants.StringShortTable_s);
            TreeNode _tn_Test_ResultsPickup_DropOff_TestTable = new TreeNode(Constants.StringTable_s);
            TreeNode _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1_E = new TreeNode(Constants.StringL1E_s);
            TreeNode _tn_Test_ResultsPickup_DropOff_TestSignal_viewL2_E = new TreeNode(Constants.StringL2E_s);
            TreeNode _tn_Test_ResultsPickup_DropOff_TestSignal_viewL3_E = new TreeNode(Constants.StringL3E_s);
            TreeNode _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1_L2 = new TreeNode(Constants.StringL1L2_s);
            TreeNode _tn_Test_ResultsPickup_DropOff_TestSignal_viewL2_L3 = new TreeNode(Constants.StringL2L3_s);
            TreeNode _tn_Test_ResultsPickup_DropOff_TestSignal_viewL3_L1 = new TreeNode(Constants.StringL3L1_s);
            TreeNode _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1_L2_L3 = new TreeNode(Constants.StringL1L2L3_s);
            TreeNode _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1 = new TreeNode(Constants.StringL1_s);
            TreeNode _tn_Test_ResultsPickup_DropOff_TestSignal_viewL2 = new TreeNode(Constants.StringL2_s);
            TreeNode _tn_Test_ResultsPickup_DropOff_TestSignal_viewL3 = new TreeNode(Constants.StringL3_s);
            TreeNode _tn_Test_ResultsPickup_DropOff_TestSignal_viewI2 = new TreeNode(Constants.StringI2_s);
            TreeNode _tn_Test_ResultsPickup_DropOff_TestSignal_viewI30 = new TreeNode(Constants.StringI30String);
            // The pickup/drop-off signal view is the third child of its test. That is one position
            // earlier than the Shot Test signal view, because there is no vector view before it.
            TreeNode _tn_Test_ResultsPickup_DropOff_TestSignal_view = new TreeNode(Constants.StringSignalView_s, new TreeNode[] { _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1_E, _tn_Test_ResultsPickup_DropOff_TestSignal_viewL2_E, _tn_Test_ResultsPickup_DropOff_TestSignal_viewL3_E, _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1_L2, _tn_Test_ResultsPickup_DropOff_TestSignal_viewL2_L3, _tn_Test_ResultsPickup_DropOff_TestSignal_viewL3_L1, _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1_L2_L3, _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1, _tn_Test_ResultsPickup_DropOff_TestSignal_viewL2, _tn_Test_ResultsPickup_DropOff_TestSignal_viewL3, _tn_Test_ResultsPickup_DropOff_TestSignal_viewI2, _tn_Test_ResultsPickup_DropOff_TestSignal_viewI30 });
            TreeNode _tn_Test_ResultsPickup_DropOff_TestCharacteristic_Plane = new TreeNode(Constants.StringCharacteristicPlane_s);
            TreeNode _tn_Test_ResultsPickup_DropOff_TestDirectional_Plane = new TreeNode(Constants.StringDirectionalPlane_s);
            // Children in order: short table, table, signal view, characteristic plane,
            // directional plane. Code that walks by position must not assume the same index as
            // under Shot Test.
            TreeNode _tn_Test_ResultsPickup_DropOff_Test = new TreeNode(Constants.StringPickupDropOffTest_s, new TreeNode[] { _tn_Test_ResultsPickup_DropOff_TestShort_Table, _tn_Test_ResultsPickup_DropOff_TestTable, _tn_Test_ResultsPickup_DropOff_TestSignal_view, _tn_Test_ResultsPickup_DropOff_TestCharacteristic_Plane, _tn_Test_ResultsPickup_DropOff_TestDirectional_Plane });
            // Final Shots has just two leaves, cursor data and a signal view. This signal view has
            // no phase children, unlike the two signal views above.
            TreeNode _tn_Test_ResultsFinal_ShotsCursor_Data = new TreeNode(Constants.StringCursorData_s);
            TreeNode _tn_Test_ResultsFinal_ShotsSignal_View = new TreeNode(Constants.StringSignalView_s);
            TreeNode _tn_Test_ResultsFinal_Shots = new TreeNode(Constants.StringFinalShots_s, new TreeNode[] { _tn_Test_ResultsFinal_ShotsCursor_Data, _tn_Test_ResultsFinal_ShotsSignal_View });
            // The DC power graph is a leaf directly under Test Results. No preset switches it on.
            TreeNode _tn_Test_ResultsDC_Power_Graph = new TreeNode(Constants.StringDCPowerGraph_s);
            // Test Results groups Shot Test, Pickup/Drop-Off Test, Final Shots and the DC power
            // graph, in that order.
            TreeNode _tn_Test_Results = new TreeNode(Constants.StringTestResults_s, new TreeNode[] { _tn_Test_ResultsShot_Test, _tn_Test_ResultsPickup_DropOff_Test, _tn_Test_ResultsFinal_Shots, _tn_Test_ResultsDC_Power_Graph });
            // The root has seven children: Abstract, Test Object General Data, Test Object
            // Overcurrent Parameters, Hardware Configuration, Linked XRIO References, Test
            // Settings, Test Results. All other nodes are reachable only from here.
            TreeNode _tn_AMProOvercurrent = new TreeNode(Constants.StringAMProOvercurrentReportForms, new TreeNode[] { _tn_Abstarct, _tn_Test_Object_General_Data, _tn_Test_Object_Overcurrent_Parameters, _tn_Hardware_Configuration, _tn_Linked_XRIO_References, _tn_Test_Settings, _tn_Test_Results });

            // Names repeat across the tree; for example, "Node0" and "Node1" occur many times. A
            // node therefore cannot be told apart by Name alone. Its position under its parent, or
            // its Text, is what identifies it.
            _tn_AbstarctTest_State_Summary.Name = "Node1";
            // StateImageIndex is set to 0 on every node except the two Short Table nodes. When a
            // TreeView has a StateImageList, index 0 selects its first image.
            _tn_AbstarctTest_State_Summary.StateImageIndex = 0;
            // Text is set again to the same constant passed to the constructor above. Changing a
            // caption means editing both places, or this line will override the earlier one.
            _tn_AbstarctTest_State_Summary.Text = Constants.StringSummary_s;
            _tn_AbstarctTest_State_Detail.Name = "Node2";
            _tn_AbstarctTest_State_Detail.StateImageIndex = 0;
            _tn_AbstarctTest_State_Detail.Text = Constants.StringDetail_s;
            // The Test State parent is "Node0" while its children are "Node1" and "Node2". A
            // child's name here says nothing about its parent's name.
            _tn_AbstarctTest_State.Name = "Node0";
            _tn_AbstarctTest_State.StateImageIndex = 0;
            _tn_AbstarctTest_State.Text = Constants.StringTestState_s;
            // Persian is "Node2", the same name as Detail under Test State. Names are reused in
            // separate branches.
            _tn_AbstarctTest_Date_and_TimeFormat_TypePersian.Name = "Node2";
            _tn_AbstarctTest_Date_and_TimeFormat_TypePersian.StateImageIndex = 0;
            _tn_AbstarctTest_Date_and_TimeFormat_TypePersian.Text = Constants.StringPersian_s;
            _tn_AbstarctTest_Date_and_TimeFormat_TypeChristian.Name = "Node3";
            _tn_AbstarctTest_Date_and_TimeFormat_TypeChristian.StateImageIndex = 0;
            _tn_AbstarctTest_Date_and_TimeFormat_TypeChristian.Text = Constants.StringChristian_s;
            _tn_AbstarctTest_Date_and_TimeFormat_Type.Name = "Node0";
            _tn_AbstarctTest_Date_and_TimeFormat_Type.StateImageIndex = 0;
            _tn_AbstarctTest_Date_and_TimeFormat_Type.Text = Constants.StringFormatType_s;
            // The four Cases leaves are numbered Node4 to Node7, while their parent Cases is
            // "Node1".
            _tn_AbstarctTest_Date_and_TimeCasesStart_Date_and_Time.Name = "Node4";
            _tn_AbstarctTest_Date_and_TimeCasesStart_Date_and_Time.StateImageIndex = 0;
            _tn_AbstarctTest_Date_and_TimeCasesStart_Date_and_Time.Text = Constants.StringStartDateAndTime_s;
            _tn_AbstarctTest_Date_and_TimeCasesEnd_Date_and_Time.Name = "Node5";
            _tn_AbstarctTest_Date_and_TimeCasesEnd_Date_and_Time.StateImageIndex = 0;
            _tn_AbstarctTest_Date_and_TimeCasesEnd_Date_and_Time.Text = Constants.StringEndDateAndTime_s;
            _tn_AbstarctTest_Date_and_TimeCasesTime_Elapsed.Name = "Node6";
            _tn_AbstarctTest_Date_and_TimeCasesTime_Elapsed.StateImageIndex = 0;
            _tn_AbstarctTest_Date_and_TimeCasesTime_Elapsed.Text = Constants.StringTimeElapsed_s;
            _tn_AbstarctTest_Date_and_TimeCasesReport_Date_and_Time.Name = "Node7";
            _tn_AbstarctTest_Date_and_TimeCasesReport_Date_and_Time.StateImageIndex = 0;
            _tn_AbstarctTest_Date_and_TimeCasesReport_Date_and_Time.Text = Constants.StringReportDateAndTime;
            _tn_AbstarctTest_Date_and_TimeCases.Name = "Node1";
            _tn_AbstarctTest_Date_and_TimeCases.StateImageIndex = 0;
            _tn_AbstarctTest_Date_and_TimeCases.Text = Constants.StringCases_s;
            // Date and Time and its child Cases are both "Node1", so a parent and its child share
            // a name here.
            _tn_AbstarctTest_Date_and_Time.Name = "Node1";
            _tn_AbstarctTest_Date_and_Time.StateImageIndex = 0;
            _tn_AbstarctTest_Date_and_Time.Text = Constants.StringDateAndTime_s;
            // Location, Tested By and their parent Abstract are all "Node0". A key lookup for
            // "Node0" among Abstract's children finds Location first.
            _tn_AbstarctLocation.Name = "Node0";
            _tn_AbstarctLocation.StateImageIndex = 0;
            _tn_AbstarctLocation.Text = Constants.StringLocation_s;
            // Test Module is "Node8" and Comment is "Node7", so the numbers do not follow sibling
            // order.
            _tn_AbstarctTest_Module.Name = "Node8";
            _tn_AbstarctTest_Module.StateImageIndex = 0;
            _tn_AbstarctTest_Module.Text = Constants.StringTestModule_s;
            _tn_AbstarctComment.Name = "Node7";
            _tn_AbstarctComment.StateImageIndex = 0;
            _tn_AbstarctComment.Text = Constants.StringComment;
            _tn_AbstarctTested_By.Name = "Node0";
            _tn_AbstarctTested_By.StateImageIndex = 0;
            _tn_AbstarctTested_By.Text = Constants.StringTestedBy;
            // Abstract is "Node0", like the root and several leaves.
            _tn_Abstarct.Name = "Node0";
            _tn_Abstarct.StateImageIndex = 0;
            _tn_Abstarct.Text = Constants.StringAbstractTitle_s;
            _tn_Test_Object_General_Data_Device_SettingsSubstation_Bay.Name = "Node1";
            _tn_Test_Object_General_Data_Device_SettingsSubstation_Bay.StateImageIndex = 0;
            _tn_Test_Object_General_Data_Device_SettingsSubstation_Bay.Text = Constants.StringSubstationBay_s;
            _tn_Test_Object_General_Data_Device_SettingsDevice.Name = "Node2";
            _tn_Test_Object_General_Data_Device_SettingsDevice.StateImageIndex = 0;
            _tn_Test_Object_General_Data_Device_SettingsDevice.Text = Constants.StringDevice_s;
            _tn_Test_Object_General_Data_Device_SettingsNominal_Value.Name = "Node3";
            _tn_Test_Object_General_Data_Device_SettingsNominal_Value.StateImageIndex = 0;
            _tn_Test_Object_General_Data_Device_SettingsNominal_Value.Text = Constants.StringNominalValue_s;
            _tn_Test_Object_General_Data_Device_SettingsResidual_Voltage_Current_Factors.Name = "Node4";
            _tn_Test_Object_General_Data_Device_SettingsResidual_Voltage_Current_Factors.StateImageIndex = 0;
            _tn_Test_Object_General_Data_Device_SettingsResidual_Voltage_Current_Factors.Text = Constants.StringResidualVoltageCurrentFactors_s;
            _tn_Test_Object_General_Data_Device_SettingsLimits.Name = "Node5";
            _tn_Test_Object_General_Data_Device_SettingsLimits.StateImageIndex = 0;
            _tn_Test_Object_General_Data_Device_SettingsLimits.Text = Constants.StringLimitsTitle_s;
            _tn_Test_Object_General_Data_Device_SettingsDebounce_Deglitch_Filters.Name = "Node6";
            _tn_Test_Object_General_Data_Device_SettingsDebounce_Deglitch_Filters.StateImageIndex = 0;
            _tn_Test_Object_General_Data_Device_SettingsDebounce_Deglitch_Filters.Text = Constants.StringDebounceDeglitchFilters_s;
            _tn_Test_Object_General_Data_Device_SettingsOverload_Detection.Name = "Node7";
            _tn_Test_Object_General_Data_Device_SettingsOverload_Detection.StateImageIndex = 0;
            _tn_Test_Object_General_Data_Device_SettingsOverload_Detection.Text = Constants.StringOverloadDetection_s;
            // Device Settings is "Node11" and Other RIO Functions is "Node13". Test Settings'
            // Other and Auxiliary Binary Outputs reuse these same two names below.
            _tn_Test_Object_General_Data_Device_Settings.Name = "Node11";
            _tn_Test_Object_General_Data_Device_Settings.StateImageIndex = 0;
            _tn_Test_Object_General_Data_Device_Settings.Text = Constants.StringDeviceSettings_s;
            _tn_Test_Object_General_Data_Other_RIO_Functions.Name = "Node13";
            _tn_Test_Object_General_Data_Other_RIO_Functions.StateImageIndex = 0;
            _tn_Test_Object_General_Data_Other_RIO_Functions.Text = Constants.StringOtherRIOFunctions_s;
            _tn_Test_Object_General_Data.Name = "Node3";
            _tn_Test_Object_General_Data.StateImageIndex = 0;
            _tn_Test_Object_General_Data.Text = Constants.StringTestObjectGeneralData_s;
            // Elements, Directional Plane and Custom Report are all "Node0" under the same parent.
            // Only their Text and position tell them apart.
            _tn_Test_Object_Overcurrent_ParametersElements.Name = "Node0";
            _tn_Test_Object_Overcurrent_ParametersElements.StateImageIndex = 0;
            _tn_Test_Object_Overcurrent_ParametersElements.Text = Constants.StringElements_s;
            _tn_Test_Object_Overcurrent_ParametersTolerances.Name = "Node5";
            _tn_Test_Object_Overcurrent_ParametersTolerances.StateImageIndex = 0;
            _tn_Test_Object_Overcurrent_ParametersTolerances.Text = Constants.StringTolerancesReport_s;
            _tn_Test_Object_Overcurrent_ParametersCharacteristics.Name = "Node2";
            _tn_Test_Object_Overcurrent_ParametersCharacteristics.StateImageIndex = 0;
            _tn_Test_Object_Overcurrent_ParametersCharacteristics.Text = Constants.StringCharacteristicsTitle_s;
            _tn_Test_Object_Overcurrent_ParametersDirectional_Plane.Name = "Node0";
            _tn_Test_Object_Overcurrent_ParametersDirectional_Plane.StateImageIndex = 0;
            _tn_Test_Object_Overcurrent_ParametersDirectional_Plane.Text = Constants.StringDirectionalPlane_s;
            _tn_Test_Object_Overcurrent_ParametersCustom_Report.Name = "Node0";
            _tn_Test_Object_Overcurrent_ParametersCustom_Report.StateImageIndex = 0;
            _tn_Test_Object_Overcurrent_ParametersCustom_Report.Text = Constants.StringCustomReport_s;
            _tn_Test_Object_Overcurrent_Parameters.Name = "Node4";
            _tn_Test_Object_Overcurrent_Parameters.StateImageIndex = 0;
            _tn_Test_Object_Overcurrent_Parameters.Text = Constants.StringTestObjectOvercurrentParameters_s;
            // The hardware leaves are Node24 to Node29. The shot test signal view leaves from
            // L2-L3 to L3 reuse these same six names.
            _tn_Hardware_ConfigurationTest_Equipment.Name = "Node24";
            _tn_Hardware_ConfigurationTest_Equipment.StateImageIndex = 0;
            _tn_Hardware_ConfigurationTest_Equipment.Text = Constants.StringTestEquipment_s;
            _tn_Hardware_ConfigurationHardware_Check.Name = "Node25";
            _tn_Hardware_ConfigurationHardware_Check.StateImageIndex = 0;
            _tn_Hardware_ConfigurationHardware_Check.Text = Constants.StringHardwareCheck_s;
            _tn_Hardware_ConfigurationAnalog_Outputs.Name = "Node26";
            _tn_Hardware_ConfigurationAnalog_Outputs.StateImageIndex = 0;
            _tn_Hardware_ConfigurationAnalog_Outputs.Text = Constants.StringAnalogOutputs_s;
            _tn_Hardware_ConfigurationBinaryAnalog_Inputs.Name = "Node27";
            _tn_Hardware_ConfigurationBinaryAnalog_Inputs.StateImageIndex = 0;
            _tn_Hardware_ConfigurationBinaryAnalog_Inputs.Text = Constants.StringBinaryAnalogInputs_s;
            _tn_Hardware_ConfigurationBinary_Outputs.Name = "Node28";
            _tn_Hardware_ConfigurationBinary_Outputs.StateImageIndex = 0;
            _tn_Hardware_ConfigurationBinary_Outputs.Text = Constants.StringBinaryOutputs_s;
            _tn_Hardware_ConfigurationAnalog_DC_Input.Name = "Node29";
            _tn_Hardware_ConfigurationAnalog_DC_Input.StateImageIndex = 0;
            _tn_Hardware_ConfigurationAnalog_DC_Input.Text = Constants.StringAnalogDCInput_s;
            _tn_Hardware_Configuration.Name = "Node5";
            _tn_Hardware_Configuration.StateImageIndex = 0;
            _tn_Hardware_Configuration.Text = Constants.StringHardwareConfiguration_s;
            // Linked XRIO References is "Node6", a name also used by the Time Elapsed leaf under
            // Cases.
            _tn_Linked_XRIO_References.Name = "Node6";
            _tn_Linked_XRIO_References.StateImageIndex = 0;
            _tn_Linked_XRIO_References.Text = Constants.StringLinkedXRIOReferences_s;
            // Test Settings leaves run Node2, Node3, Node11, Node13, Node0, Node45. Node45 is the
            // highest number in the tree and appears only here.
            _tn_Test_Settings_Fault_Inception.Name = "Node2";
            _tn_Test_Settings_Fault_Inception.StateImageIndex = 0;
            _tn_Test_Settings_Fault_Inception.Text = Constants.StringFaultInception_s;
            _tn_Test_Settings_Times.Name = "Node3";
            _tn_Test_Settings_Times.StateImageIndex = 0;
            _tn_Test_Settings_Times.Text = Constants.StringTimes_s;
            _tn_Test_Settings_Other.Name = "Node11";
            _tn_Test_Settings_Other.StateImageIndex = 0;
            _tn_Test_Settings_Other.Text = Constants.StringOther_s;
            _tn_Test_Settings_Auxiliary_Binary_Outputs.Name = "Node13";
            _tn_Test_Settings_Auxiliary_Binary_Outputs.StateImageIndex = 0;
            _tn_Test_Settings_Auxiliary_Binary_Outputs.Text = Constants.StringAuxiliaryBinaryOutputs_s;
            _tn_Test_Settings_PickUp_DropOff_Contact.Name = "Node0";
            _tn_Test_Settings_PickUp_DropOff_Contact.StateImageIndex = 0;
            _tn_Test_Settings_PickUp_DropOff_Contact.Text = Constants.StringPickUpDropOffContact_s;
            _tn_Test_Settings_Trigger_Details.Name = "Node45";
            _tn_Test_Settings_Trigger_Details.StateImageIndex = 0;
            _tn_Test_Settings_Trigger_Details.Text = Constants.StringTriggerDetails_s;
            _tn_Test_Settings.Name = "Node9";
            _tn_Test_Settings.StateImageIndex = 0;
            _tn_Test_Settings.Text = Constants.StringTestSettings_s;
            // This node and the Pickup/Drop-Off Short Table are the only ones here without
            // StateImageIndex set, so they keep TreeNode's default state image index.
            _tn_Test_ResultsShot_TestShort_Table.Name = "Node0";
            _tn_Test_ResultsShot_TestShort_Table.Text = Constants.StringShortTable_s;
            _tn_Test_ResultsShot_TestTable.Name = "Node16";
            _tn_Test_ResultsShot_TestTable.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestTable.Text = Constants.StringTable_s;
            // Vector view leaves are numbered Node33 to Node44 in array order, and their parent is
            // "Node32".
            _tn_Test_ResultsShot_TestVector_viewL1_E.Name = "Node33";
            _tn_Test_ResultsShot_TestVector_viewL1_E.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestVector_viewL1_E.Text = Constants.StringL1E_s;
            _tn_Test_ResultsShot_TestVector_viewL2_E.Name = "Node34";
            _tn_Test_ResultsShot_TestVector_viewL2_E.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestVector_viewL2_E.Text = Constants.StringL2E_s;
            _tn_Test_ResultsShot_TestVector_viewL3_E.Name = "Node35";
            _tn_Test_ResultsShot_TestVector_viewL3_E.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestVector_viewL3_E.Text = Constants.StringL3E_s;
            _tn_Test_ResultsShot_TestVector_viewL1_L2.Name = "Node36";
            _tn_Test_ResultsShot_TestVector_viewL1_L2.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestVector_viewL1_L2.Text = Constants.StringL1L2_s;
            _tn_Test_ResultsShot_TestVector_viewL2_L3.Name = "Node37";
            _tn_Test_ResultsShot_TestVector_viewL2_L3.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestVector_viewL2_L3.Text = Constants.StringL2L3_s;
            _tn_Test_ResultsShot_TestVector_viewL3_L1.Name = "Node38";
            _tn_Test_ResultsShot_TestVector_viewL3_L1.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestVector_viewL3_L1.Text = Constants.StringL3L1_s;
            _tn_Test_ResultsShot_TestVector_viewL1_L2_L3.Name = "Node39";
            _tn_Test_ResultsShot_TestVector_viewL1_L2_L3.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestVector_viewL1_L2_L3.Text = Constants.StringL1L2L3_s;
            _tn_Test_ResultsShot_TestVector_viewL1.Name = "Node40";
            _tn_Test_ResultsShot_TestVector_viewL1.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestVector_viewL1.Text = Constants.StringL1_s;
            _tn_Test_ResultsShot_TestVector_viewL2.Name = "Node41";
            _tn_Test_ResultsShot_TestVector_viewL2.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestVector_viewL2.Text = Constants.StringL2_s;
            _tn_Test_ResultsShot_TestVector_viewL3.Name = "Node42";
            _tn_Test_ResultsShot_TestVector_viewL3.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestVector_viewL3.Text = Constants.StringL3_s;
            _tn_Test_ResultsShot_TestVector_viewI2.Name = "Node43";
            _tn_Test_ResultsShot_TestVector_viewI2.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestVector_viewI2.Text = Constants.StringI2_s;
            _tn_Test_ResultsShot_TestVector_viewI30.Name = "Node44";
            _tn_Test_ResultsShot_TestVector_viewI30.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestVector_viewI30.Text = Constants.StringI30String;
            // The vector view parent takes "Node32", the number just below its first child.
            _tn_Test_ResultsShot_TestVector_view.Name = "Node32";
            _tn_Test_ResultsShot_TestVector_view.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestVector_view.Text = Constants.StringVectorView_s;
            // Shot test signal view leaves are numbered Node20 to Node31, but their parent is
            // "Node0", not a number next to its children.
            _tn_Test_ResultsShot_TestSignal_viewL1_E.Name = "Node20";
            _tn_Test_ResultsShot_TestSignal_viewL1_E.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestSignal_viewL1_E.Text = Constants.StringL1E_s;
            _tn_Test_ResultsShot_TestSignal_viewL2_E.Name = "Node21";
            _tn_Test_ResultsShot_TestSignal_viewL2_E.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestSignal_viewL2_E.Text = Constants.StringL2E_s;
            _tn_Test_ResultsShot_TestSignal_viewL3_E.Name = "Node22";
            _tn_Test_ResultsShot_TestSignal_viewL3_E.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestSignal_viewL3_E.Text = Constants.StringL3E_s;
            _tn_Test_ResultsShot_TestSignal_viewL1_L2.Name = "Node23";
            _tn_Test_ResultsShot_TestSignal_viewL1_L2.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestSignal_viewL1_L2.Text = Constants.StringL1L2_s;
            _tn_Test_ResultsShot_TestSignal_viewL2_L3.Name = "Node24";
            _tn_Test_ResultsShot_TestSignal_viewL2_L3.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestSignal_viewL2_L3.Text = Constants.StringL2L3_s;
            _tn_Test_ResultsShot_TestSignal_viewL3_L1.Name = "Node25";
            _tn_Test_ResultsShot_TestSignal_viewL3_L1.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestSignal_viewL3_L1.Text = Constants.StringL3L1_s;
            _tn_Test_ResultsShot_TestSignal_viewL1_L2_L3.Name = "Node26";
            _tn_Test_ResultsShot_TestSignal_viewL1_L2_L3.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestSignal_viewL1_L2_L3.Text = Constants.StringL1L2L3_s;
            _tn_Test_ResultsShot_TestSignal_viewL1.Name = "Node27";
            _tn_Test_ResultsShot_TestSignal_viewL1.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestSignal_viewL1.Text = Constants.StringL1_s;
            _tn_Test_ResultsShot_TestSignal_viewL2.Name = "Node28";
            _tn_Test_ResultsShot_TestSignal_viewL2.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestSignal_viewL2.Text = Constants.StringL2_s;
            _tn_Test_ResultsShot_TestSignal_viewL3.Name = "Node29";
            _tn_Test_ResultsShot_TestSignal_viewL3.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestSignal_viewL3.Text = Constants.StringL3_s;
            _tn_Test_ResultsShot_TestSignal_viewI2.Name = "Node30";
            _tn_Test_ResultsShot_TestSignal_viewI2.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestSignal_viewI2.Text = Constants.StringI2_s;
            _tn_Test_ResultsShot_TestSignal_viewI30.Name = "Node31";
            _tn_Test_ResultsShot_TestSignal_viewI30.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestSignal_viewI30.Text = Constants.StringI30String;
            _tn_Test_ResultsShot_TestSignal_view.Name = "Node0";
            _tn_Test_ResultsShot_TestSignal_view.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestSignal_view.Text = Constants.StringSignalView_s;
            // Characteristic Plane is "Node17", a name the pickup signal view's L3 leaf also uses.
            _tn_Test_ResultsShot_TestCharacteristic_Plane.Name = "Node17";
            _tn_Test_ResultsShot_TestCharacteristic_Plane.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestCharacteristic_Plane.Text = Constants.StringCharacteristicPlane_s;
            _tn_Test_ResultsShot_TestDirectional_Plane.Name = "Node0";
            _tn_Test_ResultsShot_TestDirectional_Plane.StateImageIndex = 0;
            _tn_Test_ResultsShot_TestDirectional_Plane.Text = Constants.StringDirectionalPlane_s;
            // Shot Test and its parent Test Results are both "Node10".
            _tn_Test_ResultsShot_Test.Name = "Node10";
            _tn_Test_ResultsShot_Test.StateImageIndex = 0;
            _tn_Test_ResultsShot_Test.Text = Constants.StringShotTest_s;
            // Short Table, Table, Signal View and Directional Plane under Pickup/Drop-Off are all
            // "Node1". TreeNodeCollection's string indexer returns the first match, which here is
            // Short Table.
            _tn_Test_ResultsPickup_DropOff_TestShort_Table.Name = "Node1";
            _tn_Test_ResultsPickup_DropOff_TestShort_Table.Text = Constants.StringShortTable_s;
            _tn_Test_ResultsPickup_DropOff_TestTable.Name = "Node1";
            _tn_Test_ResultsPickup_DropOff_TestTable.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_TestTable.Text = Constants.StringTable_s;
            // Pickup signal view leaves are numbered Node8 to Node19, with the same captions as
            // the two views above.
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1_E.Name = "Node8";
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1_E.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1_E.Text = Constants.StringL1E_s;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL2_E.Name = "Node9";
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL2_E.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL2_E.Text = Constants.StringL2E_s;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL3_E.Name = "Node10";
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL3_E.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL3_E.Text = Constants.StringL3E_s;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1_L2.Name = "Node11";
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1_L2.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1_L2.Text = Constants.StringL1L2_s;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL2_L3.Name = "Node12";
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL2_L3.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL2_L3.Text = Constants.StringL2L3_s;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL3_L1.Name = "Node13";
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL3_L1.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL3_L1.Text = Constants.StringL3L1_s;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1_L2_L3.Name = "Node14";
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1_L2_L3.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1_L2_L3.Text = Constants.StringL1L2L3_s;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1.Name = "Node15";
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL1.Text = Constants.StringL1_s;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL2.Name = "Node16";
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL2.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL2.Text = Constants.StringL2_s;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL3.Name = "Node17";
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL3.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewL3.Text = Constants.StringL3_s;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewI2.Name = "Node18";
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewI2.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewI2.Text = Constants.StringI2_s;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewI30.Name = "Node19";
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewI30.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_TestSignal_viewI30.Text = Constants.StringI30String;
            _tn_Test_ResultsPickup_DropOff_TestSignal_view.Name = "Node1";
            _tn_Test_ResultsPickup_DropOff_TestSignal_view.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_TestSignal_view.Text = Constants.StringSignalView_s;
            // Characteristic Plane here is "Node0", the same name as its parent Pickup/Drop-Off
            // Test.
            _tn_Test_ResultsPickup_DropOff_TestCharacteristic_Plane.Name = "Node0";
            _tn_Test_ResultsPickup_DropOff_TestCharacteristic_Plane.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_TestCharacteristic_Plane.Text = Constants.StringCharacteristicPlane_s;
            _tn_Test_ResultsPickup_DropOff_TestDirectional_Plane.Name = "Node1";
            _tn_Test_ResultsPickup_DropOff_TestDirectional_Plane.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_TestDirectional_Plane.Text = Constants.StringDirectionalPlane_s;
            _tn_Test_ResultsPickup_DropOff_Test.Name = "Node0";
            _tn_Test_ResultsPickup_DropOff_Test.StateImageIndex = 0;
            _tn_Test_ResultsPickup_DropOff_Test.Text = Constants.StringPickupDropOffTest_s;
            // Cursor Data is "Node34" and Signal View is "Node33". These are the same names as the
            // vector view's L2-E and L1-E leaves, in reverse order.
            _tn_Test_ResultsFinal_ShotsCursor_Data.Name = "Node34";
            _tn_Test_ResultsFinal_ShotsCursor_Data.StateImageIndex = 0;
            _tn_Test_ResultsFinal_ShotsCursor_Data.Text = Constants.StringCursorData_s;
            _tn_Test_ResultsFinal_ShotsSignal_View.Name = "Node33";
            _tn_Test_ResultsFinal_ShotsSignal_View.StateImageIndex = 0;
            _tn_Test_ResultsFinal_ShotsSignal_View.Text = Constants.StringSignalView_s;
            _tn_Test_ResultsFinal_Shots.Name = "Node31";
            _tn_Test_ResultsFinal_Shots.StateImageIndex = 0;
            _tn_Test_ResultsFinal_Shots.Text = Constants.StringFinalShots_s;
            // DC Power Graph is "Node0", the same name as the Pickup/Drop-Off Test, which is also
            // under Test Results.
            _tn_Test_ResultsDC_Power_Graph.Name = "Node0";
            _tn_Test_ResultsDC_Power_Graph.StateImageIndex = 0;
            _tn_Test_ResultsDC_Power_Graph.Text = Constants.StringDCPowerGraph_s;
            _tn_Test_Results.Name = "Node10";
            _tn_Test_Results.StateImageIndex = 0;
            _tn_Test_Results.Text = Constants.StringTestResults_s;
            // The root is "Node0" as well, so it cannot be found by name among the nodes below it.
            _tn_AMProOvercurrent.Name = "Node0";
            _tn_AMProOvercurrent.StateImageIndex = 0;
            _tn_AMProOvercurrent.Text = Constants.StringAMProOvercurrentReportForms;

            // Only the root is returned; the local variables go out of scope. Any later access to
            // a section goes through ReportTree_RootNode and its Nodes collections.
            return _tn_AMProOvercurrent;
        }

        /// <summary>
        /// Builds a new instance with a freshly built tree, not a copy of this one.
        /// </summary>
        public override ReportSettings New(ReportAndSettingTypes type)
        {
            // The type given here is used for the new instance, and this object's type and tree
            // are not copied. This differs from Clone.
            return new OvercurrentReportSettings(type);
        }

        /// <summary>
        /// Wraps the base XML in an "OvercurrentReportSettings" element. LoadXml undoes this by
        /// reading the first child node, so nothing may be inserted before the base content.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            // XName.Get with a single argument gives a name with no namespace. LoadXml compares
            // only LocalName, so a namespaced wrapper would also be accepted.
            XElement xElement = new XElement(XName.Get("OvercurrentReportSettings"));

            // forReport is passed on unchanged, so any difference between report output and stored
            // output comes from the base GetXml.
            xElement.Add(base.GetXml(forReport));

            // The result always has exactly one child, the base element. That is the layout
            // LoadXml expects when it takes FirstNode.
            return xElement;
        }

        /// <summary>
        /// Accepts either the wrapped form written by GetXml or a bare "ReportForms" element. Any
        /// other root, and any exception thrown while loading, becomes a warning in ErrorWarnings
        /// rather than an exception for the caller.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            // The same string names the wrapper that GetXml writes and appears as the expected
            // name in both warnings below.
            string elementName = "OvercurrentReportSettings";
            try
            {

                // A null xElement makes this Name access throw a NullReferenceException. The catch
                // then adds a warning whose name and path are empty strings.
                if (xElement.Name.LocalName == elementName || xElement.Name.LocalName == "ReportForms")
                {
                    // For a bare ReportForms element, sequnece stays the element itself and goes
                    // to the base unchanged.
                    var sequnece = xElement;
                    // Only the wrapped form is unwrapped. FirstNode is cast to XElement, so a
                    // comment or text node placed first throws, and the catch below turns that
                    // into a warning.
                    if (xElement.Name.LocalName == elementName)
                        sequnece = (XElement)sequnece.FirstNode;
                    // Any exception from base.LoadXml is caught below. Whatever the base had
                    // already applied before throwing is not undone here. An empty wrapper has a
                    // null FirstNode, so null is passed on.
                    base.LoadXml(sequnece);
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, (xElement == null ? "" : xElement.Name.LocalName), (xElement == null ? "" : Utilities.GetPath(xElement)), ErrorWarningTypes.Warning));
            }catch{
                // The warning has the same text as the wrong-root case, so a caller cannot tell a
                // wrong root from a failed load by this entry. Utilities.GetPath locates the
                // element.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, (xElement == null ? "" : xElement.Name.LocalName), (xElement == null ? "" : Utilities.GetPath(xElement)), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Each stored report form is read into a fresh AMProOvercurrentReportDefenitionData with
        /// an empty title. Its LoadXml supplies the rest from the element.
        /// </summary>
        public override ReportDefenitionData LoadReportForm(XElement element)
        {
            // The empty title is a placeholder passed to the constructor; any title in the XML is
            // applied by the form's own LoadXml.
            ReportDefenitionData reportDefenitionData = new AMProOvercurrentReportDefenitionData("");
            // No exception is caught here, unlike in LoadXml above, so a failure inside the form's
            // LoadXml reaches the caller.
            reportDefenitionData.LoadXml(element);
            // The return type is the base type, but the object is always the overcurrent form,
            // which the Initialize methods rely on.
            return reportDefenitionData;
        }

        /// <summary>
        /// Goes through the copy constructor, so the tree is not rebuilt.
        /// </summary>
        public override object Clone()
        {
            // The result is typed as object, so callers have to cast it back to
            // OvercurrentReportSettings or ReportSettings.
            return new OvercurrentReportSettings(this);
        }

        /// <summary>
        /// This overload sets the single ReportForm property and does not call ReportForms.Add,
        /// unlike the titled overload below.
        /// </summary>
        protected override void AddNewReportForm()
        {
            // The form gets an empty title and then the default flag set, including grid lines.
            ReportForm = new AMProOvercurrentReportDefenitionData("");
            InitializeReportForm(ReportForm);
        }

        /// <summary>
        /// Sets up the default report form. reportForm must be an
        /// AMProOvercurrentReportDefenitionData; any other type gives null from the "as" cast and
        /// throws on the first assignment. Flags are only switched on here, so every flag that is
        /// not listed keeps the value its constructor gave it.
        /// </summary>
        protected override void InitializeReportForm(ReportDefenitionData reportForm)
        {
            // The variable name is kept as it stands, despite the type. A null reportForm also
            // yields null from the cast and throws on the next line.
            AMProOvercurrentReportDefenitionData xScanImportReportDefenitionData = reportForm as AMProOvercurrentReportDefenitionData;
            // Detail is set before Summary here, while the short preset sets them the other way
            // round. The order has no effect because each line only sets a flag.
            xScanImportReportDefenitionData.Abstract.Test_State.Detail = true;
            xScanImportReportDefenitionData.Abstract.Test_State.Summary = true;
            // Only the Persian date format is switched on. Christian keeps its constructor value,
            // so a form made this way shows dates in one format unless that default differs.
            xScanImportReportDefenitionData.Abstract.Date_and_Time.Format_Type.Persian = true;
            // Of the four Cases leaves, only the report date and time is switched on. Start, end
            // and elapsed keep their constructor values.
            xScanImportReportDefenitionData.Abstract.Date_and_Time.Cases.Report_Date_and_Time = true;
            xScanImportReportDefenitionData.Abstract.Test_Module = true;
            xScanImportReportDefenitionData.Abstract.Comment = true;
            xScanImportReportDefenitionData.Abstract.Tested_By = true;
            // All seven Device Settings flags are switched on, matching the seven leaves under
            // Device Settings in the tree. Other RIO Functions is left alone.
            xScanImportReportDefenitionData.Test_Object___General_Data.Device_Settings.Substation_Bay = true;
            xScanImportReportDefenitionData.Test_Object___General_Data.Device_Settings.Device = true;
            xScanImportReportDefenitionData.Test_Object___General_Data.Device_Settings.Nominal_Value = true;
            xScanImportReportDefenitionData.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors = true;
            xScanImportReportDefenitionData.Test_Object___General_Data.Device_Settings.Limits = true;
            xScanImportReportDefenitionData.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters = true;
            xScanImportReportDefenitionData.Test_Object___General_Data.Device_Settings.Overload_Detection = true;
            // Characteristics is the only overcurrent parameter switched on. Elements, Tolerances,
            // Directional Plane and Custom Report are not touched.
            xScanImportReportDefenitionData.Test_Object___Overcurrent_Parameters.Characteristics = true;
            // No Hardware Configuration or Test Settings flag is set anywhere in this method.
            xScanImportReportDefenitionData.Linked_XRIO_References = true;
            // For both result tests, only Table and Characteristic Plane are set. Short Table, the
            // vector and signal views and Directional Plane are left alone.
            xScanImportReportDefenitionData.Test_Results.Shot_Test.Table = true;
            xScanImportReportDefenitionData.Test_Results.Shot_Test.Characteristic_Plane = true;
            xScanImportReportDefenitionData.Test_Results.Pickup_DropOff_Test.Table = true;
            xScanImportReportDefenitionData.Test_Results.Pickup_DropOff_Test.Characteristic_Plane = true;
            // Final Shots gets only its signal view; Cursor Data and the DC power graph are not
            // touched.
            xScanImportReportDefenitionData.Test_Results.Final_Shots.Signal_View = true;
            // This is the only difference from InitializeLongReportForm: the default form also
            // turns on grid lines in graphs.
            xScanImportReportDefenitionData.ShowGridLineInGraphs = true;
        }

        /// <summary>
        /// The form is added to ReportForms before it is initialised. A title other than the exact,
        /// case-sensitive "Short Form" or "Long Form" is still added, but with no flags switched
        /// on.
        /// </summary>
        protected override void AddNewReportForm(string title)
        {
            // The title is stored in the new form through its constructor before the form is
            // added.
            AMProOvercurrentReportDefenitionData xScanImportReportDefenitionData = new AMProOvercurrentReportDefenitionData(title);
            // The form is added first and then initialised, so for a known title the object in the
            // list already has its flags by the time this method returns.
            ReportForms.Add(xScanImportReportDefenitionData);
            // The match is exact and case-sensitive: "short form" or "Short Form " matches neither
            // case. A null title in a string switch also matches no case.
            switch (title)
            {
                case "Short Form":
                    {
                        InitializeShortReportForm(xScanImportReportDefenitionData);
                        break;
                    }
                case "Long Form":
                    {
                        InitializeLongReportForm(xScanImportReportDefenitionData);
                        break;
                    }
            }
        }

        /// <summary>
        /// The short layout turns on only the test state, the test module and the two result
        /// tables. It has the same type precondition as InitializeReportForm.
        /// </summary>
        protected override void InitializeShortReportForm(ReportDefenitionData reportForm)
        {
            // The same "as" cast precondition applies: a form of any other type gives null here
            // and throws on the next assignment.
            AMProOvercurrentReportDefenitionData xScanImportReportDefenitionData = reportForm as AMProOvercurrentReportDefenitionData;
            // Summary and Detail give the complete Test State. Unlike the default preset, no date
            // format, comment or tester flag is set.
            xScanImportReportDefenitionData.Abstract.Test_State.Summary = true;
            xScanImportReportDefenitionData.Abstract.Test_State.Detail = true;
            // Test Module is the only Abstract leaf switched on besides Test State.
            xScanImportReportDefenitionData.Abstract.Test_Module = true;
            xScanImportReportDefenitionData.Test_Results.Shot_Test.Table = true;
            // Only the two full tables are switched on; characteristic planes, views and all Test
            // Object flags keep their constructor values.
            xScanImportReportDefenitionData.Test_Results.Pickup_DropOff_Test.Table = true;
        }

        /// <summary>
        /// The long layout matches the default form except for ShowGridLineInGraphs. Keep the two
        /// lists in step when sections are added.
        /// </summary>
        protected override void InitializeLongReportForm(ReportDefenitionData reportForm)
        {
            // This takes the same cast as InitializeReportForm and fails the same way for a form
            // of the wrong type.
            AMProOvercurrentReportDefenitionData xScanImportReportDefenitionData = reportForm as AMProOvercurrentReportDefenitionData;
            // The 21 assignments that follow match InitializeReportForm in order and value.
            xScanImportReportDefenitionData.Abstract.Test_State.Detail = true;
            xScanImportReportDefenitionData.Abstract.Test_State.Summary = true;
            xScanImportReportDefenitionData.Abstract.Date_and_Time.Format_Type.Persian = true;
            xScanImportReportDefenitionData.Abstract.Date_and_Time.Cases.Report_Date_and_Time = true;
            xScanImportReportDefenitionData.Abstract.Test_Module = true;
            xScanImportReportDefenitionData.Abstract.Comment = true;
            xScanImportReportDefenitionData.Abstract.Tested_By = true;
            xScanImportReportDefenitionData.Test_Object___General_Data.Device_Settings.Substation_Bay = true;
            xScanImportReportDefenitionData.Test_Object___General_Data.Device_Settings.Device = true;
            xScanImportReportDefenitionData.Test_Object___General_Data.Device_Settings.Nominal_Value = true;
            xScanImportReportDefenitionData.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors = true;
            xScanImportReportDefenitionData.Test_Object___General_Data.Device_Settings.Limits = true;
            xScanImportReportDefenitionData.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters = true;
            xScanImportReportDefenitionData.Test_Object___General_Data.Device_Settings.Overload_Detection = true;
            // As in the default form, Characteristics is the only overcurrent parameter switched
            // on.
            xScanImportReportDefenitionData.Test_Object___Overcurrent_Parameters.Characteristics = true;
            xScanImportReportDefenitionData.Linked_XRIO_References = true;
            xScanImportReportDefenitionData.Test_Results.Shot_Test.Table = true;
            xScanImportReportDefenitionData.Test_Results.Shot_Test.Characteristic_Plane = true;
            xScanImportReportDefenitionData.Test_Results.Pickup_DropOff_Test.Table = true;
            xScanImportReportDefenitionData.Test_Results.Pickup_DropOff_Test.Characteristic_Plane = true;
            // ShowGridLineInGraphs is not set, so the long form keeps the grid line setting its
            // constructor gave it.
            xScanImportReportDefenitionData.Test_Results.Final_Shots.Signal_View = true;
        }
        #endregion
    }
}
