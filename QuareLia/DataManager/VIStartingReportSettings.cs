/*
 * Describes which sections of a VI starting test report can be shown, and which are switched on by
 * default. The type constructor builds a fixed WinForms tree of section labels under an
 * "AMProVIStarting" root and stores it in ReportTree_RootNode. The report forms are
 * AMProVIStartingReportDefenitionData objects, and three initializers switch their section flags
 * on: the default set, a "Short Form" set and a "Long Form" set. GetXml wraps the base settings in
 * a "VIStartingReportSettings" element, and LoadXml unwraps that element again. Load problems are
 * added to ErrorWarnings as warnings instead of being thrown.
 */
using QuareLia.Interfaces;
using System;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    using QuareLia.DataManager.VIStartingReport;
    using Global = QuareLia.Global;

    /// <summary>
    /// Report settings for the VI starting test module. The tree layout, the report-form type and
    /// the flag presets are specific to this class; serialization of the shared content is passed
    /// to the ReportSettings base.
    /// </summary>
    public class VIStartingReportSettings : ReportSettings, IXmlProvider
    {
        /// <summary>
        /// Builds a fresh instance for the given report/setting type. The section tree is built
        /// only by this constructor.
        /// </summary>
        public VIStartingReportSettings(ReportAndSettingTypes type)
            : base(type)
        {
            // Each call to InitReportTree returns new TreeNode objects, so separate settings
            // instances never share nodes. A TreeNode can belong to only one tree at a time.
            ReportTree_RootNode = InitReportTree();
        }

        /// <summary>
        /// Copy constructor used by Clone. It passes everything to the base and does not call
        /// InitReportTree, so the copy has whatever tree the base copy gives it.
        /// </summary>
        public VIStartingReportSettings(VIStartingReportSettings other)
            : base(other)
        {
        }

        ~VIStartingReportSettings()
        {
        }

        /// <summary>
        /// Expression-bodied, so the constant is read again on every access.
        /// </summary>
        public override string FileExtention => Constants.VIStartingReportSettingsFileExtention;

        /// <summary>
        /// Evaluated on every access through the global settings object. A change to the general
        /// directory data is seen at once, and Global.SWS must be set before this property is read.
        /// </summary>
        public override TargetDirectoryData DirectoryData =>
            Global.SWS.Settings.GeneralDirectoryData.VIStartingReportSettingsDirectory;

        /// <summary>
        /// Builds the section tree bottom-up, because TreeNode(string, TreeNode[]) needs each child
        /// to exist before its parent is created. The order of each child array is the order in
        /// which siblings appear. After construction, Name, StateImageIndex and Text are set on
        /// every node. Labels match the property paths of AMProVIStartingReportDefenitionData, with
        /// space, '-' and '/' turned into '_'. For example, "Test Object - General Data" matches
        /// Test_Object___General_Data, and "Residual Voltage/Current Factors" matches
        /// Residual_Voltage_Current_Factors.
        /// </summary>
        protected override System.Windows.Forms.TreeNode InitReportTree()
        {
            // "Summary" and "Detail" are leaves under "Test State". They match
            // form.Abstract.Test_State.Summary and .Detail.
            var summaryNode = new System.Windows.Forms.TreeNode("Summary");
            var detailNode = new System.Windows.Forms.TreeNode("Detail");
            // These child nodes become the Nodes collection of "Test State", in the order given.
            var testStateNode = new System.Windows.Forms.TreeNode("Test State",
                new[] { summaryNode, detailNode });
            // "Persian" and "Christian" are the two date format choices under "Format Type". The
            // presets below switch on only Persian.
            var persianNode = new System.Windows.Forms.TreeNode("Persian");
            var christianNode = new System.Windows.Forms.TreeNode("Christian");
            var formatTypeNode = new System.Windows.Forms.TreeNode("Format Type",
                new[] { persianNode, christianNode });
            // These four leaves are the date/time cases grouped under "Cases". They map to
            // form.Abstract.Date_and_Time.Cases.*.
            var startDateTimeNode = new System.Windows.Forms.TreeNode("Start Date and Time");
            var endDateTimeNode = new System.Windows.Forms.TreeNode("End Date and Time");
            var timeElapsedNode = new System.Windows.Forms.TreeNode("Time Elapsed");
            var reportDateTimeNode = new System.Windows.Forms.TreeNode("Report Date and Time");
            var casesNode = new System.Windows.Forms.TreeNode("Cases",
                new[] { startDateTimeNode, endDateTimeNode, timeElapsedNode, reportDateTimeNode });
            // "Date and Time" has two branches: the format type and the cases.
            var dateAndTimeNode = new System.Windows.Forms.TreeNode("Date and Time",
                new[] { formatTypeNode, casesNode });
            var locationNode = new System.Windows.Forms.TreeNode("Location");
            var testModuleNode = new System.Windows.Forms.TreeNode("Test Module");
            var commentNode = new System.Windows.Forms.TreeNode("Comment");
            var testedByNode = new System.Windows.Forms.TreeNode("Tested By");
            // "Abstract" has six children, in this order: Test State, Date and Time, Location,
            // Test Module, Comment and Tested By.
            var abstractNode = new System.Windows.Forms.TreeNode("Abstract",
                new[] { testStateNode, dateAndTimeNode, locationNode, testModuleNode, commentNode, testedByNode });
            var substationBayNode = new System.Windows.Forms.TreeNode("Substation/Bay");
            var deviceNode = new System.Windows.Forms.TreeNode("Device");
            var nominalValueNode = new System.Windows.Forms.TreeNode("Nominal Value");
            var residualFactorsNode = new System.Windows.Forms.TreeNode("Residual Voltage/Current Factors");
            var limitsNode = new System.Windows.Forms.TreeNode("Limits");
            var filtersNode = new System.Windows.Forms.TreeNode("Debounce/Deglitch Filters");
            var overloadDetectionNode = new System.Windows.Forms.TreeNode("Overload Detection");
            // "Device Settings" groups seven device leaves. The default and long presets switch on
            // all seven.
            var deviceSettingsNode = new System.Windows.Forms.TreeNode("Device Settings",
                new[] { substationBayNode, deviceNode, nominalValueNode, residualFactorsNode, limitsNode, filtersNode, overloadDetectionNode });
            var otherRioFunctionsNode = new System.Windows.Forms.TreeNode("Other RIO Functions");
            // "Test Object - General Data" has two children: the Device Settings branch and the
            // "Other RIO Functions" leaf.
            var generalDataNode = new System.Windows.Forms.TreeNode("Test Object - General Data",
                new[] { deviceSettingsNode, otherRioFunctionsNode });
            var settingNode = new System.Windows.Forms.TreeNode("Setting");
            var characteristicNode = new System.Windows.Forms.TreeNode("Characteristic");
            var customReportNode = new System.Windows.Forms.TreeNode("Custom Report");
            // None of the three presets in this class switches on any flag under "Test Object - VI
            // Starting Parameters".
            var viStartingParametersNode = new System.Windows.Forms.TreeNode("Test Object - VI Starting Parameters",
                new[] { settingNode, characteristicNode, customReportNode });
            var testEquipmentNode = new System.Windows.Forms.TreeNode("Test Equipment");
            var hardwareCheckNode = new System.Windows.Forms.TreeNode("Hardware Check");
            var analogOutputsNode = new System.Windows.Forms.TreeNode("Analog Outputs");
            var binaryAnalogInputsNode = new System.Windows.Forms.TreeNode("Binary/Analog Inputs");
            var binaryOutputsNode = new System.Windows.Forms.TreeNode("Binary Outputs");
            var analogDcInputNode = new System.Windows.Forms.TreeNode("Analog DC Input");
            // The six hardware leaves sit under "Hardware Configuration". None of the presets
            // switches on any of them.
            var hardwareConfigurationNode = new System.Windows.Forms.TreeNode("Hardware Configuration",
                new[] { testEquipmentNode, hardwareCheckNode, analogOutputsNode, binaryAnalogInputsNode, binaryOutputsNode, analogDcInputNode });
            var linkedXrioReferencesNode = new System.Windows.Forms.TreeNode("Linked XRIO References");
            var timesNode = new System.Windows.Forms.TreeNode("Times");
            var otherNode = new System.Windows.Forms.TreeNode("Other");
            var searchSettingsNode = new System.Windows.Forms.TreeNode("Search Settings");
            var auxiliaryBinaryOutputsNode = new System.Windows.Forms.TreeNode("Auxiliary Binary Outputs");
            var triggerDetailsNode = new System.Windows.Forms.TreeNode("Trigger Details");
            // "Trigger Details" is the only child here that the default and long presets leave
            // unset.
            var testSettingsNode = new System.Windows.Forms.TreeNode("Test Settings",
                new[] { timesNode, otherNode, searchSettingsNode, auxiliaryBinaryOutputsNode, triggerDetailsNode });
            // The "shot", "check" and "search" prefixes keep apart the variables for labels that
            // repeat under different test branches, such as "Short Table" and "Characteristic
            // Plane".
            var shotShortTableNode = new System.Windows.Forms.TreeNode("Short Table");
            var shotTableNode = new System.Windows.Forms.TreeNode("Table");
            var vectorL1ENode = new System.Windows.Forms.TreeNode("L1-E");
            var vectorL2ENode = new System.Windows.Forms.TreeNode("L2-E");
            var vectorL3ENode = new System.Windows.Forms.TreeNode("L3-E");
            var vectorL1L2Node = new System.Windows.Forms.TreeNode("L1L2");
            var vectorL2L3Node = new System.Windows.Forms.TreeNode("L2L3");
            var vectorL3L1Node = new System.Windows.Forms.TreeNode("L3L1");
            var vectorL1L2L3Node = new System.Windows.Forms.TreeNode("L1L2L3");
            // "Vector view" has seven phase-combination leaves: three phase-to-earth, three
            // phase-to-phase and one three-phase.
            var shotVectorViewNode = new System.Windows.Forms.TreeNode("Vector view",
                new[] { vectorL1ENode, vectorL2ENode, vectorL3ENode, vectorL1L2Node, vectorL2L3Node, vectorL3L1Node, vectorL1L2L3Node });
            // The same seven labels are built again as new nodes for "Signal view". A node cannot
            // be placed under two parents, so the vector-view instances cannot be reused here.
            var signalL1ENode = new System.Windows.Forms.TreeNode("L1-E");
            var signalL2ENode = new System.Windows.Forms.TreeNode("L2-E");
            var signalL3ENode = new System.Windows.Forms.TreeNode("L3-E");
            var signalL1L2Node = new System.Windows.Forms.TreeNode("L1L2");
            var signalL2L3Node = new System.Windows.Forms.TreeNode("L2L3");
            var signalL3L1Node = new System.Windows.Forms.TreeNode("L3L1");
            var signalL1L2L3Node = new System.Windows.Forms.TreeNode("L1L2L3");
            var shotSignalViewNode = new System.Windows.Forms.TreeNode("Signal view",
                new[] { signalL1ENode, signalL2ENode, signalL3ENode, signalL1L2Node, signalL2L3Node, signalL3L1Node, signalL1L2L3Node });
            var shotCharacteristicPlaneNode = new System.Windows.Forms.TreeNode("Characteristic Plane");
            // "Shot Test" has five children. Of these, the presets switch on only "Table", through
            // form.Test_Results.Shot_Test.Table.
            var shotTestNode = new System.Windows.Forms.TreeNode("Shot Test",
                new[] { shotShortTableNode, shotTableNode, shotVectorViewNode, shotSignalViewNode, shotCharacteristicPlaneNode });
            var checkShortTableNode = new System.Windows.Forms.TreeNode("Short Table");
            var checkLinesNode = new System.Windows.Forms.TreeNode("Check Lines");
            var checkShotsNode = new System.Windows.Forms.TreeNode("Check Shots");
            // "Tables" adds one more level, so "Check Lines" maps to
            // form.Test_Results.Check_Test.Tables.Check_Lines.
            var checkTablesNode = new System.Windows.Forms.TreeNode("Tables",
                new[] { checkLinesNode, checkShotsNode });
            var checkCharacteristicPlaneNode = new System.Windows.Forms.TreeNode("Characteristic Plane");
            var checkTestNode = new System.Windows.Forms.TreeNode("Check Test",
                new[] { checkShortTableNode, checkTablesNode, checkCharacteristicPlaneNode });
            var searchShortTableNode = new System.Windows.Forms.TreeNode("Short Table");
            var searchLinesNode = new System.Windows.Forms.TreeNode("Search Lines");
            var searchDetailsNode = new System.Windows.Forms.TreeNode("Details");
            var searchVectorViewNode = new System.Windows.Forms.TreeNode("Vector view");
            var searchSignalViewNode = new System.Windows.Forms.TreeNode("Signal view");
            // Unlike the shot test views, the vector and signal views under "Search Shots" have no
            // per-phase children.
            var searchShotsNode = new System.Windows.Forms.TreeNode("Search Shots",
                new[] { searchDetailsNode, searchVectorViewNode, searchSignalViewNode });
            var nominalAndActValuesNode = new System.Windows.Forms.TreeNode("Nominal and Act Values");
            var searchCharacteristicPlaneNode = new System.Windows.Forms.TreeNode("Characteristic Plane");
            var searchTestNode = new System.Windows.Forms.TreeNode("Search Test",
                new[] { searchShortTableNode, searchLinesNode, searchShotsNode, nominalAndActValuesNode, searchCharacteristicPlaneNode });
            var cursorDataNode = new System.Windows.Forms.TreeNode("Cursor Data");
            var finalSignalViewNode = new System.Windows.Forms.TreeNode("Signal View");
            var finalShotsNode = new System.Windows.Forms.TreeNode("Final Shots",
                new[] { cursorDataNode, finalSignalViewNode });
            var dcPowerGraphNode = new System.Windows.Forms.TreeNode("DC Power Graph");
            // "Test Results" groups the four test-stage branches and the "DC Power Graph" leaf, in
            // the order shown.
            var testResultsNode = new System.Windows.Forms.TreeNode("Test Results",
                new[] { shotTestNode, checkTestNode, searchTestNode, finalShotsNode, dcPowerGraphNode });
            // The root has seven top-level sections, in this order: Abstract, General Data, VI
            // Starting Parameters, Hardware Configuration, Linked XRIO References, Test Settings
            // and Test Results.
            var rootNode = new System.Windows.Forms.TreeNode("AMProVIStarting",
                new[] { abstractNode, generalDataNode, viStartingParametersNode, hardwareConfigurationNode, linkedXrioReferencesNode, testSettingsNode, testResultsNode });

            // Name values are not unique across the tree. For example, "Node0" is set on the root,
            // Abstract, Location and several others, and "Node4" on both Summary and Start Date
            // and Time. A key search through TreeNodeCollection.Find can therefore return more
            // than one node.
            summaryNode.Name = "Node4";
            // State image 0 is the first image of the owning TreeView's StateImageList, when one
            // is assigned. Every node gets 0 except the three search-shot views below.
            summaryNode.StateImageIndex = 0;
            // Text is set to the same string that the constructor already received.
            summaryNode.Text = "Summary";

            detailNode.Name = "Node5";
            detailNode.StateImageIndex = 0;
            detailNode.Text = "Detail";

            testStateNode.Name = "Node6";
            testStateNode.StateImageIndex = 0;
            testStateNode.Text = "Test State";

            persianNode.Name = "Node2";
            persianNode.StateImageIndex = 0;
            persianNode.Text = "Persian";

            christianNode.Name = "Node3";
            christianNode.StateImageIndex = 0;
            christianNode.Text = "Christian";

            formatTypeNode.Name = "Node0";
            formatTypeNode.StateImageIndex = 0;
            formatTypeNode.Text = "Format Type";

            startDateTimeNode.Name = "Node4";
            startDateTimeNode.StateImageIndex = 0;
            startDateTimeNode.Text = "Start Date and Time";

            endDateTimeNode.Name = "Node5";
            endDateTimeNode.StateImageIndex = 0;
            endDateTimeNode.Text = "End Date and Time";

            timeElapsedNode.Name = "Node6";
            timeElapsedNode.StateImageIndex = 0;
            timeElapsedNode.Text = "Time Elapsed";

            reportDateTimeNode.Name = "Node7";
            reportDateTimeNode.StateImageIndex = 0;
            reportDateTimeNode.Text = "Report Date and Time";

            casesNode.Name = "Node1";
            casesNode.StateImageIndex = 0;
            casesNode.Text = "Cases";

            dateAndTimeNode.Name = "Node0";
            dateAndTimeNode.StateImageIndex = 0;
            dateAndTimeNode.Text = "Date and Time";

            locationNode.Name = "Node0";
            locationNode.StateImageIndex = 0;
            locationNode.Text = "Location";

            testModuleNode.Name = "Node8";
            testModuleNode.StateImageIndex = 0;
            testModuleNode.Text = "Test Module";

            commentNode.Name = "Node7";
            commentNode.StateImageIndex = 0;
            commentNode.Text = "Comment";

            testedByNode.Name = "Node0";
            testedByNode.StateImageIndex = 0;
            testedByNode.Text = "Tested By";

            abstractNode.Name = "Node0";
            abstractNode.StateImageIndex = 0;
            abstractNode.Text = "Abstract";

            substationBayNode.Name = "Node1";
            substationBayNode.StateImageIndex = 0;
            substationBayNode.Text = "Substation/Bay";

            deviceNode.Name = "Node2";
            deviceNode.StateImageIndex = 0;
            deviceNode.Text = "Device";

            nominalValueNode.Name = "Node3";
            nominalValueNode.StateImageIndex = 0;
            nominalValueNode.Text = "Nominal Value";

            residualFactorsNode.Name = "Node4";
            residualFactorsNode.StateImageIndex = 0;
            residualFactorsNode.Text = "Residual Voltage/Current Factors";

            limitsNode.Name = "Node5";
            limitsNode.StateImageIndex = 0;
            limitsNode.Text = "Limits";

            filtersNode.Name = "Node6";
            filtersNode.StateImageIndex = 0;
            filtersNode.Text = "Debounce/Deglitch Filters";

            overloadDetectionNode.Name = "Node7";
            overloadDetectionNode.StateImageIndex = 0;
            overloadDetectionNode.Text = "Overload Detection";

            deviceSettingsNode.Name = "Node11";
            deviceSettingsNode.StateImageIndex = 0;
            deviceSettingsNode.Text = "Device Settings";

            otherRioFunctionsNode.Name = "Node13";
            otherRioFunctionsNode.StateImageIndex = 0;
            otherRioFunctionsNode.Text = "Other RIO Functions";

            generalDataNode.Name = "Node3";
            generalDataNode.StateImageIndex = 0;
            generalDataNode.Text = "Test Object - General Data";

            settingNode.Name = "Node0";
            settingNode.StateImageIndex = 0;
            settingNode.Text = "Setting";

            characteristicNode.Name = "Node3";
            characteristicNode.StateImageIndex = 0;
            characteristicNode.Text = "Characteristic";

            customReportNode.Name = "Node0";
            customReportNode.StateImageIndex = 0;
            customReportNode.Text = "Custom Report";

            viStartingParametersNode.Name = "Node4";
            viStartingParametersNode.StateImageIndex = 0;
            viStartingParametersNode.Text = "Test Object - VI Starting Parameters";

            testEquipmentNode.Name = "Node9";
            testEquipmentNode.StateImageIndex = 0;
            testEquipmentNode.Text = "Test Equipment";

            hardwareCheckNode.Name = "Node10";
            hardwareCheckNode.StateImageIndex = 0;
            hardwareCheckNode.Text = "Hardware Check";

            analogOutputsNode.Name = "Node11";
            analogOutputsNode.StateImageIndex = 0;
            analogOutputsNode.Text = "Analog Outputs";

            binaryAnalogInputsNode.Name = "Node12";
            binaryAnalogInputsNode.StateImageIndex = 0;
            binaryAnalogInputsNode.Text = "Binary/Analog Inputs";

            binaryOutputsNode.Name = "Node13";
            binaryOutputsNode.StateImageIndex = 0;
            binaryOutputsNode.Text = "Binary Outputs";

            analogDcInputNode.Name = "Node14";
            analogDcInputNode.StateImageIndex = 0;
            analogDcInputNode.Text = "Analog DC Input";

            hardwareConfigurationNode.Name = "Node7";
            hardwareConfigurationNode.StateImageIndex = 0;
            hardwareConfigurationNode.Text = "Hardware Configuration";

            linkedXrioReferencesNode.Name = "Node7";
            linkedXrioReferencesNode.StateImageIndex = 0;
            linkedXrioReferencesNode.Text = "Linked XRIO References";

            timesNode.Name = "Node11";
            timesNode.StateImageIndex = 0;
            timesNode.Text = "Times";

            otherNode.Name = "Node12";
            otherNode.StateImageIndex = 0;
            otherNode.Text = "Other";

            searchSettingsNode.Name = "Node13";
            searchSettingsNode.StateImageIndex = 0;
            searchSettingsNode.Text = "Search Settings";

            auxiliaryBinaryOutputsNode.Name = "Node14";
            auxiliaryBinaryOutputsNode.StateImageIndex = 0;
            auxiliaryBinaryOutputsNode.Text = "Auxiliary Binary Outputs";

            triggerDetailsNode.Name = "Node0";
            triggerDetailsNode.StateImageIndex = 0;
            triggerDetailsNode.Text = "Trigger Details";

            testSettingsNode.Name = "Node9";
            testSettingsNode.StateImageIndex = 0;
            testSettingsNode.Text = "Test Settings";

            shotShortTableNode.Name = "Node0";
            shotShortTableNode.StateImageIndex = 0;
            shotShortTableNode.Text = "Short Table";

            shotTableNode.Name = "Node16";
            shotTableNode.StateImageIndex = 0;
            shotTableNode.Text = "Table";

            vectorL1ENode.Name = "Node1";
            vectorL1ENode.StateImageIndex = 0;
            vectorL1ENode.Text = "L1-E";

            vectorL2ENode.Name = "Node2";
            vectorL2ENode.StateImageIndex = 0;
            vectorL2ENode.Text = "L2-E";

            vectorL3ENode.Name = "Node3";
            vectorL3ENode.StateImageIndex = 0;
            vectorL3ENode.Text = "L3-E";

            vectorL1L2Node.Name = "Node4";
            vectorL1L2Node.StateImageIndex = 0;
            vectorL1L2Node.Text = "L1L2";

            vectorL2L3Node.Name = "Node5";
            vectorL2L3Node.StateImageIndex = 0;
            vectorL2L3Node.Text = "L2L3";

            vectorL3L1Node.Name = "Node6";
            vectorL3L1Node.StateImageIndex = 0;
            vectorL3L1Node.Text = "L3L1";

            vectorL1L2L3Node.Name = "Node7";
            vectorL1L2L3Node.StateImageIndex = 0;
            vectorL1L2L3Node.Text = "L1L2L3";

            shotVectorViewNode.Name = "Node0";
            shotVectorViewNode.StateImageIndex = 0;
            shotVectorViewNode.Text = "Vector view";

            signalL1ENode.Name = "Node8";
            signalL1ENode.StateImageIndex = 0;
            signalL1ENode.Text = "L1-E";

            signalL2ENode.Name = "Node9";
            signalL2ENode.StateImageIndex = 0;
            signalL2ENode.Text = "L2-E";

            signalL3ENode.Name = "Node10";
            signalL3ENode.StateImageIndex = 0;
            signalL3ENode.Text = "L3-E";

            signalL1L2Node.Name = "Node11";
            signalL1L2Node.StateImageIndex = 0;
            signalL1L2Node.Text = "L1L2";

            signalL2L3Node.Name = "Node12";
            signalL2L3Node.StateImageIndex = 0;
            signalL2L3Node.Text = "L2L3";

            signalL3L1Node.Name = "Node13";
            signalL3L1Node.StateImageIndex = 0;
            signalL3L1Node.Text = "L3L1";

            signalL1L2L3Node.Name = "Node14";
            signalL1L2L3Node.StateImageIndex = 0;
            signalL1L2L3Node.Text = "L1L2L3";

            shotSignalViewNode.Name = "Node0";
            shotSignalViewNode.StateImageIndex = 0;
            shotSignalViewNode.Text = "Signal view";

            shotCharacteristicPlaneNode.Name = "Node17";
            shotCharacteristicPlaneNode.StateImageIndex = 0;
            shotCharacteristicPlaneNode.Text = "Characteristic Plane";

            shotTestNode.Name = "Node2";
            shotTestNode.StateImageIndex = 0;
            shotTestNode.Text = "Shot Test";

            checkShortTableNode.Name = "Node2";
            checkShortTableNode.StateImageIndex = 0;
            checkShortTableNode.Text = "Short Table";

            checkLinesNode.Name = "Node21";
            checkLinesNode.StateImageIndex = 0;
            checkLinesNode.Text = "Check Lines";

            checkShotsNode.Name = "Node22";
            checkShotsNode.StateImageIndex = 0;
            checkShotsNode.Text = "Check Shots";

            checkTablesNode.Name = "Node19";
            checkTablesNode.StateImageIndex = 0;
            checkTablesNode.Text = "Tables";

            checkCharacteristicPlaneNode.Name = "Node20";
            checkCharacteristicPlaneNode.StateImageIndex = 0;
            checkCharacteristicPlaneNode.Text = "Characteristic Plane";

            checkTestNode.Name = "Node3";
            checkTestNode.StateImageIndex = 0;
            checkTestNode.Text = "Check Test";

            searchShortTableNode.Name = "Node1";
            searchShortTableNode.StateImageIndex = 0;
            searchShortTableNode.Text = "Short Table";

            searchLinesNode.Name = "Node28";
            searchLinesNode.StateImageIndex = 0;
            searchLinesNode.Text = "Search Lines";

            // This node and the two after it do not set StateImageIndex, so they keep the TreeNode
            // default rather than 0.
            searchDetailsNode.Name = "Node0";
            searchDetailsNode.Text = "Details";

            searchVectorViewNode.Name = "Node1";
            searchVectorViewNode.Text = "Vector view";

            searchSignalViewNode.Name = "Node2";
            searchSignalViewNode.Text = "Signal view";

            searchShotsNode.Name = "Node29";
            searchShotsNode.StateImageIndex = 0;
            searchShotsNode.Text = "Search Shots";

            nominalAndActValuesNode.Name = "Node31";
            nominalAndActValuesNode.StateImageIndex = 0;
            nominalAndActValuesNode.Text = "Nominal and Act Values";

            searchCharacteristicPlaneNode.Name = "Node27";
            searchCharacteristicPlaneNode.StateImageIndex = 0;
            searchCharacteristicPlaneNode.Text = "Characteristic Plane";

            searchTestNode.Name = "Node4";
            searchTestNode.StateImageIndex = 0;
            searchTestNode.Text = "Search Test";

            cursorDataNode.Name = "Node35";
            cursorDataNode.StateImageIndex = 0;
            cursorDataNode.Text = "Cursor Data";

            finalSignalViewNode.Name = "Node34";
            finalSignalViewNode.StateImageIndex = 0;
            finalSignalViewNode.Text = "Signal View";

            finalShotsNode.Name = "Node5";
            finalShotsNode.StateImageIndex = 0;
            finalShotsNode.Text = "Final Shots";

            dcPowerGraphNode.Name = "Node0";
            dcPowerGraphNode.StateImageIndex = 0;
            dcPowerGraphNode.Text = "DC Power Graph";

            testResultsNode.Name = "Node10";
            testResultsNode.StateImageIndex = 0;
            testResultsNode.Text = "Test Results";

            // The root label "AMProVIStarting" matches the prefix of the report-form type
            // AMProVIStartingReportDefenitionData.
            rootNode.Name = "Node0";
            rootNode.StateImageIndex = 0;
            rootNode.Text = "AMProVIStarting";

            // Only the root is returned. Every other node is reachable through its Nodes
            // collections.
            return rootNode;
        }

        /// <summary>
        /// Factory override. It returns a new instance with a freshly built tree rather than a copy
        /// of this one; Clone makes the copy.
        /// </summary>
        public override ReportSettings New(ReportAndSettingTypes type)
        {
            return new VIStartingReportSettings(type);
        }

        /// <summary>
        /// Output shape: a "VIStartingReportSettings" element whose only child is the element
        /// returned by base.GetXml. forReport is passed through unchanged, so any change it makes
        /// to the output comes from the base.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("VIStartingReportSettings"));

            // The base element is nested, not merged, so LoadXml must read it back as the first
            // child node.
            element.Add(base.GetXml(forReport));

            return element;
        }

        /// <summary>
        /// Reverses GetXml: it checks the wrapper name and hands the first child node to
        /// base.LoadXml. Problems are recorded in ErrorWarnings as warnings and are not rethrown,
        /// so callers must inspect ErrorWarnings to detect a failed load.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            // The expected wrapper name. It must stay equal to the name written by GetXml, or
            // every saved file is reported as invalid.
            string xRioSettingsPath = "VIStartingReportSettings";
            try
            {
                // Only the local name is compared, so an element in any XML namespace with this
                // local name is accepted.
                if (xElement.Name.LocalName == xRioSettingsPath)
                {
                    // FirstNode can be a comment or text node. In that case the cast throws
                    // InvalidCastException, which the catch below turns into a warning.
                    XElement firstElement = (XElement)xElement.FirstNode;
                    base.LoadXml(firstElement);
                }
                else
                {
                    // A mismatched wrapper is a warning, not an error, and the load is skipped.
                    // For example, an element named "ReportSettings" gives a warning that holds
                    // the expected name "VIStartingReportSettings", the found name
                    // "ReportSettings" and the path from Utilities.GetPath.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", xRioSettingsPath, xElement.Name.LocalName,
                        Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception thrown while unwrapping or inside base.LoadXml produces the same
                // "Invalid element" warning as a name mismatch. The exception itself is discarded.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", xRioSettingsPath, xElement.Name.LocalName,
                    Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Creates the module-specific form type with an empty title and fills it from the given
        /// element. The title is whatever the form's own LoadXml restores.
        /// </summary>
        public override ReportDefenitionData LoadReportForm(XElement element)
        {
            var reportForm = new AMProVIStartingReportDefenitionData("");
            reportForm.LoadXml(element);

            return reportForm;
        }

        /// <summary>
        /// Returns a copy through the copy constructor.
        /// </summary>
        public override Object Clone()
        {
            return new VIStartingReportSettings(this);
        }

        /// <summary>
        /// Replaces ReportForm with a new untitled form and applies the default preset to it. This
        /// overload sets ReportForm and does not add to ReportForms.
        /// </summary>
        protected override void AddNewReportForm()
        {
            ReportForm = new AMProVIStartingReportDefenitionData("");
            InitializeReportForm(ReportForm);
        }

        /// <summary>
        /// Adds a titled form to ReportForms before setting its flags. Because the same object is
        /// added first and then changed, the list entry gets the preset.
        /// </summary>
        protected override void AddNewReportForm(string title)
        {
            var reportForm = new AMProVIStartingReportDefenitionData(title);
            ReportForms.Add(reportForm);

            // Title matching is exact and case-sensitive. Any other title, such as "short form",
            // adds the form with no preset applied.
            switch (title)
            {
                case "Short Form":
                    InitializeShortReportForm(reportForm);
                    break;

                case "Long Form":
                    InitializeLongReportForm(reportForm);
                    break;
            }
        }

        /// <summary>
        /// Default preset. It switches on the same flags as InitializeLongReportForm. It only sets
        /// flags to true and never clears any, so flags that are already set stay set.
        /// </summary>
        protected override void InitializeReportForm(ReportDefenitionData reportForm)
        {
            // reportForm must be an AMProVIStartingReportDefenitionData. With any other type, the
            // as-cast gives null and the first assignment throws NullReferenceException.
            var form = reportForm as AMProVIStartingReportDefenitionData;
            // Of the Date and Time options, only the Persian format and the report date/time case
            // are switched on. Christian, the start, end and elapsed cases, and Location stay as
            // the form set them.
            form.Abstract.Test_State.Detail = true;
            form.Abstract.Test_State.Summary = true;
            form.Abstract.Date_and_Time.Format_Type.Persian = true;
            form.Abstract.Date_and_Time.Cases.Report_Date_and_Time = true;
            form.Abstract.Test_Module = true;
            form.Abstract.Comment = true;
            form.Abstract.Tested_By = true;

            // All seven Device Settings leaves of the tree are switched on.
            form.Test_Object___General_Data.Device_Settings.Substation_Bay = true;
            form.Test_Object___General_Data.Device_Settings.Device = true;
            form.Test_Object___General_Data.Device_Settings.Nominal_Value = true;
            form.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors = true;
            form.Test_Object___General_Data.Device_Settings.Limits = true;
            form.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters = true;
            form.Test_Object___General_Data.Device_Settings.Overload_Detection = true;

            form.Linked_XRIO_References = true;

            form.Test_Settings.Times = true;
            form.Test_Settings.Other = true;
            form.Test_Settings.Search_Settings = true;
            form.Test_Settings.Auxiliary_Binary_Outputs = true;

            // Other RIO Functions is set separately from Device Settings, but it is a sibling
            // branch in the same General Data section.
            form.Test_Object___General_Data.Other_RIO_Functions = true;

            // From the test results, this preset covers only the shot table, the check-test plane
            // and check lines, and the three search-test items. Check Shots, Final Shots and DC
            // Power Graph are not switched on.
            form.Test_Results.Shot_Test.Table = true;
            form.Test_Results.Check_Test.Characteristic_Plane = true;
            form.Test_Results.Check_Test.Tables.Check_Lines = true;
            form.Test_Results.Check_Test.Tables.Check_Lines = true;
            form.Test_Results.Search_Test.Search_Lines = true;
            form.Test_Results.Search_Test.Nominal_and_Act_Values = true;
            form.Test_Results.Search_Test.Characteristic_Plane = true;
        }

        /// <summary>
        /// Short preset: six flags, namely the two test-state items, the test module, the shot
        /// table, and both check tables. Date and time, device data and test settings are left as
        /// the form set them.
        /// </summary>
        protected override void InitializeShortReportForm(ReportDefenitionData reportForm)
        {
            // Has the same type precondition as InitializeReportForm: a form of another type makes
            // form null, and the next line throws.
            var form = reportForm as AMProVIStartingReportDefenitionData;
            form.Abstract.Test_State.Summary = true;
            form.Abstract.Test_State.Detail = true;
            form.Abstract.Test_Module = true;

            form.Test_Results.Shot_Test.Table = true;
            form.Test_Results.Check_Test.Tables.Check_Lines = true;
            // Check Shots is switched on only by this preset; the default and long presets leave
            // it unset.
            form.Test_Results.Check_Test.Tables.Check_Shots = true;
        }

        /// <summary>
        /// Long preset, chosen when the title is "Long Form". It sets exactly the same flags as
        /// InitializeReportForm, so a change to one preset is not carried into the other unless
        /// both are edited.
        /// </summary>
        protected override void InitializeLongReportForm(ReportDefenitionData reportForm)
        {
            // Needs the same form type as the other initializers; any other type makes form null
            // and the next line throws NullReferenceException.
            var form = reportForm as AMProVIStartingReportDefenitionData;
            form.Abstract.Test_State.Detail = true;
            form.Abstract.Test_State.Summary = true;
            form.Abstract.Date_and_Time.Format_Type.Persian = true;
            form.Abstract.Date_and_Time.Cases.Report_Date_and_Time = true;
            form.Abstract.Test_Module = true;
            form.Abstract.Comment = true;
            form.Abstract.Tested_By = true;

            form.Test_Object___General_Data.Device_Settings.Substation_Bay = true;
            form.Test_Object___General_Data.Device_Settings.Device = true;
            form.Test_Object___General_Data.Device_Settings.Nominal_Value = true;
            form.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors = true;
            form.Test_Object___General_Data.Device_Settings.Limits = true;
            form.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters = true;
            form.Test_Object___General_Data.Device_Settings.Overload_Detection = true;

            form.Linked_XRIO_References = true;

            form.Test_Settings.Times = true;
            form.Test_Settings.Other = true;
            form.Test_Settings.Search_Settings = true;
            form.Test_Settings.Auxiliary_Binary_Outputs = true;

            form.Test_Object___General_Data.Other_RIO_Functions = true;

            // Long-form test-result flags: the shot table, the check-test plane and check lines,
            // and the search-test lines, values and plane.
            form.Test_Results.Shot_Test.Table = true;
            form.Test_Results.Check_Test.Characteristic_Plane = true;
            form.Test_Results.Check_Test.Tables.Check_Lines = true;
            form.Test_Results.Check_Test.Tables.Check_Lines = true;
            form.Test_Results.Search_Test.Search_Lines = true;
            form.Test_Results.Search_Test.Nominal_and_Act_Values = true;
            form.Test_Results.Search_Test.Characteristic_Plane = true;
        }
    }
}
