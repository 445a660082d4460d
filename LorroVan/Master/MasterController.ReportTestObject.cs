/*
 * Builds sections of a generated report from the loaded device data (RioData), the hardware
 * configuration (HardwareData) and the user's custom report items. Each section turns values into
 * rows of strings, renders them as a header or table, and hands the result to Add_Data_To_Array.
 * The methods share one scratch list, RA_inputData, and each one that fills it clears it first, so
 * two sections must never be built at the same time. Headers pass the four RA_counter fields by
 * ref to ReportAddHeader, so heading numbers depend on the order in which the section methods are
 * called. Some sections are skipped when all their text fields are blank, while others always emit
 * a table. Most values are formatted with ToContentString, using a format type and GlobalSetting.
 */
using System.Collections.Generic;
using System.Linq;
using System;

using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Rio;


using static QuareLia.Utilities;


namespace LorroVan.Master
{
    public partial class MasterController : LorroVan.Room.RoomController
    {
        #region LorroVan General Data Device Settings, Method Bodies

        /// <summary>
        /// Emits the "Substation/Bay" H3 heading and a two-row table only when at least one of the
        /// four location fields has non-whitespace text. If all four are null, empty or whitespace,
        /// nothing is added and the heading counters are left as they were, so later headings keep
        /// their numbers.
        /// </summary>
        public void ___ReportForm_Test_Object___General_Data_Device_Settings_Substation_Bay()
        {
            if (!string.IsNullOrWhiteSpace(RioData.Device.Location.Substation) ||
                !string.IsNullOrWhiteSpace(RioData.Device.Location.SubstationAddress) ||
                !string.IsNullOrWhiteSpace(RioData.Device.Location.Bay) ||
                !string.IsNullOrWhiteSpace(RioData.Device.Location.BayAddress))
            {
                // The four counters go by ref, so this call can change the numbering state that
                // headers added later by other section methods read.
                Add_Data_To_Array(ReportAddHeader("Substation/Bay", LevelIncludeNumber.H3, ReportSettings.ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                // RA_inputData is shared by every section. Without this clear, rows left over from
                // the previous section would appear in this table.
                RA_inputData.Clear();

                // Each row starts with an empty string that fills the 10-wide spacer column,
                // followed by two label/value pairs. That makes five cells, matching the five
                // widths passed when the table is built.
                RA_inputData.Add(new List<string> { "", "Substation:", RioData.Device.Location.Substation, "Substation address:", RioData.Device.Location.SubstationAddress });
                RA_inputData.Add(new List<string> { "", "Bay:", RioData.Device.Location.Bay, "Bay Address:", RioData.Device.Location.BayAddress });

                // The ShowBorder setting is passed through, so this "NoBorder" table call still
                // takes its border choice from the report settings. The width array has one entry
                // per cell in each row.
                Add_Data_To_Array(ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 300, 150, 300 }));
            }
        }

