/*
 * Keeps the settings, data tables and views of a CT ratio table, and turns its stored results into
 * a readable error summary. AssessmentError reads the ratio and phase views row by row and adds a
 * numbered line for each current step whose result reports an error. It then checks the first FS
 * row, which may clear that error by moving a limit, before it adds a last line. The getter needs
 * TestObject, DV_Ratio, DV_Phase and DV_FS to be set, and DV_Phase must have at least as many rows
 * as DV_Ratio. Reading AssessmentError can change the Max or Min of the first FS result, so the
 * read has side effects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QuareLia.Arithmetic;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public partial class CTTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        
        public partial class CT_RatioTable : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            private MatrixCT Matrix_Measuring_Ratio;
            private MatrixCT Matrix_Measuring_Phase;
            private MatrixCT Matrix_Protective_RatioPhase;

            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }
            /// <summary>
            /// Supplies CoreType, TestSettingClass and ALF, which decide which rows and steps
            /// AssessmentError reports and which direction the FS/ALF test takes.
            /// </summary>
            public CT_TestObject TestObject { get; set; }


            public DataTable dt_TempTable { get; set; }
            public DataTable dt_MainTable { get; set; }
            /// <summary>
            /// DV_Ratio and DV_Phase are read by AssessmentError at the same index, so both views
            /// are expected to list rows in the same order.
            /// </summary>
            public DataView DV_Ratio { get; set; }
            public DataView DV_Phase { get; set; }
            public DataView DV_Composite { get; set; }
            /// <summary>
            /// Row 0 of this view holds the 100% content whose error flag starts the FS/ALF check
            /// and whose limit that check may change.
            /// </summary>
            public DataView DV_FS { get; set; }
            public double Vtest { get; set; }
            public double StateTime { get; set; }
            public bool Bin1 { get; set; }
            public bool Bin10 { get; set; }
            public bool Bin9 { get; set; }

            public RatioTableSecondaryVoltage SecondaryVoltage { get; set; }
            public RatioTablePrimaryVoltage PrimaryVoltage { get; set; }
            public RatioTablSecondaryCurrent SecondaryCurrent { get; set; }
            public bool DontChangeHardwareSettings { get; set; }
            /// <summary>
            /// Returns an empty string when no checked result reports an error. Otherwise it
            /// returns one numbered line per error, joined by newlines, with ratio lines before
            /// phase lines within a row and the FS or ALF line last.
            /// </summary>
            public string AssessmentError
            {
                get
                {
                    var msg = "";
                    int rowCount = this.DV_Ratio.Count;
                    // nomber is post-incremented at each appended line, so numbering runs 1, 2, 3
                    // and so on across ratio, phase and FS lines alike.
                    int nomber = 1;
                        // Loops over DV_Ratio's row count and indexes DV_Phase with the same i, so
                        // the two views are matched by position, not by key.
                        for (int i = 0; i < rowCount; i++)
                        {
                        // Measuring and protection are tested with separate ifs, so a core type
                        // that is neither adds no row lines at all.
                        if (this.TestObject.CoreType == CoreTypes.Measuring)
                        {
                            // For a measuring core only rows 0 to 2 can be reported. Row 0 always
                            // is, row 1 is unless the class is _02s or _05s, row 2 is unless the
                            // class is _3 or _05, and rows from 3 up are skipped.
                            if (i == 0 || (i==1 && this.TestObject.TestSettingClass != TestSettingClasss._02s && this.TestObject.TestSettingClass != TestSettingClasss._05s)
                                || (i == 2 && this.TestObject.TestSettingClass != TestSettingClasss._3 && this.TestObject.TestSettingClass != TestSettingClasss._05))
                            {
                                var dr = this.DV_Ratio[i];
                                var dr_phase = this.DV_Phase[i];
                                // The colObject cell must hold a CT_RatioTable_Result, because
                                // with as any other value gives null and the HaveError reads below
                                // would then throw.
                                var logRatio = (dr[colCTRatioTable.colObject.ToString()] as CT_RatioTable_Result);
                                var logPE = (dr_phase[colCTRatioTable.colObject.ToString()] as CT_RatioTable_Result);
                                // Seven steps, from 1% to 120% rated current, are each checked on
                                // their own, so one row can add up to seven ratio lines.
                                if (logRatio._1Per.HaveError)
                                {
                                    // The burden label is 100 / (i * 2), with row 0 treated as
                                    // 0.5. Row 0 gives 100 / 1 = 100%, row 1 gives 100 / 2 = 50%
                                    // and row 2 gives 100 / 4 = 25%, formatted with no decimals.
                                    msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- Ratio " +
                                          (100.0 / ((i < 1 ? 0.5 : i) * 2)).ToString("N0") + "% Nom. Burden and 1% rated current";
                                }
                                if (logRatio._5Per.HaveError)
                                {
                                    msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- Ratio " +
                                          (100.0 / ((i < 1 ? 0.5 : i) * 2)).ToString("N0") + "% Nom. Burden and 5% rated current";
                                }
                                if (logRatio._10Per.HaveError)
                                {
                                    msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- Ratio " +
                                              (100.0 / ((i < 1 ? 0.5 : i) * 2)).ToString("N0") + "% Nom. Burden and 10% rated current";
                                }
                                if (logRatio._20Per.HaveError)
                                {
                                    msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- Ratio " +
                                              (100.0 / ((i < 1 ? 0.5 : i) * 2)).ToString("N0") + "% Nom. Burden and 20% rated current";
                                }
                                if (logRatio._50Per.HaveError)
                                {
                                    msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- Ratio " +
                                                 (100.0 / ((i < 1 ? 0.5 : i) * 2)).ToString("N0") + "% Nom. Burden and 50% rated current";
                                }
                                if (logRatio._100Per.HaveError)
                                {
                                    msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- Ratio " +
                                               (100.0 / ((i<1?0.5:i) * 2)).ToString("N0") + "% Nom. Burden and 100% rated current";
                                }
                                if (logRatio._120Per.HaveError)
                                {
                                    msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- Ratio " +
                                          (100.0 / ((i < 1 ? 0.5 : i) * 2)).ToString("N0") + "% Nom. Burden and 120% rated current";
                                }

                                // Phase errors for the same row follow its ratio errors, use the
                                // same burden label and can add up to seven more lines.
                                if (logPE._1Per.HaveError)
                                {
                                    msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- Phase " +
                                          (100.0 / ((i < 1 ? 0.5 : i) * 2)).ToString("N0") + "% Nom. Burden and 1% rated current";
                                }
                                if (logPE._5Per.HaveError)
                                {
                                    msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- Phase " +
                                          (100.0 / ((i < 1 ? 0.5 : i) * 2)).ToString("N0") + "% Nom. Burden and 5% rated current";
                                }
                                if (logPE._10Per.HaveError)
                                {
                                    msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- Phase " +
                                              (100.0 / ((i < 1 ? 0.5 : i) * 2)).ToString("N0") + "% Nom. Burden and 10% rated current";
                                }
                                if (logPE._20Per.HaveError)
                                {
                                    msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- Phase " +
                                              (100.0 / ((i < 1 ? 0.5 : i) * 2)).ToString("N0") + "% Nom. Burden and 20% rated current";
                                }
                                if (logPE._50Per.HaveError)
                                {
                                    msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- Phase " +
                                                 (100.0 / ((i < 1 ? 0.5 : i) * 2)).ToString("N0") + "% Nom. Burden and 50% rated current";
                                }
                                if (logPE._100Per.HaveError)
                                {
                                    msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- Phase " +
                                               (100.0 / ((i < 1 ? 0.5 : i) * 2)).ToString("N0") + "% Nom. Burden and 100% rated current";
                                }
                                if (logPE._120Per.HaveError)
                                {
                                    msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- Phase " +
                                          (100.0 / ((i < 1 ? 0.5 : i) * 2)).ToString("N0") + "% Nom. Burden and 120% rated current";
                                }
                            }
                        }
                        // A protection core reports every row, but only the 100% step, and its
                        // text always says 100% burden whatever the row index.
                        if (this.TestObject.CoreType == CoreTypes.Protection)
                        {
                            var dr = this.DV_Ratio[i];
                            var dr_phase = this.DV_Phase[i];
                            var logRatio = (dr[colCTRatioTable.colObject.ToString()] as CT_RatioTable_Result);
                            var logPE = (dr_phase[colCTRatioTable.colObject.ToString()] as CT_RatioTable_Result);
                            if (logRatio._100Per.HaveError)
                            {
                                msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- Ratio " +
                                           "100% Nom. Burden and 100% rated current";
                            }
                            if (logPE._100Per.HaveError)
                            {
                                msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- Phase " +
                                           "100% Nom. Burden and 100% rated current";
                            }
                        }
                    }

                    // DV_FS must have at least one row. Only row 0's 100% content decides whether
                    // the FS/ALF check runs, and only its limit is changed.
                    var dr_burden = this.DV_FS[0];
                    var logFSError = (dr_burden[colCTRatioTable.col100Percent.ToString()] as Content);
                    if (logFSError.HaveError)
                    {
                        bool HaveError = true;
                        // The scan starts again at row 0, skips zero values and stops at the first
                        // non-zero value that meets the ALF test for the core type.
                        for (int i = 0; i < this.DV_FS.Count; i++)
                        {
                            var nDR_burden = this.DV_FS[i];
                            var nLogFSError = (nDR_burden[colCTRatioTable.col100Percent.ToString()] as Content);
                            if (nLogFSError.Value != 0)
                            {
                                if (this.TestObject.CoreType == CoreTypes.Measuring)
                                {
                                    // For a measuring core a value at or below ALF passes. For
                                    // example, value 8 with ALF 10 clears the error and sets row
                                    // 0's Max to 8 * 1.2 = 9.6.
                                    if (nLogFSError.Value <= this.TestObject.ALF)
                                    {
                                        HaveError = false;
                                        logFSError.Max = nLogFSError.Value * 1.2;
                                        break;
                                    }
                                }
                                if (this.TestObject.CoreType == CoreTypes.Protection)
                                {
                                    // For a protection core a value at or above ALF passes. Value
                                    // 12 with ALF 10 clears the error and sets row 0's Min to -12
                                    // * 1.2 = -14.4.
                                    if (nLogFSError.Value >= this.TestObject.ALF)
                                    {
                                        HaveError = false;
                                        logFSError.Min =-nLogFSError.Value*1.2;
                                        break;
                                    }
                                }
                            }
                        }
                    // The line is added only if no row passed, which includes every case where the
                    // core type is neither measuring nor protection. The label is ALF for
                    // protection and FS otherwise.
                    if (HaveError)
                        msg = msg + (string.IsNullOrEmpty(msg) ? "" : "\n") + nomber++.ToString() + ">----- " + (this.TestObject.CoreType == CoreTypes.Protection ? "ALF" : "FS") + " 100% Nom. Burden";
                }
                    return msg;
                }

            }
        }


    }
}
