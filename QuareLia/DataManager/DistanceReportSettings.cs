/*
 * Defines the report settings for the distance test module: a fixed tree of report sections, a
 * factory and clone path, XML save and load that wrap the base class output in a
 * DistanceReportSettings element, and presets that choose which sections a new report form shows.
 * A new instance gets its section tree from InitReportTree in the constructor. The copy
 * constructor passes only to the base constructor. Report forms are
 * AMProDistanceReportDefenitionData objects: AddNewReportForm creates one and hands it to
 * InitializeReportForm, InitializeShortReportForm or InitializeLongReportForm, and these presets
 * only ever set flags to true. GetXml and LoadXml form a pair, because LoadXml unwraps the element
 * GetXml writes by taking its first child node.
 */
using System;
using System.Xml.Linq;
using QuareLia.DataManager.DistanceReport;
using QuareLia.Interfaces;
using System.Windows.Forms;

namespace QuareLia.DataManager
{
    public class DistanceReportSettings : ReportSettings, IXmlProvider, IErrorWarningProvider, IDisposable
    {
        #region Constructors

        /// <summary>
        /// The tree is built after the base constructor has run, and InitReportTree creates new
        /// TreeNode objects on every call, so each instance gets its own tree rather than sharing
        /// one with other instances.
        /// </summary>
        public DistanceReportSettings(ReportAndSettingTypes type) : base(type)
        {
            ReportTree_RootNode = InitReportTree();
        }

        /// <summary>
        /// Used by Clone; it does not call InitReportTree itself, so whatever the copy holds in
        /// ReportTree_RootNode is left there by the base copy constructor.
        /// </summary>
        public DistanceReportSettings(DistanceReportSettings other) : base(other) { }