        /// <summary>
        /// Device nameplate section, guarded like the substation section: it emits its heading and
        /// table if any one of the seven fields has text. Rows three to five pad the right-hand
        /// pair with two empty strings so every row keeps five cells. The "Additional info 1:"
        /// label is filled from Location.ProtectedObjectName, not from the nameplate.
        /// </summary>
        public void ___ReportForm_Test_Object___General_Data_Device_Settings_Device()
        {
            if (!string.IsNullOrWhiteSpace(RioData.Device.NamePlate.DeviceModel) ||
                !string.IsNullOrWhiteSpace(RioData.Device.NamePlate.Manufacturer) ||
                !string.IsNullOrWhiteSpace(RioData.Device.NamePlate.DeviceType) ||
                !string.IsNullOrWhiteSpace(RioData.Device.Location.DeviceAddress) ||
                !string.IsNullOrWhiteSpace(RioData.Device.NamePlate.SerialNumber) ||
                !string.IsNullOrWhiteSpace(RioData.Device.Location.ProtectedObjectName) ||
                !string.IsNullOrWhiteSpace(RioData.Device.NamePlate.AdditionalInfo2))
            {
                Add_Data_To_Array(ReportAddHeader("Device", LevelIncludeNumber.H3, ReportSettings.ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                RA_inputData.Clear();

                RA_inputData.Add(new List<string> { "", "Name/description:", RioData.Device.NamePlate.DeviceModel, "Manufacturer:", RioData.Device.NamePlate.Manufacturer });
                RA_inputData.Add(new List<string> { "", "Device type:", RioData.Device.NamePlate.DeviceType, "Device address:", RioData.Device.Location.DeviceAddress });
                RA_inputData.Add(new List<string> { "", "Serial/model number:", RioData.Device.NamePlate.SerialNumber, "", "" });
                RA_inputData.Add(new List<string> { "", "Additional info 1:", RioData.Device.Location.ProtectedObjectName, "", "" });
                RA_inputData.Add(new List<string> { "", "Additional info 2:", RioData.Device.NamePlate.AdditionalInfo2, "", "" });

                Add_Data_To_Array(ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 300, 150, 300 }));
            }

        }

