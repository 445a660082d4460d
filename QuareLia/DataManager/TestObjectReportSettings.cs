/*
 * Defines the report settings for test objects: a fixed Windows Forms tree of report sections, XML
 * read and write that wrap the base class's element, and report forms created with preset section
 * flags. The type constructor builds the section tree through InitReportTree, and New and Clone
 * produce further instances from a type or from an existing object. GetXml and LoadXml agree on a
 * TestObjectReportSettings element whose first child is handled by the base class, so both must
 * change together. AddNewReportForm and the Initialize methods create
 * DorvaVioTestObjectReportDefenitionData forms and switch on Device Settings entries, and those
 * Initialize methods require that exact form type.
 */
using System.Windows.Forms;
using System;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class TestObjectReportSettings : ReportSettings, QuareLia.Interfaces.IXmlProvider, QuareLia.Interfaces.IErrorWarningProvider, System.IDisposable
    {
        #region Constructors
        /// <summary>
        /// Fresh instances get their own section tree, assigned to ReportTree_RootNode after the
        /// base constructor has run with the given type.
        /// </summary>
        public TestObjectReportSettings(ReportAndSettingTypes type) : base(type)
        {
            ReportTree_RootNode = InitReportTree();
        }

        /// <summary>
        /// Adds nothing to the base copy; the tree and any other state on the copy come only from
        /// the base copy constructor, because InitReportTree is not called here.
        /// </summary>
        public TestObjectReportSettings(TestObjectReportSettings other) : base(other)
        {
        }

        ~TestObjectReportSettings()
        {

        }
        #endregion

        #region Properties
        /// <summary>
        /// Read from Constants on every access; nothing is cached on the instance.
        /// </summary>
        public override string FileExtention
        {
            get { return Constants.TestObjectReportSettingsFileExtention; }
        }

        /// <summary>
        /// Looked up through the global settings object on each access, so a change to the
        /// configured directory shows up without recreating this object.
        /// </summary>
        public override TargetDirectoryData DirectoryData
        {
            get { return QuareLia.Global.SWS.Settings.GeneralDirectoryData.TestObjectReportSettingsDirectory; }
        }
        #endregion



        #region Methods
        /// <summary>
        /// Returns a new tree on each call, so separate instances never share TreeNode objects; a
        /// node can only belong to one parent or TreeView at a time.
        /// </summary>
        protected override TreeNode InitReportTree()
        {
            
            // The tree is built bottom-up: leaves are created first, and each parent receives its
            // children as an array whose order is the display order under that parent.
            TreeNode treeNode = new TreeNode();
            TreeNode treeNode1 = new TreeNode("Substation/Bay");
            TreeNode treeNode2 = new TreeNode("Device");
            TreeNode treeNode3 = new TreeNode("Nominal Value");
            TreeNode treeNode4 = new TreeNode("Residual Voltage/Current Factors");
            TreeNode treeNode5 = new TreeNode("Limits");
            TreeNode treeNode6 = new TreeNode("Debounce/Deglitch Filters");
            TreeNode treeNode7 = new TreeNode("Overload Detection");
            // Seven leaves sit under Device Settings, and Device Settings plus Other RIO Functions
            // form the General Data group.
            TreeNode treeNode8 = new TreeNode("Device Settings", new TreeNode[] { treeNode1, treeNode2, treeNode3, treeNode4, treeNode5, treeNode6, treeNode7 });
            TreeNode treeNode9 = new TreeNode("Other RIO Functions");
            TreeNode treeNode10 = new TreeNode("Test Object - General Data", new TreeNode[] { treeNode8, treeNode9 });
            TreeNode treeNode11 = new TreeNode("System Parameters");
            TreeNode treeNode12 = new TreeNode("Tolerances");
            TreeNode treeNode13 = new TreeNode("Grounding Factor");
            TreeNode treeNode14 = new TreeNode("System Settings", new TreeNode[] { treeNode11, treeNode12, treeNode13 });
            TreeNode treeNode15 = new TreeNode("Table");
            TreeNode treeNode16 = new TreeNode("Graphic");
            TreeNode treeNode17 = new TreeNode("Zone Settings", new TreeNode[] { treeNode15, treeNode16 });
            TreeNode treeNode18 = new TreeNode("Custom Report");
            TreeNode treeNode19 = new TreeNode("Test Object - Distance Parameters", new TreeNode[] { treeNode14, treeNode17, treeNode18 });
            TreeNode treeNode20 = new TreeNode("Protected Object");
            TreeNode treeNode21 = new TreeNode("CT");
            TreeNode treeNode22 = new TreeNode("Protection Device");
            TreeNode treeNode23 = new TreeNode("LE");
            TreeNode treeNode24 = new TreeNode("LL");
            TreeNode treeNode25 = new TreeNode("All");
            // The Characteristic node of the normal differential group is the only node with a
            // third level, holding the LE, LL and All leaves.
            TreeNode treeNode26 = new TreeNode("Characteristic", new TreeNode[] { treeNode23, treeNode24, treeNode25 });
            TreeNode treeNode27 = new TreeNode("Custom Report");
            TreeNode treeNode28 = new TreeNode("Test Object - Differential Normal Parameters", new TreeNode[] { treeNode20, treeNode21, treeNode22, treeNode26, treeNode27 });
            TreeNode treeNode29 = new TreeNode("Protected Object");
            TreeNode treeNode30 = new TreeNode("CT");
            TreeNode treeNode31 = new TreeNode("Protection Device");
            TreeNode treeNode32 = new TreeNode("Characteristic");
            TreeNode treeNode33 = new TreeNode("Custom Report");
            TreeNode treeNode34 = new TreeNode("Test Object - Differential Harmonic Parameters", new TreeNode[] { treeNode29, treeNode30, treeNode31, treeNode32, treeNode33 });
            TreeNode treeNode35 = new TreeNode("Elements");
            TreeNode treeNode36 = new TreeNode("Tolerances");
            TreeNode treeNode37 = new TreeNode("Characteristics");
            TreeNode treeNode38 = new TreeNode("Directional Plane");
            TreeNode treeNode39 = new TreeNode("Custom Report");
            TreeNode treeNode40 = new TreeNode("Test Object - Overcurrent Parameters", new TreeNode[] { treeNode35, treeNode36, treeNode37, treeNode38, treeNode39 });
            TreeNode treeNode41 = new TreeNode("Setting");
            TreeNode treeNode42 = new TreeNode("Characteristic");
            TreeNode treeNode43 = new TreeNode("Custom Report");
            TreeNode treeNode44 = new TreeNode("Test Object - VI Starting Parameters", new TreeNode[] { treeNode41, treeNode42, treeNode43 });
            // The root holds six groups, in this order: General Data, Distance, Differential
            // Normal, Differential Harmonic, Overcurrent and VI Starting.
            TreeNode treeNode45 = new TreeNode("Test Object", new TreeNode[] { treeNode10, treeNode19, treeNode28, treeNode34, treeNode40, treeNode44 });
            // From here each node gets a Name and a StateImageIndex of 0, and its Text is assigned
            // again. Name values repeat across the tree (Node0 appears on several nodes, and Node1
            // and Node2 also repeat), so a search by key can return more than one node.
            treeNode1.Name = "Node1";
            treeNode1.StateImageIndex = 0;
            treeNode1.Text = "Substation/Bay";
            treeNode2.Name = "Node2";
            treeNode2.StateImageIndex = 0;
            treeNode2.Text = "Device";
            treeNode3.Name = "Node3";
            treeNode3.StateImageIndex = 0;
            treeNode3.Text = "Nominal Value";
            treeNode4.Name = "Node4";
            treeNode4.StateImageIndex = 0;
            treeNode4.Text = "Residual Voltage/Current Factors";
            treeNode5.Name = "Node5";
            treeNode5.StateImageIndex = 0;
            treeNode5.Text = "Limits";
            treeNode6.Name = "Node6";
            treeNode6.StateImageIndex = 0;
            treeNode6.Text = "Debounce/Deglitch Filters";
            treeNode7.Name = "Node7";
            treeNode7.StateImageIndex = 0;
            treeNode7.Text = "Overload Detection";
            treeNode8.Name = "Node11";
            treeNode8.StateImageIndex = 0;
            treeNode8.Text = "Device Settings";
            treeNode9.Name = "Node13";
            treeNode9.StateImageIndex = 0;
            treeNode9.Text = "Other RIO Functions";
            treeNode10.Name = "Node3";
            treeNode10.StateImageIndex = 0;
            treeNode10.Text = "Test Object - General Data";
            treeNode11.Name = "Node18";
            treeNode11.StateImageIndex = 0;
            treeNode11.Text = "System Parameters";
            treeNode12.Name = "Node19";
            treeNode12.StateImageIndex = 0;
            treeNode12.Text = "Tolerances";
            treeNode13.Name = "Node20";
            treeNode13.StateImageIndex = 0;
            treeNode13.Text = "Grounding Factor";
            treeNode14.Name = "Node15";
            treeNode14.StateImageIndex = 0;
            treeNode14.Text = "System Settings";
            treeNode15.Name = "Node21";
            treeNode15.StateImageIndex = 0;
            treeNode15.Text = "Table";
            treeNode16.Name = "Node22";
            treeNode16.StateImageIndex = 0;
            treeNode16.Text = "Graphic";
            treeNode17.Name = "Node16";
            treeNode17.StateImageIndex = 0;
            treeNode17.Text = "Zone Settings";
            treeNode18.Name = "Node17";
            treeNode18.StateImageIndex = 0;
            treeNode18.Text = "Custom Report";
            treeNode19.Name = "Node4";
            treeNode19.StateImageIndex = 0;
            treeNode19.Text = "Test Object - Distance Parameters";
            treeNode20.Name = "Node23";
            treeNode20.StateImageIndex = 0;
            treeNode20.Text = "Protected Object";
            treeNode21.Name = "Node24";
            treeNode21.StateImageIndex = 0;
            treeNode21.Text = "CT";
            treeNode22.Name = "Node25";
            treeNode22.StateImageIndex = 0;
            treeNode22.Text = "Protection Device";
            // LE, LL and All get a Name and Text but no StateImageIndex, so they keep the TreeNode
            // default and differ in state image from every other node.
            treeNode23.Name = "Node0";
            treeNode23.Text = "LE";
            treeNode24.Name = "Node1";
            treeNode24.Text = "LL";
            treeNode25.Name = "Node2";
            treeNode25.Text = "All";
            treeNode26.Name = "Node26";
            treeNode26.StateImageIndex = 0;
            treeNode26.Text = "Characteristic";
            treeNode27.Name = "Node27";
            treeNode27.StateImageIndex = 0;
            treeNode27.Text = "Custom Report";
            treeNode28.Name = "Node5";
            treeNode28.StateImageIndex = 0;
            treeNode28.Text = "Test Object - Differential Normal Parameters";
            treeNode29.Name = "Node0";
            treeNode29.StateImageIndex = 0;
            treeNode29.Text = "Protected Object";
            treeNode30.Name = "Node1";
            treeNode30.StateImageIndex = 0;
            treeNode30.Text = "CT";
            treeNode31.Name = "Node2";
            treeNode31.StateImageIndex = 0;
            treeNode31.Text = "Protection Device";
            treeNode32.Name = "Node3";
            treeNode32.StateImageIndex = 0;
            treeNode32.Text = "Characteristic";
            treeNode33.Name = "Node0";
            treeNode33.StateImageIndex = 0;
            treeNode33.Text = "Custom Report";
            treeNode34.Name = "Node4";
            treeNode34.StateImageIndex = 0;
            treeNode34.Text = "Test Object - Differential Harmonic Parameters";
            treeNode35.Name = "Node28";
            treeNode35.StateImageIndex = 0;
            treeNode35.Text = "Elements";
            treeNode36.Name = "Node29";
            treeNode36.StateImageIndex = 0;
            treeNode36.Text = "Tolerances";
            treeNode37.Name = "Node30";
            treeNode37.StateImageIndex = 0;
            treeNode37.Text = "Characteristics";
            treeNode38.Name = "Node31";
            treeNode38.StateImageIndex = 0;
            treeNode38.Text = "Directional Plane";
            treeNode39.Name = "Node32";
            treeNode39.StateImageIndex = 0;
            treeNode39.Text = "Custom Report";
            treeNode40.Name = "Node6";
            treeNode40.StateImageIndex = 0;
            treeNode40.Text = "Test Object - Overcurrent Parameters";
            treeNode41.Name = "Node1";
            treeNode41.StateImageIndex = 0;
            treeNode41.Text = "Setting";
            treeNode42.Name = "Node2";
            treeNode42.StateImageIndex = 0;
            treeNode42.Text = "Characteristic";
            treeNode43.Name = "Node3";
            treeNode43.StateImageIndex = 0;
            treeNode43.Text = "Custom Report";
            treeNode44.Name = "Node0";
            treeNode44.StateImageIndex = 0;
            treeNode44.Text = "Test Object - VI Starting Parameters";
            // The root was constructed with the text "Test Object", but the assignment below
            // replaces it, so the displayed root text is "TestObject".
            treeNode45.Name = "Node0";
            treeNode45.StateImageIndex = 0;
            treeNode45.Text = "TestObject";
            return treeNode45;
        }

        /// <summary>
        /// Goes through the type constructor, so the result has a new section tree rather than a
        /// copy of this instance's state.
        /// </summary>
        public override ReportSettings New(ReportAndSettingTypes type)
        {
            return new TestObjectReportSettings(type);
        }

        /// <summary>
        /// Produces a TestObjectReportSettings element whose single child is the base class's XML,
        /// and LoadXml expects exactly this shape and reads that child back as its FirstNode.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get("TestObjectReportSettings"));
            xElement.Add(base.GetXml(false));
            return xElement;
        }

        /// <summary>
        /// Accepts only an element named TestObjectReportSettings and passes its first child node
        /// on to the base loader. Failures do not propagate: a wrong element name, or any
        /// exception, adds a Warning to ErrorWarnings and leaves the object as it was up to that
        /// point.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            String xName = "TestObjectReportSettings";
            try
            {
                if (xElement.Name.LocalName == xName)
                {
                    // FirstNode may be a text or comment node. In that case the XElement cast
                    // below throws InvalidCastException, which the catch turns into a warning.
                    XNode xNodes = xElement.FirstNode;
                    base.LoadXml((XElement)xNodes);
                }
                else ErrorWarnings.Add(new ErrorWarning("Invalid element", xName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
            catch
            {
                // Reached, among other cases, when xElement is null and reading its Name throws.
                // The null checks then give empty strings for both the name and the path instead
                // of throwing again inside the handler.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", xName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Each stored form is read into a new DorvaVioTestObjectReportDefenitionData created with
        /// an empty title before its XML is applied.
        /// </summary>
        public override ReportDefenitionData LoadReportForm(XElement element)
        {
            DorvaVioTestObjectReportDefenitionData rd = new DorvaVioTestObjectReportDefenitionData("");
            rd.LoadXml(element);
            return rd;
        }

        /// <summary>
        /// Relies on the copy constructor, so how deep the copy goes is decided entirely by the
        /// base class copy constructor.
        /// </summary>
        public override object Clone()
        {
            return new TestObjectReportSettings(this);
        }

        /// <summary>
        /// Replaces the single ReportForm property with a new untitled form that has the six
        /// default Device Settings flags switched on.
        /// </summary>
        protected override void AddNewReportForm()
        {
            ReportForm = new DorvaVioTestObjectReportDefenitionData("");
            InitializeReportForm(ReportForm);
        }

        /// <summary>
        /// Switches on six Device Settings entries: Device, Nominal Value, Substation/Bay, Overload
        /// Detection, the residual factors and the debounce filters. This is the same set that
        /// InitializeLongReportForm uses.
        /// </summary>
        protected override void InitializeReportForm(ReportDefenitionData reportForm)
        {
            // reportForm must be a DorvaVioTestObjectReportDefenitionData. With any other type,
            // "as" yields null and the first assignment throws NullReferenceException.
            DorvaVioTestObjectReportDefenitionData tor = reportForm as DorvaVioTestObjectReportDefenitionData;
            tor.Test_Object___General_Data.Device_Settings.Device = true;
            tor.Test_Object___General_Data.Device_Settings.Nominal_Value = true;
            tor.Test_Object___General_Data.Device_Settings.Substation_Bay = true;
            tor.Test_Object___General_Data.Device_Settings.Overload_Detection = true;
            tor.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors = true;
            tor.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters = true;
        }

        /// <summary>
        /// The form is added to ReportForms before it is initialized. The initializer changes the
        /// same object afterwards, so the list entry still ends up with the preset flags.
        /// </summary>
        protected override void AddNewReportForm(String title)
        {
            DorvaVioTestObjectReportDefenitionData rd = new DorvaVioTestObjectReportDefenitionData(title);
            ReportForms.Add(rd);

            // Titles are compared exactly and with case: "Short Form" and "Long Form" get presets,
            // while a title such as "short form" or any other title keeps the form with no flags
            // set by this class.
            switch (title)
            {
                case "Short Form": InitializeShortReportForm(rd); break;
                case "Long Form": InitializeLongReportForm(rd); break;
                default: break;
            }
        }

        /// <summary>
        /// Switches on Device only, the smallest preset; a null or foreign form type fails on the
        /// first assignment, as it does in InitializeReportForm.
        /// </summary>
        protected override void InitializeShortReportForm(ReportDefenitionData reportForm)
        {
            DorvaVioTestObjectReportDefenitionData tor = reportForm as DorvaVioTestObjectReportDefenitionData;
            tor.Test_Object___General_Data.Device_Settings.Device = true;
        }

        /// <summary>
        /// Sets the same six flags as InitializeReportForm, so a change to the default set needs to
        /// be made in both places to keep new forms and "Long Form" forms alike.
        /// </summary>
        protected override void InitializeLongReportForm(ReportDefenitionData reportForm)
        {
            DorvaVioTestObjectReportDefenitionData tor = reportForm as DorvaVioTestObjectReportDefenitionData;
            tor.Test_Object___General_Data.Device_Settings.Device = true;
            tor.Test_Object___General_Data.Device_Settings.Nominal_Value = true;
            tor.Test_Object___General_Data.Device_Settings.Substation_Bay = true;
            tor.Test_Object___General_Data.Device_Settings.Overload_Detection = true;
            tor.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors = true;
            tor.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters = true;
        }
        #endregion
    }
}
