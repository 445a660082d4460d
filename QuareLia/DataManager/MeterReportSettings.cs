/*
 * Holds the report settings for the meter report type. It is a ReportSettings subclass that
 * supplies the file extension, the target directory, a fixed tree of selectable report sections
 * and the meter-specific report form data. Building from a report type creates the section tree
 * through InitReportTree and stores it in ReportTree_RootNode. Copying, cloning and New all return
 * this same class, so base code can handle it only as ReportSettings. Saving wraps the base class
 * XML in a MeterReportSettings element, and LoadXml expects that wrapper and passes its first
 * child back to the base class, so the two methods must stay in step. New forms are
 * AMProMeterReportDefenitionData objects, and the default form gets a fixed set of sections
 * switched on; an unexpected element or an exception during loading is added to ErrorWarnings
 * instead of being thrown.
 */
using System;
using System.Xml.Linq;
using SWS = QuareLia.Global.SWS;
using System.Windows.Forms;
using QuareLia.Interfaces;
using QuareLia.DataManager.MeterReport;

namespace QuareLia.DataManager
{
    public class MeterReportSettings : ReportSettings, IXmlProvider, IErrorWarningProvider
    {

        /// <summary>
        /// Builds a fresh settings object for the given type. The section tree is created here,
        /// after the base constructor has run, and assigned to ReportTree_RootNode, so each new
        /// object gets its own nodes.
        /// </summary>
        public MeterReportSettings(ReportAndSettingTypes type)
            : base(type)
        {
            ReportTree_RootNode = InitReportTree();
        }

        /// <summary>
        /// Copy constructor used by Clone. It passes the source to the base copy constructor and
        /// does not call InitReportTree itself, so the copy's tree is whatever the base class
        /// carries over.
        /// </summary>
        public MeterReportSettings(MeterReportSettings other)
            : base(other)
        {
        }

        ~MeterReportSettings()
        {
        }

        public override string FileExtention { get { return Constants.MeterReportSettingsFileExtention; } }
        /// <summary>
        /// Read from the global settings on every access rather than cached, so a change to the
        /// configured meter report directory is seen by the next read.
        /// </summary>
        public override TargetDirectoryData DirectoryData { get { return SWS.Settings.GeneralDirectoryData.MeterReportSettingsDirectory; } }