        /// <summary>
        /// Always emits a three-row table with no heading and no blank check, so it appears even
        /// when the values are unset. Frequency, voltages and currents go through ToContentString
        /// with their own format types, while the phase count uses plain ToString.
        /// </summary>
        public void ___ReportForm_Test_Object___General_Data_Device_Settings_Nominal_Value()
        {
            RA_inputData.Clear();

            RA_inputData.Add(new List<string> { "", "f nom:", RioData.Device.NominalValues.FNom.ToContentString(FormatTypes.Fnom, GlobalSetting), "Number of phases:", RioData.Device.NominalValues.Phases.ToString() });
            RA_inputData.Add(new List<string> { "", "V nom (primary):", RioData.Device.NominalValues.VPrim.ToContentString(FormatTypes.Voltage, GlobalSetting), "V nom (secondary):", RioData.Device.NominalValues.VNom.ToContentString(FormatTypes.Voltage, GlobalSetting) });
            RA_inputData.Add(new List<string> { "", "I nom (primary):", RioData.Device.NominalValues.IPrim.ToContentString(FormatTypes.Ipsc, GlobalSetting), "I nom (secondary):", RioData.Device.NominalValues.INom.ToContentString(FormatTypes.Ipsc, GlobalSetting) });

            Add_Data_To_Array(ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 300, 150, 300 }));
        }

        /// <summary>
        /// Both residual factors use plain ToString rather than ToContentString, so GlobalSetting
        /// formatting is not applied to these two values.
        /// </summary>
        public void ___ReportForm_Test_Object___General_Data_Device_Settings_Residual_Voltage_Current_Factors()
        {
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "", "VLN / VN:", RioData.Device.ResidualFactors.VLNVN.ToString(), "IN / I nom:", RioData.Device.ResidualFactors.ININom.ToString() });

            Add_Data_To_Array(ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 300, 150, 300 }));
        }

        public void ___ReportForm_Test_Object___General_Data_Device_Settings_Limits()
        {
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "", "V max:", RioData.Device.Limits.VMax.ToContentString(FormatTypes.Voltage, GlobalSetting, "+∞"), "I max:", RioData.Device.Limits.IMax.ToContentString(FormatTypes.Ipsc, GlobalSetting) });

            Add_Data_To_Array(ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 300, 150, 300 }));
        }

        public void ___ReportForm_Test_Object___General_Data_Device_Settings_Debounce_Deglitch_Filters()
        {
            RA_inputData.Clear();
            // As with the limits, only the debounce time passes "+∞"; the deglitch time does not.
            RA_inputData.Add(new List<string> { "", "Debounce time:", RioData.Device.Misc.DebounceTime.ToContentString(FormatTypes.TimeFilter, GlobalSetting, "+∞"), "Deglitch time:", RioData.Device.Misc.DeglitchTime.ToContentString(FormatTypes.TimeFilter, GlobalSetting) });

            Add_Data_To_Array(ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 300, 150, 300 }));
        }

        /// <summary>
        /// Builds a single label/value pair, so the row has three cells and the width array is cut
        /// to three entries to match. The row length and the width count must change together.
        /// </summary>
        public void ___ReportForm_Test_Object___General_Data_Device_Settings_Overload_Detection()
        {
            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "", "Suppression time:", RioData.Device.Misc.OverloadSupTime.ToContentString(FormatTypes.TimeFilter, GlobalSetting) });

            Add_Data_To_Array(ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 300 }));
        }


        /// <summary>
        /// The first row holds the column titles for ReportAddTable_RowHeader1. The Description and
        /// Name columns carry the same text in every row. The values come from the circuit-breaker
        /// configuration.
        /// </summary>
        public void ___ReportForm_Test_Object___General_Data_Other_RIO_Functions()
        {
            RA_inputData.Clear();

            RA_inputData.Add(new List<string> { "Description", "Name", "Value" });
            RA_inputData.Add(new List<string> { "CB trip time", "CB trip time", RioData.CBConfiguration.TripTime.ToContentString(FormatTypes.TimeFilter, GlobalSetting) });
            RA_inputData.Add(new List<string> { "CB close time", "CB close time", RioData.CBConfiguration.CloseTime.ToContentString(FormatTypes.TimeFilter, GlobalSetting) });
            RA_inputData.Add(new List<string> { "52a/b %", "52a/b %", RioData.CBConfiguration.P52AB.ToContentString(FormatTypes.Percent, GlobalSetting) });

            // Three widths for the three columns. The 12, 11, false arguments are the same as in
            // the other RowHeader1 tables in this class.
            Add_Data_To_Array(ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[] { 300, 150, 100 }));
        }
        #endregion
        #region LorroVan Distance Parameters System Settings, Method Bodies

        /// <summary>
        /// Uses 150-wide value columns, narrower than the 300 used in the general data tables. The
        /// two boolean flags print "yes" only when they equal true, so false prints "no", and so
        /// would null if the properties are nullable.
        /// </summary>
        public void ___ReportForm_Test_Object___Distance_Parameters_System_Settings_System_Parameters()
        {
            RA_inputData.Clear();

            RA_inputData.Add(new List<string> { "", "Line length:", RioData.Distance.ProtectedObject.LineLength.ToContentString(FormatTypes.Length, GlobalSetting, "+∞"), "Line angle:", RioData.Distance.ProtectedObject.LineAngle.ToContentString(FormatTypes.Angle, GlobalSetting) });
            RA_inputData.Add(new List<string> { "", "PT connection:", RioData.Distance.ProtectedObject.PTConnection.ToString(), "CT starpoint:", RioData.Distance.ProtectedObject.CTStarPoint.ToString() });
            // The "\n" inside the label breaks it over two lines in the rendered cell.
            RA_inputData.Add(new List<string> { "", "Impedance correction: \n1A/I nom:", RioData.Distance.ProtectionDevice.ImpedanceCorrection == true ? "yes" : "no", "", "" });
            RA_inputData.Add(new List<string> { "", "Impedances in primary: \nvalues:", RioData.Distance.ProtectionDevice.ImpedanceInPrimaryValues == true ? "yes" : "no", "", "" });

            Add_Data_To_Array(ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 150, 150, 150 }));
        }

        /// <summary>
        /// The first row leaves the right-hand pair empty because relative time tolerance has no
        /// partner value. The absolute Z tolerance is formatted as FormatTypes.Length, not as a
        /// percent.
        /// </summary>
        public void ___ReportForm_Test_Object___Distance_Parameters_System_Settings_Tolerances()
        {
            RA_inputData.Clear();

            RA_inputData.Add(new List<string> { "", "Tol. T rel.:", RioData.Distance.ProtectionDevice.Tolerances.TolTRelative.ToContentString(FormatTypes.Percent, GlobalSetting), "", "" });
            RA_inputData.Add(new List<string> { "", "Tol. T abs. +:", RioData.Distance.ProtectionDevice.Tolerances.TolTAbsolutePlus.ToContentString(FormatTypes.TimeFilter, GlobalSetting), "Tol. T abs. -", RioData.Distance.ProtectionDevice.Tolerances.TolTAbsoluteMinus.ToContentString(FormatTypes.TimeFilter, GlobalSetting) });
            RA_inputData.Add(new List<string> { "", "Tol. Z rel.:", RioData.Distance.ProtectionDevice.Tolerances.TolZRelative.ToContentString(FormatTypes.Percent, GlobalSetting), "Tol. Z abs.:", RioData.Distance.ProtectionDevice.Tolerances.TolZAbsolute.ToContentString(FormatTypes.Length, GlobalSetting) });

            Add_Data_To_Array(ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 150, 150, 150 }));
        }

        /// <summary>
        /// Picks exactly one pair of grounding factor values based on GroundingFactorMode. For
        /// example, RXE shows RE/RL and XE/XL, and the other two representations are not printed. A
        /// mode with no case here adds no factor row, so the table then holds only the
        /// arc-resistance row.
        /// </summary>
        public void ___ReportForm_Test_Object___Distance_Parameters_System_Settings_Grounding_Factor()
        {
            RA_inputData.Clear();
            switch (RioData.Distance.ProtectedObject.GroundingFactorMode)
            {
                case GroundingFactorModes.KL:
                    RA_inputData.Add(new List<string> { "", "kL mag.:", RioData.Distance.ProtectedObject.KL_Magnitude.ToContentString(FormatTypes.Opf3, GlobalSetting), "kL angle:", RioData.Distance.ProtectedObject.KL_Angle.ToContentString(FormatTypes.Angle, GlobalSetting) });
                    break;
                case GroundingFactorModes.RXE:
                    RA_inputData.Add(new List<string> { "", "RE/RL:", RioData.Distance.ProtectedObject.ReRl.ToContentString(FormatTypes.Opf3, GlobalSetting), "XE/XL:", RioData.Distance.ProtectedObject.XeXl.ToContentString(FormatTypes.Opf3, GlobalSetting) });
                    break;
                case GroundingFactorModes.Z0Z1:
                    RA_inputData.Add(new List<string> { "", "Z0/Z1 mag.:", RioData.Distance.ProtectedObject.Z0Z1_Magnitude.ToContentString(FormatTypes.Opf3, GlobalSetting), "Z0/Z1 angle:", RioData.Distance.ProtectedObject.Z0Z1_Angle.ToContentString(FormatTypes.Angle, GlobalSetting) });
                    break;
            }
            // Added after the switch whatever the mode is, so this table is never empty. The
            // property name is spelled as it stands in the data model.
            RA_inputData.Add(new List<string> { "", "Separate arc resistance:", (RioData.Distance.ProtectionDevice.SeperateArcResistance == true ? "yes" : "no"), "", "" });
            Add_Data_To_Array(ReportAddTable_NoBorder(ReportSettings.ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 150, 150, 150 }));
        }
        #endregion
        #region LorroVan Distance Parameters Zone Settings, Method Bodies

        /// <summary>
        /// Always emits the "Table" H3 heading, even when there are no zones. In that case the
        /// table holds only the nine column titles.
        /// </summary>
        public void ___ReportForm_Test_Object___Distance_Parameters_Zone_Settings_Table()
        {
            Add_Data_To_Array(ReportAddHeader("Table", LevelIncludeNumber.H3, ReportSettings.ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

            RA_inputData.Clear();

            // Nine column titles. Every zone row and the width array must also have nine entries,
            // in this order.
            RA_inputData.Add(new List<string> { "Label", "Type", "Fault loop", "Trip time", "Tol.T rel", "Tol.T abs+", "Tol.T abs-", "Tol.Z rel.", "Tol.Z abs" });
            // Count and each indexer call use CollectionIndexerOption.AllItems. The row below
            // reads the same zone nine times through that indexer, once for each column.
            for (int i = 0; i < RioData.Distance.ProtectionDevice.Zones.Count(CollectionIndexerOption.AllItems); i++)
            {
                // The label is taken from Label.SText, and the zone type and fault loop use
                // ToString. The time and Z tolerances come from the zone's own Tolerances, not
                // from the device-wide ones printed in the system settings section.
                RA_inputData.Add(new List<string> { RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].Label.SText, RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].ZoneType.ToString(), RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].FaultLoop.ToString(), RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].TripTime.ToContentString(FormatTypes.TimeFilter, GlobalSetting), RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].Tolerances.TolTRelative.ToContentString(FormatTypes.Percent, GlobalSetting), RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].Tolerances.TolTAbsolutePlus.ToContentString(FormatTypes.TimeFilter, GlobalSetting), RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].Tolerances.TolTAbsoluteMinus.ToContentString(FormatTypes.TimeFilter, GlobalSetting), RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].Tolerances.TolZRelative.ToContentString(FormatTypes.Percent, GlobalSetting), RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].Tolerances.TolZAbsolute.ToContentString(FormatTypes.Length, GlobalSetting) });
            }

            // Eighty is used for most columns, with the Type column widened to 100.
            Add_Data_To_Array(ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[] { 80, 100, 80, 80, 80, 80, 80, 80, 80 }));
        }
        #endregion


        #region _ReportForm_XRIOReport__Method Bodies
        /// <summary>
        /// Adds an H2 "Custom Report" heading only when at least one item is selected. It then
        /// appends each selected item's title and prebuilt table in list order. With nothing
        /// selected, no heading is added and the counters do not move.
        /// </summary>
        public void ___ReportForm_Test_Object____Custom_Report()
        {
            // The LINQ predicate count scans the whole list just to decide whether any item is
            // selected; the loop below then walks the list again.
            if (XRioBlockReportItems.Count(r => r.isSelected) > 0)
            {
                Add_Data_To_Array(ReportAddHeader("Custom Report", LevelIncludeNumber.H2, ReportSettings.ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                for (int i = 0; i < XRioBlockReportItems.Count; i++)
                {
                    if (XRioBlockReportItems[i].isSelected)
                    {
                        // The title is wrapped in a bold Arial HTML fragment. The leading <br/>
                        // separates it from the table of the previous selected item.
                        Add_Data_To_Array("<br/><b style='font-family:Arial;'>" + XRioBlockReportItems[i].title + "</b>");
                        // The item's table is added as it is; it was built elsewhere and is not
                        // rebuilt from RA_inputData.
                        Add_Data_To_Array(XRioBlockReportItems[i].table);
                    }
                }
            }
        }
        #endregion



        #region LorroVan Hardware Configuration AllPageReportView, Method Bodies

        /// <summary>
        /// Emits a fixed one-column table, a "Type" title row and one constant row. It reads no
        /// configuration data.
        /// </summary>
        public void ___ReportForm_Hardware_Configuration_Test_Equipment()
        {

            RA_inputData.Clear();

            RA_inputData.Add(new List<string> { "Type" });
            RA_inputData.Add(new List<string> { "Elvotec: AMT105" });

            Add_Data_To_Array(ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[] { 150 }));
        }

        /// <summary>
        /// Always emits "OK"; the cell is not derived from any check result in this method.
        /// </summary>
        public void ___ReportForm_Hardware_Configuration_Hardware_Check()
        {

            RA_inputData.Clear();
            RA_inputData.Add(new List<string> { "OK" });

            Add_Data_To_Array(ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[] { 150 }));
        }

        /// <summary>
        /// Builds two tables in sequence. The first has Connection, Name and Picture rows showing
        /// the selected voltage and current output types. The second lists the active state and
        /// label of each voltage and current channel. RA_inputData is cleared between them, so the
        /// second table does not include the first table's rows.
        /// </summary>
        public void ___ReportForm_Hardware_Configuration_Analog_Outputs()
        {
            RA_inputData.Clear();

            RA_inputData.Add(new List<string> { "Connection", "Voltage", "Current" });
            // GetDescription turns each output type enum into its display text for the Name row.
            RA_inputData.Add(new List<string> { "Name", HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType.GetDescription(), HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType.GetDescription() });

            #region

            // Starts as an empty string, so a voltage output type with no case below leaves the
            // voltage picture cell empty rather than failing.
            string img_voltage = "";
            switch (HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType)
            {
                case AnalogVoltageOutputTypes.PelviriaVoltage_0:
                    {
                        // The image path is the resource folder constant plus a fixed file name.
                        // Every image in this method is added at 250 with true as the third
                        // argument.
                        img_voltage = ReportAddImage(Constants.Path_Rooming_ElvotecData_Resources_Images + "v0.PNG", 250, true);
                        break;
                    }
                case AnalogVoltageOutputTypes.PelviriaVoltage_1:
                    {
                        img_voltage = ReportAddImage(Constants.Path_Rooming_ElvotecData_Resources_Images + "v1.PNG", 250, true);
                        break;
                    }
                case AnalogVoltageOutputTypes.PelviriaVoltage_2:
                    {
                        img_voltage = ReportAddImage(Constants.Path_Rooming_ElvotecData_Resources_Images + "v2.PNG", 250, true);
                        break;

                    }
                case AnalogVoltageOutputTypes.PelviriaVoltage_3:
                    {
                        img_voltage = ReportAddImage(Constants.Path_Rooming_ElvotecData_Resources_Images + "v3.PNG", 250, true);
                        break;
                    }
            }

            // The Picture row is added only inside these cases. A current type with no case here
            // drops the whole row, and the voltage picture goes with it. PelviriaCurrent_NONE
            // still adds the row, with a single space as its current cell, so the voltage picture
            // is still shown.
            switch (HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType)
            {
                case AnalogCurrentOutputTypes.PelviriaCurrent_0:
                    {
                        RA_inputData.Add(new List<string> { "Picture", img_voltage, ReportAddImage(Constants.Path_Rooming_ElvotecData_Resources_Images + "i0.PNG", 250, true) });

                        break;
                    }
                case AnalogCurrentOutputTypes.PelviriaCurrent_1:
                    {

                        RA_inputData.Add(new List<string> { "Picture", img_voltage, ReportAddImage(Constants.Path_Rooming_ElvotecData_Resources_Images + "i1.PNG", 250, true) });

                        break;
                    }
                case AnalogCurrentOutputTypes.PelviriaCurrent_2:
                    {

                        RA_inputData.Add(new List<string> { "Picture", img_voltage, ReportAddImage(Constants.Path_Rooming_ElvotecData_Resources_Images + "i2.PNG", 250, true) });

                        break;
                    }
                case AnalogCurrentOutputTypes.PelviriaCurrent_3:
                    {

                        RA_inputData.Add(new List<string> { "Picture", img_voltage, ReportAddImage(Constants.Path_Rooming_ElvotecData_Resources_Images + "i3.PNG", 250, true) });

                        break;
                    }
                case AnalogCurrentOutputTypes.PelviriaCurrent_4:
                    {

                        RA_inputData.Add(new List<string> { "Picture", img_voltage, ReportAddImage(Constants.Path_Rooming_ElvotecData_Resources_Images + "i4.PNG", 250, true) });

                        break;
                    }
                case AnalogCurrentOutputTypes.PelviriaCurrent_NONE:
                    {

                        RA_inputData.Add(new List<string> { "Picture", img_voltage, " " });
                        break;
                    }
            }

            #endregion

            // This table type treats the first column as row labels ("Name", "Picture") and the
            // first row as column titles, so the width array has three entries.
            Add_Data_To_Array(ReportAddTable_RowHeaderColumnHeader1(RA_inputData, new int[] { 150, 300, 300 }));

            //-----------------Analog Ouput---------------------

            RA_inputData.Clear();

            // A space is added between the two tables. The clear above discards the first table's
            // rows before the channel rows are built.
            Add_Data_To_Array(ReportAddSpace());
            RA_inputData.Add(new List<string> { "Output Signal", "Active State", "Name" });
            // Each row reads one fixed index of ChannelsForSoftware, 0 through 5 across these six
            // rows, so the voltage list is expected to hold at least six channels. An inactive
            // channel shows "Not Used" and "-" in place of its label.
            RA_inputData.Add(new List<string> { "AMT Va1", (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Active == true) ? "Active" : "Not Used", (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Active == true) ? HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Label : "-" });
            RA_inputData.Add(new List<string> { "AMT Va2", (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[1].Active == true) ? "Active" : "Not Used", (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[1].Active == true) ? HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[1].Label : "-" });
            RA_inputData.Add(new List<string> { "AMT Va3", (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[2].Active == true) ? "Active" : "Not Used", (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[2].Active == true) ? HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[2].Label : "-" });
            RA_inputData.Add(new List<string> { "AMT Vb1", (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[3].Active == true) ? "Active" : "Not Used", (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[3].Active == true) ? HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[3].Label : "-" });
            RA_inputData.Add(new List<string> { "AMT Vb2", (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[4].Active == true) ? "Active" : "Not Used", (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[4].Active == true) ? HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[4].Label : "-" });
            RA_inputData.Add(new List<string> { "AMT Vb3", (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[5].Active == true) ? "Active" : "Not Used", (HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[5].Active == true) ? HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[5].Label : "-" });

            // All six known current types share one case, so the six current rows are added for
            // each of them, including PelviriaCurrent_NONE. Only a current type outside this list
            // leaves the table with just the title row and the six voltage rows.
            switch (HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType)
            {
                case AnalogCurrentOutputTypes.PelviriaCurrent_0:
                case AnalogCurrentOutputTypes.PelviriaCurrent_1:
                case AnalogCurrentOutputTypes.PelviriaCurrent_2:
                case AnalogCurrentOutputTypes.PelviriaCurrent_3:
                case AnalogCurrentOutputTypes.PelviriaCurrent_4:
                case AnalogCurrentOutputTypes.PelviriaCurrent_NONE:
                    {
                        // The same six-index pattern as for the voltage rows, reading the current
                        // channel list, with the same "Not Used" and "-" fallback for inactive
                        // channels.
                        RA_inputData.Add(new List<string> { "AMT Ia1", (HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[0].Active == true) ? "Active" : "Not Used", (HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[0].Active == true) ? HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[0].Label : "-" });
                        RA_inputData.Add(new List<string> { "AMT Ia2", (HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[1].Active == true) ? "Active" : "Not Used", (HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[1].Active == true) ? HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[1].Label : "-" });
                        RA_inputData.Add(new List<string> { "AMT Ia3", (HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[2].Active == true) ? "Active" : "Not Used", (HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[2].Active == true) ? HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[2].Label : "-" });
                        RA_inputData.Add(new List<string> { "AMT Ib1", (HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[3].Active == true) ? "Active" : "Not Used", (HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[3].Active == true) ? HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[3].Label : "-" });
                        RA_inputData.Add(new List<string> { "AMT Ib2", (HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[4].Active == true) ? "Active" : "Not Used", (HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[4].Active == true) ? HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[4].Label : "-" });
                        RA_inputData.Add(new List<string> { "AMT Ib3", (HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[5].Active == true) ? "Active" : "Not Used", (HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[5].Active == true) ? HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[5].Label : "-" });

                        break;
                    }
            }
            // Three equal widths for the Output Signal, Active State and Name columns.
            Add_Data_To_Array(ReportAddTable_RowHeader1(12, 11, false, RA_inputData, new int[] { 150, 150, 150 }));
        }

        #endregion
    }
}
