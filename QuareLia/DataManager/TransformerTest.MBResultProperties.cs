/*
 * Holds one measurement result record for a tap: a Vcal voltage cell, 54 voltage Content cells and
 * 54 double values. The cells are split into groups S1 and S2, each with rows A, B and C numbered
 * 1 to 9, and the doubles are Relative and abs values for the 27 S1 cells. The constructor is the
 * single place that gives the record a usable state. It stores the shared references first, sets
 * the tap defaults, zeroes every double, and only then builds each Content, because every Content
 * takes this.GlobalSetting and XRioData as arguments. Once constructed, the record depends on its
 * callers filling in the cells and doubles.
 */
using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        public partial class Transformer_MB_Result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// Set in the constructor to a new empty list, so code that adds entries to a freshly
            /// built result needs no null check first. The public setter can still replace it with
            /// another list, or with null, after construction.
            /// </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; }
            /// <summary>
            /// Stored from the constructor argument and then passed, through this property, to
            /// every Content built in the constructor. Assigning it later does not reach Content
            /// objects that already exist, because each one received its argument at creation time.
            /// </summary>
            public XRioDataContainer XRioData { get; set; }
            /// <summary>
            /// Taken from the constructor argument and stored as given. Nothing in the constructor
            /// reads it again.
            /// </summary>
            public HardwareConfiguration HardwareData { get; set; }
            /// <summary>
            /// Assigned before any Content is created, because all 55 Content constructor calls
            /// read this.GlobalSetting. If the Content calls were moved above this assignment, each
            /// would receive the property's default value instead of the argument.
            /// </summary>
            public GlobalSetting GlobalSetting { get; set; }
            /// <summary>
            /// Starts as the string "1" whatever arguments the constructor receives. It is a
            /// string, not a number, so callers that count taps must parse it themselves.
            /// </summary>
            public string TapNo { get; set; }
            /// <summary>
            /// Receives the optional last constructor argument. It is stored as given and not
            /// parsed or checked here.
            /// </summary>
            public string TapVoltage { get; set; }
            /// <summary>
            /// Starts as TransNextTap.Nothing on every new instance. Any other value has to be
            /// assigned by the caller.
            /// </summary>
            public TransNextTap NextTap { get; set; }
            /// <summary>
            /// Built with exactly the same argument list as every measurement cell below. It is a
            /// separate instance, so writing a value into Vcal changes no grid cell.
            /// </summary>
            public Content Vcal { get; set; }
            /// <summary>
            /// First cell of the S1 group. The names follow the pattern group S1, row letter A to
            /// C, index 1 to 9, which gives 9 × 3 = 27 cells and ends at Trans_MB_S1_C9.
            /// </summary>
            public Content Trans_MB_S1_A1 { get; set; }
            public Content Trans_MB_S1_A2 { get; set; }
            public Content Trans_MB_S1_A3 { get; set; }
            public Content Trans_MB_S1_A4 { get; set; }
            public Content Trans_MB_S1_A5 { get; set; }
            public Content Trans_MB_S1_A6 { get; set; }
            public Content Trans_MB_S1_A7 { get; set; }
            public Content Trans_MB_S1_A8 { get; set; }
            public Content Trans_MB_S1_A9 { get; set; }
            public Content Trans_MB_S1_B1 { get; set; }
            public Content Trans_MB_S1_B2 { get; set; }
            public Content Trans_MB_S1_B3 { get; set; }
            public Content Trans_MB_S1_B4 { get; set; }
            public Content Trans_MB_S1_B5 { get; set; }
            public Content Trans_MB_S1_B6 { get; set; }
            public Content Trans_MB_S1_B7 { get; set; }
            public Content Trans_MB_S1_B8 { get; set; }
            public Content Trans_MB_S1_B9 { get; set; }
            public Content Trans_MB_S1_C1 { get; set; }
            public Content Trans_MB_S1_C2 { get; set; }
            public Content Trans_MB_S1_C3 { get; set; }
            public Content Trans_MB_S1_C4 { get; set; }
            public Content Trans_MB_S1_C5 { get; set; }
            public Content Trans_MB_S1_C6 { get; set; }
            public Content Trans_MB_S1_C7 { get; set; }
            public Content Trans_MB_S1_C8 { get; set; }
            public Content Trans_MB_S1_C9 { get; set; }
            /// <summary>
            /// First cell of the S2 group, with the same naming pattern and another 27 cells.
            /// Unlike S1, no _Relative or _abs doubles are declared with S2 names, so values
            /// derived for S2 have no matching property in this class.
            /// </summary>
            public Content Trans_MB_S2_A1 { get; set; }
            public Content Trans_MB_S2_A2 { get; set; }
            public Content Trans_MB_S2_A3 { get; set; }
            public Content Trans_MB_S2_A4 { get; set; }
            public Content Trans_MB_S2_A5 { get; set; }
            public Content Trans_MB_S2_A6 { get; set; }
            public Content Trans_MB_S2_A7 { get; set; }
            public Content Trans_MB_S2_A8 { get; set; }
            public Content Trans_MB_S2_A9 { get; set; }
            public Content Trans_MB_S2_B1 { get; set; }
            public Content Trans_MB_S2_B2 { get; set; }
            public Content Trans_MB_S2_B3 { get; set; }
            public Content Trans_MB_S2_B4 { get; set; }
            public Content Trans_MB_S2_B5 { get; set; }
            public Content Trans_MB_S2_B6 { get; set; }
            public Content Trans_MB_S2_B7 { get; set; }
            public Content Trans_MB_S2_B8 { get; set; }
            public Content Trans_MB_S2_B9 { get; set; }
            public Content Trans_MB_S2_C1 { get; set; }
            public Content Trans_MB_S2_C2 { get; set; }
            public Content Trans_MB_S2_C3 { get; set; }
            public Content Trans_MB_S2_C4 { get; set; }
            public Content Trans_MB_S2_C5 { get; set; }
            public Content Trans_MB_S2_C6 { get; set; }
            public Content Trans_MB_S2_C7 { get; set; }
            public Content Trans_MB_S2_C8 { get; set; }
            public Content Trans_MB_S2_C9 { get; set; }
            /// <summary>
            /// The 27 Relative doubles match the S1 cells one to one by name, for example
            /// Trans_MB_S1_B4 to Trans_MB_S1_B4_Relative. Code that loops over the cells must keep
            /// that name mapping.
            /// </summary>
            public double Trans_MB_S1_A1_Relative { get; set; }
            public double Trans_MB_S1_A2_Relative { get; set; }
            public double Trans_MB_S1_A3_Relative { get; set; }
            public double Trans_MB_S1_A4_Relative { get; set; }
            public double Trans_MB_S1_A5_Relative { get; set; }
            public double Trans_MB_S1_A6_Relative { get; set; }
            public double Trans_MB_S1_A7_Relative { get; set; }
            public double Trans_MB_S1_A8_Relative { get; set; }
            public double Trans_MB_S1_A9_Relative { get; set; }
            public double Trans_MB_S1_B1_Relative { get; set; }
            public double Trans_MB_S1_B2_Relative { get; set; }
            public double Trans_MB_S1_B3_Relative { get; set; }
            public double Trans_MB_S1_B4_Relative { get; set; }
            public double Trans_MB_S1_B5_Relative { get; set; }
            public double Trans_MB_S1_B6_Relative { get; set; }
            public double Trans_MB_S1_B7_Relative { get; set; }
            public double Trans_MB_S1_B8_Relative { get; set; }
            public double Trans_MB_S1_B9_Relative { get; set; }
            public double Trans_MB_S1_C1_Relative { get; set; }
            public double Trans_MB_S1_C2_Relative { get; set; }
            public double Trans_MB_S1_C3_Relative { get; set; }
            public double Trans_MB_S1_C4_Relative { get; set; }
            public double Trans_MB_S1_C5_Relative { get; set; }
            public double Trans_MB_S1_C6_Relative { get; set; }
            public double Trans_MB_S1_C7_Relative { get; set; }
            public double Trans_MB_S1_C8_Relative { get; set; }
            public double Trans_MB_S1_C9_Relative { get; set; }
            /// <summary>
            /// The 27 abs doubles follow the same one-to-one name mapping to the S1 cells as the
            /// Relative block. For example, Trans_MB_S1_C9 pairs with Trans_MB_S1_C9_abs.
            /// </summary>
            public double Trans_MB_S1_A1_abs { get; set; }
            public double Trans_MB_S1_A2_abs { get; set; }
            public double Trans_MB_S1_A3_abs { get; set; }
            public double Trans_MB_S1_A4_abs { get; set; }
            public double Trans_MB_S1_A5_abs { get; set; }
            public double Trans_MB_S1_A6_abs { get; set; }
            public double Trans_MB_S1_A7_abs { get; set; }
            public double Trans_MB_S1_A8_abs { get; set; }
            public double Trans_MB_S1_A9_abs { get; set; }
            public double Trans_MB_S1_B1_abs { get; set; }
            public double Trans_MB_S1_B2_abs { get; set; }
            public double Trans_MB_S1_B3_abs { get; set; }
            public double Trans_MB_S1_B4_abs { get; set; }
            public double Trans_MB_S1_B5_abs { get; set; }
            public double Trans_MB_S1_B6_abs { get; set; }
            public double Trans_MB_S1_B7_abs { get; set; }
            public double Trans_MB_S1_B8_abs { get; set; }
            public double Trans_MB_S1_B9_abs { get; set; }
            public double Trans_MB_S1_C1_abs { get; set; }
            public double Trans_MB_S1_C2_abs { get; set; }
            public double Trans_MB_S1_C3_abs { get; set; }
            public double Trans_MB_S1_C4_abs { get; set; }
            public double Trans_MB_S1_C5_abs { get; set; }
            public double Trans_MB_S1_C6_abs { get; set; }
            public double Trans_MB_S1_C7_abs { get; set; }
            public double Trans_MB_S1_C8_abs { get; set; }
            public double Trans_MB_S1_C9_abs { get; set; }



            /// <summary>
            /// The steps run in a fixed order: references and tap defaults, then the doubles set to
            /// zero, then Vcal, then S1 A1 through C9, then S2 A1 through C9. Every property
            /// declared above is assigned here. After this returns, no Content property is null,
            /// because each is set with new.
            /// </summary>
            public Transformer_MB_Result(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, TransformerTest.Transformer_TestObject testObject, string tapVoltagew = "")
            {
                // A fresh list for every instance, so two results never share one error list
                // through this constructor.
                this.ErrorWarnings = new List<ErrorWarning>();
                // Must run before the Content calls below, because each of them passes XRioData as
                // its third argument.
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                // Has to come before the first new Content, because every Content call reads this
                // property.
                this.GlobalSetting = globalSetting;
                // The tap number always starts as "1" here, even when a tap voltage is passed in.
                // Callers that build results for other taps must set TapNo afterwards.
                this.TapNo = "1";
                // When the argument is omitted, the default value from the parameter list is
                // stored.
                this.TapVoltage = tapVoltagew;
                // A new result carries no pending tap change until a caller assigns one.
                this.NextTap = TransNextTap.Nothing;

                // All 27 Relative values start at 0.0. A reader that runs before the values are
                // filled in will see zero, which looks the same as a real result of zero.
                this.Trans_MB_S1_A1_Relative = 0.0;
                this.Trans_MB_S1_A2_Relative = 0.0;
                this.Trans_MB_S1_A3_Relative = 0.0;
                this.Trans_MB_S1_A4_Relative = 0.0;
                this.Trans_MB_S1_A5_Relative = 0.0;
                this.Trans_MB_S1_A6_Relative = 0.0;
                this.Trans_MB_S1_A7_Relative = 0.0;
                this.Trans_MB_S1_A8_Relative = 0.0;
                this.Trans_MB_S1_A9_Relative = 0.0;
                this.Trans_MB_S1_B1_Relative = 0.0;
                this.Trans_MB_S1_B2_Relative = 0.0;
                this.Trans_MB_S1_B3_Relative = 0.0;
                this.Trans_MB_S1_B4_Relative = 0.0;
                this.Trans_MB_S1_B5_Relative = 0.0;
                this.Trans_MB_S1_B6_Relative = 0.0;
                this.Trans_MB_S1_B7_Relative = 0.0;
                this.Trans_MB_S1_B8_Relative = 0.0;
                this.Trans_MB_S1_B9_Relative = 0.0;
                this.Trans_MB_S1_C1_Relative = 0.0;
                this.Trans_MB_S1_C2_Relative = 0.0;
                this.Trans_MB_S1_C3_Relative = 0.0;
                this.Trans_MB_S1_C4_Relative = 0.0;
                this.Trans_MB_S1_C5_Relative = 0.0;
                this.Trans_MB_S1_C6_Relative = 0.0;
                this.Trans_MB_S1_C7_Relative = 0.0;
                this.Trans_MB_S1_C8_Relative = 0.0;
                this.Trans_MB_S1_C9_Relative = 0.0;

                // All 27 abs values are likewise set to 0.0 and cannot be told apart from a
                // computed zero. Only the S1 names exist, so this block and the one above each
                // have 27 assignments.
                this.Trans_MB_S1_A1_abs = 0.0;
                this.Trans_MB_S1_A2_abs = 0.0;
                this.Trans_MB_S1_A3_abs = 0.0;
                this.Trans_MB_S1_A4_abs = 0.0;
                this.Trans_MB_S1_A5_abs = 0.0;
                this.Trans_MB_S1_A6_abs = 0.0;
                this.Trans_MB_S1_A7_abs = 0.0;
                this.Trans_MB_S1_A8_abs = 0.0;
                this.Trans_MB_S1_A9_abs = 0.0;
                this.Trans_MB_S1_B1_abs = 0.0;
                this.Trans_MB_S1_B2_abs = 0.0;
                this.Trans_MB_S1_B3_abs = 0.0;
                this.Trans_MB_S1_B4_abs = 0.0;
                this.Trans_MB_S1_B5_abs = 0.0;
                this.Trans_MB_S1_B6_abs = 0.0;
                this.Trans_MB_S1_B7_abs = 0.0;
                this.Trans_MB_S1_B8_abs = 0.0;
                this.Trans_MB_S1_B9_abs = 0.0;
                this.Trans_MB_S1_C1_abs = 0.0;
                this.Trans_MB_S1_C2_abs = 0.0;
                this.Trans_MB_S1_C3_abs = 0.0;
                this.Trans_MB_S1_C4_abs = 0.0;
                this.Trans_MB_S1_C5_abs = 0.0;
                this.Trans_MB_S1_C6_abs = 0.0;
                this.Trans_MB_S1_C7_abs = 0.0;
                this.Trans_MB_S1_C8_abs = 0.0;
                this.Trans_MB_S1_C9_abs = 0.0;

                // The argument list used here is repeated unchanged for all 54 grid cells below:
                // FormatTypes.Voltage, TypeOfTextNumbers.NumberWithoutEmpty, 0,
                // Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "" and false. A
                // change to how one cell is set up must be made in every call to keep the cells
                // consistent.
                Vcal = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                // Row A of S1, cells 1 to 9, each a separate new instance. A value written to
                // Trans_MB_S1_A1 therefore does not appear in Trans_MB_S1_A2.
                Trans_MB_S1_A1 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_A2 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_A3 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_A4 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_A5 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_A6 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_A7 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_A8 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_A9 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                // Row B of S1, nine cells set up exactly like row A. The only difference between
                // rows is which property receives the instance.
                Trans_MB_S1_B1 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_B2 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_B3 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_B4 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_B5 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_B6 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_B7 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_B8 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_B9 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                // Row C of S1, the last nine cells that have matching Relative and abs doubles.
                // After Trans_MB_S1_C9 is set, all 27 S1 cells exist.
                Trans_MB_S1_C1 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_C2 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_C3 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_C4 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_C5 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_C6 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_C7 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_C8 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S1_C9 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                // Row A of S2 starts the second group of 27 cells. They use the same shared
                // GlobalSetting and XRioData values as the S1 cells.
                Trans_MB_S2_A1 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_A2 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_A3 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_A4 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_A5 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_A6 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_A7 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_A8 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_A9 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                // Row B of S2, nine cells with the same argument list as all the others.
                Trans_MB_S2_B1 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_B2 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_B3 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_B4 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_B5 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_B6 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_B7 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_B8 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_B9 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_C1 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_C2 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_C3 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_C4 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_C5 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_C6 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_C7 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                Trans_MB_S2_C8 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);

                // The last assignment in the constructor. It completes the 55 Content objects,
                // Vcal plus 54 grid cells, so every Content property is non-null when the
                // constructor returns.
                Trans_MB_S2_C9 = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
            }





        }


    }
}
