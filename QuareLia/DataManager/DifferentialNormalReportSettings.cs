/*
 * Holds the report settings for the differential normal test: a fixed checkbox tree of report
 * sections, XML save and load, and presets that switch on flags in an
 * AMProDifferentialNormalReportDefenitionData form. The type-taking constructor builds the tree
 * through InitReportTree and stores its root in ReportTree_RootNode. New and Clone give the base
 * class fresh or copied instances without it having to know this type. GetXml wraps the base XML
 * in one extra element, and LoadXml removes that layer before passing the rest to base.LoadXml; it
 * also accepts a bare ReportForms element. The AddNewReportForm overloads create a form and then
 * apply a preset of enabled sections.
 */
using QuareLia.DataManager.DifferentialNormalReport;
using System.Windows.Forms;
using System;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Report settings for the differential normal module; the base ReportSettings supplies the
    /// shared storage (ReportForm, ReportForms, ErrorWarnings, the tree root), and this class
    /// supplies the module-specific tree, XML element name, form type and default section choices.
    /// </summary>
    public class DifferentialNormalReportSettings : ReportSettings, Interfaces.IXmlProvider, Interfaces.IErrorWarningProvider, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Passes the type to the base and then builds a new section tree, so each instance gets
        /// its own TreeNode objects rather than sharing nodes with other settings objects.
        /// </summary>
        public DifferentialNormalReportSettings(ReportAndSettingTypes type) : base(type)
        {
            // InitReportTree has to run after the base constructor, because it sets a property
            // that the base class declares.
            ReportTree_RootNode = InitReportTree();
        }

        /// <summary>
        /// Copy constructor used by Clone; it calls only the base copy constructor and does not
        /// build a tree of its own here.
        /// </summary>
        public DifferentialNormalReportSettings(DifferentialNormalReportSettings other) : base(other)
        {

        }

        ~DifferentialNormalReportSettings() { }

        #endregion

        #region Properties

        /// <summary>
        /// File extension read from Constants, so settings files of this kind share one suffix with
        /// any other code that reads that constant.
        /// </summary>
        public override string FileExtention { get { return Constants.DifferentialNormalReportSettingsFileExtention; } }
        /// <summary>
        /// Evaluated on every access through the global settings object, so a directory change in
        /// Global.SWS.Settings is picked up without rebuilding this instance.
        /// </summary>
        public override TargetDirectoryData DirectoryData { get { return Global.SWS.Settings.GeneralDirectoryData.DifferentialNormalReportSettingsDirectory; } }

        #endregion

        /// <summary>
        /// Builds the checkbox tree of report sections, bottom up: the TreeNode(string, TreeNode[])
        /// constructor needs its children to exist already, so leaves are declared before the nodes
        /// that group them. The root is "AMProDifferentialNormal" with eight top-level sections in
        /// this order: Abstract, Test Object - General Data, Test Object - Differential Normal
        /// Parameters, Hardware Configuration, Test Object - Harmonic Settings, Linked XRIO
        /// References, Test Settings and Test Results. Changing a section's text or position here
        /// changes the tree the user sees.
        /// </summary>
        protected override TreeNode InitReportTree()
        {
            TreeNode treeNode1 = new TreeNode();
            TreeNode Node4 = new TreeNode("Summary");
            TreeNode Node5 = new TreeNode("Detail");
            // "Test State" groups the Summary and Detail leaves; both presets below switch on
            // Abstract.Test_State.Summary and Detail.
            TreeNode Node6 = new TreeNode("Test State", new TreeNode[] {
            Node4,
            Node5});
            TreeNode Node2 = new TreeNode("Persian");
            TreeNode Node3 = new TreeNode("Christian");
            // "Format Type" offers the Persian and Christian calendar leaves; the presets set only
            // Format_Type.Persian.
            TreeNode Node0 = new TreeNode("Format Type", new TreeNode[] {
            Node2,
            Node3});
            TreeNode Node4_1 = new TreeNode("Start Date and Time");
            TreeNode Node5_1 = new TreeNode("End Date and Time");
            TreeNode Node6_1 = new TreeNode("Time Elapsed");
            TreeNode Node7 = new TreeNode("Report Date and Time");
            TreeNode Node1 = new TreeNode("Cases", new TreeNode[] {
            Node4_1,
            Node5_1,
            Node6_1,
            Node7});
            // "Date and Time" nests two groups, so it is a third-level node under Abstract with
            // leaves one level deeper.
            TreeNode Node0_1 = new TreeNode("Date and Time", new TreeNode[] {
            Node0,
            Node1});
            TreeNode Node0_2 = new TreeNode("Location");
            TreeNode Node8 = new TreeNode("Test Module");
            TreeNode Node7_1 = new TreeNode("Comment");
            TreeNode Node0_3 = new TreeNode("Tested By");
            // Abstract is the first child of the root and has six children in the order given
            // here.
            TreeNode Node0_4 = new TreeNode("Abstract", new TreeNode[] {
            Node6,
            Node0_1,
            Node0_2,
            Node8,
            Node7_1,
            Node0_3});
            TreeNode Node1_1 = new TreeNode("Substation/Bay");
            TreeNode Node2_1 = new TreeNode("Device");
            TreeNode Node3_1 = new TreeNode("Nominal Value");
            TreeNode Node4_2 = new TreeNode("Residual Voltage/Current Factors");
            TreeNode Node5_2 = new TreeNode("Limits");
            TreeNode Node6_2 = new TreeNode("Debounce/Deglitch Filters");
            TreeNode Node7_2 = new TreeNode("Overload Detection");
            // The seven Device Settings leaves line up one to one with the Device_Settings flags
            // that InitializeReportForm and InitializeLongReportForm set, from Substation_Bay
            // through Overload_Detection.
            TreeNode Node11 = new TreeNode("Device Settings", new TreeNode[] {
            Node1_1,
            Node2_1,
            Node3_1,
            Node4_2,
            Node5_2,
            Node6_2,
            Node7_2});
            TreeNode Node13 = new TreeNode("Other RIO Functions");
            // In the form class, "Test Object - General Data" appears as
            // Test_Object___General_Data: each of the space, hyphen and space becomes an
            // underscore, giving three.
            TreeNode Node3_2 = new TreeNode("Test Object - General Data", new TreeNode[] {
            Node11,
            Node13});
            TreeNode Node0_5 = new TreeNode("Protected Object");
            TreeNode Node1_2 = new TreeNode("CT");
            TreeNode Node2_2 = new TreeNode("Protection Device");
            TreeNode Node0_6 = new TreeNode("LE");
            TreeNode Node1_3 = new TreeNode("LL");
            TreeNode Node2_3 = new TreeNode("All");
            // Characteristic holds three leaves (LE, LL, All) and sits fourth among the five
            // children of the differential parameters section.
            TreeNode Node3_3 = new TreeNode("Characteristic", new TreeNode[] {
            Node0_6,
            Node1_3,
            Node2_3});
            TreeNode Node0_7 = new TreeNode("Custom Report");
            TreeNode Node4_3 = new TreeNode("Test Object - Differential Normal Parameters", new TreeNode[] {
            Node0_5,
            Node1_2,
            Node2_2,
            Node3_3,
            Node0_7});
            TreeNode Node7_3 = new TreeNode("Test Equipment");
            TreeNode Node10 = new TreeNode("Hardware Check");
            TreeNode Node11_1 = new TreeNode("Analog Outputs");
            TreeNode Node12 = new TreeNode("Binary/Analog Inputs");
            TreeNode Node13_1 = new TreeNode("Binary Outputs");
            TreeNode Node14 = new TreeNode("Analog DC Input");
            // Hardware Configuration lists six leaves. Neither preset sets a flag for any of them.
            TreeNode Node7_4 = new TreeNode("Hardware Configuration", new TreeNode[] {
            Node7_3,
            Node10,
            Node11_1,
            Node12,
            Node13_1,
            Node14});
            TreeNode Node1_4 = new TreeNode("Test Object - Harmonic Settings");
            TreeNode Node7_5 = new TreeNode("Linked XRIO References");
            TreeNode Node10_1 = new TreeNode("Fault Inception");
            TreeNode Node11_2 = new TreeNode("Times");
            TreeNode Node12_1 = new TreeNode("Other");
            TreeNode Node13_2 = new TreeNode("Search Settings");
            TreeNode Node14_1 = new TreeNode("Auxiliary Binary Outputs");
            TreeNode Node0_8 = new TreeNode("Trigger Details");
            // Test Settings has six leaves. The presets set the first five (Fault_Inception to
            // Auxiliary_Binary_Outputs) but not Trigger Details.
            TreeNode Node9 = new TreeNode("Test Settings", new TreeNode[] {
            Node10_1,
            Node11_2,
            Node12_1,
            Node13_2,
            Node14_1,
            Node0_8});
            TreeNode Node0_9 = new TreeNode("Short Table");
            TreeNode Node16 = new TreeNode("Table");
            TreeNode Node1_5 = new TreeNode("L1-E");
            TreeNode Node2_4 = new TreeNode("L2-E");
            TreeNode Node3_4 = new TreeNode("L3-E");
            TreeNode Node4_4 = new TreeNode("L1L2");
            TreeNode Node5_3 = new TreeNode("L2L3");
            TreeNode Node6_3 = new TreeNode("L3L1");
            TreeNode Node7_6 = new TreeNode("L1L2L3");
            // Vector view and Signal view each list the same seven fault loops, L1-E through
            // L1L2L3. Because of this, the text of a leaf such as "L1-E" is not unique within Shot
            // Test, and only its parent tells the two apart.
            TreeNode Node0_10 = new TreeNode("Vector view", new TreeNode[] {
            Node1_5,
            Node2_4,
            Node3_4,
            Node4_4,
            Node5_3,
            Node6_3,
            Node7_6});
            TreeNode Node8_1 = new TreeNode("L1-E");
            TreeNode Node9_1 = new TreeNode("L2-E");
            TreeNode Node10_2 = new TreeNode("L3-E");
            TreeNode Node11_3 = new TreeNode("L1L2");
            TreeNode Node12_2 = new TreeNode("L2L3");
            TreeNode Node13_3 = new TreeNode("L3L1");
            TreeNode Node14_2 = new TreeNode("L1L2L3");
            TreeNode Node0_11 = new TreeNode("Signal view", new TreeNode[] {
            Node8_1,
            Node9_1,
            Node10_2,
            Node11_3,
            Node12_2,
            Node13_3,
            Node14_2});
            TreeNode Node17 = new TreeNode("Characteristic Plane");
            TreeNode Node0_12 = new TreeNode("Network");
            // Shot Test groups six children; its Table leaf is the only Shot Test entry that
            // either preset turns on.
            TreeNode Node2_5 = new TreeNode("Shot Test", new TreeNode[] {
            Node0_9,
            Node16,
            Node0_10,
            Node0_11,
            Node17,
            Node0_12});
            TreeNode Node2_6 = new TreeNode("Short Table");
            TreeNode Node21 = new TreeNode("Check Lines");
            TreeNode Node22 = new TreeNode("Check Shots");
            // Under Check Test the tables sit one level deeper, so the flags are reached through
            // Check_Test.Tables.Check_Lines and Check_Test.Tables.Check_Shots.
            TreeNode Node19 = new TreeNode("Tables", new TreeNode[] {
            Node21,
            Node22});
            TreeNode Node20 = new TreeNode("Characteristic Plane");
            TreeNode Node3_5 = new TreeNode("Check Test", new TreeNode[] {
            Node2_6,
            Node19,
            Node20});
            TreeNode Node1_6 = new TreeNode("Short Table");
            TreeNode Node28 = new TreeNode("Search Lines");
            TreeNode Node0_13 = new TreeNode("Details");
            TreeNode Node1_7 = new TreeNode("Vector view");
            TreeNode Node2_7 = new TreeNode("Signal view");
            // Search Shots is the only group here with children whose StateImageIndex is not
            // assigned below.
            TreeNode Node29 = new TreeNode("Search Shots", new TreeNode[] {
            Node0_13,
            Node1_7,
            Node2_7});
            TreeNode Node31 = new TreeNode("Nominal and Act Values");
            TreeNode Node27 = new TreeNode("Characteristic Plane");
            TreeNode Node4_5 = new TreeNode("Search Test", new TreeNode[] {
            Node1_6,
            Node28,
            Node29,
            Node31,
            Node27});
            TreeNode Node3_6 = new TreeNode("Short Table");
            TreeNode Node1_8 = new TreeNode("Table");
            TreeNode Node1_9 = new TreeNode("Signal view");
            TreeNode Node0_14 = new TreeNode("Stability Graph");
            TreeNode Node0_15 = new TreeNode("Network");
            TreeNode Node0_16 = new TreeNode("Stability Test", new TreeNode[] {
            Node3_6,
            Node1_8,
            Node1_9,
            Node0_14,
            Node0_15});
            TreeNode Node35 = new TreeNode("Cursor Data");
            TreeNode Node34 = new TreeNode("Signal View");
            TreeNode Node5_4 = new TreeNode("Final Shots", new TreeNode[] {
            Node35,
            Node34});
            TreeNode Node0_17 = new TreeNode("DC Power Graph");
            // Test Results has six children: Shot, Check, Search and Stability Test, Final Shots
            // and DC Power Graph.
            TreeNode Node10_3 = new TreeNode("Test Results", new TreeNode[] {
            Node2_5,
            Node3_5,
            Node4_5,
            Node0_16,
            Node5_4,
            Node0_17});
            // This root is the value returned. All other nodes are reachable only through it, so
            // anything added after this line must be attached to a parent already in the tree.
            TreeNode Node0_18 = new TreeNode("AMProDifferentialNormal", new TreeNode[] {
            Node0_4,
            Node3_2,
            Node4_3,
            Node7_4,
            Node1_4,
            Node7_5,
            Node9,
            Node10_3});

            // Each node gets a Name, a StateImageIndex of 0 and a Text equal to the one passed to
            // its constructor. Names repeat across the tree (for example "Node0" is used many
            // times, and "Node9" twice), so a key-based lookup such as TreeNodeCollection.Find
            // returns several matches and cannot identify a single section by itself; the text and
            // the parent path are what set sections apart.
            Node4.Name = "Node4";
            Node4.StateImageIndex = 0;
            Node4.Text = "Summary";
            Node5.Name = "Node5";
            Node5.StateImageIndex = 0;
            Node5.Text = "Detail";
            Node6.Name = "Node6";
            Node6.StateImageIndex = 0;
            Node6.Text = "Test State";
            Node2.Name = "Node2";
            Node2.StateImageIndex = 0;
            Node2.Text = "Persian";
            Node3.Name = "Node3";
            Node3.StateImageIndex = 0;
            Node3.Text = "Christian";
            Node0.Name = "Node0";
            Node0.StateImageIndex = 0;
            Node0.Text = "Format Type";
            Node4_1.Name = "Node4";
            Node4_1.StateImageIndex = 0;
            Node4_1.Text = "Start Date and Time";
            Node5_1.Name = "Node5";
            Node5_1.StateImageIndex = 0;
            Node5_1.Text = "End Date and Time";
            Node6_1.Name = "Node6";
            Node6_1.StateImageIndex = 0;
            Node6_1.Text = "Time Elapsed";
            Node7.Name = "Node7";
            Node7.StateImageIndex = 0;
            Node7.Text = "Report Date and Time";
            Node1.Name = "Node1";
            Node1.StateImageIndex = 0;
            Node1.Text = "Cases";
            Node0_1.Name = "Node0";
            Node0_1.StateImageIndex = 0;
            Node0_1.Text = "Date and Time";
            Node0_2.Name = "Node0";
            Node0_2.StateImageIndex = 0;
            Node0_2.Text = "Location";
            Node8.Name = "Node8";
            Node8.StateImageIndex = 0;
            Node8.Text = "Test Module";
            Node7_1.Name = "Node7";
            Node7_1.StateImageIndex = 0;
            Node7_1.Text = "Comment";
            Node0_3.Name = "Node0";
            Node0_3.StateImageIndex = 0;
            Node0_3.Text = "Tested By";
            Node0_4.Name = "Node0";
            Node0_4.StateImageIndex = 0;
            Node0_4.Text = "Abstract";
            Node1_1.Name = "Node1";
            Node1_1.StateImageIndex = 0;
            Node1_1.Text = "Substation/Bay";
            Node2_1.Name = "Node2";
            Node2_1.StateImageIndex = 0;
            Node2_1.Text = "Device";
            Node3_1.Name = "Node3";
            Node3_1.StateImageIndex = 0;
            Node3_1.Text = "Nominal Value";
            Node4_2.Name = "Node4";
            Node4_2.StateImageIndex = 0;
            Node4_2.Text = "Residual Voltage/Current Factors";
            Node5_2.Name = "Node5";
            Node5_2.StateImageIndex = 0;
            Node5_2.Text = "Limits";
            Node6_2.Name = "Node6";
            Node6_2.StateImageIndex = 0;
            Node6_2.Text = "Debounce/Deglitch Filters";
            Node7_2.Name = "Node7";
            Node7_2.StateImageIndex = 0;
            Node7_2.Text = "Overload Detection";
            Node11.Name = "Node11";
            Node11.StateImageIndex = 0;
            Node11.Text = "Device Settings";
            Node13.Name = "Node13";
            Node13.StateImageIndex = 0;
            Node13.Text = "Other RIO Functions";
            Node3_2.Name = "Node3";
            Node3_2.StateImageIndex = 0;
            Node3_2.Text = "Test Object - General Data";
            Node0_5.Name = "Node0";
            Node0_5.StateImageIndex = 0;
            Node0_5.Text = "Protected Object";
            Node1_2.Name = "Node1";
            Node1_2.StateImageIndex = 0;
            Node1_2.Text = "CT";
            Node2_2.Name = "Node2";
            Node2_2.StateImageIndex = 0;
            Node2_2.Text = "Protection Device";
            Node0_6.Name = "Node0";
            Node0_6.StateImageIndex = 0;
            Node0_6.Text = "LE";
            Node1_3.Name = "Node1";
            Node1_3.StateImageIndex = 0;
            Node1_3.Text = "LL";
            Node2_3.Name = "Node2";
            Node2_3.StateImageIndex = 0;
            Node2_3.Text = "All";
            Node3_3.Name = "Node3";
            Node3_3.StateImageIndex = 0;
            Node3_3.Text = "Characteristic";
            Node0_7.Name = "Node0";
            Node0_7.StateImageIndex = 0;
            Node0_7.Text = "Custom Report";
            Node4_3.Name = "Node4";
            Node4_3.StateImageIndex = 0;
            Node4_3.Text = "Test Object - Differential Normal Parameters";
            // Node7_3 is named "Node9", the same Name given to the Test Settings node further
            // down.
            Node7_3.Name = "Node9";
            Node7_3.StateImageIndex = 0;
            Node7_3.Text = "Test Equipment";
            Node10.Name = "Node10";
            Node10.StateImageIndex = 0;
            Node10.Text = "Hardware Check";
            Node11_1.Name = "Node11";
            Node11_1.StateImageIndex = 0;
            Node11_1.Text = "Analog Outputs";
            Node12.Name = "Node12";
            Node12.StateImageIndex = 0;
            Node12.Text = "Binary/Analog Inputs";
            Node13_1.Name = "Node13";
            Node13_1.StateImageIndex = 0;
            Node13_1.Text = "Binary Outputs";
            Node14.Name = "Node14";
            Node14.StateImageIndex = 0;
            Node14.Text = "Analog DC Input";
            Node7_4.Name = "Node7";
            Node7_4.StateImageIndex = 0;
            Node7_4.Text = "Hardware Configuration";
            Node1_4.Name = "Node1";
            Node1_4.StateImageIndex = 0;
            Node1_4.Text = "Test Object - Harmonic Settings";
            Node7_5.Name = "Node7";
            Node7_5.StateImageIndex = 0;
            Node7_5.Text = "Linked XRIO References";
            Node10_1.Name = "Node10";
            Node10_1.StateImageIndex = 0;
            Node10_1.Text = "Fault Inception";
            Node11_2.Name = "Node11";
            Node11_2.StateImageIndex = 0;
            Node11_2.Text = "Times";
            Node12_1.Name = "Node12";
            Node12_1.StateImageIndex = 0;
            Node12_1.Text = "Other";
            Node13_2.Name = "Node13";
            Node13_2.StateImageIndex = 0;
            Node13_2.Text = "Search Settings";
            Node14_1.Name = "Node14";
            Node14_1.StateImageIndex = 0;
            Node14_1.Text = "Auxiliary Binary Outputs";
            Node0_8.Name = "Node0";
            Node0_8.StateImageIndex = 0;
            Node0_8.Text = "Trigger Details";
            Node9.Name = "Node9";
            Node9.StateImageIndex = 0;
            Node9.Text = "Test Settings";
            Node0_9.Name = "Node0";
            Node0_9.StateImageIndex = 0;
            Node0_9.Text = "Short Table";
            Node16.Name = "Node16";
            Node16.StateImageIndex = 0;
            Node16.Text = "Table";
            Node1_5.Name = "Node1";
            Node1_5.StateImageIndex = 0;
            Node1_5.Text = "L1-E";
            Node2_4.Name = "Node2";
            Node2_4.StateImageIndex = 0;
            Node2_4.Text = "L2-E";
            Node3_4.Name = "Node3";
            Node3_4.StateImageIndex = 0;
            Node3_4.Text = "L3-E";
            Node4_4.Name = "Node4";
            Node4_4.StateImageIndex = 0;
            Node4_4.Text = "L1L2";
            Node5_3.Name = "Node5";
            Node5_3.StateImageIndex = 0;
            Node5_3.Text = "L2L3";
            Node6_3.Name = "Node6";
            Node6_3.StateImageIndex = 0;
            Node6_3.Text = "L3L1";
            Node7_6.Name = "Node7";
            Node7_6.StateImageIndex = 0;
            Node7_6.Text = "L1L2L3";
            Node0_10.Name = "Node0";
            Node0_10.StateImageIndex = 0;
            Node0_10.Text = "Vector view";
            Node8_1.Name = "Node8";
            Node8_1.StateImageIndex = 0;
            Node8_1.Text = "L1-E";
            Node9_1.Name = "Node9";
            Node9_1.StateImageIndex = 0;
            Node9_1.Text = "L2-E";
            Node10_2.Name = "Node10";
            Node10_2.StateImageIndex = 0;
            Node10_2.Text = "L3-E";
            Node11_3.Name = "Node11";
            Node11_3.StateImageIndex = 0;
            Node11_3.Text = "L1L2";
            Node12_2.Name = "Node12";
            Node12_2.StateImageIndex = 0;
            Node12_2.Text = "L2L3";
            Node13_3.Name = "Node13";
            Node13_3.StateImageIndex = 0;
            Node13_3.Text = "L3L1";
            Node14_2.Name = "Node14";
            Node14_2.StateImageIndex = 0;
            Node14_2.Text = "L1L2L3";
            Node0_11.Name = "Node0";
            Node0_11.StateImageIndex = 0;
            Node0_11.Text = "Signal view";
            Node17.Name = "Node17";
            Node17.StateImageIndex = 0;
            Node17.Text = "Characteristic Plane";
            Node0_12.Name = "Node0";
            Node0_12.StateImageIndex = 0;
            Node0_12.Text = "Network";
            Node2_5.Name = "Node2";
            Node2_5.StateImageIndex = 0;
            Node2_5.Text = "Shot Test";
            Node2_6.Name = "Node2";
            Node2_6.StateImageIndex = 0;
            Node2_6.Text = "Short Table";
            Node21.Name = "Node21";
            Node21.StateImageIndex = 0;
            Node21.Text = "Check Lines";
            Node22.Name = "Node22";
            Node22.StateImageIndex = 0;
            Node22.Text = "Check Shots";
            Node19.Name = "Node19";
            Node19.StateImageIndex = 0;
            Node19.Text = "Tables";
            Node20.Name = "Node20";
            Node20.StateImageIndex = 0;
            Node20.Text = "Characteristic Plane";
            Node3_5.Name = "Node3";
            Node3_5.StateImageIndex = 0;
            Node3_5.Text = "Check Test";
            Node1_6.Name = "Node1";
            Node1_6.StateImageIndex = 0;
            Node1_6.Text = "Short Table";
            Node28.Name = "Node28";
            Node28.StateImageIndex = 0;
            Node28.Text = "Search Lines";
            // Details, Vector view and Signal view under Search Shots get a Name and Text only.
            // Their StateImageIndex keeps the TreeNode default of -1 instead of the 0 used
            // elsewhere.
            Node0_13.Name = "Node0";
            Node0_13.Text = "Details";
            Node1_7.Name = "Node1";
            Node1_7.Text = "Vector view";
            Node2_7.Name = "Node2";
            Node2_7.Text = "Signal view";
            Node29.Name = "Node29";
            Node29.StateImageIndex = 0;
            Node29.Text = "Search Shots";
            Node31.Name = "Node31";
            Node31.StateImageIndex = 0;
            Node31.Text = "Nominal and Act Values";
            Node27.Name = "Node27";
            Node27.StateImageIndex = 0;
            Node27.Text = "Characteristic Plane";
            Node4_5.Name = "Node4";
            Node4_5.StateImageIndex = 0;
            Node4_5.Text = "Search Test";
            Node3_6.Name = "Node3";
            Node3_6.StateImageIndex = 0;
            Node3_6.Text = "Short Table";
            Node1_8.Name = "Node1";
            Node1_8.StateImageIndex = 0;
            Node1_8.Text = "Table";
            Node1_9.Name = "Node1";
            Node1_9.StateImageIndex = 0;
            Node1_9.Text = "Signal view";
            Node0_14.Name = "Node0";
            Node0_14.StateImageIndex = 0;
            Node0_14.Text = "Stability Graph";
            Node0_15.Name = "Node0";
            Node0_15.StateImageIndex = 0;
            Node0_15.Text = "Network";
            Node0_16.Name = "Node0";
            Node0_16.StateImageIndex = 0;
            Node0_16.Text = "Stability Test";
            Node35.Name = "Node35";
            Node35.StateImageIndex = 0;
            Node35.Text = "Cursor Data";
            Node34.Name = "Node34";
            Node34.StateImageIndex = 0;
            Node34.Text = "Signal View";
            Node5_4.Name = "Node5";
            Node5_4.StateImageIndex = 0;
            Node5_4.Text = "Final Shots";
            Node0_17.Name = "Node0";
            Node0_17.StateImageIndex = 0;
            Node0_17.Text = "DC Power Graph";
            Node10_3.Name = "Node10";
            Node10_3.StateImageIndex = 0;
            Node10_3.Text = "Test Results";
            Node0_18.Name = "Node0";
            Node0_18.StateImageIndex = 0;
            Node0_18.Text = "AMProDifferentialNormal";

            // Returns the finished tree; the type-taking constructor stores it in
            // ReportTree_RootNode.
            return Node0_18;
        }

        /// <summary>
        /// Factory the base class calls to get a new instance of the right concrete type; the tree
        /// is built through the type-taking constructor.
        /// </summary>
        public override ReportSettings New(ReportAndSettingTypes type)
        {
            return new DifferentialNormalReportSettings(type);
        }

        /// <summary>
        /// Wraps the base XML in one DifferentialNormalReportSettings element, so the base content
        /// becomes that element's first child. LoadXml relies on this shape when it reads the first
        /// node.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement rootElement = new XElement(XName.Get("DifferentialNormalReportSettings"));
            // base.GetXml is called with its own default argument, and the result becomes the only
            // child of the wrapper.
            rootElement.Add(base.GetXml());
            return rootElement;
        }
        /// <summary>
        /// Accepts two shapes. A DifferentialNormalReportSettings wrapper, as written by GetXml,
        /// has its first child passed to the base. A bare ReportForms element is passed to the base
        /// unchanged. Any other root name adds an "Invalid element" warning to ErrorWarnings and
        /// loads nothing. No exception leaves this method; every failure becomes a warning.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            String TopElementText = "DifferentialNormalReportSettings";

            try
            {
                // A null xElement throws on .Name here. The catch below turns that into a warning
                // with empty name and path, which is why the null checks are repeated in the
                // catch.
                if (xElement.Name.LocalName == TopElementText || xElement.Name.LocalName == "ReportForms")
                {
                    XElement localElement = xElement;
                    if (xElement.Name.LocalName == TopElementText)
                    {
                        // Only the first node of the wrapper is used. If that node is a comment or
                        // text node, the cast throws and the catch records a warning. If the
                        // wrapper has no children, null is passed to base.LoadXml.
                        localElement = (XElement)localElement.FirstNode;
                    }
                    base.LoadXml(localElement);
                }
                else
                {
                    // Warning record: the message, the expected element name, the actual local
                    // name, and the element's slash-separated path from Utilities.GetPath.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TopElementText, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Catches any exception from the unwrapping or from base.LoadXml, including a
                // failure inside the base loader, and records the same warning as a wrong root
                // name, so callers read ErrorWarnings instead of handling exceptions.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TopElementText, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Builds the module-specific form type with an empty title and lets its own LoadXml fill
        /// it in. This is how the base class gets forms of the right type when it reads XML.
        /// </summary>
        public override ReportDefenitionData LoadReportForm(XElement element)
        {
            DifferentialNormalReport.AMProDifferentialNormalReportDefenitionData reportForm = new DifferentialNormalReport.AMProDifferentialNormalReportDefenitionData("");
            reportForm.LoadXml(element);
            return reportForm;
        }

        /// <summary>
        /// Copies through the copy constructor, so the copied state is whatever the base copy
        /// constructor duplicates.
        /// </summary>
        public override object Clone()
        {
            return new DifferentialNormalReportSettings(this);
        }

        /// <summary>
        /// Creates the single ReportForm with an empty title and applies the default preset. This
        /// overload assigns ReportForm and does not add the form to ReportForms.
        /// </summary>
        protected override void AddNewReportForm()
        {
            this.ReportForm = new DifferentialNormalReport.AMProDifferentialNormalReportDefenitionData("");
            // Must come after the assignment: InitializeReportForm reads the form it is given, and
            // here that is the new ReportForm.
            InitializeReportForm(ReportForm);
        }

        /// <summary>
        /// Default preset. It casts to the AMPro form type, so passing any other
        /// ReportDefenitionData throws InvalidCastException. It switches on Abstract (both test
        /// states, Persian format, report date and time, module, comment, tester), all seven device
        /// settings, Other RIO Functions, Linked XRIO References, five test settings and the chosen
        /// result tables and planes. Flags not set here keep the form constructor's values. This
        /// list is the same as InitializeLongReportForm.
        /// </summary>
        protected override void InitializeReportForm(ReportDefenitionData reportForm)
        {
            DifferentialNormalReport.AMProDifferentialNormalReportDefenitionData thisReportForm = (DifferentialNormalReport.AMProDifferentialNormalReportDefenitionData)reportForm;
            thisReportForm.Abstract.Test_State.Detail = true;
            thisReportForm.Abstract.Test_State.Summary = true;
            thisReportForm.Abstract.Date_and_Time.Format_Type.Persian = true;
            thisReportForm.Abstract.Date_and_Time.Cases.Report_Date_and_Time = true;
            thisReportForm.Abstract.Test_Module = true;
            thisReportForm.Abstract.Comment = true;
            thisReportForm.Abstract.Tested_By = true;
            thisReportForm.Test_Object___General_Data.Device_Settings.Substation_Bay = true;
            thisReportForm.Test_Object___General_Data.Device_Settings.Device = true;
            thisReportForm.Test_Object___General_Data.Device_Settings.Nominal_Value = true;
            thisReportForm.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors = true;
            thisReportForm.Test_Object___General_Data.Device_Settings.Limits = true;
            thisReportForm.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters = true;
            thisReportForm.Test_Object___General_Data.Device_Settings.Overload_Detection = true;
            thisReportForm.Linked_XRIO_References = true;
            thisReportForm.Test_Settings.Fault_Inception = true;
            thisReportForm.Test_Settings.Times = true;
            thisReportForm.Test_Settings.Other = true;
            thisReportForm.Test_Settings.Search_Settings = true;
            thisReportForm.Test_Settings.Auxiliary_Binary_Outputs = true;
            thisReportForm.Test_Object___General_Data.Other_RIO_Functions = true;
            thisReportForm.Test_Results.Shot_Test.Table = true;
            thisReportForm.Test_Results.Check_Test.Characteristic_Plane = true;
            thisReportForm.Test_Results.Check_Test.Tables.Check_Lines = true;
            thisReportForm.Test_Results.Check_Test.Tables.Check_Lines = true;
            thisReportForm.Test_Results.Search_Test.Search_Lines = true;
            thisReportForm.Test_Results.Search_Test.Nominal_and_Act_Values = true;
            thisReportForm.Test_Results.Search_Test.Characteristic_Plane = true;
        }

        /// <summary>
        /// Creates a titled form and adds it to ReportForms before applying a preset, so the form
        /// is in the list even if a preset is not matched.
        /// </summary>
        protected override void AddNewReportForm(String title)
        {
            DifferentialNormalReport.AMProDifferentialNormalReportDefenitionData newForm = new DifferentialNormalReport.AMProDifferentialNormalReportDefenitionData(title);
            this.ReportForms.Add(newForm);

            // The title chooses the preset by exact, case-sensitive match. For example, "Short
            // Form" gets six flags and "Long Form" gets the full set, while any other title, such
            // as "short form", is added with only the constructor defaults.
            switch (title)
            {
                case "Short Form":
                    InitializeShortReportForm(newForm);
                    break;
                case "Long Form":
                    InitializeLongReportForm(newForm);
                    break;
            }
        }

        /// <summary>
        /// Minimal preset that switches on six flags: both test states, the test module, the Shot
        /// Test table, and the Check Lines and Check Shots tables. Everything else stays as the
        /// form constructor left it.
        /// </summary>
        protected override void InitializeShortReportForm(ReportDefenitionData reportForm)
        {
            DifferentialNormalReport.AMProDifferentialNormalReportDefenitionData nReportForm = (DifferentialNormalReport.AMProDifferentialNormalReportDefenitionData)reportForm;
            nReportForm.Abstract.Test_State.Summary = true;
            nReportForm.Abstract.Test_State.Detail = true;
            nReportForm.Abstract.Test_Module = true;
            nReportForm.Test_Results.Shot_Test.Table = true;
            nReportForm.Test_Results.Check_Test.Tables.Check_Lines = true;
            nReportForm.Test_Results.Check_Test.Tables.Check_Shots = true;
        }

        /// <summary>
        /// Full preset, the same flag list as InitializeReportForm, used when a form titled "Long
        /// Form" is added. A change to one of these lists is not carried over to the other.
        /// </summary>
        protected override void InitializeLongReportForm(ReportDefenitionData reportForm)
        {
            DifferentialNormalReport.AMProDifferentialNormalReportDefenitionData nReportForm = (DifferentialNormalReport.AMProDifferentialNormalReportDefenitionData)reportForm;

            nReportForm.Abstract.Test_State.Detail = true;
            nReportForm.Abstract.Test_State.Summary = true;
            nReportForm.Abstract.Date_and_Time.Format_Type.Persian = true;
            nReportForm.Abstract.Date_and_Time.Cases.Report_Date_and_Time = true;
            nReportForm.Abstract.Test_Module = true;
            nReportForm.Abstract.Comment = true;
            nReportForm.Abstract.Tested_By = true;
            nReportForm.Test_Object___General_Data.Device_Settings.Substation_Bay = true;
            nReportForm.Test_Object___General_Data.Device_Settings.Device = true;
            nReportForm.Test_Object___General_Data.Device_Settings.Nominal_Value = true;
            nReportForm.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors = true;
            nReportForm.Test_Object___General_Data.Device_Settings.Limits = true;
            nReportForm.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters = true;
            nReportForm.Test_Object___General_Data.Device_Settings.Overload_Detection = true;
            nReportForm.Linked_XRIO_References = true;
            nReportForm.Test_Settings.Fault_Inception = true;
            nReportForm.Test_Settings.Times = true;
            nReportForm.Test_Settings.Other = true;
            nReportForm.Test_Settings.Search_Settings = true;
            nReportForm.Test_Settings.Auxiliary_Binary_Outputs = true;
            nReportForm.Test_Object___General_Data.Other_RIO_Functions = true;
            nReportForm.Test_Results.Shot_Test.Table = true;
            nReportForm.Test_Results.Check_Test.Characteristic_Plane = true;
            nReportForm.Test_Results.Check_Test.Tables.Check_Lines = true;
            nReportForm.Test_Results.Check_Test.Tables.Check_Lines = true;
            nReportForm.Test_Results.Search_Test.Search_Lines = true;
            nReportForm.Test_Results.Search_Test.Nominal_and_Act_Values = true;
            nReportForm.Test_Results.Search_Test.Characteristic_Plane = true;
        }
    }
}
