/*
 * Defines which report sections a transducer test report offers for selection and which of them
 * the default forms tick. InitReportTree builds a WinForms TreeNode hierarchy of the selectable
 * sections, and the type constructor stores it in ReportTree_RootNode. The default-form methods
 * set flags on an AMProTransducerReportDefenitionData whose property paths parallel the node
 * texts. GetXml wraps the base class XML in a TransducerReportSettings element, and LoadXml
 * unwraps it before calling the base loader, turning any failure into a warning. New and Clone
 * return instances of this derived type.
 */
namespace QuareLia.DataManager
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using System.Windows.Forms;

    using QuareLia.Interfaces;
    using QuareLia.DataManager.TransducerReport;

    using Utilities = QuareLia.Utilities;
    using AMPro = QuareLia.Global;

    public class TransducerReportSettings : ReportSettings, IXmlProvider, IErrorWarningProvider, IDisposable
    {

        #region constructor
        /// <summary>
        /// Each instance builds its own section tree from InitReportTree, so no TreeNode is shared
        /// between settings objects.
        /// </summary>
        public TransducerReportSettings(ReportAndSettingTypes type)
            : base(type)
        {
            ReportTree_RootNode = InitReportTree();
        }

        /// <summary>
        /// Clone uses this copy constructor. Unlike the type constructor, it does not call
        /// InitReportTree itself, so the copy's tree and forms come from base(other).
        /// </summary>
        public TransducerReportSettings(TransducerReportSettings other)
            : base(other)
        {

        }

        ~TransducerReportSettings()
        {
        }

        #endregion constructor

        #region properties
        /// <summary>
        /// Read from Constants on each access; nothing is stored per instance.
        /// </summary>
        public override string FileExtention
        {
            get { return Constants.TransducerReportSettingsFileExtention; }
        }

        /// <summary>
        /// The global settings path is evaluated on every get, so a change to the general directory
        /// data shows up here without recreating this object.
        /// </summary>
        public override TargetDirectoryData DirectoryData
        {
            get { return AMPro.SWS.Settings.GeneralDirectoryData.TransducerReportSettingsDirectory; }
        }
        #endregion properties

        #region public methods
        /// <summary>
        /// Returns a fresh root that is not attached to any tree. Its seven top-level children are,
        /// in order: Abstract, Test Object - General Data, Test Object - Transducer Parameters,
        /// Hardware Configuration, Linked XRIO References, Test Settings and Test Results. Leaves
        /// are created first and passed to their parent's TreeNode(string, TreeNode[]) constructor,
        /// so the tree is built bottom-up. Name and StateImageIndex are set afterwards, which still
        /// takes effect because each variable refers to the node object already linked into its
        /// parent.
        /// </summary>
        protected override TreeNode InitReportTree()
        {
            // The root starts with no text; its Text, Name and children are filled in near the
            // end, once every branch exists.
            TreeNode rootNode = new TreeNode();

            //================================Test State Node===================================
            TreeNode testState_SummaryNode = new TreeNode("Summary");
            TreeNode testState_DetailNode = new TreeNode("Detail");

            // Test State sits under Abstract rather than at root level, with Summary listed before
            // Detail.
            TreeNode testStateNode = new TreeNode("Test State", new TreeNode[] { testState_SummaryNode, testState_DetailNode });
            testStateNode.Name = "Node46";

            //==================Abstract=>DateAndTime=>Format_type Node=========================
            TreeNode dateAndtime_FormatType_FormatType_PersianNode = new TreeNode("Persian");
            TreeNode dateAndtime_FormatType_FormatType_ChristianNode = new TreeNode("Christian");

            // Persian and Christian are the two date formats offered here; every default form in
            // this class ticks Persian only.
            TreeNode dateAndtime_FormatType_FormatTypeNode = new TreeNode("Format Type", new TreeNode[] { dateAndtime_FormatType_FormatType_PersianNode, dateAndtime_FormatType_FormatType_ChristianNode }); ;
            dateAndtime_FormatType_FormatTypeNode.Name = "Node0";
            //==================Abstract=>DateAndTime=>Cases Node=========================
            TreeNode dateAndtime_Cases_StartDAndTNode = new TreeNode("Start Date and Time");
            TreeNode dateAndtime_Cases_EndDAndTNode = new TreeNode("End Date and Time");
            TreeNode dateAndtime_Cases_TimeElapsedNode = new TreeNode("Time Elapsed");
            TreeNode dateAndtime_Cases_ReportDatenAndNode = new TreeNode("Report Date and Time");

            // The case order here, Start, End, Time Elapsed, Report, is the order the children
            // appear in the tree.
            TreeNode dateAndtime_Cases = new TreeNode("Cases", new TreeNode[] { dateAndtime_Cases_StartDAndTNode, dateAndtime_Cases_EndDAndTNode, dateAndtime_Cases_TimeElapsedNode, dateAndtime_Cases_ReportDatenAndNode });
            dateAndtime_Cases.Name = "Node1";


            //==================Abstract=>DateAndTime=========================
            TreeNode DateAndTimeNode = new TreeNode("Date and Time", new TreeNode[] { dateAndtime_FormatType_FormatTypeNode, dateAndtime_Cases });
            DateAndTimeNode.Name = "Node0";

            //==================Abstract=========================
            TreeNode abstractNode_LocationNode = new TreeNode("Location");
            TreeNode abstractNode_TestModuleNode = new TreeNode("Test Module");
            TreeNode abstractNode_CommentNode = new TreeNode("Comment");
            TreeNode abstractNode_TestedByNode = new TreeNode("Tested By");

            // Abstract is the deepest branch, reaching down through Date and Time and Format Type
            // to Persian or Christian. Its other direct children are Test State and four leaves.
            TreeNode abstractNode = new TreeNode("Abstract", new TreeNode[] { testStateNode, DateAndTimeNode, abstractNode_LocationNode, abstractNode_TestModuleNode, abstractNode_CommentNode, abstractNode_TestedByNode });
            abstractNode.Name = "Node0";

            //==================Test_Object_-_GeneralData=>DeviceSettings Node=========================
            TreeNode testObject_GeneralData_DeviceSettings_Substation_BayNode = new TreeNode("Substation/Bay");
            TreeNode testObject_GeneralData_DeviceSettings_DeviceNode = new TreeNode("Device");
            TreeNode testObject_GeneralData_DeviceSettings_NominalValueNode = new TreeNode("Nominal Value");
            TreeNode testObject_GeneralData_DeviceSettings_RVIFactorsNode = new TreeNode("Residual Voltage/Current Factors");
            TreeNode testObject_GeneralData_DeviceSettings_LimitsNode = new TreeNode("Limits");
            TreeNode testObject_GeneralData_DeviceSettings_DebounceNode = new TreeNode("Debounce/Deglitch Filters");
            TreeNode testObject_GeneralData_DeviceSettings_OverloadNode = new TreeNode("Overload Detection");

            // The seven device-setting leaves are kept in this order; the long form ticks the
            // first three of them: Substation/Bay, Device and Nominal Value.
            TreeNode testObject_GeneralData_DeviceSettingsNode = new TreeNode("Device Settings", new TreeNode[] { testObject_GeneralData_DeviceSettings_Substation_BayNode, testObject_GeneralData_DeviceSettings_DeviceNode, testObject_GeneralData_DeviceSettings_NominalValueNode, testObject_GeneralData_DeviceSettings_RVIFactorsNode, testObject_GeneralData_DeviceSettings_LimitsNode, testObject_GeneralData_DeviceSettings_DebounceNode, testObject_GeneralData_DeviceSettings_OverloadNode });
            testObject_GeneralData_DeviceSettingsNode.Name = "Node11";

            //==================Test_Object_-_GeneralData=>OtherRIOFunctions Node=========================
            TreeNode testObject_GeneralData_OtherRIOFunctionsNode = new TreeNode("Other RIO Functions");

            //==================Test_Object_-_GeneralData Node=========================
            TreeNode testObject_GeneralDataNode = new TreeNode("Test Object - General Data", new TreeNode[] { testObject_GeneralData_DeviceSettingsNode, testObject_GeneralData_OtherRIOFunctionsNode });
            // General Data holds one branch, Device Settings, and one leaf, Other RIO Functions.
            // Test Object - Transducer Parameters beside it at root level has no children.
            testObject_GeneralDataNode.Name = "Node3";

            //==================Test_Object_-_TransducerParameters Node=========================
            TreeNode testObject_TransducerParametersNode = new TreeNode("Test Object - Transducer Parameters");

            //==================HardwareConfiguration=>TestEquipment Node=========================
            TreeNode hardwareConfiguration_TestEquipmentNode = new TreeNode("Test Equipment");

            //==================HardwareConfiguration=>HardwareCheck Node=========================
            TreeNode hardwareConfiguration_HardwareCheckNode = new TreeNode("Hardware Check");

            //==================HardwareConfiguration=>AnalogOutputs Node=========================
            TreeNode hardwareConfiguration_AnalogOutputsNode = new TreeNode("Analog Outputs");

            //==================HardwareConfiguration=>BinaryOrAnalogInputs Node=========================
            TreeNode hardwareConfiguration_BinOrAnalogInputsNode = new TreeNode("Binary/Analog Inputs");

            //==================HardwareConfiguration=>BinaryOutputs Node=========================
            TreeNode hardwareConfiguration_BinaryOutputsNode = new TreeNode("Binary Outputs");

            //==================HardwareConfiguration=>AnalogDCInput Node=========================
            TreeNode hardwareConfiguration_AnalogDCInputNode = new TreeNode("Analog DC Input");

            //==================HardwareConfiguration Node=========================
            TreeNode hardwareConfigurationNode = new TreeNode("Hardware Configuration", new TreeNode[] { hardwareConfiguration_TestEquipmentNode, hardwareConfiguration_HardwareCheckNode, hardwareConfiguration_AnalogOutputsNode, hardwareConfiguration_BinOrAnalogInputsNode, hardwareConfiguration_BinaryOutputsNode, hardwareConfiguration_AnalogDCInputNode });
            // None of the default forms below ticks any of Hardware Configuration's six leaves.
            hardwareConfigurationNode.Name = "Node5";

            //==================Linked XRIO References Node=========================
            TreeNode linkedXRIOReferencesNode = new TreeNode("Linked XRIO References");

            //==================TestSettings=>Times Node=========================
            TreeNode testSettings_TimesNode = new TreeNode("Times");

            //==================TestSettings Node=========================
            TreeNode testSettingsNode = new TreeNode("Test Settings", new TreeNode[] { testSettings_TimesNode });
            // Test Settings has a single child, Times, which only the long form ticks.
            testSettingsNode.Name = "Node9";

            //==================TestResults=>ShotTest Node=========================
            TreeNode testResults_ShotTest_TabletNode = new TreeNode("Table");
            TreeNode testResults_ShotTest_SignalViewNode = new TreeNode("Signal view");
            TreeNode testResults_ShotTest_ImpedancePlaneNode = new TreeNode("Impedance Plane");

            // Every default form ticks Table and Impedance Plane under Shot Test, but none ticks
            // Signal view.
            TreeNode testResults_ShotTestNode = new TreeNode("Shot Test", new TreeNode[] { testResults_ShotTest_TabletNode, testResults_ShotTest_SignalViewNode, testResults_ShotTest_ImpedancePlaneNode });
            testResults_ShotTestNode.Name = "Node42";


            //==================TestResults Node=========================
            TreeNode testResults_DCPowerGraphNode = new TreeNode("DC Power Graph");

            // Test Results holds the Shot Test branch and a DC Power Graph leaf with no children.
            TreeNode testResultsNode = new TreeNode("Test Results", new TreeNode[] { testResults_ShotTestNode, testResults_DCPowerGraphNode });
            testResultsNode.Name = "Node10";


            //==================Root Node=========================
            rootNode.Text = "AMProTransducer";
            // Several descendants also get the Name "Node0", among them Abstract, Date and Time,
            // Format Type, Location, Tested By and DC Power Graph. A Name therefore does not
            // single out one node, and TreeNodeCollection.Find with such a key returns every
            // match.
            rootNode.Name = "Node0";
            // StateImageIndex indexes the owning TreeView's StateImageList. Every node in this
            // tree, the root included, is given index 0.
            rootNode.StateImageIndex = 0;
            // This call fixes the order of the root's Nodes collection, with Abstract first and
            // Test Results last.
            rootNode.Nodes.AddRange(new TreeNode[] { abstractNode, testObject_GeneralDataNode, testObject_TransducerParametersNode, hardwareConfigurationNode, linkedXRIOReferencesNode, testSettingsNode, testResultsNode });

            // Naming
            testState_SummaryNode.Name = "Node0";
            testState_DetailNode.Name = "Node1";

            dateAndtime_FormatType_FormatType_PersianNode.Name = "Node2";
            dateAndtime_FormatType_FormatType_ChristianNode.Name = "Node3";

            dateAndtime_Cases_StartDAndTNode.Name = "Node4";
            dateAndtime_Cases_EndDAndTNode.Name = "Node5";
            dateAndtime_Cases_TimeElapsedNode.Name = "Node6";
            dateAndtime_Cases_ReportDatenAndNode.Name = "Node7";

            // Names repeat between siblings and across levels. Location and Tested By both get
            // "Node0", and Comment shares "Node7" with Report Date and Time and Overload
            // Detection.
            abstractNode_LocationNode.Name = "Node0";
            abstractNode_TestModuleNode.Name = "Node8";
            abstractNode_CommentNode.Name = "Node7";
            abstractNode_TestedByNode.Name = "Node0";

            // The device-setting leaves get Node1 through Node7 in the same order they were added
            // to their parent.
            testObject_GeneralData_DeviceSettings_Substation_BayNode.Name = "Node1";
            testObject_GeneralData_DeviceSettings_DeviceNode.Name = "Node2";
            testObject_GeneralData_DeviceSettings_NominalValueNode.Name = "Node3";
            testObject_GeneralData_DeviceSettings_RVIFactorsNode.Name = "Node4";
            testObject_GeneralData_DeviceSettings_LimitsNode.Name = "Node5";
            testObject_GeneralData_DeviceSettings_DebounceNode.Name = "Node6";
            testObject_GeneralData_DeviceSettings_OverloadNode.Name = "Node7";

            testObject_GeneralData_OtherRIOFunctionsNode.Name = "Node13";
            testObject_TransducerParametersNode.Name = "Node4";

            // The hardware leaves take Node24 through Node29 in child order.
            hardwareConfiguration_TestEquipmentNode.Name = "Node24";
            hardwareConfiguration_HardwareCheckNode.Name = "Node25";
            hardwareConfiguration_AnalogOutputsNode.Name = "Node26";
            hardwareConfiguration_BinOrAnalogInputsNode.Name = "Node27";
            hardwareConfiguration_BinaryOutputsNode.Name = "Node28";
            hardwareConfiguration_AnalogDCInputNode.Name = "Node29";

            linkedXRIOReferencesNode.Name = "Node6";

            testSettings_TimesNode.Name = "Node37";

            testResults_ShotTest_TabletNode.Name = "Node49";
            testResults_ShotTest_SignalViewNode.Name = "Node0";
            testResults_ShotTest_ImpedancePlaneNode.Name = "Node0";

            testResults_DCPowerGraphNode.Name = "Node0";

            // State images
            testState_SummaryNode.StateImageIndex = 0;
            // Parents as well as leaves get index 0 here. A TreeNode left alone keeps its default
            // StateImageIndex of -1, which shows no state image.
            testState_DetailNode.StateImageIndex = 0;
            testStateNode.StateImageIndex = 0;

            dateAndtime_FormatType_FormatType_PersianNode.StateImageIndex = 0;
            dateAndtime_FormatType_FormatType_ChristianNode.StateImageIndex = 0;
            dateAndtime_FormatType_FormatTypeNode.StateImageIndex = 0;

            dateAndtime_Cases_StartDAndTNode.StateImageIndex = 0;
            dateAndtime_Cases_EndDAndTNode.StateImageIndex = 0;
            dateAndtime_Cases_TimeElapsedNode.StateImageIndex = 0;
            dateAndtime_Cases_ReportDatenAndNode.StateImageIndex = 0;
            dateAndtime_Cases.StateImageIndex = 0;
            DateAndTimeNode.StateImageIndex = 0;

            abstractNode_LocationNode.StateImageIndex = 0;
            abstractNode_TestModuleNode.StateImageIndex = 0;
            abstractNode_CommentNode.StateImageIndex = 0;
            abstractNode_TestedByNode.StateImageIndex = 0;
            abstractNode.StateImageIndex = 0;

            testObject_GeneralData_DeviceSettings_Substation_BayNode.StateImageIndex = 0;
            testObject_GeneralData_DeviceSettings_DeviceNode.StateImageIndex = 0;
            testObject_GeneralData_DeviceSettings_NominalValueNode.StateImageIndex = 0;
            testObject_GeneralData_DeviceSettings_RVIFactorsNode.StateImageIndex = 0;
            testObject_GeneralData_DeviceSettings_LimitsNode.StateImageIndex = 0;
            testObject_GeneralData_DeviceSettings_DebounceNode.StateImageIndex = 0;
            testObject_GeneralData_DeviceSettings_OverloadNode.StateImageIndex = 0;
            testObject_GeneralData_DeviceSettingsNode.StateImageIndex = 0;

            testObject_GeneralData_OtherRIOFunctionsNode.StateImageIndex = 0;
            testObject_GeneralDataNode.StateImageIndex = 0;
            testObject_TransducerParametersNode.StateImageIndex = 0;

            hardwareConfiguration_TestEquipmentNode.StateImageIndex = 0;
            hardwareConfiguration_HardwareCheckNode.StateImageIndex = 0;
            hardwareConfiguration_AnalogOutputsNode.StateImageIndex = 0;
            hardwareConfiguration_BinOrAnalogInputsNode.StateImageIndex = 0;
            hardwareConfiguration_BinaryOutputsNode.StateImageIndex = 0;
            hardwareConfiguration_AnalogDCInputNode.StateImageIndex = 0;
            hardwareConfigurationNode.StateImageIndex = 0;

            linkedXRIOReferencesNode.StateImageIndex = 0;

            testSettings_TimesNode.StateImageIndex = 0;
            testSettingsNode.StateImageIndex = 0;

            testResults_ShotTest_TabletNode.StateImageIndex = 0;
            testResults_ShotTest_SignalViewNode.StateImageIndex = 0;
            testResults_ShotTest_ImpedancePlaneNode.StateImageIndex = 0;
            testResults_ShotTestNode.StateImageIndex = 0;

            testResults_DCPowerGraphNode.StateImageIndex = 0;
            testResultsNode.StateImageIndex = 0;

            // The constructor stores this root in ReportTree_RootNode; attaching it to a TreeView
            // is left to the caller.
            return rootNode;
        }

        /// <summary>
        /// Lets base-class code holding only a type value create a blank settings object of this
        /// derived type, with a freshly built section tree.
        /// </summary>
        public override ReportSettings New(ReportAndSettingTypes type)
        {
            return new TransducerReportSettings(type);
        }

        /// <summary>
        /// Produces a TransducerReportSettings element whose only child is the element from
        /// base.GetXml, and LoadXml reads it back by taking that first child. base.GetXml is called
        /// with no argument, so it uses its own default for forReport whatever the caller passed.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get("TransducerReportSettings"));
            xElement.Add(base.GetXml());
            return xElement;
        }

        /// <summary>
        /// Accepts either the wrapper written by GetXml or a bare ReportForms element. For a
        /// TransducerReportSettings element containing ReportForms, the wrapper is stripped and the
        /// inner element goes to base.LoadXml. A bare ReportForms element goes there unchanged. Any
        /// other name only adds an "Invalid element" warning.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            string className = "TransducerReportSettings";
            try
            {
                if (xElement.Name.LocalName == className || xElement.Name.LocalName == "ReportForms")
                {
                    XElement xeReportSettings = xElement;
                    if (xElement.Name.LocalName == className)
                        xeReportSettings = (XElement)xeReportSettings.FirstNode;

                    base.LoadXml(xeReportSettings);
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", className, (xElement != null ? xElement.Name.LocalName : ""), (xElement != null ? Utilities.GetPath(xElement, "/") : ""), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Every exception ends here, including those from a null xElement or from inside
                // base.LoadXml. It becomes the same warning as a wrong element name, with an empty
                // name and path when xElement is null, and nothing is rethrown.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", className, (xElement != null ? xElement.Name.LocalName : ""), (xElement != null ? Utilities.GetPath(xElement, "/") : ""), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Parses one report-form element into the transducer-specific definition type, created
        /// with an empty title and then given the element to load, so forms read back through the
        /// base class keep the transducer flags.
        /// </summary>
        public override ReportDefenitionData LoadReportForm(XElement element)
        {
            AMProTransducerReportDefenitionData rf = new AMProTransducerReportDefenitionData("");
            rf.LoadXml(element);
            return rf;
        }

        /// <summary>
        /// Delegates to the copy constructor, so everything the copy holds comes through
        /// base(other).
        /// </summary>
        public override Object Clone()
        {
            return new TransducerReportSettings(this);
        }
        #endregion public methods

        #region private and protected methods

        #region Default report forms
        /// <summary>
        /// Replaces ReportForm with a new untitled transducer form and ticks the default selection
        /// on it; this method keeps no reference to the previous form.
        /// </summary>
        protected override void AddNewReportForm()
        {
            ReportForm = new AMProTransducerReportDefenitionData("");
            InitializeReportForm(ReportForm);
        }

        /// <summary>
        /// The form is added to ReportForms before it is initialised, so it stays in the list even
        /// when the title matches no case. Matching is exact and case-sensitive: "Short Form" and
        /// "Long Form" get their flags, while any other title, such as "short form", leaves every
        /// flag as the constructor set it.
        /// </summary>
        protected override void AddNewReportForm(string title)
        {
            AMProTransducerReportDefenitionData reportForm = new AMProTransducerReportDefenitionData(title);
            ReportForms.Add(reportForm);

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
        /// Precondition: the argument must be an AMProTransducerReportDefenitionData. For any other
        /// type the as-cast gives null and the first flag assignment throws NullReferenceException.
        /// Flags are only ever set to true, so flags already on stay on. The ticked set equals the
        /// short form's: Test State summary and detail, Persian format, report date and time, test
        /// module, comment, tested by, and the shot-test table and impedance plane.
        /// </summary>
        protected override void InitializeReportForm(ReportDefenitionData reportForms)
        {
            AMProTransducerReportDefenitionData reportForm = reportForms as AMProTransducerReportDefenitionData;

            reportForm.Abstract.Date_and_Time.Format_Type.Persian = true;
            reportForm.Abstract.Date_and_Time.Cases.Report_Date_and_Time = true;

            reportForm.Abstract.Test_Module = true;
            reportForm.Abstract.Comment = true;
            reportForm.Abstract.Tested_By = true;
            reportForm.Abstract.Test_State.Detail = true;
            reportForm.Abstract.Test_State.Summary = true;

            reportForm.Abstract.Date_and_Time.Format_Type.Persian = true;
            reportForm.Abstract.Date_and_Time.Cases.Report_Date_and_Time = true;

            reportForm.Abstract.Test_Module = true;
            reportForm.Abstract.Comment = true;
            reportForm.Abstract.Tested_By = true;

            reportForm.Test_Results.Shot_Test.Table = true;
            reportForm.Test_Results.Shot_Test.Impedance_Plane = true;
        }

        /// <summary>
        /// Has the same cast precondition as InitializeReportForm. It ticks nine flags covering
        /// only Abstract items and the shot-test results.
        /// </summary>
        protected override void InitializeShortReportForm(ReportDefenitionData reportForm)
        {
            AMProTransducerReportDefenitionData rf = reportForm as AMProTransducerReportDefenitionData;

            rf.Abstract.Test_State.Detail = true;
            rf.Abstract.Test_State.Summary = true;

            rf.Abstract.Date_and_Time.Format_Type.Persian = true;
            rf.Abstract.Date_and_Time.Cases.Report_Date_and_Time = true;

            rf.Abstract.Test_Module = true;
            rf.Abstract.Comment = true;
            rf.Abstract.Tested_By = true;

            rf.Test_Results.Shot_Test.Table = true;
            rf.Test_Results.Shot_Test.Impedance_Plane = true;
        }

        /// <summary>
        /// Ticks the nine short-form flags plus four more: Test Settings Times and the first three
        /// device-setting items. Location, hardware configuration, linked references, Signal view
        /// and DC Power Graph are not set by this method.
        /// </summary>
        protected override void InitializeLongReportForm(ReportDefenitionData reportForm)
        {
            AMProTransducerReportDefenitionData rf = reportForm as AMProTransducerReportDefenitionData;

            rf.Abstract.Test_State.Detail = true;
            rf.Abstract.Test_State.Summary = true;

            rf.Abstract.Date_and_Time.Format_Type.Persian = true;
            rf.Abstract.Date_and_Time.Cases.Report_Date_and_Time = true;

            rf.Abstract.Test_Module = true;
            rf.Abstract.Comment = true;
            rf.Abstract.Tested_By = true;

            rf.Test_Results.Shot_Test.Table = true;
            rf.Test_Results.Shot_Test.Impedance_Plane = true;

            rf.Test_Settings.Times = true;
            rf.Test_Object___General_Data.Device_Settings.Substation_Bay = true;
            rf.Test_Object___General_Data.Device_Settings.Device = true;
            rf.Test_Object___General_Data.Device_Settings.Nominal_Value = true;
        }
        #endregion Default report forms


        #endregion private and protected methods
    }
}