        /// <summary>
        /// Returns a new, detached tree on each call, so settings objects never share nodes. Leaves
        /// are created first and passed as child arrays to their parents, ending at the root
        /// "AMProMeter" with seven top-level sections: Abstract, the two Test Object groups,
        /// Hardware Configuration, Linked XRIO References, Test Settings and Test Results.
        /// </summary>
        protected override TreeNode InitReportTree()
        {
            TreeNode treeNode2 = new TreeNode();
            TreeNode treeNode3 = new TreeNode("Summary");
            TreeNode treeNode4 = new TreeNode("Detail");
            TreeNode treeNode5 = new TreeNode("Test State",
                                                new TreeNode[] { treeNode3, treeNode4 });
            TreeNode treeNode7 = new TreeNode("Persian");
            TreeNode treeNode8 = new TreeNode("Christian");
            TreeNode treeNode6 = new TreeNode("Format Type",
                                                new TreeNode[] { treeNode7, treeNode8 });
            TreeNode treeNode10 = new TreeNode("Start Date and Time");
            TreeNode treeNode11 = new TreeNode("End Date and Time");
            TreeNode treeNode12 = new TreeNode("Time Elapsed");
            TreeNode treeNode13 = new TreeNode("Report Date and Time");
            TreeNode treeNode9 = new TreeNode("Cases",
                                                new TreeNode[] { treeNode10, treeNode11, treeNode12, treeNode13 });
            // "Date and Time" nests Format Type and Cases, the same nesting as the
            // Abstract.Date_and_Time.Format_Type and Abstract.Date_and_Time.Cases paths that
            // InitializeReportForm sets.
            TreeNode treeNode1 = new TreeNode("Date and Time",
                                                new TreeNode[] { treeNode6,
        			                        treeNode9});
            TreeNode treeNode15 = new TreeNode("Location");
            TreeNode treeNode16 = new TreeNode("Test Module");
            TreeNode treeNode17 = new TreeNode("Comment");
            TreeNode treeNode18 = new TreeNode("Tested By");
            TreeNode treeNode14 = new TreeNode("Abstract",
                                                new TreeNode[] { treeNode5,
        			                        treeNode1,
        			                        treeNode15,
        			                        treeNode16,
        			                        treeNode17,
        			                        treeNode18});
            TreeNode treeNode21 = new TreeNode("Substation/Bay");
            TreeNode treeNode22 = new TreeNode("Device");
            TreeNode treeNode23 = new TreeNode("Nominal Value");
            TreeNode treeNode24 = new TreeNode("Residual Voltage/Current Factors");
            TreeNode treeNode25 = new TreeNode("Limits");
            TreeNode treeNode26 = new TreeNode("Debounce/Deglitch Filters");
            TreeNode treeNode27 = new TreeNode("Overload Detection");
            // These labels match, with slashes and spaces turned into underscores, the
            // Device_Settings members that InitializeReportForm switches on. For example,
            // "Substation/Bay" corresponds to Substation_Bay.
            TreeNode treeNode20 = new TreeNode("Device Settings",
                                                new TreeNode[] { treeNode21,
        			                        treeNode22,
        			                        treeNode23,
        			                        treeNode24,
        			                        treeNode25,
        			                        treeNode26,
        			                        treeNode27});
            TreeNode treeNode28 = new TreeNode("Other RIO Functions");
            TreeNode treeNode19 = new TreeNode("Test Object - General Data",
                                                new TreeNode[] { treeNode20,
        			                        treeNode28});
            TreeNode treeNode29 = new TreeNode("Test Object - Meter Parameters");
            TreeNode treeNode31 = new TreeNode("Test Equipment");
            TreeNode treeNode32 = new TreeNode("Hardware Check");
            TreeNode treeNode33 = new TreeNode("Analog Outputs");
            TreeNode treeNode34 = new TreeNode("Binary/Analog Inputs");
            TreeNode treeNode35 = new TreeNode("Binary Outputs");
            TreeNode treeNode36 = new TreeNode("Analog DC Input");
            TreeNode treeNode30 = new TreeNode("Hardware Configuration",
                                                new TreeNode[] { treeNode31,
        			                        treeNode32,
        			                        treeNode33,
        			                        treeNode34,
        			                        treeNode35,
        			                        treeNode36});
            TreeNode treeNode37 = new TreeNode("Linked XRIO References");
            TreeNode treeNode39 = new TreeNode("Test model");
            TreeNode treeNode40 = new TreeNode("Fault Inception");
            TreeNode treeNode41 = new TreeNode("Times");
            TreeNode treeNode42 = new TreeNode("Other");
            TreeNode treeNode43 = new TreeNode("Auxiliary Binary Outputs");
            TreeNode treeNode44 = new TreeNode("Trigger Details");
            TreeNode treeNode38 = new TreeNode("Test Settings",
                                                new TreeNode[] { treeNode39,
        			                        treeNode40,
        			                        treeNode41,
        			                        treeNode42,
        			                        treeNode43,
        			                        treeNode44});
            TreeNode treeNode46 = new TreeNode("Table");
            TreeNode treeNode47 = new TreeNode("Signal view");
            TreeNode treeNode45 = new TreeNode("Shot Test",
                                                new TreeNode[] { treeNode46,
        			                        treeNode47});
            TreeNode treeNode48 = new TreeNode("DC Power Graph");
            TreeNode treeNode49 = new TreeNode("Test Results",
                                                new TreeNode[] { treeNode45,
        			                        treeNode48});
            // The root is built last because its constructor needs all seven section nodes already
            // filled with their children.
            TreeNode treeNode0 = new TreeNode("AMProMeter",
                                                new TreeNode[] { treeNode14,
        			                        treeNode19,
        			                        treeNode29,
        			                        treeNode30,
        			                        treeNode37,
        			                        treeNode38,
        			                        treeNode49});
            // A second pass sets Name, StateImageIndex and Text on every node in the tree. Text
            // repeats the constructor label, and every node starts at state image 0, the first
            // image in the StateImageList of whichever TreeView shows the tree.
            treeNode3.Name = "Node0";
            treeNode3.StateImageIndex = 0;
            treeNode3.Text = "Summary";
            treeNode4.Name = "Node1";
            treeNode4.StateImageIndex = 0;
            treeNode4.Text = "Detail";
            treeNode5.Name = "Node46";
            treeNode5.StateImageIndex = 0;
            treeNode5.Text = "Test State";
            treeNode7.Name = "Node2";
            treeNode7.StateImageIndex = 0;
            treeNode7.Text = "Persian";
            treeNode8.Name = "Node3";
            treeNode8.StateImageIndex = 0;
            treeNode8.Text = "Christian";
            // Name values repeat across the tree; for example, Node0 is given to this node, the
            // root and several others. A keyed lookup such as TreeNodeCollection.Find by name can
            // therefore return more than one node, while the Text labels are all distinct.
            treeNode6.Name = "Node0";
            treeNode6.StateImageIndex = 0;
            treeNode6.Text = "Format Type";
            treeNode10.Name = "Node4";
            treeNode10.StateImageIndex = 0;
            treeNode10.Text = "Start Date and Time";
            treeNode11.Name = "Node5";
            treeNode11.StateImageIndex = 0;
            treeNode11.Text = "End Date and Time";
            treeNode12.Name = "Node6";
            treeNode12.StateImageIndex = 0;
            treeNode12.Text = "Time Elapsed";
            treeNode13.Name = "Node7";
            treeNode13.StateImageIndex = 0;
            treeNode13.Text = "Report Date and Time";
            treeNode9.Name = "Node1";
            treeNode9.StateImageIndex = 0;
            treeNode9.Text = "Cases";
            treeNode1.Name = "Node0";
            treeNode1.StateImageIndex = 0;
            treeNode1.Text = "Date and Time";
            treeNode15.Name = "Node0";
            treeNode15.StateImageIndex = 0;
            treeNode15.Text = "Location";
            treeNode16.Name = "Node8";
            treeNode16.StateImageIndex = 0;
            treeNode16.Text = "Test Module";
            treeNode17.Name = "Node7";
            treeNode17.StateImageIndex = 0;
            treeNode17.Text = "Comment";
            treeNode18.Name = "Node0";
            treeNode18.StateImageIndex = 0;
            treeNode18.Text = "Tested By";
            treeNode14.Name = "Node0";
            treeNode14.StateImageIndex = 0;
            treeNode14.Text = "Abstract";
            treeNode21.Name = "Node1";
            treeNode21.StateImageIndex = 0;
            treeNode21.Text = "Substation/Bay";
            treeNode22.Name = "Node2";
            treeNode22.StateImageIndex = 0;
            treeNode22.Text = "Device";
            treeNode23.Name = "Node3";
            treeNode23.StateImageIndex = 0;
            treeNode23.Text = "Nominal Value";
            treeNode24.Name = "Node4";
            treeNode24.StateImageIndex = 0;
            treeNode24.Text = "Residual Voltage/Current Factors";
            treeNode25.Name = "Node5";
            treeNode25.StateImageIndex = 0;
            treeNode25.Text = "Limits";
            treeNode26.Name = "Node6";
            treeNode26.StateImageIndex = 0;
            treeNode26.Text = "Debounce/Deglitch Filters";
            treeNode27.Name = "Node7";
            treeNode27.StateImageIndex = 0;
            treeNode27.Text = "Overload Detection";
            treeNode20.Name = "Node11";
            treeNode20.StateImageIndex = 0;
            treeNode20.Text = "Device Settings";
            treeNode28.Name = "Node13";
            treeNode28.StateImageIndex = 0;
            treeNode28.Text = "Other RIO Functions";
            treeNode19.Name = "Node3";
            treeNode19.StateImageIndex = 0;
            treeNode19.Text = "Test Object - General Data";
            treeNode29.Name = "Node4";
            treeNode29.StateImageIndex = 0;
            treeNode29.Text = "Test Object - Meter Parameters";
            treeNode31.Name = "Node24";
            treeNode31.StateImageIndex = 0;
            treeNode31.Text = "Test Equipment";
            treeNode32.Name = "Node25";
            treeNode32.StateImageIndex = 0;
            treeNode32.Text = "Hardware Check";
            treeNode33.Name = "Node26";
            treeNode33.StateImageIndex = 0;
            treeNode33.Text = "Analog Outputs";
            treeNode34.Name = "Node27";
            treeNode34.StateImageIndex = 0;
            treeNode34.Text = "Binary/Analog Inputs";
            treeNode35.Name = "Node28";
            treeNode35.StateImageIndex = 0;
            treeNode35.Text = "Binary Outputs";
            treeNode36.Name = "Node29";
            treeNode36.StateImageIndex = 0;
            treeNode36.Text = "Analog DC Input";
            treeNode30.Name = "Node5";
            treeNode30.StateImageIndex = 0;
            treeNode30.Text = "Hardware Configuration";
            treeNode37.Name = "Node6";
            treeNode37.StateImageIndex = 0;
            treeNode37.Text = "Linked XRIO References";
            treeNode39.Name = "Node35";
            treeNode39.StateImageIndex = 0;
            treeNode39.Text = "Test model";
            treeNode40.Name = "Node36";
            treeNode40.StateImageIndex = 0;
            treeNode40.Text = "Fault Inception";
            treeNode41.Name = "Node37";
            treeNode41.StateImageIndex = 0;
            treeNode41.Text = "Times";
            treeNode42.Name = "Node38";
            treeNode42.StateImageIndex = 0;
            treeNode42.Text = "Other";
            treeNode43.Name = "Node1";
            treeNode43.StateImageIndex = 0;
            treeNode43.Text = "Auxiliary Binary Outputs";
            treeNode44.Name = "Node8";
            treeNode44.StateImageIndex = 0;
            treeNode44.Text = "Trigger Details";
            treeNode38.Name = "Node9";
            treeNode38.StateImageIndex = 0;
            treeNode38.Text = "Test Settings";
            treeNode46.Name = "Node49";
            treeNode46.StateImageIndex = 0;
            treeNode46.Text = "Table";
            treeNode47.Name = "Node0";
            treeNode47.StateImageIndex = 0;
            treeNode47.Text = "Signal view";
            treeNode45.Name = "Node42";
            treeNode45.StateImageIndex = 0;
            treeNode45.Text = "Shot Test";
            treeNode48.Name = "Node0";
            treeNode48.StateImageIndex = 0;
            treeNode48.Text = "DC Power Graph";
            treeNode49.Name = "Node10";
            treeNode49.StateImageIndex = 0;
            treeNode49.Text = "Test Results";
            // The root's Text is the only label at depth zero, so code walking from
            // ReportTree_RootNode starts under "AMProMeter".
            treeNode0.Name = "Node0";
            treeNode0.StateImageIndex = 0;
            treeNode0.Text = "AMProMeter";
            return treeNode0;
        }

