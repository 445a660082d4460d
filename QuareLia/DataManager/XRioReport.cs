/*
 * Turns the settings of one protection test object into an HTML report fragment, choosing sections
 * from the ticked options of a report form. GenerateHTML is the entry point. It resets the heading
 * counters, the output string and the shared row list, then walks the option tree family by
 * family, switching GlobalSetting before each family and appending the text of one builder method
 * per ticked option. Each builder fills RA_inputData with rows of cell strings read from RioData
 * and turns them into headings, tables and images through the Utilities helpers, returning the
 * result through the shared str field. Heading numbers pass through the four RA_counter fields by
 * reference, so the order in which builders run decides the numbering. Builders read XRio,
 * ReportSettings, ImagePath, ContinuousHeadingNumber and, for custom reports,
 * XRioBlockReportItems, so these must be set before a report is produced.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Global;
using QuareLia.Rio;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// An instance keeps mutable state between calls: the heading counters, the row list, the str
    /// buffer, RA_dataHTML and GlobalSetting. Two reports built at the same time on one instance
    /// would interleave in these fields. A builder called while another is running would overwrite
    /// str.
    /// </summary>
    public class XRioReport : IDisposable
    {
        /// <summary>
        /// The four counters are public fields rather than properties because each is passed with
        /// ref to Utilities.ReportAddHeader, and C# does not allow a property to be passed by
        /// reference. Every heading call in this class passes all four in the same order, so a
        /// heading added anywhere shifts the numbers that later headings receive.
        /// </summary>
        public int RA_counter1 = 0;
        public int RA_counter2 = 0;
        public int RA_counter3 = 0;
        public int RA_counter4 = 0;

        /// <summary>
        /// ReportSettings is the root from which the report form and its document settings are
        /// read. If it is set to null, the ReportForm getter throws a NullReferenceException, and
        /// so does every builder, because each reaches ReportDocumentSettings through it.
        /// </summary>
        public ReportSettings ReportSettings { get; set; }
        /// <summary>
        /// Most builders reach the document settings through this property. The Substation/Bay,
        /// Device and Custom Report headings, and the ShowBorder reads of the General Data and
        /// distance system tables, go through ReportSettings.ReportForm instead.
        /// </summary>
        public DorvaVioTestObjectReportDefenitionData ReportForm
        {
            // The cast uses "as", so this property returns null when ReportSettings holds a
            // different report-definition type. GenerateHTML then fails on its first access to
            // ReportForm._checked.
            get { return ReportSettings.ReportForm as DorvaVioTestObjectReportDefenitionData; }
            // Assigning ReportForm writes straight into ReportSettings.ReportForm, so the new form
            // replaces the one held by the settings object. The builders that read
            // ReportSettings.ReportForm directly see the new form as well.
            set { ReportSettings.ReportForm = value; }
        }
        /// <summary>
        /// RA_dataHTML accumulates the whole report while GenerateHTML runs. Each ticked section's
        /// text is appended to it with +=, and the finished value is also what GenerateHTML
        /// returns, so reading this property after the call gives the same string.
        /// </summary>
        public string RA_dataHTML { get; set; }
        /// <summary>
        /// Each inner list is one table row and each string is one cell, in column order. Most
        /// builders call Clear and refill it. The Graphic builder's no-zones branch and the two
        /// overcurrent image builders assign a fresh list instead, so after they run this property
        /// refers to a different object than before.
        /// </summary>
        public List<List<string>> RA_inputData { get; set; }
        /// <summary>
        /// WorkSpace is read only by FileName, which in turn supplies the text of the top-level H1
        /// heading.
        /// </summary>
        public string WorkSpace { get; set; }
        /// <summary>
        /// The file name is the last backslash-separated segment of WorkSpace, with empty segments
        /// dropped. For example, "C:\\jobs\\relay1\\" gives "relay1". A null or blank WorkSpace
        /// gives "".
        /// </summary>
        public string FileName
        {
            get
            {
                string fileName = "";
                // The Trim check repeats what IsNullOrEmpty does not cover, which is whitespace. A
                // path that is only separators, such as "\\\\", still reaches Last() with an empty
                // sequence and throws.
                if (!string.IsNullOrEmpty(WorkSpace) && WorkSpace.Trim() != "")
                    fileName = WorkSpace.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries).Last();
                return fileName;
            }
        }
        /// <summary>
        /// XRio supplies every value shown in the report. Most builders go through RioData, while
        /// the overcurrent Elements builder reads XRio.Rio directly; both reach the same object.
        /// The default constructor leaves XRio null.
        /// </summary>
        public _XRio XRio { get; set; }
        /// <summary>
        /// GlobalSetting is passed to every ToContentString call in the builders. GenerateHTML
        /// overwrites it from SWS.Settings.GlobalSettingsPackage before the first builder runs. A
        /// value supplied through the constructor is therefore used only when a builder is called
        /// directly, outside GenerateHTML.
        /// </summary>
        public GlobalSetting GlobalSetting { get; set; }
        /// <summary>
        /// This shortcut dereferences XRio directly. Every section builder therefore requires XRio
        /// to be set, either through the two-argument constructor or through the property.
        /// </summary>
        public _Rio RioData { get { return XRio.Rio; } }
        /// <summary>
        /// ImagePath is the prefix of every image file name built here: the distance graphic, the
        /// VI starting, differential and overcurrent characteristics, and the directional plane. A
        /// null value concatenates as an empty string in C#, so the names then carry no directory
        /// part.
        /// </summary>
        public string ImagePath { get; set; }
        /// <summary>
        /// Each item supplies isSelected, a title and a ready-made table. The list is read only by
        /// the Custom Report builder, which GenerateHTML calls once for each family whose
        /// Custom_Report option is ticked.
        /// </summary>
        public List<XRio_Block_Report> XRioBlockReportItems { get; set; }


        /// <summary>
        /// No other builder reads IsRelative. The remaining ToContentString calls pass either false
        /// or the literal "+∞" in the same argument position.
        /// </summary>
        public string IsRelative { get; set; }
        /// <summary>
        /// GenerateHTML copies its continuousHeadingNumber argument here, because the builders take
        /// no parameters and read this property instead. A builder called on its own uses whatever
        /// value the last GenerateHTML call stored, or null on a new instance.
        /// </summary>
        public string ContinuousHeadingNumber { get; set; }

        /// <summary>
        /// This field is a buffer shared by all section builders. Each builder resets it to "" and
        /// returns it, so the builders are not reentrant and must not call one another while
        /// building.
        /// </summary>
        string str = "";

        /// <summary>
        /// The default constructor always installs test-object report settings. Because of this,
        /// the ReportForm cast succeeds unless ReportSettings is replaced later.
        /// </summary>
        public XRioReport()
        {
            this.ReportSettings = new TestObjectReportSettings(ReportAndSettingTypes.TestObject);
        }
        /// <summary>
        /// The chained call to this() runs first, so ReportSettings exists before XRio and
        /// GlobalSetting are stored. GenerateHTML overwrites the GlobalSetting stored here before
        /// any value is formatted.
        /// </summary>
        public XRioReport(_XRio xRio, GlobalSetting globalSetting) : this()
        {
            XRio = xRio;
            this.GlobalSetting = globalSetting;
        }

        ~XRioReport()
        {
        }
        /// <summary>
        /// GenerateHTML reads the form's flags afresh on each call, so changes made to the form
        /// between calls show up in the next report. For example, suppose the top option, the
        /// Distance family, its System_Settings group and its System_Parameters option are ticked
        /// and nothing else. The output is then the H1 test-object heading, the H2 distance
        /// heading, the H3 "System Settings: " heading, and the H4 "System Parameters" heading
        /// followed by its table.
        /// </summary>
        public string GenerateHTML(string continuousHeadingNumber)
        {
            // The four heading counters hold the running numbering state that ReportAddHeader
            // advances by reference. They are reset here so that each call to GenerateHTML numbers
            // its headings from scratch rather than continuing from a previous report.
            RA_counter1 = 0;
            RA_counter2 = 0;
            RA_counter3 = 0;
            RA_counter4 = 0;
            // This assignment must happen before any builder runs, because the builders read
            // ContinuousHeadingNumber while GenerateHTML itself passes the parameter. Both
            // therefore carry the same value for this report.
            ContinuousHeadingNumber = continuousHeadingNumber;
            // RA_inputData is replaced with a new list here. The section builders only Clear it
            // and refill it, so this is what guarantees the list is non-null before the first
            // builder runs.
            RA_inputData = new List<List<string>>();
            RA_dataHTML = "";

            // Everything below is emitted only when the report form's top-level option is ticked.
            // When it is not, the result is the empty string, because RA_dataHTML was reset just
            // above.
            if (ReportForm._checked)
            {
                // The H1 heading is added before any family is checked, so a report with the top
                // option ticked but no family ticked still contains this one heading. With
                // WorkSpace "D:\\data\\bay7" the heading text is "Test Object: bay7".
                RA_dataHTML += Utilities.ReportAddHeader("Test Object: " + FileName, LevelIncludeNumber.H1, ReportForm.ReportDocumentSettings.ReportIncludeNumber, continuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

                #region XRio/Rio Report
                // GlobalSetting is reassigned before each family of sections. Every
                // ToContentString call below formats its values with whatever GlobalSetting is
                // current. If a section is moved into another region, its numbers will be
                // formatted with that region's settings.
                this.GlobalSetting = SWS.Settings.GlobalSettingsPackage.SequencerGlobalSettings;

                // Each family has the same shape. Its _checked flag gates an H2 heading, option
                // groups with their own _checked flag add an H3 heading, and plain boolean options
                // call a builder directly. A family whose flag is clear contributes nothing,
                // whatever its inner options hold.
                if (ReportForm.Test_Object___General_Data._checked)
                {
                    RA_dataHTML += Utilities.ReportAddHeader("Test Object - General Data: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, continuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    // The "Device Settings: " heading is added as soon as the group is ticked. If
                    // none of its seven options is ticked, the heading appears with nothing under
                    // it.
                    if (ReportForm.Test_Object___General_Data.Device_Settings._checked)
                    {
                        RA_dataHTML += Utilities.ReportAddHeader("Device Settings: ", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, continuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Substation_Bay)
                        {
                            RA_dataHTML += ___ReportForm_Test_Object___General_Data_Device_Settings_Substation_Bay();
                        }
                        // The order of these checks fixes both the order of the tables and the
                        // numbers of their headings. Moving one check earlier or later renumbers
                        // the headings after it, because each builder passes the shared counters
                        // to ReportAddHeader when it adds its own heading.
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Device)
                        {
                            RA_dataHTML += ___ReportForm_Test_Object___General_Data_Device_Settings_Device();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Nominal_Value)
                        {
                            RA_dataHTML += ___ReportForm_Test_Object___General_Data_Device_Settings_Nominal_Value();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Residual_Voltage_Current_Factors)
                        {
                            RA_dataHTML += ___ReportForm_Test_Object___General_Data_Device_Settings_Residual_Voltage_Current_Factors();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Limits)
                        {
                            RA_dataHTML += ___ReportForm_Test_Object___General_Data_Device_Settings_Limits();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Debounce_Deglitch_Filters)
                        {
                            RA_dataHTML += ___ReportForm_Test_Object___General_Data_Device_Settings_Debounce_Deglitch_Filters();
                        }
                        if (ReportForm.Test_Object___General_Data.Device_Settings.Overload_Detection)
                        {
                            RA_dataHTML += ___ReportForm_Test_Object___General_Data_Device_Settings_Overload_Detection();
                        }
                    }
                    // Other RIO Functions sits beside the Device Settings group, not inside it.
                    // Its builder adds its own H3 heading, at the same level as the "Device
                    // Settings: " heading.
                    if (ReportForm.Test_Object___General_Data.Other_RIO_Functions)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object___General_Data_Other_RIO_Functions();
                    }
                }


                #region Distance 
                // This switches the number formatting to the distance settings. It must come
                // before any distance table is built, because the General Data tables above were
                // formatted with the sequencer settings.
                this.GlobalSetting = SWS.Settings.GlobalSettingsPackage.DistanceGlobalSettings;

                if (ReportForm.Test_Object___Distance_Parameters._checked)
                {
                    RA_dataHTML += Utilities.ReportAddHeader("Test Object - Distance Parameters: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, continuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                    // As with Device Settings, ticking this group adds its H3 heading even when
                    // none of the three options beneath it is ticked.
                    if (ReportForm.Test_Object___Distance_Parameters.System_Settings._checked)
                    {
                        RA_dataHTML += Utilities.ReportAddHeader("System Settings: ", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, continuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                        if (ReportForm.Test_Object___Distance_Parameters.System_Settings.System_Parameters)
                        {
                            RA_dataHTML += ___ReportForm_Test_Object___Distance_Parameters_System_Settings_System_Parameters();
                        }
                        if (ReportForm.Test_Object___Distance_Parameters.System_Settings.Tolerances)
                        {
                            RA_dataHTML += ___ReportForm_Test_Object___Distance_Parameters_System_Settings_Tolerances();
                        }
                        if (ReportForm.Test_Object___Distance_Parameters.System_Settings.Grounding_Factor)
                        {
                            RA_dataHTML += ___ReportForm_Test_Object___Distance_Parameters_System_Settings_Grounding_Factor();
                        }
                    }
                    // The Table and Graphic options are independent. Both scan only the enabled
                    // zones, but Graphic also checks ZoneActive before it shows the image.
                    if (ReportForm.Test_Object___Distance_Parameters.Zone_Settings._checked)
                    {
                        RA_dataHTML += Utilities.ReportAddHeader("Zone Settings: ", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, continuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                        if (ReportForm.Test_Object___Distance_Parameters.Zone_Settings.Table)
                        {
                            RA_dataHTML += ___ReportForm_Test_Object___Distance_Parameters_Zone_Settings_Table();
                        }
                        if (ReportForm.Test_Object___Distance_Parameters.Zone_Settings.Graphic)
                        {
                            RA_dataHTML += ___ReportForm_Test_Object___Distance_Parameters_Zone_Settings_Graphic();
                        }
                    }
                    if (ReportForm.Test_Object___Distance_Parameters.Custom_Report)
                    {
                        // The same custom-report block is appended in every family whose
                        // Custom_Report box is ticked. If several are ticked, the selected custom
                        // items appear several times in the one document.
                        RA_dataHTML += ___ReportForm_Test_Object____Custom_Report();
                    }
                }
                #endregion

                #region Differential Normal

                // This switches the formatting to the differential-normal settings. It also
                // happens when that section is unticked, so the active GlobalSetting after this
                // method returns is always the last one assigned, VIStarting.
                this.GlobalSetting = SWS.Settings.GlobalSettingsPackage.DifferentialNormalGlobalSettings;

                if (ReportForm.Test_Object___Differential_Normal_Parameters._checked)
                {
                    RA_dataHTML += Utilities.ReportAddHeader("Test Object - Differential Normal Parameters: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, continuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

                    // This family has no H3 group heading of its own. Each of its builders starts
                    // with an H3 heading, so Protected Object, CT, Protection Device and
                    // Characteristic appear as siblings directly below the H2 heading.
                    if (ReportForm.Test_Object___Differential_Normal_Parameters.Protected_Object)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object___Differential_Normal_Parameters_Protected_Object();
                    }
                    if (ReportForm.Test_Object___Differential_Normal_Parameters.CT)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object___Differential_Normal_Parameters_CT();
                    }
                    if (ReportForm.Test_Object___Differential_Normal_Parameters.Protection_Device)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object___Differential_Normal_Parameters_Protection_Device();
                    }
                    // Unlike the harmonic branch, Characteristic here is an option group with its
                    // own _checked flag. The LE, LL and All sub-options are read inside the
                    // builder.
                    if (ReportForm.Test_Object___Differential_Normal_Parameters.Characteristic._checked)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object___Differential_Normal_Parameters_Characteristic();
                    }
                    if (ReportForm.Test_Object___Differential_Normal_Parameters.Custom_Report)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object____Custom_Report();
                    }
                }

                #endregion

                #region Differential Harmonic

                // This switches to the harmonic settings. The differential builders read the same
                // RioData.Differential data in both regions, so the normal and harmonic tables
                // differ only in this formatting.
                this.GlobalSetting = SWS.Settings.GlobalSettingsPackage.DifferentialHarmonicGlobalSettings;

                if (ReportForm.Test_Object___Differential_Harmonic_Parameters._checked)
                {
                    RA_dataHTML += Utilities.ReportAddHeader("Test Object - Differential Harmonic Parameters: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, continuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

                    if (ReportForm.Test_Object___Differential_Harmonic_Parameters.Protected_Object)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object___Differential_Harmonic_Parameters_Protected_Object();
                    }
                    if (ReportForm.Test_Object___Differential_Harmonic_Parameters.CT)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object___Differential_Harmonic_Parameters_CT();
                    }
                    if (ReportForm.Test_Object___Differential_Harmonic_Parameters.Protection_Device)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object___Differential_Harmonic_Parameters_Protection_Device();
                    }
                    // When ticked, the harmonic characteristic builder adds its H3 heading and one
                    // image, with no LE, LL or All choices.
                    if (ReportForm.Test_Object___Differential_Harmonic_Parameters.Characteristic)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object___Differential_Harmonic_Parameters_Characteristic();
                    }
                    if (ReportForm.Test_Object___Differential_Harmonic_Parameters.Custom_Report)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object____Custom_Report();
                    }
                }

                #endregion

                #region Overcurrent

                // This switches to the overcurrent settings before the element and tolerance
                // tables are formatted.
                this.GlobalSetting = SWS.Settings.GlobalSettingsPackage.OvercurrentGlobalSettings;

                if (ReportForm.Test_Object___Overcurrent_Parameters._checked)
                {
                    RA_dataHTML += Utilities.ReportAddHeader("Test Object - Overcurrent Parameters: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, continuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

                    // Elements and Tolerances take no arguments, while the two image builders
                    // below take a fault type and an angle Content.
                    if (ReportForm.Test_Object___Overcurrent_Parameters.Elements)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object___Overcurrent_Parameters_Elements();
                    }
                    if (ReportForm.Test_Object___Overcurrent_Parameters.Tolerances)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object___Overcurrent_Parameters_Tolerances();
                    }
                    if (ReportForm.Test_Object___Overcurrent_Parameters.Characteristics)
                    {
                        // The characteristic builders are called with fault type 0 and a
                        // placeholder Content. Whatever that Content renders to appears after
                        // "Angle=" in the note above the image.
                        RA_dataHTML += ___ReportForm_Test_Object___Overcurrent_Parameters_Characteristics(0, new Content(FormatTypes.Angle, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false, Multipliers.NoMultiplier));
                    }
                    // Directional_Plane receives the same fault type and the same Content argument
                    // as Characteristics, so both notes read alike. They differ in the heading
                    // text, the image file and the image width.
                    if (ReportForm.Test_Object___Overcurrent_Parameters.Directional_Plane)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object___Overcurrent_Parameters_Directional_Plane(0, new Content(FormatTypes.Angle, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false, Multipliers.NoMultiplier));
                    }
                    if (ReportForm.Test_Object___Overcurrent_Parameters.Custom_Report)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object____Custom_Report();
                    }
                }

                #endregion

                #region VI Starting

                // This switches to the VI starting settings. After GenerateHTML returns,
                // GlobalSetting is left holding this value.
                this.GlobalSetting = SWS.Settings.GlobalSettingsPackage.VIStartingGlobalSettings;

                if (ReportForm.Test_Object___VI_Starting_Parameters._checked)
                {
                    RA_dataHTML += Utilities.ReportAddHeader("Test Object - VI Starting Parameters: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, continuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

                    // The Setting builder adds an H3 heading and then two H4 headings of its own,
                    // so ticking it passes the counters to ReportAddHeader three times.
                    if (ReportForm.Test_Object___VI_Starting_Parameters.Setting)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object___VI_Starting_Parameters_Setting();
                    }
                    if (ReportForm.Test_Object___VI_Starting_Parameters.Characteristic)
                    {
                        // The builder checks this same Characteristic flag again before it adds
                        // the image. Through this path that inner check always passes.
                        RA_dataHTML += ___ReportForm_Test_Object___VI_Starting_Parameters_Characteristic();
                    }
                    if (ReportForm.Test_Object___VI_Starting_Parameters.Custom_Report)
                    {
                        RA_dataHTML += ___ReportForm_Test_Object____Custom_Report();
                    }
                }

                #endregion
                #endregion
            }

            // When the top option is ticked, the returned string is the concatenation of the
            // sections in the order in which the checks above run.
            return RA_dataHTML;
        }


        /// <summary>
        /// The Substation/Bay block is skipped entirely, heading included, when all four location
        /// fields are null or whitespace. In that case the heading counters do not advance.
        /// </summary>
        public string ___ReportForm_Test_Object___General_Data_Device_Settings_Substation_Bay()
        {
            str = "";
            // IsNullOrWhiteSpace treats a field of spaces as blank. For example, Substation set to
            // "  " with the other three null skips the whole block. Bay set to "B1" alone is
            // enough to emit both rows, with the remaining cells holding the unset values as they
            // are.
            if (!string.IsNullOrWhiteSpace(RioData.Device.Location.Substation)
         || !string.IsNullOrWhiteSpace(RioData.Device.Location.SubstationAddress)
         || !string.IsNullOrWhiteSpace(RioData.Device.Location.Bay)
         || !string.IsNullOrWhiteSpace(RioData.Device.Location.BayAddress))
            {
                // This builder and the Device builder read the settings through
                // ReportSettings.ReportForm, not through the ReportForm property. Both paths reach
                // the same object.
                str += Utilities.ReportAddHeader("Substation/Bay", LevelIncludeNumber.H4, ReportSettings.ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                // Clear keeps the list instance that GenerateHTML created. If this builder, or any
                // other that calls Clear, is used directly on an instance where RA_inputData was
                // never assigned, the call on a null list throws a NullReferenceException.
                RA_inputData.Clear();
                // Each row uses five columns: an empty 10-wide indent cell, then two label/value
                // pairs. The width array must keep the same length as the rows.
                RA_inputData.Add(new List<string> { "", "Substation:", RioData.Device.Location.Substation, "Substation address:", RioData.Device.Location.SubstationAddress });
                RA_inputData.Add(new List<string> { "", "Bay:", RioData.Device.Location.Bay, "Bay Address:", RioData.Device.Location.BayAddress });
                // ShowBorder is forwarded as the helper's first argument, so the border choice for
                // this table comes from the document settings.
                str += Utilities.ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 300, 150, 300 });
            }
            return str;
        }
        /// <summary>
        /// Like Substation/Bay, this block is omitted entirely when all seven name-plate and
        /// location fields are blank. The "Additional info 1" row shows ProtectedObjectName.
        /// </summary>
        public string ___ReportForm_Test_Object___General_Data_Device_Settings_Device()
        {
            str = "";

            // One non-blank field is enough to emit all five rows. For example, a device with only
            // SerialNumber set still gets the heading and the full table, with the other cells
            // holding their values unchanged.
            if (!string.IsNullOrWhiteSpace(RioData.Device.NamePlate.DeviceModel)
        || !string.IsNullOrWhiteSpace(RioData.Device.NamePlate.Manufacturer)
        || !string.IsNullOrWhiteSpace(RioData.Device.NamePlate.DeviceType)
        || !string.IsNullOrWhiteSpace(RioData.Device.Location.DeviceAddress)
        || !string.IsNullOrWhiteSpace(RioData.Device.NamePlate.SerialNumber)
        || !string.IsNullOrWhiteSpace(RioData.Device.Location.ProtectedObjectName)
        || !string.IsNullOrWhiteSpace(RioData.Device.NamePlate.AdditionalInfo2))
            {
                str += Utilities.ReportAddHeader("Device", LevelIncludeNumber.H4, ReportSettings.ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                RA_inputData.Clear();
                RA_inputData.Add(new List<string> { "", "Name/description:", RioData.Device.NamePlate.DeviceModel, "Manufacturer:", RioData.Device.NamePlate.Manufacturer });
                RA_inputData.Add(new List<string> { "", "Device type:", RioData.Device.NamePlate.DeviceType, "Device address:", RioData.Device.Location.DeviceAddress });
                // The two trailing empty strings pad these rows to five cells, so every row
                // matches the five-entry width array.
                RA_inputData.Add(new List<string> { "", "Serial/model number:", RioData.Device.NamePlate.SerialNumber, "", "" });
                RA_inputData.Add(new List<string> { "", "Additional info 1:", RioData.Device.Location.ProtectedObjectName, "", "" });
                RA_inputData.Add(new List<string> { "", "Additional info 2:", RioData.Device.NamePlate.AdditionalInfo2, "", "" });
                str += Utilities.ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 300, 150, 300 });
            }
            return str;
        }
        /// <summary>
        /// Unlike the two blocks above, this one and the following device blocks always emit their
        /// heading and table, even when the values are empty or zero.
        /// </summary>
        public string ___ReportForm_Test_Object___General_Data_Device_Settings_Nominal_Value()
        {
            str = "";

            str += Utilities.ReportAddHeader("Nominal Value", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // Phases is turned into text with ToString, so unlike the other values in this table
            // it does not pass through GlobalSetting. The frequency, voltages and currents use the
            // sequencer settings that GenerateHTML installs for this family.
            RA_inputData.Add(new List<string> { "", "f nom:", Utilities.ToContentString(RioData.Device.NominalValues.FNom, FormatTypes.Frequency, GlobalSetting, false), "Number of phases:", RioData.Device.NominalValues.Phases.ToString() });
            // Primary and secondary values share a row: the primary value fills the third cell and
            // the secondary value the fifth.
            RA_inputData.Add(new List<string> { "", "V nom (primary):", Utilities.ToContentString(RioData.Device.NominalValues.VPrim, FormatTypes.Voltage, GlobalSetting, false), "V nom (secondary):", Utilities.ToContentString(RioData.Device.NominalValues.VNom, FormatTypes.Voltage, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "", "I nom (primary):", Utilities.ToContentString(RioData.Device.NominalValues.IPrim, FormatTypes.Current, GlobalSetting, false), "I nom (secondary):", Utilities.ToContentString(RioData.Device.NominalValues.INom, FormatTypes.Current, GlobalSetting, false) });
            str += Utilities.ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 300, 150, 300 });

            return str;
        }
        public string ___ReportForm_Test_Object___General_Data_Device_Settings_Residual_Voltage_Current_Factors()
        {
            str = "";

            str += Utilities.ReportAddHeader("Residual Voltage/Current Factors", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // Both factors use plain ToString, so GlobalSetting has no effect on how they are
            // written.
            RA_inputData.Add(new List<string> { "", "VLN / VN:", RioData.Device.ResidualFactors.VLNVN.ToString(), "IN / I nom:", RioData.Device.ResidualFactors.ININom.ToString() });
            str += Utilities.ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 300, 150, 300 });

            return str;
        }
        public string ___ReportForm_Test_Object___General_Data_Device_Settings_Limits()
        {
            str = "";

            str += Utilities.ReportAddHeader("Limits", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // VMax goes through the ToContentString overload whose last argument is the string
            // "+∞", while IMax uses the overload taking false. The two cells of this row therefore
            // pass through different overloads.
            RA_inputData.Add(new List<string> { "", "V max:", Utilities.ToContentString(RioData.Device.Limits.VMax, FormatTypes.Voltage, GlobalSetting, "+∞"), "I max:", Utilities.ToContentString(RioData.Device.Limits.IMax, FormatTypes.Current, GlobalSetting, false) });
            str += Utilities.ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 300, 150, 300 });

            return str;
        }
        public string ___ReportForm_Test_Object___General_Data_Device_Settings_Debounce_Deglitch_Filters()
        {
            str = "";

            str += Utilities.ReportAddHeader("Debounce/Deglitch Filters", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // The same split applies here. DebounceTime uses the "+∞" overload and DeglitchTime
            // the one taking false, both with FormatTypes.Time.
            RA_inputData.Add(new List<string> { "", "Debounce time:", Utilities.ToContentString(RioData.Device.Misc.DebounceTime, FormatTypes.Time, GlobalSetting, "+∞"), "Deglitch time:", Utilities.ToContentString(RioData.Device.Misc.DeglitchTime, FormatTypes.Time, GlobalSetting, false) });
            str += Utilities.ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 300, 150, 300 });

            return str;
        }
        public string ___ReportForm_Test_Object___General_Data_Device_Settings_Overload_Detection()
        {
            str = "";

            str += Utilities.ReportAddHeader("Overload Detection", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // The row has three cells: the indent, the label and the formatted suppression time.
            RA_inputData.Add(new List<string> { "", "Suppression time:", Utilities.ToContentString(RioData.Device.Misc.OverloadSupTime, FormatTypes.Time, GlobalSetting, false) });
            // This is the only device table with a single label/value pair, so its width array has
            // three entries instead of five.
            str += Utilities.ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 300 });

            return str;
        }
        /// <summary>
        /// This table uses a header row of "Description", "Name" and "Value". It is rendered with
        /// ReportAddTable_RowHeader1 rather than the borderless layout, and it ignores the
        /// ShowBorder setting.
        /// </summary>
        public string ___ReportForm_Test_Object___General_Data_Other_RIO_Functions()
        {
            str = "";
            str += Utilities.ReportAddHeader("Other RIO Functions", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // The first row is the column header. The 12, 11 and false arguments passed with this
            // table are the same three values the zone table and the overcurrent element tables
            // pass.
            RA_inputData.Add(new List<string> { "Description", "Name", "Value" });
            // The Description and Name columns carry the same text in each of these three rows.
            RA_inputData.Add(new List<string> { "CB trip time", "CB trip time", Utilities.ToContentString(RioData.CBConfiguration.TripTime, FormatTypes.Time, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "CB close time", "CB close time", Utilities.ToContentString(RioData.CBConfiguration.CloseTime, FormatTypes.Time, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "52a/b %", "52a/b %", Utilities.ToContentString(RioData.CBConfiguration.P52AB, FormatTypes.Percent_Dev, GlobalSetting, false) });
            // Three widths cover three cells: 300 for the description, 150 for the name and 100
            // for the value.
            str += Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[] { 300, 150, 100 });

            return str;
        }


        /// <summary>
        /// The line length goes through the "+∞" overload of ToContentString and is formatted as
        /// Impedance.
        /// </summary>
        public string ___ReportForm_Test_Object___Distance_Parameters_System_Settings_System_Parameters()
        {
            str = "";
            str += Utilities.ReportAddHeader("System Parameters", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // Line length is formatted as Impedance and line angle as Angle, both with the
            // distance settings installed before this family.
            RA_inputData.Add(new List<string> { "", "Line length:", Utilities.ToContentString(RioData.Distance.ProtectedObject.LineLength, FormatTypes.Impedance, GlobalSetting, "+∞"), "Line angle:", Utilities.ToContentString(RioData.Distance.ProtectedObject.LineAngle, FormatTypes.Angle, GlobalSetting, false) });
            // PTConnection and CTStarPoint are written with ToString, not through GlobalSetting,
            // so their text is whatever ToString gives for those values.
            RA_inputData.Add(new List<string> { "", "PT connection:", RioData.Distance.ProtectedObject.PTConnection.ToString(), "CT starpoint:", RioData.Distance.ProtectedObject.CTStarPoint.ToString() });
            // The embedded "\n" splits the label over two lines in the cell, provided the table
            // helper keeps newlines.
            RA_inputData.Add(new List<string> { "", "Impedance correction: \n1A/I nom:", RioData.Distance.ProtectionDevice.ImpedanceCorrection ? "yes" : "no", "", "" });
            RA_inputData.Add(new List<string> { "", "Impedances in primary: \nvalues:", RioData.Distance.ProtectionDevice.ImpedanceInPrimaryValues ? "yes" : "no", "", "" });

            // These distance tables use value columns 150 wide, narrower than the 300-wide value
            // columns of the device tables.
            str += Utilities.ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 150, 150, 150 });

            return str;
        }
        public string ___ReportForm_Test_Object___Distance_Parameters_System_Settings_Tolerances()
        {
            str = "";
            str += Utilities.ReportAddHeader("Tolerances", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // TolTRelative has no partner on its row, so the last two cells are empty to keep the
            // five-cell shape.
            RA_inputData.Add(new List<string> { "", "Tol. T rel.:", Utilities.ToContentString(RioData.Distance.ProtectionDevice.Tolerances.TolTRelative, FormatTypes.Percent_Dev, GlobalSetting, false), "", "" });
            // Absolute time tolerances are formatted as Time and the relative ones as Percent_Dev.
            // On the next row, the Z absolute tolerance is formatted as Impedance.
            RA_inputData.Add(new List<string> { "", "Tol. T abs. +:", Utilities.ToContentString(RioData.Distance.ProtectionDevice.Tolerances.TolTAbsolutePlus, FormatTypes.Time, GlobalSetting, false), "Tol. T abs. -", Utilities.ToContentString(RioData.Distance.ProtectionDevice.Tolerances.TolTAbsoluteMinus, FormatTypes.Time, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "", "Tol. Z rel.:", Utilities.ToContentString(RioData.Distance.ProtectionDevice.Tolerances.TolZRelative, FormatTypes.Percent_Dev, GlobalSetting, false), "Tol. Z abs.:", Utilities.ToContentString(RioData.Distance.ProtectionDevice.Tolerances.TolZAbsolute, FormatTypes.Impedance, GlobalSetting, false) });
            str += Utilities.ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 150, 150, 150 });

            return str;
        }
        public string ___ReportForm_Test_Object___Distance_Parameters_System_Settings_Grounding_Factor()
        {
            str = "";
            str += Utilities.ReportAddHeader("Grounding Factor", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // Only the row for the active grounding-factor mode is added. Any mode other than the
            // three listed adds no row, leaving only the arc-resistance line.
            switch (RioData.Distance.ProtectedObject.GroundingFactorMode)
            {
                case GroundingFactorModes.KL:
                    // For example, with GroundingFactorModes.KL the table has two rows: the kL
                    // magnitude and angle, then the arc-resistance row. Magnitudes here use
                    // NoUnit_Double and angles use Angle.
                    RA_inputData.Add(new List<string> { "", "kL mag.:", Utilities.ToContentString(RioData.Distance.ProtectedObject.KL_Magnitude, FormatTypes.NoUnit_Double, GlobalSetting, false), "kL angle:", Utilities.ToContentString(RioData.Distance.ProtectedObject.KL_Angle, FormatTypes.Angle, GlobalSetting, false) });
                    break;
                case GroundingFactorModes.ZNR_ZNX:
                    RA_inputData.Add(new List<string> { "", "RE/RL:", Utilities.ToContentString(RioData.Distance.ProtectedObject.ReRl, FormatTypes.NoUnit_Double, GlobalSetting, false), "XE/XL:", Utilities.ToContentString(RioData.Distance.ProtectedObject.XeXl, FormatTypes.NoUnit_Double, GlobalSetting, false) });
                    break;
                case GroundingFactorModes.Z0Z1:
                    RA_inputData.Add(new List<string> { "", "Z0/Z1 mag.:", Utilities.ToContentString(RioData.Distance.ProtectedObject.Z0Z1_Magnitude, FormatTypes.NoUnit_Double, GlobalSetting, false), "Z0/Z1 angle:", Utilities.ToContentString(RioData.Distance.ProtectedObject.Z0Z1_Angle, FormatTypes.Angle, GlobalSetting, false) });
                    break;
            }
            // This row is added after the switch whatever the mode, so it is the last row of the
            // table.
            RA_inputData.Add(new List<string> { "", "Separate arc resistance:", RioData.Distance.ProtectionDevice.SeperateArcResistance ? "yes" : "no", "", "" });
            str += Utilities.ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 150, 150, 150 });

            return str;
        }
        /// <summary>
        /// One row is added per enabled zone, after the header row. Zones are indexed with
        /// OnlyEnabledItems, so index i counts only the enabled zones. When no zone is enabled the
        /// table has just its header.
        /// </summary>
        public string ___ReportForm_Test_Object___Distance_Parameters_Zone_Settings_Table()
        {
            str = "";
            str += Utilities.ReportAddHeader("Table", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Label", "Type", "Fault loop", "Trip time", "Tol.T rel", "Tol.T abs+", "Tol.T abs-", "Tol.Z rel.", "Tol.Z abs" });
            // The enabled-only count and indexer skip disabled zones. For example, with zone A
            // enabled, B disabled and C enabled, the count is 2, index 0 yields A and index 1
            // yields C. The table then has its header and two rows.
            for (int i = 0; i < RioData.Distance.ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
            {
                // Each cell re-reads the zone through the indexer. The cells follow the header
                // order: label text, zone type, fault loop, trip time, then the five tolerances.
                RA_inputData.Add(new List<string> {
                    RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].Label.SText,
                    RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].ZoneType.ToString(),
                    RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].FaultLoop.ToString(),
                    Utilities.ToContentString(RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].TripTime, FormatTypes.Time, GlobalSetting, false),
                    Utilities.ToContentString(RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].Tolerances.TolTRelative, FormatTypes.Percent_Dev, GlobalSetting, false),
                    Utilities.ToContentString(RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].Tolerances.TolTAbsolutePlus, FormatTypes.Time, GlobalSetting, false),
                    Utilities.ToContentString(RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].Tolerances.TolTAbsoluteMinus, FormatTypes.Time, GlobalSetting, false),
                    Utilities.ToContentString(RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].Tolerances.TolZRelative, FormatTypes.Percent_Dev, GlobalSetting, false),
                    Utilities.ToContentString(RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].Tolerances.TolZAbsolute, FormatTypes.Impedance, GlobalSetting, false) });

            }
            // The nine widths match the nine columns of the header row. Any column added or
            // removed must change both together.
            str += Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[] { 80, 100, 80, 80, 80, 80, 80, 80, 80 });

            return str;
        }
        /// <summary>
        /// The image is shown only if at least one enabled zone has ZoneActive set. Otherwise a
        /// one-cell "No zones" table takes its place.
        /// </summary>
        public string ___ReportForm_Test_Object___Distance_Parameters_Zone_Settings_Graphic()
        {
            str = "";
            str += Utilities.ReportAddHeader("Graphic", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

            // Because the flag starts false, a device with no enabled zones takes the "No zones"
            // branch, since the loop body never runs.
            bool zoneActiveExist = false;
            // The scan stops at the first enabled zone with ZoneActive set. For example, with two
            // enabled zones where only the second is active, the loop breaks at index 1 and the
            // image is added.
            for (int i = 0; i < RioData.Distance.ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
            {
                if (RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].ZoneActive)
                {
                    zoneActiveExist = true;
                    break;
                }
            }

            // The image file is expected at ImagePath + "Distance_ImpedanceView_Zone." +
            // ImageType. ImagePath is concatenated as is, so it must already end with a separator.
            if (zoneActiveExist)
                str += Utilities.ReportAddImage(ImagePath + "Distance_ImpedanceView_Zone." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true);
            else
            {
                // This builder replaces RA_inputData instead of clearing it. Callers holding the
                // old list reference keep their rows.
                RA_inputData = new List<List<string>>();
                RA_inputData.Add(new List<string> { "No zones" });
                // The single width of 100 matches the single cell. Here ShowBorder is read through
                // the ReportForm property.
                str += Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 100 });
            }

            return str;
        }
        /// <summary>
        /// Throws if XRioBlockReportItems is null. When no item is selected, nothing is emitted,
        /// not even the heading.
        /// </summary>
        public string ___ReportForm_Test_Object____Custom_Report()
        {
            str = "";

            // The selection is counted first so that the heading is emitted only when something
            // will follow it. For example, three items with only the second selected give the
            // "Custom Report" heading followed by one title and one table.
            if (XRioBlockReportItems.Count(r => r.isSelected) > 0)
            {
                str += Utilities.ReportAddHeader("Custom Report", LevelIncludeNumber.H3, ReportSettings.ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                // The second pass walks by index, so selected items appear in list order.
                for (int i = 0; i < XRioBlockReportItems.Count; i++)
                {
                    if (XRioBlockReportItems[i].isSelected)
                    {
                        // The title is concatenated into the markup without escaping, and the
                        // table is appended as ready-made HTML.
                        str += "<br/>" +
                            "<b style='font-family:Arial;'>" + XRioBlockReportItems[i].title + "</b>";
                        str += XRioBlockReportItems[i].table;
                    }
                }
            }
            return str;
        }
        /// <summary>
        /// The values are formatted with IsRelative, a string passed to ToContentString, so the
        /// caller must set it before the report is generated.
        /// </summary>
        public string ___ReportForm_Test_Object___VI_Starting_Parameters_Setting()
        {
            str = "";
            str += Utilities.ReportAddHeader("Setting", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // Each row has two cells, a label and a value, for ReportAddTable_ColumnHeader1. The
            // voltages use FormatTypes.Voltage and the currents FormatTypes.Current, all with the
            // VI starting settings.
            RA_inputData.Add(new List<string> { "VLL(I>)", Utilities.ToContentString(RioData.VIStarting.Characteristic.VLLIG, FormatTypes.Voltage, GlobalSetting, IsRelative) });
            RA_inputData.Add(new List<string> { "VLN(I>)", Utilities.ToContentString(RioData.VIStarting.Characteristic.VLNIG, FormatTypes.Voltage, GlobalSetting, IsRelative) });
            RA_inputData.Add(new List<string> { "VLL(I>>)", Utilities.ToContentString(RioData.VIStarting.Characteristic.VLLIGG, FormatTypes.Voltage, GlobalSetting, IsRelative) });
            RA_inputData.Add(new List<string> { "VLN(I>>)", Utilities.ToContentString(RioData.VIStarting.Characteristic.VLNIGG, FormatTypes.Voltage, GlobalSetting, IsRelative) });
            RA_inputData.Add(new List<string> { "I>", Utilities.ToContentString(RioData.VIStarting.Characteristic.IG, FormatTypes.Current, GlobalSetting, IsRelative) });
            RA_inputData.Add(new List<string> { "I>>", Utilities.ToContentString(RioData.VIStarting.Characteristic.IGG, FormatTypes.Current, GlobalSetting, IsRelative) });
            // The heading is prepended to the table in a single expression, so the heading
            // counters advance before the table is produced. The width array { 80, -80 } is passed
            // to the helper unchanged.
            str += Utilities.ReportAddHeader("Charachteristic", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4) + Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 80, -80 });
            // The same list is reused for the tolerances table, so it is cleared only after the
            // characteristic table has been rendered into str.
            RA_inputData.Clear();
            // The two tolerance rows follow the same two-cell layout as the characteristic rows
            // above and are rendered with the same width array.
            RA_inputData.Add(new List<string> { "Currents", Utilities.ToContentString(RioData.VIStarting.TolCurrent, FormatTypes.Percent_Dev, GlobalSetting, IsRelative) });
            RA_inputData.Add(new List<string> { "Voltages", Utilities.ToContentString(RioData.VIStarting.TolVoltage, FormatTypes.Percent_Dev, GlobalSetting, IsRelative) });
            str += Utilities.ReportAddHeader("Tolerances", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4) + Utilities.ReportAddTable_ColumnHeader1(RA_inputData, new int[] { 80, -80 });

            return str;
        }
        public string ___ReportForm_Test_Object___VI_Starting_Parameters_Characteristic()
        {
            str = "";
            // This H3 heading comes before the inner check. A direct call with the Characteristic
            // option clear therefore returns the heading alone.
            str += Utilities.ReportAddHeader("Characteristic", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            if (ReportForm.Test_Object___VI_Starting_Parameters.Characteristic)
            {
                str += Utilities.ReportAddHeader("All Characteristic", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                // The file name is built from the enum name, giving "<VIStarting
                // name>_ImpedanceView_Zone." followed by the image type.
                str += Utilities.ReportAddImage(ImagePath + ControllerRoomTypes.VIStarting.ToString() + "_ImpedanceView_Zone." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true);
            }
            return str;
        }
        public string ___ReportForm_Test_Object___Differential_Normal_Parameters_Protected_Object()
        {
            str = "";
            str += Utilities.ReportAddHeader("Protected Object", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

            RA_inputData.Clear();
            // The object type and the vector groups are shown through GetDescription on their
            // values rather than through ToString.
            RA_inputData.Add(new List<string> { "", "Protected Object:", RioData.Differential.ObjectType.GetDescription() });
            // The vector group is the concatenation of the winding descriptions, with winding 3
            // appended only when WindingCount is exactly 3.
            RA_inputData.Add(new List<string> { "", "Vector Group:", RioData.Differential.Winding1.VectorGroup.GetDescription() + RioData.Differential.Winding2.VectorGroup.GetDescription() + (RioData.Differential.WindingCount == 3 ? RioData.Differential.Winding3.VectorGroup.GetDescription() : "") });
            // The three widths match the three cells of each row: indent, label and value.
            str += Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 100 });

            RA_inputData.Clear();
            // The winding table always lists windings 1 and 2 only, whatever the WindingCount.
            RA_inputData.Add(new List<string> { "Winding / Leg Name", RioData.Differential.Winding1.LegName, RioData.Differential.Winding2.LegName });
            // Voltage and power are formatted through GlobalSetting with FormatTypes.Voltage and
            // FormatTypes.Power_S. The two boolean rows that follow become "yes" or "no".
            RA_inputData.Add(new List<string> { "Voltage", Utilities.ToContentString(RioData.Differential.Winding1.Voltage, FormatTypes.Voltage, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding2.Voltage, FormatTypes.Voltage, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "Power", Utilities.ToContentString(RioData.Differential.Winding1.Power, FormatTypes.Power_S, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding2.Power, FormatTypes.Power_S, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "StarPoint Grounding", RioData.Differential.Winding1.StarPointGrounding ? "yes" : "no", RioData.Differential.Winding2.StarPointGrounding ? "yes" : "no" });
            RA_inputData.Add(new List<string> { "Delta-Connected CT", RioData.Differential.Winding1.DeltaConnectedCT ? "yes" : "no", RioData.Differential.Winding2.DeltaConnectedCT ? "yes" : "no" });
            // The first cell of each row is its row heading. The widths 200, 200 and 100 cover the
            // heading column and the two winding columns.
            str += Utilities.ReportAddTable_RowHeaderColumnHeader1(RA_inputData, new int[] { 200, 200, 100 });

            return str;
        }
        public string ___ReportForm_Test_Object___Differential_Normal_Parameters_CT()
        {
            str = "";
            str += Utilities.ReportAddHeader("CT", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

            RA_inputData.Clear();
            // Exactly 2 windings gives a three-column table. Any other count takes the
            // three-winding branch and reads Winding3.
            if (RioData.Differential.WindingCount == 2)
            {
                RA_inputData.Add(new List<string> { "Winding / Leg Name", RioData.Differential.Winding1.LegName, RioData.Differential.Winding2.LegName });
                // Phase CT primary and secondary currents both use FormatTypes.Current. The
                // grounding row uses GetDescription on each winding's star-point type.
                RA_inputData.Add(new List<string> { "CT Current Primary", Utilities.ToContentString(RioData.Differential.Winding1.PHCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding2.PHCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false) });
                RA_inputData.Add(new List<string> { "CT Current Secondary", Utilities.ToContentString(RioData.Differential.Winding1.PHCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding2.PHCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false) });
                RA_inputData.Add(new List<string> { "CT Grounding", RioData.Differential.Winding1.PHCTStarPointType.GetDescription(), RioData.Differential.Winding2.PHCTStarPointType.GetDescription() });
                // With UseGroundCT set, three ground-CT rows follow the phase-CT rows. When it is
                // clear, the table ends after the CT Grounding row.
                if (RioData.Differential.UseGroundCT)
                {
                    // The ground-CT rows show "-" for a winding without star-point grounding.
                    // Those windings' NCT values are never formatted.
                    RA_inputData.Add(new List<string> { "Gnd CT Primary Current", RioData.Differential.Winding1.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding1.NCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding2.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding2.NCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-" });
                    RA_inputData.Add(new List<string> { "Gnd CT Secondary Current", RioData.Differential.Winding1.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding1.NCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding2.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding2.NCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-" });
                    RA_inputData.Add(new List<string> { "Gnd CT Grounding", RioData.Differential.Winding1.StarPointGrounding ? RioData.Differential.Winding1.NCTStarPointType.GetDescription() : "-", RioData.Differential.Winding2.StarPointGrounding ? RioData.Differential.Winding2.NCTStarPointType.GetDescription() : "-" });
                }
                str += Utilities.ReportAddTable_RowHeaderColumnHeader1(RA_inputData, new int[] { 200, 200, 100 });
            }
            else
            {
                RA_inputData.Add(new List<string> { "Winding / Leg Name", RioData.Differential.Winding1.LegName, RioData.Differential.Winding2.LegName, RioData.Differential.Winding3.LegName });
                RA_inputData.Add(new List<string> { "CT Current Primary", Utilities.ToContentString(RioData.Differential.Winding1.PHCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding2.PHCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding3.PHCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false) });
                RA_inputData.Add(new List<string> { "CT Current Secondary", Utilities.ToContentString(RioData.Differential.Winding1.PHCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding2.PHCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding3.PHCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false) });
                RA_inputData.Add(new List<string> { "CT Grounding", RioData.Differential.Winding1.PHCTStarPointType.GetDescription(), RioData.Differential.Winding2.PHCTStarPointType.GetDescription(), RioData.Differential.Winding3.PHCTStarPointType.GetDescription() });
                if (RioData.Differential.UseGroundCT)
                {
                    RA_inputData.Add(new List<string> { "Gnd CT Primary Current", RioData.Differential.Winding1.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding1.NCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding2.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding2.NCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding3.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding3.NCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-" });
                    RA_inputData.Add(new List<string> { "Gnd CT Secondary Current", RioData.Differential.Winding1.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding1.NCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding2.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding2.NCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding3.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding3.NCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-" });
                    RA_inputData.Add(new List<string> { "Gnd CT Grounding", RioData.Differential.Winding1.StarPointGrounding ? RioData.Differential.Winding1.NCTStarPointType.GetDescription() : "-", RioData.Differential.Winding2.StarPointGrounding ? RioData.Differential.Winding2.NCTStarPointType.GetDescription() : "-", RioData.Differential.Winding3.StarPointGrounding ? RioData.Differential.Winding3.NCTStarPointType.GetDescription() : "-" });
                }
                // For example, WindingCount 2 yields rows of three cells with widths 200, 200 and
                // 100, while WindingCount 3 yields four cells with widths 200, 200, 100 and 100.
                str += Utilities.ReportAddTable_RowHeaderColumnHeader1(RA_inputData, new int[] { 200, 200, 100, 100 });
            }
            return str;
        }
        public string ___ReportForm_Test_Object___Differential_Normal_Parameters_Protection_Device()
        {
            str = "";
            str += Utilities.ReportAddHeader("Protection Device", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // The first table has three-cell rows. Each holds an indent, a label and a value taken
            // from GetDescription, from ToContentString, or from a boolean shown as "yes" or "no".
            RA_inputData.Add(new List<string> { "", "Reference Winding:", RioData.Differential.RefWinding.GetDescription() });
            RA_inputData.Add(new List<string> { "", "Ibase Calculation:", RioData.Differential.DiffBias.Bias.IBiasFormula.GetDescription() });
            RA_inputData.Add(new List<string> { "", "k factore:", Utilities.ToContentString(RioData.Differential.DiffBias.Bias.IBiasDivider, FormatTypes.NoUnit_Double, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "", "Zero Sequence Elimination:", RioData.Differential.INullElimination.GetDescription() });
            RA_inputData.Add(new List<string> { "", "Reference Current:", RioData.Differential.CurrentRef.GetDescription() });
            RA_inputData.Add(new List<string> { "", "Disable Combination Characteristic:", RioData.Differential.NoCombinedCharacteristic ? "yes" : "no" });
            str += Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 250, 200 });

            // The list is cleared again so the second table, made of five-cell rows, does not
            // carry the six rows above. Its widths give 120 to each label and value column.
            RA_inputData.Clear();
            // Differential current thresholds use FormatTypes.Current_Differential, while the
            // times use FormatTypes.Time.
            RA_inputData.Add(new List<string> { "", "Idiff>:", Utilities.ToContentString(RioData.Differential.DiffBias.Diff.IDiffG, FormatTypes.Current_Differential, GlobalSetting, false), "tdiff>:", Utilities.ToContentString(RioData.Differential.DiffBias.Diff.TDiffG, FormatTypes.Time, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "", "Idiff>>:", Utilities.ToContentString(RioData.Differential.DiffBias.Diff.IDiffGG, FormatTypes.Current_Differential, GlobalSetting, false), "tdiff>>:", Utilities.ToContentString(RioData.Differential.DiffBias.Diff.TDiffGG, FormatTypes.Time, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "", "ITol rel:", Utilities.ToContentString(RioData.Differential.ITolRel, FormatTypes.Percent_Dev, GlobalSetting, false), "tTol rel:", Utilities.ToContentString(RioData.Differential.TTolRel, FormatTypes.Percent_Dev, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "", "ITol abs:", Utilities.ToContentString(RioData.Differential.ITolAbs, FormatTypes.Current_Differential, GlobalSetting, false), "tTol abs:", Utilities.ToContentString(RioData.Differential.TTolAbs, FormatTypes.Time, GlobalSetting, false) });
            str += Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 120, 120, 120, 120 });
            return str;
        }
        public string ___ReportForm_Test_Object___Differential_Normal_Parameters_Characteristic()
        {
            str = "";
            // The H3 heading is added even when none of LE, LL and All is ticked, in which case
            // the section is only that heading.
            str += Utilities.ReportAddHeader("Characteristic", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            // Each ticked characteristic sub-option adds its own H4 heading and image. The files
            // share ImagePath plus the DifferentialNormal enum name plus a suffix.
            if (ReportForm.Test_Object___Differential_Normal_Parameters.Characteristic.LE)
            {
                str += Utilities.ReportAddHeader("LE Characteristic", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                // For the LE option the image name is ImagePath, then the DifferentialNormal enum
                // name, then "_ImpedanceView_LE_Zone.", then ImageType. The LL and All images
                // differ only in that middle suffix.
                str += Utilities.ReportAddImage(ImagePath + ControllerRoomTypes.DifferentialNormal.ToString() + "_ImpedanceView_LE_Zone." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true);
            }
            if (ReportForm.Test_Object___Differential_Normal_Parameters.Characteristic.LL)
            {
                str += Utilities.ReportAddHeader("LL Characteristic", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                str += Utilities.ReportAddImage(ImagePath + ControllerRoomTypes.DifferentialNormal.ToString() + "_ImpedanceView_LL_Zone." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true);
            }
            if (ReportForm.Test_Object___Differential_Normal_Parameters.Characteristic.All)
            {
                str += Utilities.ReportAddHeader("All Characteristic", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
                str += Utilities.ReportAddImage(ImagePath + ControllerRoomTypes.DifferentialNormal.ToString() + "_ImpedanceView_Zone." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true);
            }
            return str;
        }
        /// <summary>
        /// This builder and the two harmonic builders after it produce the same tables from the
        /// same RioData.Differential data as their normal counterparts. Only the GlobalSetting used
        /// for formatting differs.
        /// </summary>
        public string ___ReportForm_Test_Object___Differential_Harmonic_Parameters_Protected_Object()
        {
            str = "";
            str += Utilities.ReportAddHeader("Protected Object", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);

            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "", "Protected Object:", RioData.Differential.ObjectType.GetDescription() });
            RA_inputData.Add(new List<string> { "", "Vector Group:", RioData.Differential.Winding1.VectorGroup.GetDescription() + RioData.Differential.Winding2.VectorGroup.GetDescription() + (RioData.Differential.WindingCount == 3 ? RioData.Differential.Winding3.VectorGroup.GetDescription() : "") });
            str += Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 100 });

            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "Winding / Leg Name", RioData.Differential.Winding1.LegName, RioData.Differential.Winding2.LegName });
            RA_inputData.Add(new List<string> { "Voltage", Utilities.ToContentString(RioData.Differential.Winding1.Voltage, FormatTypes.Voltage, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding2.Voltage, FormatTypes.Voltage, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "Power", Utilities.ToContentString(RioData.Differential.Winding1.Power, FormatTypes.Power_S, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding2.Power, FormatTypes.Power_S, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "StarPoint Grounding", RioData.Differential.Winding1.StarPointGrounding ? "yes" : "no", RioData.Differential.Winding2.StarPointGrounding ? "yes" : "no" });
            RA_inputData.Add(new List<string> { "Delta-Connected CT", RioData.Differential.Winding1.DeltaConnectedCT ? "yes" : "no", RioData.Differential.Winding2.DeltaConnectedCT ? "yes" : "no" });
            str += Utilities.ReportAddTable_RowHeaderColumnHeader1(RA_inputData, new int[] { 200, 200, 100 });
            return str;
        }
        public string ___ReportForm_Test_Object___Differential_Harmonic_Parameters_CT()
        {
            str = "";
            str += Utilities.ReportAddHeader("CT", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // The harmonic CT table branches on WindingCount exactly as the normal CT builder
            // does, so it produces the same three- or four-column layouts.
            if (RioData.Differential.WindingCount == 2)
            {
                RA_inputData.Add(new List<string> { "Winding / Leg Name", RioData.Differential.Winding1.LegName, RioData.Differential.Winding2.LegName });
                RA_inputData.Add(new List<string> { "CT Current Primary", Utilities.ToContentString(RioData.Differential.Winding1.PHCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding2.PHCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false) });
                RA_inputData.Add(new List<string> { "CT Current Secondary", Utilities.ToContentString(RioData.Differential.Winding1.PHCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding2.PHCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false) });
                RA_inputData.Add(new List<string> { "CT Grounding", RioData.Differential.Winding1.PHCTStarPointType.GetDescription(), RioData.Differential.Winding2.PHCTStarPointType.GetDescription() });
                if (RioData.Differential.UseGroundCT)
                {
                    RA_inputData.Add(new List<string> { "Gnd CT Primary Current", RioData.Differential.Winding1.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding1.NCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding2.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding2.NCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-" });
                    RA_inputData.Add(new List<string> { "Gnd CT Secondary Current", RioData.Differential.Winding1.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding1.NCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding2.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding2.NCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-" });
                    RA_inputData.Add(new List<string> { "Gnd CT Grounding", RioData.Differential.Winding1.StarPointGrounding ? RioData.Differential.Winding1.NCTStarPointType.GetDescription() : "-", RioData.Differential.Winding2.StarPointGrounding ? RioData.Differential.Winding2.NCTStarPointType.GetDescription() : "-" });
                }
                str += Utilities.ReportAddTable_RowHeaderColumnHeader1(RA_inputData, new int[] { 200, 200, 100 });
            }
            else
            {
                RA_inputData.Add(new List<string> { "Winding / Leg Name", RioData.Differential.Winding1.LegName, RioData.Differential.Winding2.LegName, RioData.Differential.Winding3.LegName });
                RA_inputData.Add(new List<string> { "CT Current Primary", Utilities.ToContentString(RioData.Differential.Winding1.PHCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding2.PHCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding3.PHCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false) });
                RA_inputData.Add(new List<string> { "CT Current Secondary", Utilities.ToContentString(RioData.Differential.Winding1.PHCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding2.PHCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false), Utilities.ToContentString(RioData.Differential.Winding3.PHCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false) });
                RA_inputData.Add(new List<string> { "CT Grounding", RioData.Differential.Winding1.PHCTStarPointType.GetDescription(), RioData.Differential.Winding2.PHCTStarPointType.GetDescription(), RioData.Differential.Winding3.PHCTStarPointType.GetDescription() });
                if (RioData.Differential.UseGroundCT)
                {
                    RA_inputData.Add(new List<string> { "Gnd CT Primary Current", RioData.Differential.Winding1.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding1.NCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding2.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding2.NCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding3.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding3.NCTPrimaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-" });
                    RA_inputData.Add(new List<string> { "Gnd CT Secondary Current", RioData.Differential.Winding1.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding1.NCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding2.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding2.NCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding3.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding3.NCTSecondaryCurrent, FormatTypes.Current, GlobalSetting, false) : "-" });
                    RA_inputData.Add(new List<string> { "Gnd CT Grounding", RioData.Differential.Winding1.StarPointGrounding ? RioData.Differential.Winding1.NCTStarPointType.GetDescription() : "-", RioData.Differential.Winding2.StarPointGrounding ? RioData.Differential.Winding2.NCTStarPointType.GetDescription() : "-", RioData.Differential.Winding3.StarPointGrounding ? RioData.Differential.Winding3.NCTStarPointType.GetDescription() : "-" });
                }
                str += Utilities.ReportAddTable_RowHeaderColumnHeader1(RA_inputData, new int[] { 200, 200, 100, 100 });
            }
            return str;
        }
        public string ___ReportForm_Test_Object___Differential_Harmonic_Parameters_Protection_Device()
        {
            str = "";
            str += Utilities.ReportAddHeader("Protection Device", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "", "Reference Winding:", RioData.Differential.RefWinding.GetDescription() });
            RA_inputData.Add(new List<string> { "", "Ibase Calculation:", RioData.Differential.DiffBias.Bias.IBiasFormula.GetDescription() });
            RA_inputData.Add(new List<string> { "", "k factore:", Utilities.ToContentString(RioData.Differential.DiffBias.Bias.IBiasDivider, FormatTypes.NoUnit_Double, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "", "Zero Sequence Elimination:", RioData.Differential.INullElimination.GetDescription() });
            RA_inputData.Add(new List<string> { "", "Reference Current:", RioData.Differential.CurrentRef.GetDescription() });
            RA_inputData.Add(new List<string> { "", "Disable Combination Characteristic:", RioData.Differential.NoCombinedCharacteristic ? "yes" : "no" });
            str += Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 250, 200 });

            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "", "Idiff>:", Utilities.ToContentString(RioData.Differential.DiffBias.Diff.IDiffG, FormatTypes.Current_Differential, GlobalSetting, false), "tdiff>:", Utilities.ToContentString(RioData.Differential.DiffBias.Diff.TDiffG, FormatTypes.Time, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "", "Idiff>>:", Utilities.ToContentString(RioData.Differential.DiffBias.Diff.IDiffGG, FormatTypes.Current_Differential, GlobalSetting, false), "tdiff>>:", Utilities.ToContentString(RioData.Differential.DiffBias.Diff.TDiffGG, FormatTypes.Time, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "", "ITol rel:", Utilities.ToContentString(RioData.Differential.ITolRel, FormatTypes.Percent_Dev, GlobalSetting, false), "tTol rel:", Utilities.ToContentString(RioData.Differential.TTolRel, FormatTypes.Percent_Dev, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "", "ITol abs:", Utilities.ToContentString(RioData.Differential.ITolAbs, FormatTypes.Current_Differential, GlobalSetting, false), "tTol abs:", Utilities.ToContentString(RioData.Differential.TTolAbs, FormatTypes.Time, GlobalSetting, false) });
            str += Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 120, 120, 120, 120 });
            return str;
        }
        public string ___ReportForm_Test_Object___Differential_Harmonic_Parameters_Characteristic()
        {
            str = ""; str += Utilities.ReportAddHeader("Characteristic", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            // The image name is built from the DifferentialHarmonic enum name plus
            // "_ImpedanceView_Zone." and the image type, and it is drawn at
            // CharacteristicImageWidth.
            str += Utilities.ReportAddImage(ImagePath + ControllerRoomTypes.DifferentialHarmonic.ToString() + "_ImpedanceView_Zone." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true);
            return str;
        }
        public string ___ReportForm_Test_Object___Overcurrent_Parameters_Elements()
        {
            str = "";
            // The H3 heading is added before the loop. When no enabled element exists, the section
            // is that heading alone.
            str += Utilities.ReportAddHeader("Elements", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            // The enum members of OvercurrentElementSupervisedCurrentTypes are assumed to run
            // 0..n-1. j is compared against the cast SupervisedCurrent, so members with gaps or
            // explicit values would never match.
            for (int j = 0; j < Enum.GetNames(typeof(OvercurrentElementSupervisedCurrentTypes)).Length; j++)
            {
                // The list is cleared and given its header row at the start of each
                // supervised-current type, so each table holds only the elements of that type.
                RA_inputData.Clear();
                RA_inputData.Add(new List<string> { "Active", "Element Name", "Tripping characteristic", "I Pick-up", "Time", "Reset Ratio", "Direction" });
                // Only enabled elements are scanned, and each enabled element is scanned once per
                // supervised-current type.
                for (int i = 0; i < XRio.Rio.Overcurrent.OvercurrentElements.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
                {
                    // SupervisedCurrent is cast to int and compared with j. For example, an
                    // element whose SupervisedCurrent has the value 1 is collected during the j =
                    // 1 pass and no other.
                    if ((int)XRio.Rio.Overcurrent.OvercurrentElements[i, CollectionIndexerOption.OnlyEnabledItems].SupervisedCurrent == j)
                    {
                        // Cells are taken from the _Table.Text values and from
                        // ValueContent.ToString rather than from ToContentString, so the
                        // overcurrent GlobalSetting switch does not change how they are written.
                        // DirectionalMode is written with ToString.
                        _OvcTimedElement elements = XRio.Rio.Overcurrent.OvercurrentElements[i, CollectionIndexerOption.OnlyEnabledItems];
                        // The curve name comes from the element's first enabled operating curve.
                        // An element without one fails here.
                        RA_inputData.Add(new List<string> { elements.ElementActive ? "Yes" : "No", elements.ElementNameParameter.Data.ValueContent.ToString(), elements.OperatingCurves[0, CollectionIndexerOption.OnlyEnabledItems].CurveName_Table.Text, elements.IPickUp_Table.Text, elements.TimeMultiplierTripTime_Table.Text, elements.PickUpDropOffRatio.NomValParameter.Data.ValueContent.ToString(), elements.DirectionalMode.ToString() });
                    }
                }
                // Count greater than 1 means at least one data row exists beyond the header.
                // Supervised-current types with no elements get no heading and no table.
                if (RA_inputData.Count > 1)
                {
                    // For example, suppose only the supervised-current type with value 1 has
                    // enabled elements. The output is then the H3 heading, one H4 heading made of
                    // "Elements - ", that type's description and ":", and its table. The heading
                    // and table are joined in one expression, so the counters advance before the
                    // table text is built.
                    str += Utilities.ReportAddHeader("Elements - " + ((OvercurrentElementSupervisedCurrentTypes)j).GetDescription() + ":", LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4) + Utilities.ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[] { 50, 150, 200, 75, 75, 100, 100 });
                }
            }
            return str;
        }
        public string ___ReportForm_Test_Object___Overcurrent_Parameters_Tolerances()
        {
            str = "";
            str += Utilities.ReportAddHeader("Tolerances", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            RA_inputData.Clear();
            // Each tolerance row has three cells, indent, label and value, matching the three
            // widths at the end.
            RA_inputData.Add(new List<string> { "", "Time Tolerance Abs.:", Utilities.ToContentString(RioData.Overcurrent.General.TolTimeAbs, FormatTypes.Time, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "", "Time Tolerance Rel.:", Utilities.ToContentString(RioData.Overcurrent.General.TolTimeRel, FormatTypes.Percent_Dev, GlobalSetting, false) });
            RA_inputData.Add(new List<string> { "", "Current Tolerance Abs.:", Utilities.ToContentString(RioData.Overcurrent.General.TolCurrentAbs, FormatTypes.Current, GlobalSetting, false) });
            // The relative current tolerance is formatted as Current_Differential, not
            // Percent_Dev.
            RA_inputData.Add(new List<string> { "", "Current Tolerance Rel.:", Utilities.ToContentString(RioData.Overcurrent.General.TolCurrentRel, FormatTypes.Current_Differential, GlobalSetting, false) });
            // IsDirectional is written as "yes" or "no". It also decides whether the VT and CT
            // rows below are added.
            RA_inputData.Add(new List<string> { "", "Directional:", RioData.Overcurrent.General.IsDirectional ? "yes" : "no" });
            // The VT and CT connection rows appear only for directional overcurrent.
            if (RioData.Overcurrent.General.IsDirectional)
            {
                RA_inputData.Add(new List<string> { "", "VT connection:", RioData.Overcurrent.VT.VTConnection.GetDescription() });
                RA_inputData.Add(new List<string> { "", "CT starpoint connection:", RioData.Overcurrent.CT.CTGrounding.GetDescription() });
            }
            // Widths 10, 180 and 100 fit three cells. The five rows without directional data, or
            // seven with it, share this layout.
            str += Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 180, 100 });
            return str;
        }
        public string ___ReportForm_Test_Object___Overcurrent_Parameters_Characteristics(int faultType, Content directionalAngle)
        {
            str = "";
            // A faultType of -1 is treated as 0. The same integer is then cast to both FaultTypesx
            // and OvercurrentFaultTypes, so the two enums must line up by value.
            if (faultType == -1) faultType = 0;
            // The fault type is normalised before anything is built, so -1 and 0 produce identical
            // output.
            str += Utilities.ReportAddHeader("Characteristics", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            // A new list is assigned instead of calling Clear, so this builder works even if
            // RA_inputData was never set, unlike the builders that call Clear.
            RA_inputData = new List<List<string>>();
            // This note is raw HTML containing <b> tags. It is rendered in a borderless one-cell
            // table 700 wide, whatever the ShowBorder setting.
            RA_inputData.Add(new List<string> { "Important Note: Characteristic for <b>FaultType=" + ((FaultTypesx)faultType).GetDescription() + "</b> and <b>FaultType=" + ((OvercurrentFaultTypes)faultType).GetDescription() + "</b> and <b>Angle=" + directionalAngle.ToString() + "</b>" });
            str += Utilities.ReportAddTable_NoBorder(false, RA_inputData, new int[] { 700 });

            // The image file is ImagePath plus "Overcurrent_ImpedanceView_Zone." plus ImageType,
            // drawn at CharacteristicImageWidth.
            str += Utilities.ReportAddImage(ImagePath + "Overcurrent_ImpedanceView_Zone." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true);
            return str;
        }
        public string ___ReportForm_Test_Object___Overcurrent_Parameters_Directional_Plane(int faultType, Content directionalAngle)
        {
            str = "";
            // As in the Characteristics builder, a fault type of -1 becomes 0 before the casts.
            if (faultType == -1) faultType = 0;
            str += Utilities.ReportAddHeader("Directional Plane", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4);
            // This builder also assigns a fresh list rather than clearing one, so it too runs when
            // RA_inputData is null.
            RA_inputData = new List<List<string>>();
            // The note text matches the one the Characteristics builder produces for the same
            // arguments, so the two sections carry identical notes when GenerateHTML calls them.
            RA_inputData.Add(new List<string> { "Important Note: Characteristic for <b>FaultType=" + ((FaultTypesx)faultType).GetDescription() + "</b> and <b>FaultType=" + ((OvercurrentFaultTypes)faultType).GetDescription() + "</b> and <b>Angle=" + directionalAngle.ToString() + "</b>" });
            str += Utilities.ReportAddTable_NoBorder(false, RA_inputData, new int[] { 700 });

            // The directional-plane image uses DetailViewImageWidth, where the other
            // characteristic images use CharacteristicImageWidth.
            str += Utilities.ReportAddImage(ImagePath + "Overcurrent_Parameters_Directional_Plane." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.DetailViewImageWidth, true);
            return str;
        }

        public void Dispose()
        {
        }
    }
}