        ~DistanceReportSettings()
        {

        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Fixed for this type and independent of the ReportAndSettingTypes value passed to the
        /// constructor.
        /// </summary>
        public override string FileExtention
        {
            get
            {
                return Constants.DistanceReportSettingsFileExtention;
            }
        }

        /// <summary>
        /// Read from the global settings object on every access, so a change to the configured
        /// directory is seen without recreating this instance; reading it needs Global.SWS.Settings
        /// and its GeneralDirectoryData to be non-null.
        /// </summary>
        public override TargetDirectoryData DirectoryData
        {
            get
            {
                return Global.SWS.Settings.GeneralDirectoryData.DistanceReportSettingsDirectory;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds the section tree bottom-up: leaves are created first and passed into their
        /// parent's constructor, then a second pass sets each node's Name, StateImageIndex and
        /// Text, and the AMProDistance node is returned as the root with seven top-level sections.
        /// Node texts match the property paths set in the Initialize methods once spaces, '-' and
        /// '/' become underscores, e.g. 'Test Object - General Data' &gt; 'Device Settings' &gt;
        /// 'Substation/Bay' lines up with
        /// Test_Object___General_Data.Device_Settings.Substation_Bay.
        /// </summary>
        protected override TreeNode InitReportTree()
        {
            TreeNode treeNode = new TreeNode();
            TreeNode treeNode1 = new TreeNode("Summary");
            TreeNode treeNode2 = new TreeNode("Detail");
            // Children are attached through the TreeNode(string, TreeNode[]) constructor, so each
            // child variable must be declared before its parent; moving a leaf below its parent's
            // declaration would not compile.
            TreeNode treeNode3 = new TreeNode("Test State", new TreeNode[] {
        treeNode1,
        treeNode2});
            // Persian and Christian are the two options under Format Type; every preset below sets
            // only Persian.
            TreeNode treeNode4 = new TreeNode("Persian");
            TreeNode treeNode5 = new TreeNode("Christian");
            TreeNode treeNode6 = new TreeNode("Format Type", new TreeNode[] {
        treeNode4,
        treeNode5});
            // The four leaves under Cases; the default and long presets set only Report Date and
            // Time among them.
            TreeNode treeNode7 = new TreeNode("Start Date and Time");
            TreeNode treeNode8 = new TreeNode("End Date and Time");
            TreeNode treeNode9 = new TreeNode("Time Elapsed");
            TreeNode treeNode10 = new TreeNode("Report Date and Time");
            TreeNode treeNode11 = new TreeNode("Cases", new TreeNode[] {
        treeNode7,
        treeNode8,
        treeNode9,
        treeNode10});
            // Date and Time nests two groups, giving a fourth level below the root for the
            // Persian, Christian and Cases leaves.
            TreeNode treeNode12 = new TreeNode("Date and Time", new TreeNode[] {
        treeNode6,
        treeNode11});
            TreeNode treeNode13 = new TreeNode("Location");
            TreeNode treeNode14 = new TreeNode("Test Module");
            TreeNode treeNode15 = new TreeNode("Comment");
            TreeNode treeNode16 = new TreeNode("Tested By");
            // Abstract is the first top-level section and the only one mixing a nested group (Test
            // State, Date and Time) with plain leaves (Location, Test Module, Comment, Tested By).
            TreeNode treeNode17 = new TreeNode("Abstract", new TreeNode[] {
        treeNode3,
        treeNode12,
        treeNode13,
        treeNode14,
        treeNode15,
        treeNode16});
            TreeNode treeNode18 = new TreeNode("Substation/Bay");
            TreeNode treeNode19 = new TreeNode("Device");
            TreeNode treeNode20 = new TreeNode("Nominal Value");
            TreeNode treeNode21 = new TreeNode("Residual Voltage/Current Factors");
            TreeNode treeNode22 = new TreeNode("Limits");
            TreeNode treeNode23 = new TreeNode("Debounce/Deglitch Filters");
            TreeNode treeNode24 = new TreeNode("Overload Detection");
            // All seven Device Settings leaves are set by the default and long presets and none by
            // the short preset.
            TreeNode treeNode25 = new TreeNode("Device Settings", new TreeNode[] {
        treeNode18,
        treeNode19,
        treeNode20,
        treeNode21,
        treeNode22,
        treeNode23,
        treeNode24});
            // Other RIO Functions is a sibling of Device Settings that no preset sets.
            TreeNode treeNode26 = new TreeNode("Other RIO Functions");
            TreeNode treeNode27 = new TreeNode("Test Object - General Data", new TreeNode[] {
        treeNode25,
        treeNode26});
            TreeNode treeNode28 = new TreeNode("System Parameters");
            TreeNode treeNode29 = new TreeNode("Tolerances");
            TreeNode treeNode30 = new TreeNode("Grounding Factor");
            TreeNode treeNode31 = new TreeNode("System Settings", new TreeNode[] {
        treeNode28,
        treeNode29,
        treeNode30});
            // This 'Table' leaf under Zone Settings shares its text with the 'Table' leaf under
            // Shot Test; they map to different properties, Zone_Settings.Table and
            // Shot_Test.Table.
            TreeNode treeNode32 = new TreeNode("Table");
            TreeNode treeNode33 = new TreeNode("Graphic");
            TreeNode treeNode34 = new TreeNode("Zone Settings", new TreeNode[] {
        treeNode32,
        treeNode33});
            TreeNode treeNode35 = new TreeNode("Custom Report");
            // Custom Report is the only leaf in this section that no preset sets.
            TreeNode treeNode36 = new TreeNode("Test Object - Distance Parameters", new TreeNode[] {
        treeNode31,
        treeNode34,
        treeNode35});
            TreeNode treeNode37 = new TreeNode("Test Equipment");
            TreeNode treeNode38 = new TreeNode("Hardware Check");
            TreeNode treeNode39 = new TreeNode("Analog Outputs");
            TreeNode treeNode40 = new TreeNode("Binary/Analog Inputs");
            TreeNode treeNode41 = new TreeNode("Binary Outputs");
            TreeNode treeNode42 = new TreeNode("Analog DC Input");
            // Hardware Configuration and its six leaves are not touched by any preset.
            TreeNode treeNode43 = new TreeNode("Hardware Configuration", new TreeNode[] {
        treeNode37,
        treeNode38,
        treeNode39,
        treeNode40,
        treeNode41,
        treeNode42});
            // A single leaf at the root level, which is why the presets set it as a plain flag,
            // Linked_XRIO_References, rather than through a nested group.
            TreeNode treeNode44 = new TreeNode("Linked XRIO References");
            TreeNode treeNode45 = new TreeNode("Test model");
            TreeNode treeNode46 = new TreeNode("Fault Inception");
            TreeNode treeNode47 = new TreeNode("Times");
            TreeNode treeNode48 = new TreeNode("Other");
            TreeNode treeNode49 = new TreeNode("Search Settings");
            TreeNode treeNode50 = new TreeNode("Auxiliary Binary Outputs");
            TreeNode treeNode51 = new TreeNode("Trigger Details");
            // None of the seven Test Settings leaves is set by any preset.
            TreeNode treeNode52 = new TreeNode("Test Settings", new TreeNode[] {
        treeNode45,
        treeNode46,
        treeNode47,
        treeNode48,
        treeNode49,
        treeNode50,
        treeNode51});
            TreeNode treeNode53 = new TreeNode("Short Table");
            TreeNode treeNode54 = new TreeNode("Table");
            TreeNode treeNode55 = new TreeNode("L1-E");
            TreeNode treeNode56 = new TreeNode("L2-E");
            TreeNode treeNode57 = new TreeNode("L3-E");
            TreeNode treeNode58 = new TreeNode("L1L2");
            TreeNode treeNode59 = new TreeNode("L2L3");
            TreeNode treeNode60 = new TreeNode("L3L1");
            TreeNode treeNode61 = new TreeNode("L1L2L3");
            // Vector view and Signal view under Shot Test each hold the same seven labels, L1-E
            // through L1L2L3, as separate TreeNode objects; a TreeNode can have only one parent,
            // so the leaves cannot be shared between the two groups.
            TreeNode treeNode62 = new TreeNode("Vector view", new TreeNode[] {
        treeNode55,
        treeNode56,
        treeNode57,
        treeNode58,
        treeNode59,
        treeNode60,
        treeNode61});
            TreeNode treeNode63 = new TreeNode("L1-E");
            TreeNode treeNode64 = new TreeNode("L2-E");
            TreeNode treeNode65 = new TreeNode("L3-E");
            TreeNode treeNode66 = new TreeNode("L1L2");
            TreeNode treeNode67 = new TreeNode("L2L3");
            TreeNode treeNode68 = new TreeNode("L3L1");
            TreeNode treeNode69 = new TreeNode("L1L2L3");
            TreeNode treeNode70 = new TreeNode("Signal view", new TreeNode[] {
        treeNode63,
        treeNode64,
        treeNode65,
        treeNode66,
        treeNode67,
        treeNode68,
        treeNode69});
            TreeNode treeNode71 = new TreeNode("Impedance Plane");
            // Shot Test has five children; the default and long presets set Table and Impedance
            // Plane, the short preset only Table.
            TreeNode treeNode72 = new TreeNode("Shot Test", new TreeNode[] {
        treeNode53,
        treeNode54,
        treeNode62,
        treeNode70,
        treeNode71});
            // 'Short Table' appears under Shot Test, Check Test and Search Test, so Text alone
            // does not identify one of these nodes; the path from the root does.
            TreeNode treeNode73 = new TreeNode("Short Table");
            TreeNode treeNode74 = new TreeNode("Check Lines");
            TreeNode treeNode75 = new TreeNode("Check Shots");
            // Tables adds a level below Check Test; the default and long presets set Check Lines
            // only, while the short preset sets both Check Lines and Check Shots.
            TreeNode treeNode76 = new TreeNode("Tables", new TreeNode[] {
        treeNode74,
        treeNode75});
            TreeNode treeNode77 = new TreeNode("Impedance Plane");
            // Check Test has three children: Short Table, the Tables group and Impedance Plane.
            TreeNode treeNode78 = new TreeNode("Check Test", new TreeNode[] {
        treeNode73,
        treeNode76,
        treeNode77});
            TreeNode treeNode79 = new TreeNode("Short Table");
            TreeNode treeNode80 = new TreeNode("Search Lines");
            TreeNode treeNode81 = new TreeNode("Details");
            TreeNode treeNode82 = new TreeNode("Vector view");
            TreeNode treeNode83 = new TreeNode("Signal view");
            // Search Shots sits inside Complete, so its three leaves are five levels below the
            // root.
            TreeNode treeNode84 = new TreeNode("Search Shots", new TreeNode[] {
        treeNode81,
        treeNode82,
        treeNode83});
            TreeNode treeNode85 = new TreeNode("Search Min Max Operation");
            TreeNode treeNode86 = new TreeNode("Zone Data");
            TreeNode treeNode87 = new TreeNode("Nominal Values");
            TreeNode treeNode88 = new TreeNode("Act Values");
            // Complete has six children, one of them the Search Shots group; the presets set only
            // Search Lines and Act Values here.
            TreeNode treeNode89 = new TreeNode("Complete", new TreeNode[] {
        treeNode80,
        treeNode84,
        treeNode85,
        treeNode86,
        treeNode87,
        treeNode88});
            TreeNode treeNode90 = new TreeNode("Summary");
            TreeNode treeNode91 = new TreeNode("Impedance Plane");
            TreeNode treeNode92 = new TreeNode("Search Test", new TreeNode[] {
        treeNode79,
        treeNode89,
        treeNode90,
        treeNode91});
            // 'Signal View' here is capitalised differently from the 'Signal view' nodes under
            // Shot Test and Search Shots, so a case-sensitive text comparison tells them apart.
            TreeNode treeNode93 = new TreeNode("Cursor Data");
            TreeNode treeNode94 = new TreeNode("Signal View");
            TreeNode treeNode95 = new TreeNode("ZT Diagram");
            TreeNode treeNode96 = new TreeNode("Final Shots", new TreeNode[] {
        treeNode93,
        treeNode94,
        treeNode95});
            // DC Power Graph is a plain leaf directly under Test Results and is not set by any
            // preset.
            TreeNode treeNode97 = new TreeNode("DC Power Graph");
            TreeNode treeNode98 = new TreeNode("Test Results", new TreeNode[] {
        treeNode72,
        treeNode78,
        treeNode92,
        treeNode96,
        treeNode97});
            // The order of this array sets the order of the seven top-level sections in the tree.
            TreeNode treeNode99 = new TreeNode("AMProDistance", new TreeNode[] {
        treeNode17,
        treeNode27,
        treeNode36,
        treeNode43,
        treeNode44,
        treeNode52,
        treeNode98});
            // Name values repeat across the tree: 'Node0' is given to the root, Abstract, Date and
            // Time, Location and several more, so Name does not single out a node. Each Text
            // assignment here repeats the text given in the constructor above, so changing a label
            // means editing both places.
            treeNode1.Name = "Node0";
            // Index 0 picks the first image in the owning TreeView's StateImageList, if that view
            // has one.
            treeNode1.StateImageIndex = 0;
            treeNode1.Text = "Summary";
            treeNode2.Name = "Node1";
            treeNode2.StateImageIndex = 0;
            treeNode2.Text = "Detail";
            treeNode3.Name = "Node46";
            treeNode3.StateImageIndex = 0;
            treeNode3.Text = "Test State";
            treeNode4.Name = "Node2";
            treeNode4.StateImageIndex = 0;
            treeNode4.Text = "Persian";
            treeNode5.Name = "Node3";
            treeNode5.StateImageIndex = 0;
            treeNode5.Text = "Christian";
            treeNode6.Name = "Node0";
            treeNode6.StateImageIndex = 0;
            treeNode6.Text = "Format Type";
            treeNode7.Name = "Node4";
            treeNode7.StateImageIndex = 0;
            treeNode7.Text = "Start Date and Time";
            treeNode8.Name = "Node5";
            treeNode8.StateImageIndex = 0;
            treeNode8.Text = "End Date and Time";
            treeNode9.Name = "Node6";
            treeNode9.StateImageIndex = 0;
            treeNode9.Text = "Time Elapsed";
            treeNode10.Name = "Node7";
            treeNode10.StateImageIndex = 0;
            treeNode10.Text = "Report Date and Time";
            treeNode11.Name = "Node1";
            treeNode11.StateImageIndex = 0;
            treeNode11.Text = "Cases";
            treeNode12.Name = "Node0";
            treeNode12.StateImageIndex = 0;
            treeNode12.Text = "Date and Time";
            treeNode13.Name = "Node0";
            treeNode13.StateImageIndex = 0;
            treeNode13.Text = "Location";
            treeNode14.Name = "Node8";
            treeNode14.StateImageIndex = 0;
            treeNode14.Text = "Test Module";
            treeNode15.Name = "Node7";
            treeNode15.StateImageIndex = 0;
            treeNode15.Text = "Comment";
            treeNode16.Name = "Node0";
            treeNode16.StateImageIndex = 0;
            treeNode16.Text = "Tested By";
            treeNode17.Name = "Node0";
            treeNode17.StateImageIndex = 0;
            treeNode17.Text = "Abstract";
            treeNode18.Name = "Node1";
            treeNode18.StateImageIndex = 0;
            treeNode18.Text = "Substation/Bay";
            treeNode19.Name = "Node2";
            treeNode19.StateImageIndex = 0;
            treeNode19.Text = "Device";
            treeNode20.Name = "Node3";
            treeNode20.StateImageIndex = 0;
            treeNode20.Text = "Nominal Value";
            treeNode21.Name = "Node4";
            treeNode21.StateImageIndex = 0;
            treeNode21.Text = "Residual Voltage/Current Factors";
            treeNode22.Name = "Node5";
            treeNode22.StateImageIndex = 0;
            treeNode22.Text = "Limits";
            treeNode23.Name = "Node6";
            treeNode23.StateImageIndex = 0;
            treeNode23.Text = "Debounce/Deglitch Filters";
            treeNode24.Name = "Node7";
            treeNode24.StateImageIndex = 0;
            treeNode24.Text = "Overload Detection";
            treeNode25.Name = "Node11";
            treeNode25.StateImageIndex = 0;
            treeNode25.Text = "Device Settings";
            treeNode26.Name = "Node13";
            treeNode26.StateImageIndex = 0;
            treeNode26.Text = "Other RIO Functions";
            treeNode27.Name = "Node3";
            treeNode27.StateImageIndex = 0;
            treeNode27.Text = "Test Object - General Data";
            treeNode28.Name = "Node17";
            treeNode28.StateImageIndex = 0;
            treeNode28.Text = "System Parameters";
            treeNode29.Name = "Node18";
            treeNode29.StateImageIndex = 0;
            treeNode29.Text = "Tolerances";
            treeNode30.Name = "Node19";
            treeNode30.StateImageIndex = 0;
            treeNode30.Text = "Grounding Factor";
            treeNode31.Name = "Node15";
            treeNode31.StateImageIndex = 0;
            treeNode31.Text = "System Settings";
            treeNode32.Name = "Node21";
            treeNode32.StateImageIndex = 0;
            treeNode32.Text = "Table";
            treeNode33.Name = "Node22";
            treeNode33.StateImageIndex = 0;
            treeNode33.Text = "Graphic";
            treeNode34.Name = "Node16";
            treeNode34.StateImageIndex = 0;
            treeNode34.Text = "Zone Settings";
            treeNode35.Name = "Node0";
            treeNode35.StateImageIndex = 0;
            treeNode35.Text = "Custom Report";
            treeNode36.Name = "Node4";
            treeNode36.StateImageIndex = 0;
            treeNode36.Text = "Test Object - Distance Parameters";
            treeNode37.Name = "Node24";
            treeNode37.StateImageIndex = 0;
            treeNode37.Text = "Test Equipment";
            treeNode38.Name = "Node25";
            treeNode38.StateImageIndex = 0;
            treeNode38.Text = "Hardware Check";
            treeNode39.Name = "Node26";
            treeNode39.StateImageIndex = 0;
            treeNode39.Text = "Analog Outputs";
            treeNode40.Name = "Node27";
            treeNode40.StateImageIndex = 0;
            treeNode40.Text = "Binary/Analog Inputs";
            treeNode41.Name = "Node28";
            treeNode41.StateImageIndex = 0;
            treeNode41.Text = "Binary Outputs";
            treeNode42.Name = "Node29";
            treeNode42.StateImageIndex = 0;
            treeNode42.Text = "Analog DC Input";
            treeNode43.Name = "Node5";
            treeNode43.StateImageIndex = 0;
            treeNode43.Text = "Hardware Configuration";
            treeNode44.Name = "Node6";
            treeNode44.StateImageIndex = 0;
            treeNode44.Text = "Linked XRIO References";
            treeNode45.Name = "Node35";
            treeNode45.StateImageIndex = 0;
            treeNode45.Text = "Test model";
            treeNode46.Name = "Node36";
            treeNode46.StateImageIndex = 0;
            treeNode46.Text = "Fault Inception";
            treeNode47.Name = "Node37";
            treeNode47.StateImageIndex = 0;
            treeNode47.Text = "Times";
            treeNode48.Name = "Node38";
            treeNode48.StateImageIndex = 0;
            treeNode48.Text = "Other";
            treeNode49.Name = "Node41";
            treeNode49.StateImageIndex = 0;
            treeNode49.Text = "Search Settings";
            treeNode50.Name = "Node1";
            treeNode50.StateImageIndex = 0;
            treeNode50.Text = "Auxiliary Binary Outputs";
            treeNode51.Name = "Node8";
            treeNode51.StateImageIndex = 0;
            treeNode51.Text = "Trigger Details";
            treeNode52.Name = "Node9";
            treeNode52.StateImageIndex = 0;
            treeNode52.Text = "Test Settings";
            treeNode53.Name = "Node0";
            treeNode53.StateImageIndex = 0;
            treeNode53.Text = "Short Table";
            treeNode54.Name = "Node49";
            treeNode54.StateImageIndex = 0;
            treeNode54.Text = "Table";
            treeNode55.Name = "Node1";
            treeNode55.StateImageIndex = 0;
            treeNode55.Text = "L1-E";
            treeNode56.Name = "Node2";
            treeNode56.StateImageIndex = 0;
            treeNode56.Text = "L2-E";
            treeNode57.Name = "Node3";
            treeNode57.StateImageIndex = 0;
            treeNode57.Text = "L3-E";
            treeNode58.Name = "Node4";
            treeNode58.StateImageIndex = 0;
            treeNode58.Text = "L1L2";
            treeNode59.Name = "Node5";
            treeNode59.StateImageIndex = 0;
            treeNode59.Text = "L2L3";
            treeNode60.Name = "Node6";
            treeNode60.StateImageIndex = 0;
            treeNode60.Text = "L3L1";
            treeNode61.Name = "Node7";
            treeNode61.StateImageIndex = 0;
            treeNode61.Text = "L1L2L3";
            treeNode62.Name = "Node0";
            treeNode62.StateImageIndex = 0;
            treeNode62.Text = "Vector view";
            treeNode63.Name = "Node8";
            treeNode63.StateImageIndex = 0;
            treeNode63.Text = "L1-E";
            treeNode64.Name = "Node9";
            treeNode64.StateImageIndex = 0;
            treeNode64.Text = "L2-E";
            treeNode65.Name = "Node10";
            treeNode65.StateImageIndex = 0;
            treeNode65.Text = "L3-E";
            treeNode66.Name = "Node11";
            treeNode66.StateImageIndex = 0;
            treeNode66.Text = "L1L2";
            treeNode67.Name = "Node12";
            treeNode67.StateImageIndex = 0;
            treeNode67.Text = "L2L3";
            treeNode68.Name = "Node13";
            treeNode68.StateImageIndex = 0;
            treeNode68.Text = "L3L1";
            treeNode69.Name = "Node14";
            treeNode69.StateImageIndex = 0;
            treeNode69.Text = "L1L2L3";
            treeNode70.Name = "Node0";
            treeNode70.StateImageIndex = 0;
            treeNode70.Text = "Signal view";
            treeNode71.Name = "Node50";
            treeNode71.StateImageIndex = 0;
            treeNode71.Text = "Impedance Plane";
            treeNode72.Name = "Node42";
            treeNode72.StateImageIndex = 0;
            treeNode72.Text = "Shot Test";
            treeNode73.Name = "Node2";
            treeNode73.StateImageIndex = 0;
            treeNode73.Text = "Short Table";
            treeNode74.Name = "Node6";
            treeNode74.StateImageIndex = 0;
            treeNode74.Text = "Check Lines";
            treeNode75.Name = "Node7";
            treeNode75.StateImageIndex = 0;
            treeNode75.Text = "Check Shots";
            treeNode76.Name = "Node4";
            treeNode76.StateImageIndex = 0;
            treeNode76.Text = "Tables";
            treeNode77.Name = "Node5";
            treeNode77.StateImageIndex = 0;
            treeNode77.Text = "Impedance Plane";
            treeNode78.Name = "Node2";
            treeNode78.StateImageIndex = 0;
            treeNode78.Text = "Check Test";
            treeNode79.Name = "Node1";
            treeNode79.StateImageIndex = 0;
            treeNode79.Text = "Short Table";
            treeNode80.Name = "Node12";
            treeNode80.StateImageIndex = 0;
            treeNode80.Text = "Search Lines";
            // Details, Vector view and Signal view under Search Shots are the only nodes left
            // without a StateImageIndex assignment, so they keep the TreeNode default instead of
            // state image 0.
            treeNode81.Name = "Node2";
            treeNode81.Text = "Details";
            treeNode82.Name = "Node0";
            treeNode82.Text = "Vector view";
            treeNode83.Name = "Node1";
            treeNode83.Text = "Signal view";
            treeNode84.Name = "Node13";
            treeNode84.StateImageIndex = 0;
            treeNode84.Text = "Search Shots";
            treeNode85.Name = "Node0";
            treeNode85.StateImageIndex = 0;
            treeNode85.Text = "Search Min Max Operation";
            treeNode86.Name = "Node14";
            treeNode86.StateImageIndex = 0;
            treeNode86.Text = "Zone Data";
            treeNode87.Name = "Node15";
            treeNode87.StateImageIndex = 0;
            treeNode87.Text = "Nominal Values";
            treeNode88.Name = "Node16";
            treeNode88.StateImageIndex = 0;
            treeNode88.Text = "Act Values";
            treeNode89.Name = "Node1";
            treeNode89.StateImageIndex = 0;
            treeNode89.Text = "Complete";
            treeNode90.Name = "Node0";
            treeNode90.StateImageIndex = 0;
            treeNode90.Text = "Summary";
            treeNode91.Name = "Node11";
            treeNode91.StateImageIndex = 0;
            treeNode91.Text = "Impedance Plane";
            treeNode92.Name = "Node8";
            treeNode92.StateImageIndex = 0;
            treeNode92.Text = "Search Test";
            treeNode93.Name = "Node64";
            treeNode93.StateImageIndex = 0;
            treeNode93.Text = "Cursor Data";
            treeNode94.Name = "Node63";
            treeNode94.StateImageIndex = 0;
            treeNode94.Text = "Signal View";
            treeNode95.Name = "Node65";
            treeNode95.StateImageIndex = 0;
            treeNode95.Text = "ZT Diagram";
            treeNode96.Name = "Node45";
            treeNode96.StateImageIndex = 0;
            treeNode96.Text = "Final Shots";
            treeNode97.Name = "Node0";
            treeNode97.StateImageIndex = 0;
            treeNode97.Text = "DC Power Graph";
            treeNode98.Name = "Node10";
            treeNode98.StateImageIndex = 0;
            treeNode98.Text = "Test Results";
            treeNode99.Name = "Node0";
            treeNode99.StateImageIndex = 0;
            treeNode99.Text = "AMProDistance";
            return treeNode99;
        }

        /// <summary>
        /// Factory hook for the base class: returns a new instance with its own newly built tree,
        /// unlike Clone, which copies this one.
        /// </summary>
        public override ReportSettings New(ReportAndSettingTypes type)
        {
            return new DistanceReportSettings(type);
        }

        /// <summary>
        /// خروجی قالب گزارش را تولید می کند
        /// </summary>
        /// <returns>داده های قالب گزارش را باز می گرداند</returns>
        public override XElement GetXml(bool forReport = false)
        {
            // سازنده خروجی قالب گزارش
            XElement xElement = new XElement(XName.Get("DistanceReportSettings"));
            // The base element becomes the only child of the wrapper, and LoadXml reads back
            // exactly the first node; inserting another node before it would make LoadXml pass the
            // wrong node to the base.
            xElement.Add(base.GetXml(false));

            return xElement;
        }

        /// <summary>
        /// ورودی قالب گزارش را دریافت می کند
        /// </summary>
        /// <param name="xElement">داده های قالب گزارش را دریافت می کند</param>
        public override void LoadXml(XElement xElement)
        {
            // سازنده ورودی قالب گزارش
            // نام قالب گزارش
            string name = "DistanceReportSettings";

            // Any exception in the block, including one thrown from base.LoadXml, is recorded as a
            // warning, so a malformed document does not throw to the caller.
            try
            {
                // Two shapes are accepted: the wrapper written by GetXml, or a bare element named
                // ReportForms, which is handed to the base unchanged. Names are compared by
                // LocalName only, so the namespace is ignored.
                if (xElement.Name.LocalName == name || xElement.Name.LocalName == "ReportForms")
                {
                    XElement xElement2 = xElement;
                    // For the wrapper, the first child node is taken as the base data; if that
                    // node is a comment or text rather than an element, the cast throws
                    // InvalidCastException and the catch records a warning.
                    if (xElement.Name.LocalName == name)
                        xElement2 = (XElement)xElement2.FirstNode;

                    base.LoadXml(xElement2);
                }
                else
                {
                    // Unknown root element: a warning is added with the expected name, the actual
                    // LocalName and the element's path, and this method loads nothing.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", name,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                        ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A null xElement ends up here: reading xElement.Name throws
                // NullReferenceException, and the null checks then give empty strings for name and
                // path instead of throwing again.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", name,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                        ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Lets the base class load each form as the distance-specific type; the empty title is all
        /// this method supplies before handing the element to that type's LoadXml.
        /// </summary>
        public override ReportDefenitionData LoadReportForm(XElement element)
        {
            var testReportForm = new AMProDistanceReportDefenitionData("");
            testReportForm.LoadXml(element);
            return testReportForm;
        }

        /// <summary>
        /// Returns a new object built by the copy constructor; how much of the state is shared or
        /// copied is decided by the base copy constructor.
        /// </summary>
        public override object Clone()
        {
            return new DistanceReportSettings(this);
        }

        /// <summary>
        /// Replaces ReportForm with a new form and applies the default preset; unlike the titled
        /// overload, it does not add the form to ReportForms.
        /// </summary>
        protected override void AddNewReportForm()
        {
            ReportForm = new AMProDistanceReportDefenitionData("");
            InitializeReportForm(ReportForm);
        }

        protected override void AddNewReportForm(string title)
        {
            AMProDistanceReportDefenitionData reportForm = new AMProDistanceReportDefenitionData(title);
            // The form is added to the list before its flags are set; the list holds the same
            // object, so the flags set below show through ReportForms.
            ReportForms.Add(reportForm);

            // Titles are compared exactly and case-sensitively with ==; any other title, e.g.
            // 'short form' or 'Custom', adds a form with no preset applied.
            if (title == "Short Form")
            {
                InitializeShortReportForm(reportForm);
            }
            else if (title == "Long Form")
            {
                InitializeLongReportForm(reportForm);
            }
        }

        /// <summary>
        /// The default preset only sets flags to true and never clears any, so flags already set on
        /// the form stay set. The 'as' cast yields null for any other ReportDefenitionData subtype,
        /// and the first assignment then throws NullReferenceException, so callers must pass an
        /// AMProDistanceReportDefenitionData.
        /// </summary>
        protected override void InitializeReportForm(ReportDefenitionData reportForms)
        {
            AMProDistanceReportDefenitionData form = reportForms as AMProDistanceReportDefenitionData;

            // In Abstract, both Test State leaves, the Persian format and Report Date and Time are
            // set; Location, Christian and the other three Cases leaves are not.
            form.Abstract.Test_State.Detail = true;
            form.Abstract.Test_State.Summary = true;

            form.Abstract.Date_and_Time.Format_Type.Persian = true;
            form.Abstract.Date_and_Time.Cases.Report_Date_and_Time = true;

            form.Abstract.Test_Module = true;
            form.Abstract.Comment = true;
            form.Abstract.Tested_By = true;

            // Every Device Settings leaf is set; Other RIO Functions, Custom Report, Hardware
            // Configuration and Test Settings are left as they are.
            form.Test_Object___General_Data.Device_Settings.Substation_Bay = true;
            form.Test_Object___General_Data.Device_Settings.Device = true;

            form.Test_Object___General_Data.Device_Settings.Nominal_Value = true;
            form.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors = true;

            form.Test_Object___General_Data.Device_Settings.Limits = true;
            form.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters = true;
            form.Test_Object___General_Data.Device_Settings.Overload_Detection = true;

            form.Test_Object___Distance_Parameters.System_Settings.System_Parameters = true;
            form.Test_Object___Distance_Parameters.System_Settings.Tolerances = true;
            form.Test_Object___Distance_Parameters.System_Settings.Grounding_Factor = true;

            form.Test_Object___Distance_Parameters.Zone_Settings.Table = true;
            form.Test_Object___Distance_Parameters.Zone_Settings.Graphic = true;

            form.Linked_XRIO_References = true;

            // In Test Results, Shot Test gets Table and Impedance Plane but not Short Table or the
            // views, Check Test gets Check Lines and Impedance Plane, Search Test gets Search
            // Lines, Act Values and Impedance Plane, Final Shots gets only ZT Diagram, and DC
            // Power Graph is not set.
            form.Test_Results.Shot_Test.Table = true;
            form.Test_Results.Shot_Test.Impedance_Plane = true;

            form.Test_Results.Check_Test.Impedance_Plane = true;
            form.Test_Results.Check_Test.Tables.Check_Lines = true;

            form.Test_Results.Search_Test.Complete.Search_Lines = true;
            form.Test_Results.Search_Test.Complete.Act_Values = true;

            form.Test_Results.Search_Test.Impedance_Plane = true;

            form.Test_Results.Final_Shots.ZT_Diagram = true;
        }

        /// <summary>
        /// Minimal preset for 'Short Form': test state, test module, the shot test table and both
        /// Check Test tables. It is the only preset that sets Check_Shots, and it sets nothing
        /// under the test object sections or Date and Time.
        /// </summary>
        protected override void InitializeShortReportForm(ReportDefenitionData reportForm)
        {
            AMProDistanceReportDefenitionData form = reportForm as AMProDistanceReportDefenitionData;

            form.Abstract.Test_State.Detail = true;
            form.Abstract.Test_State.Summary = true;

            form.Abstract.Test_Module = true;

            form.Test_Results.Shot_Test.Table = true;
            form.Test_Results.Check_Test.Tables.Check_Lines = true;
            form.Test_Results.Check_Test.Tables.Check_Shots = true;
        }

        /// <summary>
        /// Sets exactly the same flags as InitializeReportForm; the two are separate code, so a
        /// change to one preset does not carry over to the other.
        /// </summary>
        protected override void InitializeLongReportForm(ReportDefenitionData reportForms)
        {
            AMProDistanceReportDefenitionData form = reportForms as AMProDistanceReportDefenitionData;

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

            form.Test_Object___Distance_Parameters.System_Settings.System_Parameters = true;
            form.Test_Object___Distance_Parameters.System_Settings.Tolerances = true;
            form.Test_Object___Distance_Parameters.System_Settings.Grounding_Factor = true;

            form.Test_Object___Distance_Parameters.Zone_Settings.Table = true;
            form.Test_Object___Distance_Parameters.Zone_Settings.Graphic = true;

            form.Linked_XRIO_References = true;

            form.Test_Results.Shot_Test.Table = true;
            form.Test_Results.Shot_Test.Impedance_Plane = true;

            form.Test_Results.Check_Test.Impedance_Plane = true;
            // Check Shots is not set here, unlike in the short preset.
            form.Test_Results.Check_Test.Tables.Check_Lines = true;

            form.Test_Results.Search_Test.Complete.Search_Lines = true;
            form.Test_Results.Search_Test.Complete.Act_Values = true;

            form.Test_Results.Search_Test.Impedance_Plane = true;

            form.Test_Results.Final_Shots.ZT_Diagram = true;
        }

        #endregion Methods
    }
}
