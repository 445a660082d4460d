/*
 * Defines the report settings for a synchronizer test module. It builds a fixed tree of report
 * sections, names the file extension and the directory used to store these settings, and converts
 * them to and from XML by wrapping and unwrapping the base ReportSettings XML in a
 * SynchronizerReportSettings element. It also creates AMProSynchronizerReportDefenitionData report
 * forms and presets some of their Abstract flags. The class declares no fields of its own: the
 * root node, the report forms and the ErrorWarnings list are inherited. Loading faults are added
 * to ErrorWarnings as warnings and are never thrown to the caller.
 */
using System;
using Xml = System.Xml.Linq;
using System.Windows.Forms;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Overrides the type-specific hooks of ReportSettings. These are the tree layout, the storage
    /// location, the XML wrapper and the factory methods for report forms. All instance state lives
    /// in the base class, so copying and serialising depend on how ReportSettings handles its own
    /// members.
    /// </summary>
    public class SynchronizerReportSettings : ReportSettings, IXmlProvider, IErrorWarningProvider, IDisposable
    {

        ///<summary>
        /// constructor with type as input argument that identify the the data type.
        ///</summary>
        public SynchronizerReportSettings(ReportAndSettingTypes type)
            : base(type) 
        {
            // Each instance built from a type gets a new set of node objects rather than a shared
            // one. In WinForms a TreeNode can have only one parent, so one node set could not be
            // placed under two trees at once.
            ReportTree_RootNode = InitReportTree();
        }

        //copy constructor
        public SynchronizerReportSettings(SynchronizerReportSettings other)
            :base(other)
        {
        }
        ~SynchronizerReportSettings()
        {
        }
        /// <summary>
        /// Returns a shared constant, so every instance reports the same extension no matter which
        /// ReportAndSettingTypes value it was built with.
        /// </summary>
        public override string FileExtention
        {
            get
            {
                return Constants.SynchronizerReportSettingsFileExtention ;
            }
        }
        public override TargetDirectoryData DirectoryData
        {
            get
            {
                // Reads the global settings object on every access rather than storing it. A
                // change to the general directory configuration is picked up at once, but
                // Global.SWS and its Settings must already exist when this property is read.
                return Global.SWS.Settings.GeneralDirectoryData.SynchronizerReportSettingsDirectory;
            }
        }

        /// <summary>
        /// Builds the tree from the bottom up. Each node is created before its parent, because the
        /// TreeNode(string, TreeNode[]) constructor attaches the given children when the parent is
        /// made. The order of each child array sets the order in which siblings are shown.
        /// </summary>
        protected override TreeNode InitReportTree()
        {
            TreeNode ReportTreeNode1 = new TreeNode();
            TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Summary");
            TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Detail");
            // "Test State" is the first group, with Summary and Detail as its leaves. It then
            // becomes the first child of Abstract.
            TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Test State", new TreeNode[] {treeNode9, treeNode10});
            TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Date and Time");
            TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Location");
            TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Test Module");
            TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Comment");
            TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Tested By");
            // Abstract has six children: the Test State group followed by five leaves. Its
            // position in the root's array makes it the first top-level section.
            TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Abstract", new TreeNode[] { treeNode11, treeNode12, treeNode13, treeNode14, treeNode15, treeNode16});
            TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Substation/Bay");
            TreeNode treeNode19 = new System.Windows.Forms.TreeNode("Device");
            TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Nominal Value");
            TreeNode treeNode21 = new System.Windows.Forms.TreeNode("Residual Voltage/Current Factors");
            TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Limits");
            TreeNode treeNode23 = new System.Windows.Forms.TreeNode("Debounce/Deglitch Filters");
            TreeNode treeNode24 = new System.Windows.Forms.TreeNode("Overload Detection");
            // Device Settings takes the seven leaves from Substation/Bay to Overload Detection, in
            // that order.
            TreeNode treeNode25 = new System.Windows.Forms.TreeNode("Device Settings", new TreeNode[] {
            treeNode18,
            treeNode19,
            treeNode20,
            treeNode21,
            treeNode22,
            treeNode23,
            treeNode24});
            TreeNode treeNode26 = new System.Windows.Forms.TreeNode("Other RIO Functions");
            // "Test Object - General Data" nests the Device Settings group above the single leaf
            // "Other RIO Functions". That makes it three levels deep below the root.
            TreeNode treeNode27 = new System.Windows.Forms.TreeNode("Test Object - General Data", new TreeNode[] {
            treeNode25,
            treeNode26});
            TreeNode treeNode28 = new System.Windows.Forms.TreeNode("System Parameters");
            TreeNode treeNode29 = new System.Windows.Forms.TreeNode("Tolerances");
            TreeNode treeNode30 = new System.Windows.Forms.TreeNode("Grounding Factor");
            TreeNode treeNode31 = new System.Windows.Forms.TreeNode("System Settings", new TreeNode[] {
            treeNode28,
            treeNode29,
            treeNode30});
            TreeNode treeNode32 = new System.Windows.Forms.TreeNode("Table");
            TreeNode treeNode33 = new System.Windows.Forms.TreeNode("Graphic");
            TreeNode treeNode34 = new System.Windows.Forms.TreeNode("Zone Settings", new TreeNode[] {
            treeNode32,
            treeNode33});
            TreeNode treeNode35 = new System.Windows.Forms.TreeNode("Custom Report");
            // The synchronizer parameters section gathers two groups and one leaf: System Settings
            // (three leaves), Zone Settings (Table and Graphic) and Custom Report.
            TreeNode treeNode36 = new System.Windows.Forms.TreeNode("Test Object - Synchronizer Parameters", new TreeNode[] {
            treeNode31,
            treeNode34,
            treeNode35});
            TreeNode treeNode37 = new System.Windows.Forms.TreeNode("Test Equipment");
            TreeNode treeNode38 = new System.Windows.Forms.TreeNode("Hardware Check");
            TreeNode treeNode39 = new System.Windows.Forms.TreeNode("Analog Outputs");
            TreeNode treeNode40 = new System.Windows.Forms.TreeNode("Binary/Analog Inputs");
            TreeNode treeNode41 = new System.Windows.Forms.TreeNode("Binary Outputs");
            TreeNode treeNode42 = new System.Windows.Forms.TreeNode("Analog DC Input");
            // Hardware Configuration holds six leaves, from Test Equipment to Analog DC Input.
            TreeNode treeNode43 = new System.Windows.Forms.TreeNode("Hardware Configuration", new TreeNode[] {
            treeNode37,
            treeNode38,
            treeNode39,
            treeNode40,
            treeNode41,
            treeNode42});
            // "Linked XRIO References" has no children and is added straight under the root as the
            // fifth top-level section.
            TreeNode treeNode44 = new System.Windows.Forms.TreeNode("Linked XRIO References");
            TreeNode treeNode45 = new System.Windows.Forms.TreeNode("Test model");
            TreeNode treeNode46 = new System.Windows.Forms.TreeNode("Fault Inception");
            TreeNode treeNode47 = new System.Windows.Forms.TreeNode("Times");
            TreeNode treeNode48 = new System.Windows.Forms.TreeNode("Other");
            TreeNode treeNode49 = new System.Windows.Forms.TreeNode("Search Settings");
            TreeNode treeNode50 = new System.Windows.Forms.TreeNode("Auxiliary Binary Outputs");
            // Test Settings holds six leaves, from "Test model" to "Auxiliary Binary Outputs".
            TreeNode treeNode51 = new System.Windows.Forms.TreeNode("Test Settings", new TreeNode[] {
            treeNode45,
            treeNode46,
            treeNode47,
            treeNode48,
            treeNode49,
            treeNode50});
            TreeNode treeNode52 = new System.Windows.Forms.TreeNode("Table");
            TreeNode treeNode53 = new System.Windows.Forms.TreeNode("Signal view");
            TreeNode treeNode54 = new System.Windows.Forms.TreeNode("Impedance Plane");
            // Shot Test is the first group under Test Results and holds Table, Signal view and
            // Impedance Plane.
            TreeNode treeNode55 = new System.Windows.Forms.TreeNode("Shot Test", new TreeNode[] {
            treeNode52,
            treeNode53,
            treeNode54});
            TreeNode treeNode56 = new System.Windows.Forms.TreeNode("Check Lines");
            TreeNode treeNode57 = new System.Windows.Forms.TreeNode("Check Shots");
            TreeNode treeNode58 = new System.Windows.Forms.TreeNode("Tables", new TreeNode[] {
            treeNode56,
            treeNode57});
            TreeNode treeNode59 = new System.Windows.Forms.TreeNode("Impedance Plane");
            // Check Test nests a Tables group (Check Lines, Check Shots) before its own Impedance
            // Plane leaf. The path root > Test Results > Check Test > Tables > Check Lines is five
            // levels deep, the deepest in this tree.
            TreeNode treeNode60 = new System.Windows.Forms.TreeNode("Check Test", new TreeNode[] {
            treeNode58,
            treeNode59});
            TreeNode treeNode61 = new System.Windows.Forms.TreeNode("Search Lines");
            TreeNode treeNode62 = new System.Windows.Forms.TreeNode("Search Shots");
            TreeNode treeNode63 = new System.Windows.Forms.TreeNode("Search Min Max Operation");
            TreeNode treeNode64 = new System.Windows.Forms.TreeNode("Zone Data");
            TreeNode treeNode65 = new System.Windows.Forms.TreeNode("Nominal Values");
            TreeNode treeNode66 = new System.Windows.Forms.TreeNode("Act Values");
            // Complete takes six leaves for the search test, from Search Lines to Act Values.
            // Together with Summary and Impedance Plane it forms Search Test.
            TreeNode treeNode67 = new System.Windows.Forms.TreeNode("Complete", new TreeNode[] {
            treeNode61,
            treeNode62,
            treeNode63,
            treeNode64,
            treeNode65,
            treeNode66});
            TreeNode treeNode68 = new System.Windows.Forms.TreeNode("Summary");
            TreeNode treeNode69 = new System.Windows.Forms.TreeNode("Impedance Plane");
            TreeNode treeNode70 = new System.Windows.Forms.TreeNode("Search Test", new TreeNode[] {
            treeNode67,
            treeNode68,
            treeNode69});
            TreeNode treeNode71 = new System.Windows.Forms.TreeNode("Cursor Data");
            TreeNode treeNode72 = new System.Windows.Forms.TreeNode("Signal View");
            TreeNode treeNode73 = new System.Windows.Forms.TreeNode("ZT Diagram");
            // Final Shots groups Cursor Data, Signal View and ZT Diagram.
            TreeNode treeNode74 = new System.Windows.Forms.TreeNode("Final Shots", new TreeNode[] {
            treeNode71,
            treeNode72,
            treeNode73});
            // Test Results combines the four result groups in this order: Shot Test, Check Test,
            // Search Test, Final Shots.
            TreeNode treeNode75 = new System.Windows.Forms.TreeNode("Test Results", new TreeNode[] {
            treeNode55,
            treeNode60,
            treeNode70,
            treeNode74});
            // The root has seven top-level sections: Abstract, General Data, Synchronizer
            // Parameters, Hardware Configuration, Linked XRIO References, Test Settings and Test
            // Results.
            TreeNode treeNode76 = new System.Windows.Forms.TreeNode("AMProSynchronizer", new TreeNode[] {
            treeNode17,
            treeNode27,
            treeNode36,
            treeNode43,
            treeNode44,
            treeNode51,
            treeNode75});
            // 
            // treeNode9
            // 
            treeNode9.Name = "Node0";
            // Every node gets state image index 0, so a tree view with a StateImageList shows that
            // list's first image beside each node at first.
            treeNode9.StateImageIndex = 0;
            // This sets the same text the constructor already gave the node. A caption edited only
            // in the constructor call is overwritten here, so both places must change together.
            treeNode9.Text = "Summary";
            // 
            // treeNode10
            // 
            treeNode10.Name = "Node1";
            // Name values are not unique in this tree; for example "Node0", "Node1" and "Node7"
            // each occur on several nodes. A lookup by key through Nodes.Find or the Nodes name
            // indexer can therefore match the wrong node or several nodes. Use the Text and the
            // position under the parent instead.
            treeNode10.StateImageIndex = 0;
            treeNode10.Text = "Detail";
            // 
            // treeNode11
            // 
            treeNode11.Name = "Node46";
            treeNode11.StateImageIndex = 0;
            treeNode11.Text = "Test State";
            // 
            // treeNode12
            // 
            treeNode12.Name = "Node0";
            treeNode12.StateImageIndex = 0;
            treeNode12.Text = "Date and Time";
            // 
            // treeNode13
            // 
            treeNode13.Name = "Node0";
            treeNode13.StateImageIndex = 0;
            treeNode13.Text = "Location";
            // 
            // treeNode14
            // 
            treeNode14.Name = "Node8";
            treeNode14.StateImageIndex = 0;
            treeNode14.Text = "Test Module";
            // 
            // treeNode15
            // 
            treeNode15.Name = "Node7";
            treeNode15.StateImageIndex = 0;
            treeNode15.Text = "Comment";
            // 
            // treeNode16
            // 
            treeNode16.Name = "Node0";
            treeNode16.StateImageIndex = 0;
            treeNode16.Text = "Tested By";
            // 
            // treeNode17
            // 
            treeNode17.Name = "Node0";
            // Abstract is named "Node0", the same as its children Date and Time, Location and
            // Tested By. A search by name that includes child nodes would return all of them
            // together.
            treeNode17.StateImageIndex = 0;
            treeNode17.Text = "Abstract";
            // 
            // treeNode18
            // 
            treeNode18.Name = "Node1";
            treeNode18.StateImageIndex = 0;
            treeNode18.Text = "Substation/Bay";
            // 
            // treeNode19
            // 
            treeNode19.Name = "Node2";
            treeNode19.StateImageIndex = 0;
            treeNode19.Text = "Device";
            // 
            // treeNode20
            // 
            treeNode20.Name = "Node3";
            treeNode20.StateImageIndex = 0;
            treeNode20.Text = "Nominal Value";
            // 
            // treeNode21
            // 
            treeNode21.Name = "Node4";
            treeNode21.StateImageIndex = 0;
            treeNode21.Text = "Residual Voltage/Current Factors";
            // 
            // treeNode22
            // 
            treeNode22.Name = "Node5";
            treeNode22.StateImageIndex = 0;
            treeNode22.Text = "Limits";
            // 
            // treeNode23
            // 
            treeNode23.Name = "Node6";
            treeNode23.StateImageIndex = 0;
            treeNode23.Text = "Debounce/Deglitch Filters";
            // 
            // treeNode24
            // 
            treeNode24.Name = "Node7";
            treeNode24.StateImageIndex = 0;
            treeNode24.Text = "Overload Detection";
            // 
            // treeNode25
            // 
            treeNode25.Name = "Node11";
            treeNode25.StateImageIndex = 0;
            treeNode25.Text = "Device Settings";
            // 
            // treeNode26
            // 
            treeNode26.Name = "Node13";
            treeNode26.StateImageIndex = 0;
            treeNode26.Text = "Other RIO Functions";
            // 
            // treeNode27
            // 
            treeNode27.Name = "Node3";
            treeNode27.StateImageIndex = 0;
            treeNode27.Text = "Test Object - General Data";
            // 
            // treeNode28
            // 
            treeNode28.Name = "Node17";
            treeNode28.StateImageIndex = 0;
            treeNode28.Text = "System Parameters";
            // 
            // treeNode29
            // 
            treeNode29.Name = "Node18";
            treeNode29.StateImageIndex = 0;
            treeNode29.Text = "Tolerances";
            // 
            // treeNode30
            // 
            treeNode30.Name = "Node19";
            treeNode30.StateImageIndex = 0;
            treeNode30.Text = "Grounding Factor";
            // 
            // treeNode31
            // 
            treeNode31.Name = "Node15";
            treeNode31.StateImageIndex = 0;
            treeNode31.Text = "System Settings";
            // 
            // treeNode32
            // 
            treeNode32.Name = "Node21";
            treeNode32.StateImageIndex = 0;
            treeNode32.Text = "Table";
            // 
            // treeNode33
            // 
            treeNode33.Name = "Node22";
            treeNode33.StateImageIndex = 0;
            treeNode33.Text = "Graphic";
            // 
            // treeNode34
            // 
            treeNode34.Name = "Node16";
            treeNode34.StateImageIndex = 0;
            treeNode34.Text = "Zone Settings";
            // 
            // treeNode35
            // 
            treeNode35.Name = "Node0";
            treeNode35.StateImageIndex = 0;
            // Custom Report is a leaf directly under the synchronizer parameters node, beside the
            // two settings groups.
            treeNode35.Text = "Custom Report";
            // 
            // treeNode36
            // 
            treeNode36.Name = "Node4";
            treeNode36.StateImageIndex = 0;
            treeNode36.Text = "Test Object - Synchronizer Parameters";
            // 
            // treeNode37
            // 
            treeNode37.Name = "Node24";
            treeNode37.StateImageIndex = 0;
            treeNode37.Text = "Test Equipment";
            // 
            // treeNode38
            // 
            treeNode38.Name = "Node25";
            treeNode38.StateImageIndex = 0;
            treeNode38.Text = "Hardware Check";
            // 
            // treeNode39
            // 
            treeNode39.Name = "Node26";
            treeNode39.StateImageIndex = 0;
            treeNode39.Text = "Analog Outputs";
            // 
            // treeNode40
            // 
            treeNode40.Name = "Node27";
            treeNode40.StateImageIndex = 0;
            treeNode40.Text = "Binary/Analog Inputs";
            // 
            // treeNode41
            // 
            treeNode41.Name = "Node28";
            treeNode41.StateImageIndex = 0;
            treeNode41.Text = "Binary Outputs";
            // 
            // treeNode42
            // 
            treeNode42.Name = "Node29";
            treeNode42.StateImageIndex = 0;
            treeNode42.Text = "Analog DC Input";
            // 
            // treeNode43
            // 
            treeNode43.Name = "Node5";
            treeNode43.StateImageIndex = 0;
            treeNode43.Text = "Hardware Configuration";
            // 
            // treeNode44
            // 
            treeNode44.Name = "Node6";
            treeNode44.StateImageIndex = 0;
            // This is the only top-level section without child nodes.
            treeNode44.Text = "Linked XRIO References";
            // 
            // treeNode45
            // 
            treeNode45.Name = "Node35";
            treeNode45.StateImageIndex = 0;
            treeNode45.Text = "Test model";
            // 
            // treeNode46
            // 
            treeNode46.Name = "Node36";
            treeNode46.StateImageIndex = 0;
            treeNode46.Text = "Fault Inception";
            // 
            // treeNode47
            // 
            treeNode47.Name = "Node37";
            treeNode47.StateImageIndex = 0;
            treeNode47.Text = "Times";
            // 
            // treeNode48
            // 
            treeNode48.Name = "Node38";
            treeNode48.StateImageIndex = 0;
            treeNode48.Text = "Other";
            // 
            // treeNode49
            // 
            treeNode49.Name = "Node41";
            treeNode49.StateImageIndex = 0;
            treeNode49.Text = "Search Settings";
            // 
            // treeNode50
            // 
            treeNode50.Name = "Node1";
            treeNode50.StateImageIndex = 0;
            treeNode50.Text = "Auxiliary Binary Outputs";
            // 
            // treeNode51
            // 
            treeNode51.Name = "Node9";
            treeNode51.StateImageIndex = 0;
            treeNode51.Text = "Test Settings";
            // 
            // treeNode52
            // 
            treeNode52.Name = "Node49";
            treeNode52.StateImageIndex = 0;
            treeNode52.Text = "Table";
            // 
            // treeNode53
            // 
            treeNode53.Name = "Node0";
            treeNode53.StateImageIndex = 0;
            // The text here is "Signal view" with a lower-case v, while the node under Final Shots
            // reads "Signal View". Exact, case-sensitive string comparisons on Text will not treat
            // the two as equal.
            treeNode53.Text = "Signal view";
            // 
            // treeNode54
            // 
            treeNode54.Name = "Node50";
            treeNode54.StateImageIndex = 0;
            treeNode54.Text = "Impedance Plane";
            // 
            // treeNode55
            // 
            treeNode55.Name = "Node42";
            treeNode55.StateImageIndex = 0;
            treeNode55.Text = "Shot Test";
            // 
            // treeNode56
            // 
            treeNode56.Name = "Node6";
            treeNode56.StateImageIndex = 0;
            treeNode56.Text = "Check Lines";
            // 
            // treeNode57
            // 
            treeNode57.Name = "Node7";
            treeNode57.StateImageIndex = 0;
            treeNode57.Text = "Check Shots";
            // 
            // treeNode58
            // 
            treeNode58.Name = "Node4";
            treeNode58.StateImageIndex = 0;
            treeNode58.Text = "Tables";
            // 
            // treeNode59
            // 
            treeNode59.Name = "Node5";
            treeNode59.StateImageIndex = 0;
            // "Impedance Plane" is used as text for three nodes, under Shot Test, Check Test and
            // Search Test. Only the parent tells them apart.
            treeNode59.Text = "Impedance Plane";
            // 
            // treeNode60
            // 
            treeNode60.Name = "Node2";
            treeNode60.StateImageIndex = 0;
            treeNode60.Text = "Check Test";
            // 
            // treeNode61
            // 
            treeNode61.Name = "Node12";
            treeNode61.StateImageIndex = 0;
            treeNode61.Text = "Search Lines";
            // 
            // treeNode62
            // 
            treeNode62.Name = "Node13";
            treeNode62.StateImageIndex = 0;
            treeNode62.Text = "Search Shots";
            // 
            // treeNode63
            // 
            treeNode63.Name = "Node0";
            treeNode63.StateImageIndex = 0;
            treeNode63.Text = "Search Min Max Operation";
            // 
            // treeNode64
            // 
            treeNode64.Name = "Node14";
            treeNode64.StateImageIndex = 0;
            treeNode64.Text = "Zone Data";
            // 
            // treeNode65
            // 
            treeNode65.Name = "Node15";
            treeNode65.StateImageIndex = 0;
            treeNode65.Text = "Nominal Values";
            // 
            // treeNode66
            // 
            treeNode66.Name = "Node16";
            treeNode66.StateImageIndex = 0;
            treeNode66.Text = "Act Values";
            // 
            // treeNode67
            // 
            treeNode67.Name = "Node1";
            treeNode67.StateImageIndex = 0;
            treeNode67.Text = "Complete";
            // 
            // treeNode68
            // 
            treeNode68.Name = "Node0";
            treeNode68.StateImageIndex = 0;
            // "Summary" is also used twice, here under Search Test and earlier under Test State.
            // "Table" appears twice in the same way, under Zone Settings and Shot Test.
            treeNode68.Text = "Summary";
            // 
            // treeNode69
            // 
            treeNode69.Name = "Node11";
            treeNode69.StateImageIndex = 0;
            treeNode69.Text = "Impedance Plane";
            // 
            // treeNode70
            // 
            treeNode70.Name = "Node8";
            treeNode70.StateImageIndex = 0;
            treeNode70.Text = "Search Test";
            // 
            // treeNode71
            // 
            treeNode71.Name = "Node64";
            treeNode71.StateImageIndex = 0;
            treeNode71.Text = "Cursor Data";
            // 
            // treeNode72
            // 
            treeNode72.Name = "Node63";
            treeNode72.StateImageIndex = 0;
            treeNode72.Text = "Signal View";
            // 
            // treeNode73
            // 
            treeNode73.Name = "Node65";
            treeNode73.StateImageIndex = 0;
            treeNode73.Text = "ZT Diagram";
            // 
            // treeNode74
            // 
            treeNode74.Name = "Node45";
            treeNode74.StateImageIndex = 0;
            treeNode74.Text = "Final Shots";
            // 
            // treeNode75
            // 
            treeNode75.Name = "Node10";
            treeNode75.StateImageIndex = 0;
            treeNode75.Text = "Test Results";
            // 
            // treeNode76
            // 
            treeNode76.Name = "Node0";
            treeNode76.StateImageIndex = 0;
            treeNode76.Text = "AMProSynchronizer";

            // Only the root is returned. Every other node is reached through its Nodes collection,
            // so the local variables go out of scope without loss.
            return treeNode76;
        }
        public  override ReportSettings New(ReportAndSettingTypes type)
        {
            // Creates a new instance for the given type, with its own new tree, and copies nothing
            // from the current instance. Clone is the method that copies.
            return new SynchronizerReportSettings(type); 
        }

        /// <summary>
        /// Produces a SynchronizerReportSettings element whose only child is the base class XML, so
        /// the result looks like &lt;SynchronizerReportSettings&gt;&lt;base
        /// element/&gt;&lt;/SynchronizerReportSettings&gt;. The forReport argument is not passed
        /// on; the base content is always produced with false.
        /// </summary>
        public override Xml.XElement GetXml(bool forReport = false)
        {
            Xml.XElement element = new Xml.XElement(Xml.XName.Get("SynchronizerReportSettings"));
            element.Add(base.GetXml(false));                
            return element;
        }
        public override void LoadXml(Xml.XElement xElement)
        {
            string name = "SynchronizerReportSettings";
            try
            {
                // Accepts either the wrapper written by GetXml or a bare element named
                // "ReportForms". Any other name adds an "Invalid element" warning and loads
                // nothing. If xElement is null, reading Name throws, and the catch below records
                // the warning with empty name and path.
                if (xElement.Name.LocalName == name || xElement.Name.LocalName == "ReportForms")
                {
                    Xml.XElement element = xElement;
                    if (xElement.Name.LocalName == name)
                        element = (Xml.XElement)(element.FirstNode);
                    base.LoadXml(element);
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", name, xElement == null ? "" : xElement.Name.LocalName,
                                                        xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch
            {
                // Any exception, including one thrown inside base.LoadXml, is swallowed and
                // reported as the same "Invalid element" warning. The null checks matter here
                // because a null xElement also arrives at this point.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", name, xElement == null ? "" : xElement.Name.LocalName,
                                                        xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        public override ReportDefenitionData LoadReportForm(Xml.XElement element)
        {
            // Starts from a definition with an empty title and lets it read its own XML. Whatever
            // the element holds is left to that class's LoadXml, and the filled definition is
            // returned without being added to ReportForms.
            ReportDefenitionData reportForm = new SynchronizerReport.AMProSynchronizerReportDefenitionData("");
            reportForm.LoadXml(element);
            return reportForm;
        }

        #region AddingReportForm
        public override object Clone()
        {
            // Uses the copy constructor, which only forwards to the base copy constructor and does
            // not call InitReportTree. Whether the copy shares or duplicates the tree and forms
            // depends on ReportSettings.
            return new SynchronizerReportSettings(this);    
        }
        protected override void AddNewReportForm()
        {
            // Replaces the single ReportForm property with a new untitled definition, then presets
            // its Abstract flags. ReportForms is not changed by this variant.
            ReportForm = new SynchronizerReport.AMProSynchronizerReportDefenitionData("");
            InitializeReportForm(ReportForm);
        }
        protected override void InitializeReportForm(ReportDefenitionData reportForms)
        {
            // The as cast returns null for any other ReportDefenitionData subtype, and the next
            // line would then throw a NullReferenceException. Callers must pass an
            // AMProSynchronizerReportDefenitionData.
            SynchronizerReport.AMProSynchronizerReportDefenitionData reportForm = reportForms as SynchronizerReport.AMProSynchronizerReportDefenitionData;
            // Sets four Abstract flags: Date and Time, Test Module, Comment and Tested By.
            // Location, Test State and all other sections keep whatever the definition's
            // constructor gives them.
            reportForm.Abstract.Date_and_Time = true;
            reportForm.Abstract.Test_Module = true;
            reportForm.Abstract.Comment = true;
            reportForm.Abstract.Tested_By = true;
        }
        protected override void AddNewReportForm(string title)
        {
            SynchronizerReport.AMProSynchronizerReportDefenitionData defForm = new SynchronizerReport.AMProSynchronizerReportDefenitionData(title);
            // The form is added to ReportForms before it is initialised. The list therefore holds
            // this same object, and the initialisers below change the entry already in the list.
            ReportForms.Add(defForm);
            // The switch compares titles exactly and with case. A title such as "short form" or
            // "Custom" still adds a form, but neither initialiser runs for it.
            switch (title)
            {
                case "Short Form":
                    InitializeShortReportForm(defForm);
                    break;
                case "Long Form":
                    InitializeLongReportForm(defForm);
                    break;
            }
        }
        protected override void InitializeShortReportForm(ReportDefenitionData reportForm)
        {

        }
        protected override void InitializeLongReportForm(ReportDefenitionData reportForm)
        {

        }

        #endregion AddingReportForm
    }
}
