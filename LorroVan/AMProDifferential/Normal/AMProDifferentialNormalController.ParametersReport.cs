/*
 * Builds the parameter and settings sections of the differential normal test report. Each table
 * method clears the shared row buffer RA_inputData and fills it with rows of label and value
 * strings read from RioData or the test state. It then passes the buffer to a Utilities table
 * builder and hands the result to Add_Data_To_Array. Numbers are formatted by
 * Utilities.ToContentString with a FormatTypes kind and GlobalSetting, and enum values are shown
 * through GetDescription. The characteristic method adds headings and images instead of tables,
 * chosen by report flags, and it shares the heading counters by reference.
 */
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using System.Collections.Generic;

namespace LorroVan.AMProDifferential.Normal
{
    public partial class AMProDifferentialNormalController
    {
        #region ___ReportForm_Test_Object___Differential_Normal_Parameters_CT
        /// <summary>
        /// Builds the CT table, with row labels in the first cell and one column per winding. A
        /// WindingCount of exactly 2 gives two winding columns. Any other count takes the else
        /// branch, which also reads Winding3.
        /// </summary>
        private void ___ReportForm_Test_Object___Differential_Normal_Parameters_CT()
        {
            // The buffer is shared by every table builder in this class, so it is cleared first to
            // keep rows from an earlier table out of this one.
            RA_inputData.Clear();

            //入出力端数が2の場合
            if (RioData.Differential.WindingCount == 2)
            {
                // The first row pairs the label with each winding's leg name, so later rows line
                // up under those names in the same winding order.
                RA_inputData.Add(new List<string>
                    {
                        "Winding / Leg Name",
                        $"{RioData.Differential.Winding1.LegName}",
                        $"{RioData.Differential.Winding2.LegName}",
                    });

                // Primary and secondary CT currents both use FormatTypes.Current, so they are
                // shown with the same unit and format that GlobalSetting sets for currents.
                RA_inputData.Add(new List<string>
                    {
                        "CT Current Primary",
                        $"{Utilities.ToContentString(RioData.Differential.Winding1.PHCTPrimaryCurrent, FormatTypes.Current, GlobalSetting)}",
                        $"{Utilities.ToContentString(RioData.Differential.Winding2.PHCTPrimaryCurrent, FormatTypes.Current, GlobalSetting)}",
                    });

                RA_inputData.Add(new List<string>
                    {
                        "CT Current Secondary",
                        $"{Utilities.ToContentString(RioData.Differential.Winding1.PHCTSecondaryCurrent, FormatTypes.Current, GlobalSetting)}",
                        $"{Utilities.ToContentString(RioData.Differential.Winding2.PHCTSecondaryCurrent, FormatTypes.Current, GlobalSetting)}",
                    });

                // GetDescription turns the star-point enum into its display text rather than the
                // raw enum name.
                RA_inputData.Add(new List<string>
                    {
                        "CT Grounding",
                        $"{RioData.Differential.Winding1.PHCTStarPointType.GetDescription()}",
                        $"{RioData.Differential.Winding2.PHCTStarPointType.GetDescription()}",
                    });

                // Ground CT rows appear only when UseGroundCT is set. Within them, a winding whose
                // StarPointGrounding is false shows "-", so each row keeps one cell per winding.
                // For example, if Winding1 is grounded and Winding2 is not, the row reads the
                // label, Winding1's formatted NCT current, then "-".
                if (RioData.Differential.UseGroundCT)
                {
                    RA_inputData.Add(new List<string>
                    {
                        "Gnd CT Primary Current",
                        $"{(RioData.Differential.Winding1.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding1.NCTPrimaryCurrent, FormatTypes.Current, GlobalSetting) : "-")}",
                           $"{(RioData.Differential.Winding2.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding2.NCTPrimaryCurrent, FormatTypes.Current, GlobalSetting) : "-")}"
                    });
                    RA_inputData.Add(new List<string>
                    {
                        "Gnd CT Secondary Current",
                        $"{(RioData.Differential.Winding1.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding1.NCTSecondaryCurrent, FormatTypes.Current, GlobalSetting) : "-")}",
                        $"{(RioData.Differential.Winding2.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding2.NCTSecondaryCurrent, FormatTypes.Current, GlobalSetting) : "-")}",
                    });
                    RA_inputData.Add(new List<string>
                    {
                        "Gnd CT Grounding",
                        $"{(RioData.Differential.Winding1.StarPointGrounding ? RioData.Differential.Winding1.NCTStarPointType.GetDescription() : "-")}",
                        $"{(RioData.Differential.Winding2.StarPointGrounding ? RioData.Differential.Winding2.NCTStarPointType.GetDescription() : "-")}",
                    });
                }

                // Each row has three cells here (label plus two windings), and the three widths
                // match them: 200 for the label column, then 200 and 100 for the windings.
                Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeader1
                (
                    inputdata: RA_inputData,
                    ColumnWidth: new int[]
                    {
                        200,200,100
                    }
                ));
            }