        /// <summary>
        /// Factory override that lets base ReportSettings code create a new object of this concrete
        /// type from a type value. The result gets a freshly built section tree from the
        /// constructor.
        /// </summary>
        public override ReportSettings New(ReportAndSettingTypes type)
        {
            return new MeterReportSettings(type);
        }

        #region IXmlProvider

        /// <summary>
        /// Nests the base class XML, built with forReport set to false, as the only child of a
        /// MeterReportSettings element. LoadXml relies on this layout because it reads the
        /// wrapper's first node.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement xml = new XElement(XName.Get("MeterReportSettings"));

            xml.Add(base.GetXml(false));
            return xml;
        }

        /// <summary>
        /// Accepts only the wrapper written by GetXml: its first child node is cast to XElement and
        /// passed to base.LoadXml. A root with any other local name is not loaded. Instead it adds
        /// a Warning that carries the expected tag, the actual name and the element path from
        /// Utilities.GetPath.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            string myTag = "MeterReportSettings";
            try
            {
                if (xElement.Name.LocalName == myTag)
                {
                    XElement element = xElement;
                    if (xElement.Name.LocalName == myTag)
                        element = (XElement)xElement.FirstNode;

                    base.LoadXml(element);
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", myTag,
                            xElement.Name.LocalName,
                            Utilities.GetPath(xElement, "/", false),
                            ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception from the cast or from base.LoadXml is caught and turned into the
                // same "Invalid element" warning. A malformed file therefore does not stop
                // loading, and the caller sees the problem only through ErrorWarnings.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", myTag,
                            xElement.Name.LocalName,
                            Utilities.GetPath(xElement, "/", false),
                            ErrorWarningTypes.Warning));
            }
        
        }

        #endregion IXmlProvider

        /// <summary>
        /// Creates the meter-specific form type with an empty title and lets its own LoadXml fill
        /// it from the element. Base code receives an AMProMeterReportDefenitionData through the
        /// ReportDefenitionData return type.
        /// </summary>
        public override ReportDefenitionData LoadReportForm(XElement element)
        {
            AMProMeterReportDefenitionData reportForm = new AMProMeterReportDefenitionData("");
            reportForm.LoadXml(element);
            return reportForm;
        }

        #region Clone
        /// <summary>
        /// How deep the copy goes depends on the base copy constructor; this override only ensures
        /// the copy is a MeterReportSettings rather than the base type.
        /// </summary>
        public override object Clone()
        {
            return new MeterReportSettings(this);
        }
        #endregion Clone

        /// <summary>
        /// Assigns the new untitled form to ReportForm before initializing it, so the defaults land
        /// on the object ReportForm now refers to.
        /// </summary>
        protected override void AddNewReportForm()
        {
            ReportForm = new AMProMeterReportDefenitionData("");
            InitializeReportForm(ReportForm);
        }

        /// <summary>
        /// Adds the titled template form to ReportForms before filling it, so the list holds the
        /// same object that the switch then initializes. Titles are matched exactly and
        /// case-sensitively. Only "Short Form" and "Long Form" get an initializer; any other title
        /// is still added, keeping the values the data class's constructor gives it.
        /// </summary>
        protected override void AddNewReportForm(string title)
        {
            var templateForm = new AMProMeterReportDefenitionData(title);
            ReportForms.Add(templateForm);

            switch (title)
            {
                case "Short Form":
                    InitializeShortReportForm(templateForm);
                    break;

                case "Long Form":
                    InitializeLongReportForm(templateForm);
                    break;
            }
        }

        /// <summary>
        /// Precondition: the argument must be an AMProMeterReportDefenitionData. The as cast gives
        /// null for any other type, and the first assignment then throws NullReferenceException.
        /// Only the options set here are switched on; every other option keeps the value the data
        /// class gives it.
        /// </summary>
        protected override void InitializeReportForm(ReportDefenitionData reportForms)
        {
            AMProMeterReportDefenitionData amproMeterReportDefenitionData =
                reportForms as AMProMeterReportDefenitionData;
            // Both test-state views are on, but among the date formats only Persian is on, and
            // among the date cases only the report date and time.
            amproMeterReportDefenitionData.Abstract.Test_State.Detail = true;
            amproMeterReportDefenitionData.Abstract.Test_State.Summary = true;
            amproMeterReportDefenitionData.Abstract.Date_and_Time.Format_Type.Persian = true;
            amproMeterReportDefenitionData.Abstract.Date_and_Time.Cases.Report_Date_and_Time = true;
            amproMeterReportDefenitionData.Abstract.Test_Module = true;
            amproMeterReportDefenitionData.Abstract.Comment = true;
            // Of the Abstract items, Location is the only one not switched on here.
            amproMeterReportDefenitionData.Abstract.Tested_By = true;
            // All seven Device Settings entries are switched on. Other RIO Functions, the meter
            // parameters, the hardware configuration and the test settings are left untouched.
            amproMeterReportDefenitionData.Test_Object___General_Data.Device_Settings.
                            Substation_Bay = true;
            amproMeterReportDefenitionData.Test_Object___General_Data.Device_Settings.
                            Device = true;
            amproMeterReportDefenitionData.Test_Object___General_Data.Device_Settings.
                            Nominal_Value = true;
            amproMeterReportDefenitionData.Test_Object___General_Data.Device_Settings.
                            Residual_Voltage_Current_Factors = true;
            amproMeterReportDefenitionData.Test_Object___General_Data.Device_Settings.
                            Limits = true;
            amproMeterReportDefenitionData.Test_Object___General_Data.Device_Settings.
                            Debounce_Deglitch_Filters = true;
            amproMeterReportDefenitionData.Test_Object___General_Data.Device_Settings.
                            Overload_Detection = true;
            amproMeterReportDefenitionData.Linked_XRIO_References = true;
            // Of the test results, only the shot test table is on; Signal view and DC Power Graph
            // are left unset.
            amproMeterReportDefenitionData.Test_Results.Shot_Test.Table = true;

        }

        /// <summary>
        /// Has no body, so a form titled "Short Form" in AddNewReportForm(string) keeps whatever
        /// values the AMProMeterReportDefenitionData constructor gives it. The same holds for "Long
        /// Form" and InitializeLongReportForm below.
        /// </summary>
        protected override void InitializeShortReportForm(ReportDefenitionData reportForm)
        {
        }

        protected override void InitializeLongReportForm(ReportDefenitionData reportForms)
        {
        }

    }
}
