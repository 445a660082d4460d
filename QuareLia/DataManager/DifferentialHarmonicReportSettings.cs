/*
 * Describes how a differential harmonic test report is set up: which sections can appear, where
 * its settings files live, and which sections a new report form turns on. Constructing with a
 * report type builds a fixed, checkable section tree into ReportTree_RootNode, while cloning
 * copies through the base copy constructor. GetXml wraps the base serialization in a
 * DifferentialHarmonicReportSettings element, and LoadXml unwraps that same shape or accepts a
 * bare ReportForms element. Report forms are AMProDifferentialHarmonicReportDefenitionData objects
 * whose boolean flags follow the tree's sections. The default form, the "Short Form" and the "Long
 * Form" each get their own preset of enabled flags.
 */
using System;
using System.Xml.Linq;
using QuareLia.DataManager.DifferentialHarmonicReport;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Specializes ReportSettings by overriding the hooks for the section tree, the file location,
    /// XML wrapping and report-form creation. The shared state it writes, such as
    /// ReportTree_RootNode, ReportForm, ReportForms and ErrorWarnings, comes from the base.
    /// </summary>
    public class DifferentialHarmonicReportSettings : ReportSettings
    {
        #region Constructor

        /// <summary>
        /// Builds the section tree right after the base constructor has run, so each settings
        /// object created from a type owns its own freshly built set of TreeNode objects.
        /// </summary>
        public DifferentialHarmonicReportSettings(ReportAndSettingTypes type)
            : base(type)
        {
            ReportTree_RootNode = InitReportTree(); 
        }

        /// <summary>
        /// Copy path used by Clone. It does not call InitReportTree, so the copy's
        /// ReportTree_RootNode is whatever the base copy constructor leaves in it.
        /// </summary>
        public DifferentialHarmonicReportSettings(DifferentialHarmonicReportSettings other)
            : base(other)
        {
        }

        ~DifferentialHarmonicReportSettings()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read-only and fixed for this report kind; saved settings files take this extension from
        /// Constants.
        /// </summary>
        public override string FileExtention
        {
            get { return Constants.DifferentialHarmonicReportSettingsFileExtention; }
        }

        /// <summary>
        /// Resolved from the global settings object on every read, so the next access sees a change
        /// to the configured directory without this object being recreated.
        /// </summary>
        public override TargetDirectoryData DirectoryData
        {
            get { return Global.SWS.Settings.GeneralDirectoryData.DifferentialHarmonicReportSettingsDirectory; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the section tree bottom-up, because the TreeNode(string, TreeNode[]) constructor
        /// needs the children to exist before their parent. Leaves come first, then each group node
        /// wrapping them, up to the root returned at the end. The root has eight children in this
        /// order: Abstract, Test Object - General Data, Test Object - Differential Harmonic
        /// Parameters, Hardware Configuration, Test Object - Harmonic Settings, Linked XRIO
        /// References, Test Settings and Test Results.
        /// </summary>
        protected override System.Windows.Forms.TreeNode InitReportTree()
        {
            System.Windows.Forms.TreeNode reportTreeNode = new System.Windows.Forms.TreeNode();
            // Summary is the first leaf of the Test State group built next; the node held here
            // becomes that group's first child.
            reportTreeNode = new System.Windows.Forms.TreeNode("Summary");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Detail");
            // Test State groups Summary and Detail, and the order of the child array fixes the
            // order in which the children appear under their parent.
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Test State", new System.Windows.Forms.TreeNode[] {
            reportTreeNode,
            treeNode2});
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Persian");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Christian");
            // Format Type holds the two date-format choices, Persian and Christian; the default
            // and Long Form presets below enable Persian only.
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Format Type", new System.Windows.Forms.TreeNode[] {
            treeNode4,
            treeNode5});
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Start Date and Time");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("End Date and Time");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Time Elapsed");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Report Date and Time");
            // Cases lists the four date/time items that can be printed; of these, the presets
            // below enable only Report Date and Time.
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Cases", new System.Windows.Forms.TreeNode[] {
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10});
            // Date and Time combines the format choice with the cases, giving paths such as
            // Abstract > Date and Time > Format Type > Persian.
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Date and Time", new System.Windows.Forms.TreeNode[] {
            treeNode6,
            treeNode11});
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Location");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Test Module");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Comment");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Tested By");
            // Abstract is the first top-level section, and its six children in order are Test
            // State, Date and Time, Location, Test Module, Comment and Tested By. Location is the
            // only one of them that no preset below enables.
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Abstract", new System.Windows.Forms.TreeNode[] {
            treeNode3,
            treeNode12,
            treeNode13,
            treeNode14,
            treeNode15,
            treeNode16});
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Substation/Bay");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("Device");
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Nominal Value");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("Residual Voltage/Current Factors");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Limits");
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("Debounce/Deglitch Filters");
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("Overload Detection");
            // Device Settings has seven leaves. The default and Long Form presets enable every one
            // of them, while the Short Form enables none.
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("Device Settings", new System.Windows.Forms.TreeNode[] {
            treeNode18,
            treeNode19,
            treeNode20,
            treeNode21,
            treeNode22,
            treeNode23,
            treeNode24});
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("Other RIO Functions");
            // Test Object - General Data holds Device Settings plus the single leaf Other RIO
            // Functions, which the default and Long Form presets also enable.
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("Test Object - General Data", new System.Windows.Forms.TreeNode[] {
            treeNode25,
            treeNode26});
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("Protected Object");
            System.Windows.Forms.TreeNode treeNode29 = new System.Windows.Forms.TreeNode("CT");
            System.Windows.Forms.TreeNode treeNode30 = new System.Windows.Forms.TreeNode("Protection Device");
            System.Windows.Forms.TreeNode treeNode31 = new System.Windows.Forms.TreeNode("Characteristic");
            System.Windows.Forms.TreeNode treeNode32 = new System.Windows.Forms.TreeNode("Custom Report");
            // Test Object - Differential Harmonic Parameters groups five leaves that none of the
            // presets below switch on, so they start with whatever values the report form itself
            // gives them.
            System.Windows.Forms.TreeNode treeNode33 = new System.Windows.Forms.TreeNode("Test Object - Differential Harmonic Parameters", new System.Windows.Forms.TreeNode[] {
            treeNode28,
            treeNode29,
            treeNode30,
            treeNode31,
            treeNode32});
            System.Windows.Forms.TreeNode treeNode34 = new System.Windows.Forms.TreeNode("Test Equipment");
            System.Windows.Forms.TreeNode treeNode35 = new System.Windows.Forms.TreeNode("Hardware Check");
            System.Windows.Forms.TreeNode treeNode36 = new System.Windows.Forms.TreeNode("Analog Outputs");
            System.Windows.Forms.TreeNode treeNode37 = new System.Windows.Forms.TreeNode("Binary/Analog Inputs");
            System.Windows.Forms.TreeNode treeNode38 = new System.Windows.Forms.TreeNode("Binary Outputs");
            System.Windows.Forms.TreeNode treeNode39 = new System.Windows.Forms.TreeNode("Analog DC Input");
            // Hardware Configuration lists six equipment sections; like the parameter group above,
            // none of its leaves is set by a preset here.
            System.Windows.Forms.TreeNode treeNode40 = new System.Windows.Forms.TreeNode("Hardware Configuration", new System.Windows.Forms.TreeNode[] {
            treeNode34,
            treeNode35,
            treeNode36,
            treeNode37,
            treeNode38,
            treeNode39});
            // Test Object - Harmonic Settings and Linked XRIO References are leaves attached
            // directly to the root rather than to a group. Of the two, only Linked XRIO References
            // is enabled by the default and Long Form presets.
            System.Windows.Forms.TreeNode treeNode41 = new System.Windows.Forms.TreeNode("Test Object - Harmonic Settings");
            System.Windows.Forms.TreeNode treeNode42 = new System.Windows.Forms.TreeNode("Linked XRIO References");
            System.Windows.Forms.TreeNode treeNode43 = new System.Windows.Forms.TreeNode("Fault Inception");
            System.Windows.Forms.TreeNode treeNode44 = new System.Windows.Forms.TreeNode("Times");
            System.Windows.Forms.TreeNode treeNode45 = new System.Windows.Forms.TreeNode("Other");
            System.Windows.Forms.TreeNode treeNode46 = new System.Windows.Forms.TreeNode("Search Settings");
            System.Windows.Forms.TreeNode treeNode47 = new System.Windows.Forms.TreeNode("Auxiliary Binary Outputs");
            System.Windows.Forms.TreeNode treeNode48 = new System.Windows.Forms.TreeNode("Trigger Details");
            // Test Settings has six leaves, and the default and Long Form presets enable all of
            // them except Trigger Details.
            System.Windows.Forms.TreeNode treeNode49 = new System.Windows.Forms.TreeNode("Test Settings", new System.Windows.Forms.TreeNode[] {
            treeNode43,
            treeNode44,
            treeNode45,
            treeNode46,
            treeNode47,
            treeNode48});
            System.Windows.Forms.TreeNode treeNode50 = new System.Windows.Forms.TreeNode("Short Table");
            System.Windows.Forms.TreeNode treeNode51 = new System.Windows.Forms.TreeNode("Table");
            System.Windows.Forms.TreeNode treeNode52 = new System.Windows.Forms.TreeNode("L1-E");
            System.Windows.Forms.TreeNode treeNode53 = new System.Windows.Forms.TreeNode("L2-E");
            System.Windows.Forms.TreeNode treeNode54 = new System.Windows.Forms.TreeNode("L3-E");
            System.Windows.Forms.TreeNode treeNode55 = new System.Windows.Forms.TreeNode("L1L2L3");
            // Vector view and Signal view each get their own four phase nodes with identical
            // labels, so a label alone does not identify a node. The parent path does, e.g. Shot
            // Test > Vector view > L1-E versus Shot Test > Signal view > L1-E.
            System.Windows.Forms.TreeNode treeNode56 = new System.Windows.Forms.TreeNode("Vector view", new System.Windows.Forms.TreeNode[] {
            treeNode52,
            treeNode53,
            treeNode54,
            treeNode55});
            System.Windows.Forms.TreeNode treeNode57 = new System.Windows.Forms.TreeNode("L1-E");
            System.Windows.Forms.TreeNode treeNode58 = new System.Windows.Forms.TreeNode("L2-E");
            System.Windows.Forms.TreeNode treeNode59 = new System.Windows.Forms.TreeNode("L3-E");
            System.Windows.Forms.TreeNode treeNode60 = new System.Windows.Forms.TreeNode("L1L2L3");
            System.Windows.Forms.TreeNode treeNode61 = new System.Windows.Forms.TreeNode("Signal view", new System.Windows.Forms.TreeNode[] {
            treeNode57,
            treeNode58,
            treeNode59,
            treeNode60});
            System.Windows.Forms.TreeNode treeNode62 = new System.Windows.Forms.TreeNode("Characteristic Plane");
            // Shot Test collects five result views. The presets enable only its Table leaf, and
            // the Short Table beside it stays untouched.
            System.Windows.Forms.TreeNode treeNode63 = new System.Windows.Forms.TreeNode("Shot Test", new System.Windows.Forms.TreeNode[] {
            treeNode50,
            treeNode51,
            treeNode56,
            treeNode61,
            treeNode62});
            System.Windows.Forms.TreeNode treeNode64 = new System.Windows.Forms.TreeNode("Short Table");
            System.Windows.Forms.TreeNode treeNode65 = new System.Windows.Forms.TreeNode("Check Lines");
            System.Windows.Forms.TreeNode treeNode66 = new System.Windows.Forms.TreeNode("Check Shots");
            // Tables under Check Test holds Check Lines and Check Shots, and the Short Form preset
            // enables both.
            System.Windows.Forms.TreeNode treeNode67 = new System.Windows.Forms.TreeNode("Tables", new System.Windows.Forms.TreeNode[] {
            treeNode65,
            treeNode66});
            System.Windows.Forms.TreeNode treeNode68 = new System.Windows.Forms.TreeNode("Characteristic Plane");
            // Check Test has three children: Short Table, the Tables group and Characteristic
            // Plane. The default and Long Form presets enable its Characteristic Plane.
            System.Windows.Forms.TreeNode treeNode69 = new System.Windows.Forms.TreeNode("Check Test", new System.Windows.Forms.TreeNode[] {
            treeNode64,
            treeNode67,
            treeNode68});
            System.Windows.Forms.TreeNode treeNode70 = new System.Windows.Forms.TreeNode("Short Table");
            System.Windows.Forms.TreeNode treeNode71 = new System.Windows.Forms.TreeNode("Search Lines");
            System.Windows.Forms.TreeNode treeNode72 = new System.Windows.Forms.TreeNode("Details");
            System.Windows.Forms.TreeNode treeNode73 = new System.Windows.Forms.TreeNode("Vector view");
            System.Windows.Forms.TreeNode treeNode74 = new System.Windows.Forms.TreeNode("Signal view");
            // Search Shots nests Details, Vector view and Signal view as plain leaves, unlike the
            // same view labels under Shot Test, which carry four phase children each.
            System.Windows.Forms.TreeNode treeNode75 = new System.Windows.Forms.TreeNode("Search Shots", new System.Windows.Forms.TreeNode[] {
            treeNode72,
            treeNode73,
            treeNode74});
            System.Windows.Forms.TreeNode treeNode76 = new System.Windows.Forms.TreeNode("Nominal and Act Values");
            System.Windows.Forms.TreeNode treeNode77 = new System.Windows.Forms.TreeNode("Characteristic Plane");
            // Search Test has five children; the default and Long Form presets enable Search
            // Lines, Nominal and Act Values and Characteristic Plane.
            System.Windows.Forms.TreeNode treeNode78 = new System.Windows.Forms.TreeNode("Search Test", new System.Windows.Forms.TreeNode[] {
            treeNode70,
            treeNode71,
            treeNode75,
            treeNode76,
            treeNode77});
            System.Windows.Forms.TreeNode treeNode79 = new System.Windows.Forms.TreeNode("Cursor Data");
            System.Windows.Forms.TreeNode treeNode80 = new System.Windows.Forms.TreeNode("Signal View");
            // Final Shots is the only group whose signal leaf is spelled "Signal View" with a
            // capital V, so code that matches nodes by Text must keep that exact casing.
            System.Windows.Forms.TreeNode treeNode81 = new System.Windows.Forms.TreeNode("Final Shots", new System.Windows.Forms.TreeNode[] {
            treeNode79,
            treeNode80});
            System.Windows.Forms.TreeNode treeNode82 = new System.Windows.Forms.TreeNode("DC Power Graph");
            // Test Results is the last child of the root and holds its five result groups in the
            // order Shot Test, Check Test, Search Test, Final Shots and DC Power Graph.
            System.Windows.Forms.TreeNode treeNode83 = new System.Windows.Forms.TreeNode("Test Results", new System.Windows.Forms.TreeNode[] {
            treeNode63,
            treeNode69,
            treeNode78,
            treeNode81,
            treeNode82});
            // The root's text is the report kind name; this is the node returned and stored as
            // ReportTree_RootNode by the type constructor.
            System.Windows.Forms.TreeNode treeNode84 = new System.Windows.Forms.TreeNode("AMProDifferentialHarmonic", new System.Windows.Forms.TreeNode[] {
            treeNode17,
            treeNode27,
            treeNode33,
            treeNode40,
            treeNode41,
            treeNode42,
            treeNode49,
            treeNode83});
            // Second pass: every node gets a Name, StateImageIndex 0 and its Text again. The later
            // Text assignment wins, so a label changed only in the constructor call above is
            // overwritten here.
            reportTreeNode.Name = "Node4";
            // StateImageIndex 0 selects the first image of the tree view's state image list for
            // every node, so all sections start with the same state image.
            reportTreeNode.StateImageIndex = 0;
            reportTreeNode.Text = "Summary";
            treeNode2.Name = "Node5";
            treeNode2.StateImageIndex = 0;
            treeNode2.Text = "Detail";
            treeNode3.Name = "Node6";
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
            // Name values repeat across the tree: Node4 is also used on Summary and on several
            // later nodes, and Node0 on many. A search by Name key, such as
            // TreeNodeCollection.Find, therefore returns several nodes, so locate a node by its
            // Text path instead.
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
            treeNode28.Name = "Node0";
            treeNode28.StateImageIndex = 0;
            treeNode28.Text = "Protected Object";
            treeNode29.Name = "Node1";
            treeNode29.StateImageIndex = 0;
            treeNode29.Text = "CT";
            treeNode30.Name = "Node2";
            treeNode30.StateImageIndex = 0;
            treeNode30.Text = "Protection Device";
            treeNode31.Name = "Node3";
            treeNode31.StateImageIndex = 0;
            treeNode31.Text = "Characteristic";
            treeNode32.Name = "Node0";
            treeNode32.StateImageIndex = 0;
            treeNode32.Text = "Custom Report";
            treeNode33.Name = "Node4";
            treeNode33.StateImageIndex = 0;
            treeNode33.Text = "Test Object - Differential Harmonic Parameters";
            treeNode34.Name = "Node9";
            treeNode34.StateImageIndex = 0;
            treeNode34.Text = "Test Equipment";
            treeNode35.Name = "Node10";
            treeNode35.StateImageIndex = 0;
            treeNode35.Text = "Hardware Check";
            treeNode36.Name = "Node11";
            treeNode36.StateImageIndex = 0;
            treeNode36.Text = "Analog Outputs";
            treeNode37.Name = "Node12";
            treeNode37.StateImageIndex = 0;
            treeNode37.Text = "Binary/Analog Inputs";
            treeNode38.Name = "Node13";
            treeNode38.StateImageIndex = 0;
            treeNode38.Text = "Binary Outputs";
            treeNode39.Name = "Node14";
            treeNode39.StateImageIndex = 0;
            treeNode39.Text = "Analog DC Input";
            treeNode40.Name = "Node7";
            treeNode40.StateImageIndex = 0;
            treeNode40.Text = "Hardware Configuration";
            treeNode41.Name = "Node1";
            treeNode41.StateImageIndex = 0;
            treeNode41.Text = "Test Object - Harmonic Settings";
            treeNode42.Name = "Node7";
            treeNode42.StateImageIndex = 0;
            treeNode42.Text = "Linked XRIO References";
            treeNode43.Name = "Node10";
            treeNode43.StateImageIndex = 0;
            treeNode43.Text = "Fault Inception";
            treeNode44.Name = "Node11";
            treeNode44.StateImageIndex = 0;
            treeNode44.Text = "Times";
            treeNode45.Name = "Node12";
            treeNode45.StateImageIndex = 0;
            treeNode45.Text = "Other";
            treeNode46.Name = "Node13";
            treeNode46.StateImageIndex = 0;
            treeNode46.Text = "Search Settings";
            treeNode47.Name = "Node14";
            treeNode47.StateImageIndex = 0;
            treeNode47.Text = "Auxiliary Binary Outputs";
            treeNode48.Name = "Node8";
            treeNode48.StateImageIndex = 0;
            treeNode48.Text = "Trigger Details";
            treeNode49.Name = "Node9";
            treeNode49.StateImageIndex = 0;
            treeNode49.Text = "Test Settings";
            treeNode50.Name = "Node0";
            treeNode50.StateImageIndex = 0;
            treeNode50.Text = "Short Table";
            treeNode51.Name = "Node16";
            treeNode51.StateImageIndex = 0;
            treeNode51.Text = "Table";
            treeNode52.Name = "Node8";
            treeNode52.StateImageIndex = 0;
            treeNode52.Text = "L1-E";
            treeNode53.Name = "Node9";
            treeNode53.StateImageIndex = 0;
            treeNode53.Text = "L2-E";
            treeNode54.Name = "Node10";
            treeNode54.StateImageIndex = 0;
            treeNode54.Text = "L3-E";
            treeNode55.Name = "Node14";
            treeNode55.StateImageIndex = 0;
            treeNode55.Text = "L1L2L3";
            treeNode56.Name = "Node7";
            treeNode56.StateImageIndex = 0;
            treeNode56.Text = "Vector view";
            treeNode57.Name = "Node0";
            treeNode57.StateImageIndex = 0;
            treeNode57.Text = "L1-E";
            treeNode58.Name = "Node1";
            treeNode58.StateImageIndex = 0;
            treeNode58.Text = "L2-E";
            treeNode59.Name = "Node2";
            treeNode59.StateImageIndex = 0;
            treeNode59.Text = "L3-E";
            treeNode60.Name = "Node6";
            treeNode60.StateImageIndex = 0;
            treeNode60.Text = "L1L2L3";
            treeNode61.Name = "Node0";
            treeNode61.StateImageIndex = 0;
            treeNode61.Text = "Signal view";
            treeNode62.Name = "Node17";
            treeNode62.StateImageIndex = 0;
            treeNode62.Text = "Characteristic Plane";
            treeNode63.Name = "Node2";
            treeNode63.StateImageIndex = 0;
            treeNode63.Text = "Shot Test";
            treeNode64.Name = "Node3";
            treeNode64.StateImageIndex = 0;
            treeNode64.Text = "Short Table";
            treeNode65.Name = "Node21";
            treeNode65.StateImageIndex = 0;
            treeNode65.Text = "Check Lines";
            treeNode66.Name = "Node22";
            treeNode66.StateImageIndex = 0;
            treeNode66.Text = "Check Shots";
            treeNode67.Name = "Node19";
            treeNode67.StateImageIndex = 0;
            treeNode67.Text = "Tables";
            treeNode68.Name = "Node20";
            treeNode68.StateImageIndex = 0;
            treeNode68.Text = "Characteristic Plane";
            treeNode69.Name = "Node3";
            treeNode69.StateImageIndex = 0;
            treeNode69.Text = "Check Test";
            treeNode70.Name = "Node2";
            treeNode70.StateImageIndex = 0;
            treeNode70.Text = "Short Table";
            treeNode71.Name = "Node28";
            treeNode71.StateImageIndex = 0;
            treeNode71.Text = "Search Lines";
            treeNode72.Name = "Node0";
            treeNode72.StateImageIndex = 0;
            treeNode72.Text = "Details";
            treeNode73.Name = "Node2";
            treeNode73.StateImageIndex = 0;
            treeNode73.Text = "Vector view";
            treeNode74.Name = "Node1";
            treeNode74.StateImageIndex = 0;
            treeNode74.Text = "Signal view";
            treeNode75.Name = "Node29";
            treeNode75.StateImageIndex = 0;
            treeNode75.Text = "Search Shots";
            treeNode76.Name = "Node31";
            treeNode76.StateImageIndex = 0;
            treeNode76.Text = "Nominal and Act Values";
            treeNode77.Name = "Node27";
            treeNode77.StateImageIndex = 0;
            treeNode77.Text = "Characteristic Plane";
            treeNode78.Name = "Node4";
            treeNode78.StateImageIndex = 0;
            treeNode78.Text = "Search Test";
            treeNode79.Name = "Node35";
            treeNode79.StateImageIndex = 0;
            treeNode79.Text = "Cursor Data";
            treeNode80.Name = "Node34";
            treeNode80.StateImageIndex = 0;
            treeNode80.Text = "Signal View";
            treeNode81.Name = "Node5";
            treeNode81.StateImageIndex = 0;
            treeNode81.Text = "Final Shots";
            treeNode82.Name = "Node0";
            treeNode82.StateImageIndex = 0;
            treeNode82.Text = "DC Power Graph";
            treeNode83.Name = "Node10";
            treeNode83.StateImageIndex = 0;
            treeNode83.Text = "Test Results";
            treeNode84.Name = "Node0";
            treeNode84.StateImageIndex = 0;
            treeNode84.Text = "AMProDifferentialHarmonic";
            // Only the root is returned; every other node is reachable through the Nodes
            // collections below it.
            return treeNode84;
        }

        /// <summary>
        /// Factory used through the base type. The result is built by the type constructor, so it
        /// gets a new section tree rather than a copy of this one's.
        /// </summary>
        public override ReportSettings New(ReportAndSettingTypes type)
        {
            return new DifferentialHarmonicReportSettings(type);
        }

        /// <summary>
        /// Produces a DifferentialHarmonicReportSettings element whose only child is the base
        /// element. The base content is always requested with false, whatever forReport the caller
        /// passes. LoadXml relies on this shape by taking the wrapper's first node.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement ret = new XElement(XName.Get("DifferentialHarmonicReportSettings"));
            ret.Add(base.GetXml(false));
            return ret;
        }

        /// <summary>
        /// Accepts two shapes: the wrapper written by GetXml, whose first child node is handed to
        /// the base, or a bare ReportForms element, which is handed to the base as it is. Any other
        /// root is recorded in ErrorWarnings as a warning rather than thrown.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            string name = "DifferentialHarmonicReportSettings";
            try
            {
                //check if this is a valid xml 
                if (xElement.Name.LocalName == name || xElement.Name.LocalName == "ReportForms")
                {
                    // Example: for a DifferentialHarmonicReportSettings element wrapping X, the
                    // base receives X; for a ReportForms element, the element itself is passed
                    // through.
                    var elemetnt = xElement;
                    if(xElement.Name.LocalName == name)
                        elemetnt = (XElement)elemetnt.FirstNode;
                    base.LoadXml(elemetnt);
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
            catch
            {
                // Exceptions thrown inside the try end up here. This includes the XElement cast
                // failing when the wrapper's first node is a comment or text node. They are logged
                // with the same warning as an unrecognized root instead of propagating to the
                // caller.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Parses one report form. The object starts with an empty title and takes all its content
        /// from the element through its own LoadXml, then it is returned as the base
        /// ReportDefenitionData type.
        /// </summary>
        public override ReportDefenitionData LoadReportForm(XElement element)
        {
            AMProDifferentialHarmonicReportDefenitionData reportForm = new AMProDifferentialHarmonicReportDefenitionData("");
            reportForm.LoadXml(element);
            return reportForm;
        }

        /// <summary>
        /// Goes through the copy constructor, so the clone is a DifferentialHarmonicReportSettings
        /// rather than a plain ReportSettings.
        /// </summary>
        public override object Clone()
        {
            return new DifferentialHarmonicReportSettings(this);
        }

        /// <summary>
        /// Replaces the single ReportForm with a fresh form that has an empty title, then applies
        /// the default preset. The order matters, since InitializeReportForm writes its flags on
        /// the object just assigned.
        /// </summary>
        protected override void AddNewReportForm()
        {
            ReportForm = new AMProDifferentialHarmonicReportDefenitionData("");
            InitializeReportForm(ReportForm);
        }

        /// <summary>
        /// Applies the default preset by setting flags to true only. Flags not listed keep whatever
        /// value the form already has, and none are cleared. The assignments match
        /// InitializeLongReportForm item for item, so an edit to one preset usually belongs in the
        /// other too.
        /// </summary>
        protected override void InitializeReportForm(ReportDefenitionData reportForm)
        {
            // Precondition: reportForm must be an AMProDifferentialHarmonicReportDefenitionData.
            // The as-cast yields null for any other type, and the next assignment then throws
            // NullReferenceException.
            AMProDifferentialHarmonicReportDefenitionData df = reportForm as AMProDifferentialHarmonicReportDefenitionData;
            df.Abstract.Test_State.Detail = true;
            df.Abstract.Test_State.Summary = true;
            // Of the two date-format choices only Persian is set, and Report Date and Time is the
            // only date case turned on.
            df.Abstract.Date_and_Time.Format_Type.Persian = true;
            df.Abstract.Date_and_Time.Cases.Report_Date_and_Time = true;
            df.Abstract.Test_Module = true;
            df.Abstract.Comment = true;
            df.Abstract.Tested_By = true;
            // Property paths follow the tree labels, with spaces, '/' and '-' turned into
            // underscores. For example, Test Object - General Data > Device Settings >
            // Substation/Bay appears as Test_Object___General_Data.Device_Settings.Substation_Bay.
            df.Test_Object___General_Data.Device_Settings.Substation_Bay = true;
            df.Test_Object___General_Data.Device_Settings.Device = true;
            df.Test_Object___General_Data.Device_Settings.Nominal_Value = true;
            df.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors = true;
            df.Test_Object___General_Data.Device_Settings.Limits = true;
            df.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters = true;
            df.Test_Object___General_Data.Device_Settings.Overload_Detection = true;
            df.Linked_XRIO_References = true;
            df.Test_Settings.Fault_Inception = true;
            df.Test_Settings.Times = true;
            df.Test_Settings.Other = true;
            df.Test_Settings.Search_Settings = true;
            df.Test_Settings.Auxiliary_Binary_Outputs = true;
            df.Test_Object___General_Data.Other_RIO_Functions = true;
            // Result flags turned on: the Shot Test Table, Check Test's Characteristic Plane and
            // Check Lines, and Search Test's Search Lines, Nominal and Act Values and
            // Characteristic Plane.
            df.Test_Results.Shot_Test.Table = true;
            df.Test_Results.Check_Test.Characteristic_Plane = true;
            df.Test_Results.Check_Test.Tables.Check_Lines = true;
            df.Test_Results.Check_Test.Tables.Check_Lines = true;
            df.Test_Results.Search_Test.Search_Lines = true;
            df.Test_Results.Search_Test.Nominal_and_Act_Values = true;
            df.Test_Results.Search_Test.Characteristic_Plane = true;
        }

        /// <summary>
        /// Adds a titled form to ReportForms first and configures it afterwards. Because the list
        /// holds the same object, the flags set below still show up in the stored entry.
        /// </summary>
        protected override void AddNewReportForm(string title)
        {
            AMProDifferentialHarmonicReportDefenitionData df = new AMProDifferentialHarmonicReportDefenitionData(title);
            ReportForms.Add(df);
            #region Add New Report Form
            // Title matching is exact and case-sensitive. "Short Form" and "Long Form" get their
            // presets, while any other title, e.g. "short form", is added with no flags set here.
            if (title == "Short Form")
                InitializeShortReportForm(df);
            else if (title == "Long Form")
                InitializeLongReportForm(df);
            #endregion
        }

        /// <summary>
        /// Short Form preset, with six flags: Test State Summary and Detail, Test Module, the Shot
        /// Test Table, and both Check Test tables, Check Lines and Check Shots. Dates, device
        /// settings and test settings are left as the form has them.
        /// </summary>
        protected override void InitializeShortReportForm(ReportDefenitionData reportForm)
        {
            AMProDifferentialHarmonicReportDefenitionData df = reportForm as AMProDifferentialHarmonicReportDefenitionData;
            df.Abstract.Test_State.Summary = true;
            df.Abstract.Test_State.Detail = true;
            df.Abstract.Test_Module = true;
            df.Test_Results.Shot_Test.Table = true;
            df.Test_Results.Check_Test.Tables.Check_Lines = true;
            df.Test_Results.Check_Test.Tables.Check_Shots = true;
        }

        /// <summary>
        /// Long Form preset. It makes the same assignments as InitializeReportForm, covering the
        /// Abstract items, Device Settings, Test Settings and the Shot, Check and Search result
        /// flags.
        /// </summary>
        protected override void InitializeLongReportForm(ReportDefenitionData reportForm)
        {
            AMProDifferentialHarmonicReportDefenitionData df = reportForm as AMProDifferentialHarmonicReportDefenitionData;
            df.Abstract.Test_State.Detail = true;
            df.Abstract.Test_State.Summary = true;
            df.Abstract.Date_and_Time.Format_Type.Persian = true;
            df.Abstract.Date_and_Time.Cases.Report_Date_and_Time = true;
            df.Abstract.Test_Module = true;
            df.Abstract.Comment = true;
            df.Abstract.Tested_By = true;
            df.Test_Object___General_Data.Device_Settings.Substation_Bay = true;
            df.Test_Object___General_Data.Device_Settings.Device = true;
            df.Test_Object___General_Data.Device_Settings.Nominal_Value = true;
            df.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors = true;
            df.Test_Object___General_Data.Device_Settings.Limits = true;
            df.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters = true;
            df.Test_Object___General_Data.Device_Settings.Overload_Detection = true;
            df.Linked_XRIO_References = true;
            df.Test_Settings.Fault_Inception = true;
            df.Test_Settings.Times = true;
            df.Test_Settings.Other = true;
            df.Test_Settings.Search_Settings = true;
            df.Test_Settings.Auxiliary_Binary_Outputs = true;
            df.Test_Object___General_Data.Other_RIO_Functions = true;
            df.Test_Results.Shot_Test.Table = true;
            df.Test_Results.Check_Test.Characteristic_Plane = true;
            df.Test_Results.Check_Test.Tables.Check_Lines = true;
            df.Test_Results.Check_Test.Tables.Check_Lines = true;
            df.Test_Results.Search_Test.Search_Lines = true;
            df.Test_Results.Search_Test.Nominal_and_Act_Values = true;
            df.Test_Results.Search_Test.Characteristic_Plane = true;
        }
        #endregion
    }
}