            //入出力端数が3の場合
            else
            {
                // Same rows as the two-winding branch, with a fourth cell taken from Winding3.
                RA_inputData.Add(new List<string>
                    {
                        "Winding / Leg Name",
                        $"{RioData.Differential.Winding1.LegName}",
                        $"{RioData.Differential.Winding2.LegName}",
                        $"{RioData.Differential.Winding3.LegName}",
                    });

                RA_inputData.Add(new List<string>
                    {
                        "CT Current Primary",
                        $"{Utilities.ToContentString(RioData.Differential.Winding1.PHCTPrimaryCurrent, FormatTypes.Current, GlobalSetting)}",
                        $"{Utilities.ToContentString(RioData.Differential.Winding2.PHCTPrimaryCurrent, FormatTypes.Current, GlobalSetting)}",
                        $"{Utilities.ToContentString(RioData.Differential.Winding3.PHCTPrimaryCurrent, FormatTypes.Current, GlobalSetting)}",
                    });

                RA_inputData.Add(new List<string>
                    {
                        "CT Current Secondary",
                        $"{Utilities.ToContentString(RioData.Differential.Winding1.PHCTSecondaryCurrent, FormatTypes.Current, GlobalSetting)}",
                        $"{Utilities.ToContentString(RioData.Differential.Winding2.PHCTSecondaryCurrent, FormatTypes.Current, GlobalSetting)}",
                        $"{Utilities.ToContentString(RioData.Differential.Winding3.PHCTSecondaryCurrent, FormatTypes.Current, GlobalSetting)}",
                    });

                RA_inputData.Add(new List<string>
                    {
                        "CT Grounding",
                        $"{RioData.Differential.Winding1.PHCTStarPointType.GetDescription()}",
                        $"{RioData.Differential.Winding2.PHCTStarPointType.GetDescription()}",
                        $"{RioData.Differential.Winding3.PHCTStarPointType.GetDescription()}",
                    });

                // The same rule applies as in the two-winding branch: an ungrounded star point
                // gives "-" in that winding's cell.
                if (RioData.Differential.UseGroundCT)
                {
                    RA_inputData.Add(new List<string>
                    {
                        "Gnd CT Primary Current",
                        $"{(RioData.Differential.Winding1.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding1.NCTPrimaryCurrent, FormatTypes.Current, GlobalSetting) : "-")}",
                           $"{(RioData.Differential.Winding2.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding2.NCTPrimaryCurrent, FormatTypes.Current, GlobalSetting) : "-")}",
                        $"{(RioData.Differential.Winding3.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding3.NCTPrimaryCurrent, FormatTypes.Current, GlobalSetting) : "-")}",
                    });
                    RA_inputData.Add(new List<string>
                    {
                        "Gnd CT Secondary Current",
                        $"{(RioData.Differential.Winding1.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding1.NCTSecondaryCurrent, FormatTypes.Current, GlobalSetting) : "-")}",
                        $"{(RioData.Differential.Winding2.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding2.NCTSecondaryCurrent, FormatTypes.Current, GlobalSetting) : "-")}",
                        $"{(RioData.Differential.Winding3.StarPointGrounding ? Utilities.ToContentString(RioData.Differential.Winding3.NCTSecondaryCurrent, FormatTypes.Current, GlobalSetting) : "-")}",
                    });
                    RA_inputData.Add(new List<string>
                    {
                        "Gnd CT Grounding",
                        $"{(RioData.Differential.Winding1.StarPointGrounding ? RioData.Differential.Winding1.NCTStarPointType.GetDescription() : "-")}",
                        $"{(RioData.Differential.Winding2.StarPointGrounding ? RioData.Differential.Winding2.NCTStarPointType.GetDescription() : "-")}",
                        $"{(RioData.Differential.Winding3.StarPointGrounding ? RioData.Differential.Winding3.NCTStarPointType.GetDescription() : "-")}",
                    });
                }

                // Four widths for the four cells per row: label, then three windings.
                Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeader1
                (
                    inputdata: RA_inputData,
                    ColumnWidth: new int[]
                    {
                        200,200,100,100
                    }
                ));
            }
        }
        #endregion

        #region ___ReportForm_Test_Object___Differential_Normal_Parameters_Protection_Device
        /// <summary>
        /// Adds two borderless tables in sequence. The first lists device settings as spacer, label
        /// and value. The second puts each current setting beside its matching time setting in five
        /// cells.
        /// </summary>
        private void ___ReportForm_Test_Object___Differential_Normal_Parameters_Protection_Device()
        {
            RA_inputData.Clear();
            // The empty first cell is a spacer that fills the 10-wide leading column, which
            // indents the label.
            RA_inputData.Add(new List<string>
                    {
                        "",
                        "Reference Winding:",
                        $"{RioData.Differential.RefWinding.GetDescription()}"
                    });
            RA_inputData.Add(new List<string>
                    {
                        "",
                        "Ibase Calculation:",
                        $"{RioData.Differential.DiffBias.Bias.IBiasFormula.GetDescription()}"
                    });
            // The bias divider has no unit, so it uses FormatTypes.NoUnit_Double.
            RA_inputData.Add(new List<string>
                    {
                        "",
                        "k factore:",
                        $"{Utilities.ToContentString(RioData.Differential.DiffBias.Bias.IBiasDivider, FormatTypes.NoUnit_Double, GlobalSetting)}"
                    });
            RA_inputData.Add(new List<string>
                    {
                        "",
                        "Zero Sequence Elimination:",
                        $"{RioData.Differential.INullElimination.GetDescription()}"
                    });
            RA_inputData.Add(new List<string>
                    {
                        "",
                        "Reference Current:",
                        $"{RioData.Differential.CurrentRef.GetDescription()}"
                    });
            // The boolean is written out as "yes" or "no" instead of its default string form.
            RA_inputData.Add(new List<string>
                    {
                        "",
                        "Disable Combination Characteristic:",
                        $"{(RioData.Differential.NoCombinedCharacteristic ? "yes" : "no")}"
                    });
            // The border setting is passed in from the report settings, so this builder can still
            // draw borders when ShowBorder is true.
            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder
            (
                ShowBorder: ReportForm.ReportDocumentSettings.ShowBorder,
                inputdata: RA_inputData,
                ColumnWidth: new int[]
                {
                    10,250,200
                }
            ));

            // Cleared again so the second table starts empty after the first table has been handed
            // to Add_Data_To_Array.
            RA_inputData.Clear();
            // Each row holds a current threshold, formatted as Current_Differential, next to its
            // time delay, formatted as Time.
            RA_inputData.Add(new List<string>
                {
                    "",
                    "Idiff>:",
                    $"{Utilities.ToContentString(RioData.Differential.DiffBias.Diff.IDiffG, FormatTypes.Current_Differential, GlobalSetting)}",
                    "tdiff>:",
                    $"{Utilities.ToContentString(RioData.Differential.DiffBias.Diff.TDiffG, FormatTypes.Time, GlobalSetting)}"
                });
            RA_inputData.Add(new List<string>
                {
                    "",
                    "Idiff>>:",
                    $"{Utilities.ToContentString(RioData.Differential.DiffBias.Diff.IDiffGG, FormatTypes.Current_Differential, GlobalSetting)}",
                    "tdiff>>:",
                    $"{Utilities.ToContentString(RioData.Differential.DiffBias.Diff.TDiffGG, FormatTypes.Time, GlobalSetting)}"
                });
            // Both relative tolerances, for current and for time, are formatted as Percent.
            RA_inputData.Add(new List<string>
            {
                "",
                "ITol rel:",
                $"{Utilities.ToContentString(RioData.Differential.ITolRel, FormatTypes.Percent, GlobalSetting)}",
                "tTol rel:",
                $"{Utilities.ToContentString(RioData.Differential.TTolRel, FormatTypes.Percent, GlobalSetting)}",
            });
            // The absolute current tolerance uses the differential current format, and the
            // absolute time tolerance uses the time format.
            RA_inputData.Add(new List<string>
            {
                "",
                "ITol abs:",
                $"{Utilities.ToContentString(RioData.Differential.ITolAbs, FormatTypes.Current_Differential, GlobalSetting)}",
                "tTol abs:",
                $"{Utilities.ToContentString(RioData.Differential.TTolAbs, FormatTypes.Time, GlobalSetting)}",
            });
            // Five widths match the five cells per row: spacer, then two label and value pairs.
            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder
            (
                ShowBorder: ReportForm.ReportDocumentSettings.ShowBorder,
                inputdata: RA_inputData,
                ColumnWidth: new int[]
                {
                    10,120,120,120,120
                }
            ));
        }
        #endregion

        #region ___ReportForm_Test_Object___Differential_Normal_Parameters_Characteristic

        /// <summary>
        /// Each of the LE, LL and All flags is checked on its own. The method can add none, one,
        /// two or all three sections, always in the order LE, LL, All. Each section is an H3
        /// heading followed by the matching characteristic image.
        /// </summary>
        private void ___ReportForm_Test_Object___Differential_Normal_Parameters_Characteristic()
        {
            if (ReportForm.Test_Object___Differential_Normal_Parameters.Characteristic.LE)
            {
                // The four counters are passed by ref, so each heading advances the shared
                // numbering, and later headings in the report continue from it.
                Add_Data_To_Array
                (
                    Utilities.ReportAddHeader
                    (
                        "LE Characteristic",
                        LevelIncludeNumber.H3,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        ContinuousHeadingNumber,
                        ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4
                    )
                );
                // The image path is ImagePath, then Type's name, a fixed suffix, and the extension
                // from ImageType. For example, with a Type whose name is X and an ImageType of
                // png, it becomes ImagePath followed by X_ImpedanceView_LE_Zone.png.
                Add_Data_To_Array
                (
                    Utilities.ReportAddImage
                    (
                        $@"{ImagePath}{Type.ToString()}_ImpedanceView_LE_Zone.{ReportForm.ReportDocumentSettings.ImageType}",
                        ReportForm.ReportDocumentSettings.CharacteristicImageWidth,
                        true
                    )
                );
            }
            if (ReportForm.Test_Object___Differential_Normal_Parameters.Characteristic.LL)
            {
                Add_Data_To_Array
                (
                    Utilities.ReportAddHeader
                    (
                        "LL Characteristic",
                        LevelIncludeNumber.H3,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        ContinuousHeadingNumber,
                        ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4
                    )
                );
                // Same pattern as LE, with the LL suffix in the file name.
                Add_Data_To_Array
                (
                    Utilities.ReportAddImage
                    (
                        $@"{ImagePath}{Type.ToString()}_ImpedanceView_LL_Zone.{ReportForm.ReportDocumentSettings.ImageType}",
                        ReportForm.ReportDocumentSettings.CharacteristicImageWidth,
                        true
                    )
                );
            }
            if (ReportForm.Test_Object___Differential_Normal_Parameters.Characteristic.All)
            {
                Add_Data_To_Array
                (
                    Utilities.ReportAddHeader
                    (
                        "All Characteristic",
                        LevelIncludeNumber.H3,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        ContinuousHeadingNumber,
                        ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4
                    )
                );
                // The All image name has no LE or LL part, so it reads Type's name followed by
                // _ImpedanceView_Zone.
                Add_Data_To_Array
                (
                    Utilities.ReportAddImage
                    (
                        $@"{ImagePath}{Type.ToString()}_ImpedanceView_Zone.{ReportForm.ReportDocumentSettings.ImageType}",
                        ReportForm.ReportDocumentSettings.CharacteristicImageWidth,
                        true
                    )
                );
            }
        }


        #endregion

        /// <summary>
        /// テスト条件_その他 を報告書に設定します。
        /// </summary>
        public void ___ReportForm_Test_Settings_Other()
        {
            // The load current values come from the frame at index 0. FrameList must hold at least
            // three entries, because index 2 is also read.
            _Frame currentFrame = TestNear.FrameList[0];
            _Frame nextFrame = TestNear.FrameList[2];

            RA_inputData.Clear();
            // Amplitude and phase are turned into text with ToString, not ToContentString, so no
            // unit or GlobalSetting format is applied to them.
            RA_inputData.Add(new List<string>
                    {
                        "",
                        "Load current magnitude:",
                        $"{currentFrame.FragMain.Ia1_Amplitude.ToString()}",
                        "Load current angle:",
                        $"{currentFrame.FragMain.Ia1_Phase.ToString()}"
                    });
            // The boolean prints through ToString, not the "yes"/"no" form used for the device
            // settings. The trailing empty cells keep this row at five cells, like the load
            // current row.
            RA_inputData.Add(new List<string>
                    {
                        "",
                        "Shot passed only act in zone:",
                        $"{ShotPassedOnlyActInZone.ToString()}",
                        "",
                        ""
                    });
            RA_inputData.Add(new List<string>
                    {
                        "",
                        "Test passed only act in zones:",
                        $"{TestPassedOnlyActInZones.ToString()}",
                        "",
                        ""
                    });
            // Five widths match the five cells per row: a 10-wide spacer, then four 150-wide
            // columns for the label and value pairs.
            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder
            (
                ShowBorder: ReportForm.ReportDocumentSettings.ShowBorder,
                inputdata: RA_inputData,
                ColumnWidth: new int[]
                {
                    10,150,150,150,150
                }
            ));

        }
    }
}
